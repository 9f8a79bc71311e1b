/*
 * Starts one build of the solution named by the SolutionFile variable, running the executable held
 * in the MsBuild variable with that path as its only argument.
 */
using System.Xml.Linq;

using QUAREFEN.Core.Client;
using QUAREFEN.Core.Language;

namespace QUAREFEN.Core.Language.VisualStudio
{
	/// <summary>
	/// Parses nothing; builds the solution of the SolutionFile variable with the executable of the
	/// MsBuild variable.
	/// </summary>
	internal class BuildInstruction : IInstruction
	{
		private readonly IVariableProvider variableProvider;
		private readonly ISystemService systemService;

		public BuildInstruction(IVariableProvider variableProvider, ISystemService systemService)
		{
			this.variableProvider = variableProvider;
			this.systemService = systemService;
		}

		public IInstruction Parse(XElement instructionElement)
		{
			return this;
		}

		public void Execute()
		{
			string executablePath = variableProvider.Get(VisualStudioConstants.MsBuildKey);
			// The quotes keep a path with spaces as one argument.
			string arguments = string.Format("\"{0}\"", variableProvider.Get(VisualStudioConstants.SolutionFileKey));

			// The returned handle is dropped, so nothing here waits for the build to end.
			systemService.StartProcessListening(executablePath, arguments);
		}
	}
}
