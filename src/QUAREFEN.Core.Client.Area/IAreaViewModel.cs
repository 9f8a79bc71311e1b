using System;
using System.Xml.Linq;

namespace QUAREFEN.Core.Client.Area
{
    /// <summary>
    /// An area: a part of a window, read from the settings XML and shown through its view
    /// resources.
    /// </summary>
    public interface IAreaViewModel
    {
        string Title { get; set; }

        string Name { get; }

        void OnHide();

        void OnShow();

        void OnActivate();

        void OnDeactivate();

        void Parse(XElement areaElement);

        /// <summary>
        /// The resource dictionary with the area's view, or null.
        /// </summary>
        Uri GetResources();
    }
}
