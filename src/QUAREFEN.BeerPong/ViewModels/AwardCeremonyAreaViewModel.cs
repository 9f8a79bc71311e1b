/*
 * Builds the award ceremony screen and treats the first entry of Results as the winner and the
 * last as the loser. It shows a congratulation naming the winner's players and the top three
 * teams. When Settings.Default.Saw is set, it also adds random comment texts from
 * AwardCeremonyMessageGenerator, filled with team player names.
 */
using QUAREFEN.BeerPong.Models;
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.Core;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;

using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace QUAREFEN.BeerPong.ViewModels
{
	internal class AwardCeremonyAreaViewModel : AreaViewModel
	{
		private readonly TournamentModel tournament;

		private string _NOTUSE_Congratulation;

		public AwardCeremonyAreaViewModel(TournamentModel tournament)
		{
			this.tournament = tournament;
			Title = tournament.Name + " - " + Resources.AwardCeremony;
			Positions = new ObservableCollection<TeamViewModel>();
			Comments = new ObservableCollection<string>();
			messageGenerator = new AwardCeremonyMessageGenerator();
			// First throws on empty Results, so the tournament needs at least one result before
			// this view model is built.
			Congratulation = string.Format(Resources.Congratulation, this.tournament.Results.First().Team.GetPlayerNames());
			if(Positions.Count == 0)
			{
				this.tournament.Results.Take(3).Select(x => new TeamViewModel(x.Team)).ForEach(Positions.Add);
			}
			if(Comments.Count == 0 && Settings.Default.Saw)
			{
				CreateComments();
			}
		}

		public ObservableCollection<TeamViewModel> Positions { get; }
		public ObservableCollection<string> Comments { get; }

		public string Congratulation
		{
			get => _NOTUSE_Congratulation;
			private set
			{
				if(Equals(_NOTUSE_Congratulation, value))
				{
					return;
				}
				_NOTUSE_Congratulation = value;
				RaisePropertyChanged(nameof(Congratulation));
			}
		}

        private readonly AwardCeremonyMessageGenerator messageGenerator;
		private void CreateComments()
		{
			TeamModel winningTeam = this.tournament.Results.First().Team;
			AddComment(messageGenerator.GetWinComment(), winningTeam);

			TeamModel loosingTeam = this.tournament.Results.Last().Team;
			AddComment(messageGenerator.GetLooseComment(), loosingTeam);

			// Teams other than the winner and loser. With two or fewer teams this is empty and no
			// neutral comment is added. With five teams, three remain, and one of them gets both
			// neutral picks.
			var otherResults = this.tournament.Results.Where(x => x.Team != winningTeam && x.Team != loosingTeam).ToList();
			if(otherResults.Count > 0)
			{
				int neutralIndex = new Random().Next(otherResults.Count);
				TeamModel neutralTeam = otherResults[neutralIndex].Team;
				AddComment(messageGenerator.GetNeutralComment(), neutralTeam);
				AddComment(messageGenerator.GetNeutralComment(), neutralTeam);
			}
		}

		/// <summary>
		/// Duplicate texts are dropped, so two identical neutral picks yield one comment. With a
		/// single team, the winner and loser are the same team and it gets both comments.
		/// </summary>
		private void AddComment(string formatter, TeamModel team)
		{
			string comment = string.Format(formatter, team.GetPlayerNames());
			if(!Comments.Contains(comment))
			{
				Comments.Add(comment);
			}
		}

		public override Uri GetResources() { return PackUri.Create(this, "/AwardCeremonyArea/AwardCeremonyAreaView.xaml"); }
	}
}
