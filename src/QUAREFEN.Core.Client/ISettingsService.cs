/*
 * Contract for fetching one named section of XML settings as an element.
 */
using System.Xml.Linq;

namespace QUAREFEN.Core.Client
{
    public interface ISettingsService
    {
        XElement GetSection(string sectionName);
    }
}
