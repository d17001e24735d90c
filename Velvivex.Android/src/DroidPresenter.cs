/*
 * Shows view models either as fragments swapped into one container of the main activity or as
 * activities started with custom intent flags, and otherwise falls back to the MvvmCross default.
 * Sub view models (BaseSubViewModel) are mapped to a fragment type through a fixed table and shown
 * with the fragment manager and MainViewModel given to RegisterFragmentManager; closing one calls
 * that MainViewModel's GoBack. Requests that carry a CUSTOM_PRESENTATION value pick a set of
 * activity flags from their PresentationOption. RegisterFragmentManager has to run before any sub
 * view model is shown or closed.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Platforms.Android.Presenters;
using System.Reflection;
using AndroidX.Fragment.App;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Velvivex.Core.ViewModels;
using Velvivex.Core.Navigation;
using Android.Content;
using Android.Runtime;
using Velvivex.Android.Views.Fragments;
using Velvivex.Android.Views;
using Velvivex.Core.Services;

namespace Velvivex.Android
{
    public class DroidPresenter : MvxAndroidViewPresenter
    {
        /// <summary>
        /// Every sub view model that gets shown needs an entry here; an unmapped type throws
        /// KeyNotFoundException in Show.
        /// </summary>
        private static readonly IDictionary<Type, Type> Types = new Dictionary<Type, Type>
        {
            { typeof(MapViewModel),typeof(MapFragment)},
            { typeof(ClaimListViewModel),typeof(ClaimListFragment)},
            { typeof(JobViewModel),typeof(JobFragment)},
            { typeof(OtRequestViewModel),typeof(OtRequestFragment)},
        };

        private const int ContainerId = Resource.Id.contentLayout;
        private FragmentManager mFragmentManager;
        private MainViewModel mMainViewModel;
        public DroidPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
        {
        }

        public void RegisterFragmentManager(FragmentManager fragmentManager, MainViewModel mainViewModel)
        {

            mFragmentManager = fragmentManager;
            mMainViewModel = mainViewModel;
        }

        public void ShowFragment(MvxFragment fragment, bool hasAnimation, bool addBackStack)
        {
            // Before RegisterFragmentManager has run this does nothing, so the fragment is dropped
            // without an error.
            if (mFragmentManager != null)
            {
                var trasaction = mFragmentManager.BeginTransaction();
                if (hasAnimation)
                {
                    trasaction.SetCustomAnimations(Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.slide_in, Resource.Animation.slide_out);
                }
                // Show passes false here, so sub-view-model fragments stay off the fragment back
                // stack, and going back is handled by MainViewModel.GoBack in Close.
                if (addBackStack)
                {
                    trasaction.AddToBackStack(fragment.GetType().FullName);
                }
                // Replace removes whatever fragment is in the container, so only one sub view is
                // shown at a time.
                trasaction.Replace(ContainerId, fragment, "abc").Commit();
            }
        }
        public override Task<bool> Show(MvxViewModelRequest request)
        {
            // Assumes every request is an instance request; any other request type fails this cast
            // before the default path is reached.
            var viewModelInstance = ((MvxViewModelInstanceRequest)request).ViewModelInstance;
            if (viewModelInstance is BaseSubViewModel)
            {
                var fragment = (MvxFragment)Activator.CreateInstance(Types[request.ViewModelType]);
                fragment.ViewModel = viewModelInstance;
                ShowFragment(fragment, true, false);
                return Task.FromResult(true);
            }
            if (request.PresentationValues != null && request.PresentationValues.ContainsKey("CUSTOM_PRESENTATION"))
            {
                PresentationData data = request.PresentationValues.PresentationOptions();
                if (data.Option == PresentationOption.ClearStackAndShow)
                {
                    var intent = CreateIntentForRequest(request);
                    // NewTask with ClearTask starts the target as the only activity in a fresh
                    // task, so no earlier screen is left to go back to.
                    intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                    CurrentActivity.StartActivity(intent);
                    return Task.FromResult(true);
                }
                else if (data.Option == PresentationOption.BackToPrevious)
                {
                    var intent = CreateIntentForRequest(request);
                    // ClearTop brings an existing instance of the target activity forward if one
                    // is in the stack and finishes every activity above it.
                    intent.SetFlags(ActivityFlags.ClearTop);
                    CurrentActivity.StartActivity(intent);
                    return Task.FromResult(true);
                }
                else if (data.Option == PresentationOption.CloseCurrentAndShow)
                {
                    var intent = CreateIntentForRequest(request);
                    intent.SetFlags(ActivityFlags.ClearTop);
                    CurrentActivity.StartActivity(intent);
                    // This is the same as BackToPrevious, but it also finishes the calling activity
                    // so the user cannot go back to it.
                    CurrentActivity.Finish();
                    return Task.FromResult(true);
                }
            }
            // Requests without CUSTOM_PRESENTATION, or with any other option, get the default
            // MvvmCross activity presentation.
            return base.Show(request);
        }

        public override async Task<bool> Close(IMvxViewModel viewModel)
        {
            if (viewModel is BaseSubViewModel)
            {
                // Uses the MainViewModel given to RegisterFragmentManager, so that call must have
                // happened before a sub view model is closed.
                await mMainViewModel.GoBack();
                return true;
            }
            else
            {
                return await base.Close(viewModel);
            }
        }
    }
}
