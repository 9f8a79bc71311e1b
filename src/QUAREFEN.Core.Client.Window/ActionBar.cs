using System.Windows.Controls;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// Displays start actions within a <see cref="Control"/>.
    /// </summary>
    public class ActionBar : ItemsControl
    {
    }
}
