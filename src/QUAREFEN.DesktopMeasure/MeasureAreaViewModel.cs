/*
 * Internal area view model whose only behavior is returning a pack URI for its XAML view.
 */
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;

namespace QUAREFEN.DesktopMeasure
{
    internal class MeasureAreaViewModel : AreaViewModel
    {
        public MeasureAreaViewModel()
        {
        }

        public override System.Uri GetResources() { return PackUri.Create(this, "/MeasureAreaView.xaml"); }
    }
}
