/*
 * Wraps a Java object that implements the photo editor listener interface so .NET code can call
 * into it. It also supplies the static entry points through which Java calls reach a managed
 * implementation. For outbound calls, each method looks up and caches the Java method ID on the
 * object's own class. It then packs its arguments into a JValue array in signature order and calls
 * the void method. For inbound calls, each n_ method turns raw JNI handles into managed objects
 * and forwards them to the managed listener, and its Get...Handler method caches the delegate that
 * wraps it. The global class reference taken in the constructor serves every lookup and is
 * released in Dispose.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='OnPhotoEditorListener']"
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/OnPhotoEditorListener", DoNotGenerateAcw=true)]
	internal partial class IOnPhotoEditorListenerInvoker : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener {
		/// <summary>
		/// Peer metadata keyed by the Java interface name; java_class_ref reads the interface class
		/// from it, which Validate uses for the instance check.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/OnPhotoEditorListener", typeof (IOnPhotoEditorListenerInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Returns the instance's runtime class rather than the interface class; after Dispose
			// it is zero.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		/// <summary>
		/// Hides the base GetObject and returns the handle's managed peer typed as the listener
		/// interface; the transfer mode decides who owns the handle.
		/// </summary>
		public static new IOnPhotoEditorListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IOnPhotoEditorListener> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call. An object that is not an OnPhotoEditorListener
		/// throws InvalidCastException, naming its actual Java class, before any wrapper state
		/// exists.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "ja.dralazo.photoeditor.OnPhotoEditorListener"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference and zeroes it, so a repeated Dispose skips the delete
		/// instead of freeing the same reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Gets the object's class as a local reference and promotes it to a global reference that
		/// outlives the current JNI frame. It then frees the local one; class_ref backs all
		/// method-ID lookups and ThresholdClass.
		/// </summary>
		public IOnPhotoEditorListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Null until its Get...Handler method first runs; afterwards the same delegate is reused
		/// on every request.
		/// </summary>
		static Delegate? cb_onAddViewListener_Lja_dralazo_photoeditor_ViewType_I;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate only on first call and returns the cached one after that. The
		/// cast's delegate type matches n_OnAddViewListener: environment, this, one object handle
		/// and one int.
		/// </summary>
		static Delegate GetOnAddViewListener_Lja_dralazo_photoeditor_ViewType_IHandler ()
		{
			if (cb_onAddViewListener_Lja_dralazo_photoeditor_ViewType_I == null)
				cb_onAddViewListener_Lja_dralazo_photoeditor_ViewType_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_OnAddViewListener_Lja_dralazo_photoeditor_ViewType_I);
			return cb_onAddViewListener_Lja_dralazo_photoeditor_ViewType_I;
		}

		/// <summary>
		/// Neither handle is taken over (DoNotTransfer). The ViewType handle becomes its managed
		/// peer, and the call goes to whatever managed object implements the interface for
		/// native__this.
		/// </summary>
		static void n_OnAddViewListener_Lja_dralazo_photoeditor_ViewType_I (IntPtr jnienv, IntPtr native__this, IntPtr native_viewType, int numberOfAddedViews)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IOnPhotoEditorListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var viewType = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.ViewType> (native_viewType, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAddViewListener (viewType, numberOfAddedViews);
		}
#pragma warning restore 0169

		/// <summary>
		/// Zero until the first OnAddViewListener call looks up "onAddViewListener" by name and
		/// signature; the ID is then reused for this instance.
		/// </summary>
		IntPtr id_onAddViewListener_Lja_dralazo_photoeditor_ViewType_I;
		public unsafe void OnAddViewListener (global::JA.Dralazo.Photoeditor.ViewType viewType, int numberOfAddedViews)
		{
			if (id_onAddViewListener_Lja_dralazo_photoeditor_ViewType_I == IntPtr.Zero)
				id_onAddViewListener_Lja_dralazo_photoeditor_ViewType_I = JNIEnv.GetMethodID (class_ref, "onAddViewListener", "(Lja/dralazo/photoeditor/ViewType;I)V");
			// The slot order must match the signature "(Lja/dralazo/photoeditor/ViewType;I)V":
			// slot 0 holds the ViewType object and slot 1 holds the int.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (viewType);
			__args [1] = new JValue (numberOfAddedViews);
			// Invokes the Java method on the wrapped object; the signature returns void, so
			// nothing comes back.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onAddViewListener_Lja_dralazo_photoeditor_ViewType_I, __args);
		}

		static Delegate? cb_onEditTextChangeListener_Landroid_view_View_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetOnEditTextChangeListener_Landroid_view_View_Ljava_lang_String_IHandler ()
		{
			if (cb_onEditTextChangeListener_Landroid_view_View_Ljava_lang_String_I == null)
				cb_onEditTextChangeListener_Landroid_view_View_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLI_V) n_OnEditTextChangeListener_Landroid_view_View_Ljava_lang_String_I);
			return cb_onEditTextChangeListener_Landroid_view_View_Ljava_lang_String_I;
		}

		/// <summary>
		/// Same unpacking as the add-view entry point, plus converting the Java string handle into
		/// a .NET string.
		/// </summary>
		static void n_OnEditTextChangeListener_Landroid_view_View_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_rootView, IntPtr native_text, int colorCode)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IOnPhotoEditorListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var rootView = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_rootView, JniHandleOwnership.DoNotTransfer)!;
			var text = JNIEnv.GetString (native_text, JniHandleOwnership.DoNotTransfer)!;
			__this.OnEditTextChangeListener (rootView, text, colorCode);
		}
#pragma warning restore 0169

		IntPtr id_onEditTextChangeListener_Landroid_view_View_Ljava_lang_String_I;
		public unsafe void OnEditTextChangeListener (global::Android.Views.View rootView, string text, int colorCode)
		{
			if (id_onEditTextChangeListener_Landroid_view_View_Ljava_lang_String_I == IntPtr.Zero)
				id_onEditTextChangeListener_Landroid_view_View_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "onEditTextChangeListener", "(Landroid/view/View;Ljava/lang/String;I)V");
			// Creates a Java string as a local reference just for this call. It is deleted right
			// after CallVoidMethod so repeated calls do not pile up local references in the
			// current JNI frame.
			IntPtr native_text = JNIEnv.NewString (text);
			JValue* __args = stackalloc JValue [3];
			// Slot order follows (View, String, int); slot 1 must hold the Java string handle, not
			// the .NET string.
			__args [0] = new JValue (rootView);
			__args [1] = new JValue (native_text);
			__args [2] = new JValue (colorCode);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onEditTextChangeListener_Landroid_view_View_Ljava_lang_String_I, __args);
			JNIEnv.DeleteLocalRef (native_text);
		}

		static Delegate? cb_onRemoveViewListener_Lja_dralazo_photoeditor_ViewType_I;
#pragma warning disable 0169
		static Delegate GetOnRemoveViewListener_Lja_dralazo_photoeditor_ViewType_IHandler ()
		{
			if (cb_onRemoveViewListener_Lja_dralazo_photoeditor_ViewType_I == null)
				cb_onRemoveViewListener_Lja_dralazo_photoeditor_ViewType_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_OnRemoveViewListener_Lja_dralazo_photoeditor_ViewType_I);
			return cb_onRemoveViewListener_Lja_dralazo_photoeditor_ViewType_I;
		}

		/// <summary>
		/// Same unpacking as the add-view entry point, forwarding to OnRemoveViewListener.
		/// </summary>
		static void n_OnRemoveViewListener_Lja_dralazo_photoeditor_ViewType_I (IntPtr jnienv, IntPtr native__this, IntPtr native_viewType, int numberOfAddedViews)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IOnPhotoEditorListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var viewType = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.ViewType> (native_viewType, JniHandleOwnership.DoNotTransfer)!;
			__this.OnRemoveViewListener (viewType, numberOfAddedViews);
		}
#pragma warning restore 0169

		IntPtr id_onRemoveViewListener_Lja_dralazo_photoeditor_ViewType_I;
		public unsafe void OnRemoveViewListener (global::JA.Dralazo.Photoeditor.ViewType viewType, int numberOfAddedViews)
		{
			if (id_onRemoveViewListener_Lja_dralazo_photoeditor_ViewType_I == IntPtr.Zero)
				id_onRemoveViewListener_Lja_dralazo_photoeditor_ViewType_I = JNIEnv.GetMethodID (class_ref, "onRemoveViewListener", "(Lja/dralazo/photoeditor/ViewType;I)V");
			// Two slots laid out as in OnAddViewListener: the ViewType object, then the count.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (viewType);
			__args [1] = new JValue (numberOfAddedViews);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onRemoveViewListener_Lja_dralazo_photoeditor_ViewType_I, __args);
		}

		/// <summary>
		/// Start, stop and touch callbacks each take one object argument. Their delegates therefore
		/// use the one-handle shape, and their outbound calls use a one-slot array.
		/// </summary>
		static Delegate? cb_onStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_;
#pragma warning disable 0169
		static Delegate GetOnStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_Handler ()
		{
			if (cb_onStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_ == null)
				cb_onStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_);
			return cb_onStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_;
		}

		static void n_OnStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_viewType)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IOnPhotoEditorListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var viewType = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.ViewType> (native_viewType, JniHandleOwnership.DoNotTransfer)!;
			__this.OnStartViewChangeListener (viewType);
		}
#pragma warning restore 0169

		IntPtr id_onStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_;
		public unsafe void OnStartViewChangeListener (global::JA.Dralazo.Photoeditor.ViewType viewType)
		{
			if (id_onStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_ == IntPtr.Zero)
				id_onStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_ = JNIEnv.GetMethodID (class_ref, "onStartViewChangeListener", "(Lja/dralazo/photoeditor/ViewType;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (viewType);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_, __args);
		}

		static Delegate? cb_onStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_;
#pragma warning disable 0169
		static Delegate GetOnStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_Handler ()
		{
			if (cb_onStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_ == null)
				cb_onStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_);
			return cb_onStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_;
		}

		static void n_OnStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_viewType)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IOnPhotoEditorListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var viewType = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.ViewType> (native_viewType, JniHandleOwnership.DoNotTransfer)!;
			__this.OnStopViewChangeListener (viewType);
		}
#pragma warning restore 0169

		IntPtr id_onStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_;
		public unsafe void OnStopViewChangeListener (global::JA.Dralazo.Photoeditor.ViewType viewType)
		{
			if (id_onStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_ == IntPtr.Zero)
				id_onStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_ = JNIEnv.GetMethodID (class_ref, "onStopViewChangeListener", "(Lja/dralazo/photoeditor/ViewType;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (viewType);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_, __args);
		}

		static Delegate? cb_onTouchSourceImage_Landroid_view_MotionEvent_;
#pragma warning disable 0169
		static Delegate GetOnTouchSourceImage_Landroid_view_MotionEvent_Handler ()
		{
			if (cb_onTouchSourceImage_Landroid_view_MotionEvent_ == null)
				cb_onTouchSourceImage_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnTouchSourceImage_Landroid_view_MotionEvent_);
			return cb_onTouchSourceImage_Landroid_view_MotionEvent_;
		}

		/// <summary>
		/// The MotionEvent handle is wrapped without taking ownership, and the managed listener
		/// receives its peer.
		/// </summary>
		static void n_OnTouchSourceImage_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_e)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IOnPhotoEditorListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var e = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent> (native_e, JniHandleOwnership.DoNotTransfer)!;
			__this.OnTouchSourceImage (e);
		}
#pragma warning restore 0169

		IntPtr id_onTouchSourceImage_Landroid_view_MotionEvent_;
		/// <summary>
		/// Looks up "onTouchSourceImage" with the MotionEvent signature on first use and passes the
		/// event as the only argument.
		/// </summary>
		public unsafe void OnTouchSourceImage (global::Android.Views.MotionEvent e)
		{
			if (id_onTouchSourceImage_Landroid_view_MotionEvent_ == IntPtr.Zero)
				id_onTouchSourceImage_Landroid_view_MotionEvent_ = JNIEnv.GetMethodID (class_ref, "onTouchSourceImage", "(Landroid/view/MotionEvent;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (e);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onTouchSourceImage_Landroid_view_MotionEvent_, __args);
		}
	}
}
