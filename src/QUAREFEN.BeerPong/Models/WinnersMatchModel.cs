/*
 * Match whose teams come from earlier matches: until a source match finishes, its slot holds a
 * placeholder team numbered 0 and named after the source round and table. The source's Finished
 * event then swaps in its Winner.
 */
using System;
using QUAREFEN.BeerPong.Helpers.ScheduleStrategies;
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.Core;

namespace QUAREFEN.BeerPong.Models
{
  internal class WinnersMatchModel : MatchModel
  {
    public WinnersMatchModel(TeamModel team1, MatchModel match, RoundModel round, int table)
    {
      Round = round;
      // The table comes from the caller instead of FindTable.
      Table = table;

      // Team1 is fixed here; only Team2 waits for a match result.
      Team1 = team1;

      Team2 = new TeamModel(0, match.Round.Name + " " + string.Format(Resources.TeamWinnerFormatter, match.Table));
      match.Finished += OnMatch2Finished;
    }

    public WinnersMatchModel(MatchModel match1, MatchModel match2, RoundModel round, int table)
    {
      Round = round;
      Table = table;

      Team1 = new TeamModel(0, match1.Round.Name + " " + string.Format(Resources.TeamWinnerFormatter, match1.Table));
      Team2 = new TeamModel(0, match2.Round.Name + " " + string.Format(Resources.TeamWinnerFormatter, match2.Table));

      match1.Finished += OnMatch1Finished;
      match2.Finished += OnMatch2Finished;
    }

    private void OnMatch1Finished(object sender, EventArgs args)
    {
      var match = (MatchModel)sender;
      Team1 = match.Winner;
    }

    private void OnMatch2Finished(object sender, EventArgs args)
    {
      var match = (MatchModel)sender;
      Team2 = match.Winner;
    }
  }
}
