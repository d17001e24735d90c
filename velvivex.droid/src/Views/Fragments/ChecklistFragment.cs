/*
 * Shows a checklist picker whose spinner follows the view model's SelectedChecklist, next to the
 * usual tab buttons. Init attaches a PropertyChanged handler that moves the spinner whenever the
 * selection changes, then sets the starting position once. OnDestroyView detaches the handler, so
 * a destroyed view's spinner is no longer updated.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Android.OS;
using Android.Views;
using velvivex.core.ViewModels;
using MvvmCross.Core.ViewModels;
using velvivex.droid.Extensions;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V4;

namespace velvivex.droid.Views.Fragments
{
    public class ChecklistFragment : BaseFragment<ChecklistViewModel>
    {
        /// <summary>
        /// Kept so this exact delegate can be removed later, since an inline lambda could not be
        /// unsubscribed.
        /// </summary>
        PropertyChangedEventHandler _propertyChangedHandler;

        void Init(View view)
        {
            // Init button color animation
            List<View> buttons = new List<View>();
            buttons.Add(view.FindViewById(Resource.Id.tblDetailsTab));
            buttons.Add(view.FindViewById(Resource.Id.tblAttachmentTab));
            buttons.Add(view.FindViewById(Resource.Id.tblCommentTab));

            buttons.SetButtonEffectsByFilter("#66000000");

            var spChecklists = view.FindViewById<MvxSpinner>(Resource.Id.spChecklists);

			// Removes a handler left from an earlier Init, so a re-created view does not end up
			// with two subscribers.
			if (_propertyChangedHandler != null)
				ViewModel.PropertyChanged -= _propertyChangedHandler;
			_propertyChangedHandler = (sender, e) =>
			{
				switch (e.PropertyName)
				{
					case nameof(ViewModel.SelectedChecklist):
						// The position is looked up by the checklist's ObjectName in
						// ChecklistNames. A null selection falls back to position 0, and so does a
						// name missing from the list, where IndexOf returns -1.
						int index = 0;
						if (ViewModel.SelectedChecklist != null)
						{
							index = ViewModel.ChecklistNames.IndexOf(ViewModel.SelectedChecklist.ObjectName);
							if (index < 0) index = 0;
						}
						spChecklists.SetSelection(index);
						break;
				}
			};
			ViewModel.PropertyChanged += _propertyChangedHandler;

			// Repeats the lookup once at creation, because no change event fires for a selection
			// that was already set.
			if (ViewModel.Checklists != null)
			{
				int index = 0;
				if (ViewModel.SelectedChecklist != null)
				{
					index = ViewModel.ChecklistNames.IndexOf(ViewModel.SelectedChecklist.ObjectName);
					if (index < 0) index = 0;
				}
				spChecklists.SetSelection(index);
			}
		}

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnDestroyView()
        {
            if (_propertyChangedHandler != null && ViewModel != null)
                ViewModel.PropertyChanged -= _propertyChangedHandler;
            _propertyChangedHandler = null;
            base.OnDestroyView();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.fragment_checklist, null);
            Init(view);
            return view;
        }
    }
}
