/*
 * Gives C# access to a Java class that implements all three scale callbacks, and lets C#
 * subclasses override them. Each public virtual method packs the view and detector handles and
 * invokes the Java method through the shared _members, using a name-and-signature key. When Java
 * calls a callback on an object backed by C#, the delegate cached by the matching Get...Handler
 * runs the n_ method. That method rebuilds the C# objects and calls the virtual method, so a C#
 * override receives the call. The only constructor is protected and takes an existing handle.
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
using Java.Interop;

namespace JA.Dralazo.Photoeditor;

public partial class ScaleGestureDetector {
	// Metadata.xml XPath class reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='ScaleGestureDetector.SimpleOnScaleGestureListener']"
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/ScaleGestureDetector$SimpleOnScaleGestureListener", DoNotGenerateAcw=true)]
	public class SimpleOnScaleGestureListener : global::Java.Lang.Object, ScaleGestureDetector.IOnScaleGestureListener {
		/// <summary>
		/// Per-type JNI lookup data keyed to the Java class name. class_ref, JniPeerMembers,
		/// ThresholdClass and ThresholdType all read from this one object.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/ScaleGestureDetector$SimpleOnScaleGestureListener", typeof (SimpleOnScaleGestureListener));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this class's own Java class and C# type from _members, whatever the runtime type
		/// of the instance is.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper takes over the
		/// handle's reference.
		/// </summary>
		protected SimpleOnScaleGestureListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='ScaleGestureDetector.SimpleOnScaleGestureListener']/method[@name='onScale' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='ja.dralazo.photoeditor.ScaleGestureDetector']]"
		[Register ("onScale", "(Landroid/view/View;Lja/dralazo/photoeditor/ScaleGestureDetector;)Z", "GetOnScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_Handler")]
		public virtual unsafe bool OnScale (global::Android.Views.View? view, global::JA.Dralazo.Photoeditor.ScaleGestureDetector? detector)
		{
			// The key joins the Java method name with its JNI signature: two object parameters and
			// a Z (boolean) result. The members object finds the Java method by this key.
			const string __id = "onScale.(Landroid/view/View;Lja/dralazo/photoeditor/ScaleGestureDetector;)Z";
			try {
				// One stack slot per parameter, each holding a raw handle. A null argument becomes
				// a zero handle, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				__args [1] = new JniArgumentValue ((detector == null) ? IntPtr.Zero : ((global::Java.Lang.Object) detector).Handle);
				// Calls the Java method virtually through the members object and returns its
				// boolean unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// This is the handler named in the Register attribute on OnScale. It creates the delegate
		/// to n_OnScale once and stores it in the static field declared after n_OnScale.
		/// </summary>
		static Delegate GetOnScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_Handler ()
		{
			if (cb_onScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ == null)
				cb_onScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_OnScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_);
			return cb_onScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_;
		}

		/// <summary>
		/// Runs when Java calls onScale on an object that has a C# peer. It maps the three handles
		/// to C# objects without taking ownership, then calls the virtual OnScale so an override in
		/// a C# subclass receives the call. Its boolean result goes back to Java.
		/// </summary>
		static bool n_OnScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view, IntPtr native_detector)
		{
			global::JA.Dralazo.Photoeditor.ScaleGestureDetector.SimpleOnScaleGestureListener __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ScaleGestureDetector.SimpleOnScaleGestureListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Views.View? view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			global::JA.Dralazo.Photoeditor.ScaleGestureDetector? detector = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ScaleGestureDetector> (native_detector, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.OnScale (view, detector);
			return __ret;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Static cache for the OnScale delegate; null until the handler is first requested, then
		/// reused on every later request.
		/// </summary>
		static Delegate? cb_onScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_;
		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='ScaleGestureDetector.SimpleOnScaleGestureListener']/method[@name='onScaleBegin' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='ja.dralazo.photoeditor.ScaleGestureDetector']]"
		[Register ("onScaleBegin", "(Landroid/view/View;Lja/dralazo/photoeditor/ScaleGestureDetector;)Z", "GetOnScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_Handler")]
		public virtual unsafe bool OnScaleBegin (global::Android.Views.View? view, global::JA.Dralazo.Photoeditor.ScaleGestureDetector? detector)
		{
			// Uses the same packing and virtual invoke as OnScale, keyed to onScaleBegin; the
			// boolean result is returned as is.
			const string __id = "onScaleBegin.(Landroid/view/View;Lja/dralazo/photoeditor/ScaleGestureDetector;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				__args [1] = new JniArgumentValue ((detector == null) ? IntPtr.Zero : ((global::Java.Lang.Object) detector).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Caches the OnScaleBegin delegate on first request, in the same way as for OnScale.
		/// </summary>
		static Delegate GetOnScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_Handler ()
		{
			if (cb_onScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ == null)
				cb_onScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_OnScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_);
			return cb_onScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_;
		}

		/// <summary>
		/// Handles the path from Java for onScaleBegin: it turns the handles into C# objects, calls
		/// the virtual method, and returns that method's result to Java.
		/// </summary>
		static bool n_OnScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view, IntPtr native_detector)
		{
			global::JA.Dralazo.Photoeditor.ScaleGestureDetector.SimpleOnScaleGestureListener __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ScaleGestureDetector.SimpleOnScaleGestureListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Views.View? view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			global::JA.Dralazo.Photoeditor.ScaleGestureDetector? detector = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ScaleGestureDetector> (native_detector, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.OnScaleBegin (view, detector);
			return __ret;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cache for the OnScaleBegin delegate, filled on the first request.
		/// </summary>
		static Delegate? cb_onScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_;
		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='ScaleGestureDetector.SimpleOnScaleGestureListener']/method[@name='onScaleEnd' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='ja.dralazo.photoeditor.ScaleGestureDetector']]"
		[Register ("onScaleEnd", "(Landroid/view/View;Lja/dralazo/photoeditor/ScaleGestureDetector;)V", "GetOnScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_Handler")]
		public virtual unsafe void OnScaleEnd (global::Android.Views.View? view, global::JA.Dralazo.Photoeditor.ScaleGestureDetector? detector)
		{
			// The V ending marks a void Java method, so InvokeVirtualVoidMethod is used and
			// nothing comes back.
			const string __id = "onScaleEnd.(Landroid/view/View;Lja/dralazo/photoeditor/ScaleGestureDetector;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				__args [1] = new JniArgumentValue ((detector == null) ? IntPtr.Zero : ((global::Java.Lang.Object) detector).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Uses Action rather than Func because the callback returns nothing; otherwise it is
		/// cached like the other two.
		/// </summary>
		static Delegate GetOnScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_Handler ()
		{
			if (cb_onScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ == null)
				cb_onScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_);
			return cb_onScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_;
		}

		/// <summary>
		/// Handles the path from Java for onScaleEnd: it maps the handles and calls the virtual
		/// OnScaleEnd, with no value to return.
		/// </summary>
		static void n_OnScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view, IntPtr native_detector)
		{
			global::JA.Dralazo.Photoeditor.ScaleGestureDetector.SimpleOnScaleGestureListener __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ScaleGestureDetector.SimpleOnScaleGestureListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Views.View? view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			global::JA.Dralazo.Photoeditor.ScaleGestureDetector? detector = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ScaleGestureDetector> (native_detector, JniHandleOwnership.DoNotTransfer);
			__this.OnScaleEnd (view, detector);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cache for the OnScaleEnd delegate, null until first requested.
		/// </summary>
		static Delegate? cb_onScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_;
	}
}
