using System.Xml.Linq;

using QUAREFEN.Core.Language;

namespace QUAREFEN.Core.Language.VisualStudio
{
	/// <summary>
	/// Parses nothing and executes nothing, so a script step with this name is accepted and
	/// skipped.
	/// </summary>
	internal class BuildAllInstruction : IInstruction
	{
		public IInstruction Parse(XElement instructionElement)
		{
			return this;
		}

		public void Execute()
		{
		}
	}
}
