/*
 * Runs the generator executable as a separate process under mono and checks its exit code, its
 * standard output and the files it writes or logs. xUnit creates a new instance for each test, so
 * each test gets its own temporary working folder, which Dispose deletes recursively. Each test
 * writes its instruction XML into that folder and passes Source and Target as name=value
 * arguments.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace QUAREFEN.Tests
{
    /// <summary>
    /// Runs QUAREFEN.Generator.exe under Mono from its own output folder (built through the test
    /// project's reference), in a fresh working folder.
    /// </summary>
    public class GeneratorTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so the folder name is unique and has
        /// no separators.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public GeneratorTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>
        /// From tests/QUAREFEN.Tests/bin/&lt;Configuration&gt;/net48 to
        /// src/QUAREFEN.Generator/bin/&lt;Configuration&gt;/net48.
        /// </summary>
        private static string GeneratorFolder()
        {
            // BaseDirectory usually ends with a separator. Trimming it makes GetDirectoryName
            // return the parent of net48. For example, ".../bin/Debug/net48/" becomes
            // ".../bin/Debug/net48", its parent is ".../bin/Debug", and the configuration is
            // "Debug".
            var bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            var configuration = Path.GetFileName(Path.GetDirectoryName(bin));
            // Five ".." steps climb from net48 through the configuration folder, bin,
            // QUAREFEN.Tests and tests to the folder that holds both tests and src.
            return Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "..", "..",
                "src", "QUAREFEN.Generator", "bin", configuration, "net48"));
        }

        private (int ExitCode, string Output) Run(params string[] args)
        {
            var exe = Path.Combine(GeneratorFolder(), "QUAREFEN.Generator.exe");
            // Every argument, the exe path included, is wrapped in double quotes so that paths
            // with spaces stay one argument.
            var info = new ProcessStartInfo("mono", string.Join(" ", new[] { exe }.Concat(args).Select(x => $"\"{x}\"")))
            {
                // Standard output can only be redirected when shell execute is off.
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = folder
            };
            using (var process = Process.Start(info))
            {
                // Output is read to the end before waiting, so a child that fills the pipe cannot
                // block while the test waits for it to exit.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output);
            }
        }

        [Fact]
        public void GeneratorCopiesTheTemplateAndReplacesThePlaceholder()
        {
            Directory.CreateDirectory(Path.Combine(folder, "Template", "src"));
            // The placeholder appears twice, so the assertion checks that every occurrence is
            // replaced, not only the first.
            File.WriteAllText(Path.Combine(folder, "Template", "src", "Readme.txt"), "$Project$ uses $Project$.");
            File.WriteAllText(Path.Combine(folder, "make.xml"),
                "<Generator><Copy><From>Template</From><FromRelativeTo>Source</FromRelativeTo>" +
                "<To>Hello</To><ToRelativeTo>Target</ToRelativeTo></Copy>" +
                $"<Replace><Path>{Path.Combine("Hello", "src", "Readme.txt")}</Path><RelativeTo>Target</RelativeTo>" +
                "<Replace>$Project$</Replace><With>Hello</With></Replace></Generator>");

            // Source resolves the Template folder; Target resolves "out", which does not exist
            // yet, so the generator has to create out/Hello.
            var result = Run("make.xml", "Source=" + folder, "Target=" + Path.Combine(folder, "out"));

            Assert.Equal(0, result.ExitCode);
            Assert.Equal("Hello uses Hello.", File.ReadAllText(Path.Combine(folder, "out", "Hello", "src", "Readme.txt")));
        }

        [Fact]
        public void GeneratorWithAMissingInstructionsFileLogsTheErrorAndExitsWith1()
        {
            var missing = Path.Combine(folder, "missing.xml");

            var result = Run(missing);

            Assert.Equal(1, result.ExitCode);
            Assert.Contains("ERROR", result.Output);
            // The log is expected next to the executable, not in the working folder, and must name
            // the missing path.
            Assert.Contains(missing, File.ReadAllText(Path.Combine(GeneratorFolder(), "QUAREFEN.Generator.log")));
        }
    }
}
