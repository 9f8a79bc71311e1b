/*
 * Dependency injection step of the window builder: fills the CreateContext's resolver with the
 * window's view model, its message system and the client services, loads modules and areas, and
 * then either reads the first area from settings or lets the caller set one. Later steps, such as
 * CreateOrShowSyntax reading the title, resolve their services from the resolver set here. Modules
 * are initialized only once the view model raises Loaded, not during this call.
 */
using System;
using System.Linq;
using QUAREFEN.Core.Client.Area;
using QUAREFEN.Core.Dependency;
using QUAREFEN.Core.Module;

namespace QUAREFEN.Core.Client
{
    public class WithDependencyInjectionSyntax : IWithDependencyInjectionSyntax, IExistingAreaSyntax
    {
        private readonly CreateContext createContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="WithDependencyInjectionSyntax"/> class.
        /// </summary>
        /// <param name="createContext">The create context.</param>
        public WithDependencyInjectionSyntax(CreateContext createContext)
        {
            this.createContext = createContext;
        }

        /// <inheritdoc />
        public IFullScreenSyntax WithDependencyInjection(IDependencyResolver dependencyResolver = null)
        {
            // A null argument gets a new DependencyResolver; IAreaReader is bound with To rather
            // than ToSingleton, unlike the other services.
            createContext.DependencyResolver = dependencyResolver ?? new DependencyResolver();
            createContext.DependencyResolver.Bind<IWindow>().To(createContext.ViewModel);
            createContext.DependencyResolver.Bind<IMessageSystem>().To(createContext.ViewModel.MessageSystem);
            createContext.DependencyResolver.Bind<IModuleFinder>().ToSingleton<ModuleFinder>();
            createContext.DependencyResolver.Bind<ISystemService>().ToSingleton<SystemService>();
            createContext.DependencyResolver.Bind<IAreaService>().ToSingleton<AreaService>();
            createContext.DependencyResolver.Bind<IAreasFactory>().ToSingleton<AreasFactory>();
            createContext.DependencyResolver.Bind<IAreaReader>().To<AreaReader>();
            createContext.DependencyResolver.Bind<ISettingsService>().ToSingleton<SettingsService>();

            // Modules and area types are loaded both from assemblies and through LoadFrom with the
            // application base directory.
            var finder = createContext.DependencyResolver.Get<IModuleFinder>();
            finder.LoadFromAssemblies();
            finder.LoadFrom(AppDomain.CurrentDomain.BaseDirectory);

            var areasFactory = createContext.DependencyResolver.Get<IAreasFactory>();
            areasFactory.LoadFromAssemblies();
            areasFactory.LoadFrom(AppDomain.CurrentDomain.BaseDirectory);

            ReadArea();
            InitializeModules();

            return new FullScreenSyntax(createContext);
        }

        /// <inheritdoc />
        public IExistingAreaSyntax WithExistingDependencyInjection(IDependencyResolver dependencyResolver)
        {
            // Wraps the given resolver in a new DependencyResolver and binds only the
            // window-specific and area services; areas load from assemblies only, not from the
            // base directory.
            createContext.DependencyResolver = new DependencyResolver(dependencyResolver);
            createContext.DependencyResolver.Bind<IWindow>().To(createContext.ViewModel);
            createContext.DependencyResolver.Bind<IMessageSystem>().To(createContext.ViewModel.MessageSystem);
            createContext.DependencyResolver.Bind<ISystemService>().ToSingleton<SystemService>();
            createContext.DependencyResolver.Bind<IAreaService>().ToSingleton<AreaService>();
            createContext.DependencyResolver.Bind<IAreasFactory>().ToSingleton<AreasFactory>();

            createContext.DependencyResolver.Get<IAreasFactory>().LoadFromAssemblies();

            // For a main window, ReadArea and InitializeModules resolve ISettingsService,
            // IAreaReader and IModuleFinder, none of which this method binds.
            if(createContext.ViewModel.IsMainWindow)
            {
                ReadArea();
                InitializeModules();
            }

            return this;
        }

        /// <inheritdoc />
        public IFullScreenSyntax WithArea<T>() where T : IAreaViewModel
        {
            var areasFactory = createContext.DependencyResolver.Get<IAreasFactory>();

            // Replaces any area that ReadArea set earlier.
            createContext.ViewModel.Area = areasFactory.Create<T>();

            return new FullScreenSyntax(createContext);
        }

        /// <inheritdoc />
        public IFullScreenSyntax WithArea(IAreaViewModel area)
        {
            createContext.ViewModel.Area = area;

            return new FullScreenSyntax(createContext);
        }

        private void InitializeModules()
        {
            var moduleFinder = createContext.DependencyResolver.Get<IModuleFinder>();

            // Deferred to Loaded, so modules initialize after the window loads, and again on every
            // later Loaded event.
            createContext.ViewModel.Loaded += (sender, args) =>
            {
                moduleFinder.Modules.ForEach(x => x.Initialize());
            };
        }

        private void ReadArea()
        {
            var settingsService = createContext.DependencyResolver.Get<ISettingsService>();
            var areaReader = createContext.DependencyResolver.Get<IAreaReader>();

            var element = settingsService.GetSection("Areas");

            // Uses only the first area read from the "Areas" section; First throws
            // InvalidOperationException when the reader returns none.
            createContext.ViewModel.Area = areaReader.Read(element).First();
        }
    }
}
