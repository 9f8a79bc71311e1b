namespace QUAREFEN.Core.Dependency
{
    /// <summary>
    /// Says what a bound type resolves to.
    /// </summary>
    public interface IBindingSyntax<T>
    {
        /// <summary>
        /// A new instance of the implementation per request.
        /// </summary>
        void To<TImplementation>() where TImplementation : T;

        /// <summary>
        /// Always the given instance.
        /// </summary>
        void To(T instance);

        /// <summary>
        /// Always the given instance.
        /// </summary>
        void ToConstant(T instance);

        /// <summary>
        /// One instance per implementation type and resolver, so types bound to the same
        /// implementation share it.
        /// </summary>
        void ToSingleton<TImplementation>() where TImplementation : T;

        /// <summary>
        /// One instance of the bound type itself.
        /// </summary>
        void ToSingleton();
    }
}
