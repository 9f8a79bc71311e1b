/*
 * Registers instruction types from assemblies or a directory and creates instances by name,
 * optionally through a caller-supplied dependency resolver.
 */
namespace QUAREFEN.Core.Language
{
    using QUAREFEN.Core.Dependency;
    using System.Reflection;

    public interface IInstructionsFactory
    {
        void LoadFrom(Assembly assembly);

        void LoadFrom(string path);

        IInstruction Create(string name, IDependencyResolver resolver = null);

        IInstruction TryCreate(string name, IInstruction defaultValue = null, IDependencyResolver resolver = null);
        void LoadFromAssemblies();
    }
}
