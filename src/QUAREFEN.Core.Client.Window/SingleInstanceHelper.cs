using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// Finds another running instance of this program.
    /// </summary>
    public static class SingleInstanceHelper
    {
        private const int SwRestore = 9;

        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr windowHandle, int command);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr windowHandle);

        /// <summary>
        /// Brings the main window of another process of the same program to the front and returns
        /// true; returns false when this is the only instance.
        /// </summary>
        public static bool BringOtherProcessInFront()
        {
            var current = Process.GetCurrentProcess();
            var other = Process.GetProcessesByName(current.ProcessName)
                .FirstOrDefault(x => x.Id != current.Id);
            if (other == null)
            {
                return false;
            }

            ShowWindowAsync(other.MainWindowHandle, SwRestore);
            SetForegroundWindow(other.MainWindowHandle);
            return true;
        }
    }
}
