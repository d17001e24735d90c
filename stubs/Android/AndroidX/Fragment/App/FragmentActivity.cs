// Stand-in for AndroidX.Fragment.App.FragmentActivity (Xamarin.AndroidX.Fragment): an activity whose lifecycle
// carries its fragments along; Back pops the fragment back stack first.
using Android.App;
using Android.OS;

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity
    {
        FragmentManager fragments;

        public FragmentActivity()
        {
        }

        public FragmentManager SupportFragmentManager => fragments ??= new FragmentManager(this, null);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SupportFragmentManager.Dispatch(1);
        }

        protected override void OnStart()
        {
            base.OnStart();
            SupportFragmentManager.Dispatch(2);
        }

        protected override void OnResume()
        {
            base.OnResume();
            SupportFragmentManager.Dispatch(3);
        }

        protected override void OnPause()
        {
            SupportFragmentManager.Dispatch(2);
            base.OnPause();
        }

        protected override void OnStop()
        {
            SupportFragmentManager.Dispatch(1);
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            SupportFragmentManager.Dispatch(0);
            base.OnDestroy();
        }

        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStackImmediate())
                base.OnBackPressed();
        }
    }
}
