using System;
using System.IO;
using System.Xml.Linq;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// Writes default settings files next to the program, where <see cref="SettingsService"/>
    /// reads them.
    /// </summary>
    public static class DefaultSettings
    {
        /// <summary>
        /// Writes the content when the file is missing.
        /// </summary>
        public static void SetDefault(string file, string content)
        {
            var path = GetPath(file);
            if (!File.Exists(path))
            {
                File.WriteAllText(path, content);
            }
        }

        /// <summary>
        /// Writes the content when the file is missing or the Version attribute of its root is lower
        /// than the content's; a missing Version counts as 0.
        /// </summary>
        public static void CheckVersion(string file, string content)
        {
            var path = GetPath(file);
            if (!File.Exists(path) || GetVersion(XElement.Load(path)) < GetVersion(XElement.Parse(content)))
            {
                File.WriteAllText(path, content);
            }
        }

        private static int GetVersion(XElement root)
        {
            return (int?)root.Attribute("Version") ?? 0;
        }

        private static string GetPath(string file)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
        }
    }
}
