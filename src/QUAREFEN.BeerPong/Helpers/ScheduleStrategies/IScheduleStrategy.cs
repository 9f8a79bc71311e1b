using System;

using QUAREFEN.BeerPong.Models;

namespace QUAREFEN.BeerPong.Helpers.ScheduleStrategies
{
    /// <summary>
    /// Defines a strategy how to create the first round of a tournament.
    /// </summary>
    internal interface IScheduleStrategy
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        String Name { get; }
        
        /// <summary>
        /// Applies this instance to the specified round.
        /// </summary>
        /// <param name="round">The round.</param>
        void ApplyTo(RoundModel round);
    }
}
