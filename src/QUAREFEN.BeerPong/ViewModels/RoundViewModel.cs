using System;
using System.Diagnostics;
using System.Linq;

using QUAREFEN.BeerPong.Models;
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Collections;

namespace QUAREFEN.BeerPong.ViewModels
{
    /// <summary>
    /// Defines a round.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    internal class RoundViewModel : ViewModel<RoundModel>
    {
        private readonly TournamentModel tournament;

        /// <summary>
        /// Gets a collection of matches.
        /// </summary>
        public ExtendedObservableCollection<MatchViewModel> Matches { get; private set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public String Name
        {
            get { return Model.Name; }
        }

        /// <summary>
        /// Gets a value indicating whether the 'Wait for [...]' label is visible.
        /// </summary>
        public Boolean WaitForPlayersVisible
        {
            get { return Model.State == RoundState.Unplanned; }
        }

        /// <summary>
        /// Gets a value indicating whether the 'Close round' button is visible.
        /// </summary>
        public Boolean CloseVisible
        {
            // Closing by hand is offered only when buy in is enabled and every match of the round
            // is finished.
            get { return tournament.CanBuyIn && Model.State == RoundState.Finished; }
        }

        /// <summary>
        /// Gets the close command.
        /// </summary>
        public ActionCommand CloseCommand { get; private set; }
        
        /// <summary>
        /// Gets the state.
        /// </summary>
        public RoundState State
        {
            get { return Model.State; }
        }

        /// <summary>
        /// Gets the unscheduled team.
        /// </summary>
        public String UnscheduledTeam
        {
            get
            {
                // Shows the team the previous round could not pair; it is null when there is no
                // previous round or every team was paired, which hides the label.
                return (GetPreviousRound()?.UnscheduledTeam != null) ? String.Format(Resources.WaitForOpponentFormatter, GetPreviousRound().UnscheduledTeam.Name) : null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this round can be shuffled.
        /// </summary>
        public Boolean CanShuffleRound
        {
            get { return Model.CanShuffleRound; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RoundViewModel"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="tournament">The tournament.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="model"/> is <c>null</c>.</exception>
        public RoundViewModel(RoundModel model, TournamentModel tournament)
            : base(model)
        {
            this.tournament = tournament;

            Matches = ExtendedObservableCollection<MatchViewModel>.Create();
            // Syncing runs on the UI thread because the collection is bound and the model may
            // change it from elsewhere.
            GlobalDispatcher.InvokeIfRequired(() => Matches.SyncWith(Model.Matches, Compare, Convert));

            CloseCommand = new ActionCommand(
                () =>
                {
                    Model.Close();
                });

            // Round events only refresh the visibility flags; the handlers stay attached as long
            // as the model exists.
            Model.Started += OnStarted;
            Model.Finished += OnFinished;
            Model.Closed += OnClosed;
        }

        /// <summary>
        /// Handles the <see cref="RoundModel.Started"/> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnStarted(object sender, EventArgs e)
        {
            RaisePropertyChanged("WaitForPlayersVisible");
        }
        
        /// <summary>
        /// Handles the <see cref="RoundModel.Finished"/> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnFinished(object sender, EventArgs e)
        {
            RaisePropertyChanged("CloseVisible");
        }
        
        /// <summary>
        /// Handles the <see cref="RoundModel.Closed"/> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnClosed(object sender, EventArgs e)
        {
            RaisePropertyChanged("CloseVisible");
        }

        /// <summary>
        /// Compares the specified model to another view model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="viewModel">The view model.</param>
        /// <returns>Returns <c>true</c> if the specified models are equal; otherwise <c>false</c>.</returns>
        private Boolean Compare(MatchModel model, MatchViewModel viewModel)
        {
            return viewModel.ToModel() == model;
        }

        /// <summary>
        /// Converts the specified model to a view model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Returns a reference to a new instance of the <see cref="MatchViewModel"/> class that represents the converted model.</returns>
        private MatchViewModel Convert(MatchModel model)
        {
            return new MatchViewModel(model);
        }

        /// <summary>
        /// Gets the previous round.
        /// </summary>
        /// <returns>Returns a reference to the <see cref="RoundModel"/> that represents the previous round or <c>null</c> if there is no previous round.</returns>
        private RoundModel GetPreviousRound()
        {
            // The previous round is found by number, so numbers are expected to be consecutive;
            // the first round gets null.
            return Model.Tournament.Rounds.FirstOrDefault(x => x.Number == Model.Number - 1);
        }

        /// <summary>
        /// Shuffles this round.
        /// </summary>
        public void ShuffleRound()
        {
            Model.ShuffleRound();
        }
    }
}
