namespace QUAREFEN.Core.Client.Module
{
    using QUAREFEN.Core.Dependency;
    using QUAREFEN.Core.Module;

    /// <summary>
    /// Base of the modules: binds in the constructor, starts work in <see cref="Initialize"/>.
    /// </summary>
    public abstract class ModuleBase : IModule
    {
        protected ModuleBase(IDependencyResolver dependencyResolver)
        {
            this.DependencyResolver = dependencyResolver;
        }

        protected IDependencyResolver DependencyResolver { get; }

        public virtual void Initialize()
        {
        }
    }
}
