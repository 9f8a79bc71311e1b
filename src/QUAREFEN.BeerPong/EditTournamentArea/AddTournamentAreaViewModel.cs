using QUAREFEN.BeerPong.Models;
using QUAREFEN.BeerPong.Services;
using QUAREFEN.BeerPong.TournamentArea;
using QUAREFEN.BeerPong.ViewModels;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;

using System;
using System.Collections.ObjectModel;

namespace QUAREFEN.BeerPong.EditTournamentArea
{
	internal class AddTournamentAreaViewModel : AreaViewModel
	{
		private readonly TournamentModel tournament;
		private readonly IAreaService areaService;
		private readonly TournamentService tournamentService;

		public AddTournamentAreaViewModel(TournamentModel tournament, IAreaService areaService, TournamentService tournamentService)
		{
			this.tournament = tournament;
			this.areaService = areaService;
			this.tournamentService = tournamentService;
			Title = Properties.Resources.AddTournament;

			// Day choices are always 1 to 31 regardless of month; a day past the month's end
			// becomes its last day.
			Days = InitCollection(1, 31);
			Months = InitCollection(1, 12);
			// Only the current and the next year can be chosen.
			Years = InitCollection(DateTime.Today.Year, DateTime.Today.Year + 1);
			AvailableTables = InitCollection(1, 25);
			MaxPlayersPerTeamValues = InitCollection(1, 4);
			CupCountValues = new ObservableCollection<int>();
			// Only 6 or 10 cups are offered; 10 matches the reader's default.
			CupCountValues.Add(6);
			CupCountValues.Add(10);

			NextCommand = new ActionCommand(Next);

			TournamentArea = areaService.Create<TournamentAreaViewModel>(tournament);
		}

		public TournamentAreaViewModel TournamentArea { get; }

		public string Name
		{
			get => tournament.Name;
			set => tournament.Name = value;
		}

		public int Tables
		{
			get => tournament.Tables;
			set => tournament.Tables = value;
		}

		public int PlayersPerTeam
		{
			get => tournament.PlayersPerTeam;
			set => tournament.PlayersPerTeam = value;
		}

		public int Day
		{
			get => tournament.Date.Day;
			// Each setter rebuilds the date from the other two parts; a day past that month's end
			// becomes its last day, e.g. day 31 then month 2 gives the 28th or 29th.
			set => SetDate(tournament.Date.Year, tournament.Date.Month, value);
		}

		public int Month
		{
			get => tournament.Date.Month;
			set => SetDate(tournament.Date.Year, value, tournament.Date.Day);
		}

		public int Year
		{
			get => tournament.Date.Year;
			set => SetDate(value, tournament.Date.Month, tournament.Date.Day);
		}

		public int CupCount
		{
			get => tournament.CupCount;
			set => tournament.CupCount = value;
		}

		public ObservableCollection<int> AvailableTables { get; }
		public ObservableCollection<int> MaxPlayersPerTeamValues { get; }
		public ObservableCollection<int> Days { get; }
		public ObservableCollection<int> Months { get; }
		public ObservableCollection<int> Years { get; }
		public ObservableCollection<int> CupCountValues { get; }
		public ActionCommand NextCommand { get; }

		private void SetDate(int year, int month, int day)
		{
			tournament.Date = new DateTime(year, month, Math.Min(day, DateTime.DaysInMonth(year, month)));
			RaisePropertyChanged(nameof(Day));
		}

		private ObservableCollection<int> InitCollection(int from, int to)
		{
			ObservableCollection<int> result = new ObservableCollection<int>();
			for(int i = from; i <= to; i++)
			{
				result.Add(i);
			}
			return result;
		}

		/// <summary>
		/// Moves the phase forward (never back) and saves before navigating so the player screen
		/// works with persisted data, then hides this area.
		/// </summary>
		private void Next()
		{
			if(tournament.Phase < Phase.ManagePlayer) { tournament.Phase = Phase.ManagePlayer; }
			tournamentService.Save();
			areaService.ShowTarget<ManagePlayerAreaViewModel>(tournament.Id, tournament);
			areaService.Hide(this);
		}

		public override Uri GetResources()
		{
			return PackUri.Create(this, "/EditTournamentArea/EditTournamentAreaView.xaml");
		}
	}
}
