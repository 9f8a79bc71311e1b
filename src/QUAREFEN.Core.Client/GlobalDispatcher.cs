using System;
using System.Windows;
using System.Windows.Threading;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// The dispatcher of the application's UI thread; without an application, the dispatcher of
    /// the calling thread.
    /// </summary>
    public static class GlobalDispatcher
    {
        private static Dispatcher UiDispatcher => Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;

        /// <summary>
        /// True on any thread other than the UI thread.
        /// </summary>
        public static bool InvokeRequired => !UiDispatcher.CheckAccess();

        /// <summary>
        /// Runs the action on the UI thread and waits for it.
        /// </summary>
        public static void InvokeIfRequired(Action action)
        {
            UiDispatcher.InvokeIfRequired(action);
        }
    }
}
