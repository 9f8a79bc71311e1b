using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using System;
using System.Diagnostics;

namespace QUAREFEN.DevHelper.Modules
{
    /// <summary>
    /// Menu area offering settings and help commands next to the listed areas.
    /// </summary>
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
        /// Settings command does nothing yet; the command exists so the view can bind to it.
        /// </summary>
        private void ShowSettings()
        {
        }

        /// <summary>
        /// Opens the FAQ page with the shell's default handler for web addresses.
        /// </summary>
        private void ShowHelp()
        {
            Process.Start("http://helpdesk.example/Software/DevHelper/FAQ");
        }
    }
}
