/*
 * Provides a shared base for area view models in two forms: a standalone one and one built around
 * a model of type T, both with the same members. Title raises a change notification only when its
 * value differs. Name comes from the element's Name attribute in Parse. The show, hide, activate
 * and deactivate hooks do nothing until a subclass overrides them.
 */
using System;
using System.Xml.Linq;
using QUAREFEN.Core.DataAccess;

namespace QUAREFEN.Core.Client.Area
{
    public abstract class AreaViewModel : ViewModel, IAreaViewModel
    {
        private string _NOTUSE_Title;

        protected AreaViewModel()
        {
        }

        public string Title
        {
            get { return _NOTUSE_Title; }
            set
            {
                // Setting the same value again raises no PropertyChanged.
                if (_NOTUSE_Title == value)
                {
                    return;
                }
                _NOTUSE_Title = value;
                RaisePropertyChanged("Title");
            }
        }

        public string Name { get; private set; }

        public virtual void OnHide()
        {
        }

        public virtual void OnShow()
        {
        }

        public virtual void OnActivate()
        {
        }

        public virtual void OnDeactivate()
        {
        }

        /// <summary>
        /// Subclasses call this first so that Name is set before they read their own attributes;
        /// null is the fallback.
        /// </summary>
        public virtual void Parse(XElement areaElement)
        {
            Name = areaElement.TryGetStringAttribute("Name", null);
        }

        /// <summary>
        /// Null means the area brings no view resource of its own; AreasFactory passes the result
        /// to the window unchanged.
        /// </summary>
        public virtual Uri GetResources()
        {
            return null;
        }
    }

    /// <summary>
    /// Same contract as the class above, for areas that wrap a model passed to the constructor.
    /// </summary>
    public abstract class AreaViewModel<T> : ViewModel<T>, IAreaViewModel
    {
        private string _NOTUSE_Title = default(string);

        protected AreaViewModel(T model) : base(model)
        {
        }

        public string Title
        {
            get { return _NOTUSE_Title; }
            set
            {
                if (_NOTUSE_Title == value)
                {
                    return;
                }
                _NOTUSE_Title = value;
                RaisePropertyChanged("Title");
            }
        }

        public string Name { get; private set; }

        public virtual void OnHide()
        {
        }

        public virtual void OnShow()
        {
        }

        public virtual void OnActivate()
        {
        }

        public virtual void OnDeactivate()
        {
        }

        public virtual void Parse(XElement areaElement)
        {
            Name = areaElement.TryGetStringAttribute("Name", null);
        }

        public virtual Uri GetResources()
        {
            return null;
        } 
    }
}
