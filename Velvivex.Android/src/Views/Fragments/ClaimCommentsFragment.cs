/*
 * Shows the claim comment layout and lets the keyboard's Send action on txtBody run
 * SendClickCommand on the claim view model.
 */
using Android.OS;
using Android.Views;

using Velvivex.Core;
using Velvivex.Core.Enums;
using Velvivex.Core.ViewModels;

using MvvmCross.Core;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

using AndroidX.Fragment.App;

namespace Velvivex.Android.Views.Fragments
{
    public class ClaimCommentsFragment : BaseFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);

            var view = this.BindingInflate(Resource.Layout.view_claim_comment, null);
            Init(view);

            return view;
        }

        private void Init(global::Android.Views.View view)
        {
            var txtBody = view.FindViewById<global::Android.Widget.EditText>(Resource.Id.txtBody);
            // This handler acts only on ImeAction.Send and ignores every other action id.
            txtBody.EditorAction += (s, e) =>
            {
                if (e.ActionId == global::Android.Views.InputMethods.ImeAction.Send)
                {
                    // ViewModel is untyped here because this class derives from the plain
                    // BaseFragment. When it is not a CreateClaimViewModel, the Send action does
                    // nothing.
                    var viewModel = ViewModel as CreateClaimViewModel;

                    if (viewModel != null)
                    {
                        viewModel.SendClickCommand.Execute();
                    }
                }
            };
        }
    }
}
