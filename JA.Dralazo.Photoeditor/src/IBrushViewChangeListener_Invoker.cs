/*
 * Connects the Java BrushViewChangeListener callbacks with .NET in both directions. When managed
 * code holds a Java implementation, IBrushViewChangeListenerInvoker packs each argument into a
 * JniArgumentValue and calls the Java method found by its name and JNI signature. When Java calls
 * a managed implementation, the connector string in each Register attribute names a static
 * Get...Handler method. That method creates and caches a delegate to an n_ method, which looks up
 * the managed peer for Java's this and calls the interface method on it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor {
	/// <summary>
	///  Listener to notify different state of change in [DrawingView]
	/// </summary>
	// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@abstract='true' and @visibility='public' and @name='BrushViewChangeListener']"
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/BrushViewChangeListener", "", "JA.Dralazo.Photoeditor.IBrushViewChangeListenerInvoker")]
	public partial interface IBrushViewChangeListener : IJavaObject, IDisposable, IJavaPeerable
	{

		/// <summary>
		/// Maps to Java onStartDrawing with signature ()V, meaning no arguments and a void return;
		/// the third string names the handler getter on IBrushViewChangeListenerInvoker in the
		/// PhotoEditor assembly.
		/// </summary>
		[global::Android.Runtime.Register ("onStartDrawing", "()V", "GetOnStartDrawingHandler:JA.Dralazo.Photoeditor.IBrushViewChangeListenerInvoker, PhotoEditor")]
		unsafe void OnStartDrawing ();

		[global::Android.Runtime.Register ("onStopDrawing", "()V", "GetOnStopDrawingHandler:JA.Dralazo.Photoeditor.IBrushViewChangeListenerInvoker, PhotoEditor")]
		unsafe void OnStopDrawing ();

		/// <summary>
		/// The signature takes one DrawingView object, so the managed parameter is a nullable
		/// DrawingView reference.
		/// </summary>
		[global::Android.Runtime.Register ("onViewAdd", "(Lja/dralazo/photoeditor/DrawingView;)V", "GetOnViewAdd_Lja_dralazo_photoeditor_DrawingView_Handler:JA.Dralazo.Photoeditor.IBrushViewChangeListenerInvoker, PhotoEditor")]
		unsafe void OnViewAdd (global::JA.Dralazo.Photoeditor.DrawingView? drawingView);

		[global::Android.Runtime.Register ("onViewRemoved", "(Lja/dralazo/photoeditor/DrawingView;)V", "GetOnViewRemoved_Lja_dralazo_photoeditor_DrawingView_Handler:JA.Dralazo.Photoeditor.IBrushViewChangeListenerInvoker, PhotoEditor")]
		unsafe void OnViewRemoved (global::JA.Dralazo.Photoeditor.DrawingView? drawingView);

	}

	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/BrushViewChangeListener", DoNotGenerateAcw=true)]
	internal partial class IBrushViewChangeListenerInvoker : global::Java.Lang.Object, IBrushViewChangeListener {

		/// <summary>
		/// JNI global reference freed in Dispose; IntPtr.Zero means there is nothing to free.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed wrapper for a raw JNI handle; transfer states whether ownership of
		/// that reference passes to the wrapper.
		/// </summary>
		public static IBrushViewChangeListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IBrushViewChangeListener> (handle, transfer);
		}

		/// <summary>
		/// Returns the handle unchanged if the Java object is an instance of the listener's Java
		/// class, and otherwise throws InvalidCastException naming the object's actual Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				            JNIEnv.GetClassNameFromInstance (handle), "ja.dralazo.photoeditor.BrushViewChangeListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The reference is zeroed after deletion, so a second Dispose call skips the delete
			// instead of freeing the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public unsafe void OnStartDrawing ()
		{
			// The lookup key joins the Java method name and its JNI signature with a dot.
			const string __id = "onStartDrawing.()V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				// Virtual dispatch, so the Java object's own implementation of onStartDrawing
				// runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		public unsafe void OnStopDrawing ()
		{
			const string __id = "onStopDrawing.()V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		public unsafe void OnViewAdd (global::JA.Dralazo.Photoeditor.DrawingView? p0)
		{
			const string __id = "onViewAdd.(Lja/dralazo/photoeditor/DrawingView;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null view is passed as a null JNI reference; otherwise the peer's existing
				// handle is passed as is.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0 reachable until the Java call has returned, so its handle cannot be
				// released while Java is still using it.
				GC.KeepAlive (p0);
			}
		}

		public unsafe void OnViewRemoved (global::JA.Dralazo.Photoeditor.DrawingView? p0)
		{
			const string __id = "onViewRemoved.(Lja/dralazo/photoeditor/DrawingView;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached delegate for the onStartDrawing callback; the static field keeps the delegate
		/// reachable once created.
		/// </summary>
		static Delegate? cb_onStartDrawing;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate on first request and returns the same one afterwards;
		/// _JniMarshal_PP_V fits a call with only the JNI environment and this pointers and no
		/// result.
		/// </summary>
		static Delegate GetOnStartDrawingHandler () => cb_onStartDrawing ??= new _JniMarshal_PP_V (n_OnStartDrawing);

		static void n_OnStartDrawing (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer looks up the managed peer without taking ownership of Java's local
			// reference to this; the ! asserts that the lookup is not null.
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IBrushViewChangeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			try {
				__this.OnStartDrawing ();
			} finally {
			}
		}

		static Delegate? cb_onStopDrawing;
		static Delegate GetOnStopDrawingHandler () => cb_onStopDrawing ??= new _JniMarshal_PP_V (n_OnStopDrawing);

		static void n_OnStopDrawing (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IBrushViewChangeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			try {
				__this.OnStopDrawing ();
			} finally {
			}
		}

		static Delegate? cb_onViewAdd_Lja_dralazo_photoeditor_DrawingView_;
		/// <summary>
		/// Uses _JniMarshal_PPL_V because Java passes one extra object reference, the DrawingView.
		/// </summary>
		static Delegate GetOnViewAdd_Lja_dralazo_photoeditor_DrawingView_Handler () => cb_onViewAdd_Lja_dralazo_photoeditor_DrawingView_ ??= new _JniMarshal_PPL_V (n_OnViewAdd_Lja_dralazo_photoeditor_DrawingView_);

		static void n_OnViewAdd_Lja_dralazo_photoeditor_DrawingView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_drawingView)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IBrushViewChangeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The DrawingView handle is wrapped the same way, again without taking over Java's
			// local reference.
			var p0 = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.DrawingView> (native_drawingView, JniHandleOwnership.DoNotTransfer)!;
			try {
				__this.OnViewAdd (p0);
			} finally {
			}
		}

		static Delegate? cb_onViewRemoved_Lja_dralazo_photoeditor_DrawingView_;
		static Delegate GetOnViewRemoved_Lja_dralazo_photoeditor_DrawingView_Handler () => cb_onViewRemoved_Lja_dralazo_photoeditor_DrawingView_ ??= new _JniMarshal_PPL_V (n_OnViewRemoved_Lja_dralazo_photoeditor_DrawingView_);

		static void n_OnViewRemoved_Lja_dralazo_photoeditor_DrawingView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_drawingView)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IBrushViewChangeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.DrawingView> (native_drawingView, JniHandleOwnership.DoNotTransfer)!;
			try {
				__this.OnViewRemoved (p0);
			} finally {
			}
		}
#pragma warning restore 0169
	}
}
