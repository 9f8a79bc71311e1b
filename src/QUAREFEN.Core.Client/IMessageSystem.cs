namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// Buttons of a message; the values are those of System.Windows.MessageBoxButton.
    /// </summary>
    public enum MessageButton
    {
        Ok = 0
    }

    /// <summary>
    /// The button a message was closed with; the values are those of
    /// System.Windows.MessageBoxResult.
    /// </summary>
    public enum MessageResult
    {
        None = 0,
        OK = 1,
        Cancel = 2
    }

    /// <summary>
    /// Shows messages to the user; callable from any thread.
    /// </summary>
    public interface IMessageSystem
    {
        MessageResult Show(string message, string title, MessageButton buttons);

        /// <summary>
        /// Shows the view model in a dialog with OK and Cancel.
        /// </summary>
        MessageResult Show(object viewModel, string title);

        /// <summary>
        /// Shows a message that closes itself after <paramref name="timeout"/> milliseconds.
        /// </summary>
        void ShowNotifier(string message, string title, int timeout);
    }
}
