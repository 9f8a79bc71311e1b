namespace QUAREFEN.Core.Versions
{
    using System;

    /// <summary>
    /// The latest version of a product as published on the version server.
    /// </summary>
    public class VersionInfo
    {
        /// <summary>
        /// Whether the published version is newer than the running one.
        /// </summary>
        public bool? IsNewer { get; set; }

        public Version Version { get; set; }

        public DateTime Date { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Where the new version can be had; null when the file names none.
        /// </summary>
        public Uri UpdateUri { get; set; }
    }
}
