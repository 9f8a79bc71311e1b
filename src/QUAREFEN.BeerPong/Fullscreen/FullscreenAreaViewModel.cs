/*
 * Hosts a swappable inner area for the fullscreen view. It starts with the move-to-screen area,
 * which later replaces Area with the tournament display.
 */
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Dependency;

namespace QUAREFEN.BeerPong.Fullscreen
{
    internal class FullscreenAreaViewModel : AreaViewModel
    {
        #region Properties

        /// <summary>
        /// Assigning an equal value raises no change notification, so the view rebinds only on a
        /// real swap.
        /// </summary>
        public AreaViewModel Area { get { return _NOTUSE_Area; } set { if (Equals(_NOTUSE_Area, value)) { return; } _NOTUSE_Area = value; RaisePropertyChanged("Area"); } } private AreaViewModel _NOTUSE_Area;

        #endregion

        #region Construction

        public FullscreenAreaViewModel(IDependencyResolver resolver)
        {
            Area = resolver.Create<MoveToScreenAreaViewModel>();
        }

        #endregion

        #region Methods

        public override System.Uri GetResources()
        {
            return PackUri.Create(this, "/Fullscreen/FullscreenAreaView.xaml");
        }

        #endregion
    }
}
