namespace QUAREFEN.Core.Dependency
{
    using System;

    /// <summary>
    /// A constructor-injection container. It resolves <see cref="IDependencyResolver"/> to
    /// itself.
    /// </summary>
    public interface IDependencyResolver
    {
        /// <summary>
        /// Starts a binding of T; a new binding of T replaces the old one.
        /// </summary>
        IBindingSyntax<T> Bind<T>();

        /// <summary>
        /// Resolves the binding of T; an unbound concrete class is created. Throws
        /// InvalidOperationException when T can be neither resolved nor created.
        /// </summary>
        T Get<T>();

        /// <summary>
        /// Creates T through its public constructor; see <see cref="Create(Type, object[])"/>.
        /// </summary>
        T Create<T>(params object[] args);

        /// <summary>
        /// Creates the type through its public constructor. Parameters are filled from the
        /// arguments by type first, then resolved; an optional parameter that cannot be resolved
        /// takes its default value.
        /// </summary>
        object Create(Type type, params object[] args);
    }
}
