/*
 * Copies a file or a whole folder from From to To, overwriting what is already at the target. Each
 * path is resolved against its own variable, named by FromRelativeTo and ToRelativeTo.
 */
using System.IO;
using System.Xml.Linq;
using QUAREFEN.Core.DataAccess;

namespace QUAREFEN.Core.Language.FileSystem
{
    internal class CopyInstruction : IInstruction
    {
        private readonly IVariableProvider variableProvider;
        private string from;
        private string to;
        private string fromRelativeTo;
        private string toRelativeTo;

        public CopyInstruction(IVariableProvider variableProvider)
        {
            this.variableProvider = variableProvider;
        }

        public IInstruction Parse(XElement instructionElement)
        {
            from = instructionElement.GetString("From", null);
            fromRelativeTo = instructionElement.TryGetString("FromRelativeTo");
            to = instructionElement.GetString("To", null);
            toRelativeTo = instructionElement.TryGetString("ToRelativeTo");
            return this;
        }

        public void Execute()
        {
            // Without a To value the instruction does nothing.
            if (string.IsNullOrEmpty(to))
            {
                return;
            }

            var fromPath = PathNavigator.Combine(variableProvider.Get(fromRelativeTo), from);
            var toPath = PathNavigator.Combine(variableProvider.Get(toRelativeTo), to);
            // A file is checked for first. A path that is neither a file nor a folder fails both
            // checks and is skipped without any message.
            if (File.Exists(fromPath))
            {
                File.Copy(fromPath, toPath, true);
                return;
            }

            if (Directory.Exists(fromPath))
            {
                DirectoryHelper.Copy(fromPath, toPath, true);
            }
        }
    }
}
