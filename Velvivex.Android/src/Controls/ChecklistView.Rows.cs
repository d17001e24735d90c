/*
 * Turns the bound checklist into Android widgets, one block per item, and wires each widget back
 * into the item's answer fields. RefreshUi rebuilds everything from scratch on each call, using
 * AddRemarksBox and TextBox for the optional remarks field and the free-text answer. A starting
 * answer comes first from fields already set on the item, then from the saved response, then from
 * the default response. Because of that order, a rebuild keeps edits in progress. The event
 * handlers write directly into the CheckListItem objects, which are the state these widgets share
 * with whatever reads the checklist afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views.InputMethods;
using Android.Widget;
using Velvivex.Core.Enums;
using Velvivex.Core.Models;

namespace Velvivex.Android.Controls
{
    public partial class ChecklistView
    {
        /// <summary>
        /// Builds one row per checklist item in mContainer: its description, then the answer its
        /// CheckListType asks for (radio buttons, a dropdown, check boxes or a text box) and, when
        /// HasSingleTextboxField is 1, a remarks box. The saved response, else the default one,
        /// is the starting answer; changes go to SelectedItemID, SelectedItemIDs and Remarks, which
        /// the view model submits. Done in a text box runs ResponseClicked.
        /// </summary>
        void RefreshUi()
        {
            // Clearing first means repeated refreshes never stack duplicate rows. With no
            // checklist or no items, the container is simply left empty.
            mContainer.RemoveAllViews();
            if (mChecklist?.CheckListItems == null)
                return;

            foreach (var item in mChecklist.CheckListItems)
            {
                var responses = item.ChecklistResponseSet?.ChecklistResponses ?? new List<ChecklistResponseSet.ChecklistResponse>();
                // Example: with no saved Response and a DefaultResponse whose ObjectID is "x",
                // saved is ["x"]. With neither, saved is an empty list.
                var saved = item.Response?.SelectedResponses?.Select(r => r.ObjectID).ToList()
                    ?? (item.DefaultResponse?.ObjectID != null ? new List<string> { item.DefaultResponse.ObjectID } : new List<string>());
                // ??= fills Remarks only when it is null, so text the user has typed survives a
                // rebuild.
                item.Remarks ??= item.Response?.Remarks;
                var mandatory = item.IsMandatoryField == (int)CheckListFieldIndicator.Yes ? " *" : "";
                mContainer.AddView(new TextView(Context) { Text = item.Description + mandatory });

                // A null CheckListType falls to the default branch, and so does any value not
                // listed here; both get a plain text box.
                switch (item.CheckListType ?? CheckListType.Textbox)
                {
                    case CheckListType.SingleChoice:
                        // An existing selection is kept, and saved is used only when there is
                        // none. If saved is empty, the selection stays null.
                        item.SelectedItemID ??= saved.FirstOrDefault();
                        var radios = new List<RadioButton>();
                        foreach (var response in responses)
                        {
                            // Checked is set before the handler is attached, so the initial state
                            // does not trigger it. Every radio in the row shares the same Id.
                            var radio = new RadioButton(Context, null) { Id = Resource.Id.radio, Text = response.ObjectName, Checked = response.ObjectID == item.SelectedItemID };
                            radio.CheckedChange += (sender, e) =>
                            {
                                if (!e.IsChecked)
                                    return;
                                item.SelectedItemID = response.ObjectID;
                                // The radios are not in a RadioGroup, so this handler unchecks the
                                // others itself. Each unchecked radio fires its own handler with
                                // IsChecked false, and that handler returns at the check above.
                                foreach (var other in radios.Where(r => r != radio))
                                    other.Checked = false;
                            };
                            radios.Add(radio);
                            mContainer.AddView(radio);
                        }
                        AddRemarksBox(item, uiTextbox_EditorAction1);
                        break;
                    case CheckListType.Dropdown:
                        item.SelectedItemID ??= saved.FirstOrDefault();
                        var spinner = new Spinner(Context)
                        {
                            Id = Resource.Id.sp_dropdown,
                            Adapter = new ArrayAdapter<string>(Context, Resource.Layout.support_simple_spinner_dropdown_item, Resource.Id.textview_name, responses.Select(r => r.ObjectName).ToArray())
                        };
                        // FindIndex gives -1 when no response matches, for example when
                        // SelectedItemID is null.
                        spinner.SetSelection(responses.FindIndex(r => r.ObjectID == item.SelectedItemID));
                        // The position indexes responses directly, because the adapter was built
                        // from responses in the same order.
                        spinner.ItemSelected += (sender, e) => item.SelectedItemID = responses[e.Position].ObjectID;
                        mContainer.AddView(spinner);
                        AddRemarksBox(item, uiTextbox_EditorAction1);
                        break;
                    case CheckListType.Multichoice:
                        // Assigns the list object itself, so the Add and Remove calls below change
                        // that same list on the item.
                        item.SelectedItemIDs ??= saved;
                        foreach (var response in responses)
                        {
                            var checkBox = new CheckBox(Context) { Id = Resource.Id.checkbox, Text = response.ObjectName, Checked = item.SelectedItemIDs.Contains(response.ObjectID) };
                            checkBox.CheckedChange += (sender, e) =>
                            {
                                // Removing first and then adding only when checked keeps at most
                                // one copy of each ID. Unchecking just removes it.
                                item.SelectedItemIDs.Remove(response.ObjectID);
                                if (e.IsChecked)
                                    item.SelectedItemIDs.Add(response.ObjectID);
                            };
                            mContainer.AddView(checkBox);
                        }
                        AddRemarksBox(item, uiTextbox_EditorAction2);
                        break;
                    default:
                        // Here the text box is the answer itself, so it is always added. It is not
                        // subject to the HasSingleTextboxField check.
                        mContainer.AddView(TextBox(item, uiTextbox_EditorAction));
                        break;
                }
            }
        }

        void AddRemarksBox(CheckListItem item, System.EventHandler<TextView.EditorActionEventArgs> editorAction)
        {
            // Only the value 1 adds the box; any other value, including 0, adds nothing.
            if (item.HasSingleTextboxField == 1)
                mContainer.AddView(TextBox(item, editorAction));
        }

        // A text box holding the item's Remarks.
        EditText TextBox(CheckListItem item, System.EventHandler<TextView.EditorActionEventArgs> editorAction)
        {
            // Done is the keyboard action that triggers the EditorAction handler passed in.
            var textBox = new EditText(Context) { Id = Resource.Id.single_text_box, Text = item.Remarks, ImeOptions = ImeAction.Done };
            // Every change writes the full current text back to Remarks, so the item is always in
            // step with the box.
            textBox.TextChanged += (sender, e) => item.Remarks = textBox.Text;
            textBox.EditorAction += editorAction;
            return textBox;
        }
    }
}
