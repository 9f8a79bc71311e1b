/*
 * Sets the keys that leave fullscreen; assigning HideFullscreenKeys makes AreaWindow hook KeyUp,
 * since both key sets are then non-null.
 */
using System.Windows.Input;

namespace QUAREFEN.Core.Client
{
    internal class HideFullScreenSyntax : IHideFullScreenSyntax
    {
        private readonly CreateContext createContext;

        public HideFullScreenSyntax(CreateContext createContext)
        {
            this.createContext = createContext;
        }

        public ICatchExceptionsSyntax HideFullscreenWith(params Key[] keys)
        {
            createContext.Window.HideFullscreenKeys = keys;

            return new CatchExceptionsSyntax(createContext);
        }

        public ICatchExceptionsSyntax HideFullscreenWithSameKeys()
        {
            // With the same keys, one key toggles: AreaWindow.OnKeyUp checks the current mode
            // first, so F11 enters fullscreen and the next F11 leaves it.
            createContext.Window.HideFullscreenKeys = createContext.Window.ShowFullscreenKeys;

            return new CatchExceptionsSyntax(createContext);
        }
    }
}
