/*
 * Binds the resolution form to its view model and keeps six spinners in line with the view model's
 * selected items. OnCreateView inflates the layout with bindings and calls Init. Init resets the
 * view model's first-loading flags and sets press effects. It then subscribes a PropertyChanged
 * handler that moves a spinner whenever its Selected property changes, and applies the selections
 * the view model already holds. The handler is stored in a field so that OnDestroyView can remove
 * that exact delegate, which leaves one subscription for each created view.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Velvivex.Android.Extensions;
using Velvivex.Android.Attributes;
using Velvivex.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace Velvivex.Android.Views.Fragments
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("velvivex.android.views.fragments.ResolutionFragment")]
    public class ResolutionFragment : BaseFragment<ResolutionViewModel>
    {
        /// <summary>
        /// Holds the same delegate instance that Init subscribes, because unsubscribing needs that
        /// instance. A new lambda would not be equal to it, so the old handler would stay attached
        /// and keep pointing at spinners from a destroyed view.
        /// </summary>
        System.ComponentModel.PropertyChangedEventHandler mPropertyChangedHandler;

        /// <summary>
        /// Runs once for each created view and must follow BindingInflate, since every FindViewById
        /// below reads the inflated layout.
        /// </summary>
        void Init(View view)
        {
            // All six first-loading flags are set back to true each time a view is built, before
            // any spinner selection below is applied. What the flags control is decided in the
            // view model.
            ViewModel.isFirstCompleteLoading = true;
            ViewModel.isFirstCauseOfProblemLoading = true;
            ViewModel.isFirstResolutionLoading = true;
            ViewModel.isFirstActualTypeOfWorkLoading = true;
            ViewModel.isFirstActualTypeOfServicesLoading = true;
            ViewModel.isFirstActualTypeOfProblemLoading = true;
            // Applies the shared press effect to the root, back and close views through the
            // SetButtonEffectsByFilter extension, using the given color string.
            new List<View>()
            {
                view.FindViewById(Resource.Id.rootView),
                view.FindViewById(Resource.Id.btnBack),
                view.FindViewById(Resource.Id.btnClose)
            }.SetButtonEffectsByFilter("#66000000");
            // The handler below captures each of these spinners, so the closure keeps these
            // particular views alive until the handler is removed.
            var spCompletes = view.FindViewById<MvxSpinner>(Resource.Id.spCompletes);
            var spCausesOfProblem = view.FindViewById<MvxSpinner>(Resource.Id.spCausesOfProblem);
            var spTypesOfWork = view.FindViewById<MvxSpinner>(Resource.Id.spTypesOfWork);
            var spTypesOfService = view.FindViewById<MvxSpinner>(Resource.Id.spTypesOfService);
            var spTypesOfProblem = view.FindViewById<MvxSpinner>(Resource.Id.spTypesOfProblem);
            var spResolutions = view.FindViewById<MvxSpinner>(Resource.Id.spResolutions);

            // Keeps each spinner's position in step when the view model changes its selection; the
            // handler is attached until this view is destroyed.
            ViewModel.PropertyChanged += mPropertyChangedHandler = (sender, e) =>
            {
                // The case labels must match the property names the view model raises in
                // PropertyChanged. A renamed property would fall through this switch, and its
                // spinner would silently stop following the selection.
                switch (e.PropertyName)
                {
                    // A null selection puts the spinner at position 0; otherwise the position is
                    // the item's index in Completes. For example, with Completes holding A, B and
                    // C and C selected, the spinner moves to 2. The other cases follow the same
                    // pattern, each with its own list.
                    case "SelectedComplete":
                        var positionComplete = 0;
                        if (ViewModel.SelectedComplete != null)
                        {
                            positionComplete = ViewModel.Completes.IndexOf(ViewModel.SelectedComplete);
                        }
                        spCompletes.SetSelection(positionComplete);
                        break;
                    case "SelectedActualTypeOfWork":
                        var positionOfWork = 0;
                        if (ViewModel.SelectedActualTypeOfWork != null)
                        {
                            positionOfWork = ViewModel.ActualTypesOfWork.IndexOf(ViewModel.SelectedActualTypeOfWork);
                        }
                        spTypesOfWork.SetSelection(positionOfWork);
                        break;
                    case "SelectedActualTypeOfService":
                        var positionOfService = 0;
                        if (ViewModel.SelectedActualTypeOfService != null)
                        {
                            positionOfService = ViewModel.ActualTypesOfService.IndexOf(ViewModel.SelectedActualTypeOfService);
                        }
                        spTypesOfService.SetSelection(positionOfService);
                        break;
                    case "SelectedActualTypeOfProblem":
                        var positionOfProblem = 0;
                        if (ViewModel.SelectedActualTypeOfProblem != null)
                        {
                            positionOfProblem = ViewModel.ActualTypesOfProblem.IndexOf(ViewModel.SelectedActualTypeOfProblem);
                        }
                        spTypesOfProblem.SetSelection(positionOfProblem);
                        break;
                    case "SelectedCauseOfProblem":
                        var positionOfCauseOfProblem = 0;
                        if (ViewModel.SelectedCauseOfProblem != null)
                        {
                            positionOfCauseOfProblem = ViewModel.CausesOfProblem.IndexOf(ViewModel.SelectedCauseOfProblem);
                        }
                        spCausesOfProblem.SetSelection(positionOfCauseOfProblem);
                        break;
                    case "SelectedResolution":
                        var positionOfResolution = 0;
                        if (ViewModel.SelectedResolution != null)
                        {
                            positionOfResolution = ViewModel.Resolutions.IndexOf(ViewModel.SelectedResolution);
                        }
                        spResolutions.SetSelection(positionOfResolution);
                        break;
                }
            };

            // The handler reacts only to later changes, so the selections the view model already
            // holds are applied here once. Each block is skipped while its list is still null,
            // because IndexOf would otherwise be called on a null list.
            if(ViewModel.Completes != null)
            {
                var positionComplete = 0;
                if(ViewModel.SelectedComplete != null)
                {
                    positionComplete = ViewModel.Completes.IndexOf(ViewModel.SelectedComplete);
                }
                spCompletes.SetSelection(positionComplete);
            }
            
            // Same rule as the block above: with ActualTypesOfWork loaded and no selected type of
            // work, the spinner stays at position 0.
            if (ViewModel.ActualTypesOfWork != null)
            {
                var positionOfWork = 0;
                if (ViewModel.SelectedActualTypeOfWork != null)
                {
                    positionOfWork = ViewModel.ActualTypesOfWork.IndexOf(ViewModel.SelectedActualTypeOfWork);
                }
                spTypesOfWork.SetSelection(positionOfWork);
            }

            if (ViewModel.ActualTypesOfService != null)
            {
                var positionOfService = 0;
                if (ViewModel.SelectedActualTypeOfService != null)
                {
                    positionOfService = ViewModel.ActualTypesOfService.IndexOf(ViewModel.SelectedActualTypeOfService);
                }
                spTypesOfService.SetSelection(positionOfService);
            }

            if (ViewModel.ActualTypesOfProblem != null)
            {
                var positionOfProblem = 0;
                if (ViewModel.SelectedActualTypeOfProblem != null)
                {
                    positionOfProblem = ViewModel.ActualTypesOfProblem.IndexOf(ViewModel.SelectedActualTypeOfProblem);
                }
                spTypesOfProblem.SetSelection(positionOfProblem);
            }
            
            if (ViewModel.CausesOfProblem != null)
            {
                var positionOfCauseOfProblem = 0;
                if (ViewModel.SelectedCauseOfProblem != null)
                {
                    positionOfCauseOfProblem = ViewModel.CausesOfProblem.IndexOf(ViewModel.SelectedCauseOfProblem);
                }
                spCausesOfProblem.SetSelection(positionOfCauseOfProblem);
            }

            // Last of the six blocks: when Resolutions is set and SelectedResolution is null, the
            // resolution spinner lands on position 0.
            if (ViewModel.Resolutions != null)
            {
                var positionOfResolution = 0;
                if (ViewModel.SelectedResolution != null)
                {
                    positionOfResolution = ViewModel.Resolutions.IndexOf(ViewModel.SelectedResolution);
                }
                spResolutions.SetSelection(positionOfResolution);
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// EnsureBindingContextIsSet must run before BindingInflate so that the layout's bindings
        /// attach to this fragment's ViewModel. Init then adds the PropertyChanged subscription
        /// that OnDestroyView removes.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.ResolutionFragment, null);
            
            Init(view);
            return view;
        }

        public override void OnDestroyView()
        {
            // The view model outlives this view, so the view's handlers go with it.
            ViewModel.PropertyChanged -= mPropertyChangedHandler;
            base.OnDestroyView();
        }
    }
}
