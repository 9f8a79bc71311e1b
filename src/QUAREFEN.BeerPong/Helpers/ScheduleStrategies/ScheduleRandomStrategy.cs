using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using QUAREFEN.BeerPong.Models;
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.Core;
using QUAREFEN.Core.Client;

namespace QUAREFEN.BeerPong.Helpers.ScheduleStrategies
{
  /// <summary>
  /// Keeps two fixed rounds, finished matches at index 0 and active ones at index 1, and pairs free
  /// teams whenever a table opens.
  /// </summary>
  internal class ScheduleRandomStrategy : ScheduleStrategyBase, IScheduleStrategyWithBuyIn
  {
    public bool BuyIn { get; set; }

    public ScheduleRandomStrategy()
      : base(null)
    {
    }

    protected override void OnSchedule(TournamentModel tournament)
    {
      // The finished-matches round is closed from the start and keeps that state as matches join
      // it, so the standings count it and the play screens skip it.
      var finishedRound = new RoundModel(tournament, 0, Resources.FinishedMatches);
      finishedRound.Close();
      finishedRound.keepState = true;
      tournament.Rounds.Add(finishedRound);
      var activeRound = new RoundModel(tournament, 1, Resources.ActiveMatches, this);
      tournament.Rounds.Add(activeRound);

      Fill(tournament);

      Subscribe(activeRound);
      Subscribe(finishedRound);
    }

    /// <summary>
    /// Reattaches the handlers to both fixed rounds, which must already exist at indexes 0 and 1.
    /// </summary>
    public override void ApplyTo(RoundModel round)
    {
      round.Tournament.Rounds[0].keepState = true;
      Subscribe(round.Tournament.Rounds[0]);
      Subscribe(round.Tournament.Rounds[1]);
    }

    private void Subscribe(RoundModel round)
    {
      round.Matches.ItemPropertyChanged += OnMatchPropertyChanged;
      // Every subscribed round adds another handler, so a team change runs Fill once per
      // subscription.
      round.Tournament.Teams.CollectionChanged += (sender, args) =>
      {
        Fill(round.Tournament);
      };
    }

    private void OnMatchPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
      var match = (MatchModel)sender;
      var finishedRound = match.Round.Tournament.Rounds[0];
      var activeRound = match.Round.Tournament.Rounds[1];

      // A finished match frees its table and the free teams are paired before it moves to the
      // finished round, so the active round only empties, and finishes, when no pair is left. It
      // joins the finished round before leaving the active one, so the standings count it then.
      if (args.Is("State") && match.State == MatchState.Finished)
      {
        match.Table = 0;
        Fill(match.Round.Tournament);

        finishedRound.Matches.Add(match);
        activeRound.Matches.Remove(match);
        match.Round.Tournament.Results.Refresh();
      }
      else if (args.Is("IsBoughtIn") && match.IsBoughtIn)
      {
        Fill(match.Round.Tournament);
      }
    }

    private void Fill(TournamentModel tournament)
    {
      var activeRound = tournament.Rounds[1];
      var allMatches = tournament.Rounds.SelectMany(x => x.Matches);

      // Eligible teams are shuffled first and then ordered by matches played, so teams with fewer
      // games play next and ties are broken at random. A finished match still in the active round
      // holds no team.
      var teams = Random2.Unorder(tournament.Teams
        .Where(team => activeRound.Matches.All(match => match.State == MatchState.Finished || match.Team1 != team && match.Team2 != team)).ToList()
        .Where(team => allMatches.All(match => match.IsBoughtIn || match.Looser != team)).ToList());

      var nextTeams = teams
        .OrderBy(team => tournament.Results.FirstOrDefault(result => result.Team == team)?.Matches ?? 0).ToList();

      // Pairs teams until every table is busy or fewer than two teams are waiting; an odd team out
      // waits for the next call.
      while (activeRound.Matches.Count(x => x.State != MatchState.Finished) < tournament.Tables && nextTeams.Count > 1)
      {
        var team1 = nextTeams.Dequeue();
        var team2 = nextTeams.Dequeue();

        var match = new MatchModel(team1, team2, activeRound);
        match.Start();

        activeRound.Matches.Add(match);
      }
    }
  }
}
