using System.Windows.Input;

namespace QUAREFEN.Core.Client
{
    public interface IHideFullScreenSyntax
    {
        ICatchExceptionsSyntax HideFullscreenWith(params Key[] keys);

        ICatchExceptionsSyntax HideFullscreenWithSameKeys();
    }
}
