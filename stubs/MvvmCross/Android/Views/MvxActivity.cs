// Stand-in for MvvmCross.Platforms.Android.Views.MvxActivity / MvxActivity<TViewModel> of MvvmCross 9.0: an
// AppCompat activity with a view model. On create it takes the view model from the request the presenter stored
// for its intent, or, when a plain intent started it, has the loader make a fresh one; the view model becomes the
// binding context's data context and OnViewModelSet runs. SetContentView(layout) inflates with binding. The
// lifecycle goes on to the view model (created, appearing, appeared, disappearing, disappeared, destroy).
using System;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    public interface IMvxAndroidView : IMvxBindingContextOwner
    {
        IMvxViewModel ViewModel { get; set; }
    }

    public class MvxActivity : AppCompatActivity, IMvxAndroidView
    {
        private IMvxViewModel mViewModel;

        protected MvxActivity()
        {
            BindingContext = new MvxAndroidBindingContext(this, this);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public IMvxViewModel ViewModel
        {
            get => mViewModel;
            set
            {
                mViewModel = value;
                BindingContext.DataContext = value;
                OnViewModelSet();
            }
        }

        /// <summary>The view-model type made for a plain intent (MvxActivity&lt;T&gt; gives T).</summary>
        protected virtual Type ViewModelType => null;

        protected virtual void OnViewModelSet()
        {
        }

        public override void SetContentView(int layoutResID) => SetContentView(this.BindingInflate(layoutResID, null));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            if (mViewModel == null)
                ViewModel = MvxAndroidViewPresenter.LoadViewModel(Intent, ViewModelType);
            base.OnCreate(savedInstanceState);
            mViewModel?.ViewCreated();
        }

        protected override void OnStart()
        {
            base.OnStart();
            mViewModel?.ViewAppearing();
        }

        protected override void OnResume()
        {
            base.OnResume();
            mViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            mViewModel?.ViewDisappearing();
            base.OnPause();
        }

        protected override void OnStop()
        {
            mViewModel?.ViewDisappeared();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            mViewModel?.ViewDestroy(IsFinishing);
            BindingContext.ClearAllBindings();
        }
    }

    public class MvxActivity<TViewModel> : MvxActivity where TViewModel : class, IMvxViewModel
    {
        protected MvxActivity()
        {
        }

        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }

        protected override Type ViewModelType => typeof(TViewModel);
    }
}
