using System;
using QUAREFEN.Core.Client.Area;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// The view model of an <see cref="AreaWindow"/>: its title, its root area and the hooks the
    /// window sets for resources and fullscreen.
    /// </summary>
    public class AreaWindowViewModel : ViewModel, IWindow
    {
        private string title;

        private IAreaViewModel area;

        public AreaWindowViewModel(bool isMainWindow)
        {
            IsMainWindow = isMainWindow;
            MessageSystem = new MessageSystem();
        }

        /// <summary>
        /// Closing a main window closes every other window of the <see cref="WindowManager"/>.
        /// </summary>
        public bool IsMainWindow { get; }

        public string Title
        {
            get => title;
            set
            {
                if(title == value)
                {
                    return;
                }

                title = value;

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The root area; nothing else shows it, so it gets OnShow on Loaded and OnHide on Closed.
        /// </summary>
        public IAreaViewModel Area
        {
            get => area;
            set
            {
                if(area == value)
                {
                    return;
                }

                area = value;

                RaisePropertyChanged();
            }
        }

        public IMessageSystem MessageSystem { get; }

        /// <summary>
        /// Set by the window; merges a resource dictionary into the window's resources.
        /// </summary>
        public Action<Uri> AddResourceAction { get; set; }

        public event EventHandler<bool> FullscreenChanged;

        public event EventHandler Loaded;

        public event EventHandler Closed;

        public void AddResource(Uri resource)
        {
            AddResourceAction(resource);
        }

        public void ToFullscreen()
        {
            FullscreenChanged?.Invoke(this, true);
        }

        public void OnLoaded()
        {
            Loaded?.Invoke(this, EventArgs.Empty);

            Area?.OnShow();
        }

        public void OnClosed()
        {
            Closed?.Invoke(this, EventArgs.Empty);

            Area?.OnHide();
        }
    }
}
