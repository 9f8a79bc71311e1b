/*
 * Area view model for the hints screen whose only behavior is locating its XAML view through a
 * pack URI.
 */
using System;
using System.Dynamic;
using QUAREFEN.BeerPong.Properties;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;

namespace QUAREFEN.BeerPong.HintsArea
{
  internal class HintsAreaViewModel : AreaViewModel
  {
    public override Uri GetResources()
    {
      return PackUri.Create(this, "/HintsArea/HintsAreaView.xaml");
    }
  }
}
