/*
 * Two base fragments, one plain and one typed to a BaseSubViewModel, with the same behaviour. Each
 * keeps its instance across activity recreation, and once its view exists it sets up keyboard
 * hiding on a drawerRoot view if the layout has one. Subclasses pick the views to exclude by
 * overriding GetIgnoredViews.
 */
using Android.Views;
using Android.OS;
using MvvmCross.Droid.Support.V4;
using System.Collections.Generic;
using velvivex.droid.Controls;
using velvivex.droid.Extensions;
using velvivex.core.ViewModels;

namespace velvivex.droid.Views.Fragments
{
    public class BaseFragment : MvxFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The fragment object survives recreation of the host activity instead of being
            // rebuilt.
            RetainInstance = true;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var rootView = view.FindViewById(Resource.Id.drawerRoot);
            // Layouts without a drawerRoot view skip keyboard handling entirely.
            if (rootView != null)
            {
                rootView.SetupHideKeyboard(Activity, GetIgnoredViews());
            }
        }

        /// <summary>
        /// The base returns null, which is what SetupHideKeyboard receives unless a subclass
        /// overrides this to list views that should be left out.
        /// </summary>
        protected virtual List<View> GetIgnoredViews()
        {
            return null;
        }
    }

    public class BaseFragment<T> : MvxFragment<T> where T : BaseSubViewModel
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RetainInstance = true;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var rootView = view.FindViewById(Resource.Id.drawerRoot);
            if (rootView != null)
            {
                rootView.SetupHideKeyboard(Activity, GetIgnoredViews());
            }
        }

        /// <summary>
        /// Same override hook as in the non-generic base.
        /// </summary>
        protected virtual List<View> GetIgnoredViews()
        {
            return null;
        }
    }
}
