using QUAREFEN.Core;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace QUAREFEN.DevHelper.Modules
{
    /// <summary>
    /// Lets the user pick the current workspace and remembers the choice between showings.
    /// </summary>
    internal class WorkspacesAreaViewModel : AreaViewModel
    {
        private readonly IWorkspaceService workspaceService;

        public ObservableCollection<WorkspaceViewModel> Workspaces { get; }
        private WorkspaceViewModel selectedWorkspace;

        public WorkspaceViewModel SelectedWorkspace
        {
            get
            {
                return selectedWorkspace;
            }
            set
            {
                if (object.Equals(selectedWorkspace, value))
                {
                    return;
                }
                selectedWorkspace = value;
                // The service is updated before the change is raised; setting null here would
                // throw.
                workspaceService.CurrentWorkspace = value.ToModel();
                RaisePropertyChanged("SelectedWorkspace");
            }
        }


        public WorkspacesAreaViewModel(IWorkspaceService workspaceService)
        {
            this.workspaceService = workspaceService;

            Workspaces = new ObservableCollection<WorkspaceViewModel>();
        }

        public override Uri GetResources()
        {
            return PackUri.Create(this, "/WorkspacesArea/WorkspacesAreaView.xaml");
        }

        public override void OnShow()
        {
            base.OnShow();
            workspaceService.Initialize();
            // Items are added on every show without clearing, so showing the area again lists
            // workspaces twice.
            workspaceService.Workspaces.Select(x => new WorkspaceViewModel(x)).ForEach(Workspaces.Add);
            string workspacePath = Properties.Settings.Default.SelectedWorkspace;
            // The remembered path is preferred; an unknown path falls back to the first workspace.
            SelectedWorkspace = Workspaces.FirstOrDefault(x => x.Path == workspacePath) ?? Workspaces.FirstOrDefault();
        }

        public override void OnHide()
        {
            base.OnHide();

            // The choice is kept only in memory here; writing the settings to disk is left to
            // other code.
            if (SelectedWorkspace != null)
            {
                Properties.Settings.Default.SelectedWorkspace = SelectedWorkspace.Path;
            }
        }
    }
}
