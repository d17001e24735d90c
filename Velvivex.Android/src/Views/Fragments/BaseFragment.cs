/*
 * Defines the two base fragments that every screen fragment here derives from: one plain and one
 * generic over a BaseSubViewModel view model. Both retain their instance across configuration
 * changes. After the view is created, both set up keyboard hiding on an llKeyboardView if the
 * layout has one. The two classes repeat the same logic, so a change to one belongs in the other
 * as well.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;

using Velvivex.Android.Extensions;
using Velvivex.Core;
using Velvivex.Core.Enums;
using Velvivex.Core.ViewModels;

using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

using System.Collections.Generic;

namespace Velvivex.Android.Views.Fragments
{
    public class BaseFragment : MvxFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // A retained instance keeps its fields and subscriptions across rotation, so
            // OnCreateView can run again on the same object.
            RetainInstance = true;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Layouts without llKeyboardView get no keyboard-hiding setup.
            var keyboardView = view.FindViewById(Resource.Id.llKeyboardView);
            if (keyboardView != null)
            {
                keyboardView.SetupHideKeyboard(Activity, GetIgnoredViews());
            }
        }

        /// <summary>
        /// Lists views the keyboard-hiding setup should leave alone. It returns null by default,
        /// and subclasses can override it.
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

            var keyboardView = view.FindViewById(Resource.Id.llKeyboardView);
            if (keyboardView != null)
            {
                keyboardView.SetupHideKeyboard(Activity, GetIgnoredViews());
            }
        }

        protected virtual List<View> GetIgnoredViews()
        {
            return null;
        }
    }
}
