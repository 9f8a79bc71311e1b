/*
 * Runs a checkout with the executable held in the Tfs variable. Parse stores the Path and
 * RelativeTo attributes in fields, so it must run before Execute. Execute looks up the variable
 * that RelativeTo names, joins its value with Path and passes the result quoted after "checkout".
 */
using System.Xml.Linq;

using QUAREFEN.Core.Client;
using QUAREFEN.Core.DataAccess;

namespace QUAREFEN.Core.Language.VisualStudio
{
	internal class TfsCheckoutInstruction : IInstruction
	{
		private readonly IVariableProvider variableProvider;
		private readonly ISystemService systemService;

		public TfsCheckoutInstruction(IVariableProvider variableProvider, ISystemService systemService)
		{
			this.variableProvider = variableProvider;
			this.systemService = systemService;
		}

		private string path;

		private string relativeTo;

		public IInstruction Parse(XElement instructionElement)
		{
			path = instructionElement.GetString("Path");
			relativeTo = instructionElement.TryGetString("RelativeTo");

			return this;
		}

		public void Execute()
		{
			// RelativeTo holds a variable name, not a folder: with "Workspace", that variable's
			// value is combined with Path.
			string fullPath = PathNavigator.Combine(variableProvider.Get(relativeTo), path);
			string executablePath = variableProvider.Get(VisualStudioConstants.TfsKey);
			string arguments = string.Format("checkout \"{0}\"", fullPath);

			systemService.StartProcessListening(executablePath, arguments);
		}
	}
}
