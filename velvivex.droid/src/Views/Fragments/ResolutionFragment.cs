/*
 * Keeps six spinners on the resolution tab positioned on the view model's selected values.
 * OnCreateView sets the binding context, inflates the layout and then calls Init. Init raises the
 * first-loading flags, applies a press filter to three tab buttons, subscribes a PropertyChanged
 * handler and positions every spinner whose list is already loaded. The handler is kept in a field
 * so that OnDestroyView can detach it; a later OnCreateView attaches a new one for the new view.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Android.OS;
using Android.Views;
using velvivex.core.ViewModels;
using velvivex.droid.Extensions;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;

namespace velvivex.droid.Views.Fragments
{
    /// <summary>
    /// Resolution tab. It mirrors JobDetailsFragment for the actual work, service and problem type,
    /// the cause, the resolution and the completion state.
    /// </summary>
    public class ResolutionFragment : BaseFragment<ResolutionViewModel>
    {
        /// <summary>
        /// Holds the subscribed handler, or null when none is attached. It captures the spinners of
        /// one inflated view, so it must be removed when that view is destroyed, or the view model
        /// would keep moving spinners of a destroyed view.
        /// </summary>
        PropertyChangedEventHandler _propertyChangedHandler;

        void Init(View view)
        {
            // These flags are raised before the spinners are positioned. Only the view model reads
            // them.
            ViewModel.isFirstCompleteLoading = true;
            ViewModel.isFirstCauseOfProblemLoading = true;
            ViewModel.isFirstResolutionLoading = true;
            ViewModel.isFirstActualTypeOfWorkLoading = true;
            ViewModel.isFirstActualTypeOfServicesLoading = true;
            ViewModel.isFirstActualTypeOfProblemLoading = true;

            // Init button color animation
            List<View> buttons = new List<View>();
            buttons.Add(view.FindViewById(Resource.Id.tblDetailsTab));
            buttons.Add(view.FindViewById(Resource.Id.tblAttachmentTab));
            buttons.Add(view.FindViewById(Resource.Id.tblCommentTab));

            // The filter colour is ARGB: black with alpha 0x66, about 40% opacity.
            buttons.SetButtonEffectsByFilter("#66000000");

            // Each spinner is looked up once and captured by the handler below, so the handler
            // only ever moves the spinners of this inflated view.
            var spCompletes = view.FindViewById<MvxSpinner>(Resource.Id.spCompletes);
            var spCausesOfProblem = view.FindViewById<MvxSpinner>(Resource.Id.spCausesOfProblem);
            var spTypesOfWork = view.FindViewById<MvxSpinner>(Resource.Id.spTypesOfWork);
            var spTypesOfService = view.FindViewById<MvxSpinner>(Resource.Id.spTypesOfService);
            var spTypesOfProblem = view.FindViewById<MvxSpinner>(Resource.Id.spTypesOfProblem);
            var spResolutions = view.FindViewById<MvxSpinner>(Resource.Id.spResolutions);


			// Each changed selection moves its spinner. A null selection selects position 0, and
			// an item that is not in the list gives IndexOf -1, which is passed on unchanged.
			_propertyChangedHandler = (sender, e) =>
			{
				// Any other property name matches no case and does nothing; nameof yields the bare
				// property name, such as "SelectedComplete".
				switch (e.PropertyName)
				{
					case nameof(ViewModel.SelectedComplete) :
						int index1 = 0;
                        if (ViewModel.SelectedComplete != null)
                        {
                            // IndexOf compares using the item type's equality. For example, if
                            // Completes holds three items and the third is selected, index1 is 2
                            // and the spinner moves to its third row.
                            index1 = ViewModel.Completes.IndexOf(ViewModel.SelectedComplete);
                        }
						spCompletes.SetSelection(index1);
						break;

                    case nameof(ViewModel.SelectedActualTypeOfWork):
						int index2 = 0;
                        if (ViewModel.SelectedActualTypeOfWork != null)
                        {
                            index2 = ViewModel.ActualTypesOfWork.IndexOf(ViewModel.SelectedActualTypeOfWork);
                        }
                        spTypesOfWork.SetSelection(index2);
                        break;

                    case nameof(ViewModel.SelectedActualTypeOfService):
                        int index3 = 0;
                        if (ViewModel.SelectedActualTypeOfService != null)
                        {
                            index3 = ViewModel.ActualTypesOfService.IndexOf(ViewModel.SelectedActualTypeOfService);
                        }
                        spTypesOfService.SetSelection(index3);
                        break;

                    case nameof(ViewModel.SelectedActualTypeOfProblem):
                        int index4 = 0;
                        if (ViewModel.SelectedActualTypeOfProblem != null)
                        {
                            index4 = ViewModel.ActualTypesOfProblem.IndexOf(ViewModel.SelectedActualTypeOfProblem);
                        }
                        spTypesOfProblem.SetSelection(index4);
                        break;

                    case nameof(ViewModel.SelectedCauseOfProblem):
						int index5 = 0;
                        if (ViewModel.SelectedCauseOfProblem != null)
                        {
                            index5 = ViewModel.CausesOfProblem.IndexOf(ViewModel.SelectedCauseOfProblem);
                        }
						spCausesOfProblem.SetSelection(index5);
                        break;

                    case nameof(ViewModel.SelectedResolution):
                        int index6 = 0;
                        if (ViewModel.SelectedResolution != null)
                        {
                            index6 = ViewModel.Resolutions.IndexOf(ViewModel.SelectedResolution);
                        }
                        spResolutions.SetSelection(index6);
                        break;
				}
			};
			// Init runs on each OnCreateView and OnDestroyView removes the handler, so each
			// inflated view has one subscription.
			ViewModel.PropertyChanged += _propertyChangedHandler;


			// Initial positioning for data that is already loaded. A list that is still null is
			// skipped here and is handled later by the handler when the selection is raised.
			if (ViewModel.Completes != null)
			{
				int index = 0;
                if(ViewModel.SelectedComplete != null)
                {
                    index = ViewModel.Completes.IndexOf(ViewModel.SelectedComplete);
                }
				// This pass uses the same lookup as the handler, so a view that is created after
				// the data has loaded shows the current selection without waiting for a new
				// PropertyChanged event.
				spCompletes.SetSelection(index);
			}

            if (ViewModel.ActualTypesOfWork != null)
            {
                int index = 0;
                if (ViewModel.SelectedActualTypeOfWork != null)
                {
                    index = ViewModel.ActualTypesOfWork.IndexOf(ViewModel.SelectedActualTypeOfWork);
                }
                spTypesOfWork.SetSelection(index);
            }

            if (ViewModel.ActualTypesOfService != null)
            {
                int index = 0;
                if (ViewModel.SelectedActualTypeOfService != null)
                {
                    index = ViewModel.ActualTypesOfService.IndexOf(ViewModel.SelectedActualTypeOfService);
                }
                spTypesOfService.SetSelection(index);
            }

            if (ViewModel.ActualTypesOfProblem != null)
            {
                int index = 0;
                if (ViewModel.SelectedActualTypeOfProblem != null)
                {
                    index = ViewModel.ActualTypesOfProblem.IndexOf(ViewModel.SelectedActualTypeOfProblem);
                }
                spTypesOfProblem.SetSelection(index);
            }

            if (ViewModel.CausesOfProblem != null)
			{
				int index = 0;
                if (ViewModel.SelectedCauseOfProblem != null)
                {
                    index = ViewModel.CausesOfProblem.IndexOf(ViewModel.SelectedCauseOfProblem);
                }
				spCausesOfProblem.SetSelection(index);
			}

            if (ViewModel.Resolutions != null)
            {
                int index = 0;
                if (ViewModel.SelectedResolution != null)
                {
                    index = ViewModel.Resolutions.IndexOf(ViewModel.SelectedResolution);
                }
                spResolutions.SetSelection(index);
            }
		}

        /// <summary>
        /// Only the base call runs here; all view setup happens in OnCreateView, because it needs
        /// the inflated layout.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// The binding context must exist before BindingInflate and before Init.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);
            // With a null parent, the view is returned unattached, and the fragment framework adds
            // it to the container.
            var view = this.BindingInflate(Resource.Layout.fragment_resolution, null);
            // Init must follow inflation, because it finds the tab buttons and spinners by id in
            // the returned view.
            Init(view);
            return view;
        }

        public override void OnDestroyView()
        {
            // The null check makes the removal run only when Init stored a handler, and only once
            // per subscription.
            if (_propertyChangedHandler != null)
            {
                ViewModel.PropertyChanged -= _propertyChangedHandler;
                // Clearing the field means a repeated OnDestroyView does nothing, and the next
                // OnCreateView stores a new handler.
                _propertyChangedHandler = null;
            }
            base.OnDestroyView();
        }
    }
}
