using System.Windows;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// Turns a window into a borderless window that covers its screen, and back.
    /// </summary>
    internal class FullscreenState
    {
        private readonly AreaWindow window;
        private readonly WindowStyle windowStyle;
        private readonly ResizeMode resizeMode;
        private readonly WindowState windowState;

        public FullscreenState(AreaWindow window)
        {
            this.window = window;
            windowStyle = window.WindowStyle;
            resizeMode = window.ResizeMode;
            windowState = window.WindowState;

            // A window maximized with a border stops at the task bar; it is restored first so the
            // borderless maximize covers the whole screen.
            window.WindowState = WindowState.Normal;
            window.WindowStyle = WindowStyle.None;
            window.ResizeMode = ResizeMode.NoResize;
            window.WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// Restores the border, resize mode and state the window had before.
        /// </summary>
        public void Undo()
        {
            window.WindowState = WindowState.Normal;
            window.WindowStyle = windowStyle;
            window.ResizeMode = resizeMode;
            window.WindowState = windowState;
        }
    }
}
