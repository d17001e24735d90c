/*
 * A LinearLayout that inflates its item layout into itself and holds a checklist model and a
 * command. Setting Checklist stores the model and calls RefreshUi to redraw. Each of the three
 * editor-action handlers runs ResponseClicked when the keyboard reports Done, and leaves the event
 * unhandled so the text view's own handling still runs.
 */
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Velvivex.Core.Models;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;

namespace Velvivex.Android.Controls
{
    public partial class ChecklistView : LinearLayout
    {
        #region Constructors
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
            // With attachToRoot true, the inflated views become children of this control and
            // Inflate returns this control, so the lookup below searches this control's own tree.
            var view = LayoutInflater.FromContext(context).Inflate(Resource.Layout.layout_checklist_item, this, true);

            mContainer = view.FindViewById<LinearLayout>(Resource.Id.list_container);
        }
        #endregion

        #region Variables

        /// <summary>
        /// Container found in the inflated layout; FindViewById returns null if the layout has no
        /// view with that id.
        /// </summary>
        LinearLayout mContainer;
        CheckList mChecklist;
        MvxCommand mResponseClicked;
        #endregion

        public CheckList Checklist
        {
            get { return mChecklist; }
            set
            {
                mChecklist = value;
                // RefreshUi runs on every assignment, including null or the same model assigned
                // again.
                RefreshUi();
            }
        }

        public MvxCommand ResponseClicked
        {
            get
            {
                return mResponseClicked;
            }
            set
            {
                mResponseClicked = value;
            }
        }

        private void uiTextbox_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Only the Done IME action runs the command; Next, Go and other actions pass through
            // untouched.
            if (e.ActionId == global::Android.Views.InputMethods.ImeAction.Done)
            {
                // A null command is skipped, so the handler is harmless before ResponseClicked is
                // assigned.
                if (ResponseClicked != null)
                {
                    ResponseClicked.Execute();
                }
            }
            // Handled stays false even after the command runs, so the text view's default Done
            // behavior still takes place.
            e.Handled = false;
        }

        private void uiTextbox_EditorAction1(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == global::Android.Views.InputMethods.ImeAction.Done)
            {
                if (ResponseClicked != null)
                {
                    ResponseClicked.Execute();
                }
            }
            e.Handled = false;
        }

        private void uiTextbox_EditorAction2(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == global::Android.Views.InputMethods.ImeAction.Done)
            {
                if (ResponseClicked != null)
                {
                    ResponseClicked.Execute();
                }
            }
            e.Handled = false;
        }
    }
}
