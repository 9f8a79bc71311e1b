/*
 * Maps short area names to concrete area types and creates instances of them. Types come from
 * every assembly loaded when the factory is built and from any assembly added later through
 * LoadFrom. Each type is registered under its class name lowercased, with a trailing AreaViewModel
 * and then Area removed. Creation goes through the dependency resolver, and the view resources of
 * each created area go to the window. Create falls back to an UnknownAreaViewModel for a name with
 * no type, while TryCreate returns the given default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using QUAREFEN.Core.Dependency;

namespace QUAREFEN.Core.Client.Area
{
    public class AreasFactory : IAreasFactory
    {
        private readonly IDependencyResolver dependencyResolver;
        /// <summary>
        /// Keys are normalized names and values are concrete types; one name maps to exactly one
        /// type.
        /// </summary>
        private readonly IDictionary<string, Type> areas;
        private readonly Type baseType;
        private readonly Type baseInterfaceType;
        private bool isUnknownAreaRegistered;

        public AreasFactory(IDependencyResolver dependencyResolver)
        {
            this.dependencyResolver = dependencyResolver;
            areas = new Dictionary<string, Type>();
            baseType = typeof (AreaViewModel);
            baseInterfaceType = typeof (IAreaViewModel);
            // Runs in the constructor, so the registry is filled before any Create; assemblies
            // loaded later need an explicit LoadFrom.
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
            // AreaViewModel itself is excluded; abstract classes and interfaces are skipped by the
            // filter, and types that cannot be loaded are left out.
            var possibleAreaTypes =
                assembly.GetLoadableTypes(baseInterfaceType).Where(
                    x => x.IsClass && !x.IsAbstract && x != baseType);

            foreach (var type in possibleAreaTypes)
            {
                var name = GetAreaName(type);
                // Meeting the same type again, for instance when an assembly is scanned twice,
                // changes nothing; a different type with the same normalized name throws.
                if (areas.ContainsKey(name))
                {
                    if (areas[name] != type)
                    {
                        throw new InvalidOperationException($"Type \"{type}\" already registered");
                    }
                }
                else
                {
                    areas.Add(name, type);
                }
            }
        }

        private string GetAreaName(Type type)
        {
            return GetAreaName(type.Name);
        }

        /// <summary>
        /// Example: DockAreaViewModel becomes dockareaviewmodel, then dock; TabbedArea becomes
        /// tabbed; a name with neither suffix is only lowercased. Lowercasing makes lookups
        /// case-insensitive, so Dock, dock and DockArea in XML all reach the same type.
        /// </summary>
        private string GetAreaName(string name)
        {
            name = name.ToLower();
            if (name.EndsWith("areaviewmodel", StringComparison.OrdinalIgnoreCase))
            {
                name = name.Substring(0, name.Length - "areaviewmodel".Length);
            }
            if (name.EndsWith("area", StringComparison.OrdinalIgnoreCase))
            {
                name = name.Substring(0, name.Length - "area".Length);
            }
            return name;
        }

        public void LoadFrom(string path)
        {
            var folder = new DirectoryInfo(path);
            if (!folder.Exists)
            {
                return;
            }
            // Only files ending in "Area.dll" or "Areas.dll" are loaded, by name, so an assembly
            // already loaded (QUAREFEN.Core.Client.Area.dll) is not loaded a second time, whose
            // types the views would pick; files that fail to load are skipped.
            var files = folder.GetFiles("*" + "Area" + ".dll")
                .Concat(folder.GetFiles("*" + "Areas" + ".dll")
                );
            foreach (var file in files)
            {
                try
                {
                    var assembly = Assembly.Load(AssemblyName.GetAssemblyName(file.FullName));
                    LoadFrom(assembly);
                }
                catch
                {
                    ;
                }
            }
        }

        public T Create<T>(params object[] arguments) where T : IAreaViewModel
        {
            // The lookup uses the simple name of T; if that name is not registered, the
            // placeholder comes back and the cast throws unless T accepts an UnknownAreaViewModel.
            return (T)Create(typeof(T).Name, arguments);
        }

        /// <summary>
        /// An unknown name gives a placeholder instead of throwing; its view resources are added to
        /// the window only once. The name as given is normalized once for each lookup.
        /// </summary>
        public IAreaViewModel Create(string name, params object[] arguments)
        {
            var areaName = GetAreaName(name);
            if (areas.ContainsKey(areaName))
            {
                // The raw name goes on; TryCreate normalizes it again and finds the key that was
                // just checked.
                return TryCreate(name, null, arguments);
            }

            var unknownArea = new UnknownAreaViewModel(areaName);
            if (!isUnknownAreaRegistered)
            {
                dependencyResolver.Get<IWindow>().AddResource(unknownArea.GetResources());
                isUnknownAreaRegistered = true;
            }
            return unknownArea;
        }

        public IAreaViewModel TryCreate(string name, IAreaViewModel defaultValue = null, params object[] arguments)
        {
            name = GetAreaName(name);
            if (!areas.ContainsKey(name))
            {
                return defaultValue;
            }
            // The resolver builds the registered type with the given arguments.
            var area = dependencyResolver.Create(areas[name], arguments).CastTo<IAreaViewModel>();
            // Runs on every creation, unlike the placeholder's resource, which is added once per
            // factory.
            dependencyResolver.Get<IWindow>().AddResource(area.GetResources());
            return area;
        }
    }
}
