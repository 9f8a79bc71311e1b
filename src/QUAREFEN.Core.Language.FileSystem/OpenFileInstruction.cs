/*
 * Opens a file with the system's handler. Parse stores Path and RelativeTo, and Execute builds the
 * full path from the variable named by RelativeTo plus Path.
 */
using System.IO;
using System.Xml.Linq;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.DataAccess;
using QUAREFEN.Core.Language.FileSystem.Properties;

namespace QUAREFEN.Core.Language.FileSystem
{
    internal class OpenFileInstruction : IInstruction
    {
        private readonly ISystemService systemService;
        private readonly IVariableProvider variableProvider;
        private readonly IMessageSystem messageSystem;
        private string path;
        private string relativeTo;

        public OpenFileInstruction(ISystemService systemService, IVariableProvider variableProvider, IMessageSystem messageSystem)
        {
            this.systemService = systemService;
            this.variableProvider = variableProvider;
            this.messageSystem = messageSystem;
        }

        public IInstruction Parse(XElement instructionElement)
        {
            path = instructionElement.GetString("Path", null);
            relativeTo = instructionElement.TryGetString("RelativeTo");
            return this;
        }

        public void Execute()
        {
            var fullPath = PathNavigator.Combine(variableProvider.Get(relativeTo), path);
            // A missing file is reported to the user with the full path filled into the message,
            // and the instruction ends there. OpenFile is called only for a path that existed when
            // it was checked.
            if (!File.Exists(fullPath))
            {
                messageSystem.Show(string.Format(Resources.ErrorFileNotFound, fullPath),
                    Resources.ErrorFileNotFoundTitle, MessageButton.Ok);
                return;
            }

            systemService.OpenFile(fullPath);
        }
    }
}
