/*
 * Shows two settings checkboxes, each mirroring a saved application setting. Changing one raises
 * the change notification, stores the value in Settings.Default and saves the settings at once.
 */
using System;
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;

namespace QUAREFEN.BeerPong.SettingsArea
{
    internal class SettingsAreaViewModel : AreaViewModel
    {
        private bool _NOTUSE_MarqueeChecked;
        private bool _NOTUSE_SawChecked;

        public SettingsAreaViewModel()
        {
            Title = Resources.SettingsTitle;
            // Both values are loaded through the setters. Because the fields start false, a stored
            // true value passes the equality check and is saved back unchanged, while a stored
            // false returns early.
            MarqueeChecked = Properties.Settings.Default.Marquee;
            SawChecked = Properties.Settings.Default.Saw;
        }

        public bool MarqueeChecked
        {
            get => _NOTUSE_MarqueeChecked;
            set
            {
                if (_NOTUSE_MarqueeChecked == value) { return; }
                _NOTUSE_MarqueeChecked = value;
                RaisePropertyChanged(nameof(MarqueeChecked));
                Properties.Settings.Default.Marquee = value;
                Properties.Settings.Default.Save();
            }
        }

        public bool SawChecked
        {
            get => _NOTUSE_SawChecked;
            set
            {
                if (_NOTUSE_SawChecked == value) { return; }
                _NOTUSE_SawChecked = value;
                RaisePropertyChanged(nameof(SawChecked));
                Properties.Settings.Default.Saw = value;
                Properties.Settings.Default.Save();
            }
        }

        public override Uri GetResources() => PackUri.Create(this, "/SettingsArea/SettingsAreaView.xaml");
    }
}
