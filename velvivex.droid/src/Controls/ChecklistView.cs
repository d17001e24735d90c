/*
 * Displays a checklist model inside the inflated view_checklist layout: assigning Checklist stores
 * the model and calls RefreshUi, and a Done action from any of the three text-box editor handlers
 * runs ResponseClicked. Each constructor calls Init first, so mContainer is ready before any
 * property is assigned.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using velvivex.core.Models;
using velvivex.core.Models.Enums;
using velvivex.droid.Extensions;
using MvvmCross.Core.ViewModels;

namespace velvivex.droid.Controls
{
    public partial class ChecklistView : LinearLayout
    {
        LinearLayout mContainer;
        CheckList mChecklist;
        MvxCommand mResponseClicked;

        public ChecklistView(Context context) : base(context)
        {
            Init(context);
        }

        public ChecklistView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context);
        }

        public ChecklistView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context);
        }

        void Init(Context context)
        {
            // With this as root and attach true, the layout becomes this view's child and the
            // returned view is this control, so the lookup searches the new children.
            var view = LayoutInflater.FromContext(context).Inflate(Resource.Layout.view_checklist, this, true);
            mContainer = view.FindViewById<LinearLayout>(Resource.Id.container);
        }

        public CheckList Checklist
        {
            get { return mChecklist; }
            // Every assignment calls RefreshUi, with no check for a null or unchanged model.
            set 
            {
                mChecklist = value;
                RefreshUi();
            }
        }

        public MvxCommand ResponseClicked
        {
            get { return mResponseClicked; }
            set { mResponseClicked = value; }
        }

        /// <summary>
        /// Only the Done IME action runs the command; Handled stays false so the framework's
        /// default Done handling, such as hiding the keyboard, still happens.
        /// </summary>
        void ExtraSingleTextbox_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done && ResponseClicked != null)
                ResponseClicked.Execute();
            e.Handled = false;
        }

        void SingleTextbox_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done && ResponseClicked != null)
                ResponseClicked.Execute();
            e.Handled = false;
        }

        void MultipleTextbox_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done && ResponseClicked != null)
                ResponseClicked.Execute();
            e.Handled = false;
        }
    }
}
