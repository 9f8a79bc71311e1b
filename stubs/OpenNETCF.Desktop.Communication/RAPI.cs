// Stand-in for OpenNETCF.Desktop.Communication.RAPI (OpenNETCF's desktop library for the Windows CE
// Remote API), which no registry here serves. It keeps only the members that QUAREFEN calls and
// plays the device's file system with a local folder: the folder named by the environment variable
// QUAREFEN_DEVICE_ROOT, else a "Device" folder in the current directory. Copies are real.
using System;
using System.IO;
using System.Linq;

namespace OpenNETCF.Desktop.Communication
{
    /// <summary>
    /// A connection to the (stand-in) device; device paths such as "\Temp\a.txt" lie below the
    /// device root.
    /// </summary>
    public class RAPI : IDisposable
    {
        private string deviceRoot;

        /// <summary>
        /// Connects to the device, that is, fixes the device root folder (created when missing).
        /// </summary>
        public void Connect()
        {
            deviceRoot = Path.GetFullPath(Environment.GetEnvironmentVariable("QUAREFEN_DEVICE_ROOT")
                ?? Path.Combine(Environment.CurrentDirectory, "Device"));
            Directory.CreateDirectory(deviceRoot);
        }

        public void Disconnect()
        {
            deviceRoot = null;
        }

        public void CopyFileFromDevice(string desktopFileName, string deviceFileName, bool overwrite)
        {
            Copy(ToLocal(deviceFileName), desktopFileName, overwrite);
        }

        public void CopyFileOnDevice(string existingFileName, string newFileName, bool overwrite)
        {
            Copy(ToLocal(existingFileName), ToLocal(newFileName), overwrite);
        }

        public void CopyFileToDevice(string desktopFileName, string deviceFileName, bool overwrite)
        {
            Copy(desktopFileName, ToLocal(deviceFileName), overwrite);
        }

        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>
        /// Maps a device path ('\' or '/' separated, rooted or not) into the device root folder.
        /// </summary>
        private string ToLocal(string devicePath)
        {
            if (deviceRoot == null)
            {
                throw new InvalidOperationException("Not connected to a device.");
            }

            var parts = devicePath.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            return Path.Combine(new[] { deviceRoot }.Concat(parts).ToArray());
        }

        /// <summary>
        /// Refuses a read-only target as Windows does, also where the file system would let it
        /// pass (as for root under Mono).
        /// </summary>
        private static void Copy(string from, string to, bool overwrite)
        {
            if (File.Exists(to) && (File.GetAttributes(to) & FileAttributes.ReadOnly) != 0)
            {
                throw new UnauthorizedAccessException($"Access to the path \"{to}\" is denied.");
            }

            File.Copy(from, to, overwrite);
        }
    }
}
