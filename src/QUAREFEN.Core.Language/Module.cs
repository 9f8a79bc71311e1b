namespace QUAREFEN.Core.Language
{
    using QUAREFEN.Core.Client.Module;
    using QUAREFEN.Core.Dependency;

    /// <summary>
    /// Binds the language services. The bindings are made in the constructor, because the
    /// modules of assemblies referencing this one (created after it) ask for them in their own
    /// constructors, and programs without a window never call Initialize.
    /// </summary>
    public sealed class Module : ModuleBase
    {
        public Module(IDependencyResolver dependencyResolver) : base(dependencyResolver)
        {
            dependencyResolver.Bind<IInstructionsFactory>().ToSingleton<InstructionsFactory>();
            dependencyResolver.Bind<IInstructionReader>().To<InstructionReader>();
            // One VariableProvider serves both interfaces, so what is set can be read.
            dependencyResolver.Bind<IVariableProvider>().ToSingleton<VariableProvider>();
            dependencyResolver.Bind<IVariableSetter>().ToSingleton<VariableProvider>();
        }
    }
}
