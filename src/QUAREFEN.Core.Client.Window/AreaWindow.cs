using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// Represents a window with a referenced <see cref="AreaWindowViewModel"/>.
    /// </summary>
    public abstract class AreaWindow : Window
    {
        private IEnumerable<Key> _NOTUSE_ShowFullscreenKeys;

        private IEnumerable<Key> _NOTUSE_HideFullscreenKeys;

        /// <summary>
        /// Gets a value containing the view model of this instance.
        /// </summary>
        public AreaWindowViewModel ViewModel { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance enables fullscreen.
        /// </summary>
        public IEnumerable<Key> ShowFullscreenKeys
        {
            get => _NOTUSE_ShowFullscreenKeys;
            set
            {
                _NOTUSE_ShowFullscreenKeys = value;

                // Key handling is rebuilt on every assignment and is active only when both key
                // sets are non-null.
                InitializeKeys();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance enables fullscreen.
        /// </summary>
        public IEnumerable<Key> HideFullscreenKeys
        {
            get => _NOTUSE_HideFullscreenKeys;
            set
            {
                _NOTUSE_HideFullscreenKeys = value;

                InitializeKeys();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AreaWindow"/> class with the
        /// specified <paramref name="viewModel"/>.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        protected AreaWindow(AreaWindowViewModel viewModel)
        {
            // The view model adds resources and switches fullscreen through these hooks.
            viewModel.AddResourceAction = AddResource;
            viewModel.FullscreenChanged += OnFullscreenChanged;
            this.ViewModel = viewModel;
            DataContext = viewModel;

            Loaded += OnLoaded;
            Closed += OnClosed;
        }

        private void OnFullscreenChanged(object sender, bool fullscreen)
        {
            if(fullscreen)
            {
                this.ToFullScreenWindow();
            }
            else
            {
                this.ToNormalWindow();
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ViewModel.OnLoaded();
        }

        private void OnClosed(object sender, EventArgs e)
        {
            ViewModel.OnClosed();

            // Drops this window's entry from the static fullscreen table so the closed window is
            // not kept referenced.
            this.DisposeFullscreenState();
        }

        private void InitializeKeys()
        {
            // Removing first keeps at most one subscription, however often the keys are set.
            KeyUp -= OnKeyUp;

            if (ShowFullscreenKeys != null && HideFullscreenKeys != null)
            {
                KeyUp += OnKeyUp;
            }
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Read once before both branches, so with the same keys for both sets one key press
            // toggles exactly once.
            bool isFullscreen = this.IsFullscreen();

            if (isFullscreen && HideFullscreenKeys.Contains(e.Key))
            {
                this.ToNormalWindow();
            }
            else if (!isFullscreen && ShowFullscreenKeys.Contains(e.Key))
            {
                this.ToFullScreenWindow();
            }
        }

        /// <summary>
        /// Adds the URI of the resource dictionary for global resources.
        /// </summary>
        /// <param name="resource">URI of the resource dictionary for global resources.</param>
        public void AddResource(Uri resource)
        {
            if(resource == null)
            {
                return;
            }

            // Merged dictionaries belong to the window's thread, so the addition runs on the
            // window's dispatcher.
            Dispatcher.InvokeIfRequired(() => AddResourceDispatched(resource));
        }

        private void AddResourceDispatched(Uri resource)
        {
            // Each URI is added only once. Dictionaries without a Source never match.
            if(Resources.MergedDictionaries.Any(x => resource.Equals(x.Source)))
            {
                return;
            }

            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = resource });
        }
    }
}
