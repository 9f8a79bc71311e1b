using System;

namespace QUAREFEN.BeerPong.Helpers.ScheduleStrategies
{
    /// <summary>
    /// Defines a strategy which allows buy in.
    /// </summary>
    internal interface IScheduleStrategyWithBuyIn : IScheduleStrategy
    {
        /// <summary>
        /// Gets or sets a value indicating whether to enable buy in.
        /// </summary>
        /// <value><c>true</c> if buy in; otherwise, <c>false</c>.</value>
        Boolean BuyIn { get; set; }
    }
}
