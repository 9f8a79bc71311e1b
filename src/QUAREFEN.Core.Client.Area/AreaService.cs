/*
 * Keeps the window's list of shown areas and tracks which one is in front. Areas holds every shown
 * area, and its default collection view tracks the front one. viewStack records activation order
 * with the most recent last, so hiding the front area falls back to the one used before it.
 * mapping ties a Guid key to one shown area for ShowTarget and HideTarget. Changes to Areas go
 * through the dispatcher of the thread that built the service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;
using System.Linq;
using System.Windows.Threading;

namespace QUAREFEN.Core.Client.Area
{
    public class AreaService : IAreaService
    {
        private readonly IAreasFactory areasFactory;
        private readonly ICollectionView view;
        private readonly Dispatcher dispatcher;
        /// <summary>
        /// Activation order, most recent last; each area appears at most once because it is removed
        /// before being re-added.
        /// </summary>
        private readonly List<IAreaViewModel> viewStack;
        /// <summary>
        /// A key maps to one area, but several keys may point at the same area.
        /// </summary>
        private readonly Dictionary<Guid, IAreaViewModel> mapping;
        private IAreaViewModel current;

        public AreaService(IAreasFactory areasFactory)
        {
            this.areasFactory = areasFactory;
            Areas = new System.Collections.ObjectModel.ObservableCollection<IAreaViewModel>();
            view = CollectionViewSource.GetDefaultView(Areas);
            view.CurrentChanged += OnCurrentChanged;
            // The dispatcher of the thread that runs the constructor, which is normally the UI
            // thread owning the collection view.
            dispatcher = Dispatcher.CurrentDispatcher;
            viewStack = new List<IAreaViewModel>();
            mapping = new Dictionary<Guid, IAreaViewModel>();
        }

        /// <summary>
        /// Runs when the view's current item moves: it deactivates the old area, then activates the
        /// new one and moves it to the top of viewStack; a null item only deactivates.
        /// </summary>
        private void OnCurrentChanged(object sender, EventArgs eventArgs)
        {
            var newArea = (IAreaViewModel)view.CurrentItem;
            if (newArea == current)
            {
                return;
            }
            current?.OnDeactivate();
            current = newArea;
            if (newArea == null)
            {
                return;
            }
            viewStack.Remove(current);
            viewStack.Add(current);
            current.OnActivate();
        }

        public void Hide(IAreaViewModel area)
        {
            area.OnHide();
            viewStack.Remove(area);
            // ToList takes a copy first, because removing entries while enumerating the dictionary
            // would throw.
            mapping.Where(x => x.Value == area).ToList().ForEach(x => mapping.Remove(x.Key));
            // Example: with viewStack [A, B, C] and C hidden, the stack becomes [A, B] and B is
            // brought to front; an empty stack gives null, which BringToFront ignores.
            BringToFront(viewStack.LastOrDefault());
            dispatcher.InvokeIfRequired(() => Areas.Remove(area));
        }

        public T ShowInBackground<T>() where T : IAreaViewModel
        {
            var area = areasFactory.Create<T>();
            // The area is added but not brought to front.
            area.OnShow();
            dispatcher.InvokeIfRequired(() => Areas.Add(area));
            return area;
        }

        public void BringToFront(IAreaViewModel area)
        {
            if (area == null)
            {
                return;
            }
            // Moving the view's current item raises CurrentChanged, and OnCurrentChanged then
            // deactivates the previous area and activates this one.
            dispatcher.InvokeIfRequired(() => view.MoveCurrentTo(area));
            viewStack.Remove(area);
            viewStack.Add(area);
        }

        public T Create<T>(params object[] arguments) where T : IAreaViewModel
        {
            return areasFactory.Create<T>(arguments);
        }

        public T Show<T>(params object[] arguments) where T : IAreaViewModel
        {
            var area = areasFactory.Create<T>(arguments);
            // OnShow runs only when the instance is not yet in Areas; an instance already shown is
            // only brought to front.
            if (!Areas.Contains(area))
            {
                area.OnShow();
                dispatcher.InvokeIfRequired(() => Areas.Add(area));
            }
            BringToFront(area);
            return area;
        }

        public T ShowTarget<T>(Guid target, params object[] arguments) where T : IAreaViewModel
        {
            // Example: ShowTarget<A>(g) twice returns the same A the second time; a later
            // ShowTarget<B>(g) hides that A, shows a new B and maps g to it.
            if (mapping.ContainsKey(target))
            {
                var area = mapping[target];
                if (area is T)
                {
                    BringToFront(area);
                    return (T)area;
                }
                HideTarget(target);
            }
            var shownArea = Show<T>(arguments);
            // Add throws on an existing key; the HideTarget above has already removed the old
            // entry for this target.
            mapping.Add(target, shownArea);
            return shownArea;
        }

        public void HideTarget(Guid target)
        {
            // An unknown target is ignored.
            if (mapping.ContainsKey(target))
            {
                Hide(mapping[target]);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<IAreaViewModel> Areas { get; }
    }
}
