/*
 * Keeps the job-details screen's seven spinners in step with selections held in the view model,
 * plus the route held in its parent view model. Init runs from OnCreateView after binding
 * inflation. It sets six loading flags, adds press effects, looks up the spinners and subscribes
 * two PropertyChanged handlers. It then pushes the current selections into the spinners once. Each
 * spinner's position is the index of the selected item in its list, or 0 when nothing is selected.
 * OnDestroyView removes both handlers through the delegates kept in the two fields.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Velvivex.Android.Extensions;
using Velvivex.Core.ViewModels;
using MvvmCross;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace Velvivex.Android.Views.Fragments;

public class JobDetailsFragment : BaseFragment<JobDetailsViewModel>
{
    /// <summary>
    /// Kept so OnDestroyView can unsubscribe the exact delegate attached to the parent view model;
    /// removing a fresh lambda would not match and would leave this one attached.
    /// </summary>
    System.ComponentModel.PropertyChangedEventHandler mParentVmHandler;
    System.ComponentModel.PropertyChangedEventHandler mPropertyChangedHandler;

    /// <summary>
    /// Must run after BindingInflate, because it reads the spinners from the inflated view and
    /// reads ViewModel and its ParentVm.
    /// </summary>
    private void Init(View view)
    {
        // The six loading flags are raised before any spinner is moved below; this fragment only
        // sets them and never clears them.
        ViewModel.isFirstTypeOfServiceLoading = true;
        ViewModel.isFirstTypeOfWorkLoading = true;
        ViewModel.isFirstJobUrgencyLoading = true;
        ViewModel.isFirstPriorityLoading = true;
        ViewModel.isCallbackPriorityLoading = true;
        ViewModel.isFirstTypeOfProblemLoading = true;
        // The three buttons get the press effect as a group through the list extension, using the
        // same colour string as the add container below.
        new List<View>
        {
            view.FindViewById(Resource.Id.btnJobDetailsBack),
            view.FindViewById(Resource.Id.btnCreate),
            view.FindViewById(Resource.Id.btnCancel)
        }.SetButtonEffectsByFilter("#66000000");
        view.FindViewById<ViewGroup>(Resource.Id.viewAdd).SetButtonEffectByFilter("#66000000");
        // These spinner references are captured by the handler lambdas, so each handler keeps
        // pointing at this view instance until OnDestroyView removes it.
        var spRoutes = view.FindViewById<MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.spRoutes);
        var spTypesOfWork = view.FindViewById<MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.spTypesOfWork);
        var spTypesOfService = view.FindViewById<MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.spTypesOfService);
        var spTypesOfProblem = view.FindViewById<MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.spTypeOfProblem);
        var spPriorities = view.FindViewById<MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.spPriorities);
        var spJobUrgent = view.FindViewById<MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.spJobUrgent);
        var spCallbackPriorities = view.FindViewById<MvvmCross.Platforms.Android.Binding.Views.MvxSpinner>(Resource.Id.spCallbackPriorities);
        // The assignment inside += both stores the delegate in the field and subscribes it. Only
        // SelectedRoute changes are acted on; the route spinner moves to that route's index in
        // Routes. Example: with Routes [A, B, C] and SelectedRoute C, SetSelection(2) is called.
        ViewModel.ParentVm.PropertyChanged += mParentVmHandler = (sender, e) =>
        {
            switch (e.PropertyName)
            {
                case nameof(CreateJobViewModel.SelectedRoute):
                    int routeIndex = ViewModel.ParentVm.SelectedRoute == null ? 0 : ViewModel.ParentVm.Routes.IndexOf(ViewModel.ParentVm.SelectedRoute);
                    spRoutes.SetSelection(routeIndex);
                    break;
            }
        };
        // The same pattern covers the view model's own six selections. Each case looks the new
        // selection up in its matching list and moves that spinner; any other property name falls
        // through the switch and is ignored.
        ViewModel.PropertyChanged += mPropertyChangedHandler = (sender, e) =>
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.SelectedTypeOfWork):
                    // A null selection maps to position 0, so clearing SelectedTypeOfWork returns
                    // the spinner to its first entry.
                    int typeOfWorkIndex = ViewModel.SelectedTypeOfWork == null ? 0 : ViewModel.TypeOfWork.IndexOf(ViewModel.SelectedTypeOfWork);
                    spTypesOfWork.SetSelection(typeOfWorkIndex);
                    break;
                case nameof(ViewModel.SelectedTypeOfService):
                    int typeOfServiceIndex = ViewModel.SelectedTypeOfService == null ? 0 : ViewModel.TypeOfServices.IndexOf(ViewModel.SelectedTypeOfService);
                    spTypesOfService.SetSelection(typeOfServiceIndex);
                    break;
                case nameof(ViewModel.SelectedCallbackPriority):
                    int callbackPriorityIndex = ViewModel.SelectedCallbackPriority == null ? 0 : ViewModel.CallbackPriorities.IndexOf(ViewModel.SelectedCallbackPriority);
                    spCallbackPriorities.SetSelection(callbackPriorityIndex);
                    break;
                case nameof(ViewModel.SelectedTypeOfProblem):
                    int typeOfProblemIndex = ViewModel.SelectedTypeOfProblem == null ? 0 : ViewModel.TypeOfProblem.IndexOf(ViewModel.SelectedTypeOfProblem);
                    spTypesOfProblem.SetSelection(typeOfProblemIndex);
                    break;
                case nameof(ViewModel.SelectedPriority):
                    int priorityIndex = ViewModel.SelectedPriority == null ? 0 : ViewModel.Priority.IndexOf(ViewModel.SelectedPriority);
                    spPriorities.SetSelection(priorityIndex);
                    break;
                case nameof(ViewModel.SelectedJobUrgency):
                    int urgentIndex = ViewModel.SelectedJobUrgency == null ? 0 : ViewModel.JobUrgency.IndexOf(ViewModel.SelectedJobUrgency);
                    spJobUrgent.SetSelection(urgentIndex);
                    break;
            }
        };

        // After subscribing, current values are applied once, so the spinners match state that was
        // set before this view existed. Each block is skipped while its list is null, since
        // calling IndexOf on a null list would throw.
        if (ViewModel.ParentVm.Routes != null)
        {
            int routeIndex = ViewModel.ParentVm.SelectedRoute == null ? 0 : ViewModel.ParentVm.Routes.IndexOf(ViewModel.ParentVm.SelectedRoute);
            spRoutes.SetSelection(routeIndex);
        }

        if (ViewModel.TypeOfWork != null)
        {
            int typeOfWorkIndex = ViewModel.SelectedTypeOfWork == null ? 0 : ViewModel.TypeOfWork.IndexOf(ViewModel.SelectedTypeOfWork);
            spTypesOfWork.SetSelection(typeOfWorkIndex);
        }

        if (ViewModel.TypeOfServices != null)
        {
            int typeOfServiceIndex = ViewModel.SelectedTypeOfService == null ? 0 : ViewModel.TypeOfServices.IndexOf(ViewModel.SelectedTypeOfService);
            spTypesOfService.SetSelection(typeOfServiceIndex);
        }

        if (ViewModel.CallbackPriorities != null)
        {
            int callbackPriorityIndex = ViewModel.SelectedCallbackPriority == null ? 0 : ViewModel.CallbackPriorities.IndexOf(ViewModel.SelectedCallbackPriority);
            spCallbackPriorities.SetSelection(callbackPriorityIndex);
        }

        if (ViewModel.TypeOfProblem != null)
        {
            int typeOfProblemIndex = ViewModel.SelectedTypeOfProblem == null ? 0 : ViewModel.TypeOfProblem.IndexOf(ViewModel.SelectedTypeOfProblem);
            spTypesOfProblem.SetSelection(typeOfProblemIndex);
        }

        if (ViewModel.Priority != null)
        {
            int priorityIndex = ViewModel.SelectedPriority == null ? 0 : ViewModel.Priority.IndexOf(ViewModel.SelectedPriority);
            spPriorities.SetSelection(priorityIndex);
        }

        if (ViewModel.JobUrgency != null)
        {
            int urgentIndex = ViewModel.SelectedJobUrgency == null ? 0 : ViewModel.JobUrgency.IndexOf(ViewModel.SelectedJobUrgency);
            spJobUrgent.SetSelection(urgentIndex);
        }
    }

    public override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
    }

    public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
    {
        this.EnsureBindingContextIsSet(inflater);
        // Inflating through the binding context attaches the layout's bindings to ViewModel; the
        // null root means the view is not attached to a parent here.
        var view = this.BindingInflate(Resource.Layout.screen_work_order_job_details, null);
        // Init runs before the view is returned, so the spinners are positioned before the
        // fragment is shown.
        Init(view);
        return view;
    }

    public override void OnDestroyView()
    {
        // The view model outlives this view, so the view's handlers go with it.
        ViewModel.ParentVm.PropertyChanged -= mParentVmHandler;
        // Both fields are set in Init; removing a null delegate from an event is a no-op, so this
        // also holds if Init never ran.
        ViewModel.PropertyChanged -= mPropertyChangedHandler;
        base.OnDestroyView();
    }
}
