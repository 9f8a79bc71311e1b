/*
 * Builds a round-robin schedule in which every pair of teams meets once, in rounds of at most
 * `tables` matches, optionally followed by a final round. Every unordered pair is first listed as
 * a key made from the teams' list positions. Rounds are then filled greedily: each match takes a
 * team with the fewest matches so far that is not yet in the round, paired with the lowest-count
 * partner it still has a key with. Rounds are added until no keys remain, and availableMatches and
 * teamMatchCount are rebuilt on each OnSchedule call.
 */
using QUAREFEN.BeerPong.Models;
using QUAREFEN.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUAREFEN.BeerPong.Helpers.ScheduleStrategies
{
    internal class ScheduleRoundRobinStrategy
        : ScheduleStrategyBase
        , IScheduleStrategyWithFinal
    {
        #region Fields

        private const string matchKeyFormatter = "{0} vs {1}";
        private readonly IList<TeamModel> teams;
        private readonly int tables;
        private List<string> availableMatches;
        /// <summary>
        /// Counts the matches assigned so far to each team. On a tie, the candidate enumerated
        /// first wins.
        /// </summary>
        private Dictionary<TeamModel, int> teamMatchCount;

        #endregion

        #region Properties

        public bool Final { get; set; }

        #endregion

        #region Construction

        public ScheduleRoundRobinStrategy(IList<TeamModel> teams, int tables, bool final)
        {
            if (teams == null)
            {
                throw new ArgumentNullException(nameof(teams));
            }
            // With zero tables, every round would stay empty and OnSchedule's loop would never
            // drain availableMatches.
            if (tables <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(tables));
            }

            this.teams = teams;
            this.tables = tables;
            Final = final;
        }

        #endregion

        #region Methods

        protected override void OnSchedule(TournamentModel tournament)
        {
            // Keys are built from the teams' positions 1..n in the team list, not their numbers.
            availableMatches = PermutateMatches();
            teamMatchCount = teams.ToDictionary(x => x, x => 0);

            // Each pass adds one round. A round can end with fewer than `tables` matches when no
            // remaining pair fits among the teams not yet playing in it.
            while (availableMatches.Count > 0)
            {
                var round = GetNextRound(tournament, tournament.Rounds.Count + 1);
                tournament.Rounds.Add(round);
            }

            if (Final)
            {
                tournament.Rounds.Add(new FinalRoundModel(tournament));
            }
        }

        /// <summary>
        /// For 4 teams this yields the 6 keys "1 vs 2", "1 vs 3", "1 vs 4", "2 vs 3", "2 vs 4" and
        /// "3 vs 4", that is n(n-1)/2 keys.
        /// </summary>
        private List<string> PermutateMatches()
        {
            var matches = new List<string>();
            for (int horizontal = teams.Count, i = 1; i <= horizontal; ++i)
            {
                for (int vertical = i + 1; vertical <= horizontal; ++vertical)
                {
                    var key = string.Format(matchKeyFormatter, i, vertical);
                    matches.Add(key);
                }
            }

            return matches;
        }

        private RoundModel GetNextRound(TournamentModel tournament, int roundNumber)
        {
            var roundModel = new RoundModel(tournament, roundNumber, null, RoundState.Planned);

            while (availableMatches.Count > 0 && roundModel.Matches.Count < tables)
            {
                var nextMatch = GetNextMatch(roundModel);
                if (nextMatch == null)
                {
                    break;
                }

                roundModel.Matches.Add(nextMatch);
            }

            return roundModel;
        }

        private MatchModel GetNextMatch(RoundModel round)
        {
            var exclude = new List<TeamModel>();
            TeamModel team1;

            // Tries first teams in rising match-count order, excluding each one that has no open
            // partner. When GetNextTeam returns null, the inner call returns null and the loop
            // ends.
            do
            {
                team1 = GetNextTeam(round, exclude);

                var match = GetNextMatch(round, team1);
                if (match != null)
                {
                    return match;
                }

                exclude.Add(team1);
            }
            while (team1 != null);

            return null;
        }

        private MatchModel GetNextMatch(RoundModel round, TeamModel team1)
        {
            // Seeding the exclusion list with team1 keeps team1 from being paired with itself.
            var excludedTeams = new List<TeamModel> { team1 };

            var team2 = GetNextTeam(round, excludedTeams);

            while (team2 != null && team1 != null)
            {
                var matchKey1 = BuildMatchKey(team1, team2);
                var matchKey2 = BuildMatchKey(team2, team1);

                // Both orders are checked because the list only stores the lower position first.
                // Removing the missing order changes nothing.
                if (availableMatches.Contains(matchKey1) || availableMatches.Contains(matchKey2))
                {
                    availableMatches.Remove(matchKey1);
                    availableMatches.Remove(matchKey2);
                    ++teamMatchCount[team1];
                    ++teamMatchCount[team2];

                    return new MatchModel(team1, team2, round);
                }

                excludedTeams.Add(team2);
                team2 = GetNextTeam(round, excludedTeams.ToArray());
            }

            return null;
        }

        private TeamModel GetNextTeam(RoundModel round, IList<TeamModel> exclude = null)
        {
            // A team is a candidate when it has no match in the round yet and is not excluded. For
            // example, counts A=2, B=1 and C=1 with B already in the round pick C.
            var notInRound = teamMatchCount.Where(x => !ContainsTeam(x.Key, round, exclude)).ToDictionary(x => x.Key, x => x.Value);
            if (notInRound.Count == 0)
            {
                return null;
            }

            int lowestCount = notInRound.Values.Min();

            return notInRound.First(x => x.Value == lowestCount).Key;
        }

        private bool ContainsTeam(TeamModel team, RoundModel round, IList<TeamModel> additional)
        {
            return round.Matches.Any(x => x.Team1 == team || x.Team2 == team)
                   || (additional != null && additional.Contains(team));
        }

        private string BuildMatchKey(TeamModel team1, TeamModel team2)
        {
            // The 1-based list positions match the numbering used by PermutateMatches.
            return string.Format(matchKeyFormatter, teams.IndexOf(team1) + 1, teams.IndexOf(team2) + 1);
        }

        #endregion
    }
}
