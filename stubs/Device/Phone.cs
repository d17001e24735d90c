// Stand-in for the Android device and OS: starts the app (Application, then the MainLauncher activity) and does
// what the system does when the app asks (Android.Stubs.IDeviceHost): the task of activities in Android's
// lifecycle order with intent flags and results, permissions, the camera and gallery apps, dialogs, toasts,
// fragment transactions, all on one UI thread (DeviceHost.Loop).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Provider;
using Android.Runtime;
using Android.Stubs;
using AndroidX.Fragment.App;
using Firebase.Iid;

namespace Device
{
    public sealed partial class Phone : IDeviceHost
    {
        // An activity in the task; Activity is null for another app's screen (camera, gallery).
        sealed class Record
        {
            public Activity Activity;
            public string External;
            public Intent Intent;
            public Record Caller;
            public int RequestCode = -1;
            public Result ResultCode = Result.Canceled;
            public Intent ResultData;
            public bool NoHistory, Stopped;
            public int State; // 1 created/stopped, 2 started/paused, 3 resumed, -1 destroyed
            public readonly List<(int Code, Result Result, Intent Data)> Results = new List<(int, Result, Intent)>();
        }

        sealed class PermissionRequest
        {
            public Record Record;
            public string[] Permissions;
            public int Code;
        }

        static UiLoop Loop => DeviceHost.Loop;
        readonly Assembly app;
        readonly List<Record> task = new List<Record>();
        readonly List<Dialog> dialogs = new List<Dialog>();
        readonly List<string> events = new List<string>();
        readonly Queue<PermissionRequest> permissions = new Queue<PermissionRequest>();
        readonly HashSet<string> granted;
        readonly string grantedFile = Path.Combine(DeviceHost.DataDir, "granted_permissions.txt");
        Application application;
        bool background;

        public Phone(Assembly app)
        {
            this.app = app;
            granted = File.Exists(grantedFile) ? File.ReadAllLines(grantedFile).ToHashSet() : new HashSet<string>();
        }

        Record Top => task.LastOrDefault();
        Record RecordOf(Activity activity) => task.FirstOrDefault(r => r.Activity == activity && activity != null);

        // On the device's UI thread: creates the Application through its (IntPtr, JniHandleOwnership) constructor,
        // runs OnCreate, then starts the MainLauncher activity.
        public string Boot()
        {
            Loop.Attach();
            DeviceHost.App = app;
            DeviceHost.Current = this;
            Run(() =>
            {
                var type = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null)
                    ?? throw new InvalidOperationException("no [Application] class in " + app.GetName().Name);
                application = (Application)Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
                    null, new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
                application.OnCreate();
                if (!FirebaseInstanceId.HasToken)
                    Loop.Post(() => Run(TokenRefresh));
                var launcher = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                    ?? throw new InvalidOperationException("no MainLauncher activity in " + app.GetName().Name);
                var intent = new Intent(application, launcher) { Action = "android.intent.action.MAIN" };
                Start(intent.SetFlags(ActivityFlags.NewTask), null, -1);
            });
            Settle();
            return Screen();
        }

