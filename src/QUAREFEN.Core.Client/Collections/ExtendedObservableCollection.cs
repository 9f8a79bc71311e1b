/*
 * Sealed concrete collection whose instances can only be made through the static Create methods.
 * Each Create method runs a private constructor inside GlobalDispatcher.InvokeIfRequired, because
 * the base constructor throws when it is not on the UI thread. The instance is captured by the
 * lambda and read right after that call, so the delegate must have run by the time
 * InvokeIfRequired returns.
 */
using System.Collections.Generic;

namespace QUAREFEN.Core.Client.Collections
{
    public sealed class ExtendedObservableCollection<T> : ExtendedObservableCollectionBase<T>
    {
        private ExtendedObservableCollection()
        {
        }

        private ExtendedObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        private ExtendedObservableCollection(List<T> list)
            : base(list)
        {
        }

        public static ExtendedObservableCollection<T> Create()
        {
            // Starts as null and is only assigned inside the lambda, so if the delegate has not
            // run yet, null is what gets returned.
            ExtendedObservableCollection<T> collection = null;
            GlobalDispatcher.InvokeIfRequired(() => collection = new ExtendedObservableCollection<T>());
            return collection;
        }

        public static ExtendedObservableCollection<T> Create(IEnumerable<T> sourceCollection)
        {
            ExtendedObservableCollection<T> collection = null;
            GlobalDispatcher.InvokeIfRequired(() => collection = new ExtendedObservableCollection<T>(sourceCollection));
            return collection;
        }

        public static ExtendedObservableCollection<T> Create(List<T> list)
        {
            ExtendedObservableCollection<T> collection = null;
            GlobalDispatcher.InvokeIfRequired(() => collection = new ExtendedObservableCollection<T>(list));
            return collection;
        }
    }
}
