/*
 * Turns each child element of an XML element into an instruction; TryRead is the variant that
 * skips unknown names.
 */
namespace QUAREFEN.Core.Language
{
    using QUAREFEN.Core.Dependency;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public interface IInstructionReader
    {
        IEnumerable<IInstruction> Read(XElement instructionsElement, IDependencyResolver resolver = null);

        IEnumerable<IInstruction> TryRead(XElement instructionsElement, IDependencyResolver resolver = null);
    }
}
