// Stand-in for MvvmCross.Platforms.Android.Views.Fragments (IMvxFragmentView, MvxFragment, MvxFragment<T>,
// MvxFragmentExtensions) of MvvmCross 9.0: a fragment whose view model (set by whoever shows it) is its binding
// context's data context; BindingInflate binds its layouts; its lifecycle goes on to the view model.
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    /// <summary>
    /// The ViewModel setter makes the view model the binding context's data context, then calls
    /// OnViewModelSet. Each lifecycle override forwards to that view model, after the base call
    /// when entering a state and before it when leaving one, and skips it while none is set.
    /// Bindings are cleared when the view is destroyed, before ViewDestroy reaches the view model.
    /// </summary>
    public interface IMvxFragmentView : IMvxBindingContextOwner
    {
        IMvxViewModel ViewModel { get; set; }
    }

    public class MvxFragment : Fragment, IMvxFragmentView
    {
        public MvxFragment()
        {
            BindingContext = new MvxAndroidBindingContext(null, this);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public virtual IMvxViewModel ViewModel
        {
            get => BindingContext.DataContext as IMvxViewModel;
            set
            {
                BindingContext.DataContext = value;
                OnViewModelSet();
            }
        }

        public virtual void OnViewModelSet()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ViewModel?.ViewCreated();
        }

        public override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        public override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        public override void OnDestroyView()
        {
            BindingContext.ClearAllBindings();
            base.OnDestroyView();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            ViewModel?.ViewDestroy();
        }
    }

    public class MvxFragment<TViewModel> : MvxFragment where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }

    public static class MvxFragmentExtensions
    {
        public static View BindingInflate(this IMvxFragmentView fragment, int resourceId, ViewGroup viewGroup)
            => ((IMvxBindingContextOwner)fragment).BindingInflate(resourceId, viewGroup);

        /// <summary>Layouts of this fragment inflate in the inflater's context.</summary>
        public static void EnsureBindingContextIsSet(this IMvxFragmentView fragment, LayoutInflater inflater)
        {
            if (fragment.BindingContext is MvxAndroidBindingContext context)
                context.Context = inflater.Context;
        }

        /// <summary>Layouts of this fragment inflate in its activity.</summary>
        public static void EnsureBindingContextIsSet(this IMvxFragmentView fragment)
        {
            if (fragment.BindingContext is MvxAndroidBindingContext context && context.Context == null)
                context.Context = (fragment as Fragment)?.Activity;
        }
    }
}
