/*
 * Lets the user enter players and teams before the rounds are managed. Players and teams of the
 * tournament are mirrored into view model collections. Two filtered views over the same player
 * list split players by whether they have a team; because the filters are applied only when a view
 * refreshes, each action that changes membership calls Refresh on both views. The edit and add
 * dialogs are properties that hold a view model while open and are set to null on save, delete or
 * cancel. The command callbacks are wired here. CanExecute states depend on the entered names and
 * on the player and team counts, and are refreshed by hand after each change.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using QUAREFEN.BeerPong.ManageRoundsArea;
using QUAREFEN.BeerPong.Models;
using QUAREFEN.BeerPong.TournamentArea;
using QUAREFEN.Core;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Client.Collections;

namespace QUAREFEN.BeerPong.ViewModels
{
    class ManagePlayerAreaViewModel : AreaViewModel
    {
        private readonly TournamentModel tournament;
        private readonly IAreaService areaService;
        private string _NOTUSE_NewPlayerName;
        private string _NOTUSE_NewTeamName;
        private EditPlayerViewModel _NOTUSE_EditPlayerView;
        private EditTeamViewModel _NOTUSE_EditTeamView;
        private AddPlayerViewModel _NOTUSE_AddPlayerView;
        public TournamentAreaViewModel TournamentArea { get; }

        public ObservableCollection<PlayerViewModel> Players { get; }

        public ObservableCollection<TeamViewModel> Teams { get; }

        public ICollectionView PlayersWithoutTeam { get; }

        public ICollectionView PlayersWithTeam { get; }

        public string NewPlayerName
        {
            get { return _NOTUSE_NewPlayerName; }
            set
            {
                if (Equals(_NOTUSE_NewPlayerName, value)) return;
                _NOTUSE_NewPlayerName = value;
                RaisePropertyChanged();
                // CanAddNewPlayer reads this property, so the command is told to re-evaluate
                // whenever the name changes.
                AddNewPlayerCommand.RefreshCanExecute();
            }
        }

        public string NewTeamName
        {
            get { return _NOTUSE_NewTeamName; }
            set
            {
                if (Equals(_NOTUSE_NewTeamName, value)) return;
                _NOTUSE_NewTeamName = value;
                RaisePropertyChanged();
                AddNewTeamCommand.RefreshCanExecute();
            }
        }

        public ActionCommand AddNewPlayerCommand { get; }
        public ActionCommand AddNewTeamCommand { get; }
        public ActionCommand FormTeamsCommand { get; }
        public ActionCommand<PlayerViewModel> EditPlayerCommand { get; }
        public ActionCommand<TeamViewModel> EditTeamCommand { get; }
        public ActionCommand<TeamViewModel> AddPlayerToTeamCommand { get; }
        public ActionCommand NextCommand { get; }

        public EditPlayerViewModel EditPlayerView
        {
            get { return _NOTUSE_EditPlayerView; }
            private set
            {
                if (Equals(_NOTUSE_EditPlayerView, value)) return;
                _NOTUSE_EditPlayerView = value;
                RaisePropertyChanged();
            }
        }

        public EditTeamViewModel EditTeamView
        {
            get { return _NOTUSE_EditTeamView; }
            private set
            {
                if (Equals(_NOTUSE_EditTeamView, value)) return;
                _NOTUSE_EditTeamView = value;
                RaisePropertyChanged();
            }
        }

        public AddPlayerViewModel AddPlayerView
        {
            get { return _NOTUSE_AddPlayerView; }
            private set
            {
                if (Equals(_NOTUSE_AddPlayerView, value)) return;
                _NOTUSE_AddPlayerView = value;
                RaisePropertyChanged();
            }
        }

        public ManagePlayerAreaViewModel(TournamentModel tournament, IAreaService areaService)
        {
            this.tournament = tournament;
            this.areaService = areaService;
            Players = ExtendedObservableCollection<PlayerViewModel>.Create();
            Players.SyncWith(tournament.Players, Compare, Convert);

            // Each view gets its own CollectionViewSource, so the two opposite filters do not
            // overwrite each other on a shared default view.
            PlayersWithoutTeam = new CollectionViewSource() {Source = Players}.View;
            PlayersWithoutTeam.Filter = x => !x.CastTo<PlayerViewModel>().HasTeam;
            PlayersWithoutTeam.SyncWith(Players);

            PlayersWithTeam = new CollectionViewSource() {Source = Players}.View;
            PlayersWithTeam.Filter = x => x.CastTo<PlayerViewModel>().HasTeam;
            PlayersWithTeam.SyncWith(Players);

            Teams = ExtendedObservableCollection<TeamViewModel>.Create();
            Teams.SyncWith(tournament.Teams, Compare, Convert);

            Title = $"{this.tournament.Name} - {Properties.Resources.ManagePlayers}";
            AddNewPlayerCommand = new ActionCommand(AddNewPlayer, CanAddNewPlayer);
            AddNewTeamCommand = new ActionCommand(AddNewTeam, CanAddNewTeam);
            // Forming teams needs at least two players, and moving on needs at least two teams;
            // both counts are rechecked only when RefreshCanExecute is called.
            FormTeamsCommand = new ActionCommand(FormTeams, () => Players.Count > 1);
            EditPlayerCommand = new ActionCommand<PlayerViewModel>(EditPlayer);
            EditTeamCommand = new ActionCommand<TeamViewModel>(EditTeam);
            AddPlayerToTeamCommand = new ActionCommand<TeamViewModel>(AddPlayerToTeam);
            NextCommand = new ActionCommand(Next, () => Teams.Count > 1);

            TournamentArea = areaService.Create<TournamentAreaViewModel>(tournament);
        }

        /// <summary>
        /// Players and teams are matched to their view models by reference identity, not by name.
        /// </summary>
        private bool Compare(PlayerModel model, PlayerViewModel viewModel) => ReferenceEquals(viewModel.ToModel(), model);

        private PlayerViewModel Convert(PlayerModel model) => new PlayerViewModel(model);

        private bool Compare(TeamModel teamModel, TeamViewModel teamViewModel) => ReferenceEquals(teamViewModel.ToModel(),teamModel);

        private TeamViewModel Convert(TeamModel teamModel) => new TeamViewModel(teamModel);

        /// <summary>
        /// A new editor is created on each call, and its Save and Delete commands point back to
        /// this view model. SavePlayer only closes the editor and writes nothing to the model
        /// itself.
        /// </summary>
        private void EditPlayer(PlayerViewModel player)
        {
            EditPlayerView = new EditPlayerViewModel(player);
            EditPlayerView.SaveCommand = new ActionCommand(SavePlayer);
            EditPlayerView.DeleteCommand = new ActionCommand(DeletePlayer);
        }

        private void EditTeam(TeamViewModel team)
        {
            EditTeamView = new EditTeamViewModel(team);
            EditTeamView.SaveCommand = new ActionCommand(SaveTeam);
            EditTeamView.DeleteCommand = new ActionCommand(DeleteTeam);
        }

        /// <summary>
        /// Saving from this dialog reuses SaveTeam, which closes both team dialogs and refreshes
        /// the filtered views.
        /// </summary>
        private void AddPlayerToTeam(TeamViewModel team)
        {
            AddPlayerView = new AddPlayerViewModel(team, Players);
            AddPlayerView.SaveCommand = new ActionCommand(SaveTeam);
            AddPlayerView.CancelCommand = new ActionCommand(CancelAddPlayerToTeam);
        }

        private void CancelAddPlayerToTeam()
        {
            AddPlayerView = null;
            PlayersWithTeam.Refresh();
            PlayersWithoutTeam.Refresh();
        }

        private void SavePlayer()
        {
            EditPlayerView = null;
        }

        private void DeletePlayer()
        {
            // The player is taken from the editor before the editor is cleared, because it is only
            // reachable through EditPlayerView.
            var player = EditPlayerView.Player.ToModel();
            EditPlayerView = null;
            // The player leaves its team and the tournament; a team left empty is removed. A team
            // with Number 0 is kept even when empty.
            var team = player.Team;
            team?.Remove(player);
            tournament.Players.Remove(player);
            if (team != null && team.Players.Count == 0 && team.Number != 0)
            {
                tournament.Teams.Remove(team);
            }
        }

        private void SaveTeam()
        {
            EditTeamView = null;
            AddPlayerView = null;
            PlayersWithTeam.Refresh();
            PlayersWithoutTeam.Refresh();
        }

        /// <summary>
        /// The team is read before EditTeamView is cleared. It is then removed from the model list
        /// and from Teams, and ObservableCollection.Remove returns false without error if the view
        /// model is already gone.
        /// </summary>
        private void DeleteTeam()
        {
            var team = EditTeamView.Team;
            tournament.Teams.Remove(team.ToModel());
            EditTeamView = null;
            Teams.Remove(team);
            PlayersWithTeam.Refresh();
            PlayersWithoutTeam.Refresh();
        }

        private void FormTeams()
        {
            // The team count rounds up; for example, 7 players with 2 per team give Ceiling(3.5) =
            // 4 teams. Existing teams are cleared, and new teams are numbered from 1.
            var teamCount = (int)Math.Ceiling((double)Players.Count /tournament.PlayersPerTeam);
            tournament.Teams.Clear();
            var number = 0;
            var random = new Random();
            for (var i = 0; i < teamCount; i++)
            {
                var team = new TeamModel(++number, null);
                for (var ii = 0; ii < tournament.PlayersPerTeam; ii++)
                {
                    AddRandomPlayer(random, team);
                }          
                tournament.Teams.Add(team);
            }
            NextCommand.RefreshCanExecute();
            PlayersWithTeam.Refresh();
            PlayersWithoutTeam.Refresh();
        }

        /// <summary>
        /// random.Next(n) gives an index from 0 to n-1 among players without a team. The loop
        /// counts down only on such players and takes the one where the index reaches 0. For
        /// example, with team-less players P1, P3 and P4 and an index of 2, P1 and P3 are passed
        /// and P4 is added. With no team-less players, Next(0) returns 0 and nothing is added.
        /// </summary>
        private void AddRandomPlayer(Random random, TeamModel team)
        {
            var noTeamIndex = random.Next(tournament.Players.Count(x => x.Team == null));
            foreach (var player in tournament.Players)
            {
                if (player.Team == null && noTeamIndex <= 0)
                {
                    team.Players.Add(player);
                    return;
                }
                if (player.Team == null)
                {
                    noTeamIndex--;
                }
            }
        }

        private bool CanAddNewPlayer()
        {
            // IsNullOrEmpty accepts a name made only of spaces.
            return !string.IsNullOrEmpty(NewPlayerName);
        }

        private bool CanAddNewTeam()
        {
            return !string.IsNullOrEmpty(NewTeamName);
        }

        /// <summary>
        /// Clearing NewPlayerName also refreshes this command through the setter. FormTeams is
        /// refreshed because the player count changed.
        /// </summary>
        private void AddNewPlayer()
        {
            tournament.Players.Add(new PlayerModel(NewPlayerName));
            NewPlayerName = null;
            FormTeamsCommand.RefreshCanExecute();
        }

        /// <summary>
        /// With no teams, DefaultIfEmpty supplies 0, so the first added team gets number 1.
        /// </summary>
        private void AddNewTeam()
        {
            // The number is the highest team number plus one, so it never repeats an existing one.
            tournament.Teams.Add(new TeamModel(tournament.Teams.Select(x => x.Number).DefaultIfEmpty().Max() + 1, NewTeamName));
            NewTeamName = null;
            NextCommand.RefreshCanExecute();
        }

        /// <summary>
        /// The rounds area is shown for this tournament's Id before this area is hidden.
        /// </summary>
        private void Next()
        {
            areaService.ShowTarget<ManageRoundsAreaViewModel>(tournament.Id, tournament);
            areaService.Hide(this);
            
        }

        public override Uri GetResources() => PackUri.Create(this, "/ManagePlayerArea/ManagePlayerAreaView.xaml");
    }
}
