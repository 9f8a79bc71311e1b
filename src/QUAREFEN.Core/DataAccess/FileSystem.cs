namespace QUAREFEN.Core.DataAccess
{
    using System.IO;

    /// <summary>
    /// The local file system.
    /// </summary>
    public class FileSystem : IFileSystem
    {
        /// <summary>
        /// Returns the folder holding the path.
        /// </summary>
        public static string Parent(string path)
        {
            return PathNavigator.Parent(path);
        }

        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        public Stream OpenRead(string path)
        {
            return File.OpenRead(path);
        }

        public Stream Create(string path)
        {
            return File.Create(path);
        }
    }
}
