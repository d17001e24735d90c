/*
 * Shows the claim list with keyword search and loads further pages when the user scrolls to the
 * end. OnScroll only records whether the last row is visible. OnScrollStateChanged acts on that
 * once scrolling stops and calls LoadMore behind an isLoading flag, so loads do not overlap. The
 * view model gets this fragment as its IClaimListView in OnCreate and has its messengers
 * unregistered in OnDestroy.
 */
using System;

using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Views;
using Velvivex.Android.Controls;
using Velvivex.Android.Extensions;
using Velvivex.Android.Views.Dialogs;
using Velvivex.Core;
using Velvivex.Core.Enums;
using Velvivex.Core.Models;
using Velvivex.Core.ViewModels;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

using AndroidX.Fragment.App;

namespace Velvivex.Android.Views.Fragments
{
    public class ClaimListFragment : BaseFragment<ClaimListViewModel>, IClaimListView, global::Android.Widget.AbsListView.IOnScrollListener
    {
        private int currentFirstVisibleItem;
        private int currentVisibleItemCount;
        /// <summary>
        /// OnScroll sets this when the last row is visible, and it is cleared when a load starts,
        /// so one scroll to the end triggers at most one load.
        /// </summary>
        private bool canLoadMore = false;
        private bool isLoading = false;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);           
            ViewModel.View = this;
        }

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);

            var view = this.BindingInflate(Resource.Layout.view_claim_list, null);
            Init(view);

            return view;
        }

        private void Init(global::Android.Views.View view)
        {
            var txtKeyword = view.FindViewById<global::Android.Widget.EditText>(Resource.Id.txtKeyword);
            txtKeyword.EditorAction += (s, e) =>
            {
                // The keyboard's Search action on txtKeyword runs SearchClickCommand.
                if (e.ActionId == global::Android.Views.InputMethods.ImeAction.Search)
                {
                    ViewModel.SearchClickCommand.Execute();
                }
            };

            var masterClaimsLv = view.FindViewById<MvvmCross.Platforms.Android.Binding.Views.MvxListView>(Resource.Id.lvMasterClaimsList);
            masterClaimsLv.SetOnScrollListener(this);
        }

        public override void OnDestroy()
        {
            // Pairs with the ViewModel.View assignment in OnCreate: the view model's messenger
            // registrations end when this fragment is destroyed.
            ViewModel.UnRegisterMessengers();
            base.OnDestroy();
        }

        public void HideKeyboard()
        {
            Activity.HideKeyboardFromWindow();
        }

        public void OnScroll(global::Android.Widget.AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
            currentFirstVisibleItem = firstVisibleItem;
            currentVisibleItemCount = visibleItemCount;

            // Example: first row 10, with 5 visible and 15 in total, gives 10 + 5 == 15, so more
            // can load. An empty list gives 0 + 0 == 0 and also sets the flag, which is why the
            // idle check also requires a visible count above 0.
            if (firstVisibleItem + visibleItemCount == totalItemCount)
            {
                canLoadMore = true;
                return;
            }

            canLoadMore = false;
        }

        public async void OnScrollStateChanged(global::Android.Widget.AbsListView view, [global::Android.Runtime.GeneratedEnum] global::Android.Widget.ScrollState scrollState)
        {
            if (scrollState == global::Android.Widget.ScrollState.Idle)
            {
                if (currentVisibleItemCount > 0 && canLoadMore == true && isLoading == false)
                {
                    // The flags are set before the await, so scroll callbacks that arrive during
                    // the load cannot start a second one.
                    isLoading = true;
                    canLoadMore = false;
                    await ViewModel.LoadMore();
                    isLoading = false;
                }
            }
        }
    }
}
