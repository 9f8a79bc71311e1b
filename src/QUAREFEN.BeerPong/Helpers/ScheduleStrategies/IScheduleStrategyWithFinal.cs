using System;

namespace QUAREFEN.BeerPong.Helpers.ScheduleStrategies
{
    /// <summary>
    /// Defines a strategy which allows a final round.
    /// </summary>
    internal interface IScheduleStrategyWithFinal : IScheduleStrategy
    {
        /// <summary>
        /// Gets or sets a value indicating whether to enable final round.
        /// </summary>
        /// <value><c>true</c> if final; otherwise, <c>false</c>.</value>
        Boolean Final { get; set; }
    }
}
