/*
 * Settings page that lists each workspace of the service as an editable row, with commands to add
 * a blank row and to delete a given one.
 */
using QUAREFEN.Core.Client;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace QUAREFEN.DevHelper.Modules
{
    internal class WorkspacesSettingsViewModel : ViewModel
    {
        private readonly IWorkspaceService workspaceService;

        public ObservableCollection<WorkspaceSettingsViewModel> Workspaces { get; private set; }
        public ActionCommand AddWorkspaceCommand { get; private set; }
        public ActionCommand<WorkspaceSettingsViewModel> DeleteWorkspaceCommand { get; private set; }

        public WorkspacesSettingsViewModel(IWorkspaceService workspaceService)
        {
            this.workspaceService = workspaceService;
            // Rows wrap the service's Workspace objects, so edits to Name or Path change those
            // models directly.
            IEnumerable<WorkspaceSettingsViewModel> workspaces = this.workspaceService.Workspaces.Select(x => new WorkspaceSettingsViewModel(x));
            Workspaces = new ObservableCollection<WorkspaceSettingsViewModel>(workspaces);
            AddWorkspaceCommand = new ActionCommand(AddWorkspace);
            DeleteWorkspaceCommand = new ActionCommand<WorkspaceSettingsViewModel>(DeleteWorkspace);
        }

        private void AddWorkspace()
        {
            // New rows start with the localized default name and no path.
            Workspaces.Add(new WorkspaceSettingsViewModel(new Models.Workspace(Properties.Resources.NewWorkspace, null)));
        }

        private void DeleteWorkspace(WorkspaceSettingsViewModel workspace)
        {
            // Removes the row from this collection only; the service's Workspaces list is not
            // changed here.
            Workspaces.Remove(workspace);
        }
    }
}
