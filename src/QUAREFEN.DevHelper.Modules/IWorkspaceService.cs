/*
 * Contract exposing a workspace list, a settable current workspace and an Initialize step.
 */
using QUAREFEN.DevHelper.Modules.Models;
using System.Collections.Generic;

namespace QUAREFEN.DevHelper.Modules {
    public interface IWorkspaceService {
        Workspace CurrentWorkspace { get; set; }

        List<Workspace> Workspaces { get; }

        void Initialize();
    }
}
