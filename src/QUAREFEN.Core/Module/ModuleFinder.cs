namespace QUAREFEN.Core.Module
{
    using QUAREFEN.Core.Dependency;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Creates each module type once, through the resolver. The modules of an assembly are
    /// created after those of the assemblies it references, so a module can use the bindings of
    /// the modules below it.
    /// </summary>
    public class ModuleFinder : IModuleFinder
    {
        private readonly IDependencyResolver dependencyResolver;
        private readonly List<IModule> modules;
        private readonly HashSet<Type> moduleTypes;
        private readonly string coreName;

        public ModuleFinder(IDependencyResolver dependencyResolver)
        {
            this.dependencyResolver = dependencyResolver;
            this.modules = new List<IModule>();
            this.moduleTypes = new HashSet<Type>();
            this.coreName = typeof(IModule).Assembly.GetName().Name;
        }

        public IEnumerable<IModule> Modules => this.modules.AsReadOnly();

        public void LoadFromAssemblies()
        {
            var visited = new HashSet<string>();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                this.LoadFrom(assembly, visited);
            }
        }

        /// <summary>
        /// Assemblies are loaded by name (a file that is no assembly or fails to load is
        /// skipped), so an assembly already loaded is never loaded a second time.
        /// </summary>
        public void LoadFrom(string path)
        {
            if (Directory.Exists(path))
            {
                foreach (var file in Directory.GetFiles(path, "*.dll"))
                {
                    try
                    {
                        Assembly.Load(AssemblyName.GetAssemblyName(file));
                    }
                    catch
                    {
                    }
                }
            }

            this.LoadFromAssemblies();
        }

        /// <summary>
        /// Only assemblies referencing QUAREFEN.Core can hold modules; their references are
        /// visited first.
        /// </summary>
        private void LoadFrom(Assembly assembly, ISet<string> visited)
        {
            if (!visited.Add(assembly.FullName))
            {
                return;
            }

            var references = assembly.GetReferencedAssemblies();
            if (references.All(x => x.Name != this.coreName))
            {
                return;
            }

            foreach (var reference in references)
            {
                Assembly referenced;
                try
                {
                    referenced = Assembly.Load(reference);
                }
                catch
                {
                    continue;
                }

                this.LoadFrom(referenced, visited);
            }

            foreach (var type in assembly.GetLoadableTypes(typeof(IModule)).Where(x => x.IsClass && !x.IsAbstract))
            {
                if (this.moduleTypes.Add(type))
                {
                    this.modules.Add(this.dependencyResolver.Create(type).CastTo<IModule>());
                }
            }
        }
    }
}
