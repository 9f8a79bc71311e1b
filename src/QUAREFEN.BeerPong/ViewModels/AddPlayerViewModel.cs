/*
 * Lets the user move players from a shared list into or out of one team, rebuilding
 * AvailablePlayers after each change. The creator assigns CancelCommand and SaveCommand.
 */
using QUAREFEN.Core;
using QUAREFEN.Core.Client;

using System.Collections.ObjectModel;
using System.Linq;

namespace QUAREFEN.BeerPong.ViewModels
{
	internal class AddPlayerViewModel
	{
		/// <summary>
		/// Shared with the caller and only read here. Membership changes go through Team.
		/// </summary>
		private readonly ObservableCollection<PlayerViewModel> players;

		public AddPlayerViewModel(TeamViewModel team, ObservableCollection<PlayerViewModel> players)
		{
			this.players = players;
			Team = team;
			AvailablePlayers = new ObservableCollection<PlayerViewModel>();
			AddPlayerCommand = new ActionCommand<PlayerViewModel>(AddPlayer);
			RemovePlayerCommand = new ActionCommand<PlayerViewModel>(RemovePlayer);
			RefreshAvailablePlayers();
		}

		public TeamViewModel Team { get; }

		public string Title => string.Format(Properties.Resources.AddPlayerTitleFormatter, Team.Name);
		public ObservableCollection<PlayerViewModel> AvailablePlayers { get; }
		public ActionCommand<PlayerViewModel> AddPlayerCommand { get; }

		public ActionCommand<PlayerViewModel> RemovePlayerCommand { get; }

		public ActionCommand CancelCommand { get; set; }
		public ActionCommand SaveCommand { get; set; }

		/// <summary>
		/// Rebuilt from scratch after each Team change, keeping the players whose HasTeam is false
		/// at that moment.
		/// </summary>
		private void RefreshAvailablePlayers()
		{
			AvailablePlayers.Clear();
			AvailablePlayers.AddRange(players.Where(player => !player.HasTeam));
		}

		private void AddPlayer(PlayerViewModel player)
		{
			Team.Add(player);
			RefreshAvailablePlayers();
		}

		private void RemovePlayer(PlayerViewModel player)
		{
			Team.Remove(player);
			RefreshAvailablePlayers();
		}
	}
}
