/*
 * Menu area built on the list base area, adding two commands: one opens or focuses the settings
 * area through the area service, the other opens the help page.
 */
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using System;
using System.Diagnostics;
using System.Linq;

namespace QUAREFEN.DevHelper.Modules
{
    public class MenuAreaViewModel : ListBaseAreaViewModel
    {
        private readonly IAreaService areaService;

        public ActionCommand ShowSettingsCommand { get; }
        public ActionCommand HelpCommand { get; }

        public MenuAreaViewModel(IAreaReader areaReader, IAreaService areaService) : base(areaReader)
        {
            this.areaService = areaService;
            ShowSettingsCommand = new ActionCommand(ShowSettings);
            HelpCommand = new ActionCommand(ShowHelp);
        }

        public override Uri GetResources()
        {
           return PackUri.Create(this, "/MenuArea/MenuAreaView.xaml");
        }

        /// <summary>
        /// Brings the shown settings area to front, or shows a new one when none is shown.
        /// </summary>
        private void ShowSettings()
        {
            // Only the first shown SettingsAreaViewModel is considered, so this command creates a
            // new settings area only when none is shown.
            IAreaViewModel settingsArea = areaService.Areas.OfType<SettingsAreaViewModel>().FirstOrDefault();
            if (settingsArea == null)
            {
                areaService.Show<SettingsAreaViewModel>();
                return;
            }
            areaService.BringToFront(settingsArea);
        }

        private void ShowHelp()
        {
            // Process.Start with a web address hands it to the shell, which opens it in the
            // system's default browser.
            Process.Start("http://helpdesk.example/Software/DevHelper/FAQ");
        }
    }
}
