/*
 * Player name plus owning team, which TeamModel sets when the player joins its list and clears on
 * removal.
 */
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.BeerPong.ViewModels;
using QUAREFEN.Core;
using QUAREFEN.Core.Client.Collections;

namespace QUAREFEN.BeerPong.Models
{
  internal class PlayerModel
  {
    public string Name { get; set; }
    public TeamModel Team { get; set; }

    public PlayerModel(string name)
    {
      Name = name;
    }
  }
}
