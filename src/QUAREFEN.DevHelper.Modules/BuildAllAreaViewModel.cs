/*
 * Drives a build-all screen. On first activation it scans the configured folders for solution
 * files on a background task and lists them as selectable rows; it then runs MsBuild on the chosen
 * ones, one after another. Folder paths come from the Path children of the area XML, so Parse must
 * run before the first activation starts the search. The private CanBuild flag gates both build
 * commands and is cleared while a search or build runs, while Status, Progress and
 * IsProgressIndeterminate report to the view. The continue command uses each row's Status string
 * ("Building...", "Success", "Failed", "Ignored" or empty) to decide what to build next.
 */
using QUAREFEN.Core;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Client.Extensions;
using QUAREFEN.Core.Language;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Windows.Threading;
using System.Diagnostics;

namespace QUAREFEN.DevHelper.Modules
{
    internal class BuildAllAreaViewModel : AreaViewModel
    {
        private readonly ISolutionSearcher solutionSearcher;
        private readonly IVariableProvider variableProvider;
        private readonly ISystemService systemService;
        private readonly IAreaService areaService;

        #region Properties

        private string _Status;
        public string Status
        {
            get
            {
                return _Status;
            }
            set
            {
                if (object.Equals(_Status, value))
                {
                    return;
                }
                _Status = value;
                RaisePropertyChanged("Status");
            }
        }

        private double _Progress;
        public double Progress
        {
            get
            {
                return _Progress;
            }
            set
            {
                if (object.Equals(_Progress, value))
                {
                    return;
                }
                _Progress = value;
                RaisePropertyChanged("Progress");
            }
        }

        private bool _IsProgressIndeterminate;
        public bool IsProgressIndeterminate
        {
            get
            {
                return _IsProgressIndeterminate;
            }
            set
            {
                if (object.Equals(_IsProgressIndeterminate, value))
                {
                    return;
                }
                _IsProgressIndeterminate = value;
                RaisePropertyChanged("IsProgressIndeterminate");
            }
        }

        public ObservableCollection<BuildAllSolutionViewModel> Solutions { get; }
        public AsyncCommand BuildCommand { get; }

        private bool _IsBuildButtonVisible;
        public bool IsBuildButtonVisible
        {
            get
            {
                return _IsBuildButtonVisible;
            }
            private set
            {
                if (object.Equals(_IsBuildButtonVisible, value))
                {
                    return;
                }
                _IsBuildButtonVisible = value;
                RaisePropertyChanged("IsBuildButtonVisible");
            }
        }

        private bool _CanBuild;
        /// <summary>
        /// Not a change-notifying property: every set, even to the same value, asks both build
        /// commands to re-query their can-execute state on the UI thread, because the search sets
        /// it from a background task.
        /// </summary>
        private bool CanBuild
        {
            get
            {
                return _CanBuild;
            }
            set
            {
                _CanBuild = value;
                dispatcher.InvokeIfRequired(() => BuildCommand.RefreshCanExecuteChanged());
                dispatcher.InvokeIfRequired(() => BuildContinueCommand.RefreshCanExecuteChanged());
            }
        }

        public bool IgnoreBuildErrors { get; set; }
        public AsyncCommand SelectAllCommand { get; private set; }
        public AsyncCommand SelectNoneCommand { get; private set; }
        public AsyncCommand BuildContinueCommand { get; }

        #endregion


        private readonly Dispatcher dispatcher;
        /// <summary>
        /// Root folders to search, filled by Parse from the area XML; when the area has no Path
        /// elements the list stays empty and the search finds nothing.
        /// </summary>
        private readonly IList<string> paths;
        /// <summary>
        /// Set on the first activation so the search runs once per instance and not on every
        /// re-activation.
        /// </summary>
        private bool isSearched = false;


        public BuildAllAreaViewModel(ISolutionSearcher solutionSearcher, IVariableProvider variableProvider, ISystemService systemService, IAreaService areaService)
        {
            Title = Properties.Resources.BuildAll;
            this.solutionSearcher = solutionSearcher;
            this.variableProvider = variableProvider;
            this.systemService = systemService;
            this.areaService = areaService;

            Solutions = new ObservableCollection<BuildAllSolutionViewModel>();
            // Captured here so background work can marshal collection and command updates onto the
            // application's UI thread.
            dispatcher = Application.Current.Dispatcher;
            paths = new List<string>();
            BuildCommand = new AsyncCommand(BuildSolutions, () => CanBuild);
            BuildContinueCommand = new AsyncCommand(ContinueBuildSolutions, () => CanBuild);
            SelectAllCommand = new AsyncCommand(SelectAll);
            SelectNoneCommand = new AsyncCommand(SelectNone);
        }

        /// <summary>
        /// Appends each Path child's text to paths; these are the folders the first search uses.
        /// </summary>
        public override void Parse(XElement areaElement)
        {
            base.Parse(areaElement);
            foreach (XElement pathElement in areaElement.Elements("Path"))
            {
                paths.Add(pathElement.Value);
            }
        }

