/*
 * Settings area built on the list base area; it sets its localized title and points the shell at
 * its settings view.
 */
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using System;

namespace QUAREFEN.DevHelper.Modules
{
    internal class SettingsAreaViewModel : ListBaseAreaViewModel
    {
        public SettingsAreaViewModel(IAreaReader areaReader) : base(areaReader)
        {
            Title = Properties.Resources.Settings;
        }

        public override Uri GetResources()
        {
            return PackUri.Create(this, "/SettingsArea/SettingsAreaView.xaml");
        }
    }
}
