/*
 * Settings area whose only behavior here is pointing the shell at its XAML view; it holds the
 * settings service passed in at construction.
 */
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using System;

namespace QUAREFEN.DevHelper.Modules
{
    internal class CommonSettingsViewModel : AreaViewModel
    {
        private readonly ISettingsService settingsService;

        public CommonSettingsViewModel(ISettingsService settingsService)
        {
            this.settingsService = settingsService;
        }

        /// <summary>
        /// Pack URI of the view resource inside this assembly.
        /// </summary>
        public override Uri GetResources()
        {
            return PackUri.Create(this, "/CommonSettingsArea/CommonSettingsAreaView.xaml");
        }
    }
}
