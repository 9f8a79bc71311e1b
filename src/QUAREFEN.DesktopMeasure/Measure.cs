/*
 * Declares an empty WPF control type with only a default constructor.
 */
using System.Windows.Controls;

namespace QUAREFEN.DesktopMeasure
{

    /// <summary>
    /// Measure
    /// </summary>
    public class Measure : Control
    {
        public Measure()
        {
        }
    }
}
