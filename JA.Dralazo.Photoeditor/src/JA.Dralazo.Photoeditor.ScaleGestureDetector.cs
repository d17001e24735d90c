/*
 * Binds the Java detector class so C# can read its gesture values, and lets Java reach C#
 * overrides of those values. Each value has a Get...Handler that creates and caches a delegate on
 * first request, and an n_ method. The n_ method maps the Java handle back to the C# object and
 * reads the matching virtual property, so an override in a C# subclass supplies the value Java
 * receives. The class handle and member lookups all come from _members.
 */
using System;
using Android.Runtime;

namespace JA.Dralazo.Photoeditor;

[global::Android.Runtime.Register ("ja/dralazo/photoeditor/ScaleGestureDetector", DoNotGenerateAcw=true)]
public partial class ScaleGestureDetector : global::Java.Lang.Object {
	/// <summary>
	/// Exposes the Java class handle held by _members; ThresholdClass and ThresholdType below
	/// report this class's own Java class and C# type.
	/// </summary>
	internal static IntPtr class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Wraps an existing Java object by handle; transfer says whether the wrapper takes over that
	/// reference.
	/// </summary>
	protected ScaleGestureDetector (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	static Delegate? cb_getCurrentSpanX;
#pragma warning disable 0169
	/// <summary>
	/// The first request builds the delegate to n_GetCurrentSpanX and stores it in
	/// cb_getCurrentSpanX; later requests return that same instance.
	/// </summary>
	static Delegate GetGetCurrentSpanXHandler ()
	{
		if (cb_getCurrentSpanX == null)
			cb_getCurrentSpanX = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetCurrentSpanX);
		return cb_getCurrentSpanX;
	}

	/// <summary>
	/// Java calls this with the object's handle. DoNotTransfer leaves the reference with the
	/// caller, and the value is read through the virtual property, so a C# override is used.
	/// </summary>
	static float n_GetCurrentSpanX (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ScaleGestureDetector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.CurrentSpanX;
	}
#pragma warning restore 0169

	static Delegate? cb_getCurrentSpanY;
#pragma warning disable 0169
	/// <summary>
	/// Uses the same first-request caching as the X span, for the Y span.
	/// </summary>
	static Delegate GetGetCurrentSpanYHandler ()
	{
		if (cb_getCurrentSpanY == null)
			cb_getCurrentSpanY = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetCurrentSpanY);
		return cb_getCurrentSpanY;
	}

	static float n_GetCurrentSpanY (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ScaleGestureDetector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.CurrentSpanY;
	}
#pragma warning restore 0169

	static Delegate? cb_getEventTime;
#pragma warning disable 0169
	/// <summary>
	/// EventTime is a long, matching the J in its Java signature, so this delegate is a Func
	/// returning long rather than float.
	/// </summary>
	static Delegate GetGetEventTimeHandler ()
	{
		if (cb_getEventTime == null)
			cb_getEventTime = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetEventTime);
		return cb_getEventTime;
	}

	static long n_GetEventTime (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ScaleGestureDetector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.EventTime;
	}
#pragma warning restore 0169

	static Delegate? cb_getPreviousSpanX;
#pragma warning disable 0169
	/// <summary>
	/// Caches the delegate for the previous span in X the same way as for the current span.
	/// </summary>
	static Delegate GetGetPreviousSpanXHandler ()
	{
		if (cb_getPreviousSpanX == null)
			cb_getPreviousSpanX = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetPreviousSpanX);
		return cb_getPreviousSpanX;
	}

	static float n_GetPreviousSpanX (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ScaleGestureDetector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.PreviousSpanX;
	}
#pragma warning restore 0169

	static Delegate? cb_getPreviousSpanY;
#pragma warning disable 0169
	static Delegate GetGetPreviousSpanYHandler ()
	{
		if (cb_getPreviousSpanY == null)
			cb_getPreviousSpanY = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetPreviousSpanY);
		return cb_getPreviousSpanY;
	}

	static float n_GetPreviousSpanY (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ScaleGestureDetector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.PreviousSpanY;
	}
#pragma warning restore 0169

	static Delegate? cb_getScaleFactor;
#pragma warning disable 0169
	/// <summary>
	/// Caches the delegate for ScaleFactor. n_GetScaleFactor passes the property's float result
	/// straight back to Java.
	/// </summary>
	static Delegate GetGetScaleFactorHandler ()
	{
		if (cb_getScaleFactor == null)
			cb_getScaleFactor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetScaleFactor);
		return cb_getScaleFactor;
	}

	static float n_GetScaleFactor (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ScaleGestureDetector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.ScaleFactor;
	}
#pragma warning restore 0169

	static Delegate? cb_getTimeDelta;
#pragma warning disable 0169
	/// <summary>
	/// TimeDelta, like EventTime, is a long. Its delegate is cached on first request and reads the
	/// virtual property.
	/// </summary>
	static Delegate GetGetTimeDeltaHandler ()
	{
		if (cb_getTimeDelta == null)
			cb_getTimeDelta = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetTimeDelta);
		return cb_getTimeDelta;
	}

	static long n_GetTimeDelta (IntPtr jnienv, IntPtr native__this)
	{
		var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ScaleGestureDetector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		return __this.TimeDelta;
	}
#pragma warning restore 0169
}
