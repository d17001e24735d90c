// Part of the device stand-in: what the screen shows, as text. The top activity and its visible views depth
// first (Resource.Id name or "-", short type, text, hint, state; rows of lists, recyclers and spinners numbered as
// `item` takes them), then the open dialogs, the permission asked, and the TOAST/ALERT/INTENT/ERROR lines since
// the last command.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Anacle.DotNetMobile.SignaturePad;
using Android.App;
using Android.Gms.Maps;
using Android.Stubs;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;

namespace Device
{
    public sealed partial class Phone
    {
        public string Screen()
        {
            var sb = new StringBuilder();
            var top = Top;
            if (top == null || background)
                sb.AppendLine("SCREEN: (home)");
            else if (top.Activity == null)
                sb.AppendLine("SCREEN: (" + top.External + ")");
            else
            {
                sb.AppendLine("SCREEN: " + top.Activity.GetType().Name);
                Print(sb, top.Activity.Window.DecorView, 1);
                foreach (var d in DialogsOf(top.Activity))
                {
                    sb.AppendLine("DIALOG: " + DialogName(top.Activity, d));
                    Print(sb, d.Window.DecorView, 1);
                }
            }
            foreach (var p in permissions)
                sb.AppendLine("PERMISSION: " + string.Join(" ", p.Permissions));
            lock (events)
            {
                events.ForEach(e => sb.AppendLine(e));
                events.Clear();
            }
            return sb.ToString();
        }

        /// <summary>
        /// A dialog whose context is not an activity is shown over whatever activity is on top.
        /// Android will not show such a dialog and throws a BadTokenException.
        /// </summary>
        IEnumerable<Dialog> DialogsOf(Activity activity) => dialogs.Where(d => Owner(d) == activity || Owner(d) == null).ToList();

        static string DialogName(Activity activity, Dialog d)
        {
            var fragment = All((activity as FragmentActivity)?.SupportFragmentManager).OfType<DialogFragment>().FirstOrDefault(f => f.Dialog == d);
            var name = fragment?.GetType().Name ?? d.GetType().Name;
            return d switch
            {
                DatePickerDialog p => $"{name} {p.year:0000}-{p.month + 1:00}-{p.day:00}",
                TimePickerDialog p => $"{name} {p.hour:00}:{p.minute:00}",
                _ => name,
            };
        }

        // The fragments of a manager and, depth first, of their child managers.
        static IEnumerable<Fragment> All(FragmentManager manager) =>
            manager == null ? Enumerable.Empty<Fragment>() : manager.Fragments.SelectMany(f => All(f.ChildFragmentManager).Prepend(f));

        static void Print(StringBuilder sb, View view, int depth)
        {
            if (view.Visibility != ViewStates.Visible)
                return;
            var line = Describe(view);
            if (line != null)
                sb.Append(' ', depth++ * 2).AppendLine(line);
            switch (view)
            {
                case Spinner s:
                    for (int i = 0; i < s.Count; i++)
                        sb.Append(' ', depth * 2).AppendLine($"[{i}]{(i == s.SelectedItemPosition ? "*" : "")} {Row(s.Adapter.GetDropDownView(i, null, s))}");
                    return;
                case AdapterView or RecyclerView:
                    var rows = (ViewGroup)view;
                    for (int i = 0; i < rows.ChildCount; i++)
                        sb.Append(' ', depth * 2).AppendLine($"[{i}] {Row(rows.GetChildAt(i))}");
                    return;
                case AutoCompleteTextView box when box.IsPopupShowing && box.Adapter != null:
                    for (int i = 0; i < box.Adapter.Count; i++)
                        sb.Append(' ', depth * 2).AppendLine($"[{i}] {Row(box.Adapter.GetView(i, null, null))}");
                    return;
                case MapView map:
                    for (int i = 0; i < map.Map.Markers.Count; i++)
                    {
                        var m = map.Map.Markers[i];
                        sb.Append(' ', depth * 2).AppendLine($"[{i}] marker {Quote(m.Title)} {Position(m.Position)}");
                    }
                    return;
            }
            if (view is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++)
                    Print(sb, g.GetChildAt(i), depth);
        }

        // "id Type "text" hint="..." [x] disabled", or null for a view worth no line (no id, no text, no rows).
        static string Describe(View view)
        {
            var kind = view.Id != 0 ? AppResources.Kind(view.Id) : null;
            var name = kind == "Id" ? AppResources.Name(view.Id) : kind == "android:Id" && view is TextView ? AppResources.Name(view.Id) : null;
            var parts = new List<string> { name ?? "-", view.GetType().Name.Split('`')[0] };
            switch (view)
            {
                case CompoundButton c:
                    parts.Add(Quote(c.Text));
                    parts.Add(c.Checked ? "[x]" : "[ ]");
                    break;
                case EditText e:
                    parts.Add(Quote(IsPassword(e) ? new string('*', e.Text.Length) : e.Text));
                    if (!string.IsNullOrEmpty(e.Hint))
                        parts.Add("hint=" + Quote(e.Hint));
                    break;
                case TextView t:
                    if (name == null && string.IsNullOrEmpty(t.Text))
                        return null;
                    parts.Add(Quote(t.Text));
                    break;
                case Spinner s:
                    parts.Add($"({s.Count})");
                    break;
                case AdapterView or RecyclerView:
                    parts.Add($"({((ViewGroup)view).ChildCount})");
                    break;
                case MapView m:
                    parts.Add($"camera={Position(m.Map.CameraPosition.Target)} zoom={m.Map.CameraPosition.Zoom.ToString(CultureInfo.InvariantCulture)}");
                    if (m.Map.MyLocationEnabled)
                        parts.Add("my-location");
                    break;
                case SignaturePadView pad:
                    parts.Add($"strokes={pad.Strokes.Count}");
                    break;
                case SeekBar bar:
                    parts.Add($"progress={bar.Progress}/{bar.Max}");
                    break;
                case PhotoEditorJava.DrawingView drawing:
                    parts.Add($"strokes={drawing.Strokes.Count}");
                    break;
                default:
                    if (name == null)
                        return null;
                    break;
            }
            if (!view.Enabled)
                parts.Add("disabled");
            return string.Join(" ", parts);
        }

        // A row's texts: "text" for a plain row, else id="text" (id=[x] for a check box) for each view that shows one.
        static string Row(View row)
        {
            if (row is TextView plain && !(row is CompoundButton))
                return Quote(plain.Text);
            var parts = new List<string>();
            foreach (var v in Shown(row))
            {
                var name = v.Id != 0 && AppResources.Kind(v.Id) == "Id" ? AppResources.Name(v.Id) : null;
                if (v is CompoundButton c)
                    parts.Add((name ?? Quote(c.Text)) + "=" + (c.Checked ? "[x]" : "[ ]"));
                else if (v is TextView t && (name != null || !string.IsNullOrEmpty(t.Text)))
                    parts.Add(name != null ? name + "=" + Quote(t.Text) : Quote(t.Text));
            }
            return string.Join(" ", parts);
        }

        static bool IsPassword(TextView t) => ((int)t.InputType & 0xff0) == (int)InputTypes.TextVariationPassword;

        static string Quote(string s) => "\"" + (s ?? "").Replace("\n", "\\n") + "\"";

        static string Position(Android.Gms.Maps.Model.LatLng p) =>
            p == null ? "?" : p.Latitude.ToString(CultureInfo.InvariantCulture) + "," + p.Longitude.ToString(CultureInfo.InvariantCulture);
    }
}
