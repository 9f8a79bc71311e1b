/*
 * Tests VersionChecker against version files written to a fresh temporary folder.
 * ConfigurationManager reads the configuration of its own AppDomain, so each test creates a domain
 * whose configuration file sets VersionUri to the folder's file URI. The checker is then called
 * inside that domain through a Program proxy, and Dispose unloads the domain before deleting the
 * folder.
 */
namespace QUAREFEN.Tests
{
    using QUAREFEN.Core.Versions;
    using System;
    using System.IO;
    using System.Net;
    using System.Xml;
    using System.Xml.Linq;
    using Xunit;

    /// <summary>
    /// Runs the checker in a domain of its own, whose configuration file names the folder of the
    /// version files (VersionUri), as the programs' App.config does.
    /// </summary>
    public class VersionCheckerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "QUAREFEN.Tests", Guid.NewGuid().ToString("N"));
        private readonly AppDomain domain;
        private readonly Program program;

        public VersionCheckerTests()
        {
            Directory.CreateDirectory(this.folder);
            var configFile = Path.Combine(this.folder, "Program.config");
            // The trailing separator makes the URI end in "/", so appending "DevHelper.xml" stays
            // inside the folder.
            new XElement("configuration", new XElement("appSettings", new XElement("add", new XAttribute("key", "VersionUri"),
                new XAttribute("value", new Uri(this.folder + Path.DirectorySeparatorChar).AbsoluteUri)))).Save(configFile);

            this.domain = AppDomain.CreateDomain("Program", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = configFile
            });
            // Program derives from MarshalByRefObject, so this is a proxy and each Check call runs
            // inside the new domain.
            this.program = (Program)this.domain.CreateInstanceAndUnwrap(typeof(Program).Assembly.FullName, typeof(Program).FullName);
        }

        public void Dispose()
        {
            AppDomain.Unload(this.domain);
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void CheckComparesThePublishedVersion()
        {
            File.WriteAllText(Path.Combine(this.folder, "DevHelper.xml"), "<Version><Number>1.2.0.0</Number><Date>2026-12-01</Date>" +
                "<Description>Fixes</Description><UpdateUri>http://helpdesk.example/DevHelper</UpdateUri></Version>");

            Assert.Equal(new[] { "True", "1.2.0.0", "2026-12-01", "Fixes", "http://helpdesk.example/DevHelper" }, this.program.Check("DevHelper", "1.1.0.0"));
            Assert.Equal("False", this.program.Check("DevHelper", "1.2.0.0")[0]);
        }

        [Fact]
        public void CheckThrowsForMalformedAndMissingFiles()
        {
            File.WriteAllText(Path.Combine(this.folder, "BeerPong.xml"), "<Version><Number>1.2");

            Assert.Throws<XmlException>(() => this.program.Check("BeerPong", "1.0"));
            // No Missing.xml exists, so the download itself fails.
            Assert.Throws<WebException>(() => this.program.Check("Missing", "1.0"));
        }

        public class Program : MarshalByRefObject
        {
            public string[] Check(string product, string current)
            {
                // GetResult rethrows the task's original exception rather than an
                // AggregateException, which lets Assert.Throws match XmlException and
                // WebException.
                var info = VersionChecker.CheckAsync(product, new Version(current)).GetAwaiter().GetResult();

                // Only strings cross back to the test's domain; UpdateUri is turned into text
                // directly, so the version file must name one.
                return new[] { info.IsNewer.ToString(), info.Version.ToString(), info.Date.ToString("yyyy-MM-dd"), info.Description, info.UpdateUri.ToString() };
            }
        }
    }
}
