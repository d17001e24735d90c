// Stand-in for MvvmCross.Plugin.IMvxPlugin / IMvxPluginManager / MvxPluginManager of MvvmCross 9.0:
// a plugin is loaded (its Load run) once.
using System;
using System.Collections.Generic;

namespace MvvmCross.Plugin
{
    public interface IMvxPlugin
    {
        void Load();
    }

    public interface IMvxPluginManager
    {
        void EnsurePluginLoaded<TPlugin>(bool forceLoad = false) where TPlugin : IMvxPlugin, new();
    }

    public class MvxPluginManager : IMvxPluginManager
    {
        private readonly HashSet<Type> mLoaded = new HashSet<Type>();

        public void EnsurePluginLoaded<TPlugin>(bool forceLoad = false) where TPlugin : IMvxPlugin, new()
        {
            if (mLoaded.Add(typeof(TPlugin)) || forceLoad)
                new TPlugin().Load();
        }
    }
}