        public override Uri GetResources()
        {
            return PackUri.Create(this, "/BuildAllArea/Views.xaml");
        }

        public override void OnActivate()
        {
            base.OnActivate();

            if (isSearched)
            {
                return;
            }

            isSearched = true;
            // Runs the search off the UI thread; the flag is set before this, so a second
            // activation during the search does not start another one.
            Task.Factory.StartNew(SearchSolutions);
        }

        private void AddSolutions(IEnumerable<BuildAllSolutionViewModel> solutions)
        {
            // Solutions is bound to the view, so the whole batch is added through the dispatcher
            // rather than from the background thread.
            dispatcher.InvokeIfRequired(() => Solutions.AddRange(solutions));
        }

        private void SearchSolutions()
        {
            CanBuild = false;
            Status = Properties.Resources.SearchingSolutions;
            IsProgressIndeterminate = true;

            // Example: two folders holding three and two solutions give five rows, and the status
            // line then shows that count.
            AddSolutions(solutionSearcher.Search(paths));

            Status = string.Format(Properties.Resources.SolutionsFound, Solutions.Count);
            // The search has no measurable steps, so the bar is indeterminate while it runs and
            // set to full when it ends.
            Progress = 1;
            IsProgressIndeterminate = false;
            IsBuildButtonVisible = true;
            CanBuild = true;
        }

        private void BuildSolutions()
        {
            // Rows with Build unchecked are skipped, which by default includes ignored ones; the
            // order of Solutions is the build order.
            List<BuildAllSolutionViewModel> solutionsToBuild = Solutions.Where(x => x.Build).ToList();
            BuildSolutions(solutionsToBuild);
        }

        private void ContinueBuildSolutions()
        {
            // Resumes a run: first the checked rows never attempted (empty Status), and only when
            // none remain, the checked rows that failed. Example: A succeeds, B fails and the run
            // stops, so C is picked next; once C is done, the next continue retries B.
            List<BuildAllSolutionViewModel> solutionsToBuild = Solutions.Where(x => x.Build && string.IsNullOrEmpty(x.Status)).ToList();
            if (solutionsToBuild.Count == 0)
            {
                solutionsToBuild = Solutions.Where(x => x.Build && x.Status == "Failed").ToList();
            }
            BuildSolutions(solutionsToBuild);
        }

        private void BuildSolutions(IList<BuildAllSolutionViewModel> solutionsToBuild) {
            CanBuild = false;
            // Path of the MsBuild executable, looked up by variable name; Module fills variables
            // from the Variables settings section.
            string msBuild = variableProvider.Get("MsBuild");

            foreach (BuildAllSolutionViewModel solution in solutionsToBuild)
            {
                int index = solutionsToBuild.IndexOf(solution);
                Status = string.Format(Properties.Resources.BuildSolution, index +1, solutionsToBuild.Count, solution.Name);
                // Progress is the fraction completed before this solution: with four to build, the
                // third shows 2/4 = 0.5 and a status of 3 of 4.
                Progress = (double)index / solutionsToBuild.Count;
                solution.Status = "Building...";

                // The solution path is quoted so that a path with spaces reaches MsBuild as one
                // argument.
                string arguments = string.Format("\"{0}\"", solution.Path);
                IConsoleAreaViewModel consoleViewModel = systemService.StartProcessListening(msBuild, arguments, null, true, 10000);
                Process process = consoleViewModel.AttachedProcess;
                // Blocks this thread until the build process ends, so solutions build strictly one
                // at a time.
                process.WaitForExit();

                if (process.ExitCode == 0)
                {
                    solution.Status = "Success";
                    // Successful builds close their console; failed ones keep it open for
                    // inspection.
                    consoleViewModel.Close();
                }
                else
                {
                    solution.Status = "Failed";
                    Status = Properties.Resources.SolutionsFailed;

                    // Without IgnoreBuildErrors the run stops at the first failure and shows its
                    // console output; builds are re-enabled so the user can continue after it.
                    if (!IgnoreBuildErrors)
                    {
                        CanBuild = true;
                        areaService.BringToFront(consoleViewModel);
                        return;
                    }
                }
            }

            // Reached only when the loop processed every selected solution, meaning there was no
            // failure or failures were ignored; the count is the size of the list, not the number
            // of successes.
            Progress = 1;
            Status = string.Format(Properties.Resources.SolutionBuilded, solutionsToBuild.Count);
            CanBuild = true;
        }

        /// <summary>
        /// Checks every row, including ignored ones.
        /// </summary>
        private void SelectAll()
        {
            foreach (BuildAllSolutionViewModel viewModel in Solutions)
            {
                viewModel.Build = true;
            }
        }

        private void SelectNone()
        {
            foreach (BuildAllSolutionViewModel viewModel in Solutions)
            {
                viewModel.Build = false;
            }
        }
    }
}
