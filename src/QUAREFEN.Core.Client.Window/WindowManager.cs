using System;
using System.Collections.Generic;
using System.Linq;

namespace QUAREFEN.Core.Client
{
    /// <summary>
    /// References all instances of the <see cref="AreaWindow"/> class.
    /// </summary>
    public static class WindowManager
    {
        /// <summary>
        /// Every window created here until it closes. It is used to close the rest when a main
        /// window closes.
        /// </summary>
        private static readonly List<AreaWindow> windows = new List<AreaWindow>();

        /// <summary>
        /// Creates a new main instance of the <see cref="!:TWindow"/> class with the 
        /// specified <paramref name="viewModel"/>.
        /// </summary>
        /// <typeparam name="TWindow">The type of the window.</typeparam>
        /// <typeparam name="TViewModel">The type of the view model.</typeparam>
        /// <param name="window">A instance of the <see cref="AreaWindow"/> class.</param>
        /// <param name="viewModel">A instance of the <see cref="AreaWindowViewModel"/> class.</param>
        public static IWithDependencyInjectionSyntax CreateMain<TWindow, TViewModel>(TWindow window = null,
            TViewModel viewModel = null)
            where TWindow : AreaWindow where TViewModel : AreaWindowViewModel
        {
            // Main windows pass true as isMainWindow to a created view model.
            window = InitWindow(window, viewModel, true);

            return new WithDependencyInjectionSyntax(CreateContext.Create(window, window.ViewModel));
        }

        /// <summary>
        /// Creates a new singleton instance of the <see cref="!:TWindow"/> class with the 
        /// specified <paramref name="viewModel"/>.
        /// </summary>
        /// <typeparam name="TWindow">The type of the window.</typeparam>
        /// <typeparam name="TViewModel">The type of the view model.</typeparam>
        /// <param name="window">A instance of the <see cref="AreaWindow"/> class.</param>
        /// <param name="viewModel">A instance of the <see cref="AreaWindowViewModel"/> class.</param>
        public static IWithDependencyInjectionSyntax CreateSingleton<TWindow, TViewModel>(TWindow window = null,
            TViewModel viewModel = null)
            where TWindow : AreaWindow where TViewModel : AreaWindowViewModel
        {
            // Singleton windows are main windows as well; CreateSingletonInstance also looks for
            // another running instance.
            window = InitWindow(window, viewModel, true);

            return new WithDependencyInjectionSyntax(CreateContext
                .CreateSingletonInstance(window, window.ViewModel));
        }

        /// <summary>
        /// Creates a new instance of the <see cref="!:TWindow"/> class with the 
        /// specified <paramref name="viewModel"/>.
        /// </summary>
        /// <typeparam name="TWindow">The type of the window.</typeparam>
        /// <typeparam name="TViewModel">The type of the view model.</typeparam>
        /// <param name="window">A instance of the <see cref="AreaWindow"/> class.</param>
        /// <param name="viewModel">A instance of the <see cref="AreaWindowViewModel"/> class.</param>
        public static IWithDependencyInjectionSyntax Create<TWindow, TViewModel>(TWindow window = null,
            TViewModel viewModel = null)
            where TWindow : AreaWindow where TViewModel : AreaWindowViewModel
        {
            // Ordinary windows get isMainWindow false, so closing them leaves the other windows
            // open.
            window = InitWindow(window, viewModel);

            return new WithDependencyInjectionSyntax(CreateContext.Create(window, window.ViewModel));
        }

        /// <summary>
        /// Creates a new instance of the <see cref="!:TWindow"/> class with the 
        /// specified <paramref name="viewModel"/>.
        /// </summary>
        /// <typeparam name="TWindow">The type of the window.</typeparam>
        /// <param name="window">A instance of the <see cref="AreaWindow"/> class.</param>
        /// <param name="viewModel">A instance of the <see cref="AreaWindowViewModel"/> class.</param>
        public static IWithDependencyInjectionSyntax Create<TWindow>(TWindow window = null,
            AreaWindowViewModel viewModel = null)
            where TWindow : AreaWindow
        {
            // Uses the base AreaWindowViewModel when no view model type is given.
            return Create<TWindow, AreaWindowViewModel>(window, viewModel);
        }

        /// <summary>
        /// Creates a new singleton instance of the <see cref="!:TWindow"/> class with the 
        /// specified <paramref name="viewModel"/>.
        /// </summary>
        /// <typeparam name="TWindow">The type of the window.</typeparam>
        /// <param name="window">A instance of the <see cref="AreaWindow"/> class.</param>
        /// <param name="viewModel">A instance of the <see cref="AreaWindowViewModel"/> class.</param>
        public static IWithDependencyInjectionSyntax CreateSingleton<TWindow>(TWindow window = null,
            AreaWindowViewModel viewModel = null)
            where TWindow : AreaWindow
        {
            return CreateSingleton<TWindow, AreaWindowViewModel>(window, viewModel);
        }

        /// <summary>
        /// Creates a new main instance of the <see cref="!:TWindow"/> class with the 
        /// specified <paramref name="viewModel"/>.
        /// </summary>
        /// <typeparam name="TWindow">The type of the window.</typeparam>
        /// <param name="window">A instance of the <see cref="AreaWindow"/> class.</param>
        /// <param name="viewModel">A instance of the <see cref="AreaWindowViewModel"/> class.</param>
        public static IWithDependencyInjectionSyntax CreateMain<TWindow>(TWindow window = null,
            AreaWindowViewModel viewModel = null)
            where TWindow : AreaWindow
        {
            return CreateMain<TWindow, AreaWindowViewModel>(window, viewModel);
        }

        private static TWindow InitWindow<TWindow, TViewModel>(TWindow window = null,
            TViewModel viewModel = null, bool isMainWindow = false)
            where TWindow : AreaWindow where TViewModel : AreaWindowViewModel
        {
            // A passed view model keeps its own main-window setting; isMainWindow only reaches a
            // created one. TViewModel then needs a public constructor taking one bool, else
            // Activator throws MissingMethodException.
            viewModel = viewModel ?? (TViewModel)Activator.CreateInstance(typeof(TViewModel), isMainWindow);
            // Likewise a created TWindow needs a public constructor that takes the view model.
            window = window ?? (TWindow)Activator.CreateInstance(typeof(TWindow), viewModel);

            // Hooked before registering, so every registered window is removed again when it
            // closes.
            window.Closed += OnWindowClosed;

            windows.Add(window);

            return window;
        }

        private static void OnWindowClosed(object sender, EventArgs eventArgs)
        {
            var window = (AreaWindow)sender;

            window.Closed -= OnWindowClosed;

            windows.Remove(window);

            if(window.ViewModel.IsMainWindow)
            {
                // ToList copies the list because each Close raises Closed, which removes that
                // window from the list while the loop runs. The closing main window was removed
                // above and is not closed again.
                windows.ToList().ForEach(x => x.Close());
            }
        }
    }
}
