/*
 * Shows a job's comments in a list whose bound header holds the comment entry box, next to the
 * usual tab buttons. Init sets up the list and makes the keyboard's Send action run the view
 * model's send command.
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
using Android.Widget;

namespace velvivex.droid.Views.Fragments
{
    public class CommentFragment : BaseFragment<CommentViewModel>
    {
        HeaderAndFooterListView mCommentLv;

        void Init(View view)
        {
            // Init button color animation
            List<View> buttons = new List<View>();
            buttons.Add(view.FindViewById(Resource.Id.tblDetailsTab));
            buttons.Add(view.FindViewById(Resource.Id.tblAttachmentTab));
            buttons.Add(view.FindViewById(Resource.Id.tblCommentTab));

            buttons.SetButtonEffectsByFilter("#66000000");

            // The header is inflated through the binding layer, so its fields are bound to this
            // view model. The EditText lives in the header layout, so it is found there and not in
            // view.
            var headerView = this.BindingInflate(Resource.Layout.list_view_header_comment, null);
            var footerView = this.BindingInflate(Resource.Layout.list_view_footer, null);
            var edtCommentContent = headerView.FindViewById<EditText>(Resource.Id.edtCommentContent);

            mCommentLv = view.FindViewById<HeaderAndFooterListView>(Resource.Id.lstComments);
            mCommentLv.Setup(headerView, footerView);


			edtCommentContent.EditorAction += (sender, e) =>
			{
				// Only the Send action runs SendClickCommand; other editor actions do nothing in
				// this handler.
				if (e.ActionId == Android.Views.InputMethods.ImeAction.Send)
				{
					ViewModel.SendClickCommand.Execute();
				}
			};
		}

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.fragment_comment, null);
            Init(view);
            return view;
        }
    }
}
