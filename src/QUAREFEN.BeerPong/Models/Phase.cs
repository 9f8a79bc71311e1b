namespace QUAREFEN.BeerPong.Models
{
    /// <summary>
    /// Defines the phase in which a <see cref="TournamentModel" /> can be.
    /// </summary>
    internal enum Phase
    {
        /// <summary>
        /// The <see cref="TournamentModel" /> is in create mode.
        /// </summary>
        Create,

        /// <summary>
        /// The <see cref="TournamentModel" /> is in player management mode.
        /// </summary>
        ManagePlayer,

        /// <summary>
        /// The <see cref="TournamentModel" /> is in round management mode.
        /// </summary>
        ManageRounds,

        /// <summary>
        /// The <see cref="TournamentModel" /> is in play mode.
        /// </summary>
        Play,

        /// <summary>
        /// The <see cref="TournamentModel" /> is finished.
        /// </summary>
        Finished
    }
}
