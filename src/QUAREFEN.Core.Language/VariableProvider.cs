/*
 * Stores each variable as a function, so reads return either a fixed string or a value computed at
 * read time.
 */
namespace QUAREFEN.Core.Language
{
    using System;
    using System.Collections.Generic;

    public class VariableProvider : IVariableProvider, IVariableSetter
    {
        private readonly Dictionary<string, Func<string>> variables;

        public VariableProvider(IEnumerable<KeyValuePair<string, string>> variables = null)
        {
            this.variables = new Dictionary<string, Func<string>>();

            if (variables != null)
            {
                variables.ForEach(x => this.Set(x.Key, x.Value));
            }
        }

        public string Get(string key)
        {
            // A null or unknown key gives null instead of throwing.
            if ((key == null) || (!this.variables.ContainsKey(key)))
            {
                return null;
            }

            return this.variables[key]();
        }

        public void Set(string key, string value)
        {
            // Later sets replace earlier ones; the string is captured in a closure that returns
            // it.
            this.variables[key] = () => value;
        }

        public void Set(string key, Func<string> value)
        {
            this.variables[key] = value;
        }
    }
}
