/*
 * Offers one command that switches the window to fullscreen and then swaps the content of the
 * hosting fullscreen area for a newly created tournament display. It relies on window.Area being a
 * FullscreenAreaViewModel when the command runs.
 */
using System;
using QUAREFEN.BeerPong.Services;
using QUAREFEN.Core;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Dependency;

namespace QUAREFEN.BeerPong.Fullscreen
{
    internal class MoveToScreenAreaViewModel : AreaViewModel
    {
        #region Fields

        private readonly IWindow window;
        private readonly IDependencyResolver resolver;
        private readonly TournamentService tournamentService;

        #endregion

        #region Properties

        public ActionCommand FullscreenCommand { get; }

        #endregion

        #region Construction

        public MoveToScreenAreaViewModel(IWindow window, IDependencyResolver resolver, TournamentService tournamentService)
        {
            this.window = window;
            this.resolver = resolver;
            this.tournamentService = tournamentService;

            FullscreenCommand = new ActionCommand(Fullscreen, null);
        }

        #endregion

        #region Methods

        private void Fullscreen()
        {
            window.ToFullscreen();

            // Replacing the parent's Area takes this view model off screen. The new display
            // subscribes to the tournament service in its constructor, so it starts tracking the
            // current tournament at once.
            window.Area.CastTo<FullscreenAreaViewModel>().Area = resolver.Create<ShowTournamentAreaViewModel>();
        }

        public override Uri GetResources()
        {
            return PackUri.Create(this, "/Fullscreen/MoveToScreenAreaView.xaml");
        }

        #endregion
    }
}
