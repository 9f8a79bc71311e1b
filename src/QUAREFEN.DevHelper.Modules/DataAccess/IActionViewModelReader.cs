/*
 * Contract for building action view models from a module's XML element; the dependency resolver is
 * optional and defaults to null.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using QUAREFEN.DevHelper.Modules.ViewModels;
using QUAREFEN.Core.Dependency;

namespace QUAREFEN.DevHelper.Modules.DataAccess {
    public interface IActionViewModelReader {
        IEnumerable<ActionViewModel> ReadViewModels(XElement modulElement, IDependencyResolver resolver = null);
    }
}
