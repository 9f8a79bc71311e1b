using System;
using QUAREFEN.Core.Client.Area;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// The window that shows an area, as its areas see it.
    /// </summary>
    public interface IWindow
    {
        string Title { get; set; }

        IAreaViewModel Area { get; }

        event EventHandler Loaded;

        event EventHandler Closed;

        /// <summary>
        /// Merges the resource dictionary into the window's resources; null is ignored.
        /// </summary>
        void AddResource(Uri resource);

        void ToFullscreen();
    }
}
