using System.Diagnostics;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// Starts processes and opens files.
    /// </summary>
    public interface ISystemService
    {
        Process StartProcess(string path, string arguments = null);

        /// <summary>
        /// Starts the process and shows its output in a console area.
        /// </summary>
        IConsoleAreaViewModel StartProcessListening(string path, string arguments = null,
            string windowTitle = null, bool showInBackground = false, int closeTimeout = 10000);

        /// <summary>
        /// Opens the file in the program associated with it.
        /// </summary>
        void OpenFile(string path);
    }
}
