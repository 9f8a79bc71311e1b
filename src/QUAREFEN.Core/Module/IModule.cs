namespace QUAREFEN.Core.Module
{
    /// <summary>
    /// A part of a program that binds its services when it is created.
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Runs once the program's window is loaded.
        /// </summary>
        void Initialize();
    }
}
