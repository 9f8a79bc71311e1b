/*
 * Rebuilds tournament models from an XML element holding Tournament children, and yields each one
 * after its players, teams, rounds and matches are attached. Each tournament is filled in a fixed
 * order: players first, then teams that look players up by name, then rounds whose matches look
 * teams up by number. ReadMatches serves both normal rounds and the final round, and it derives
 * each match's state from its results and the round's state. A strategy from the shared factory is
 * applied only after the round's matches are in place.
 */
using JetBrains.Annotations;

using QUAREFEN.BeerPong.Helpers;
using QUAREFEN.BeerPong.Helpers.ScheduleStrategies;
using QUAREFEN.BeerPong.Models;
using QUAREFEN.Core;
using QUAREFEN.Core.DataAccess;
using QUAREFEN.Core.Xml;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QUAREFEN.BeerPong.DataAccess
{
	[UsedImplicitly]
	#pragma warning disable CC0091 // Use static method
	internal class TournamentReader : XmlReader<IEnumerable<TournamentModel>>
	#pragma warning restore CC0091 // Use static method
	{
		public TournamentReader([CanBeNull]IFileSystem fileSystem = null) : base(fileSystem)
		{
		}

		/// <summary>
		/// A null result from Create means the round gets no strategy applied.
		/// </summary>
		private readonly ScheduleStrategyFactory factory = new ScheduleStrategyFactory();

		public override IEnumerable<TournamentModel> Parse(string path, XElement tournamentsElement)
		{
			IEnumerable<XElement> tournamentElements = tournamentsElement.Elements("Tournament");
			foreach(XElement tournamentElement in tournamentElements)
			{
				// The value 10 is passed as the CupCount fallback. CanBuyIn is a flag, so only the
				// presence of its element matters.
				TournamentModel tournament = new TournamentModel(tournamentElement.GetGuid("Id"))
				{
					Name = tournamentElement.GetString("Name"),
					Date = tournamentElement.GetDateTime("Date"),
					Phase = tournamentElement.GetEnum<Phase>("Phase"),
					PlayersPerTeam = tournamentElement.GetInt("PlayersPerTeam"),
					Tables = tournamentElement.GetInt("Tables"),
					CupCount = tournamentElement.TryGetInt("CupCount", 10),
					CanBuyIn = tournamentElement.Exists("CanBuyIn")
				};

				XElement playersElement = tournamentElement.Element("Players");
				if(playersElement != null)
				{
					foreach(XElement playerElement in playersElement.Elements("Player"))
					{
						string name = playerElement.GetString("Name");
						tournament.Players.Add(new PlayerModel(name));
					}
				}

				XElement teamsElement = tournamentElement.Element("Teams");
				if(teamsElement != null)
				{
					foreach(XElement teamElement in teamsElement.Elements("Team"))
					{
						string name = teamElement.GetString("Name");
						TeamModel team = new TeamModel(teamElement.GetInt("Number"), name);
						tournament.Teams.Add(team);

						XElement teamPlayersElement = teamElement.Element("Players");
						if(teamPlayersElement != null)
						{
							foreach(XElement playerElement in teamPlayersElement.Elements("Player"))
							{
								string playerName = playerElement.GetString("Name");
								// First throws when a team lists a name that is not in the
								// tournament's Players, so Players must be read before Teams. With
								// duplicate names, the first player matches.
								team.Players.Add(tournament.Players.First(x => x.Name.Equals(playerName)));
							}
						}
					}
				}

				XElement roundsElement = tournamentElement.Element("Rounds");
				if(roundsElement != null)
				{
					foreach(XElement roundElement in roundsElement.Elements("Round"))
					{
						int number = roundElement.GetInt("Number");
						string name = roundElement.TryGetString("Name");

						IScheduleStrategy strategy = factory.Create(roundElement.TryGetString("Strategy"));

						// A bare Closed element forces Closed whatever State says. Otherwise State
						// is read, with Planned as the fallback.
						RoundState state = roundElement.Exists("Closed") ? RoundState.Closed : roundElement.TryGetEnum("State", RoundState.Planned);
						RoundModel round = new RoundModel(tournament, number, name, strategy, state);
						// -1 is the fallback when the element is absent, so FirstOrDefault leaves
						// UnscheduledTeam null unless some team carries that number.
						round.UnscheduledTeam = tournament.Teams.FirstOrDefault(x => x.Number == roundElement.TryGetInt("UnscheduledTeam", -1));
						// ReadOnly can only clear CanEdit, never set it.
						round.CanEdit = round.CanEdit && !roundElement.Exists("ReadOnly");

						tournament.Rounds.Add(round);

						// The round is added to the tournament before its matches are read, and
						// the strategy is applied only after the matches exist. The round keeps
						// its saved state while its matches are added.
						round.keepState = true;
						// ReadMatches is lazy, so its matches are created and added only as this
						// ForEach enumerates them, inside the keepState window.
						ReadMatches(roundElement, tournament, round).ForEach(round.Matches.Add);
						round.keepState = false;

						if(strategy != null)
						{
							strategy.ApplyTo(round);
						}
					}

					XElement finalRoundElement = roundsElement.Element("FinalRound");
					if(finalRoundElement != null)
					{
						FinalRoundModel round = new FinalRoundModel(tournament, finalRoundElement.TryGetEnum("State", RoundState.Planned));
						round.keepState = true;
						// AddRange enumerates the lazy matches here, still inside the keepState
						// window. Of the final round's elements, only State and Matches are read
						// back.
						IEnumerable<MatchModel> matches = ReadMatches(finalRoundElement, tournament, round);
						round.Matches.AddRange(matches);
						round.keepState = false;
						tournament.Rounds.Add(round);
					}
				}

				tournament.Results.Refresh();
				yield return tournament;
			}
		}

		private IEnumerable<MatchModel> ReadMatches(XElement roundElement, TournamentModel tournament, RoundModel round)
		{
			XElement matchesElement = roundElement.Element("Matches");
			if(matchesElement != null)
			{
				IEnumerable<XElement> matchElements = matchesElement.Elements("Match");
				foreach(XElement matchElement in matchElements)
				{
					int team1Number = matchElement.GetInt("Team1");
					int team2Number = matchElement.GetInt("Team2");
					// First throws for a team number with no Team element, which is why Teams are
					// read before Rounds.
					TeamModel team1 = tournament.Teams.First(x => x.Number == team1Number);
					TeamModel team2 = tournament.Teams.First(x => x.Number == team2Number);
					MatchModel match = new MatchModel(team1, team2, round)
					{
						Result1 = matchElement.TryGetInt("Result1", 0),
						Result2 = matchElement.TryGetInt("Result2", 0)
					};

					if(matchElement.Exists("BoughtIn"))
					{
						match.BuyIn();
					}
					// A Closed round closes every match. Otherwise any nonzero result finishes the
					// match and resets Table to 0. For example, 3:0 in a Started round finishes,
					// 0:0 in a Started round starts, and 0:0 in a Planned round stays as
					// constructed.
					if(round.State == RoundState.Closed)
					{
						match.Close();
					}
					else if(match.Result1 > 0 || match.Result2 > 0)
					{
						match.Finish();
						match.Table = 0;
					}
					else if(round.State == RoundState.Started)
					{
						match.Start();
					}

					yield return match;
				}
			}
		}
	}
}
