/*
 * One team's standing row: ResultModelList.Refresh fills the counts and Position, while Difference
 * (Hits minus Outs) and Matches (Wins plus Looses) are computed on each read.
 */
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.Core.Client.Collections;

namespace QUAREFEN.BeerPong.Models
{
  internal class ResultModel
  {
    public TeamModel Team { get; }
    public string TeamName => Team.GetFullTeamName();
    public int Wins { get; set; }
    public int Looses { get; set; }
    public int Hits { get; set; }
    public int Outs { get; set; }
    public int Position { get; set; }
    public int Difference => Hits - Outs;
    public int Matches => Wins + Looses;

    public ResultModel(TeamModel team)
    {
      Team = team;
    }
  }
}
