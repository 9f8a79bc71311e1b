/*
 * Standings for a tournament, rebuilt by Refresh whenever its rounds or teams change and when
 * matches or rounds finish; Refresh tallies each team's results, then ranks and re-adds every row.
 */
using System.Collections.Generic;
using System.Linq;
using QUAREFEN.Core.Client.Collections;

namespace QUAREFEN.BeerPong.Models
{
  internal class ResultModelList : ExtendedObservableCollectionBase<ResultModel>
  {
    private readonly TournamentModel tournament;

    public ResultModelList(TournamentModel tournament)
    {
      this.tournament = tournament;
      this.tournament.Rounds.CollectionChanged += (sender, args) =>
      {
        Refresh();
      };

      this.tournament.Teams.CollectionChanged += (sender, args) =>
      {
        Refresh();
      };
    }

    public void Refresh()
    {
      // Rows are recreated on each call, so anyone holding an old ResultModel instance keeps stale
      // values.
      Clear();

      var results = new Dictionary<TeamModel, ResultModel>();
      var list = new List<ResultModel>();

      foreach (var team in tournament.Teams)
      {
        var result = new ResultModel(team);
        list.Add(result);
        results.Add(team, result);
      }

      // Only finished or closed rounds count, and both teams of each match must be in
      // tournament.Teams, or the dictionary lookup throws KeyNotFoundException.
      foreach (var round in tournament.Rounds.Where(x => x.State == RoundState.Finished || x.State == RoundState.Closed))
      {
        foreach (var match in round.Matches)
        {
          var team1Won = match.Winner == match.Team1;

          results[match.Team1].Wins += team1Won ? 1 : 0;
          results[match.Team1].Looses += team1Won ? 0 : 1;
          results[match.Team1].Hits += match.Result1;
          results[match.Team1].Outs += match.Result2;

          results[match.Team2].Wins += team1Won ? 0 : 1;
          results[match.Team2].Looses += team1Won ? 1 : 0;
          results[match.Team2].Hits += match.Result2;
          results[match.Team2].Outs += match.Result1;
        }
      }

      var position = 1;
      // Sorted by wins, then hit difference: with 3 wins each, +5 ranks above +2; full ties keep
      // Teams order because LINQ ordering is stable.
      foreach (var result in list.OrderByDescending(x => x.Wins).ThenByDescending(x => x.Difference))
      {
        result.Position = position++;
        Add(result);
      }
    }
  }
}
