using System;
using System.Threading.Tasks;
using System.Windows;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// Shows unhandled exceptions to the user instead of ending the application.
    /// </summary>
    public static class ExceptionHandler
    {
        private static bool isCatching;

        /// <summary>
        /// Installs the handlers once, however many windows ask for them. Exceptions on the UI
        /// thread and of unobserved tasks are shown and handled; an exception on another thread
        /// is shown before the runtime ends the application.
        /// </summary>
        public static void CatchExceptions()
        {
            if (isCatching)
            {
                return;
            }

            isCatching = true;

            Application.Current.DispatcherUnhandledException += (sender, args) =>
            {
                Show(args.Exception);
                args.Handled = true;
            };
            TaskScheduler.UnobservedTaskException += (sender, args) =>
            {
                args.SetObserved();
                GlobalDispatcher.InvokeIfRequired(() => Show(args.Exception.GetBaseException()));
            };
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            {
                GlobalDispatcher.InvokeIfRequired(() => Show(args.ExceptionObject as Exception));
            };
        }

        private static void Show(Exception exception)
        {
            MessageBox.Show(exception?.ToString(), exception?.GetType().Name, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
