/*
 * Loads Settings.xml from the application's base directory on the first section request, then
 * serves the root's child elements by name from the cached tree.
 */
using System;
using System.Xml.Linq;
using System.IO;

namespace QUAREFEN.Core.Client
{
    public class SettingsService: ISettingsService
    {
        private readonly string path;
        private XElement root;

        public SettingsService()
        {
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml");
        }

        public XElement GetSection(string sectionName)
        {
            if (root == null)
            {
                root = XElement.Load(path);
            }

            // Returns null when the root has no child with that name.
            return root.Element(sectionName);
        }
    }
}
