using System.IO;
using System.Xml.Linq;

using QUAREFEN.Core.Client;
using QUAREFEN.Core.Language;

namespace QUAREFEN.Core.Language.VisualStudio
{
	/// <summary>
	/// Parses nothing; builds every solution below the Workspace folder with the executable of the
	/// MsBuild variable, one after another.
	/// </summary>
	internal class BuildAllInstruction : IInstruction
	{
		private readonly IVariableProvider variableProvider;
		private readonly ISystemService systemService;

		public BuildAllInstruction(IVariableProvider variableProvider, ISystemService systemService)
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
			string workspacePath = variableProvider.Get(VisualStudioConstants.WorkspacePathKey);

			foreach (string solutionFile in Directory.GetFiles(workspacePath, "*.sln", SearchOption.AllDirectories))
			{
				// The path is quoted so that spaces in it stay one argument; each build is waited
				// for before the next one starts.
				string arguments = string.Format("\"{0}\"", solutionFile);
				systemService.StartProcessListening(executablePath, arguments).AttachedProcess.WaitForExit();
			}
		}
	}
}
