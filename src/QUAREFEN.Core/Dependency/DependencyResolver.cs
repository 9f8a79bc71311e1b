/*
 * Resolves types by constructor injection. Bind records a Binding through BindingSyntax; Get and
 * Create pick the widest constructor that TryFill can supply, and Resolve chooses between a
 * constant, a new instance and a singleton. Binding lookups walk from this resolver up the parent
 * chain. A singleton is cached in the resolver that owns its binding, so children share their
 * parent's instance. Both dictionaries are locked on access, and unbound concrete classes are
 * created on demand.
 */
namespace QUAREFEN.Core.Dependency
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.ExceptionServices;

    /// <summary>
    /// A constructor-injection container. A child resolver keeps its own bindings and falls back
    /// to those of its parent; singletons bound in the parent stay the parent's.
    /// </summary>
    public class DependencyResolver : IDependencyResolver
    {
        /// <summary>
        /// Cast from the constructor's argument, so a parent of another IDependencyResolver class
        /// throws InvalidCastException there; null ends every lookup at this resolver.
        /// </summary>
        private readonly DependencyResolver parent;
        /// <summary>
        /// Keyed by bound type; the indexer in Add makes a later Bind of the same type replace the
        /// earlier one.
        /// </summary>
        private readonly Dictionary<Type, Binding> bindings;
        /// <summary>
        /// Keyed by implementation type, so two types bound ToSingleton to the same class get one
        /// instance from here.
        /// </summary>
        private readonly Dictionary<Type, object> singletons;

        public DependencyResolver()
        {
            this.bindings = new Dictionary<Type, Binding>();
            this.singletons = new Dictionary<Type, object>();
        }

        /// <param name="parent">The resolver whose bindings are used when this one has none.</param>
        public DependencyResolver(IDependencyResolver parent) : this()
        {
            this.parent = (DependencyResolver)parent;
        }

        public IBindingSyntax<T> Bind<T>()
        {
            return new BindingSyntax<T>(this);
        }

        public T Get<T>()
        {
            return (T)this.Resolve(typeof(T));
        }

        public T Create<T>(params object[] args)
        {
            return (T)this.Create(typeof(T), args);
        }

        public object Create(Type type, params object[] args)
        {
            // A null argument array is treated as no arguments.
            args = args ?? new object[0];

            // The constructor with the most parameters that can all be filled is taken.
            foreach (var constructor in type.GetConstructors().OrderByDescending(x => x.GetParameters().Length))
            {
                // Null means some parameter could be neither taken from the arguments, resolved
                // nor defaulted, so the next narrower constructor is tried; for ctor(A, B) and
                // ctor(A) with B unfillable, ctor(A) is used.
                var values = this.TryFill(constructor.GetParameters(), args);
                if (values != null)
                {
                    try
                    {
                        return constructor.Invoke(values);
                    }
                    catch (TargetInvocationException ex)
                    {
                        // Rethrows the constructor's own exception with its original stack trace
                        // instead of the reflection wrapper; the throw below only gives the
                        // compiler an ending for the path.
                        ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                        throw;
                    }
                }
            }

            // Also reached for types with no public constructor, such as interfaces.
            throw new InvalidOperationException($"No public constructor of \"{type}\" can be filled");
        }

        private object[] TryFill(ParameterInfo[] parameters, object[] args)
        {
            // A matched argument is removed, so each is used once: args ("a", "b") for (string x,
            // string y) give x = "a" and y = "b".
            var unused = args.ToList();
            var values = new object[parameters.Length];

            for (int i = 0; i < parameters.Length; i++)
            {
                var parameterType = parameters[i].ParameterType;
                // A null argument never matches, because IsInstanceOfType(null) is false.
                var arg = unused.FirstOrDefault(x => parameterType.IsInstanceOfType(x));
                if (arg != null)
                {
                    unused.Remove(arg);
                    values[i] = arg;
                }
                else if (this.CanResolve(parameterType))
                {
                    // A dependency that turns out not to be creatable throws here instead of
                    // moving on to the next constructor.
                    values[i] = this.Resolve(parameterType);
                }
                else if (parameters[i].IsOptional)
                {
                    // An optional parameter without a recorded default gets null.
                    values[i] = parameters[i].HasDefaultValue ? parameters[i].DefaultValue : null;
                }
                else
                {
                    return null;
                }
            }

            return values;
        }

        private object Resolve(Type type)
        {
            // Returns this resolver, not the parent, so an injected resolver sees the child's
            // bindings.
            if (type == typeof(IDependencyResolver))
            {
                return this;
            }

            var binding = this.FindBinding(type);
            if (binding == null)
            {
                if (!IsCreatable(type))
                {
                    throw new InvalidOperationException($"No binding for \"{type}\"");
                }

                return this.Create(type);
            }

            if (binding.Singleton)
            {
                // Owner is the resolver where Bind was called; it creates the instance with its
                // own bindings, so a parent singleton never depends on a child's.
                return binding.Owner.GetSingleton(binding.Implementation);
            }

            // A constant, or a new instance whose dependencies come from this resolver.
            return binding.Implementation == null ? binding.Instance : this.Create(binding.Implementation);
        }

        private object GetSingleton(Type implementation)
        {
            object instance;
            lock (this.singletons)
            {
                if (this.singletons.TryGetValue(implementation, out instance))
                {
                    return instance;
                }
            }

            // Created outside the lock, so a constructor may resolve on other threads; when two
            // threads race, the first stored instance wins.
            instance = this.Create(implementation);
            lock (this.singletons)
            {
                object existing;
                // Checked again because another thread may have stored an instance while this one
                // was constructing.
                if (this.singletons.TryGetValue(implementation, out existing))
                {
                    return existing;
                }

                this.singletons.Add(implementation, instance);
            }

            return instance;
        }

        private bool CanResolve(Type type)
        {
            // Follows the same order as Resolve, so Resolve succeeds for any type this accepts.
            return type == typeof(IDependencyResolver) || this.FindBinding(type) != null || IsCreatable(type);
        }

        private Binding FindBinding(Type type)
        {
            Binding binding;
            lock (this.bindings)
            {
                if (this.bindings.TryGetValue(type, out binding))
                {
                    return binding;
                }
            }

            // Falls back up the chain; null once the root has no binding either.
            return this.parent?.FindBinding(type);
        }

        /// <summary>
        /// Unbound types are created only when they are concrete classes other than strings,
        /// arrays and delegates.
        /// </summary>
        private static bool IsCreatable(Type type)
        {
            // Open generics are excluded, and a public constructor is required for Create to have
            // one to try.
            return type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && type != typeof(string)
                && !type.IsArray && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructors().Length > 0;
        }

        private void Add(Type type, Binding binding)
        {
            // Marks this resolver as the singleton's cache for the binding.
            binding.Owner = this;
            lock (this.bindings)
            {
                this.bindings[type] = binding;
            }
        }

        private class Binding
        {
            public DependencyResolver Owner { get; set; }

            public Type Implementation { get; set; }

            public object Instance { get; set; }

            public bool Singleton { get; set; }
        }

        private class BindingSyntax<T> : IBindingSyntax<T>
        {
            private readonly DependencyResolver resolver;

            public BindingSyntax(DependencyResolver resolver)
            {
                this.resolver = resolver;
            }

            public void To<TImplementation>() where TImplementation : T
            {
                this.resolver.Add(typeof(T), new Binding { Implementation = typeof(TImplementation) });
            }

            public void To(T instance)
            {
                this.resolver.Add(typeof(T), new Binding { Instance = instance });
            }

            public void ToConstant(T instance)
            {
                // Same binding as To(instance).
                this.To(instance);
            }

            public void ToSingleton<TImplementation>() where TImplementation : T
            {
                this.resolver.Add(typeof(T), new Binding { Implementation = typeof(TImplementation), Singleton = true });
            }

            public void ToSingleton()
            {
                // Uses the bound type as implementation without checking that it is concrete;
                // Create then throws if it has no public constructor.
                this.resolver.Add(typeof(T), new Binding { Implementation = typeof(T), Singleton = true });
            }
        }
    }
}
