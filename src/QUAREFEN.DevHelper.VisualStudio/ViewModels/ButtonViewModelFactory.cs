/*
 * Holds the shared system service and variable provider, so callers pass only the three values
 * read from XML. Each Create call returns a new ButtonViewModel holding these same two services.
 * The variableProvider kept here becomes each button's fallback for keys other than SolutionFile
 * and Solution.
 */
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Language;

namespace QUAREFEN.DevHelper.VisualStudio.ViewModels
{
    internal interface IButtonViewModelFactory
    {
        ButtonViewModel Create(string content, string visualStudioVersion, string solutionPath);
    }

    internal class ButtonViewModelFactory : IButtonViewModelFactory
    {
        private readonly ISystemService systemService;
        private readonly IVariableProvider variableProvider;

        public ButtonViewModelFactory(ISystemService systemService, IVariableProvider variableProvider)
        {
            this.systemService = systemService;
            this.variableProvider = variableProvider;
        }

        public ButtonViewModel Create(string content, string visualStudioVersion, string solutionPath)
        {
            return new ButtonViewModel(content, visualStudioVersion, solutionPath, systemService, variableProvider);
        }
    }
}
