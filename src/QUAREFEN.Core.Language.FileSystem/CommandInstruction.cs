/*
 * Turns an XML instruction element into a command launch. Parse stores the attributes, and Execute
 * builds the full path from the variable named by RelativeTo plus Path, then starts the file found
 * there as a process with Arguments. The save-then-run branch ends in the same existence check and
 * launch step, so in both branches a missing file is reported in a message box instead of starting
 * anything.
 */
using System.IO;
using System.Xml.Linq;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.DataAccess;
using QUAREFEN.Core.Language.FileSystem.Properties;

namespace QUAREFEN.Core.Language.FileSystem
{
    /// <summary>
    /// Runs a command file at Path, or, when no Command is given but CopyFrom is, reads the command
    /// text from that file, saves it at Path and then runs the saved file.
    /// </summary>
    internal class CommandInstruction : IInstruction
    {
        private readonly ISystemService systemService;
        private readonly IVariableProvider variableProvider;
        private readonly IMessageSystem messageSystem;
        private string path;
        private string relativeTo;
        private string copyFrom;

        public string Arguments { get; set; }

        public string Command { get; set; }
        
        public CommandInstruction(ISystemService systemService, IVariableProvider variableProvider, IMessageSystem messageSystem)
        {
            this.systemService = systemService;
            this.variableProvider = variableProvider;
            this.messageSystem = messageSystem;
        }

        public IInstruction Parse(XElement instructionElement)
        {
            path = instructionElement.GetString("Path", null);
            relativeTo = instructionElement.TryGetString("RelativeTo");
            Arguments = instructionElement.TryGetString("Arguments");
            Command = instructionElement.TryGetString("Command");
            copyFrom = instructionElement.TryGetString("CopyFrom");
            return this;
        }

        public void Execute()
        {
            // Path is resolved against the variable named by RelativeTo, but CopyFrom is not and
            // is read exactly as given.
            var fullPath = PathNavigator.Combine(variableProvider.Get(relativeTo), path);

            // Command is written to disk only in this branch; when Command is already set, Path
            // must hold the file. Execute fills Command with the read text, so a second Execute on
            // the same instance skips this branch and just runs the saved file.
            if (string.IsNullOrEmpty(Command) && !string.IsNullOrEmpty(copyFrom))
            {
                Command = File.ReadAllText(copyFrom);
                ExecuteNotExistingCommand(fullPath);
                return;
            }
            ExecuteExistingCommand(fullPath);
        }

        private void ExecuteExistingCommand(string fullPath)
        {
            if (!File.Exists(fullPath))
            {
                messageSystem.Show(string.Format(Resources.ErrorCommandNotFound, fullPath),
                    Resources.ErrorCommandNotFoundTitle, MessageButton.Ok);
                return;
            }

            Execute(fullPath);
        }

        protected virtual void Execute(string fullPath)
        {
            // The method is protected virtual, so a derived class can override how the process is
            // started; every value besides the path and Arguments is passed as a fixed value.
            systemService.StartProcessListening(fullPath, Arguments, null, false, 10000);
        }

        private void ExecuteNotExistingCommand(string fullPath)
        {
            // Creating the parent folder first lets WriteAllText succeed when the folder does not
            // exist yet; a file already at the path is overwritten.
            Directory.GetParent(fullPath).Create();

            File.WriteAllText(fullPath, Command);

            ExecuteExistingCommand(fullPath);
        }
    }
}
