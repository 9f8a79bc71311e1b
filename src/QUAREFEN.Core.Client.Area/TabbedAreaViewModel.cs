using System;
using System.Xml.Linq;
using QUAREFEN.Core.Client.Area.Properties;
using QUAREFEN.Core.DataAccess;

namespace QUAREFEN.Core.Client.Area
{
    /// <summary>
    /// Tabs activate only the selected child, so the base behaviour of activating every child is
    /// turned off.
    /// </summary>
    public sealed class TabbedAreaViewModel : ListBaseAreaViewModel
    {
        public TabbedAreaViewModel(IAreaReader areaReader) : base(areaReader)
        {
        }

        public override void Parse(XElement areaElement)
        {
            base.Parse(areaElement);
            Title = areaElement.TryGetStringAttribute("Title", Resources.ListAreaTitle);
        }

        public override Uri GetResources()
        {
            return PackUri.Create(this, "/TabbedArea/TabbedAreaView.xaml");
        }

        public override void OnActivate()
        {
            Current?.OnActivate();
        }

        /// <summary>
        /// Deactivates the old tab and activates the new one before storing it, so a tab switch
        /// also runs through here; the tab that is already current stays as it is.
        /// </summary>
        protected override void OnCurrentChanged(IAreaViewModel oldValue, IAreaViewModel newValue)
        {
            if (oldValue == newValue)
            {
                return;
            }
            if (oldValue != null)
            {
                oldValue.OnDeactivate();
            }
            if (newValue != null)
            {
                newValue.OnActivate();
            }
            base.OnCurrentChanged(oldValue, newValue);
        }
    }
}
