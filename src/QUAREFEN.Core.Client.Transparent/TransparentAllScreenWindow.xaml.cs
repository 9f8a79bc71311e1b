using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// This window is a full transparent window
    /// that is ment to overlap everything.
    /// It covers all screens Top, Left, Right and Bottom positions.
    /// </summary>
    public partial class TransparentAllScreenWindow
    {
        /// <summary>
        /// Create a view that is overlapping the whole screen
        /// </summary>
        /// <param name="viewModel">The view model</param>
        public TransparentAllScreenWindow(AreaWindowViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            Screen[] allScreens = Screen.AllScreens;
            // The window spans the bounding box of all monitors. Coordinates can be negative when
            // a monitor sits left of or above the primary one.
            int valueFromTop = allScreens.Min(x => x.Bounds.Top);
            int valueFromLeft = allScreens.Min(x => x.Bounds.Left);
            int valueToBottom = allScreens.Max(x => x.Bounds.Bottom);
            int valueToRight = allScreens.Max(x => x.Bounds.Right);

            // Screen bounds are in pixels, the window's position and size in device-independent
            // units, so each is divided by the display scale.
            DpiScale dpi = VisualTreeHelper.GetDpi(this);
            Left = valueFromLeft / dpi.DpiScaleX;
            Top = valueFromTop / dpi.DpiScaleY;
            // For example, 1920x1080 screens at 0,0 and -1920,0 at 100 % give Left -1920 and Width
            // 1920 - (-1920) = 3840.
            Height = (valueToBottom - valueFromTop) / dpi.DpiScaleY;
            Width = (valueToRight - valueFromLeft) / dpi.DpiScaleX;
        }
    }
}
