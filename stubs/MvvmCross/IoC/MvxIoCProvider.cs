// Stand-in for MvvmCross.IoC.MvxIoCProvider of MvvmCross 9.0: a small container with singletons
// (given or lazily built), per-resolve types and constructor injection.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Exceptions;

namespace MvvmCross.IoC
{
    public class MvxIoCProvider : IMvxIoCProvider
    {
        private readonly Dictionary<Type, Func<object>> mResolvers = new Dictionary<Type, Func<object>>();
        private readonly object mLock = new object();

        /// <summary>Creates a fresh container and makes it Mvx.IoCProvider.</summary>
        public static IMvxIoCProvider Initialize()
        {
            var provider = new MvxIoCProvider();
            Mvx.IoCProvider = provider;
            provider.RegisterSingleton<IMvxIoCProvider>(provider);
            return provider;
        }

        public bool CanResolve(Type type)
        {
            lock (mLock)
                return mResolvers.ContainsKey(type);
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (!TryResolve(type, out var resolved))
                throw new MvxException($"Failed to resolve type {type.FullName}");
            return resolved;
        }

        public bool TryResolve<T>(out T resolved) where T : class
        {
            var found = TryResolve(typeof(T), out var obj);
            resolved = (T)obj;
            return found;
        }

        public bool TryResolve(Type type, out object resolved)
        {
            Func<object> resolver;
            lock (mLock)
                mResolvers.TryGetValue(type, out resolver);
            resolved = resolver?.Invoke();
            return resolver != null;
        }

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
        {
            Register(typeof(TInterface), () => theObject);
        }

        public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

        /// <summary>
        /// Uses the public constructor with the most parameters that can all be resolved (or have
        /// defaults), resolving each parameter from the container.
        /// </summary>
        public object IoCConstruct(Type type)
        {
            // This stub falls back to smaller constructors; MvvmCross tries only the one with the
            // most parameters and throws if it cannot fill it.
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = ctor.GetParameters();
                if (parameters.All(p => CanResolve(p.ParameterType) || p.HasDefaultValue))
                    return ctor.Invoke(parameters.Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue).ToArray());
            }
            throw new MvxException($"No constructor of {type.FullName} can be satisfied from the container");
        }

        private void Register(Type type, Func<object> resolver)
        {
            lock (mLock)
                mResolvers[type] = resolver;
        }
    }
}
