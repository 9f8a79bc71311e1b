/*
 * Holds one tournament's settings together with its players, teams, rounds and standings,
 * defaulting to today's date, 2 tables, 2 players per team, 10 cups and buy-ins allowed. Removing
 * a team clears its players, which through TeamModel's handler detaches each player from it.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using QUAREFEN.Core;
using QUAREFEN.Core.Client.Collections;

namespace QUAREFEN.BeerPong.Models
{
  internal class TournamentModel : NotificationObject
  {
    private Phase _NOTUSE_Phase;

    public Guid Id { get; }
    public string Name { get; set; }
    public DateTime Date { get; set; }
    public int Tables { get; set; }
    public int PlayersPerTeam { get; set; }
    public Phase Phase
    {
      get => _NOTUSE_Phase;
      set
      {
        if (Equals(_NOTUSE_Phase, value))
          return;

        _NOTUSE_Phase = value;
        RaisePropertyChanged("Phase");
      }
    }

    public ObservableCollection<PlayerModel> Players { get; }
    public ExtendedObservableCollection<TeamModel> Teams { get; }
    public ExtendedObservableCollection<RoundModel> Rounds { get; }
    public ResultModelList Results { get; }
    public int CupCount { get; set; }
    public bool CanBuyIn { get; set; } = true;

    public TournamentModel(Guid? id = null)
    {
      // Uses the given id, or a new Guid when none is passed.
      Id = id ?? Guid.NewGuid();
      Players = new ObservableCollection<PlayerModel>();
      Teams = ExtendedObservableCollection<TeamModel>.Create();
      Teams.CollectionChangedExtended += OnTeamsCollectionChanged;
      Rounds = ExtendedObservableCollection<RoundModel>.Create();
      // Results must be created after Teams and Rounds, since its constructor subscribes to their
      // change events.
      Results = new ResultModelList(this);
      Date = DateTime.Today;
      Tables = 2;
      PlayersPerTeam = 2;
      CupCount = 10;
    }

    public TournamentModel(string name, DateTime date, int tables, int playersPerTeam)
      : this()
    {
      Name = name;
      Date = date;
      Tables = tables;
      PlayersPerTeam = playersPerTeam;
    }

    private void OnTeamsCollectionChanged(object sender, NotifyExtendedObservableCollectionChangedEventArgs<TeamModel> args)
    {
      args.RemovedItems.ForEach(x =>
      {
        x.Players.Clear();
      });
    }
  }
}
