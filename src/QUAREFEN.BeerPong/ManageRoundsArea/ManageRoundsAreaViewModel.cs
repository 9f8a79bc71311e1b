/*
 * Lets the user pick how a tournament's rounds are scheduled and then move on to play. Each
 * schedule command checks its option, builds a strategy and passes it to Schedule. Schedule runs
 * the strategy on the tournament, resets the results to one fresh entry per team and refreshes the
 * Next command. The chosen strategy is kept so later final and buy-in choices can be pushed into
 * it, and Rounds mirrors tournament.Rounds as round view models. Next opens the play area for the
 * tournament and hides this one.
 */
using System;
using System.Collections.ObjectModel;
using QUAREFEN.BeerPong.Helpers;
using QUAREFEN.BeerPong.Helpers.ScheduleStrategies;
using QUAREFEN.BeerPong.Models;
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.BeerPong.Services;
using QUAREFEN.BeerPong.TournamentArea;
using QUAREFEN.BeerPong.ViewModels;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;

namespace QUAREFEN.BeerPong.ManageRoundsArea
{
    internal class ManageRoundsAreaViewModel : AreaViewModel
    {
        private readonly TournamentModel tournament;
        private readonly IAreaService areaService;
        private bool _NOTUSE_ScheduleRoundRobinChecked;
        private bool _NOTUSE_SchedulePreliminaryWithSuddenDeathChecked;
        private bool _NOTUSE_ScheduleSuddenDeathChecked;
        private bool _NOTUSE_ScheduleRandomChecked;
        private bool _NOTUSE_ShowFinalOption;
        private bool _NOTUSE_ShowBuyInOption;
        /// <summary>
        /// Last strategy passed to Schedule. It is null until one is chosen, and SetFinal
        /// reschedules with it.
        /// </summary>
        private ScheduleStrategyBase scheduledStrategy;

        public TournamentAreaViewModel TournamentArea { get; }

        public ActionCommand NextCommand { get; }

        public ActionCommand ScheduleRoundRobinCommand { get; }

        public ActionCommand SchedulePreliminaryWithSuddenDeathCommand { get; }

        public ActionCommand ScheduleRandomCommand { get; }

        public ActionCommand ScheduleSuddenDeathCommand { get; }

        public ActionCommand FinalCommand { get; }

        public ActionCommand HalfFinalCommand { get; }

        public ActionCommand QuarterFinalCommand { get; }

        public ActionCommand EighthFinalCommand { get; }

        public ActionCommand NoFinalCommand { get; }

        public ActionCommand BuyInYesCommand { get; }

        public ActionCommand BuyInNoCommand { get; }

        public ObservableCollection<RoundViewModel> Rounds { get; }

        /// <summary>
        /// FinalChecked and BuyInYesChecked start true and are the values new strategies are built
        /// or configured with. The No properties are their negations, so each pair always shows
        /// exactly one choice.
        /// </summary>
        public bool FinalChecked { get; private set; } = true;

        public bool NoFinalChecked => !FinalChecked;

        public bool BuyInYesChecked { get; private set; } = true;

        public bool BuyInNoChecked => !BuyInYesChecked;

        public bool ScheduleRoundRobinChecked
        {
            get => _NOTUSE_ScheduleRoundRobinChecked;
            set
            {
                if (_NOTUSE_ScheduleRoundRobinChecked == value) { return; }
                _NOTUSE_ScheduleRoundRobinChecked = value;
                RaisePropertyChanged(nameof(ScheduleRoundRobinChecked));
                // The four schedule options behave as one radio group; checking one clears the
                // others, and clearing one leaves the others as they are.
                if (!value) { return; }
                // Clearing the other options runs their setters with false, and those return at
                // the !value check, so the cascade goes only one level deep and cannot loop.
                SchedulePreliminaryWithSuddenDeathChecked = false;
                ScheduleSuddenDeathChecked = false;
                ScheduleRandomChecked = false;
            }
        }

