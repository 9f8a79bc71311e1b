using QUAREFEN.Core.Client.Area;

namespace QUAREFEN.Core.Client
{
    public interface IExistingAreaSyntax
    {
        IFullScreenSyntax WithArea<T>() where T : IAreaViewModel;

        IFullScreenSyntax WithArea(IAreaViewModel area);
    }
}
