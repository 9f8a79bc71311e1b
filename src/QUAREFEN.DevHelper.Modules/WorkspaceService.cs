/*
 * Holds the workspace list read from settings and the current workspace. Setting the current
 * workspace copies its path into the Workspace variable so other code can use it. Initialize fills
 * the list once, and later calls return early.
 */
using QUAREFEN.Core;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Language;
using QUAREFEN.DevHelper.Modules.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUAREFEN.DevHelper.Modules
{
    internal class WorkspaceService : IWorkspaceService
    {
        private readonly IWorkspaceReader reader;
        private readonly IVariableSetter variableSetter;
        private readonly ISettingsService settingsService;

        private Workspace _CurrentWorkspace;
        public Workspace CurrentWorkspace
        {
            get
            {
                return _CurrentWorkspace;
            }
            // Setting null passes a null path to the variable setter.
            set
            {
                _CurrentWorkspace = value;
                variableSetter.Set("Workspace", value?.Path);
            }
        }

        public List<Workspace> Workspaces { get; }

        public WorkspaceService(IWorkspaceReader reader, IVariableSetter variableSetter, ISettingsService settingsService)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }
            this.reader = reader;
            this.variableSetter = variableSetter;
            this.settingsService = settingsService;
            Workspaces = new List<Workspace>();
        }

        public void Initialize()
        {
            // Makes Initialize run only once workspaces exist; with an empty settings section the
            // list stays empty, so every call reads the section again.
            if (Workspaces.Count > 0)
            {
                return;
            }
            reader.Read(settingsService.GetSection("Workspaces")).ForEach(Workspaces.Add);
            // The first workspace becomes current, or null when the list is empty.
            CurrentWorkspace = Workspaces.FirstOrDefault();
        }
    }
}
