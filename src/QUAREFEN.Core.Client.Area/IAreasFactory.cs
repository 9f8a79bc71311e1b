/*
 * Registers area types from assemblies or plugin folders and creates area instances by type or by
 * element name.
 */
using System.Reflection;

namespace QUAREFEN.Core.Client.Area
{
    public interface IAreasFactory
    {
        void LoadFromAssemblies();

        void LoadFrom(Assembly assembly);

        void LoadFrom(string path);

        T Create<T>(params object[] arguments) where T : IAreaViewModel;

        IAreaViewModel Create(string name, params object[] arguments);

        IAreaViewModel TryCreate(string name, IAreaViewModel defaultValue = null, params object[] arguments);
    }
}
