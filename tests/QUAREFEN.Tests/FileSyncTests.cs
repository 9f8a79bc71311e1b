/*
 * Tests FileSync end to end on real folders under a temporary root unique to each test. It starts
 * watching, writes files and then polls until the copies appear. Only *.cs files may be copied,
 * including one in a subfolder that does not yet exist under the target.
 */
namespace QUAREFEN.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using QUAREFEN.DevHelper.FileSync;
    using Xunit;

    public class FileSyncTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "QUAREFEN.FileSyncTests", Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            try
            {
                // A failure to delete is ignored, so cleanup cannot fail a test that has already
                // passed.
                Directory.Delete(this.root, true);
            }
            catch (IOException)
            {
            }
        }

        [Fact]
        public void ChangedFileMatchingAFilterIsCopiedAndOtherFilesAreSkipped()
        {
            string from = Directory.CreateDirectory(Path.Combine(this.root, "from")).FullName;
            string to = Directory.CreateDirectory(Path.Combine(this.root, "to")).FullName;
            File.WriteAllText(Path.Combine(from, "Program.cs"), "old");
            File.WriteAllText(Path.Combine(from, "notes.txt"), "old");
            // The subfolder exists only on the source side, so the copy of sub/New.cs also has to
            // create the folder under the target.
            Directory.CreateDirectory(Path.Combine(from, "sub"));

            FileSync sync = new FileSync(from, to);
            sync.Filter.Add("*.cs");
            sync.StartWatch();

            File.WriteAllText(Path.Combine(from, "notes.txt"), "new");
            File.WriteAllText(Path.Combine(from, "Program.cs"), "new");
            File.WriteAllText(Path.Combine(from, "sub", "New.cs"), "new");

            // The sub-folder does not exist under the target yet.
            string copy = Path.Combine(to, "Program.cs");
            string subCopy = Path.Combine(to, "sub", "New.cs");
            Stopwatch watch = Stopwatch.StartNew();
            // Copies happen asynchronously after the watcher's events, so the test polls every 100
            // ms for up to 20 seconds and leaves the verdict to the assertions below.
            while ((ReadOrNull(copy) != "new" || ReadOrNull(subCopy) != "new") && watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Thread.Sleep(100);
            }

            // The extra half second gives a copy of notes.txt time to appear before its absence is
            // checked.
            Thread.Sleep(500);
            Assert.Equal("new", ReadOrNull(copy));
            Assert.Equal("new", ReadOrNull(subCopy));
            Assert.False(File.Exists(Path.Combine(to, "notes.txt")));
        }

        private static string ReadOrNull(string path)
        {
            try
            {
                // A file still being written can throw IOException; null keeps the polling going.
                return File.Exists(path) ? File.ReadAllText(path) : null;
            }
            catch (IOException)
            {
                return null;
            }
        }
    }
}
