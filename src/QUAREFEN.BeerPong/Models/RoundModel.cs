/*
 * One round of a tournament, holding its matches, an optional scheduling strategy and a state that
 * Start, RefreshState and Close advance. The round tracks its match list, subscribing to each
 * added match's Finished event, and rechecks its state on every list change and every match
 * finish. Closing hands off to the strategy, which may schedule the next round, and keepState
 * pauses automatic finishing.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using QUAREFEN.BeerPong.Helpers.ScheduleStrategies;
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.Core;
using QUAREFEN.Core.Client.Collections;

namespace QUAREFEN.BeerPong.Models
{
  internal class RoundModel : NotificationObject
  {
    public TournamentModel Tournament { get; }
    public int Number { get; }
    public string Name { get; }
    public string StrategyName => strategy?.Name;

    private readonly IScheduleStrategy strategy;
    private RoundState _NOTUSE_State;
    internal bool keepState;

    public ExtendedObservableCollection<MatchModel> Matches { get; }
    public TeamModel UnscheduledTeam { get; set; }
    public bool CanShuffleRound => strategy is IShuffleRoundStrategy;
    public bool CanEdit { get; set; }

    public event EventHandler Started;
    public event EventHandler Finished;
    public event EventHandler Closed;
    public event EventHandler<EventArgs<MatchModel>> MatchFinished;

    public RoundState State
    {
      get => _NOTUSE_State;
      private set
      {
        if (Equals(_NOTUSE_State, value))
          return;

        _NOTUSE_State = value;
        RaisePropertyChanged("State");
      }
    }

    public RoundModel(TournamentModel tournament, int number, IScheduleStrategy strategy = null,
      RoundState state = RoundState.Planned)
    {
      Tournament = tournament;
      this.strategy = strategy;
      Number = number;
      State = state;
      Name = string.Format(Resources.RoundNameFormatter, number);
      Matches = ExtendedObservableCollection<MatchModel>.Create();
      Matches.CollectionChanged += OnMatchesCollectionChanged;
      // Rounds whose strategy can shuffle them are not editable by default; rounds without a
      // strategy are.
      CanEdit = this.strategy == null || !CanShuffleRound;
    }

    public RoundModel(TournamentModel tournament, int number, string name, IScheduleStrategy strategy = null,
      RoundState state = RoundState.Planned)
      : this(tournament, number, strategy, state)
    {
      // Replaces the formatted round name set by the chained constructor.
      Name = name;
    }

    private void OnMatchesCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
    {
      // Finished handlers follow list membership, so a match removed from this round stops
      // reporting to it.
      args.NewItems?.OfType<MatchModel>().ForEach(match =>
      {
        match.Finished += OnMatchFinished;
      });

      args.OldItems?.OfType<MatchModel>().ForEach(match =>
      {
        match.Finished -= OnMatchFinished;
      });

      RefreshState();
    }

    private void OnMatchFinished(object sender, EventArgs e)
    {
      MatchFinished?.Invoke(this, new EventArgs<MatchModel>((MatchModel)sender));
      RefreshState();
    }

    public void Planned()
    {
      // Turns an unplanned placeholder round into a planned one.
      if (State == RoundState.Unplanned)
        State = RoundState.Planned;
    }

    /// <summary>
    /// Only a planned round starts; OnStarted runs before the matches start, and matches without a
    /// table stay unstarted.
    /// </summary>
    public void Start()
    {
      if (State != RoundState.Planned)
        return;

      State = RoundState.Started;

      OnStarted();
      Matches.ForEach(x => x.Start());
      Started?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Suppressed during a shuffle, a final's start and a read so that temporarily adding or
    /// removing matches does not finish the round.
    /// </summary>
    private void RefreshState()
    {
      if (keepState)
        return;

      // All is true for an empty list, so removing the last match finishes the round unless
      // keepState is set; results refresh before Finished is raised.
      if (Matches.All(x => x.State == MatchState.Finished))
      {
        State = RoundState.Finished;
        OnFinished();
        Tournament.Results.Refresh();
        Finished?.Invoke(this, EventArgs.Empty);

        // With buy-ins disabled the round closes at once, closing its matches and letting the
        // strategy schedule the next round.
        if (!Tournament.CanBuyIn)
          Close();
      }
    }

    /// <summary>
    /// Closes from any state and marks every match Closed, so later Finish calls no longer change
    /// those matches.
    /// </summary>
    public void Close()
    {
      State = RoundState.Closed;
      Matches.ForEach(x => x.Close());

      OnClosed();
      Closed?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnStarted()
    {
    }

    protected virtual void OnFinished()
    {
    }

    protected virtual void OnClosed()
    {
      (strategy as IScheduleNextRoundStrategy)?.ScheduleNextRound(Tournament, this);
    }

    /// <summary>
    /// Requires a strategy that implements IShuffleRoundStrategy, which CanShuffleRound reports.
    /// </summary>
    public void ShuffleRound()
    {
      keepState = true;
      strategy.CastTo<IShuffleRoundStrategy>().ShuffleRound(this);
      keepState = false;
    }
  }
}
