namespace QUAREFEN.Core.DataAccess
{
    using System.IO;

    /// <summary>
    /// The file access of the XML readers and writers.
    /// </summary>
    public interface IFileSystem
    {
        bool Exists(string path);

        Stream OpenRead(string path);

        /// <summary>
        /// Creates or overwrites the file.
        /// </summary>
        Stream Create(string path);
    }
}
