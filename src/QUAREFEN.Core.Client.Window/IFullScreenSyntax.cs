using System.Windows.Input;

namespace QUAREFEN.Core.Client
{
    public interface IFullScreenSyntax
    {
        IHideFullScreenSyntax ShowFullscreenWith(params Key[] keys);

        ICatchExceptionsSyntax DisableFullscreen();
    }
}
