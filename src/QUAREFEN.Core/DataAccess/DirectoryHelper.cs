namespace QUAREFEN.Core.DataAccess
{
    using System.IO;

    public static class DirectoryHelper
    {
        /// <summary>
        /// Copies the folder with all files and sub folders; the target folders are created.
        /// </summary>
        public static void Copy(string from, string to, bool overwrite)
        {
            Directory.CreateDirectory(to);

            foreach (var file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)), overwrite);
            }

            foreach (var directory in Directory.GetDirectories(from))
            {
                Copy(directory, Path.Combine(to, Path.GetFileName(directory)), overwrite);
            }
        }
    }
}
