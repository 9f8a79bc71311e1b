/*
 * Fetches a product's published version file, parses it into a VersionInfo and compares its
 * version with the caller's. Check does all the work on the calling thread, and CheckAsync only
 * moves that call onto a pool thread, so both fail with the same exceptions.
 */
namespace QUAREFEN.Core.Versions
{
    using QUAREFEN.Core.DataAccess;
    using System;
    using System.Configuration;
    using System.Net;
    using System.Threading.Tasks;
    using System.Xml.Linq;

    /// <summary>
    /// Reads "&lt;VersionUri&gt;&lt;product&gt;.xml" (VersionUri from the program's appSettings):
    /// &lt;Version&gt;&lt;Number/&gt;&lt;Date/&gt;&lt;Description/&gt;&lt;UpdateUri/&gt;&lt;/Version&gt;.
    /// </summary>
    public static class VersionChecker
    {
        /// <summary>
        /// Throws WebException when the file cannot be downloaded and XmlException when it is
        /// malformed.
        /// </summary>
        public static VersionInfo Check(string product, Version current)
        {
            string content;
            using (var client = new WebClient())
            {
                // VersionUri is joined by plain concatenation, so it has to end with a separator:
                // a base ending in "/" plus "DevHelper" gives ".../DevHelper.xml".
                content = client.DownloadString(ConfigurationManager.AppSettings["VersionUri"] + product + ".xml");
            }

            var element = XElement.Parse(content);
            // A missing UpdateUri stays null here, so it never reaches the Uri constructor below.
            var updateUri = element.TryGetString("UpdateUri");
            var version = new Version(element.GetString("Number"));

            return new VersionInfo
            {
                Version = version,
                Date = element.GetDateTime("Date"),
                Description = element.TryGetString("Description"),
                UpdateUri = updateUri == null ? null : new Uri(updateUri),
                IsNewer = version > current
            };
        }

        public static Task<VersionInfo> CheckAsync(string product, Version current)
        {
            return Task.Run(() => Check(product, current));
        }
    }
}
