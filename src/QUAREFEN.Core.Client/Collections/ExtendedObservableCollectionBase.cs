/*
 * ObservableCollection base that sends every item change and notification through
 * GlobalDispatcher, keeps a default ICollectionView with a bindable Current item, and forwards
 * PropertyChanged from items as ItemPropertyChanged. The InsertItem, RemoveItem, SetItem, MoveItem
 * and ClearItems overrides first update the item subscriptions. They then run the base change on
 * the dispatcher and afterwards raise CollectionChangedExtended on the calling thread, carrying
 * the affected items. NotifyExtendedObservableCollectionChangedEventArgs holds these added,
 * removed and moved lists. Instances must be constructed on the UI thread.
 */
using QUAREFEN.Core.Client.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Data;

namespace QUAREFEN.Core.Client.Collections
{
    /// <summary>
    /// Replaced fills both AddedItems and RemovedItems, and each of the other factories fills one
    /// list.
    /// </summary>
    public class NotifyExtendedObservableCollectionChangedEventArgs<T> : EventArgs
    {
        public IReadOnlyList<T> AddedItems { get; }

        public IReadOnlyList<T> RemovedItems { get; }

        public IReadOnlyList<T> MovedItems { get; }

        private NotifyExtendedObservableCollectionChangedEventArgs(IEnumerable<T> added = null, IEnumerable<T> removed = null, IEnumerable<T> moved = null)
        {
            AddedItems = added.ToReadOnlyList();
            RemovedItems = removed.ToReadOnlyList();
            MovedItems = moved.ToReadOnlyList();
        }

        public static NotifyExtendedObservableCollectionChangedEventArgs<T> Added(IEnumerable<T> items)
        {
            return new NotifyExtendedObservableCollectionChangedEventArgs<T>(added: items);
        }

        public static NotifyExtendedObservableCollectionChangedEventArgs<T> Removed(IEnumerable<T> items)
        {
            return new NotifyExtendedObservableCollectionChangedEventArgs<T>(removed: items);
        }

        public static NotifyExtendedObservableCollectionChangedEventArgs<T> Replaced(IEnumerable<T> removed, IEnumerable<T> added)
        {
            // The constructor takes (added, removed) positionally while this method takes
            // (removed, added), so swapping these arguments would report the changes the wrong way
            // round.
            return new NotifyExtendedObservableCollectionChangedEventArgs<T>(added, removed);
        }

        public static NotifyExtendedObservableCollectionChangedEventArgs<T> Resetted(IEnumerable<T> items)
        {
            // A reset is reported as the removal of the items passed in; ClearItems passes a
            // snapshot taken before clearing.
            return new NotifyExtendedObservableCollectionChangedEventArgs<T>(removed: items);
        }

        public static NotifyExtendedObservableCollectionChangedEventArgs<T> Moved(IEnumerable<T> items)
        {
            return new NotifyExtendedObservableCollectionChangedEventArgs<T>(moved: items);
        }

