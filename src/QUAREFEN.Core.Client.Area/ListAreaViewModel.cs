/*
 * Defines a list area shown with the list view: it parses its children like any list area and
 * takes its title from the Title attribute, falling back to the shared list title resource.
 */
using System;
using System.Xml.Linq;
using QUAREFEN.Core.Client.Area.Properties;
using QUAREFEN.Core.DataAccess;

namespace QUAREFEN.Core.Client.Area
{
    public sealed class ListAreaViewModel : ListBaseAreaViewModel
    {
        public ListAreaViewModel(IAreaReader areaReader) : base(areaReader)
        {
        }

        public override void Parse(XElement areaElement)
        {
            base.Parse(areaElement);
            Title = areaElement.TryGetStringAttribute("Title", Resources.ListAreaTitle);
        }

        public override Uri GetResources()
        {
            return PackUri.Create(this, "/ListArea/ListAreaView.xaml");
        }
    }
}
