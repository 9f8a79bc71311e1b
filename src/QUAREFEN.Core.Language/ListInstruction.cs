/*
 * Groups the instructions read from its element's children and executes them as one.
 */
namespace QUAREFEN.Core.Language
{
    using System.Collections.Generic;
    using System.Xml.Linq;

    class ListInstruction : IInstruction
    {
        private readonly InstructionReader reader;
        private IEnumerable<IInstruction> instructions;

        public ListInstruction(InstructionReader reader)
        {
            this.reader = reader;
        }

        public IInstruction Parse(XElement instructionElement)
        {
            // Read is lazy, so child instructions are created and parsed only when Execute
            // enumerates them, again on each call.
            this.instructions = this.reader.Read(instructionElement);

            return this;
        }
        public void Execute()
        {
            this.instructions.ForEach(x => x.Execute());            
        }
    }
}
