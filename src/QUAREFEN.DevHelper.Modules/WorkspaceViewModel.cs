/*
 * Read-only view of one Workspace, exposing its name and path for display in the workspace list.
 */
using QUAREFEN.Core.Client;
using QUAREFEN.DevHelper.Modules.Models;

namespace QUAREFEN.DevHelper.Modules
{
    internal class WorkspaceViewModel : ViewModel<Workspace>
    {
        public string Name => Model.Name;
        public string Path => Model.Path;

        public WorkspaceViewModel(Workspace model) : base(model)
        {
        }
    }
}
