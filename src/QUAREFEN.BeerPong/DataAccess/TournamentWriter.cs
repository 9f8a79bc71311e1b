/*
 * Serializes tournaments into the Tournaments layout that TournamentReader parses: scalar
 * settings, a Players list, Teams listing their players by name, and Rounds whose Matches refer to
 * teams by number. CanBuyIn, ReadOnly and BoughtIn are written as empty elements whose presence
 * carries the value. Strategy, UnscheduledTeam and match results are written only when they apply,
 * and the reader falls back when they are absent.
 */
using JetBrains.Annotations;

using QUAREFEN.BeerPong.Models;
using QUAREFEN.Core.DataAccess;
using QUAREFEN.Core.Xml;

using System.Collections.Generic;
using System.Xml.Linq;

namespace QUAREFEN.BeerPong.DataAccess
{
	[UsedImplicitly]
	#pragma warning disable CC0091 // Use static method
	internal class TournamentWriter : XmlWriter<IEnumerable<TournamentModel>>
	#pragma warning restore CC0091 // Use static method
	{
		public TournamentWriter([CanBeNull] IFileSystem fileSystem = null) : base(fileSystem)
		{
		}

		protected override XElement SerializeToXml(IEnumerable<TournamentModel> tournaments)
		{
			XElement rootElement = new XElement("Tournaments");

			foreach(TournamentModel tournament in tournaments)
			{
				XElement tournamentElement = rootElement.AddElement("Tournament");
				tournamentElement.AddElement("Id", tournament.Id);
				tournamentElement.AddElement("Name", tournament.Name);
				tournamentElement.AddElement("Date", tournament.Date);
				tournamentElement.AddElement("Phase", tournament.Phase);
				tournamentElement.AddElement("PlayersPerTeam", tournament.PlayersPerTeam);
				tournamentElement.AddElement("Tables", tournament.Tables);
				// CupCount is always written, so the reader's fallback of 10 applies only to files
				// that lack it.
				tournamentElement.AddElement("CupCount", tournament.CupCount);
				if(tournament.CanBuyIn)
				{
					tournamentElement.AddElement("CanBuyIn");
				}

				XElement playersElement = tournamentElement.AddElement("Players");
				foreach(PlayerModel player in tournament.Players)
				{
					// Players are stored by name only, and team membership refers back to these
					// names, so a name is a player's identity in the file.
					playersElement.AddElement("Player").AddElement("Name", player.Name);
				}

				XElement teamsElement = tournamentElement.AddElement("Teams");
				foreach(TeamModel team in tournament.Teams)
				{
					XElement teamElement = teamsElement.AddElement("Team");
					teamElement.AddElement("Name", team.Name);
					teamElement.AddElement("Number", team.Number);

					XElement teamPlayersElement = teamElement.AddElement("Players");
					foreach(PlayerModel player in team.Players)
					{
						teamPlayersElement.AddElement("Player").AddElement("Name", player.Name);
					}
				}

				XElement roundsElement = tournamentElement.AddElement("Rounds");
				foreach(RoundModel round in tournament.Rounds)
				{
					XElement roundElement;
					// The final round is written without Number and Name; the reader creates it
					// with the tournament and its state.
					if(round is FinalRoundModel)
					{
						roundElement = roundsElement.AddElement("FinalRound");
					}
					else
					{
						roundElement = roundsElement.AddElement("Round");
						roundElement.AddElement("Number", round.Number);
						roundElement.AddElement("Name", round.Name);
					}

					// Null or empty names are omitted, which leaves the reader no Strategy element
					// to pass to its factory.
					if(!string.IsNullOrEmpty(round.StrategyName))
					{
						roundElement.AddElement("Strategy", round.StrategyName);
					}
					roundElement.AddElement("State", round.State);

					if(round.UnscheduledTeam != null)
					{
						// This element is omitted when the value is null, and the reader's -1
						// fallback then matches no team.
						roundElement.AddElement("UnscheduledTeam", round.UnscheduledTeam.Number);
					}

					if(!round.CanEdit)
					{
						roundElement.AddElement("ReadOnly");
					}

					XElement matchesElement = roundElement.AddElement("Matches");
					foreach(MatchModel match in round.Matches)
					{
						// A match is skipped entirely when either team is numbered 0, so it is
						// absent after reloading.
						if(match.Team1.Number != 0 && match.Team2.Number != 0)
						{
							XElement matchElement = matchesElement.AddElement("Match");
							matchElement.AddElement("Team1", match.Team1.Number);
							matchElement.AddElement("Team2", match.Team2.Number);
							// Results are written only for Finished or Closed matches. On reload,
							// nonzero results are what mark a match as finished.
							if(match.State == MatchState.Finished || match.State == MatchState.Closed)
							{
								matchElement.AddElement("Result1", match.Result1);
								matchElement.AddElement("Result2", match.Result2);
							}
							if(match.IsBoughtIn)
							{
								matchElement.AddElement("BoughtIn");
							}
						}
					}
				}
			}

			return rootElement;
		}
	}
}
