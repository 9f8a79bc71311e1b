/*
 * Area view model that takes its title from resources and points to its XAML view by pack URI. It
 * tracks activation in IsActive, setting it after the base OnActivate or OnDeactivate call.
 */
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;

namespace QUAREFEN.DesktopMeasure
{
    public class DesktopMeasureAreaViewModel : AreaViewModel
    {
        private bool _NOTUSE_IsActive;

        public bool IsActive
        {
            get { return _NOTUSE_IsActive; }
            private set
            {
                // Returning early on an equal value keeps repeated activations from raising
                // redundant change notifications.
                if (_NOTUSE_IsActive == value) { return; }
                _NOTUSE_IsActive = value;
                RaisePropertyChanged(nameof(IsActive));
            }
        }

        public DesktopMeasureAreaViewModel()
        {
            Title = Properties.Resources.Title;
        }

        public override System.Uri GetResources() { return PackUri.Create(this, "/DesktopMeasureAreaView.xaml"); }

        public override void OnActivate()
        {
            base.OnActivate();
            IsActive = true;
        }

        public override void OnDeactivate()
        {
            base.OnDeactivate();
            IsActive = false;
        }
    }
}
