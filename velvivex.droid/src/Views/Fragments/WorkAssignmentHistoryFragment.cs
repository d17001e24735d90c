/*
 * Shows the work assignment history list with a bound header and footer. It also acts as the view
 * model's IWorkAssignmentHistoryView, so the view model can open and close the breakdown dialog.
 * OnCreate gives the fragment to the view model before OnCreateView builds the layout and Init
 * sets up the tab buttons and the list.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using velvivex.core.ViewModels;
using velvivex.droid.Extensions;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using velvivex.droid.Controls;
using velvivex.core.Consts;
using velvivex.droid.Views.Dialogs;

namespace velvivex.droid.Views.Fragments     
{
    public class WorkAssignmentHistoryFragment : BaseFragment<WorkAssignmentHistoryViewModel>, IWorkAssignmentHistoryView
    {
        /// <summary>
        /// The last dialog that ShowBreakdownPopup created; it is only touched inside RunOnUiThread
        /// callbacks.
        /// </summary>
        BreakdownDialog mDialog;

		void Init(View view)
        {
            // Init button color animation
            List<View> buttons = new List<View>();
            buttons.Add(view.FindViewById(Resource.Id.tblDetailsTab));
            buttons.Add(view.FindViewById(Resource.Id.tblAttachmentTab));
            buttons.Add(view.FindViewById(Resource.Id.tblCommentTab));

            buttons.SetButtonEffectsByFilter("#66000000");

			var headerView = this.BindingInflate(Resource.Layout.list_view_header_workassignment, null);
            var footerView = this.BindingInflate(Resource.Layout.list_view_footer, null);

            view.FindViewById<HeaderAndFooterListView>(Resource.Id.lstWorkAssignment).Setup(headerView,footerView);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Gives the view model its reference to this fragment, before any layout exists.
            ViewModel.View = this;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.fragment_workassignmenthistory, null);
            Init(view);
            return view;
        }

        public void ShowBreakdownPopup()
        {
            // Any earlier dialog is dismissed first. Both steps go through RunOnUiThread in call
            // order, so mDialog is replaced only after the old dialog is closed. The new dialog
            // shares this fragment's view model.
            HideBreakdownPopup();
            Activity.RunOnUiThread(() =>
            {
                mDialog = new BreakdownDialog() { ViewModel = ViewModel };
                mDialog.Show(ChildFragmentManager, "BreakdownDialog");
            });
        }
        public void HideBreakdownPopup()
        {
            Activity.RunOnUiThread(() =>
            {
                if(mDialog != null)
                {
                    mDialog.Dismiss();
                }
            });
        }
    }
}
