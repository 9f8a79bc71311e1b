using QUAREFEN.BeerPong.Models;

namespace QUAREFEN.BeerPong.Helpers.ScheduleStrategies
{
    /// <summary>
    /// Defines a strategy how a round can be shuffled.
    /// </summary>
    internal interface IShuffleRoundStrategy
    {
        /// <summary>
        /// Shuffles the specified round.
        /// </summary>
        /// <param name="round">The round.</param>
        void ShuffleRound(RoundModel round);
    }
}
