/*
 * Area view model that loads buttons and a column count from its XML element and points to
 * MainView for its resources.
 */
using System;
using System.Collections.ObjectModel;
using QUAREFEN.Core;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Dependency;
using QUAREFEN.DevHelper.VisualStudio.Configuration;

namespace QUAREFEN.DevHelper.VisualStudio.ViewModels
{
    internal class VisualStudioAreaViewModel : AreaViewModel
    {
        private readonly ConfigurationReader configurationReader;

        public ObservableCollection<ButtonViewModel> Buttons { get; }

        public int Columns { get; set; }

        public VisualStudioAreaViewModel(IDependencyResolver dependencyResolver)
        {
            // The binding must come before Create, because ConfigurationReader's constructor needs
            // an IButtonViewModelFactory from this same resolver. After that, every button is
            // built by that single factory instance.
            dependencyResolver.Bind<IButtonViewModelFactory>().ToSingleton<ButtonViewModelFactory>();
            configurationReader = dependencyResolver.Create<ConfigurationReader>();

            Buttons = new ObservableCollection<ButtonViewModel>();
        }

        public override Uri GetResources()
        {
            return PackUri.Create(this, "/Views/MainView.xaml");
        }

        public override void Parse(System.Xml.Linq.XElement areaElement)
        {
            base.Parse(areaElement);

            // Read returns a lazy sequence, so buttons are built, and missing-element errors
            // thrown, only when AddRange walks it. By then Columns has already been set.
            var buttons = configurationReader.Read(areaElement);
            Columns = configurationReader.ReadColumns(areaElement);

            Buttons.AddRange(buttons);
        }
    }
}
