/*
 * Drives the fullscreen tournament display from the tournament service's current tournament,
 * tracking its phase and its first round that is not closed. Changes arrive through three event
 * chains: the service's CurrentChanged, the tournament's PropertyChanged and Rounds collection,
 * and the shown round's PropertyChanged. Each chain ends in RefreshPhase, RefreshRound or both.
 * RefreshTournament moves the tournament subscriptions from the old tournament to the new one, so
 * events from a replaced tournament stop updating this view.
 */
using QUAREFEN.BeerPong.Models;
using QUAREFEN.BeerPong.Services;
using QUAREFEN.BeerPong.ViewModels;
using QUAREFEN.Core;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Dependency;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace QUAREFEN.BeerPong.Fullscreen
{
    internal class ShowTournamentAreaViewModel : AreaViewModel
    {
        #region Fields

        private readonly TournamentService tournamentService;
        private readonly IWindow window;
        private readonly IDependencyResolver resolver;

        #endregion

        #region Properties

        /// <summary>
        /// This is a plain auto-property, so RefreshTournament raises its change notification by
        /// hand after re-subscribing.
        /// </summary>
        public TournamentModel Tournament { get; set; }

        public RoundViewModel Round { get { return _NOTUSE_Round; } set { if (Equals(_NOTUSE_Round, value)) { return; } _NOTUSE_Round = value; RaisePropertyChanged("Round"); } } private RoundViewModel _NOTUSE_Round;

        public bool ShowWaiting { get { return _NOTUSE_ShowWaiting; } set { if (_NOTUSE_ShowWaiting == value) { return; } _NOTUSE_ShowWaiting = value; RaisePropertyChanged("ShowWaiting"); } } private bool _NOTUSE_ShowWaiting;

        /// <summary>
        /// Results and Ceremony are created lazily by RefreshPhase and cleared only when the
        /// tournament is replaced, so the same instances survive later phase changes.
        /// </summary>
        public ResultsViewModel Results { get { return _NOTUSE_Results; } private set { if (Equals(_NOTUSE_Results, value)) { return; } _NOTUSE_Results = value; RaisePropertyChanged("Results"); } } private ResultsViewModel _NOTUSE_Results;

        public AwardCeremonyAreaViewModel Ceremony { get { return _NOTUSE_Ceremony; } private set { if (Equals(_NOTUSE_Ceremony, value)) { return; } _NOTUSE_Ceremony = value; RaisePropertyChanged("Ceremony"); } } private AwardCeremonyAreaViewModel _NOTUSE_Ceremony;

        #endregion

        #region Construction

        public ShowTournamentAreaViewModel(TournamentService tournamentService, IWindow window, IDependencyResolver resolver)
        {
            this.tournamentService = tournamentService;
            this.window = window;
            this.resolver = resolver;

            this.tournamentService.CurrentChanged += OnCurrentTournamentChanged;

            // Running the refresh here fills the view before any event has fired.
            RefreshTournament();
        }

        #endregion

        #region Methods

        private void OnCurrentTournamentChanged(object sender, EventArgs<TournamentModel> e)
        {
            RefreshTournament();
        }

        private void RefreshTournament()
        {
            // Clearing these first makes the ?? in RefreshPhase build new objects for the new
            // tournament instead of reusing the old tournament's ones.
            Results = null;
            Ceremony = null;

            if (Tournament != null)
            {
                Tournament.PropertyChanged -= OnTournamentPropertyChanged;
                Tournament.Rounds.CollectionChanged -= OnTournamentRoundsCollectionChanged;
            }

            Tournament = tournamentService.Current;

            if (Tournament != null)
            {
                Tournament.PropertyChanged += OnTournamentPropertyChanged;
                Tournament.Rounds.CollectionChanged += OnTournamentRoundsCollectionChanged;
            }

            RaisePropertyChanged("Tournament");

            RefreshPhase();
            RefreshRound();
        }

        private void OnTournamentPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.Is("Phase"))
            {
                RefreshPhase();
                RefreshRound();
            }
        }

        /// <summary>
        /// Phase.Play gives Results and ShowWaiting false. Phase.Finished gives Results plus
        /// Ceremony and ShowWaiting false. Any other phase leaves both objects as they are and sets
        /// ShowWaiting true, and no tournament gives ShowWaiting false.
        /// </summary>
        private void RefreshPhase()
        {
            if (Tournament != null)
            {
                if (Tournament.Phase == Phase.Play || Tournament.Phase == Phase.Finished)
                {
                    Results = Results ?? new ResultsViewModel(Tournament.Results);
                }
            }

            if (Tournament != null && Tournament.Phase == Phase.Finished)
            {
                Ceremony = Ceremony ?? resolver.Create<AwardCeremonyAreaViewModel>(Tournament);
            }

            ShowWaiting = (Tournament != null) && Tournament.Phase != Phase.Play && Tournament.Phase != Phase.Finished;
        }

        private void OnTournamentRoundsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshRound();
        }

        private void RefreshRound()
        {
            // Unsubscribing from the model behind the previous Round keeps a replaced round from
            // triggering further refreshes.
            if (Round != null)
            {
                Round.ToModel().PropertyChanged -= OnCurrentRoundPropertyChanged;
            }

            // The current round is the first one in list order that is not closed. For example,
            // rounds that are Closed, Started and Planned select the second.
            var current = Tournament?.Rounds.FirstOrDefault(x => x.State != RoundState.Closed);

            // A round is only shown while on phase "play".
            if (current != null && Tournament.Phase == Phase.Play)
            {
                // A new RoundViewModel is built on every refresh, even for the same round, so
                // Round changes and notifies each time.
                Round = new RoundViewModel(current, Tournament);
                current.PropertyChanged += OnCurrentRoundPropertyChanged;
            }
            else
            {
                Round = null;
            }
        }

        private void OnCurrentRoundPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            var round = (RoundModel)sender;
            // Only the change to Closed matters. The shown round then gives way to the next round
            // that is not closed, or to null.
            if (args.Is("State") && round.State == RoundState.Closed)
            {
                RefreshRound();
            }
        }

        #endregion

        #region AreaViewModel

        public override System.Uri GetResources()
        {
            return PackUri.Create(this, "/Fullscreen/ShowTournamentAreaView.xaml");
        }

        #endregion
    }
}
