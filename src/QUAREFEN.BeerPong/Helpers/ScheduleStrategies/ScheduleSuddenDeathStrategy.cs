using QUAREFEN.BeerPong.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using QUAREFEN.Core;

namespace QUAREFEN.BeerPong.Helpers.ScheduleStrategies
{
    /// <summary>
    /// Knock-out scheduling: each round pairs the teams still in play, an odd team out waits as the
    /// round's unscheduled team, and one unplanned round is kept behind the last planned one until
    /// one team is left, when it is dropped.
    /// </summary>
    internal class ScheduleSuddenDeathStrategy
        : ScheduleStrategyBase
        , IScheduleStrategyWithBuyIn
        , IScheduleNextRoundStrategy
        , IShuffleRoundStrategy
    {
        #region Properties

        public bool BuyIn { get; set; } = true;

        #endregion

        #region Construction

        public ScheduleSuddenDeathStrategy()
            : base()
        {
        }

        #endregion

        #region Methods

        protected override void OnSchedule(TournamentModel tournament)
        {
            var unplannedTeams = tournament.Teams.ToList();

            var round = new RoundModel(tournament, tournament.Rounds.Count + 1, this, RoundState.Planned);
            tournament.Rounds.Add(round);

            // Pairs are drawn until at most one team is left; with 5 teams this makes 2 matches
            // and leaves 1 over.
            while (unplannedTeams.Count > 1)
            {
                var team1 = unplannedTeams.Next();
                unplannedTeams.Remove(team1);

                var team2 = unplannedTeams.Next();
                unplannedTeams.Remove(team2);

                var match = new MatchModel(team1, team2, round);
                round.Matches.Add(match);
            }

            // Takes the single leftover team, if any, as the round's bye; with an even count the
            // list is empty here.
            round.UnscheduledTeam = ListExtension.Dequeue(unplannedTeams);

            // Apply if round needs to run on construction time.
            ApplyTo(round);

            // Add empty round for later construction. This will become deleted when we will have 1 team left.
            var lastRound = new RoundModel(tournament, tournament.Rounds.Count + 1, this, RoundState.Unplanned);
            // Placeholder for the next round, filled in by ScheduleNextRound once results are
            // known.
            tournament.Rounds.Add(lastRound);
        }

        #region Scheduling

        public override void ApplyTo(RoundModel round)
        {
            // A closed round gets no handlers, so finishing its matches never reassigns tables.
            if (round.State == RoundState.Closed)
            {
                return; // It's too late to apply logic now.
            }

            // Watch for match finishing to update the table layout.
            round.Matches.ForEach(x => { x.Finished += OnMatchFinished; });
        }

        private void OnMatchFinished(object sender, EventArgs e)
        {
            var match = (MatchModel)sender;
            // Frees the table of the finished match before rescheduling, so the search below can
            // hand it to a waiting match.
            match.Table = 0;
            ScheduleTable(match.Round.Tournament);
        }

        private void ScheduleTable(TournamentModel tournament)
        {
            var round = tournament.Rounds.FirstOrDefault(x => x.State == RoundState.Started);
            if (round == null)
            {
                return;
            }

            // Only matches without a table that have not started yet are placed; each takes the
            // lowest free table from 1 up to the tournament's table count, and a match finding
            // none keeps waiting.
            foreach (var nextMatch in round.Matches.Where(x => x.Table == 0 && x.State == MatchState.None))
            {
                int table = 1;
                while (table <= tournament.Tables)
                {
                    if (round.Matches.All(x => x.Table != table))
                    {
                        nextMatch.Table = table;
                        nextMatch.Start();
                        break;
                    }

                    ++table;
                }
            }
        }

        public void ScheduleNextRound(TournamentModel tournament, RoundModel round)
        {
            // Select teams that still can make it to the winner rounds
            var allMatches = tournament.Rounds.SelectMany(x => x.Matches);
            // A team stays in play unless it lost a match that was not bought in.
            var possibleTeams = tournament.Teams
                .Where(team => allMatches.All(match =>
                    match.IsBoughtIn || match.Looser != team)).ToList();
            // The bye team lost nothing and is still listed; it is paired first below.
            possibleTeams.Remove(round.UnscheduledTeam);

            int nextRoundIndex = tournament.Rounds.IndexOf(round) + 1;

            // There are no further rounds for these results...
            if (possibleTeams.Count + (round.UnscheduledTeam == null ? 0 : 1) <= 1)
            {
                if (tournament.Rounds.Count > nextRoundIndex)
                {
                    tournament.Rounds.RemoveAt(nextRoundIndex);
                }

                return;
            }

            RoundModel nextRound;

            // Reuses the unplanned placeholder round if one exists, otherwise appends a new round.
            if (tournament.Rounds.Count > nextRoundIndex)
            {
                nextRound = tournament.Rounds[nextRoundIndex];
            }
            else
            {
                nextRound = new RoundModel(tournament, tournament.Rounds.Count + 1, this, RoundState.Planned);
                tournament.Rounds.Add(nextRound);
            }

            possibleTeams.Unorder();

            while (possibleTeams.Count + (round.UnscheduledTeam == null ? 0 : 1) > 1)
            {
                // Get teams. If there is a team left with a buy in, take it.
                var team1 = round.UnscheduledTeam ?? Random2.Dequeue(possibleTeams);
                var team2 = Random2.Dequeue(possibleTeams);

                // Create a new match
                nextRound.Matches.Add(new MatchModel(team1, team2, nextRound));

                round.UnscheduledTeam = null;
            }

            nextRound.UnscheduledTeam = possibleTeams.FirstOrDefault();

            nextRound.Planned();

            // Apply if round needs to run on construction time.
            ApplyTo(nextRound);

            // Add empty round for later construction. This will become deleted when we will have 1 team left.
            if (nextRound.Matches.Count + (nextRound.UnscheduledTeam == null ? 0 : 1) > 1)
            {
                // Another placeholder is added only while more than one team or match remains, so
                // the final gets none.
                tournament.Rounds.Add(new RoundModel(tournament, tournament.Rounds.Count + 1, this, RoundState.Unplanned));
            }
        }

        public void ShuffleRound(RoundModel round)
        {
            var teams = new List<TeamModel>();

            // Only matches not yet finished are broken up; finished ones keep their results. The
            // list is copied because matches are removed while iterating.
            foreach (var match in round.Matches.Where(x => x.State == MatchState.None || x.State == MatchState.Started).ToList())
            {
                round.Matches.Remove(match);

                teams.Add(match.Team1);
                teams.Add(match.Team2);
            }

            if (round.UnscheduledTeam != null)
            {
                teams.Add(round.UnscheduledTeam);
            }

            teams.Unorder();

            while (teams.Count > 1)
            {
                // Create a new match, and start it
                var match = new MatchModel(Random2.Dequeue(teams), Random2.Dequeue(teams), round);
                // Reshuffled matches start at once, unlike freshly scheduled ones.
                match.Start();
                match.Finished += OnMatchFinished;

                round.Matches.Add(match);
            }

            round.UnscheduledTeam = teams.FirstOrDefault();
        }

        #endregion

        #endregion
    }
}
