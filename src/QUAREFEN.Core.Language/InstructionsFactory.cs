/*
 * Keeps a case-insensitive map from instruction name to type, filled at construction from every
 * assembly already loaded in the app domain and later from a given assembly or a directory of
 * libraries. Create and TryCreate lowercase the requested name, look the type up, and have a
 * dependency resolver build the instance, using the constructor's resolver when none is passed.
 */
namespace QUAREFEN.Core.Language
{
    using QUAREFEN.Core.Dependency;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    public class InstructionsFactory : IInstructionsFactory
    {
        private readonly IDependencyResolver dependencyResolver;
        /// <summary>
        /// Keys are lowercased type names without a trailing "instruction".
        /// </summary>
        private readonly IDictionary<string, Type> instructions;
        private readonly Type baseType;

        public InstructionsFactory(IDependencyResolver dependencyResolver)
        {
            this.dependencyResolver = dependencyResolver;
            this.instructions = new Dictionary<string, Type>();
            this.baseType = typeof(IInstruction);

            // Runs during construction, so a clash between two types with the same name throws
            // from the constructor.
            LoadFromAssemblies();
        }

        public void LoadFromAssemblies()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                LoadFrom(assembly);
            }
        }
        public void LoadFrom(Assembly assembly)
        {
            // Every non-interface type assignable to IInstruction is registered, including
            // abstract ones, so Create could be asked for a type the resolver cannot build. Types
            // that cannot be loaded are left out.
            foreach (var type in assembly.GetLoadableTypes(baseType).Where(x => x != baseType))
            {
                var name = GetInstructionName(type);
                // Registering the same type again has no effect, so reloading an assembly changes
                // nothing; a different type under a taken name throws.
                if (this.instructions.ContainsKey(name))
                {
                    if (this.instructions[name] != type)
                    {
                        throw new InvalidOperationException($"Type \"{type}\" already registered");
                    }
                }
                else
                {
                    this.instructions.Add(name, type);
                }
            }
        }
        private string GetInstructionName(Type type)
        {
            // Example: ListInstruction becomes listinstruction, then list.
            string name = type.Name.ToLower();

            if (name.EndsWith("instruction", StringComparison.OrdinalIgnoreCase))
            {
                name = name.Substring(0, name.Length - "instruction".Length);
            }

            return name;
        }
        public void LoadFrom(string path)
        {
            var dir = new DirectoryInfo(path);
            if (!dir.Exists)
            {
                return;
            }

            // Only files ending in Instructions.dll are loaded; a failure to load one, or a name
            // clash inside it, drops the rest of that file and moves on, keeping types already
            // registered from it.
            foreach (var file in dir.GetFiles("*Instructions.dll"))
            {
                try
                {
                    Assembly assembly = Assembly.LoadFile(file.FullName);
                    LoadFrom(assembly);
                }
                catch { }
            }
        }

        public IInstruction Create(string name, IDependencyResolver resolver = null)
        {
            name = name.ToLower();
            // Checked here so an unknown name throws rather than returning TryCreate's null
            // default.
            if (!this.instructions.ContainsKey(name))
            {
                throw new NotSupportedException($"Instruction \"{name}\" not supported");
            }

            return this.TryCreate(name, null, resolver);
        }
        public IInstruction TryCreate(string name, IInstruction defaultValue = null, IDependencyResolver resolver = null)
        {
            name = name.ToLower();
            resolver = resolver ?? this.dependencyResolver;
            if (this.instructions.ContainsKey(name))
            {
                return resolver.Create(this.instructions[name]).CastTo<IInstruction>();
            }

            return defaultValue;
        }
    }
}
