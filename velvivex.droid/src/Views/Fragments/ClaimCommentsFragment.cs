/*
 * Inflates the bound claim comments layout and makes the keyboard's Send action on the comment
 * field run the claim view model's send command.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using velvivex.core.Resources;
using velvivex.core.ViewModels;
using velvivex.droid.Extensions;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;

namespace velvivex.droid.Views.Fragments
{
    [Register("velvivex.droid.Views.Fragments.ClaimCommentsFragment")]
    public class ClaimCommentsFragment : BaseFragment
    {
        void Init(View view)
        {
            // Only ImeAction.Send triggers sending; other editor actions do nothing here.
            view.FindViewById<EditText>(Resource.Id.etClaimComment).EditorAction += (sender, e) => 
            {
                if(e.ActionId == Android.Views.InputMethods.ImeAction.Send)
                {
                    // ViewModel is not typed here. With any view model other than
                    // CreateClaimViewModel the cast yields null, and Send does nothing.
                    var viewModel = ViewModel as CreateClaimViewModel;
                    if(viewModel != null)
                    {
                        viewModel.SendClickCommand.Execute();
                    }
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
            var view = this.BindingInflate(Resource.Layout.fragment_claim_comments, null);

            Init(view);

            return view;
        }
    }
}
