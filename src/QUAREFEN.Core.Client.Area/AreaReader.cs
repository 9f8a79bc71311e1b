/*
 * Builds area view models from the child elements of an XML element, one per child in document
 * order. The factory picks each type by the element's local name, and each area then parses its
 * own element. Both methods are lazy iterators, so areas are created only as the result is
 * enumerated, and enumerating again creates new areas.
 */
namespace QUAREFEN.Core.Client.Area
{
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class AreaReader : IAreaReader
    {
        private readonly IAreasFactory factory;

        public AreaReader(IAreasFactory factory)
        {
            this.factory = factory;
        }

        public IEnumerable<IAreaViewModel> Read(XElement areasElement)
        {
            var elements = areasElement.Elements();
            foreach (var areaElement in elements)
            {
                // Create returns a placeholder for an unknown name, so Read never skips a child.
                var area = factory.Create(areaElement.Name.LocalName);
                area.Parse(areaElement);
                yield return area;
            }
        }

        public IEnumerable<IAreaViewModel> TryRead(XElement areasElement)
        {
            var elements = areasElement.Elements();
            foreach (var areaElement in elements)
            {
                // TryCreate returns null for an unregistered name, and that child is dropped.
                var area = factory.TryCreate(areaElement.Name.LocalName);
                if (area == null)
                {
                    continue;
                }
                area.Parse(areaElement);
                yield return area;
            }
        }
    }
}
