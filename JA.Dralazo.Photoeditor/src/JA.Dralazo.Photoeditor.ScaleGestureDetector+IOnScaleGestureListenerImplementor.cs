/*
 * Adapts C# event handlers to the Java listener interface. A Java peer object is created, and each
 * callback the detector makes on it becomes a call to the matching handler field, with the stored
 * sender and a new event-args object. For the two bool callbacks, the args start with Handled set
 * to true, so a handler that leaves the flag alone reports the event as handled. With no handler
 * attached, those callbacks return false. __IsEmpty reports whether all three handler fields are
 * null.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using System;
using Android.Graphics;
using Java.Lang;
using Java.Lang.Annotation;
using Android.Widget;
using Android.Graphics.Drawables;

namespace JA.Dralazo.Photoeditor;

public partial class ScaleGestureDetector {
	[Register ("mono/ja/dralazo/photoeditor/ScaleGestureDetector_OnScaleGestureListenerImplementor")]
	internal sealed class IOnScaleGestureListenerImplementor : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.ScaleGestureDetector.IOnScaleGestureListener {
		public EventHandler<global::JA.Dralazo.Photoeditor.ScaleGestureDetector.ScaleEventArgs> OnScaleHandler;
		public EventHandler<global::JA.Dralazo.Photoeditor.ScaleGestureDetector.ScaleBeginEventArgs> OnScaleBeginHandler;
		public EventHandler<global::JA.Dralazo.Photoeditor.ScaleGestureDetector.ScaleEndEventArgs> OnScaleEndHandler;
		object sender;

		/// <summary>
		/// Builds the Java peer in two steps: StartCreateInstance creates the object and hands its
		/// local reference to the base with TransferLocalRef, then FinishCreateInstance runs the
		/// no-argument constructor on that handle.
		/// </summary>
		public IOnScaleGestureListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/ja/dralazo/photoeditor/ScaleGestureDetector_OnScaleGestureListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public bool OnScale (global::Android.Views.View? p0, global::JA.Dralazo.Photoeditor.ScaleGestureDetector? p1)
		{
			// The handler is copied to a local so that the null check and the invocation use the
			// same delegate.
			var __h = OnScaleHandler;
			if (__h == null)
				return false;
			var __e = new global::JA.Dralazo.Photoeditor.ScaleGestureDetector.ScaleEventArgs (true, p0, p1);
			__h (sender, __e);
			return __e.Handled;
		}

		public bool OnScaleBegin (global::Android.Views.View? p0, global::JA.Dralazo.Photoeditor.ScaleGestureDetector? p1)
		{
			var __h = OnScaleBeginHandler;
			if (__h == null)
				return false;
			var __e = new global::JA.Dralazo.Photoeditor.ScaleGestureDetector.ScaleBeginEventArgs (true, p0, p1);
			__h (sender, __e);
			return __e.Handled;
		}

		public void OnScaleEnd (global::Android.Views.View? p0, global::JA.Dralazo.Photoeditor.ScaleGestureDetector? p1)
		{
			var __h = OnScaleEndHandler;
			if (__h != null)
				__h (sender, new global::JA.Dralazo.Photoeditor.ScaleGestureDetector.ScaleEndEventArgs (p0, p1));
		}

		internal static bool __IsEmpty (IOnScaleGestureListenerImplementor value)
		{
			return value.OnScaleHandler == null && value.OnScaleBeginHandler == null && value.OnScaleEndHandler == null;
		}
	}

}
