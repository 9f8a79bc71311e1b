/*
 * Turns each child element of an areas element into an area view model.
 */
namespace QUAREFEN.Core.Client.Area
{
    using System.Collections.Generic;
    using System.Xml.Linq;

    public interface IAreaReader
    {
        IEnumerable<IAreaViewModel> Read(XElement areasElement);

        IEnumerable<IAreaViewModel> TryRead(XElement areasElement);
    }
}
