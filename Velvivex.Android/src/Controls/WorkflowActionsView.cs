/*
 * Toolbar strip that turns a list of workflow actions into a row of buttons, one for each action
 * whose code is not "Cancel". Assigning WorkflowActions rebuilds the row at once. A tap runs
 * ButtonClick with that action's code, and the command is looked up at tap time, so it can be set
 * after the list.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Android.App;
using Android.OS;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Velvivex.Android.Extensions;
using Velvivex.Core.Models;
using Velvivex.Android;
using MvvmCross.Commands;

namespace Velvivex.Android.Controls
{
    public class WorkflowActionsView : LinearLayout
    {
        private LinearLayout mContainer;

        #region properties
        List<WorkflowAction> mWorkflowActions;
        IMvxCommand mButtonClick;

        #endregion

        #region methods
        public WorkflowActionsView(Context context) : base(context)
        {
            Init(context);
        }

        public WorkflowActionsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context);
        }

        public WorkflowActionsView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context);
        }

        void Init(Context context)
        {
            // Inflates with attachToRoot true, so the layout becomes this view's child and the
            // container is found inside it.
            View view = LayoutInflater.FromContext(context).Inflate(Resource.Layout.custom_toolbar_workflow, this, true);
            mContainer = view.FindViewById<LinearLayout>(Resource.Id.toolbar_container);
        }

        void RefreshUi()
        {
            // A null list hides the whole view, while an empty list keeps it visible with no
            // buttons.
            if (WorkflowActions != null)
            {
                // Clears the earlier buttons so that reassigning the list does not stack
                // duplicates.
                mContainer.RemoveAllViews();

                this.Visibility = ViewStates.Visible;

                foreach (var item in WorkflowActions)
                {
                    // Actions whose code is exactly "Cancel" get no button, because the match is
                    // case-sensitive.
                    if (!item.ActionCode.Equals("Cancel"))
                    {
                        // Inflated without a parent, and the AddView call below attaches it to the
                        // container.
                        View actionView = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.item_workflow_button, null, false);
                        var button = actionView.FindViewById<LinearLayout>(Resource.Id.button_container);
                        actionView.FindViewById<TextView>(Resource.Id.textview_name).Text = item.ActionName;
                        button.SetButtonEffectByFilter("#66000000");

                        // The handler captures this iteration's item, so each button sends its own
                        // ActionCode.
                        button.Click += (sender, e) =>
                        {
                            if (ButtonClick != null)
                                ((ICommand)ButtonClick).Execute(item.ActionCode);
                        };

                        // Set again on each pass, this right-aligns the buttons within the
                        // container.
                        mContainer.SetGravity(GravityFlags.Right);

                        mContainer.AddView(actionView);
                    }
                }
            }
            else
            {
                this.Visibility = ViewStates.Gone;
            }
        }
        #endregion

        public List<WorkflowAction> WorkflowActions
        {
            get { return mWorkflowActions; }
            set
            {
                mWorkflowActions = value;
                RefreshUi();
            }
        }

        public IMvxCommand ButtonClick
        {
            get { return mButtonClick; }
            set
            {
                mButtonClick = value;
            }
        }
    }


}