        /// <summary>
        /// Maps a standard change notification onto the extended args. Move reports OldItems, and
        /// Reset ignores args and reports list as it is at the time of the call.
        /// </summary>
        public static NotifyExtendedObservableCollectionChangedEventArgs<T> Create(ExtendedObservableCollectionBase<T> list, NotifyCollectionChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    return Added(args.NewItems.OfType<T>());
                case NotifyCollectionChangedAction.Remove:
                    return Removed(args.OldItems.OfType<T>());
                case NotifyCollectionChangedAction.Replace:
                    return Replaced(args.OldItems.OfType<T>(), args.NewItems.OfType<T>());
                case NotifyCollectionChangedAction.Move:
                    return Moved(args.OldItems.OfType<T>());
                case NotifyCollectionChangedAction.Reset:
                    return Resetted(list);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    public abstract class ExtendedObservableCollectionBase<T> : ObservableCollection<T>
    {
        public ICollectionView DefaultView { get; private set; }

        /// <summary>
        /// Reads and moves the default view's current item; the setter calls MoveCurrentTo only
        /// when the value differs, and the CurrentChanged hook in Initialize raises PropertyChanged
        /// for Current.
        /// </summary>
        public T Current
        {
            get
            {
                return (T)DefaultView.CurrentItem;
            }

            set
            {
                if (!Equals(Current, value))
                {
                    DefaultView.MoveCurrentTo(value);
                }
            }
        }

        /// <summary>
        /// Raised with the changed item as sender, for every item that implements
        /// INotifyPropertyChanged and is held by the collection.
        /// </summary>
        public event PropertyChangedEventHandler ItemPropertyChanged;

        public event EventHandler<NotifyExtendedObservableCollectionChangedEventArgs<T>> CollectionChangedExtended;

        protected ExtendedObservableCollectionBase() : base()
        {
            Initialize();
        }

        protected ExtendedObservableCollectionBase(IEnumerable<T> collection) : base(collection)
        {
            Initialize();
        }

        protected ExtendedObservableCollectionBase(List<T> list) : base(list)
        {
            Initialize();
        }

        /// <summary>
        /// Throws unless GlobalDispatcher reports the UI thread. This is why
        /// ExtendedObservableCollection creates instances through InvokeIfRequired.
        /// </summary>
        private void Initialize()
        {
            if (GlobalDispatcher.InvokeRequired)
            {
                throw new InvalidOperationException("Constructor have to executed in ui thread");
            }
            DefaultView = CollectionViewSource.GetDefaultView(this);
            DefaultView.CurrentChanged += (sender, args) =>
            {
                RaisePropertyChanged(() => Current);
            };
        }

        /// <summary>
        /// Adds items one at a time through InsertItem, so each item raises its own
        /// CollectionChanged and CollectionChangedExtended. A null sequence makes the foreach throw
        /// NullReferenceException.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        /// <summary>
        /// A null sequence is ignored. Items that are not in the collection are skipped by Remove,
        /// and each removal raises its own events.
        /// </summary>
        public void RemoveRange(IEnumerable<T> items)
        {
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                Remove(item);
            }
        }

        /// <summary>
        /// The expression must be an instance property access (see ExtractPropertyName), for
        /// example () =&gt; Current yields "Current".
        /// </summary>
        protected virtual void RaisePropertyChanged<TProp>(Expression<Func<TProp>> propertyExpression)
        {
            var e = new PropertyChangedEventArgs(propertyExpression.ExtractPropertyName());
            OnPropertyChanged(e);
        }

        protected override void ClearItems()
        {
            // The snapshot is taken before clearing so the Reset event can still report the items
            // that were removed.
            var list = this.ToList();
            for (var i = 0; i < Count; i++)
            {
                Unsubscribe(i);
            }

            GlobalDispatcher.InvokeIfRequired(() => base.ClearItems());
            CollectionChangedExtended?.Invoke(this, NotifyExtendedObservableCollectionChangedEventArgs<T>.Resetted(list));
        }

        /// <summary>
        /// Subscribing before the base insert means change notifications from the item are already
        /// forwarded when CollectionChanged fires.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            Subscribe(item);
            GlobalDispatcher.InvokeIfRequired(() => base.InsertItem(index, item));

            CollectionChangedExtended?.Invoke(this, NotifyExtendedObservableCollectionChangedEventArgs<T>.Added(item.Yield()));
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            GlobalDispatcher.InvokeIfRequired(() => base.MoveItem(oldIndex, newIndex));

            // After the move the item sits at newIndex, so this[newIndex] is the moved item; for
            // example, after moving index 0 to 2, this[2] is the former first item.
            CollectionChangedExtended?.Invoke(this, NotifyExtendedObservableCollectionChangedEventArgs<T>.Moved(this[newIndex].Yield()));
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            // Marshals CollectionChanged to the UI thread so bound WPF views receive it there.
            GlobalDispatcher.InvokeIfRequired(() => base.OnCollectionChanged(args));
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            GlobalDispatcher.InvokeIfRequired(() => base.OnPropertyChanged(e));
        }

        protected override void RemoveItem(int index)
        {
            // The item is read and unsubscribed before the removal, because afterwards index
            // points to another item or is out of range.
            var toRemove = this[index];
            Unsubscribe(index);

            GlobalDispatcher.InvokeIfRequired(() => base.RemoveItem(index));
            CollectionChangedExtended?.Invoke(this, NotifyExtendedObservableCollectionChangedEventArgs<T>.Removed(toRemove.Yield()));
        }

        protected override void SetItem(int index, T item)
        {
            var toRemove = this[index];
            // Unsubscribe works by index, so it has to run before base.SetItem replaces the slot;
            // otherwise it would detach the handler from the new item.
            Unsubscribe(index);
            Subscribe(item);
            GlobalDispatcher.InvokeIfRequired(() => base.SetItem(index, item));

            CollectionChangedExtended?.Invoke(this, NotifyExtendedObservableCollectionChangedEventArgs<T>.Replaced(toRemove.Yield(), item.Yield()));
        }

        /// <summary>
        /// If the same instance is in the collection twice, the handler is attached twice, so its
        /// changes are forwarded twice until each copy is removed.
        /// </summary>
        private void Subscribe(T item)
        {
            if (item is INotifyPropertyChanged notify)
            {
                notify.PropertyChanged += OnItemPropertyChangedPrivate;
            }
        }

        private void Unsubscribe(int index)
        {
            if (this[index] is INotifyPropertyChanged notify)
            {
                notify.PropertyChanged -= OnItemPropertyChangedPrivate;
            }
        }

        private void OnItemPropertyChangedPrivate(object sender, PropertyChangedEventArgs e)
        {
            ItemPropertyChanged?.Invoke(sender, e);
            OnItemPropertyChanged(sender, e);
        }

        /// <summary>
        /// Hook for subclasses, called after ItemPropertyChanged has been raised.
        /// </summary>
        protected virtual void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }
}