        public bool SchedulePreliminaryWithSuddenDeathChecked
        {
            get => _NOTUSE_SchedulePreliminaryWithSuddenDeathChecked;
            set
            {
                if (_NOTUSE_SchedulePreliminaryWithSuddenDeathChecked == value) { return; }
                _NOTUSE_SchedulePreliminaryWithSuddenDeathChecked = value;
                RaisePropertyChanged(nameof(SchedulePreliminaryWithSuddenDeathChecked));
                if (!value) { return; }
                ScheduleRoundRobinChecked = false;
                ScheduleSuddenDeathChecked = false;
                ScheduleRandomChecked = false;
            }
        }

        public bool ScheduleSuddenDeathChecked
        {
            get => _NOTUSE_ScheduleSuddenDeathChecked;
            set
            {
                if (_NOTUSE_ScheduleSuddenDeathChecked == value) { return; }
                _NOTUSE_ScheduleSuddenDeathChecked = value;
                RaisePropertyChanged(nameof(ScheduleSuddenDeathChecked));
                if (!value) { return; }
                ScheduleRoundRobinChecked = false;
                SchedulePreliminaryWithSuddenDeathChecked = false;
                ScheduleRandomChecked = false;
            }
        }

        public bool ScheduleRandomChecked
        {
            get => _NOTUSE_ScheduleRandomChecked;
            set
            {
                if (_NOTUSE_ScheduleRandomChecked == value) { return; }
                _NOTUSE_ScheduleRandomChecked = value;
                RaisePropertyChanged(nameof(ScheduleRandomChecked));
                if (!value) { return; }
                ScheduleRoundRobinChecked = false;
                SchedulePreliminaryWithSuddenDeathChecked = false;
                ScheduleSuddenDeathChecked = false;
            }
        }

        public bool ShowFinalOption
        {
            get => _NOTUSE_ShowFinalOption;
            set
            {
                if (_NOTUSE_ShowFinalOption == value) { return; }
                _NOTUSE_ShowFinalOption = value;
                RaisePropertyChanged(nameof(ShowFinalOption));
            }
        }

        public bool ShowBuyInOption
        {
            get => _NOTUSE_ShowBuyInOption;
            set
            {
                if (_NOTUSE_ShowBuyInOption == value) { return; }
                _NOTUSE_ShowBuyInOption = value;
                RaisePropertyChanged(nameof(ShowBuyInOption));
            }
        }

        public ManageRoundsAreaViewModel(TournamentModel tournament, TournamentService service, IAreaService areaService, RoundViewModelFactory factory)
        {
            this.tournament = tournament;
            this.areaService = areaService;
            // The phase is only ever raised here, so reopening a tournament already in a later
            // phase keeps that phase; the save then persists the raised phase.
            if (this.tournament.Phase < Phase.ManageRounds) { this.tournament.Phase = Phase.ManageRounds; }
            service.Save();
            Title = $"{this.tournament.Name} - {Resources.ManageSeasonSchedule}";
            ScheduleRoundRobinCommand = new ActionCommand(ScheduleRoundRobin);
            SchedulePreliminaryWithSuddenDeathCommand = new ActionCommand(SchedulePreliminaryWithSuddenDeath, () => false);
            ScheduleRandomCommand = new ActionCommand(ScheduleRandom);
            ScheduleSuddenDeathCommand = new ActionCommand(ScheduleSuddenDeath);
            FinalCommand = new ActionCommand(() => { SetFinal(true); });
            HalfFinalCommand = new ActionCommand(() => { }, () => false);
            QuarterFinalCommand = new ActionCommand(() => { }, () => false);
            EighthFinalCommand = new ActionCommand(() => { }, () => false);
            NoFinalCommand = new ActionCommand(() => { SetFinal(false); });

            Rounds = new ObservableCollection<RoundViewModel>();
            // Rounds follows tournament.Rounds. Compare pairs a round with the view model whose
            // ToModel() equals it by ==, and the factory builds view models for rounds that have
            // none.
            Rounds.SyncWith(this.tournament.Rounds, Compare, x => factory.Create(x, tournament));

            TournamentArea = areaService.Create<TournamentAreaViewModel>(tournament);
            // Next is enabled only when at least one round exists. Schedule calls
            // RefreshCanExecute so the button re-evaluates after new rounds are made.
            NextCommand = new ActionCommand(Next, () => Rounds.Count > 0);

            BuyInYesCommand = new ActionCommand(() => SetBuyIn(true));
            BuyInNoCommand = new ActionCommand(() => SetBuyIn(false));

        }

