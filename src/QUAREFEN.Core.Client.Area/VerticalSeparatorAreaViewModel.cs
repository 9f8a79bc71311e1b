/*
 * Defines a separator area whose margin and line thickness come from XML attributes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using QUAREFEN.Core.Client.Area.Properties;
using QUAREFEN.Core.DataAccess;

namespace QUAREFEN.Core.Client.Area
{
    public class VerticalSeparatorAreaViewModel : AreaViewModel
    {
        public Thickness Margin { get; private set; }

        public Thickness Thickness { get; private set; }

        public override Uri GetResources()
        {
            return PackUri.Create(this, "/VerticalSeparatorArea/VerticalSeparatorAreaView.xaml");
        }

        public override void Parse(XElement areaElement)
        {
            base.Parse(areaElement);
            // Commas become spaces before WPF's ThicknessConverter reads the value, so Margin
            // "4,0,4,0" gives left 4, top 0, right 4, bottom 0. A missing attribute gives zero on
            // every side, and text the converter cannot read makes Parse throw.
            var con = new ThicknessConverter();
            Margin =
                (Thickness)
                    con.ConvertFromString(
                        areaElement.TryGetStringAttribute("Margin", "0").Replace(",", " "));
            Thickness =
                (Thickness)
                    con.ConvertFromString(areaElement.TryGetStringAttribute("Thickness", "0").Replace(",", " "));
        }
    }
}
