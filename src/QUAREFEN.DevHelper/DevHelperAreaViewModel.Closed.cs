using System;

namespace QUAREFEN.DevHelper
{
    internal partial class DevHelperAreaViewModel
    {
        /// <summary>
        /// Saves the selected theme to the user settings when the window closes.
        /// </summary>
        private void OnClosed(object sender, EventArgs args)
        {
            Properties.Settings.Default.Theme = SelectedTheme;
            Properties.Settings.Default.Save();
        }
    }
}
