/*
 * Shows the comment screen as a bound list: its header holds the comment input, and its footer is
 * the shared loading row. Pressing the keyboard's Send action in that input runs the view model's
 * SendClickCommand.
 */
using System.Collections.Generic;

using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;

using Velvivex.Android.Controls;
using Velvivex.Android.Extensions;
using Velvivex.Android.Views.Dialogs;
using Velvivex.Core;
using Velvivex.Core.Enums;
using Velvivex.Core.Models;
using Velvivex.Core.ViewModels;

using MvvmCross.Core;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

using AndroidX.Fragment.App;

namespace Velvivex.Android.Views.Fragments
{
    public class CommentFragment : BaseFragment<CommentViewModel>
    {
        private HeaderAndFooterListView mCommentLv;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);

            var view = this.BindingInflate(Resource.Layout.view_comment, null);
            Init(view);

            return view;
        }

        private void Init(global::Android.Views.View view)
        {
            // Gives the save, create and cancel buttons in the root layout the shared effect from
            // SetButtonEffectsByFilter.
            new List<global::Android.Views.View>()
                    {
                        view.FindViewById(Resource.Id.btnSave),
                        view.FindViewById(Resource.Id.btnCreate),
                        view.FindViewById(Resource.Id.btnCancel)
                    }
                    .SetButtonEffectsByFilter("#66000000");

            // Both are inflated through this fragment's binding context, so the header and footer
            // bind to CommentViewModel.
            var headerView = this.BindingInflate(Resource.Layout.view_list_header_comment, null);
            var footerView = this.BindingInflate(Resource.Layout.view_list_footer_loading, null);

            // txtBody belongs to the header layout, so it is looked up in headerView.
            var txtBody = headerView.FindViewById<global::Android.Widget.EditText>(Resource.Id.txtBody);
            mCommentLv = view.FindViewById<HeaderAndFooterListView>(Resource.Id.lvComments);
            mCommentLv.Setup(headerView, footerView);

            // Only ImeAction.Send runs the command; any other editor action is ignored by this
            // handler.
            txtBody.EditorAction += (s, e) =>
            {
                if (e.ActionId == global::Android.Views.InputMethods.ImeAction.Send)
                {
                    ViewModel.SendClickCommand.Execute();
                }
            };
        }
    }
}
