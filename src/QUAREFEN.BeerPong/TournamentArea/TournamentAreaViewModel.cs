/*
 * Backs one tournament card: either a stored tournament or, through the two-argument constructor,
 * an empty card that creates a new one. Its counts read straight from the model and are
 * re-announced when the model's collections change. Each command opens the area for one stage
 * through areaService.ShowTarget, keyed by the tournament's Id, and GoToLatest picks the stage
 * from the tournament's phase.
 */
using System;
using System.Linq;
using QUAREFEN.BeerPong.EditTournamentArea;
using QUAREFEN.BeerPong.ManageRoundsArea;
using QUAREFEN.BeerPong.Models;
using QUAREFEN.BeerPong.Services;
using QUAREFEN.BeerPong.ViewModels;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;

namespace QUAREFEN.BeerPong.TournamentArea
{
    /// <summary>
    /// Card for one tournament. It reopens the tournament at its stage; the area service keeps at
    /// most one open area per tournament.
    /// </summary>
    internal class TournamentAreaViewModel : AreaViewModel<TournamentModel>
    {
        private readonly IAreaService areaService;
        private readonly TournamentService tournamentService;

        public Guid Id => Model.Id;

        public bool IsEmpty { get; }

        public string Name => Model.Name;

        public DateTime Date => Model.Date;

        public int TablesCount => Model.Tables;

        public int PlayersCount => Model.Players.Count;

        public int TeamsCount => Model.Teams.Count;

        public int RoundsCount => Model.Rounds.Count;

        /// <summary>
        /// Counts rounds in the Finished or Closed state. With five rounds, of which two are
        /// finished and one closed, it gives 3.
        /// </summary>
        public int ResultsCount => Model.Rounds.Count(x => x.State == RoundState.Finished || x.State == RoundState.Closed);

        public ActionCommand GoToLatestCommand { get; }

        public ActionCommand EditCommand { get; }

        public ActionCommand ManagePlayerCommand { get; }

        public ActionCommand ManageRoundsCommand { get; }

        public ActionCommand ManagePlayCommand { get; }

        public ActionCommand DeleteCommand { get; }

        /// <summary>
        /// The empty card wraps a fresh TournamentModel that is not added to the service, and the
        /// maximum date keeps it first in a list sorted newest first.
        /// </summary>
        public TournamentAreaViewModel(IAreaService areaService, TournamentService tournamentService) : this(new TournamentModel(), areaService, tournamentService)
        {
            IsEmpty = true;
            Model.Date = DateTime.MaxValue;
        }

        public TournamentAreaViewModel(TournamentModel model, IAreaService areaService, TournamentService tournamentService) : base(model)
        {
            this.areaService = areaService;
            this.tournamentService = tournamentService;
            GoToLatestCommand = new ActionCommand(GoToLatest);
            EditCommand = new ActionCommand(Edit);
            ManagePlayerCommand = new ActionCommand(ManagePlayer);
            // Rounds can be managed only once teams exist, and play only once rounds exist.
            ManageRoundsCommand = new ActionCommand(ManageRounds, () => Model.Teams.Count > 0);
            ManagePlayCommand = new ActionCommand(ManagePlay, () => Model.Rounds.Count > 0);
            DeleteCommand = new ActionCommand(Delete);
            // Lambda handlers tie the model's collections to the count notifications, so bound
            // counts refresh as players, teams, rounds or results change.
            Model.Players.CollectionChanged += (sender, args) => RaisePropertyChanged("PlayersCount");
            Model.Teams.CollectionChanged += (sender, args) => RaisePropertyChanged("TeamsCount");
            Model.Rounds.CollectionChanged += (sender, args) => RaisePropertyChanged("RoundsCount");
            Model.Results.CollectionChanged += (sender, args) => RaisePropertyChanged("ResultsCount");
        }

        private void GoToLatest()
        {
            // The empty card never opens its own model. It creates a new tournament, makes it
            // current, adds it to the service without saving, and opens the add area for it.
            if (IsEmpty)
            {
                TournamentModel tournament = new TournamentModel();
                tournamentService.Current = tournament;
                tournamentService.Add(tournament);
                areaService.ShowTarget<AddTournamentAreaViewModel>(tournament.Id, tournament);
                return;
            }
            // Any area already open for this tournament is hidden before the one for its current
            // phase is shown.
            areaService.HideTarget(Model.Id);
            tournamentService.Current = Model;
            switch (Model.Phase)
            {
                case Phase.Create:
                    Edit();
                    break;
                case Phase.ManagePlayer:
                    ManagePlayer();
                    break;
                case Phase.ManageRounds:
                    ManageRounds();
                    break;
                // Play and Finished both lead to the play area; any other phase value throws.
                case Phase.Play:
                case Phase.Finished:
                    ManagePlay();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void Edit()
        {
            // ShowTarget brings forward an area of this stage already shown for the tournament, or
            // shows a new one.
            areaService.ShowTarget<AddTournamentAreaViewModel>(Model.Id, Model);
        }

        private void ManagePlayer()
        {
            areaService.ShowTarget<ManagePlayerAreaViewModel>(Model.Id, Model);
        }

        private void ManageRounds()
        {
            areaService.ShowTarget<ManageRoundsAreaViewModel>(Model.Id, Model);
        }

        private void ManagePlay()
        {
            areaService.ShowTarget<ManagePlayAreaViewModel>(Model.Id, Model);
        }

        /// <summary>
        /// The service removes the tournament and saves the whole list.
        /// </summary>
        private void Delete() => tournamentService.Delete(Model);

        public override Uri GetResources() => PackUri.Create(this, "/TournamentArea/TournamentAreaView.xaml");
    }
}
