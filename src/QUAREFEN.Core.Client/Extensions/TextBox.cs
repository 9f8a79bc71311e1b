/*
 * Attached AutoScroll property that keeps a WPF TextBox scrolled to its end. Setting it to true
 * hooks Loaded and Unloaded on the text box. Each Loaded attaches a TextChanged handler that calls
 * ScrollToEnd, and each Unloaded removes it again.
 */
using System.Windows;
using System.Windows.Controls;

namespace QUAREFEN.Core.Client.Extensions
{
    public class TextBox
    {
        /// <summary>
        /// Registered with this class as owner type; it defaults to false.
        /// </summary>
        public static readonly DependencyProperty AutoScrollProperty = DependencyProperty.RegisterAttached("AutoScroll", typeof(bool), typeof(TextBox), new PropertyMetadata(false, OnPropertyChanged));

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
            // Setting false removes no handlers, and setting true again adds a second
            // Loaded/Unloaded pair, so TextChanged would then be attached twice per load.
            if (!((bool)args.NewValue))
            {
                return;
            }

            if (!(sender is System.Windows.Controls.TextBox textBox))
            {
                return;
            }

            // If the property is set after the text box has already loaded, no TextChanged handler
            // exists until the next Loaded.
            textBox.Loaded += OnTextBoxLoaded;
            textBox.Unloaded += OnTextBoxUnloaded;
        }

        /// <summary>
        /// TextChanged is attached on every Loaded and removed on every Unloaded, so auto-scroll
        /// goes on when the text box is loaded again, for example on a tab switch.
        /// </summary>
        private static void OnTextBoxLoaded(object sender, RoutedEventArgs args)
        {
            var textBox = (System.Windows.Controls.TextBox)sender;

            textBox.TextChanged += OnTextBoxTextChanged;
        }

        private static void OnTextBoxUnloaded(object sender, RoutedEventArgs args)
        {
            var textBox = (System.Windows.Controls.TextBox)sender;

            // Removing the handler on unload balances the += in OnTextBoxLoaded, so repeated load
            // cycles attach it only once per handler pair.
            textBox.TextChanged -= OnTextBoxTextChanged;
        }

        private static void OnTextBoxTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs args)
        {
            ((System.Windows.Controls.TextBox)sender).ScrollToEnd();
        }
    }
}
