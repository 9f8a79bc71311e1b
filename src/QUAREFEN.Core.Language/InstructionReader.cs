/*
 * Walks the child elements of an XML element, asks the factory for an instruction matching each
 * element's local name, and parses the element into it.
 */
namespace QUAREFEN.Core.Language
{
    using QUAREFEN.Core.Dependency;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class InstructionReader : IInstructionReader
    {
        private readonly IInstructionsFactory factory;

        public InstructionReader(IInstructionsFactory factory)
        {
            this.factory = factory;
        }

        /// <summary>
        /// Deferred: nothing is created until the result is enumerated, and an unknown element name
        /// makes the factory throw at that point, ending the sequence.
        /// </summary>
        public IEnumerable<IInstruction> Read(XElement instructionsElement, IDependencyResolver resolver = null)
        {
            foreach (var element in instructionsElement.Elements())
            {
                yield return this.factory.Create(element.Name.LocalName, resolver).Parse(element);
            }
        }

        public IEnumerable<IInstruction> TryRead(XElement instructionsElement, IDependencyResolver resolver = null)
        {
            foreach (var element in instructionsElement.Elements())
            {
                // Unknown names return null and are skipped, so the remaining children still
                // yield.
                var instruction = this.factory.TryCreate(element.Name.LocalName, null, resolver);
                if (instruction != null)
                {
                    yield return instruction.Parse(element);
                }
            }
        }
    }
}
