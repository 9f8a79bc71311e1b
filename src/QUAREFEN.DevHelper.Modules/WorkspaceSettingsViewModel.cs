/*
 * Editable wrapper around one Workspace: Name and Path write straight through to the model and
 * notify the view, and a browse command lets the user pick the path with a folder dialog.
 */
using QUAREFEN.Core.Client;
using QUAREFEN.DevHelper.Modules.Models;
using Ookii.Dialogs.Wpf;

namespace QUAREFEN.DevHelper.Modules
{
    internal class WorkspaceSettingsViewModel : ViewModel<Workspace>
    {
        public string Name
        {
            get
            {
                return Model.Name;
            }
            set
            {
                Model.Name = value;
                RaisePropertyChanged("Name");
            }
        }

        public string Path
        {
            get
            {
                return Model.Path;
            }
            set
            {
                Model.Path = value;
                RaisePropertyChanged("Path");
            }
        }

        public ActionCommand BrowseCommand { get; private set; }

        public WorkspaceSettingsViewModel(Workspace model) : base(model)
        {
            BrowseCommand = new ActionCommand(Browse);
        }

        private void Browse()
        {
            VistaFolderBrowserDialog dialog = new VistaFolderBrowserDialog();
            // Opens the dialog at the current path.
            dialog.SelectedPath = Path;
            // ShowDialog returns a nullable bool, so cancelling or closing the dialog leaves Path
            // unchanged.
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            Path = dialog.SelectedPath;
        }
    }
}
