using QUAREFEN.Core.Dependency;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// Holds information that is necessary to create a new instance of <see cref="AreaWindow" />
    /// and enables IoC (inversion of control).
    /// </summary>
    public class CreateContext
    {
        /// <summary>
        /// Gets the main window.
        /// </summary>
        public AreaWindow Window { get; }

        /// <summary>
        /// Gets the ViewModel.
        /// </summary>
        public AreaWindowViewModel ViewModel { get; }

        /// <summary>
        /// Gets or sets a value indicating whether to shutdown the application.
        /// </summary>        
        public bool Shutdown { get; set; }

        /// <summary>
        /// Gets or sets a instance of the <see cref="IDependencyResolver"/> class.
        /// </summary>
        public IDependencyResolver DependencyResolver { get; set; }

        /// <summary>
        /// Private so contexts come only from Create or CreateSingletonInstance. The view model
        /// also becomes the window's DataContext here.
        /// </summary>
        private CreateContext(AreaWindow window, AreaWindowViewModel viewModel)
        {
            this.Window = window;
            this.ViewModel = viewModel;

            Window.DataContext = ViewModel;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="CreateContext"/> class.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <param name="viewModel">The view model.</param>
        public static CreateContext Create(AreaWindow window, AreaWindowViewModel viewModel)
        {
            return new CreateContext(window, viewModel);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="CreateContext"/> and shutdowns the application if a instance
        /// is running.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <param name="viewModel">The view model.</param>
        public static CreateContext CreateSingletonInstance(AreaWindow window, AreaWindowViewModel viewModel)
        {
            var context = Create(window, viewModel);
            // Takes the result of BringOtherProcessInFront. When true, GetInstance in
            // CreateOrShowSyntax shuts the application down and returns null.
            context.Shutdown = SingleInstanceHelper.BringOtherProcessInFront();

            return context;
        }
    }
}
