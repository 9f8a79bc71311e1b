using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Data;
using System.Windows.Threading;
using QUAREFEN.Core.Client.Collections;

namespace QUAREFEN.Core.Client
{
    public static class ObservableCollectionExtension
    {
        /// <summary>
        /// Creates a collection that may be changed from any thread; the changes reach the views on
        /// the UI thread.
        /// </summary>
        public static ObservableCollection<T> Create<T>()
        {
            return ExtendedObservableCollection<T>.Create();
        }

        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }

        public static ICollectionView DefaultView<T>(this ObservableCollection<T> collection)
        {
            return CollectionViewSource.GetDefaultView(collection);
        }

        /// <summary>
        /// Adds the source items that the target does not hold yet, then follows the source: the
        /// same items in the same order, and the same current item in both default views.
        /// </summary>
        public static void SyncWith<T>(this ObservableCollection<T> target, ObservableCollection<T> source)
        {
            target.SyncWith(source, (sourceItem, targetItem) => Equals(sourceItem, targetItem), sourceItem => sourceItem);

            var targetView = target.DefaultView();
            var sourceView = source.DefaultView();
            // MoveCurrentTo does nothing for the item that is already current, so the two handlers
            // do not call each other back and forth.
            sourceView.CurrentChanged += (sender, args) => targetView.MoveCurrentTo(sourceView.CurrentItem);
            targetView.CurrentChanged += (sender, args) => sourceView.MoveCurrentTo(targetView.CurrentItem);
        }

        /// <summary>
        /// Fills the target with the converted source items that no target item matches, then
        /// follows every change of the source, on the dispatcher when one is given. Target items
        /// are matched to source items by <paramref name="compare"/>.
        /// </summary>
        public static void SyncWith<TSource, TTarget>(this ObservableCollection<TTarget> target,
            ObservableCollection<TSource> source, Func<TSource, TTarget, bool> compare,
            Func<TSource, TTarget> convert, Dispatcher dispatcher = null)
        {
            Action<Action> run = action =>
            {
                if (dispatcher == null)
                {
                    action();
                }
                else
                {
                    dispatcher.InvokeIfRequired(action);
                }
            };

            run(() => AddMissing(target, source, compare, convert));
            source.CollectionChanged += (sender, args) => run(() => Follow(target, source, compare, convert, args));
        }

        /// <summary>
        /// Refreshes the view (its filter and sorting) on every change of the source.
        /// </summary>
        public static void SyncWith(this ICollectionView view, INotifyCollectionChanged source)
        {
            source.CollectionChanged += (sender, args) => view.Refresh();
        }

        /// <summary>
        /// Sorts the default view by the property that the expression reads, e.g. x => x.Date.
        /// </summary>
        public static void AddSortDescription<T, TKey>(this ObservableCollection<T> collection,
            Expression<Func<T, TKey>> property, ListSortDirection direction)
        {
            var name = ((MemberExpression)property.Body).Member.Name;
            collection.DefaultView().SortDescriptions.Add(new SortDescription(name, direction));
        }

        private static void AddMissing<TSource, TTarget>(ObservableCollection<TTarget> target,
            IEnumerable<TSource> source, Func<TSource, TTarget, bool> compare, Func<TSource, TTarget> convert)
        {
            foreach (var sourceItem in source.ToList())
            {
                if (!target.Any(targetItem => compare(sourceItem, targetItem)))
                {
                    target.Add(convert(sourceItem));
                }
            }
        }

        private static void Follow<TSource, TTarget>(ObservableCollection<TTarget> target,
            ObservableCollection<TSource> source, Func<TSource, TTarget, bool> compare,
            Func<TSource, TTarget> convert, NotifyCollectionChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    Insert(target, args.NewItems, args.NewStartingIndex, convert);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    Remove(target, args.OldItems, compare);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    Remove(target, args.OldItems, compare);
                    Insert(target, args.NewItems, args.NewStartingIndex, convert);
                    break;
                case NotifyCollectionChangedAction.Move:
                    var moved = (TSource)args.OldItems[0];
                    var oldIndex = IndexOf(target, moved, compare);
                    if (oldIndex >= 0)
                    {
                        target.Move(oldIndex, Math.Min(args.NewStartingIndex, target.Count - 1));
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    target.Clear();
                    AddMissing(target, source, compare, convert);
                    break;
            }
        }

        /// <summary>
        /// Inserts at the source index; past the end of the target (or without an index) adds.
        /// </summary>
        private static void Insert<TSource, TTarget>(ObservableCollection<TTarget> target, IList items, int index,
            Func<TSource, TTarget> convert)
        {
            foreach (TSource sourceItem in items)
            {
                var item = convert(sourceItem);
                if (index < 0 || index >= target.Count)
                {
                    target.Add(item);
                }
                else
                {
                    target.Insert(index++, item);
                }
            }
        }

        private static int IndexOf<TSource, TTarget>(IList<TTarget> target, TSource sourceItem,
            Func<TSource, TTarget, bool> compare)
        {
            for (var index = 0; index < target.Count; index++)
            {
                if (compare(sourceItem, target[index]))
                {
                    return index;
                }
            }

            return -1;
        }

        private static void Remove<TSource, TTarget>(ObservableCollection<TTarget> target, IList items,
            Func<TSource, TTarget, bool> compare)
        {
            foreach (TSource sourceItem in items)
            {
                var index = IndexOf(target, sourceItem, compare);
                if (index >= 0)
                {
                    target.RemoveAt(index);
                }
            }
        }
    }
}
