/*
 * Fullscreen step of the window builder: either stores the show keys and moves on to choosing hide
 * keys, or skips both, so the window never hooks KeyUp.
 */
using System.Windows.Input;

namespace QUAREFEN.Core.Client
{
    public class FullScreenSyntax : IFullScreenSyntax
    {
        private readonly CreateContext createContext;

        public FullScreenSyntax(CreateContext createContext)
        {
            this.createContext = createContext;
        }

        public IHideFullScreenSyntax ShowFullscreenWith(params Key[] keys)
        {
            createContext.Window.ShowFullscreenKeys = keys;

            return new HideFullScreenSyntax(createContext);
        }

        public ICatchExceptionsSyntax DisableFullscreen()
        {
            return new CatchExceptionsSyntax(createContext);
        }
    }
}
