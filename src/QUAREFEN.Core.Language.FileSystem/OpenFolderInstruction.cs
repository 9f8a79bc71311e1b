/*
 * Shows a folder in Windows Explorer. Parse stores Path and RelativeTo; Execute resolves them,
 * checks that the folder exists and starts explorer.exe on it.
 */
using System.IO;
using System.Xml.Linq;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.DataAccess;
using QUAREFEN.Core.Language.FileSystem.Properties;

namespace QUAREFEN.Core.Language.FileSystem
{
    internal class OpenFolderInstruction : IInstruction
    {
        private readonly ISystemService systemService;
        private readonly IVariableProvider variableProvider;
        private readonly IMessageSystem messageSystem;
        private string path;
        private string relativeTo;

        public OpenFolderInstruction(ISystemService systemService, IVariableProvider variableProvider, IMessageSystem messageSystem)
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
            // Only a directory passes this check, so a path to a file is reported as a missing
            // directory.
            if (!Directory.Exists(fullPath))
            {
                messageSystem.Show(string.Format(Resources.ErrorDirectoryNotFound, fullPath),
                    Resources.ErrorDirectoryNotFoundTitle, MessageButton.Ok);
                return;
            }

            // The path is wrapped in double quotes so that a folder name with spaces reaches
            // explorer.exe as one argument, for example C:\My Data becomes "C:\My Data".
            systemService.StartProcess("explorer.exe", $"\"{fullPath}\"");
        }
    }
}
