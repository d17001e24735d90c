/*
 * Spinner that opens a multi-choice dialog instead of a drop-down. items and selected are
 * parallel: SetItems rebuilds the checked flags from the selected names, the dialog shows and
 * edits those flags, and every check or uncheck sends the item's name to HandleItemSelected. The
 * closed spinner shows a single row, the selected names joined by commas or the default text when
 * none are selected, and that row changes only when SelectedItems is assigned.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.refractored.controls;
using velvivex.core.Models;
using velvivex.core.Models.Enums;
using velvivex.droid.Views.Fragments;
using MvvmCross.Core.ViewModels;

namespace velvivex.droid.Controls
{
    public class MultiSpinner : Spinner, IDialogInterfaceOnMultiChoiceClickListener
    {
        List<string> items;
        /// <summary>
        /// Checked flag for each index of items, same length as items after SetItems.
        /// </summary>
        bool[] selected;

        private Context _context;
        /// <summary>
        /// Shown when no items are selected.
        /// </summary>
        string defaultText = "Show All";
        List<string> mItemsSource = new List<string>();
        List<string> mSelectedItems;
        IMvxCommand mHandleItemSelected;

        public MultiSpinner(Context context) : base(context)
        {
            _context = context;
        }

        public MultiSpinner(Context context, IAttributeSet arg1) : base(context, arg1)
        {
            _context = context;
        }

        public MultiSpinner(Context context, IAttributeSet arg1, int arg2) : base(context, arg1, arg2)
        {
            _context = context;
        }

        public void OnClick(IDialogInterface dialog, int which, bool isChecked)
        {
            // Both branches execute the command with the same name, so the command is told only
            // which item changed, not whether it is now checked.
            var name = items[which];
            if (isChecked)
            {
                selected[which] = true;
                if (HandleItemSelected != null)
                    HandleItemSelected.Execute(name);
            }
            else
            {
                selected[which] = false;
                if (HandleItemSelected != null)
                    HandleItemSelected.Execute(name);
            }
        }

        /// <summary>
        /// Positive button handler: closes the dialog; selections were already applied on each
        /// click.
        /// </summary>
        public override void OnClick(IDialogInterface dialog, int which)
        {
            dialog.Cancel();
        }

        public override bool PerformClick()
        {
            var builder = new global::Android.App.AlertDialog.Builder(_context);
            // items must be set before the first tap; the dialog's check marks start from
            // selected.
            builder.SetMultiChoiceItems(items.ToArray(), selected, this);
            builder.SetPositiveButton("Ok", this);
            builder.Show();
            return true;
        }

        /// <summary>
        /// Names match by string equality; selected names not in items are ignored, and null
        /// selectedItems leaves every flag false.
        /// </summary>
        public void SetItems(List<string> items, List<string> selectedItems)
        {
            this.items = items;
            selected = new bool[items.Count];
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                if (selectedItems != null && selectedItems.Contains(item))
                {
                    selected[i] = true;
                }
            }
        }

        void setText(List<string> selectedItems)
        {
            if (selectedItems == null || selectedItems.Count == 0)
            {
                var adapter = new ArrayAdapter<string>(_context, Resource.Layout.row_multispinner_display, Resource.Id.text1, new string[] { defaultText });
                Adapter = adapter;
            }
            else
            {
                // Example: [A, B] builds "A, B, " and the trailing separator is cut to give "A,
                // B".
                var bstr = new Java.Lang.StringBuffer();
                for (var i = 0; i < selectedItems.Count; i++)
                {
                    bstr.Append(selectedItems[i]);
                    bstr.Append(", ");
                }

                string result = bstr.ToString();
                if (result.Length > 2)
                    result = result.Substring(0, result.Length - 2);

                var adapter = new ArrayAdapter<string>(_context, Resource.Layout.row_multispinner_display, Resource.Id.text1, new string[] { result });
                Adapter = adapter;
            }
        }

        public List<string> ItemsSource
        { 
            get { return mItemsSource; }
            set 
            {
                // Null becomes an empty list, then flags are rebuilt against the current
                // selection.
                mItemsSource = value != null ? value : new List<string>();
                SetItems(mItemsSource, SelectedItems);
            }
        }

        public List<string> SelectedItems
        { 
            get { return mSelectedItems; }
            set 
            {
                // Display text is set from the raw value, so null shows the default text.
                setText(value);
                mSelectedItems = value != null ? value : new List<string>();
                SetItems(ItemsSource, mSelectedItems); 
            }
        }

        public IMvxCommand HandleItemSelected
        { 
            get { return mHandleItemSelected; }
            set { mHandleItemSelected = value; }
        }
    }
}
