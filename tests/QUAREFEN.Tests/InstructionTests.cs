/*
 * Runs instruction XML the way the Launcher does, with the message and system services replaced by
 * a recorder, then checks files on disk and the recorded calls. InstructionTestBase gives each
 * test a temporary folder bound to the variable Root. Its Execute wraps a fragment in a Do
 * element, loads instruction types from three language assemblies, then reads and executes them in
 * document order. RecordingSystem turns each show, notify, start, listen and open call into a
 * string in Calls. Its listen call starts a real short-lived process so that overlapping console
 * runs can be seen. CeCopy tests point a process-wide environment variable at a device folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using QUAREFEN.Core;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Dependency;
using QUAREFEN.Core.Language;
using Xunit;

namespace QUAREFEN.Tests
{
    /// <summary>
    /// Records what the instructions show and start. Each started console runs "sleep 0.2" and
    /// records an overlap when the previous one is still running.
    /// </summary>
    internal class RecordingSystem : IMessageSystem, ISystemService
    {
        /// <summary>
        /// Holds the most recently started sleep process; the next listen call checks whether it is
        /// still running.
        /// </summary>
        private Process last;

        public List<string> Calls { get; } = new List<string>();

        public MessageResult Show(string message, string title, MessageButton buttons)
        {
            Calls.Add("Show " + message);
            return MessageResult.OK;
        }

        public MessageResult Show(object viewModel, string title) => MessageResult.OK;

        public void ShowNotifier(string message, string title, int timeout) => Calls.Add("Notify " + message);

        public Process StartProcess(string path, string arguments = null)
        {
            Calls.Add($"Start {path} {arguments}");
            return null;
        }

        public IConsoleAreaViewModel StartProcessListening(string path, string arguments = null,
            string windowTitle = null, bool showInBackground = false, int closeTimeout = 10000)
        {
            // With a 0.2 second sleep, two listen calls less than about 200 ms apart record
            // "Overlap" ahead of the second "Listen" entry.
            if (last != null && !last.HasExited)
            {
                Calls.Add("Overlap");
            }

            Calls.Add($"Listen {path} {arguments}");
            last = Process.Start(new ProcessStartInfo("sleep", "0.2") { UseShellExecute = false });
            // Callers get the sleep process through AttachedProcess; every other console member
            // does nothing or returns null.
            return new RecordedConsole { AttachedProcess = last };
        }

        public void OpenFile(string path) => Calls.Add("Open " + path);

        private class RecordedConsole : IConsoleAreaViewModel
        {
            public Process AttachedProcess { get; set; }
            public string Title { get; set; }
            public string Name => null;
            public void Close() { }
            public void OnHide() { }
            public void OnShow() { }
            public void OnActivate() { }
            public void OnDeactivate() { }
            public void Parse(XElement areaElement) { }
            public Uri GetResources() => null;
        }
    }

    /// <summary>
    /// A fresh folder (variable "Root") per test; instructions run as the Launcher runs them.
    /// </summary>
    public abstract class InstructionTestBase : IDisposable
    {
        /// <summary>
        /// One folder per test instance, since xUnit builds a new instance for each test.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        internal readonly RecordingSystem Recorder = new RecordingSystem();
        protected readonly VariableProvider Variables = new VariableProvider();

        protected InstructionTestBase()
        {
            Directory.CreateDirectory(Folder);
            // Binding Root to the folder makes every RelativeTo of Root resolve inside it.
            Variables.Set("Root", Folder);
        }

        /// <summary>
        /// Example: InFolder("Work", "Sub") gives Folder/Work/Sub.
        /// </summary>
        protected string InFolder(params string[] parts) => Path.Combine(new[] { Folder }.Concat(parts).ToArray());

        protected void Execute(string instructions)
        {
            var resolver = new DependencyResolver();
            // The same recorder serves both interfaces, so message and process calls land in one
            // ordered list.
            resolver.Bind<IMessageSystem>().ToConstant(Recorder);
            resolver.Bind<ISystemService>().ToConstant(Recorder);
            // Values set on Variables after construction but before Execute are visible to the
            // instructions, because the provider is bound by reference.
            resolver.Bind<IVariableProvider>().ToConstant(Variables);
            var factory = new InstructionsFactory(resolver);
            // Each Execute builds a fresh resolver and factory and loads the three language
            // assemblies by name.
            foreach (var name in new[] { "FileSystem", "VisualStudio", "CeFileSystem" })
            {
                factory.LoadFrom(Assembly.Load("QUAREFEN.Core.Language." + name));
            }

            // The Do wrapper lets a fragment with several sibling instructions parse as a single
            // root.
            new InstructionReader(factory).Read(XElement.Parse("<Do>" + instructions + "</Do>")).ForEach(x => x.Execute());
        }

        /// <summary>
        /// Virtual so that CeCopyInstructionTests can clear its environment variable before the
        /// folder is deleted.
        /// </summary>
        public virtual void Dispose() => Directory.Delete(Folder, true);
    }

    public class InstructionTests : InstructionTestBase
    {
        [Fact]
        public void CopyOverwritesTheTargetFile()
        {
            File.WriteAllText(InFolder("a.txt"), "new");
            File.WriteAllText(InFolder("b.txt"), "old");

            // b.txt already exists, so the test passes only if the copy replaces its content.
            Execute("<Copy><From>a.txt</From><FromRelativeTo>Root</FromRelativeTo><To>b.txt</To><ToRelativeTo>Root</ToRelativeTo></Copy>");

            Assert.Equal("new", File.ReadAllText(InFolder("b.txt")));
        }

        [Fact]
        public void CopyWithEmptyToCopiesNothing()
        {
            Directory.CreateDirectory(InFolder("Template"));
            File.WriteAllText(InFolder("Template", "a.txt"), "a");

            // An empty To must not resolve to Root itself; otherwise a.txt would appear in the
            // folder.
            Execute("<Copy><From>Template</From><FromRelativeTo>Root</FromRelativeTo><To></To><ToRelativeTo>Root</ToRelativeTo></Copy>");

            Assert.False(File.Exists(InFolder("a.txt")));
        }

        [Theory]
        [InlineData("OpenFile")]
        [InlineData("OpenFolder")]
        [InlineData("Command")]
        public void MissingPathIsReportedAndNothingStarts(string instruction)
        {
            // Exactly one call is allowed, a Show naming the full resolved path, so none of the
            // three instructions may start or open anything when the path is missing.
            Execute($"<{instruction}><Path>missing</Path><RelativeTo>Root</RelativeTo></{instruction}>");

            var call = Assert.Single(Recorder.Calls);
            Assert.StartsWith("Show ", call);
            Assert.Contains(InFolder("missing"), call);
        }

        [Fact]
        public void CommandWithCopyFromWritesTheScriptAndStartsItOnce()
        {
            File.WriteAllText(InFolder("source.cmd"), "echo hi");
            var script = InFolder("out", "run.cmd");

            // The out folder does not exist beforehand, so the instruction must create it before
            // writing the script. It must then listen to the script once, with the arguments
            // passed on.
            Execute($"<Command><Path>{Path.Combine("out", "run.cmd")}</Path><RelativeTo>Root</RelativeTo>" +
                $"<Arguments>-x</Arguments><CopyFrom>{InFolder("source.cmd")}</CopyFrom></Command>");

            Assert.Equal("echo hi", File.ReadAllText(script));
            Assert.Equal(new[] { $"Listen {script} -x" }, Recorder.Calls);
        }

        [Fact]
        public void TfsCheckoutStartsTfsWithCheckoutOfTheQuotedPath()
        {
            // Tfs names the tool. The path contains a space, so it must reach the tool quoted.
            Variables.Set("Tfs", "tf.exe");

            Execute("<TfsCheckout><Path>a b.cs</Path><RelativeTo>Root</RelativeTo></TfsCheckout>");

            Assert.Equal(new[] { $"Listen tf.exe checkout \"{InFolder("a b.cs")}\"" }, Recorder.Calls);
        }

        [Fact]
        public void BuildStartsMsBuildOnTheQuotedSolutionFile()
        {
            Variables.Set("MsBuild", "msbuild.exe");
            // The solution path contains a space and must be passed quoted.
            Variables.Set("SolutionFile", InFolder("My App.sln"));

            Execute("<Build/>");

            Assert.Equal(new[] { $"Listen msbuild.exe \"{InFolder("My App.sln")}\"" }, Recorder.Calls);
        }

        [Fact]
        public void BuildAllBuildsEverySolutionBelowTheWorkspaceOneAfterAnother()
        {
            // Two solutions at different depths and a non-solution file; only the two .sln files
            // may be built.
            Directory.CreateDirectory(InFolder("Work", "Sub"));
            File.WriteAllText(InFolder("Work", "One.sln"), "");
            File.WriteAllText(InFolder("Work", "Sub", "Two.sln"), "");
            File.WriteAllText(InFolder("Work", "Notes.txt"), "");
            Variables.Set("MsBuild", "msbuild.exe");
            Variables.Set("Workspace", InFolder("Work"));

            Execute("<BuildAll/>");

            var expected = new[] { InFolder("Work", "One.sln"), InFolder("Work", "Sub", "Two.sln") }
                .Select(x => $"Listen msbuild.exe \"{x}\"");
            // Both lists are sorted because enumeration order is not fixed. An "Overlap" entry
            // would make the lists differ, which is how "one after another" is checked.
            Assert.Equal(expected.OrderBy(x => x), Recorder.Calls.OrderBy(x => x));
        }
    }

    /// <summary>
    /// CeCopy through the RAPI stand-in, whose device root (an environment variable) is a
    /// sub-folder "Device" of the test folder.
    /// </summary>
    [Collection("Process state")]
    public class CeCopyInstructionTests : InstructionTestBase
    {
        /// <summary>
        /// The environment variable is process-wide, which is why these tests share the "Process
        /// state" collection. Device/Temp is created so that device paths under Temp exist.
        /// </summary>
        public CeCopyInstructionTests()
        {
            Environment.SetEnvironmentVariable("QUAREFEN_DEVICE_ROOT", InFolder("Device"));
            Directory.CreateDirectory(InFolder("Device", "Temp"));
        }

        public override void Dispose()
        {
            // Cleared before the folder is deleted, so no later test sees a device root that no
            // longer exists.
            Environment.SetEnvironmentVariable("QUAREFEN_DEVICE_ROOT", null);
            base.Dispose();
        }

        private string CeCopy(string from, string fromRelativeTo, string to, string toRelativeTo) =>
            $"<CeCopy><From>{from}</From><FromRelativeTo>{fromRelativeTo}</FromRelativeTo>" +
            $"<To>{to}</To><ToRelativeTo>{toRelativeTo}</ToRelativeTo></CeCopy>";

        /// <summary>
        /// Each row gives the instruction paths, then the expected source and target, with '/' as
        /// separator. In the first row, Temp\a.txt on MobileDevice maps to Device/Temp/a.txt and
        /// b.txt lands in Root. In the third row, both paths have a leading backslash and an empty
        /// RelativeTo and map onto the device.
        /// </summary>
        [Theory]
        [InlineData(@"Temp\a.txt", "MobileDevice", "b.txt", "Root", "Device/Temp/a.txt", "b.txt")]
        [InlineData("a.txt", "Root", @"Temp\b.txt", "MobileDevice", "a.txt", "Device/Temp/b.txt")]
        [InlineData(@"\Temp\a.txt", "", @"\Temp\b.txt", "", "Device/Temp/a.txt", "Device/Temp/b.txt")]
        public void CeCopyCopiesFromToAndOnTheDevice(string from, string fromRelativeTo, string to, string toRelativeTo,
            string source, string target)
        {
            // Splitting on '/' turns the expected path into parts for InFolder, so the rows hold
            // no platform separator.
            File.WriteAllText(InFolder(source.Split('/')), "x");

            Execute(CeCopy(from, fromRelativeTo, to, toRelativeTo));

            Assert.Equal("x", File.ReadAllText(InFolder(target.Split('/'))));
            // A successful copy must end with the "File copied!" notification.
            Assert.Equal("Notify File copied!", Recorder.Calls.Last());
        }

        [Fact]
        public void CeCopyRefusedCopyIsReported()
        {
            File.WriteAllText(InFolder("a.txt"), "x");
            File.WriteAllText(InFolder("Device", "Temp", "a.txt"), "old");
            // The read-only device file makes the copy fail. The test expects a failure
            // notification and the old content left in place.
            File.SetAttributes(InFolder("Device", "Temp", "a.txt"), FileAttributes.ReadOnly);

            Execute(CeCopy("a.txt", "Root", @"Temp\a.txt", "MobileDevice"));

            Assert.StartsWith("Notify File copy failed!", Recorder.Calls.Last());
            Assert.Equal("old", File.ReadAllText(InFolder("Device", "Temp", "a.txt")));
        }
    }
}
