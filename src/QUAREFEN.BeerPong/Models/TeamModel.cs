/*
 * Team with a name and a player list that keeps each player's Team in step: the collection handler
 * sets Team on added players and clears it on removed ones. When no name is given, Name is
 * formatted from the team number.
 */
using System.Diagnostics;
using System.Linq;
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.BeerPong.ViewModels;
using QUAREFEN.Core;
using QUAREFEN.Core.Client.Collections;

namespace QUAREFEN.BeerPong.Models
{
  [DebuggerDisplay("{Name} ({Number})")]
  internal class TeamModel
  {
    public string Name { get; set; }
    public int Number { get; }

    public ExtendedObservableCollection<PlayerModel> Players { get; }

    public TeamModel(int number, string name = null)
    {
      Number = number;
      Name = name ?? string.Format(Resources.TeamNumberFormatter, number);
      Players = ExtendedObservableCollection<PlayerModel>.Create();
      Players.CollectionChangedExtended += OnPlayersCollectionChanged;
    }

    private void OnPlayersCollectionChanged(object sender, NotifyExtendedObservableCollectionChangedEventArgs<PlayerModel> args)
    {
      args.RemovedItems.ForEach(x =>
      {
        x.Team = null;
      });

      args.AddedItems.ForEach(x =>
      {
        x.Team = this;
      });
    }

    /// <summary>
    /// Falls back to Name when the team has no players.
    /// </summary>
    public string GetPlayerNames()
    {
      if (Players.Count == 0)
        return Name;

      return string.Join(Resources.PlayerNameSeparator, Players.Select(x => x.Name));
    }

    /// <summary>
    /// With no players returns just Name; otherwise combines Name with the joined player names
    /// through the resource format.
    /// </summary>
    public string GetFullTeamName()
    {
      if (Players.Count == 0)
        return Name;

      return string.Format(Resources.TeamFullNameFormatter, Name, GetPlayerNames());
    }

    public void Add(PlayerModel player)
    {
      Players.Add(player);
      player.Team = this;
    }

    public void Remove(PlayerModel player)
    {
      Players.Remove(player);
      player.Team = null;
    }
  }
}
