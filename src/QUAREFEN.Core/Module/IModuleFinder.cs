namespace QUAREFEN.Core.Module
{
    using System.Collections.Generic;

    public interface IModuleFinder
    {
        /// <summary>
        /// The modules created so far, in the order of creation.
        /// </summary>
        IEnumerable<IModule> Modules { get; }

        /// <summary>
        /// Creates the modules of every loaded assembly.
        /// </summary>
        void LoadFromAssemblies();

        /// <summary>
        /// Loads every assembly of the folder and then creates the new modules.
        /// </summary>
        void LoadFrom(string path);
    }
}
