/*
 * Shows a list of workflow action buttons: assigning WorkflowActions rebuilds the rows, and a tap
 * on a row runs ButtonClick with that action's code. A null list hides the whole view instead of
 * rebuilding.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using velvivex.core.Models;
using velvivex.core.Models.Enums;
using velvivex.droid.Views.Fragments;
using MvvmCross.Core.ViewModels;
using velvivex.droid.Extensions;

namespace velvivex.droid.Controls
{
    public class WorkflowActionsView : LinearLayout
    {
        LinearLayout mContainer;
        List<WorkflowAction> mWorkflowActions;
        IMvxCommand mButtonClick;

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
            var view = LayoutInflater.FromContext(context).Inflate(Resource.Layout.view_workflowaction, this, true);
            mContainer = view.FindViewById<LinearLayout>(Resource.Id.container);
        }

        void RefreshUi()
        {
            // An empty list still counts as non-null: the view becomes visible with no rows.
            if (WorkflowActions != null)
            {
                // Old rows are removed only on this branch, so a null assignment hides the view
                // but keeps its previous rows.
                mContainer.RemoveAllViews();
                Visibility = ViewStates.Visible;
                foreach (var item in WorkflowActions)
                {
                    // Actions whose code is exactly Cancel get no button; the match is
                    // case-sensitive.
                    if (!item.ActionCode.Equals("Cancel"))
                    {
                        View view = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.item_workflow_action, null, false);
                        View buttonClick = view.FindViewById<LinearLayout>(Resource.Id.layoutBase);
                        view.FindViewById<TextView>(Resource.Id.txtLabel).Text = item.ActionName;

                        buttonClick.SetButtonEffectByFilter("#66000000");
                        // Each foreach iteration has its own item variable, so every handler sends
                        // its own action's code.
                        buttonClick.Click += (sender, e) =>
                        {
                            ButtonClick?.Execute(item.ActionCode);

                        };
                        mContainer.AddView(view);
                    }
                }
            }
            else
            {
                Visibility = ViewStates.Gone;
            }
        }

        public List<WorkflowAction> WorkflowActions
        {
            get { return mWorkflowActions; }
            // Every assignment rebuilds the rows, even with the same list.
            set
            {
                mWorkflowActions = value;
                RefreshUi();
            }
        }
        /// <summary>
        /// Read at tap time, so it may be assigned after the rows are built.
        /// </summary>
        public IMvxCommand ButtonClick
        {
            get { return mButtonClick; }
            set { mButtonClick = value; }
        }
    }
}
