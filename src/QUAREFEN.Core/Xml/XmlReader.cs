namespace QUAREFEN.Core.Xml
{
    using QUAREFEN.Core.DataAccess;
    using System.Xml.Linq;

    /// <summary>
    /// Reads a value of type T from the root element of an XML file.
    /// </summary>
    public abstract class XmlReader<T>
    {
        private readonly IFileSystem fileSystem;

        /// <param name="fileSystem">The file access; null for the local file system.</param>
        protected XmlReader(IFileSystem fileSystem = null)
        {
            this.fileSystem = fileSystem ?? new FileSystem();
        }

        public abstract T Parse(string path, XElement element);

        /// <summary>
        /// Returns default when the file is missing; a malformed file throws XmlException.
        /// </summary>
        public T TryRead(string path)
        {
            if (!this.fileSystem.Exists(path))
            {
                return default(T);
            }

            using (var stream = this.fileSystem.OpenRead(path))
            {
                return this.Parse(path, XElement.Load(stream));
            }
        }
    }
}
