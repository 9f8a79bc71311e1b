// Stand-in for Ookii.Dialogs.Wpf's VistaFolderBrowserDialog (the Ookii.Dialogs.Wpf package is not
// served here). It offers only the members DevHelper calls and hands the work to the WinForms
// FolderBrowserDialog.
using System.Windows.Forms;

namespace Ookii.Dialogs.Wpf
{
    /// <summary>
    /// Lets the user pick a folder; SelectedPath is the start folder and, after OK, the choice.
    /// </summary>
    public class VistaFolderBrowserDialog
    {
        public string SelectedPath { get; set; }

        /// <summary>
        /// True when the user chose a folder, false when the dialog was cancelled.
        /// </summary>
        public bool? ShowDialog()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = SelectedPath;
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                SelectedPath = dialog.SelectedPath;
                return true;
            }
        }
    }
}
