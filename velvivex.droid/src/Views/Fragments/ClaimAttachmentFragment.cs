/*
 * Inflates the claim attachment layout with MvvmCross bindings; Init adds no code, so all
 * behaviour comes from the layout's bindings.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using velvivex.droid.Extensions;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;

namespace velvivex.droid.Views.Fragments
{
    [Register("velvivex.droid.Views.Fragments.ClaimAttachmentFragment")]
    public class ClaimAttachmentFragment : BaseFragment
    {
        void Init(View view)
        {
            
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The binding context must be set before BindingInflate binds the layout to this
            // fragment's view model.
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.fragment_claim_attchment, null);

            Init(view);

            return view;
        }
    }
}
