// Stand-in for MvvmCross.IoC.IMvxIoCProvider of MvvmCross 9.0: the members the app calls.
using System;

namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        bool CanResolve(Type type);
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        bool TryResolve<T>(out T resolved) where T : class;
        bool TryResolve(Type type, out object resolved);
        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;
        T IoCConstruct<T>() where T : class;
        object IoCConstruct(Type type);
    }
}
