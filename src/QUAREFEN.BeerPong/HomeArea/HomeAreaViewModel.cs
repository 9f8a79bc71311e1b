/*
 * View model of the home screen that composes three child areas, tournament management, hints and
 * updates, all created through the area service in the constructor. OnShow runs the base behavior
 * first and then forwards the show to each child, so they refresh together.
 */
using System;
using QUAREFEN.BeerPong.HintsArea;
using QUAREFEN.BeerPong.ManageTournamentsArea;
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Client.Versions;

namespace QUAREFEN.BeerPong.HomeArea
{
  internal class HomeAreaViewModel : AreaViewModel
  {
    public ManageTournamentsAreaViewModel TournamentArea { get; }
    public HintsAreaViewModel HintsArea { get; }
    public UpdateAreaViewModel UpdateArea { get; }

    public HomeAreaViewModel(IAreaService areaService)
    {
      Title = Resources.Home;

      TournamentArea = areaService.Create<ManageTournamentsAreaViewModel>();
      HintsArea = areaService.Create<HintsAreaViewModel>();

      UpdateArea = areaService.Create<UpdateAreaViewModel>();
      // Embedded in the home screen, so its own header is hidden.
      UpdateArea.ShowHeader = false;
      UpdateArea.AutoCheck = true;
    }

    public override void OnShow()
    {
      base.OnShow();

      TournamentArea.OnShow();
      HintsArea.OnShow();
      UpdateArea.OnShow();
    }

    public override Uri GetResources()
    {
      return PackUri.Create(this, "/HomeArea/HomeAreaView.xaml");
    }
  }
}
