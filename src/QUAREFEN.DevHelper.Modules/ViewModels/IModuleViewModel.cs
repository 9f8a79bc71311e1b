/*
 * Contract for a module view model that loads its settings from an XML element and is notified on
 * closing.
 */
using System.Xml.Linq;

namespace QUAREFEN.DevHelper.Modules.ViewModels {
    public interface IModuleViewModel {
        void LoadConfig(XElement modulElement);

        void OnClosing();
    }
}
