/*
 * Wraps a Java object that implements the listener interface so C# code can call it, and supplies
 * the static entry points Java uses to reach a C# implementation. Outgoing calls look up the Java
 * method ID once, pack the view and detector handles into a two-slot argument array, and call
 * through JNI. Incoming calls start from the Get...Handler methods, which build and cache a
 * delegate to the matching n_ method. That method turns the raw handles back into C# objects and
 * calls the interface method on the target. The constructor holds a global reference to the
 * wrapped object's class until Dispose releases it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor;

public partial class ScaleGestureDetector {
	[Register ("ja/dralazo/photoeditor/ScaleGestureDetector$OnScaleGestureListener", DoNotGenerateAcw=true)]
	internal class IOnScaleGestureListenerInvoker : global::Java.Lang.Object, IOnScaleGestureListener {
		/// <summary>
		/// Shared JNI lookup data keyed to the Java interface name. java_class_ref reads the
		/// interface's class handle from it, and Validate uses that handle for its instance check.
		/// </summary>
		internal static readonly JniPeerMembers _members = new JniPeerMembers ("ja/dralazo/photoeditor/ScaleGestureDetector$OnScaleGestureListener", typeof (IOnScaleGestureListenerInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the class taken from the wrapped instance in the constructor, not the interface
		/// class that java_class_ref gives.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's class. It is zero after Dispose, and the three
		/// method IDs below are looked up against it.
		/// </summary>
		IntPtr class_ref;

		public static IOnScaleGestureListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IOnScaleGestureListener> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor takes the handle. A Java object that does not implement
		/// the interface therefore raises InvalidCastException, naming both classes, and no wrapper
		/// is built.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "ja.dralazo.photoeditor.ScaleGestureDetector.OnScaleGestureListener"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference only when it is set, then zeros it so a second
		/// Dispose does not delete it again. The base then releases the object handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IOnScaleGestureListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is only valid during the current
			// native call. Promoting it to a global reference and deleting the local one keeps the
			// class usable across later calls.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_onScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_;
#pragma warning disable 0169
		static Delegate GetOnScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_Handler ()
		{
			// The delegate is created on the first request and kept in the static field, so every
			// later request returns the same instance.
			if (cb_onScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ == null)
				cb_onScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_OnScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_);
			return cb_onScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_;
		}

		/// <summary>
		/// Java calls this with raw handles. DoNotTransfer leaves each reference owned by the
		/// caller, and GetObject finds or creates a C# wrapper for it. A zero handle gives null for
		/// p0 or p1. The result of the interface call goes back to Java unchanged.
		/// </summary>
		static bool n_OnScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			IOnScaleGestureListener __this = global::Java.Lang.Object.GetObject<IOnScaleGestureListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Views.View? p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::JA.Dralazo.Photoeditor.ScaleGestureDetector? p1 = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ScaleGestureDetector> (native_p1, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.OnScale (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_onScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_;
		public unsafe bool OnScale (global::Android.Views.View? p0, global::JA.Dralazo.Photoeditor.ScaleGestureDetector? p1)
		{
			// The method ID is resolved on the first call and kept per instance. A zero value
			// means it has not been looked up yet.
			if (id_onScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ == IntPtr.Zero)
				id_onScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ = JNIEnv.GetMethodID (class_ref, "onScale", "(Landroid/view/View;Lja/dralazo/photoeditor/ScaleGestureDetector;)Z");
			// The two JNI argument slots live on the stack for this call only. Each slot holds the
			// raw handle, or zero for a null argument, which Java receives as null.
			global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __rm = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_onScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_, __args);
			return __rm;
		}

		static Delegate? cb_onScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_;
#pragma warning disable 0169
		static Delegate GetOnScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_Handler ()
		{
			if (cb_onScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ == null)
				cb_onScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_OnScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_);
			return cb_onScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_;
		}

		static bool n_OnScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			IOnScaleGestureListener __this = global::Java.Lang.Object.GetObject<IOnScaleGestureListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Views.View? p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::JA.Dralazo.Photoeditor.ScaleGestureDetector? p1 = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ScaleGestureDetector> (native_p1, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.OnScaleBegin (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_onScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_;
		public unsafe bool OnScaleBegin (global::Android.Views.View? p0, global::JA.Dralazo.Photoeditor.ScaleGestureDetector? p1)
		{
			// Uses the same lazy lookup and argument packing as OnScale, against the onScaleBegin
			// name and signature.
			if (id_onScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ == IntPtr.Zero)
				id_onScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ = JNIEnv.GetMethodID (class_ref, "onScaleBegin", "(Landroid/view/View;Lja/dralazo/photoeditor/ScaleGestureDetector;)Z");
			global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __rm = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_onScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_, __args);
			return __rm;
		}

		static Delegate? cb_onScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_;
#pragma warning disable 0169
		static Delegate GetOnScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_Handler ()
		{
			// onScaleEnd returns void in Java, so its delegate is an Action with four IntPtr
			// parameters rather than a Func returning bool. The caching works as for the other two
			// callbacks.
			if (cb_onScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ == null)
				cb_onScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_);
			return cb_onScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_;
		}

		static void n_OnScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			IOnScaleGestureListener __this = global::Java.Lang.Object.GetObject<IOnScaleGestureListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Views.View? p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::JA.Dralazo.Photoeditor.ScaleGestureDetector? p1 = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ScaleGestureDetector> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnScaleEnd (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_onScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_;
		public unsafe void OnScaleEnd (global::Android.Views.View? p0, global::JA.Dralazo.Photoeditor.ScaleGestureDetector? p1)
		{
			// The V at the end of the signature marks a void method, so CallVoidMethod is used and
			// nothing is returned.
			if (id_onScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ == IntPtr.Zero)
				id_onScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ = JNIEnv.GetMethodID (class_ref, "onScaleEnd", "(Landroid/view/View;Lja/dralazo/photoeditor/ScaleGestureDetector;)V");
			global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_, __args);
		}
	}
}
