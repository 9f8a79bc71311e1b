/*
 * Contract for saving configuration, given a settings XML element.
 */
using System.Xml.Linq;

namespace QUAREFEN.DevHelper.Modules.Services {
    public interface IConfigWriterService {
        void SaveConfig(XElement settingsElement);
    }
}
