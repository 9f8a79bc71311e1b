/*
 * Rewrites a text file in place, putting the With text wherever the Replace text occurs, after
 * resolving Path against the variable named by RelativeTo.
 */
using System.IO;
using System.Xml.Linq;
using QUAREFEN.Core.DataAccess;

namespace QUAREFEN.Core.Language.FileSystem
{
    internal class ReplaceInstruction : IInstruction
    {
        private readonly IVariableProvider variableProvider;
        private string replace;
        private string with;
        private string path;
        private string relativeTo;

        public ReplaceInstruction(IVariableProvider variableProvider)
        {
            this.variableProvider = variableProvider;
        }

        public IInstruction Parse(XElement instructionElement)
        {
            path = instructionElement.GetString("Path", null);
            relativeTo = instructionElement.TryGetString("RelativeTo");
            replace = instructionElement.GetString("Replace", null);
            with = instructionElement.GetString("With", null);
            return this;
        }

        public void Execute()
        {
            var fullPath = PathNavigator.Combine(variableProvider.Get(relativeTo), path);
            // The file is read whole, changed with string.Replace, which swaps every
            // case-sensitive occurrence ("a-b-a" with a replaced by c gives "c-b-c"), and written
            // back over the same path. Nothing checks that the file exists first, so a missing
            // file throws.
            var text = File.ReadAllText(fullPath);
            text = text.Replace(replace, with);
            File.WriteAllText(fullPath, text);
        }
    }
}
