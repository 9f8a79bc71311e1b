namespace QUAREFEN.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Extensions for assemblies searched for plug-in types.
    /// </summary>
    public static class AssemblyExtension
    {
        /// <summary>
        /// The types of the assembly that can be assigned to the base type. Types that cannot be
        /// loaded, or whose base, interface or field types cannot, are left out.
        /// </summary>
        public static IEnumerable<Type> GetLoadableTypes(this Assembly assembly, Type baseType)
        {
            IEnumerable<Type> types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                types = ex.Types.Where(x => x != null);
            }

            return types.Where(x => IsAssignable(baseType, x));
        }

        private static bool IsAssignable(Type baseType, Type type)
        {
            try
            {
                return baseType.IsAssignableFrom(type);
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }
    }
}
