/*
 * Shows a job's details as a form of spinners for route, type of work, service, problem, priority,
 * callback priority and urgency, plus tab buttons and a start-job button. Init resets the view
 * model's loading flags and subscribes to property changes, so each spinner follows its Selected
 * value. It then sets every spinner once from the current state. The route spinner follows the
 * parent view model instead, and its handler is kept in a field so OnDestroyView can detach it.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using velvivex.core.ViewModels;
using MvvmCross.Core.ViewModels;
using velvivex.droid.Extensions;
using System;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V4;
using Android.Widget;
using System.ComponentModel;

namespace velvivex.droid.Views.Fragments
{
    public class JobDetailsFragment : BaseFragment<JobDetailsViewModel>
    {
        /// <summary>
        /// Holds the parent handler so the same delegate instance can be removed from ParentVm
        /// later.
        /// </summary>
        PropertyChangedEventHandler _parentVmHandler;

        void Init(View view)
        {
            // All six flags are set back to true on every Init, which means each time the view is
            // created again. What they control is decided inside the view model.
            ViewModel.isFirstTypeOfServiceLoading = true;
            ViewModel.isFirstTypeOfWorkLoading = true;
            ViewModel.isFirstJobUrgencyLoading = true;
            ViewModel.isFirstPriorityLoading = true;
            ViewModel.isCallbackPriorityLoading = true;
            ViewModel.isFirstTypeOfProblemLoading = true;

            // Init button color animation
            List<View> buttons = new List<View>();
            buttons.Add(view.FindViewById(Resource.Id.tblDetailsTab));
            buttons.Add(view.FindViewById(Resource.Id.tblAttachmentTab));
            buttons.Add(view.FindViewById(Resource.Id.tblCommentTab));

            buttons.SetButtonEffectsByFilter("#66000000");
            // The start-job button gets the same pressed effect as the tabs, through the
            // single-view form of the extension.
            view.FindViewById<ViewGroup>(Resource.Id.tblStartJob)
                .SetButtonEffectByFilter("#66000000");

            //Spinner
            var spRoutes = view.FindViewById<MvxSpinner>(Resource.Id.spRoutes);
            var spTypesOfWork = view.FindViewById<MvxSpinner>(Resource.Id.spTypesOfWork);
            var spTypesOfService = view.FindViewById<MvxSpinner>(Resource.Id.spTypesOfService);
            var spTypesOfProblem = view.FindViewById<MvvmCross.Binding.Droid.Views.MvxSpinner>(Resource.Id.spTypesOfProblem);
            var spPriorities = view.FindViewById<MvvmCross.Binding.Droid.Views.MvxSpinner>(Resource.Id.spPriorities);
            var spJobUrgent = view.FindViewById<MvvmCross.Binding.Droid.Views.MvxSpinner>(Resource.Id.spJobUrgent);
			var spCallbackPriorities = view.FindViewById<MvvmCross.Binding.Droid.Views.MvxSpinner>(Resource.Id.spCallbackPriorities);

			// Route selection lives on the parent view model, not on this one, so the parent's
			// PropertyChanged is watched as well. The handler is added on every Init and is
			// removed when the view is destroyed.
			_parentVmHandler = (sender, e) =>
			{
				switch (e.PropertyName)
				{
					// The position is the route's index in the parent's Routes list, or 0 when no
					// route is selected.
					case nameof(ViewModel.ParentVm.SelectedRoute):
						int index1 = 0;
						if (ViewModel.ParentVm.SelectedRoute != null)
						{
							index1 = ViewModel.ParentVm.Routes.IndexOf(ViewModel.ParentVm.SelectedRoute);
						}
						spRoutes.SetSelection(index1);
						break;
				}
			};
			ViewModel.ParentVm.PropertyChanged += _parentVmHandler;

			// Each case ties one Selected property to its list and its spinner. A null selection
			// moves the spinner to position 0; otherwise it moves to the item's index in the list.
			// For example, a SelectedPriority equal to the third entry of Priority gives
			// SetSelection(2). This handler is attached to this view model itself, not to the
			// parent.
			ViewModel.PropertyChanged += (sender, e) =>
			{
				switch (e.PropertyName)
				{
                    case nameof(ViewModel.SelectedTypeOfWork):
                        int index = 0;
                        if (ViewModel.SelectedTypeOfWork != null)
                        {
                            index = ViewModel.TypeOfWork.IndexOf(ViewModel.SelectedTypeOfWork);
                        }
                        spTypesOfWork.SetSelection(index);
                        break;

                    case nameof(ViewModel.SelectedTypeOfService):
                        int index2 = 0;
                        if (ViewModel.SelectedTypeOfService != null)
                        {
                            index2 = ViewModel.TypeOfServices.IndexOf(ViewModel.SelectedTypeOfService);
                        }
						spTypesOfService.SetSelection(index2);
						break;

					case nameof(ViewModel.SelectedCallbackPriority):
						int index7 = 0;
						if (ViewModel.SelectedCallbackPriority != null)
						{
							index7 = ViewModel.CallbackPriorities.IndexOf(ViewModel.SelectedCallbackPriority);
						}
						spCallbackPriorities.SetSelection(index7);
						break;

					case nameof(ViewModel.SelectedTypeOfProblem):
                        int index3 = 0;
                        if (ViewModel.SelectedTypeOfProblem != null)
                        {
                            index3 = ViewModel.TypeOfProblem.IndexOf(ViewModel.SelectedTypeOfProblem);
                        }
						spTypesOfProblem.SetSelection(index3);
						break;

					case nameof(ViewModel.SelectedPriority):
                        int index4 = 0;
                        if (ViewModel.SelectedPriority != null)
                        {
                            index4 = ViewModel.Priority.IndexOf(ViewModel.SelectedPriority);
                        }
						spPriorities.SetSelection(index4);
						break;

					case nameof(ViewModel.SelectedJobUrgency):
                        int index5 = 0;
                        if (ViewModel.SelectedJobUrgency != null)
                        {
                            index5 = ViewModel.JobUrgency.IndexOf(ViewModel.SelectedJobUrgency);
                        }
						spJobUrgent.SetSelection(index5);
						break;

				}
			};

			// Sets every spinner once, using the same lookup as the handlers, because change
			// events only report later changes. Each block runs only when its list is already
			// loaded. A spinner whose list is still null is left untouched here.
			if (ViewModel.ParentVm.Routes != null)
			{
				int index = 0;
				if (ViewModel.ParentVm.SelectedRoute != null)
				{
                    index = ViewModel.ParentVm.Routes.IndexOf(ViewModel.ParentVm.SelectedRoute);
				}
				spRoutes.SetSelection(index);
			}


			if (ViewModel.TypeOfWork != null)
            {
				int index = 0;
                if (ViewModel.SelectedTypeOfWork != null)
                {
                    index = ViewModel.TypeOfWork.IndexOf(ViewModel.SelectedTypeOfWork);
                }
                spTypesOfWork.SetSelection(index);
			}

            if (ViewModel.TypeOfServices != null)
            {
                int index = 0;
                if (ViewModel.SelectedTypeOfService != null)
                {
                    index = ViewModel.TypeOfServices.IndexOf(ViewModel.SelectedTypeOfService);
                }
				spTypesOfService.SetSelection(index);
			}

			if (ViewModel.CallbackPriorities != null)
			{
				int index = 0;
				if (ViewModel.SelectedCallbackPriority != null)
				{
					index = ViewModel.CallbackPriorities.IndexOf(ViewModel.SelectedCallbackPriority);
				}
				spCallbackPriorities.SetSelection(index);
			}

			if (ViewModel.TypeOfProblem != null)
            {
                int index = 0;
                if (ViewModel.SelectedTypeOfProblem != null)
                {
                    index = ViewModel.TypeOfProblem.IndexOf(ViewModel.SelectedTypeOfProblem);
                }
                spTypesOfProblem.SetSelection(index);
			}

			if (ViewModel.Priority != null)
			{
				int index = 0;
                if (ViewModel.SelectedPriority != null)
                {
                    index = ViewModel.Priority.IndexOf(ViewModel.SelectedPriority);
                }
                spPriorities.SetSelection(index);
			}

			if (ViewModel.JobUrgency != null)
			{
				int index = 0;
                if (ViewModel.SelectedJobUrgency != null)
                {
                    index = ViewModel.JobUrgency.IndexOf(ViewModel.SelectedJobUrgency);
                }
				spJobUrgent.SetSelection(index);
			}
		}

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.fragment_joborder, null);
            Init(view);
            return view;
        }

        /// <summary>
        /// Detaches the route handler from the parent view model so it stops moving this view's old
        /// spinner. The null check and the cleared field make a repeated call do nothing.
        /// </summary>
        public override void OnDestroyView()
        {
            if (_parentVmHandler != null)
            {
                ViewModel.ParentVm.PropertyChanged -= _parentVmHandler;
                _parentVmHandler = null;
            }
            base.OnDestroyView();
        }
    }
}
