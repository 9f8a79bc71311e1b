/*
 * Builds a runnable step from an XML element, then runs it.
 */
namespace QUAREFEN.Core.Language
{
    using System.Xml.Linq;

    public interface IInstruction
    {
        IInstruction Parse(XElement instructionElement);

        void Execute();
    }
}
