/*
 * Stands in for an area name with no registered type; its title shows that name through a resource
 * format string.
 */
using System;
using QUAREFEN.Core.Client.Area.Properties;

namespace QUAREFEN.Core.Client.Area
{
    public class UnknownAreaViewModel : AreaViewModel
    {
        public UnknownAreaViewModel(string name)
        {
            Title = string.Format(Resources.UnknownAreaFormatter, name);
        }

        public override Uri GetResources()
        {
            return PackUri.Create(this, "/UnknownArea/UnknownAreaView.xaml");
        }
    }
}
