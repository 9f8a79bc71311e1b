namespace QUAREFEN.BeerPong.Models
{
    /// <summary>
    /// Defines the state of a <see cref="RoundModel"/>.
    /// </summary>
    internal enum RoundState
    {
        /// <summary>
        /// The round has not yet been planned.
        /// </summary>
        Unplanned,

        /// <summary>
        /// The round has been planned.
        /// </summary>
        Planned,

        /// <summary>
        /// The round has been started.
        /// </summary>
        Started,

        /// <summary>
        /// The round has been finished.
        /// </summary>
        Finished,

        /// <summary>
        /// The round has been closed.
        /// </summary>
        Closed
    }
}
