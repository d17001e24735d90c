/*
 * Spinner that lets the user pick several strings at once: tapping it opens a dialog of
 * checkboxes, and each check or uncheck flips a flag in a bool array and hands the item to a bound
 * command. The ItemsSource and SelectedItems setters both rebuild the items list and flags through
 * SetItems. Only the SelectedItems setter changes the text shown while closed, so the summary
 * changes only when a new selection is assigned.
 */
using Android.App;
using Android.Content;
using Android.Util;
using Android.Widget;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Velvivex.Android.Controls
{
    public class MultiSpinner : Spinner, IDialogInterfaceOnMultiChoiceClickListener
    {
        Context _context;
        List<string> items;
        /// <summary>
        /// Parallel to items: selected[i] is the checked state of items[i], and the dialog is given
        /// it as the initial checked states.
        /// </summary>
        bool[] selected;
        List<string> mItemsSource = new List<string>();
        List<string> mSelectedItems;
        IMvxCommand mHandleItemSelected;
        /// <summary>
        /// Shown as the only spinner entry when SelectedItems is null or empty.
        /// </summary>
        string defaultText = "Show All";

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

        /// <summary>
        /// Multi-choice callback where which is the row index into items. Both branches record the
        /// new state and pass the item text, not the state, to HandleItemSelected, so the command
        /// gets the same argument for a check and an uncheck.
        /// </summary>
        public void OnClick(IDialogInterface dialog, int which, bool isChecked)
        {
            var item = items[which];

            if (isChecked)
            {
                selected[which] = true;

                if (HandleItemSelected != null) 
                    ((ICommand)HandleItemSelected).Execute(item);
            }
            else
            {
                selected[which] = false;

                if (HandleItemSelected != null)
                    ((ICommand)HandleItemSelected).Execute(item);
            }
        }

        /// <summary>
        /// Click callback for the dialog's Ok button, which closes the dialog by cancelling it.
        /// </summary>
        public override void OnClick(IDialogInterface dialog, int which)
        {
            dialog.Cancel();
        }

        /// <summary>
        /// Replaces the normal dropdown. items starts null and is filled only by the ItemsSource or
        /// SelectedItems setters, so one of them must run before a tap.
        /// </summary>
        public override bool PerformClick()
        {
            var builder = new AlertDialog.Builder(_context);

            builder.SetMultiChoiceItems(items.ToArray(), selected, this);

            builder.SetPositiveButton("Ok", this);
            
            builder.Show();

            return true;
        }

        /// <summary>
        /// Rebuilds selected by membership. For example, items [A, B, C] with selectedItems [C]
        /// gives [false, false, true]. A null items list gives an empty array, and a null
        /// selectedItems leaves every flag false.
        /// </summary>
        public void SetItems(List<string> items, List<string> selectedItems)
        {
            int selectedCount = items?.Count ?? 0;
            this.items = items;
            selected = new bool[selectedCount];

            if (items != null && selectedItems != null)
            {
                for (int i = 0; i < selectedCount; i++)
                {
                    var item = items[i];
                    if (selectedItems.Contains(item)) 
                    {
                        selected[i] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a one-entry adapter so the closed spinner shows a single line. For example, [A,
        /// B] appends to "A, B, " and cutting the last two characters gives "A, B".
        /// </summary>
        private void setText(List<string> selectedItems)
        {
            if (selectedItems == null || selectedItems.Count == 0)
            {
                var adapterNull = new ArrayAdapter<string>(_context, Resource.Layout.support_simple_spinner_dropdown_item, Resource.Id.textview_name, new[]
                    {
                        defaultText
                    });
                this.Adapter = adapterNull;
            }
            else
            {
                var allselected = new Java.Lang.StringBuffer();

                for (int i = 0; i < selectedItems.Count; i++)
                {
                    allselected.Append(selectedItems[i]);
                    allselected.Append(", ");
                }

                var listAll = allselected.ToString();

                if (listAll.Length > 2)
                {
                    listAll = listAll.Substring(0, listAll.Length - 2);
                }

                var adapter = new ArrayAdapter<string>(_context, Resource.Layout.support_simple_spinner_dropdown_item, Resource.Id.textview_name, new[]
                    {
                        listAll
                    });
                this.Adapter = adapter;
            }
        }

        public List<string> ItemsSource
        {
            get
            {
                return mItemsSource;
            }
            set
            {
                mItemsSource = value ?? new List<string>();
                SetItems(mItemsSource, SelectedItems);
            }
        }

        public List<string> SelectedItems
        {
            get
            {
                return mSelectedItems;
            }
            set
            {
                // Runs before the null check, because setText itself treats null as no selection
                // and shows defaultText.
                setText(value);
                mSelectedItems = value ?? new List<string>();
                SetItems(ItemsSource, mSelectedItems);
            }
        }

        public IMvxCommand HandleItemSelected
        {
            get
            {
                return mHandleItemSelected;
            }
            set
            {
                mHandleItemSelected = value;
            }
        }
    }
}
