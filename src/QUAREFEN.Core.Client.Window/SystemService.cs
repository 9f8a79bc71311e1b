/*
 * Starts external processes for the client: a plain start that hands the process back to the
 * caller, a start whose output streams into a console area, and a start that opens a file. The
 * first two share the CreateProcess settings; OpenFile sets only the working directory and file
 * name.
 */
using System.Diagnostics;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.DataAccess;

namespace QUAREFEN.Core.Client
{
    internal class SystemService : ISystemService
    {
        private readonly IAreaService areaService;

        public SystemService(IAreaService areaService)
        {
            this.areaService = areaService;
        }

        /// <summary>
        /// Redirecting standard output and input requires UseShellExecute to be false; the working
        /// directory is the parent of path, and null arguments become empty.
        /// </summary>
        private Process CreateProcess(string path, string arguments = null)
        {
            return new Process
            {
                StartInfo =
                {
                    WorkingDirectory = FileSystem.Parent(path),
                    FileName = path,
                    Arguments = arguments ?? string.Empty,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    RedirectStandardInput = true,
                    UseShellExecute = false
                }
            };
        }

        public Process StartProcess(string path, string arguments = null)
        {
            var process = CreateProcess(path, arguments);

            process.Start();

            return process;
        }

        public IConsoleAreaViewModel StartProcessListening(string path, string arguments = null,
            string windowTitle = null, bool showInBackground = false, int closeTimeout = 10000)
        {
            var process = CreateProcess(path, arguments);

            var console = showInBackground
                ? areaService.ShowInBackground<ConsoleAreaViewModel>()
                : areaService.Show<ConsoleAreaViewModel>();

            console.CloseTimeout = closeTimeout;

            if (windowTitle != null)
            {
                console.Title = windowTitle;
            }

            process.EnableRaisingEvents = true;

            // Start must come before Listen, which reads StandardOutput on a task; the console
            // closes itself CloseTimeout milliseconds after a zero exit code.
            process.Start();

            console.Listen(process);

            return console;
        }

        public void OpenFile(string path)
        {
            new Process
            {
                StartInfo =
                {
                    WorkingDirectory = FileSystem.Parent(path),
                    FileName = path
                }
            }.Start();
        }
    }
}
