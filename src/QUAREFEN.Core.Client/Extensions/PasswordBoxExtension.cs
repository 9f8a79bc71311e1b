using System.Windows;
using System.Windows.Controls;

namespace QUAREFEN.Core.Client.Extensions
{
    /// <summary>
    /// Extends the <see cref="PasswordBox"/> control with a bindable property.
    /// </summary>
    public static class PasswordBoxExtension
    {
        public static readonly DependencyProperty BoundPassword =
            DependencyProperty.RegisterAttached("BoundPassword", typeof(string), typeof(PasswordBoxExtension),
                new PropertyMetadata(string.Empty, OnBoundPasswordChanged));

        public static readonly DependencyProperty BindPassword =
            DependencyProperty.RegisterAttached("BindPassword", typeof(bool), typeof(PasswordBoxExtension),
                new PropertyMetadata(false, OnBindPasswordChanged));

        /// <summary>
        /// Private flag set only while a PasswordBox change is being pushed into BoundPassword, so
        /// the change callback does not write the same value back into the box.
        /// </summary>
        private static readonly DependencyProperty UpdatingPassword =
            DependencyProperty.RegisterAttached("UpdatingPassword", typeof(bool), typeof(PasswordBoxExtension),
                new PropertyMetadata(false));

        /// <summary>
        /// Copies a BoundPassword change (usually from a view model binding) into the box, but only
        /// when BindPassword is true on that box.
        /// </summary>
        private static void OnBoundPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = d as PasswordBox;

            // only handle this event when the property is attached to a PasswordBox
            // and when the BindPassword attached property has been set to true
            if (box == null || !GetBindPassword(d))
            {
                return;
            }

            // avoid recursive updating by ignoring the box's changed event
            box.PasswordChanged -= HandlePasswordChanged;

            // Assigning Password raises PasswordChanged, so the handler is detached first;
            // otherwise writing the value would immediately push it back into BoundPassword.
            var newPassword = (string)e.NewValue;

            // Skipped when the change came from the box itself; reassigning the same text would
            // reset the caret.
            if (!GetUpdatingPassword(box))
            {
                box.Password = newPassword;
            }

            // update the handler to handle future changes to the password
            box.PasswordChanged += HandlePasswordChanged;
        }

        /// <summary>
        /// Rewires the PasswordChanged handler when BindPassword is toggled and seeds the box with
        /// the current BoundPassword value.
        /// </summary>
        private static void OnBindPasswordChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            // when the BindPassword attached property is set on a PasswordBox,
            // start listening to its PasswordChanged event

            if (!(dp is PasswordBox box))
            {
                return;
            }

            var wasBound = (bool)e.OldValue;
            var needToBind = (bool)e.NewValue;

            // Detach first so that setting Password below does not echo back through the handler,
            // and so that repeated toggles never leave two subscriptions.
            if (wasBound)
            {
                box.PasswordChanged -= HandlePasswordChanged;
            }

            box.Password = GetBoundPassword(dp);

            if (needToBind)
            {
                box.PasswordChanged += HandlePasswordChanged;
            }
        }

        /// <summary>
        /// Runs for every keystroke; the flag brackets the write so OnBoundPasswordChanged knows
        /// the box is already up to date.
        /// </summary>
        private static void HandlePasswordChanged(object sender, RoutedEventArgs e)
        {
            var box = sender as PasswordBox;

            // set a flag to indicate that we're updating the password
            SetUpdatingPassword(box, true);
            // push the new password into the BoundPassword property
            SetBoundPassword(box, box.Password);
            SetUpdatingPassword(box, false);
        }

        public static void SetBindPassword(DependencyObject dp, bool value)
        {
            dp.SetValue(BindPassword, value);
        }

        public static bool GetBindPassword(DependencyObject dp)
        {
            return (bool)dp.GetValue(BindPassword);
        }

        public static string GetBoundPassword(DependencyObject dp)
        {
            return (string)dp.GetValue(BoundPassword);
        }

        public static void SetBoundPassword(DependencyObject dp, string value)
        {
            dp.SetValue(BoundPassword, value);
        }

        private static bool GetUpdatingPassword(DependencyObject dp)
        {
            return (bool)dp.GetValue(UpdatingPassword);
        }

        private static void SetUpdatingPassword(DependencyObject dp, bool value)
        {
            dp.SetValue(UpdatingPassword, value);
        }
    }
}
