/*
 * Models the final round. While planned it holds placeholder matches named after winner positions;
 * when started it replaces them with real teams taken pairwise from the tournament's results, then
 * locks every round against editing.
 */
using System;
using System.Linq;
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.Core;

namespace QUAREFEN.BeerPong.Models
{
    internal class FinalRoundModel : RoundModel
    {
        public FinalRoundModel(TournamentModel tournament, RoundState state = RoundState.Planned) : base(tournament, int.MaxValue, Resources.Final, null, state)
        {
            if (State == RoundState.Planned)
            {
                // One match per table, limited by how many pairs the teams make. With 3 tables and
                // 8 teams that is min(3, 4) = 3 matches: winner 1 vs 2, 3 vs 4 and 5 vs 6.
                int tables = Math.Min(tournament.Tables, tournament.Teams.Count / 2);
                for (int i = 0; i < tables; i++)
                {
                    int offset = i * 2;
                    TeamModel team1 = new TeamModel(0, string.Format(Resources.TeamWinnerFormatter, offset + 1));
                    TeamModel team2 = new TeamModel(0, string.Format(Resources.TeamWinnerFormatter, offset + 2));
                    MatchModel match = new MatchModel(team1, team2, this);
                    Matches.Add(match);
                }
            }
        }

        protected override void OnStarted()
        {
            int resultsCounter = 0;
            int matchesCount = Matches.Count;
            // The state is held while the placeholders are replaced, so the emptied round is not
            // finished.
            keepState = true;
            Matches.Clear();
            // Results are paired in their current order. With 3 matches and 5 results, the third
            // pair lacks a second team and is skipped, leaving 2 matches.
            for (int i = 0; i < matchesCount; i++)
            {
                TeamModel team1 = resultsCounter < Tournament.Results.Count ? Tournament.Results[resultsCounter++].Team : null;
                TeamModel team2 = resultsCounter < Tournament.Results.Count ? Tournament.Results[resultsCounter++].Team : null;
                if (team1 == null || team2 == null) { continue; }
                Matches.Add(new MatchModel(team1, team2, this));
            }
            keepState = false;
            Tournament.Rounds.ForEach(round => round.CanEdit = false);
        }
    }
}
