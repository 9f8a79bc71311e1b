/*
 * Copies one file over a RAPI connection, using source and target paths read from an XML
 * instruction element. Parse must run before Execute, because it fills the four path fields that
 * Execute resolves through GetPath and PathNavigator.Combine. Execute shows a start notice,
 * connects, picks the copy direction from the relative-to keys, disconnects and reports the result
 * through the message system.
 */
using System;
using System.Xml.Linq;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.DataAccess;
using OpenNETCF.Desktop.Communication;

namespace QUAREFEN.Core.Language.CeFileSystem
{
    internal class CeCopyInstruction : IInstruction
    {
        private const string MobileDeviceKey = "MobileDevice";
        private readonly IMessageSystem messageSystem;
        private readonly IVariableProvider variableProvider;

        private string from;
        private string fromRelativeTo;
        private string to;
        private string toRelativeTo;

        public CeCopyInstruction(IMessageSystem messageSystem, IVariableProvider variableProvider)
        {
            this.messageSystem = messageSystem;
            this.variableProvider = variableProvider;
        }

        /// <summary>
        /// Parse returns this same instance, so parsing again overwrites the fields; the
        /// relative-to keys are read with TryGetString, unlike From and To.
        /// </summary>
        public IInstruction Parse(XElement instructionElement)
        {
            from = XmlHelper.GetString(instructionElement, "From");
            fromRelativeTo = XmlHelper.TryGetString(instructionElement, "FromRelativeTo");

            to = XmlHelper.GetString(instructionElement, "To");
            toRelativeTo = XmlHelper.TryGetString(instructionElement, "ToRelativeTo");

            return this;
        }

        public void Execute()
        {
            // Each base path comes from GetPath: the device root "\\" for the mobile key,
            // otherwise the variable named by the key.
            var fromPath = PathNavigator.Combine(GetPath(fromRelativeTo), from);
            var toPath = PathNavigator.Combine(GetPath(toRelativeTo), to);

            try
            {

                messageSystem.ShowNotifier("Copy file started...", null, 10000);

                using (var rapi = new RAPI())
                {
                    rapi.Connect();

                    // A "MobileDevice" source key copies from the device, a "MobileDevice" target
                    // key to it, anything else on it. The key match ignores case, as in GetPath.
                    if (MobileDeviceKey.Equals(fromRelativeTo, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The target path is passed first here, unlike the other two calls; the
                        // final true is passed on every branch.
                        rapi.CopyFileFromDevice(toPath, fromPath, true);
                    }
                    else if (MobileDeviceKey.Equals(toRelativeTo, StringComparison.InvariantCultureIgnoreCase))
                    {
                        rapi.CopyFileToDevice(fromPath, toPath, true);
                    }
                    else
                    {
                        rapi.CopyFileOnDevice(fromPath, toPath, true);
                    }

                    // If a copy throws, Disconnect is skipped, but the using block still disposes
                    // rapi.
                    rapi.Disconnect();
                }

                messageSystem.ShowNotifier("File copied!", null, 10000);
            }
            catch (UnauthorizedAccessException exception)
            {
                // Only UnauthorizedAccessException is caught and shown for 30 seconds; any other
                // exception leaves Execute.
                messageSystem.ShowNotifier("File copy failed!\n\n" + exception.Message, null, 30000);
            }
        }

        private string GetPath(string key)
        {
            if (MobileDeviceKey.Equals(key, StringComparison.InvariantCultureIgnoreCase))
            {
                return "\\";
            }

            return this.variableProvider.Get(key);
        }
    }
}
