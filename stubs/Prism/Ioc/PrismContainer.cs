// Stand-in for Prism's container: a small working replacement, written from its callers.
namespace Prism.Ioc
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Resolves registered types.
    /// </summary>
    public interface IContainerProvider
    {
        /// <summary>
        /// Gives the registered instance of <typeparamref name="T"/>, or builds it.
        /// </summary>
        T Resolve<T>();

        /// <summary>
        /// Gives the registered instance of <paramref name="type"/>, or builds it.
        /// </summary>
        object Resolve(Type type);
    }

    /// <summary>
    /// Takes registrations.
    /// </summary>
    public interface IContainerRegistry
    {
        /// <summary>
        /// Maps <typeparamref name="TFrom"/> to one shared instance of <typeparamref name="TTo"/>.
        /// </summary>
        IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom;

        /// <summary>
        /// Maps <typeparamref name="TFrom"/> to an instance that already exists.
        /// </summary>
        IContainerRegistry RegisterInstance<TFrom>(TFrom instance);
    }

    /// <summary>
    /// The one container that the host creates: registry and provider at once. A concrete class
    /// that was never registered is built through its longest constructor, each parameter
    /// resolved in turn.
    /// </summary>
    public class PrismContainer : IContainerProvider, IContainerRegistry
    {
        private readonly object _sync = new object();
        private readonly Dictionary<Type, Type> _singletons = new Dictionary<Type, Type>();
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        /// <inheritdoc/>
        public IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            lock (_sync)
            {
                _singletons[typeof(TFrom)] = typeof(TTo);
                _instances.Remove(typeof(TFrom));
            }
            return this;
        }

        /// <inheritdoc/>
        public IContainerRegistry RegisterInstance<TFrom>(TFrom instance)
        {
            lock (_sync)
            {
                _instances[typeof(TFrom)] = instance;
            }
            return this;
        }

        /// <inheritdoc/>
        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T));
        }

        /// <inheritdoc/>
        public object Resolve(Type type)
        {
            lock (_sync)
            {
                object instance;
                if (_instances.TryGetValue(type, out instance))
                    return instance;

                Type singleton;
                if (_singletons.TryGetValue(type, out singleton))
                {
                    instance = Build(singleton);
                    _instances[type] = instance;
                    return instance;
                }
                return Build(type);
            }
        }

        private object Build(Type type)
        {
            if (type.IsAbstract || type.IsInterface)
                throw new InvalidOperationException($"Nothing is registered for {type.FullName}.");

            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (constructor == null)
                throw new InvalidOperationException($"{type.FullName} has no public constructor.");

            var arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            return constructor.Invoke(arguments);
        }
    }
}
