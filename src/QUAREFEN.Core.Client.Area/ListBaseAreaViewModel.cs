/*
 * Serves as the base for areas that hold child areas read from XML. Parse reads an optional Max
 * limit and then adds each child to Areas. Every collection change trims the oldest child past the
 * limit and keeps Current pointing at a child in the list. Current follows the current item of the
 * collection's default view, and every change goes through the virtual OnCurrentChanged so
 * subclasses can react. Lifecycle hooks are forwarded to the children, and Find searches the tree
 * of children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Threading;
using System.Xml.Linq;
using QUAREFEN.Core.DataAccess;

namespace QUAREFEN.Core.Client.Area
{
    public abstract class ListBaseAreaViewModel : AreaViewModel
    {
        private readonly IAreaReader areaReader;
        private IAreaViewModel _NOTUSE_Current = null;

        protected ListBaseAreaViewModel(IAreaReader areaReader)
        {
            this.areaReader = areaReader;
            Areas = new ObservableCollection<IAreaViewModel>();
            Areas.CollectionChanged += OnCollectionChanged;
            var view = Areas.DefaultView();
            view.CurrentChanged += OnCurrentChanged;
        }

        private void OnCurrentChanged(object sender, EventArgs eventArgs)
        {
            var view = (ICollectionView)sender;
            Current = (IAreaViewModel) view.CurrentItem;
        }

        /// <summary>
        /// Zero, the default, means no limit.
        /// </summary>
        public int Max { get; private set; }

        public ObservableCollection<IAreaViewModel> Areas { get; }

        /// <summary>
        /// Setting Current does not move the view's current item; the link runs only from the view
        /// to this property.
        /// </summary>
        public IAreaViewModel Current
        {
            get { return _NOTUSE_Current; }
            set
            {
                OnCurrentChanged(_NOTUSE_Current, value);
            }
        }

        public override void Parse(XElement areaElement)
        {
            base.Parse(areaElement);
            Max = areaElement.TryGetIntAttribute("Max", 0);
            // Max is set before the children are added, so the limit already applies while
            // parsing: with Max 2 and three children, adding the third schedules removal of the
            // first. Unknown element names become placeholder areas.
            areaReader.Read(areaElement).ForEach(Areas.Add);
        }

        protected virtual void OnCurrentChanged(IAreaViewModel oldValue, IAreaViewModel newValue)
        {
            if (oldValue == newValue)
            {
                return;
            }
            _NOTUSE_Current = newValue;
            RaisePropertyChanged("Current");
        }

        protected virtual void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Past the limit the oldest child is dropped and hidden; only one is dropped per
            // change. The collection cannot change while it raises a change that its default view
            // also listens to, so the drop runs once the change has been raised.
            if (Max > 0 && Areas.Count > Max)
            {
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                {
                    var removedArea = Areas.First();
                    Areas.Remove(removedArea);
                    removedArea.OnHide();
                }));
            }
            // The first child added to an empty list becomes Current.
            if (Areas.Count > 0 && Current == null)
            {
                Current = Areas.First();
            }
            // Removing the current child moves Current to the first remaining child, or to null
            // when none is left.
            if (args.OldItems != null && args.OldItems.Contains(Current))
            {
                Current = Areas.FirstOrDefault();
            }
        }

        public override void OnShow()
        {
            Areas.ForEach(x => x.OnShow());
        }

        public override void OnActivate()
        {
            // All children are activated together here; a subclass that shows one child at a time
            // overrides this.
            Areas.ForEach(x => x.OnActivate());
        }

        public override void OnDeactivate()
        {
            Areas.ForEach(x => x.OnDeactivate());
        }

        public override void OnHide()
        {
            Areas.ForEach(x => x.OnHide());
       }

        /// <summary>
        /// Depth first: each child is yielded if it is a T, followed by the matches inside it if it
        /// is a list area; this area itself is not checked. Runs lazily on enumeration.
        /// </summary>
        protected IEnumerable<T> Find<T>() where T : IAreaViewModel
        {
            foreach (var area in Areas)
            {
                if (area is T)
                {
                    yield return (T)area;
                }
                var childAreaList = area.CastSafeTo<ListBaseAreaViewModel>();
                var foundChildAreas = childAreaList?.Find<T>();
                if (foundChildAreas == null)
                {
                    continue;
                }
                foreach (var foundChildArea in foundChildAreas)
                {
                    yield return foundChildArea;
                }
            }
        }

        /// <summary>
        /// Checks this area's Name, then the direct children, then the subtrees of list children in
        /// order, and returns the first match or null; comparison is ordinal and case-sensitive.
        /// </summary>
        protected IAreaViewModel Find(string name)
        {
            if (string.Equals(Name, name))
            {
                return this;
            }
            var foundArea = Areas.FirstOrDefault(x => name.Equals(x.Name));
            if (foundArea != null)
            {
                return foundArea;
            }
            return
                Areas.OfType<ListBaseAreaViewModel>()
                    .Select(
                        listArea => listArea?.Find(name))
                    .FirstOrDefault(
                        childArea => childArea != null);
        }
    }
}
