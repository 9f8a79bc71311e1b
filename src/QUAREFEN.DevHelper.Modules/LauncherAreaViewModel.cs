/*
 * Area that lists launchable actions: when the area XML is parsed, the injected reader turns it
 * into action view models that fill the bound Actions collection.
 */
using QUAREFEN.Core;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.DevHelper.Modules.DataAccess;
using QUAREFEN.DevHelper.Modules.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace QUAREFEN.DevHelper.Modules
{
    public class LauncherAreaViewModel : AreaViewModel
    {
        private readonly IActionViewModelReader reader;

        public ObservableCollection<ActionViewModel> Actions { get; }

        public LauncherAreaViewModel(IActionViewModelReader reader)
        {
            this.reader = reader;
            Actions = new ObservableCollection<ActionViewModel>();
        }

        public override Uri GetResources()
        {
            return PackUri.Create(this, "/LauncherArea/LauncherAreaView.xaml");
        }

        public override void Parse(XElement areaElement)
        {
            base.Parse(areaElement);
            // Actions are appended, not replaced, so parsing again would add them a second time;
            // the null second argument is passed to the reader as is.
            reader.ReadViewModels(areaElement, null).ForEach(Actions.Add);
        }
    }
}
