namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// An action of the splash screen, as its execute method sees it.
    /// </summary>
    public interface ISplashAction
    {
        string Name { get; }

        /// <summary>
        /// The current state or outcome shown under the action.
        /// </summary>
        string State { get; set; }

        /// <summary>
        /// The progress, from 0 to 1.
        /// </summary>
        double Progress { get; set; }

        object Content { get; set; }
    }
}
