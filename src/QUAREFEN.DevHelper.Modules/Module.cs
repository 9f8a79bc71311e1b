using QUAREFEN.Core;
using QUAREFEN.Core.Client;
using QUAREFEN.Core.Client.Module;
using QUAREFEN.Core.Dependency;
using QUAREFEN.Core.Language;
using QUAREFEN.DevHelper.Modules.Command;
using QUAREFEN.DevHelper.Modules.DataAccess;
using System;

namespace QUAREFEN.DevHelper.Modules
{
    /// <summary>
    /// Die QUAREFEN.DevHelper.Modules-Haupt-Module
    /// 
    /// Diese Module ist für die Initialisierung aller Services verantwortlich.
    /// Ein weiterer Aufgabenbereich liegt in der Einrichtung der Interface-Bindings.
    /// </summary>
    public sealed class Module : ModuleBase
    {
        /// <summary>
        /// Initialisiert eine neue Instanz von <see cref="Module"/>.
        /// </summary>
        /// <param name="dependencyResolver">Ein Objekt, welche 
        /// Interfaces auf Klassen auflösen kann.</param>
        public Module(IDependencyResolver dependencyResolver) : base(dependencyResolver)
        {
            // Bindings without ToSingleton are expected to give a new instance per request.
            dependencyResolver.Bind<IParseableCommand>().To<PasswordCommand>();
            dependencyResolver.Bind<IActionViewModelReader>().To<ActionViewModelReader>();
            dependencyResolver.Bind<ISolutionSearcher>().To<SolutionSearcher>();
            // Reader and service are singletons so every area sees the same workspace list and
            // current workspace.
            dependencyResolver.Bind<IWorkspaceReader>().ToSingleton<WorkspaceReader>();
            dependencyResolver.Bind<IWorkspaceService>().ToSingleton<WorkspaceService>();

            // Load Window Template Style
            dependencyResolver.Get<IWindow>().AddResource(PackUri.Create(this, "/Views/ActionView.xaml"));
            // Instruction sets are loaded first from loaded assemblies, then from the application
            // folder.
            IInstructionsFactory factory = dependencyResolver.Get<IInstructionsFactory>();
            factory.LoadFromAssemblies();
            factory.LoadFrom(AppDomain.CurrentDomain.BaseDirectory);

            // Every child of the Variables settings section becomes a variable of that name
            // (e.g. MsBuild, Tfs); without the section no variable is set.
            IVariableSetter variableSetter = dependencyResolver.Get<IVariableSetter>();
            dependencyResolver.Get<ISettingsService>().GetSection("Variables")?.Elements().ForEach(x => variableSetter.Set(x.Name.LocalName, x.Value));
        }
    }
}
