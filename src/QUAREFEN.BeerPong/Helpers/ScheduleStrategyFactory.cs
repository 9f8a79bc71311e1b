/*
 * Maps a strategy name to a new scheduling strategy, creating a fresh instance on every call.
 */
using QUAREFEN.BeerPong.Helpers.ScheduleStrategies;

namespace QUAREFEN.BeerPong.Helpers
{
  internal class ScheduleStrategyFactory
  {
    public IScheduleStrategy Create(string name)
    {
      switch (name)
      {
        case "SuddenDeath":
          return new ScheduleSuddenDeathStrategy();
        case "Random":
          return new ScheduleRandomStrategy();
        // Unknown names and null yield null.
        default:
          return null;
      }
    }
  }
}
