/*
 * One match between two teams at a table in a round, with scores and a state that Start, Finish,
 * Skip and Close change. The table, team, buy-in and state setters raise PropertyChanged only on
 * an actual change. Finish also raises Finished, which the owning round and any WinnersMatchModel
 * built on this match handle.
 */
using System;
using System.Linq;
using QUAREFEN.BeerPong.Helpers.ScheduleStrategies;
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.Core;

namespace QUAREFEN.BeerPong.Models
{
  internal class MatchModel : NotificationObject
  {
    private TeamModel _NOTUSE_Team1;
    private TeamModel _NOTUSE_Team2;
    private bool _NOTUSE_IsBoughtIn;
    private MatchState _NOTUSE_State;
    private int _NOTUSE_Table;

    public int Result1 { get; set; }
    public int Result2 { get; set; }

    public RoundModel Round { get; protected set; }
    public int Table
    {
      get => _NOTUSE_Table;
      set
      {
        if (Equals(_NOTUSE_Table, value))
          return;

        _NOTUSE_Table = value;
        RaisePropertyChanged("Table");
      }
    }
    public TeamModel Team1
    {
      get => _NOTUSE_Team1;
      protected set
      {
        if (Equals(_NOTUSE_Team1, value))
          return;

        _NOTUSE_Team1 = value;
        RaisePropertyChanged("Team1");
      }
    }
    public TeamModel Team2
    {
      get => _NOTUSE_Team2;
      protected set
      {
        if (Equals(_NOTUSE_Team2, value))
          return;

        _NOTUSE_Team2 = value;
        RaisePropertyChanged("Team2");
      }
    }

    /// <summary>
    /// Ties go to Team1: at 3 to 3, Winner is Team1 and Looser is Team2; both are read from the
    /// current scores.
    /// </summary>
    public TeamModel Winner => Result1 < Result2 ? Team2 : Team1;
    public TeamModel Looser => Winner == Team1 ? Team2 : Team1;
    public bool IsBoughtIn
    {
      get => _NOTUSE_IsBoughtIn;
      private set
      {
        if (_NOTUSE_IsBoughtIn == value)
          return;

        _NOTUSE_IsBoughtIn = value;
        RaisePropertyChanged("IsBoughtIn");
      }
    }
    public MatchState State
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

    public event EventHandler Finished;

    public MatchModel(TeamModel team1, TeamModel team2, RoundModel round)
    {
      Team1 = team1;
      Team2 = team2;
      Round = round;
      Table = FindTable();
    }

    /// <summary>
    /// Lets subclasses set Round and Table directly, skipping FindTable.
    /// </summary>
    protected MatchModel()
    {
    }

    /// <summary>
    /// Returns the lowest table from 1 to Tournament.Tables that no match in this round holds, or 0
    /// if all are taken; with 2 tables and table 1 in use it returns 2.
    /// </summary>
    private int FindTable()
    {
      for (var tableNumber = 1; tableNumber <= Round.Tournament.Tables; ++tableNumber)
      {
        if (Round.Matches.All(match => match.Table != tableNumber))
          return tableNumber;
      }

      return 0;
    }

    public void BuyIn()
    {
      IsBoughtIn = true;
    }

    public void Start()
    {
      // A match without a table (Table 0) stays unstarted and cannot start.
      if (State != MatchState.None || Table <= 0)
        return;

      State = MatchState.Started;
    }

    public void Finish()
    {
      // Finished fires only on the first transition, after the State notification; results refresh
      // on every call, even for a finished or closed match.
      if (State != MatchState.Finished && State != MatchState.Closed)
      {
        State = MatchState.Finished;
        Finished?.Invoke(this, EventArgs.Empty);
      }

      Round.Tournament.Results.Refresh();
    }

    public void Skip()
    {
      State = MatchState.Skipped;
    }

    public void Close()
    {
      State = MatchState.Closed;
    }
  }
}
