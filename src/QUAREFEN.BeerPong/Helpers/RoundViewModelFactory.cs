/*
 * Builds a new RoundViewModel from a round and its tournament on each call.
 */
using QUAREFEN.BeerPong.ViewModels;

namespace QUAREFEN.BeerPong.Helpers
{
  internal class RoundViewModelFactory
  {
    public RoundViewModel Create(Models.RoundModel model, Models.TournamentModel tournament)
    {
      return new RoundViewModel(model, tournament);
    }
  }
}
