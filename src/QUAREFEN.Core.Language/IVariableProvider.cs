/*
 * Split read and write access to string variables keyed by name; values may be computed.
 */
namespace QUAREFEN.Core.Language
{
    using System;

    public interface IVariableProvider
    {
        string Get(string key);
    }

    public interface IVariableSetter
    {
        void Set(string key, string value);

        void Set(string key, Func<string> value);
    }
}
