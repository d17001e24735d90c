// Stand-in for MvvmCross.Platforms.Android.Presenters (IMvxAndroidViewPresenter, MvxAndroidViewPresenter) of
// MvvmCross 9.0: shows a view model as the activity made for it. The activity type is found among the view
// assemblies by its MvxActivity<TViewModel> base, else by name (LoginViewModel -> LoginView); the request is kept
// under a key the intent carries, and the new activity takes its view model from it. Close finishes the activity
// that shows the view model.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using MvvmCross.Exceptions;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
    {
        public const string ExtraViewModelRequest = "MvxLaunchData";
        private static readonly Dictionary<string, MvxViewModelRequest> sRequests = new Dictionary<string, MvxViewModelRequest>();
        private readonly List<Assembly> mAssemblies;
        private readonly Dictionary<Type, Type> mViewTypes = new Dictionary<Type, Type>();

        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            mAssemblies = androidViewAssemblies.Distinct().ToList();
        }

        protected Activity CurrentActivity => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        public virtual Task<bool> Show(MvxViewModelRequest request)
        {
            var intent = CreateIntentForRequest(request);
            if (CurrentActivity != null)
                CurrentActivity.StartActivity(intent);
            else
                Application.Context.StartActivity(intent.AddFlags(ActivityFlags.NewTask));
            return Task.FromResult(true);
        }

        public virtual Task<bool> Close(IMvxViewModel viewModel)
        {
            var activity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activities
                .LastOrDefault(a => (a as IMvxAndroidView)?.ViewModel == viewModel && !a.IsFinishing);
            activity?.Finish();
            return Task.FromResult(activity != null);
        }

        protected Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            var intent = new Intent((Context)CurrentActivity ?? Application.Context, FindActivityType(request.ViewModelType));
            var key = Guid.NewGuid().ToString("N");
            lock (sRequests)
                sRequests[key] = request;
            intent.PutExtra(ExtraViewModelRequest, key);
            return intent;
        }

        protected Type FindActivityType(Type viewModelType)
        {
            if (mViewTypes.TryGetValue(viewModelType, out var found))
                return found;
            var activities = mAssemblies.SelectMany(a => a.GetTypes())
                .Where(t => !t.IsAbstract && typeof(Activity).IsAssignableFrom(t) && typeof(IMvxAndroidView).IsAssignableFrom(t)).ToList();
            var viewName = viewModelType.Name.EndsWith("ViewModel") ? viewModelType.Name[..^"Model".Length] : viewModelType.Name + "View";
            found = activities.FirstOrDefault(t => ViewModelTypeOf(t) == viewModelType)
                ?? activities.FirstOrDefault(t => t.Name == viewName)
                ?? throw new MvxException("No activity found for " + viewModelType.FullName);
            return mViewTypes[viewModelType] = found;
        }

        private static Type ViewModelTypeOf(Type activityType)
        {
            for (var t = activityType; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(MvxActivity<>))
                    return t.GetGenericArguments()[0];
            return null;
        }

        /// <summary>The view model for an activity being created: the one of the request its intent names, else a
        /// fresh one of the activity's own view-model type from the loader.</summary>
        public static IMvxViewModel LoadViewModel(Intent intent, Type viewModelType)
        {
            MvxViewModelRequest request = null;
            var key = intent?.GetStringExtra(ExtraViewModelRequest);
            if (key != null)
                lock (sRequests)
                    if (sRequests.Remove(key, out request) && request is MvxViewModelInstanceRequest instance && instance.ViewModelInstance != null)
                        return instance.ViewModelInstance;
            request ??= viewModelType == null ? null : new MvxViewModelRequest(viewModelType);
            return request == null ? null : Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
        }
    }
}
