namespace QUAREFEN.Core
{
    using System.IO;

    /// <summary>
    /// Path helpers that accept a missing base path.
    /// </summary>
    public static class PathNavigator
    {
        /// <summary>
        /// Combines both parts; a null or empty first part gives the second part as it is. A second
        /// part that starts with a backslash, such as "\b\c.txt", still lands below the first.
        /// </summary>
        public static string Combine(string path, string relativePath)
        {
            if (string.IsNullOrEmpty(path))
            {
                return relativePath;
            }

            return Path.Combine(path, relativePath?.TrimStart('\\'));
        }

        /// <summary>
        /// Returns the folder holding the path; null for a root.
        /// </summary>
        public static string Parent(string path)
        {
            return Path.GetDirectoryName(path);
        }
    }
}
