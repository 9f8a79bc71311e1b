/*
 * Runs the play phase of a tournament. The constructor raises the phase to Play, saves, and
 * mirrors the tournament's rounds into RoundViewModels. It then picks and starts a first round.
 * Each started round's Closed event moves play to the next round that is neither Finished nor
 * Closed; when none remains, Finish marks the tournament Finished, saves, and creates the award
 * ceremony. A finished match saves the tournament and, when the Marquee setting is on, shows a
 * random message that a one-shot timer clears after five minutes. PreviousRound, CurrentRound and
 * NextRound are recomputed whenever play advances or the round collection changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Timers;
using QUAREFEN.BeerPong.Helpers;
using QUAREFEN.BeerPong.Models;
using QUAREFEN.BeerPong.TournamentArea;
using QUAREFEN.BeerPong.Services;
using QUAREFEN.Core;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;


namespace QUAREFEN.BeerPong.ViewModels
{
    class ManagePlayAreaViewModel : AreaViewModel
    {
        private readonly TournamentModel tournament;
        private readonly TournamentService tournamentService;
        private readonly IAreaService areaService;
        private readonly PlayMessageGenerator messageGenerator;
        private readonly Timer messageCleanupTimer;
        private RoundViewModel _NOTUSE_CurrentRound;
        private RoundViewModel _NOTUSE_PreviousRound;
        private RoundViewModel _NOTUSE_NextRound;
        private string _NOTUSE_Message;
        private AwardCeremonyAreaViewModel _NOTUSE_Ceremony;


        public TournamentAreaViewModel TournamentArea { get; }

        public ObservableCollection<RoundViewModel> Rounds { get; }

        public RoundViewModel CurrentRound
        {
            get { return _NOTUSE_CurrentRound; }
            private set
            {
                if (Equals(_NOTUSE_CurrentRound, value)) return;
                _NOTUSE_CurrentRound = value;
                RaisePropertyChanged();
                // CanShuffleRound is derived from CurrentRound, so its change is announced
                // together with the round.
                RaisePropertyChanged(nameof(CanShuffleRound));
            }
        }

        public ResultsViewModel Results { get; }

        public RoundViewModel PreviousRound
        {
            get { return _NOTUSE_PreviousRound; }
            private set
            {
                if (Equals(_NOTUSE_PreviousRound, value)) return;
                _NOTUSE_PreviousRound = value;
                RaisePropertyChanged();
            }
        }

        public RoundViewModel NextRound
        {
            get { return _NOTUSE_NextRound; }
            private set
            {
                if (Equals(_NOTUSE_NextRound, value)) return;
                _NOTUSE_NextRound = value;
                RaisePropertyChanged();
            }
        }

        public string Message
        {
            get { return _NOTUSE_Message; }
            private set
            {
                if (Equals(_NOTUSE_Message, value)) return;
                _NOTUSE_Message = value;
                RaisePropertyChanged();
            }
        }

        public AwardCeremonyAreaViewModel Ceremony
        {
            get { return _NOTUSE_Ceremony; }
            set
            {
                if (_NOTUSE_Ceremony == value) return;
                _NOTUSE_Ceremony = value;
                RaisePropertyChanged();
            }
        }

        public ActionCommand ShuffleRoundCommand { get; }

        /// <summary>
        /// With no current round, shuffling is reported as unavailable rather than throwing.
        /// </summary>
        public bool CanShuffleRound => CurrentRound?.CanShuffleRound ?? false;

        public ManagePlayAreaViewModel(TournamentModel tournament, TournamentService tournamentService, IAreaService areaService,RoundViewModelFactory factory)
        {
            this.tournament = tournament;
            this.tournamentService = tournamentService;
            this.areaService = areaService;
            // The phase is only raised, never lowered, so a tournament loaded as Finished keeps
            // that phase for the check further down.
            if (this.tournament.Phase < Phase.Play)
            {
                this.tournament.Phase = Phase.Play;
            }
            tournamentService.Save();
            Title = $"{tournament.Name} - {Properties.Resources.ManagePlay}";
            Rounds = new ObservableCollection<RoundViewModel>();
            // Round view models are matched to models by reference, and new ones are built by the
            // factory for this tournament.
            Rounds.SyncWith(tournament.Rounds, Compare, x => factory.Create(x, tournament));
            // The initial fill happens before CollectionChanged is subscribed, so the first round
            // is chosen by this explicit call rather than by the handler.
            SetFirstRound();
            Rounds.CollectionChanged += OnRoundsCollectionChanged;
            messageGenerator = new PlayMessageGenerator();
            // 300000 ms is five minutes; with AutoReset false the timer fires once per Start.
            messageCleanupTimer = new Timer(300000) { AutoReset = false };
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so Message is cleared
            // from there.
            messageCleanupTimer.Elapsed += (sender, args) => Message = null;           
            Results = new ResultsViewModel(tournament.Results);
            TournamentArea = areaService.Create<TournamentAreaViewModel>(tournament);
            // A tournament that is already finished goes straight to the award ceremony.
            if (this.tournament.Phase == Phase.Finished)
            {
                Finish();
            }
            ShuffleRoundCommand = new ActionCommand(ShuffleRound);
        }

        private bool Compare(RoundModel model, RoundViewModel viewModel) => ReferenceEquals(viewModel.ToModel(), model);

        /// <summary>
        /// Once play starts on a round that allows shuffling, every round in the tournament loses
        /// its edit flag. The round's Closed and MatchFinished events are then subscribed so this
        /// view model can react to its progress.
        /// </summary>
        private void StartRound()
        {
            var current = CurrentRound.ToModel();
            if (current.CanShuffleRound)
            {
                tournament.Rounds.ForEach(round => round.CanEdit = false);
            }
            current.Start();
            current.Closed += OnCurrentRoundClosed;
            current.MatchFinished += OnMatchFinished;
        }

        private void OnCurrentRoundClosed(object sender, EventArgs e)
        {
            var current = (RoundModel) sender;
            // Unsubscribing before moving on keeps a finished round from calling back into this
            // view model.
            current.Closed -= OnCurrentRoundClosed;
            current.MatchFinished -= OnMatchFinished;
            StartNextRound();
        }

        private void OnMatchFinished(object sender, EventArgs<MatchModel> args)
        {
            var match = args.Value;
            // Showing the message depends on the Marquee setting; saving after every match does
            // not.
            if (Properties.Settings.Default.Marquee)
            {
                ShowMessage(match.Winner, match.Looser);
            }
            tournamentService.Save();
        }

        /// <summary>
        /// The tournament is saved before advancing. The new current round is the first one that is
        /// neither Finished nor Closed, and the next round is the one after it. For example, with
        /// rounds A Closed, B Finished, C and D, CurrentRound becomes C and NextRound becomes D.
        /// </summary>
        private void StartNextRound()
        {
            tournamentService.Save();
            PreviousRound = CurrentRound;

            var rounds = Rounds.Where(x => x.State != RoundState.Finished && x.State != RoundState.Closed).ToList();
            CurrentRound = rounds.FirstOrDefault();
            NextRound = rounds.Skip(1).FirstOrDefault();

            if (CurrentRound == null)
            {
                Finish();
            }
            else
            {
                StartRound();
            }
        }

        private void ShowMessage(TeamModel winningTeam, TeamModel loosingTeam)
        {
            Message = messageGenerator.GetRandomMessage(winningTeam, loosingTeam);
            // Stopping before starting restarts the countdown, so each new message stays for the
            // full five minutes.
            messageCleanupTimer.Stop();
            messageCleanupTimer.Start();
        }

        private void Finish()
        {
            // Finishing clears PreviousRound; CurrentRound is already null when this is reached
            // from StartNextRound.
            PreviousRound = null;
            tournament.Phase = Phase.Finished;
            tournamentService.Save();
            Ceremony = areaService.Create<AwardCeremonyAreaViewModel>(tournament);
        }

        private void OnRoundsCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            SetFirstRound();
        }

        /// <summary>
        /// Here only Closed rounds are skipped, while StartNextRound also skips Finished ones. A
        /// round is started only when none is current; otherwise the existing round is kept and
        /// only its neighbours are recomputed.
        /// </summary>
        private void SetFirstRound()
        {
            var rounds = Rounds.Where(x => x.State != RoundState.Closed).ToList();
            // With no open rounds the method returns before touching any property.
            if (rounds.Count == 0) return;
            if (CurrentRound == null)
            {
                CurrentRound = rounds.FirstOrDefault();
                StartRound();
            }
            // PreviousRound is the entry just before CurrentRound in the full list, closed rounds
            // included. An index of 0, or -1 from a missing round, gives a negative value and so
            // null.
            var index = Rounds.IndexOf(CurrentRound) - 1;
            PreviousRound = index >= 0 ? Rounds[index] : null;
            // NextRound is the second open round counted from the start of the list, not from
            // CurrentRound.
            NextRound = rounds.Skip(1).FirstOrDefault();
        }

        private void ShuffleRound()
        {
            CurrentRound.ShuffleRound();
        }

        public override Uri GetResources() => PackUri.Create(this, "/ManagePlayArea/ManagePlayAreaView.xaml");
    }
}
