using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Velvivex.Core;
using Velvivex.Core.Helpers;
using Velvivex.Core.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Velvivex.Tests
{
    /// <summary>
    /// The core app started through the MvvmCross setup, with a fresh device data folder, a
    /// presenter that records what it is asked to show, and recording platform services. Given an
    /// API service (the app's own ApiService), it talks to the test server; else the API records.
    /// </summary>
    public sealed class CoreApp : MvxSetup
    {
        public readonly List<MvxViewModelRequest> Shown = new List<MvxViewModelRequest>();
        public readonly Recorder Messagebox = new Recorder();
        public readonly Recorder Progress = new Recorder();
        private readonly IApiService mApi;

        public CoreApp(IApiService api = null)
        {
            mApi = api ?? Recorder.Create<IApiService>(new Recorder());
            var dataDir = Path.Combine(Path.GetTempPath(), "velvivex-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("DEVICE_DATA_DIR", dataDir);
            Initialize();
        }

        /// <summary>Logs in through the API and stores the answer under "KUserData", as LoginViewModel does.</summary>
        public async Task SignIn(string userName, string password)
        {
            var info = await Mvx.IoCProvider.Resolve<IApiService>().Login(userName, password, null, "not_available", null);
            info.Password = password;
            Settings.Set("KUserData", JsonConvert.SerializeObject(info));
        }

        /// <summary>Waits until a command has shown and hidden its progress, i.e. its work is done.</summary>
        public async Task ProgressDone()
        {
            for (var i = 0; i < 500 && Progress.Calls.Count < 2; i++) await Task.Delay(20);
        }

        public IEnumerable<string> Toasts => Messagebox.Calls.Where(c => c.Name == "ShowToast").Select(c => (string)c.Args[0]);

        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider)
        {
            iocProvider.RegisterSingleton(Recorder.Create<IMessageboxService>(Messagebox));
            iocProvider.RegisterSingleton(Recorder.Create<IPlatformService>(new Recorder()));
            iocProvider.RegisterSingleton(Recorder.Create<IProgressService>(Progress));
            iocProvider.RegisterSingleton(mApi);
            iocProvider.RegisterSingleton<ICacheService>(new CacheService());
            return new App();
        }

        protected override IMvxViewPresenter CreateViewPresenter() => new Presenter(Shown);

        private sealed class Presenter : IMvxViewPresenter
        {
            private readonly List<MvxViewModelRequest> mShown;
            public Presenter(List<MvxViewModelRequest> shown) => mShown = shown;
            public Task<bool> Show(MvxViewModelRequest request) { mShown.Add(request); return Task.FromResult(true); }
            public Task<bool> Close(IMvxViewModel viewModel) => Task.FromResult(true);
        }
    }

    /// <summary>Records the calls made on an interface; every call returns the default value.</summary>
    public class Recorder
    {
        public readonly List<(string Name, object[] Args)> Calls = new List<(string, object[])>();

        public static T Create<T>(Recorder recorder) where T : class
        {
            var proxy = DispatchProxy.Create<T, Proxy>();
            ((Proxy)(object)proxy).Recorder = recorder;
            return proxy;
        }

        public class Proxy : DispatchProxy
        {
            public Recorder Recorder;

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                Recorder.Calls.Add((targetMethod.Name, args));
                return targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void)
                    ? Activator.CreateInstance(targetMethod.ReturnType)
                    : null;
            }
        }
    }
}
