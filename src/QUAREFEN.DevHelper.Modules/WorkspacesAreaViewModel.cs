/*
 * Area that lists workspaces and lets the user pick the current one. Each time it is shown, it
 * loads workspaces through the service, rebuilds its list and restores the last choice from user
 * settings. Selecting a row sets the service's current workspace, and hiding the area saves the
 * choice.
 */
using QUAREFEN.Core;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace QUAREFEN.DevHelper.Modules
{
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
                // Pushes the chosen workspace into the service, which sets the Workspace variable
                // to its path.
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
            // Settings are read only until a read yields workspaces; after that, later shows reuse
            // the service's list.
            workspaceService.Initialize();
            // The list is refilled on every show, so showing the area again lists each workspace
            // once.
            Workspaces.Clear();
            workspaceService.Workspaces.Select(x => new WorkspaceViewModel(x)).ForEach(Workspaces.Add);
            string workspacePath = Properties.Settings.Default.SelectedWorkspace;
            // Falls back to the first workspace when no row's path equals the saved one, for
            // example when nothing has been saved yet.
            SelectedWorkspace = Workspaces.FirstOrDefault(x => x.Path == workspacePath) ?? Workspaces.FirstOrDefault();
        }

        public override void OnHide()
        {
            base.OnHide();

            // The choice is written to the user settings, so the next start selects it again.
            if (SelectedWorkspace != null)
            {
                Properties.Settings.Default.SelectedWorkspace = SelectedWorkspace.Path;
                Properties.Settings.Default.Save();
            }
        }
    }
}
