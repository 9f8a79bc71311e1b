/*
 * Attached AutoScroll property for WPF ScrollViewer. Setting it to true hooks Loaded, and on load
 * a LayoutUpdated handler is attached. That handler scrolls to the end whenever the extent height
 * has changed by more than one unit since the last scroll. Setting the property back to false
 * returns early and removes no handlers.
 */
using System.Windows;

namespace QUAREFEN.Core.Client.Extensions
{
    public class ScrollViewer
    {
        /// <summary>
        /// The owner type is WPF's ScrollViewer, not this class.
        /// </summary>
        public static readonly DependencyProperty AutoScrollProperty = DependencyProperty.RegisterAttached("AutoScroll", typeof(bool), typeof(System.Windows.Controls.ScrollViewer), new PropertyMetadata(false, OnPropertyChanged));

        public static void SetAutoScroll(DependencyObject element, bool value)
        {
            element.SetValue(AutoScrollProperty, value);
        }

        public static bool GetAutoScroll(DependencyObject element)
        {
            return (bool)element.GetValue(AutoScrollProperty);
        }

        private static void OnPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (!((bool)args.NewValue))
            {
                return;
            }

            if (!(sender is System.Windows.Controls.ScrollViewer scrollViewer))
            {
                return;
            }

            scrollViewer.Loaded += OnScrollViewerLoaded;
            scrollViewer.Unloaded += OnScrollViewerUnloaded;
        }

        private static void OnScrollViewerLoaded(object sender, RoutedEventArgs args)
        {
            // Captured by the LayoutUpdated lambda, so each load keeps its own last-seen extent
            // height, starting at 0.
            double height = default(double);
            var scrollViewer = (System.Windows.Controls.ScrollViewer)sender;
            // Detaches itself, so one load attaches one LayoutUpdated handler.
            scrollViewer.Loaded -= OnScrollViewerLoaded;

            scrollViewer.LayoutUpdated += (s, e) =>
            {
                // For example, an extent of 0.5 against a stored 0 does nothing, while 300 scrolls
                // and stores 300. Shrinking by more than 1 also scrolls.
                if (System.Math.Abs(scrollViewer.ExtentHeight - height) > 1)
                {
                    scrollViewer.ScrollToEnd();
                    height = scrollViewer.ExtentHeight;
                }
            };
        }

        /// <summary>
        /// Only removes this handler; the LayoutUpdated lambda stays attached.
        /// </summary>
        private static void OnScrollViewerUnloaded(object sender, RoutedEventArgs args)
        {
            ((System.Windows.Controls.ScrollViewer)sender).Unloaded -= OnScrollViewerUnloaded;
        }

        /// <summary>
        /// The cast throws for a sender that is not a ScrollViewer; ?. only covers a null sender.
        /// </summary>
        private static void OnScrollViewerUpdated(object sender, System.EventArgs args)
        {
            ((System.Windows.Controls.ScrollViewer)sender)?.ScrollToEnd();
        }
    }
}
