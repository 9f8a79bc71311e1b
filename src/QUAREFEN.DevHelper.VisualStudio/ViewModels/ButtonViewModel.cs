/*
 * A clickable solution entry that also serves variables by adding two keys on top of an injected
 * provider. OpenSolution and Get both build the solution path at call time by combining the
 * injected provider's Workspace value with SolutionPath. A changed Workspace is therefore picked
 * up without rebuilding the button.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using QUAREFEN.Core;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Language;
using QUAREFEN.DevHelper.Modules.ViewModels;
using QUAREFEN.DevHelper.VisualStudio.Properties;

namespace QUAREFEN.DevHelper.VisualStudio.ViewModels
{
    internal class ButtonViewModel : ViewModel, IVariableProvider
    {
        private readonly ISystemService systemService;
        private readonly IVariableProvider variableProvider;

        public string Content { get; }

        public string VisualStudioVersion { get; }

        public string SolutionPath { get; }

        public ObservableCollection<ActionViewModel> Actions { get; }

        public ActionCommand OpenSolutionCommand { get; }

        public Uri Icon { get; }

        public ButtonViewModel(string content, string visualStudioVersion, string solutionPath, ISystemService systemService, IVariableProvider variableProvider)
        {
            this.systemService = systemService;
            this.variableProvider = variableProvider;
            SolutionPath = solutionPath;
            VisualStudioVersion = visualStudioVersion;
            Content = content;
            Actions = new ObservableCollection<ActionViewModel>();
            OpenSolutionCommand = new ActionCommand(OpenSolution, null);

            // The icon path is built from the application's base directory, not the working
            // directory, and wrapped in an absolute Uri.
            Icon = new Uri(PathNavigator.Combine(AppDomain.CurrentDomain.BaseDirectory, "Icons\\solution.png"), UriKind.Absolute);
        }

        private void OpenSolution()
        {
            var solutionPath = PathNavigator.Combine(variableProvider.Get("Workspace"), SolutionPath);
            // When the file does not exist, a modal Stop message shows the full combined path and
            // nothing is opened.
            if (!File.Exists(solutionPath))
            {
                MessageBox.Show(string.Format(Resources.ErrorSolutionNotFound, solutionPath), Resources.ErrorSolutionNotFoundTitle, MessageBoxButton.OK, MessageBoxImage.Stop);

                return;
            }

            systemService.OpenFile(solutionPath);
        }

        /// <summary>
        /// SolutionFile and Solution are answered here, and Solution is the Parent of the
        /// SolutionFile path. Every other key goes to the injected provider. That provider is a
        /// separate object, not this instance, so the lookups do not recurse.
        /// </summary>
        public string Get(string key)
        {
            if (key == "SolutionFile")
            {
                return PathNavigator.Combine(variableProvider.Get("Workspace"), SolutionPath);
            }

            if (key == "Solution")
            {
                return PathNavigator.Parent(Get("SolutionFile"));
            }

            return variableProvider.Get(key);
        }
    }
}
