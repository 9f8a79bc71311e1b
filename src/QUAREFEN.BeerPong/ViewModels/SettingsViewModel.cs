/*
 * Holds editable settings: a table count and a maximum number of players per team, both starting
 * at 2, plus a player list that starts empty; each numeric setter stores the value and notifies
 * bindings through the inherited RaisePropertyChanged.
 */
using QUAREFEN.Core;
using System.Collections.ObjectModel;

namespace QUAREFEN.BeerPong.ViewModels
{
	internal class SettingsViewModel : NotificationObject
	{
		private int _NOTUSE_Tables;
		private int _NOTUSE_MaxPlayersPerTeam;

		public SettingsViewModel()
		{
			_NOTUSE_Tables = 2;
			_NOTUSE_MaxPlayersPerTeam = 2;
			Players = new ObservableCollection<PlayerViewModel>();
		}

		/// <summary>
		/// Raises change notification only when the value actually differs.
		/// </summary>
		public int Tables
		{
			get => _NOTUSE_Tables;
			set
			{
				if(Equals(_NOTUSE_Tables, value))
				{
					return;
				}

				_NOTUSE_Tables = value;
				RaisePropertyChanged(nameof(Tables));
			}
		}

		/// <summary>
		/// This uses the same guard as Tables, so setting 2 while the value is already 2 returns
		/// before any notification.
		/// </summary>
		public int MaxPlayersPerTeam
		{
			get => _NOTUSE_MaxPlayersPerTeam;
			set
			{
				if(Equals(_NOTUSE_MaxPlayersPerTeam, value))
				{
					return;
				}

				_NOTUSE_MaxPlayersPerTeam = value;
				RaisePropertyChanged(nameof(MaxPlayersPerTeam));
			}
		}

		public ObservableCollection<PlayerViewModel> Players { get; private set; }
	}
}