        private bool Compare(RoundModel model, RoundViewModel viewModel) => viewModel.ToModel() == model;

        /// <summary>
        /// Records the final choice and, if the current strategy supports a final, sets it there
        /// and schedules again with that strategy. Before any schedule is chosen, scheduledStrategy
        /// is null and Schedule returns at once, so only the checkbox changes; FinalChecked is read
        /// later when a round-robin strategy is built.
        /// </summary>
        private void SetFinal(bool value)
        {
            FinalChecked = value;
            RaisePropertyChanged(nameof(FinalChecked));
            RaisePropertyChanged(nameof(NoFinalChecked));
            if (scheduledStrategy is IScheduleStrategyWithFinal withFinal) { withFinal.Final = value; }
            Schedule(scheduledStrategy);
        }

        /// <summary>
        /// Records the buy-in choice on the view model, on the tournament and, if supported, on the
        /// current strategy. It does not reschedule, so existing rounds stay as they are.
        /// </summary>
        private void SetBuyIn(bool value)
        {
            BuyInYesChecked = value;
            tournament.CanBuyIn = value;
            RaisePropertyChanged(nameof(BuyInYesChecked));
            RaisePropertyChanged(nameof(BuyInNoChecked));
            if (scheduledStrategy is IScheduleStrategyWithBuyIn withBuyIn) { withBuyIn.BuyIn = value; }
        }

        /// <summary>
        /// Example: with Final checked, the round-robin strategy is built from the tournament's
        /// teams and table count with final set to true, and checking its option clears the other
        /// three.
        /// </summary>
        private void ScheduleRoundRobin()
        {
            ScheduleRoundRobinChecked = true;
            Schedule(new ScheduleRoundRobinStrategy(tournament.Teams, tournament.Tables, FinalChecked));
        }

        private void SchedulePreliminaryWithSuddenDeath()
        {
            SchedulePreliminaryWithSuddenDeathChecked = true;
            Schedule(null);
        }

        private void ScheduleRandom()
        {
            ScheduleRandomChecked = true;
            Schedule(new ScheduleRandomStrategy());
        }

        private void ScheduleSuddenDeath()
        {
            ScheduleSuddenDeathChecked = true;
            Schedule(new ScheduleSuddenDeathStrategy());
        }

        /// <summary>
        /// Runs a strategy and makes it the current one; null leaves the options, strategy, rounds
        /// and results untouched. The Show flags follow which interfaces the strategy implements,
        /// so options the strategy does not implement are hidden.
        /// </summary>
        private void Schedule(ScheduleStrategyBase strategy)
        {
            if (strategy == null) { return; }
            ShowFinalOption = strategy is IScheduleStrategyWithFinal;
            ShowBuyInOption = strategy is IScheduleStrategyWithBuyIn;
            // Buy-in is on when the strategy supports it and BuyInYesChecked is set.
            tournament.CanBuyIn = ShowBuyInOption && BuyInYesChecked;
            scheduledStrategy = strategy;
            // The strategy works on the tournament itself. Afterwards every team gets a new
            // ResultModel, dropping the standings from any earlier schedule.
            strategy.Schedule(tournament);
            tournament.Results.Clear();
            foreach (TeamModel team in tournament.Teams) { tournament.Results.Add(new ResultModel(team)); }
            NextCommand.RefreshCanExecute();
        }

        /// <summary>
        /// Opens the play area for this tournament, keyed by its Id, before hiding this area.
        /// </summary>
        private void Next()
        {
            areaService.ShowTarget<ManagePlayAreaViewModel>(tournament.Id, tournament);
            areaService.Hide(this);
        }

        public override Uri GetResources() => PackUri.Create(this, "/ManageRoundsArea/ManageRoundsAreaView.xaml");
    }
}
