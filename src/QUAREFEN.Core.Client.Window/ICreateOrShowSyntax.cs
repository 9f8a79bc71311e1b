namespace QUAREFEN.Core.Client
{
    public interface ICreateOrShowSyntax
    {
        AreaWindow Show();

        AreaWindow ShowDialog();

        /// <summary>
        /// Returns the window without showing it, or null when the application shuts down.
        /// </summary>
        AreaWindow GetInstance();
    }
}
