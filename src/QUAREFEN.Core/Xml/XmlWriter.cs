namespace QUAREFEN.Core.Xml
{
    using QUAREFEN.Core.DataAccess;
    using System.Xml.Linq;

    /// <summary>
    /// Writes a value of type T as the root element of an XML file.
    /// </summary>
    public abstract class XmlWriter<T>
    {
        private readonly IFileSystem fileSystem;

        /// <param name="fileSystem">The file access; null for the local file system.</param>
        protected XmlWriter(IFileSystem fileSystem = null)
        {
            this.fileSystem = fileSystem ?? new FileSystem();
        }

        protected abstract XElement SerializeToXml(T value);

        /// <summary>
        /// Creates or overwrites the file.
        /// </summary>
        public void Write(string path, T value)
        {
            var element = this.SerializeToXml(value);

            using (var stream = this.fileSystem.Create(path))
            {
                element.Save(stream);
            }
        }
    }
}
