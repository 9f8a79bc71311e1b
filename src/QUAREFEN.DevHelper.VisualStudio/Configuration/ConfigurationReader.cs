/*
 * Turns a module's XML element into button view models and a column count. Read maps each Button
 * child through CreateButton. CreateButton checks the three required child elements, has the
 * factory build the button, then fills its Actions through ReadActions. ReadActions hands the
 * action reader a resolver in which IVariableProvider is the button itself, so those actions
 * resolve variables through the button's Get.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using QUAREFEN.Core;
using QUAREFEN.Core.Dependency;
using QUAREFEN.Core.Language;
using QUAREFEN.DevHelper.Modules.DataAccess;
using QUAREFEN.DevHelper.VisualStudio.ViewModels;

namespace QUAREFEN.DevHelper.VisualStudio.Configuration
{
    internal class ConfigurationReader
    {
        private const int DefaultColumns = 2;

        private readonly IActionViewModelReader reader;
        private readonly IButtonViewModelFactory buttonFactory;
        private readonly IDependencyResolver dependencyResolver;

        public ConfigurationReader(IActionViewModelReader reader, IButtonViewModelFactory buttonFactory, IDependencyResolver dependencyResolver)
        {
            this.reader = reader;
            this.buttonFactory = buttonFactory;
            this.dependencyResolver = dependencyResolver;
        }

        /// <summary>
        /// The Select is deferred, so buttons are built, and a missing element throws, only when
        /// the result is enumerated. Each enumeration builds new button instances.
        /// </summary>
        public IEnumerable<ButtonViewModel> Read(XElement modulElement)
        {
            return modulElement.Elements("Button").Select(CreateButton);
        }

        /// <summary>
        /// The checks run in this order, so the first missing element is the one reported. An
        /// element that is present but empty passes, with an empty string as its value.
        /// </summary>
        private ButtonViewModel CreateButton(XElement buttonElement)
        {
            var content = buttonElement.Element("DisplayText");
            if (content == null)
            {
                throw new XmlException("Button without DisplayText");
            }

            var visualStudioVersion = buttonElement.Element("VisualStudioVersion");
            if (visualStudioVersion == null)
            {
                throw new XmlException("Button without VisualStudioVersion");
            }

            var solutionPath = buttonElement.Element("SolutionPath");
            if (solutionPath == null)
            {
                throw new XmlException("Button without SolutionPath");
            }

            var button = buttonFactory.Create(content.Value, visualStudioVersion.Value, solutionPath.Value);

            ReadActions(button, buttonElement);

            return button;
        }

        private void ReadActions(ButtonViewModel button, XElement buttonElement)
        {
            // The binding goes on a new resolver built over the shared one rather than on the
            // shared resolver, so each button's actions see that button as their variable
            // provider.
            var localResolver = new DependencyResolver(dependencyResolver);
            localResolver.Bind<IVariableProvider>().ToConstant(button);

            reader.ReadViewModels(buttonElement, localResolver).ForEach(button.Actions.Add);
        }

        /// <summary>
        /// A missing Columns element or text that int.TryParse rejects, such as "abc", gives 2.
        /// Text such as "0" or "-1" parses and is returned unchanged.
        /// </summary>
        public int ReadColumns(XElement modulElement)
        {
            var columnElement = modulElement.Element("Columns");

            int columns;
            if (columnElement != null && int.TryParse(columnElement.Value, out columns))
            {
                return columns;
            }
            return DefaultColumns;
        }
    }
}
