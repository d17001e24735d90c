// Stand-in for Android.Content.Intent of .NET for Android (Mono.Android).
using System;
using Android.OS;
using Android.Content.PM;
using Uri = Android.Net.Uri;

namespace Android.Content
{
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        public Intent()
        {
        }

        public Intent(Context packageContext, Type type)
        {
            Component = new ComponentName(packageContext?.PackageName, type.FullName);
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; set; }
        public Uri Data { get; set; }
        public string Type { get; set; }
        public ComponentName Component { get; set; }
        public ActivityFlags Flags { get; private set; }
        /// <summary>
        /// Always a Bundle here, while Android's Extras is null until an extra has been put.
        /// </summary>
        public Bundle Extras { get; } = new Bundle();

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);

        Intent Put(string name, object value)
        {
            Extras.Put(name, value);
            return this;
        }

        public string GetStringExtra(string name) => Extras.GetString(name);
        public Java.Lang.Object GetParcelableExtra(string name) => Extras.Get(name) as Java.Lang.Object;

        // Every intent finds a handler here: the app's own activities, or the device for system screens.
        public ComponentName ResolveActivity(PackageManager pm) => Component ?? new ComponentName("android", Action);
    }
}
