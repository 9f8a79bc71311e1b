/*
 * Backs the main DevHelper area. The constructor sets the window title from the assembly version
 * and loads the saved theme. Once the window has loaded, the tabbed area's tabs are added to the
 * shared area service and the first tab is brought forward.
 */
using System;
   using System.Linq;
   using QUAREFEN.Core;
   using QUAREFEN.Core.Client;
   using QUAREFEN.Core.Client.Area;
   using QUAREFEN.DevHelper.Properties;

namespace QUAREFEN.DevHelper
{
    internal partial class DevHelperAreaViewModel : ListBaseAreaViewModel
    {
        private readonly IAreaService areaService;

        public DevHelperAreaViewModel(IAreaService areaService, IWindow window, IAreaReader areaReader)
            : base(areaReader)
        {
            this.areaService = areaService;
            Version version = this.GetType().Assembly.GetName().Version;
            window.Title = string.Format("DevHelper {0}.{1} - by QUAREFEN-Programming", version.Major, version.Minor);
            window.Loaded += OnLoaded;
            window.Closed += OnClosed;
            SelectedTheme = Properties.Settings.Default.Theme;
        }

        private void OnLoaded(object sender, EventArgs args)
        {
            // First() throws if no TabbedAreaViewModel is found.
            var tabbedAreaViewModel = this.Find<TabbedAreaViewModel>().First();
            tabbedAreaViewModel.Areas.ForEach(areaService.Areas.Add);
            // The existing tabs are copied before SyncWith links the collections. FirstOrDefault
            // yields null when there are no tabs.
            tabbedAreaViewModel.Areas.SyncWith(areaService.Areas);
            areaService.BringToFront(tabbedAreaViewModel.Areas.FirstOrDefault());
        }

        public override Uri GetResources()
        {
            return QUAREFEN.Core.Client.PackUri.Create(this, "/DevHelperArea/DevHelperAreaView.xaml");
        }

        public
            string SelectedTheme { get; set; }
    }
}
