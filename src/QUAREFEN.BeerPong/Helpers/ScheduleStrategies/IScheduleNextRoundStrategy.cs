using QUAREFEN.BeerPong.Models;

namespace QUAREFEN.BeerPong.Helpers.ScheduleStrategies
{
    /// <summary>
    /// Defines a strategy which schedules the next round.
    /// </summary>
    internal interface IScheduleNextRoundStrategy : IScheduleStrategy
    {
        /// <summary>
        /// Schedules the next round.
        /// </summary>
        /// <param name="tournament">The tournament.</param>
        /// <param name="roundModel">The current round.</param>
        void ScheduleNextRound(TournamentModel tournament, RoundModel roundModel);
    }
}
