using QUAREFEN.Core.Dependency;

namespace QUAREFEN.Core.Client
{
    public interface IWithDependencyInjectionSyntax
    {
        /// <summary>
        /// Binds the framework services, loads the modules and areas and reads the window's area
        /// from the settings.
        /// </summary>
        IFullScreenSyntax WithDependencyInjection(IDependencyResolver dependencyResolver = null);

        /// <summary>
        /// Uses a child of the given resolver, for a further window of a running application.
        /// </summary>
        IExistingAreaSyntax WithExistingDependencyInjection(IDependencyResolver dependencyResolver);
    }
}
