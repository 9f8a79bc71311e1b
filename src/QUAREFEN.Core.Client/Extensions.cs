using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace QUAREFEN.Core.Client
{
    public static class DispatcherExtension
    {
        /// <summary>
        /// Runs the action at once on the dispatcher's thread, else invokes it there and waits.
        /// </summary>
        public static void InvokeIfRequired(this Dispatcher dispatcher, Action action)
        {
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }
    }

    public static class PropertyChangedEventArgsExtension
    {
        /// <summary>
        /// True when the change is about the named property.
        /// </summary>
        public static bool Is(this PropertyChangedEventArgs args, string propertyName)
        {
            return args.PropertyName == propertyName;
        }
    }
}
