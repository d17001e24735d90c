// Part of the device stand-in: the user's commands (README, "Build, test, start"), each carried out as
// touches, keys and system answers on the Android stand-in, then the loop runs until the app is idle.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Provider;
using Android.Stubs;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Maui.Networking;
using Uri = Android.Net.Uri;

namespace Device
{
    public sealed partial class Phone
    {
        sealed class CommandException : Exception
        {
            public CommandException(string message) : base(message)
            {
            }
        }

        // Carries out one command line and gives the screen after it.
        public string Execute(string line)
        {
            RunPending();
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return Screen();
            try
            {
                var wait = Command(words[0], words.Skip(1).ToArray(), line.Trim());
                Settle(wait);
            }
            catch (CommandException e)
            {
                Event("ERROR: " + e.Message);
            }
            return Screen();
        }

        TimeSpan Command(string name, string[] a, string line)
        {
            switch (name)
            {
                case "screen":
                    break;
                case "type":
                    var field = Find<TextView>(Arg(a, 0));
                    Run(() =>
                    {
                        field.RequestFocus();
                        // The field is focused and its whole content is replaced in one
                        // assignment, so anything already typed is lost; a real keyboard edits the
                        // text key by key, and text watchers would see each step.
                        field.Text = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(2) ?? "";
                    });
                    break;
                case "tap":
                    var target = Find<View>(Arg(a, 0));
                    // A map (or the frame of a map fragment) is tapped on its my-location button, shown while its layer is on.
                    if (MapOf(target) is MapView shown && shown.Map.MyLocationEnabled)
                        Run(() => shown.Map.PerformMyLocationButtonClick());
                    else
                        Tap(target);
                    break;
                case "item":
                    Item(Find<View>(Arg(a, 0)), Number(Arg(a, 1)), a.ElementAtOrDefault(2));
                    break;
                case "ime":
                    var action = Arg(a, 1) switch
                    {
                        "done" => ImeAction.Done,
                        "search" => ImeAction.Search,
                        "send" => ImeAction.Send,
                        _ => throw new CommandException("ime takes done|search|send"),
                    };
                    var edit = Find<TextView>(Arg(a, 0));
                    Run(() => edit.OnEditorAction(action));
                    break;
                case "button":
                    Button(line.Substring("button".Length).Trim());
                    break;
                case "date":
                    var date = Parse(Arg(a, 0), "yyyy-MM-dd");
                    var datePicker = TopDialog as DatePickerDialog ?? throw new CommandException("no date picker open");
                    Run(() => datePicker.UpdateDate(date.Year, date.Month - 1, date.Day));
                    Tap(datePicker.GetButton(-1));
                    break;
                case "time":
                    var time = Parse(Arg(a, 0), "HH:mm");
                    var timePicker = TopDialog as TimePickerDialog ?? throw new CommandException("no time picker open");
                    Run(() => timePicker.UpdateTime(time.Hour, time.Minute));
                    Tap(timePicker.GetButton(-1));
                    break;
                case "back":
                    Back();
                    break;
                case "perm":
                    Answer(Arg(a, 0) switch
                    {
                        "grant" => true,
                        "deny" => false,
                        _ => throw new CommandException("perm takes grant|deny"),
                    });
                    break;
                case "camera":
                    var output = (External("camera").Intent.GetParcelableExtra(MediaStore.ExtraOutput) as Uri)?.FilePath;
                    var photo = Png(Arg(a, 0));
                    if (output != null)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(output));
                        File.Copy(photo, output, true);
                    }
                    Return(Top, Result.Ok, null);
                    break;
                case "gallery":
                    var picked = Png(Arg(a, 0));
                    Return(External("gallery"), Result.Ok, new Intent { Data = Uri.Parse("content://media/files" + picked) });
                    break;
                case "draw":
                    var canvas = Find<View>(Arg(a, 0));
                    var points = a.Skip(1).Select(Point).ToList();
                    if (points.Count == 0)
                        throw new CommandException("draw takes points x,y");
                    Run(() =>
                    {
                        for (int i = 0; i < points.Count; i++)
                        {
                            var act = i == 0 ? MotionEventActions.Down : i == points.Count - 1 ? MotionEventActions.Up : MotionEventActions.Move;
                            canvas.DispatchTouchEvent(MotionEvent.Obtain(0, i * 16, act, points[i].X, points[i].Y, 0));
                        }
                        if (points.Count == 1)
                            canvas.DispatchTouchEvent(MotionEvent.Obtain(0, 16, MotionEventActions.Up, points[0].X, points[0].Y, 0));
                    });
                    break;
                case "location":
                    var location = new Android.Locations.Location("gps") { Latitude = Coordinate(Arg(a, 0)), Longitude = Coordinate(Arg(a, 1)) };
                    Run(() => LocationServices.FusedLocationApi.SetMockLocation(null, location));
                    break;
                case "network":
                    if (Arg(a, 0) == "on")
                        Connectivity.SetNetwork(NetworkAccess.Internet, ConnectionProfile.WiFi);
                    else if (a[0] == "off")
                        Connectivity.SetNetwork(NetworkAccess.None);
                    else
                        throw new CommandException("network takes on|off");
                    break;
                case "open":
                    // A link opened in the browser: a VIEW intent the system hands to whoever takes it.
                    StartActivity(null, new Intent(Intent.ActionView, Uri.Parse(Arg(a, 0))), -1);
                    break;
                case "wait":
                    return TimeSpan.FromMilliseconds(Number(Arg(a, 0)));
                default:
                    throw new CommandException("unknown command: " + name);
            }
            return TimeSpan.Zero;
        }

        static string Arg(string[] a, int i) => i < a.Length ? a[i] : throw new CommandException("missing argument " + (i + 1));

        static int Number(string s) => int.TryParse(s, out var n) && n >= 0 ? n : throw new CommandException("not a number: " + s);

        static double Coordinate(string s) =>
            double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : throw new CommandException("not a coordinate: " + s);

        static DateTime Parse(string s, string format) =>
            DateTime.TryParseExact(s, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : throw new CommandException("expected " + format + ": " + s);

        static (float X, float Y) Point(string s)
        {
            var xy = s.Split(',');
            if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
                && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
                return (x, y);
            throw new CommandException("not a point x,y: " + s);
        }

        static string Png(string path) => File.Exists(path) ? Path.GetFullPath(path) : throw new CommandException("no such file: " + path);

        Dialog TopDialog => Top?.Activity == null || background ? null : DialogsOf(Top.Activity).LastOrDefault();

        // The shown view with that Resource.Id name: in the top dialog when one is open, else in the activity.
        T Find<T>(string idName) where T : View
        {
            var top = Top?.Activity;
            if (top == null || background)
                throw new CommandException("no activity on the screen");
            var id = AppResources.Id("@id/" + idName);
            if (id == 0)
                throw new CommandException("unknown id: " + idName);
            var root = TopDialog?.Window.DecorView ?? top.Window.DecorView;
            var view = Shown(root).FirstOrDefault(v => v.Id == id) ?? throw new CommandException("no view " + idName + " on the screen");
            return view as T ?? throw new CommandException(idName + " is a " + view.GetType().Name);
        }

        // The visible views under `root`, depth first.
        static System.Collections.Generic.IEnumerable<View> Shown(View root)
        {
            if (root.Visibility != ViewStates.Visible)
                yield break;
            yield return root;
            if (root is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++)
                    foreach (var v in Shown(g.GetChildAt(i)))
                        yield return v;
        }

        // A finger's tap: down and up on the view (an edit text takes the focus); false when nothing took it.
        bool Tap(View view)
        {
            bool taken = false;
            Run(() =>
            {
                if (view is EditText)
                    view.RequestFocus();
                taken = view.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 0, 0, 0));
                view.DispatchTouchEvent(MotionEvent.Obtain(0, 50, MotionEventActions.Up, 0, 0, 0));
            });
            return taken;
        }

        // The nth row: a spinner selects it, a list or recycler gets an item click (or, with childId, a tap on that
        // view in the row), any other view group a tap on its nth child (or that view in it), an autocomplete box
        // takes the suggestion, a map (or the frame of a map fragment) gets a click on its nth marker.
        void Item(View view, int n, string childId)
        {
            if (MapOf(view) is MapView map)
            {
                var marker = map.Map.Markers.ElementAtOrDefault(n) ?? throw new CommandException("no marker " + n);
                Run(() => map.Map.PerformMarkerClick(marker));
                return;
            }
            if (view is AutoCompleteTextView box)
            {
                if (box.Adapter == null || n >= box.Adapter.Count)
                    throw new CommandException("no suggestion " + n);
                Run(() =>
                {
                    box.ListSelection = n;
                    box.PerformCompletion();
                });
                return;
            }
            if (view is Spinner spinner)
            {
                if (n >= spinner.Count)
                    throw new CommandException("no row " + n);
                Run(() => spinner.SetSelection(n));
                return;
            }
            if (!(view is ViewGroup))
                throw new CommandException(AppResources.Name(view.Id) + " has no rows");
            // Rows are taken by child index, and the same n is passed as the click position; on
            // Android getChildAt counts only the rows laid out on screen, starting at
            // getFirstVisiblePosition, so the two agree there only while the list is scrolled to
            // its top.
            var row = ((ViewGroup)view).GetChildAt(n) ?? throw new CommandException("no row " + n);
            View child = null;
            if (childId != null)
            {
                var id = AppResources.Id("@id/" + childId);
                child = Shown(row).FirstOrDefault(v => v.Id == id && id != 0) ?? throw new CommandException("no view " + childId + " in row " + n);
            }
            // A tap that no view in the row takes is the list's item click.
            if (view is AdapterView list && (child == null || !Tap(child)))
                Run(() => list.PerformItemClick(row, n, (list as ListView)?.Adapter?.GetItemId(n) ?? n));
            else if (!(view is AdapterView))
                Tap(child ?? row);
        }

        static MapView MapOf(View view) =>
            view as MapView ?? (view is ViewGroup && !(view is AdapterView) ? Shown(view).OfType<MapView>().FirstOrDefault() : null);

        // A dialog's button, a picker's OK/Cancel or a multi-choice item, by its text.
        void Button(string text)
        {
            var dialog = TopDialog ?? throw new CommandException("no dialog open");
            var view = Shown(dialog.Window.DecorView).OfType<TextView>()
                .Where(v => string.Equals(v.Text?.Trim(), text, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(v => v.Clickable).FirstOrDefault() ?? throw new CommandException("no button " + text);
            Tap(view);
        }

        void Back() => Run(() =>
        {
            var dialog = TopDialog;
            if (permissions.Count > 0)
                Answer(false);
            else if (dialog != null)
                dialog.OnBackPressed();
            else if (Top?.External != null)
                Return(Top, Result.Canceled, null);
            else if (Top != null && !background)
                Top.Activity.OnBackPressed();
        });

        void Answer(bool grant)
        {
            if (permissions.Count == 0)
                throw new CommandException("no permission asked");
            var p = permissions.Dequeue();
            if (grant)
            {
                granted.UnionWith(p.Permissions);
                Directory.CreateDirectory(Path.GetDirectoryName(grantedFile));
                File.WriteAllLines(grantedFile, granted);
            }
            Run(() =>
            {
                if (p.Record?.State > 0)
                    p.Record.Activity.OnRequestPermissionsResult(p.Code, p.Permissions, p.Permissions.Select(_ => grant ? Permission.Granted : Permission.Denied).ToArray());
                if (p.Record != null && p.Record == Top && permissions.Count == 0 && !background)
                    Up(p.Record, 3);
            });
        }

        Record External(string name) => Top?.External == name ? Top : throw new CommandException("no " + name + " open");

        // Another app's screen closes with its result.
        void Return(Record r, Result result, Intent data) => Run(() =>
        {
            r.ResultCode = result;
            r.ResultData = data;
            Remove(r);
        });
    }
}
