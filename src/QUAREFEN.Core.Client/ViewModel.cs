using System;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// Base for view models; change notification comes from <see cref="NotificationObject"/>.
    /// </summary>
    public abstract class ViewModel : NotificationObject
    {
    }

    /// <summary>
    /// Base for view models that wrap a model passed to the constructor.
    /// </summary>
    public abstract class ViewModel<T> : ViewModel
    {
        protected ViewModel(T model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            Model = model;
        }

        protected T Model { get; }

        /// <summary>
        /// Returns the wrapped model.
        /// </summary>
        public T ToModel()
        {
            return Model;
        }
    }
}
