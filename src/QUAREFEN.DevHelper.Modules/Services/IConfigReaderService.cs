/*
 * Contract for loading configuration from a settings XML element.
 */
using System.Xml.Linq;

namespace QUAREFEN.DevHelper.Modules.Services {
    public interface IConfigReaderService {
        void ReadConfig(XElement settingsElement);
    }
}