        // The first start: Firebase makes the instance token and sends its event to the app's service that takes it.
        void TokenRefresh()
        {
            FirebaseInstanceId.Instance.RefreshToken();
            var service = app.GetTypes().FirstOrDefault(t => typeof(FirebaseInstanceIdService).IsAssignableFrom(t)
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains("com.google.firebase.INSTANCE_ID_EVENT")));
            if (service != null)
                ((FirebaseInstanceIdService)Activator.CreateInstance(service)).OnTokenRefresh();
        }

        void Event(string line)
        {
            lock (events)
                events.Add(line);
        }

        // Runs app code; what it throws is shown as an ERROR line (details on stderr), as a crash report would.
        void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Crash(e);
            }
        }

        void Crash(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            Event("ERROR: crash " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e);
        }

        // ---- IDeviceHost: what the app asks of the system (queued on the UI loop, as Android does) ----

        public void StartActivity(Context from, Intent intent, int requestCode) =>
            Loop.Post(() => Run(() => Start(intent, RecordOf(from as Activity), requestCode)));

        public void Finish(Activity activity) => Loop.Post(() => Run(() => Remove(RecordOf(activity))));

        public void SetResult(Activity activity, Result resultCode, Intent data)
        {
            var r = RecordOf(activity);
            if (r == null)
                return;
            r.ResultCode = resultCode;
            r.ResultData = data;
        }

        public bool MoveTaskToBack(Activity activity)
        {
            Loop.Post(() => Run(() =>
            {
                if (Top == null || background)
                    return;
                background = true;
                Down(Top, 1);
                application?.OnTrimMemory(TrimMemory.UiHidden);
            }));
            return true;
        }

        public void RequestPermissions(Activity activity, string[] asked, int requestCode) => Loop.Post(() => Run(() =>
        {
            if (asked.All(granted.Contains))
            {
                activity.OnRequestPermissionsResult(requestCode, asked, asked.Select(_ => Permission.Granted).ToArray());
                return;
            }
            var r = RecordOf(activity);
            permissions.Enqueue(new PermissionRequest { Record = r, Permissions = asked, Code = requestCode });
            if (r != null && r == Top)
                Down(r, 2); // the system's permission dialog covers the activity
        }));

        public Permission CheckPermission(string permission) => granted.Contains(permission) ? Permission.Granted : Permission.Denied;

        public void ShowDialog(Dialog dialog)
        {
            dialogs.Remove(dialog);
            dialogs.Add(dialog);
            var text = dialog is AlertDialog a && !(dialog is DatePickerDialog) && !(dialog is TimePickerDialog)
                ? string.Join(": ", new[] { a.Title?.Text, a.Message?.Text }.Where(t => !string.IsNullOrEmpty(t))) : "";
            if (text != "")
                Event("ALERT: " + text);
        }

        public void DismissDialog(Dialog dialog) => dialogs.Remove(dialog);

        public void ShowToast(string text) => Event("TOAST: " + text);

        public void Commit(FragmentTransaction transaction) => Loop.Post(() => Run(transaction.Run));

        // ---- The task ----

        void Start(Intent intent, Record caller, int requestCode)
        {
            if (intent.Component == null)
            {
                Implicit(intent, caller, requestCode);
                return;
            }
            var type = app.GetType(intent.Component.ClassName);
            if (type == null || !typeof(Activity).IsAssignableFrom(type))
                throw new InvalidOperationException("Unable to find explicit activity class " + intent.Component.ClassName);
            Launch(type, intent, caller, requestCode);
        }

        // Camera and gallery are other apps' screens over the caller, answered by the device's commands; an app
        // activity whose intent filter matches takes the intent; anything else (browser, settings, mail, phone)
        // is shown as an INTENT line.
        void Implicit(Intent intent, Record caller, int requestCode)
        {
            Event("INTENT: " + intent.Action + (intent.Data != null ? " " + intent.Data : ""));
            var external = intent.Action switch
            {
                MediaStore.ActionImageCapture => "camera",
                Intent.ActionPick or Intent.ActionGetContent => "gallery",
                _ => null,
            };
            if (external != null)
            {
                Cover(new Record { External = external, Intent = intent, Caller = caller, RequestCode = requestCode, State = 3 });
                return;
            }
            // Matching looks only at the filter's action, data scheme and path prefix; Android
            // also checks categories and MIME types, and an activity started by an implicit intent
            // must declare the DEFAULT category.
            var type = app.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttributes<IntentFilterAttribute>().Any(f =>
                f.Actions.Contains(intent.Action) && (f.DataScheme == null || f.DataScheme == intent.Data?.Scheme)
                && (f.DataPathPrefix == null || (intent.Data?.Path ?? "").StartsWith(f.DataPathPrefix))));
            // An intent that no camera, gallery or app activity takes ends here after its INTENT
            // line, with no error; Android's startActivity throws ActivityNotFoundException when
            // nothing can handle the intent.
            if (type != null)
                Launch(type, intent, caller, requestCode);
        }

        void Launch(Type type, Intent intent, Record caller, int requestCode)
        {
            var attribute = type.GetCustomAttribute<ActivityAttribute>();
            var flags = intent.Flags;
            // SingleTop is the only launch mode acted on here; an activity declared SingleTask or
            // SingleInstance gets a fresh instance on top, where Android would reuse the existing
            // one (clearing what is above it, or in its own task).
            bool singleTop = attribute?.LaunchMode == LaunchMode.SingleTop || flags.HasFlag(ActivityFlags.SingleTop);
            // Apart from this pair, NewTask has no effect: every activity joins the one task list,
            // where Android can start or bring forward a separate task for an activity of another
            // affinity.
            if (flags.HasFlag(ActivityFlags.NewTask | ActivityFlags.ClearTask))
            {
                var old = task.ToList();
                Create(type, intent, caller, requestCode);
                foreach (var r in Enumerable.Reverse(old))
                    Remove(r);
                return;
            }
            var existing = flags.HasFlag(ActivityFlags.ClearTop) ? task.LastOrDefault(r => r.Activity?.GetType() == type) : null;
            if (existing != null)
            {
                var above = task.Skip(task.IndexOf(existing) + 1).Reverse().ToList();
                if (singleTop)
                {
                    if (above.Count > 0)
                        Down(Top, 2);
                    foreach (var r in above)
                        Forget(r);
                    NewIntent(existing, intent);
                    foreach (var r in above)
                        Destroy(r);
                    return;
                }
                above.Add(existing);
                Create(type, intent, caller, requestCode);
                foreach (var r in above)
                    Remove(r);
                return;
            }
            if (singleTop && Top?.Activity?.GetType() == type && !background)
            {
                NewIntent(Top, intent);
                return;
            }
            Create(type, intent, caller, requestCode);
        }

        void NewIntent(Record r, Intent intent)
        {
            Down(r, 2);
            Up(r, 2);
            r.Activity.PerformNewIntent(intent);
            Up(r, 3);
        }

        void Create(Type type, Intent intent, Record caller, int requestCode)
        {
            var previous = background ? null : Top;
            background = false;
            if (previous != null)
                Down(previous, 2);
            var activity = (Activity)Activator.CreateInstance(type, true);
            activity.Intent = intent;
            var r = new Record
            {
                Activity = activity, Intent = intent, Caller = caller, RequestCode = requestCode, State = 1,
                NoHistory = type.GetCustomAttribute<ActivityAttribute>()?.NoHistory == true || intent.Flags.HasFlag(ActivityFlags.NoHistory),
            };
            task.Add(r);
            activity.PerformCreate(null);
            if (activity.IsFinishing)
                return;
            Up(r, 3);
            if (previous != null)
                Covered(previous);
        }

        // Another app's screen (camera, gallery) on top of the task.
        void Cover(Record r)
        {
            var previous = Top;
            if (previous != null)
                Down(previous, 2);
            task.Add(r);
            if (previous != null)
                Covered(previous);
        }

        // No longer seen: stopped, and finished if it keeps no history.
        void Covered(Record r)
        {
            Down(r, 1);
            if (r.NoHistory)
                Remove(r);
        }

        // Finishing: paused if on top, the one below comes back (with this one's result), then stopped and destroyed.
        void Remove(Record r)
        {
            if (r == null || !task.Contains(r))
                return;
            bool wasTop = r == Top;
            if (wasTop)
                Down(r, 2);
            Forget(r);
            if (wasTop && Top != null && !background)
                Up(Top, 3);
            Destroy(r);
            if (task.Count == 0 && !background)
            {
                background = true;
                application?.OnTrimMemory(TrimMemory.UiHidden);
            }
        }

        // Out of the task; its result goes to the caller (delivered before the caller resumes).
        void Forget(Record r)
        {
            if (r.Activity != null)
                r.Activity.IsFinishing = true;
            task.Remove(r);
            if (r.Caller != null && r.RequestCode >= 0 && task.Contains(r.Caller))
                r.Caller.Results.Add((r.RequestCode, r.ResultCode, r.ResultData));
        }

        void Destroy(Record r)
        {
            Down(r, 1);
            if (r.State == -1)
                return;
            r.State = -1;
            dialogs.RemoveAll(d => Owner(d) == r.Activity);
            r.Activity?.PerformDestroy();
        }

        void Up(Record r, int target)
        {
            while (r.State >= 1 && r.State < target)
            {
                if (r.State == 1)
                {
                    if (r.Stopped)
                        r.Activity?.PerformRestart();
                    r.Activity?.PerformStart();
                    r.State = 2;
                }
                else
                {
                    var results = r.Results.ToList();
                    r.Results.Clear();
                    foreach (var (code, result, data) in results)
                        r.Activity?.PerformActivityResult(code, result, data);
                    r.Activity?.PerformResume();
                    r.State = 3;
                }
            }
        }

        void Down(Record r, int target)
        {
            while (r.State > Math.Max(target, 1))
            {
                if (r.State == 3)
                    r.Activity?.PerformPause();
                else
                {
                    r.Activity?.PerformStop();
                    r.Stopped = true;
                }
                r.State--;
            }
        }

        static Activity Owner(Dialog d) => d.OwnerActivity ?? d.Context as Activity;
    }
}
