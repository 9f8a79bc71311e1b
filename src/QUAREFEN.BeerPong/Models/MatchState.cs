namespace QUAREFEN.BeerPong.Models
{
    /// <summary>
    /// Defines the state of a match.
    /// </summary>
    internal enum MatchState
    {
        /// <summary>
        /// No state.
        /// </summary>
        None,

        /// <summary>
        /// The match has been started.
        /// </summary>
        Started,

        /// <summary>
        /// The match has finished.
        /// </summary>
        Finished,

        /// <summary>
        /// The match has been skipped.
        /// </summary>
        Skipped,

        /// <summary>
        /// The match has been closed.
        /// </summary>
        Closed
    }
}
