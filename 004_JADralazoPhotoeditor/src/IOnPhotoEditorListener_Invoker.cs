using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor {
	/// <summary>
	///  Callback interface used to notify the application [PhotoEditorView],
	///  [PhotoEditor] state change
	/// </summary>
	// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@abstract='true' and @visibility='public' and @name='OnPhotoEditorListener']"
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/OnPhotoEditorListener", "", "JA.Dralazo.Photoeditor.IOnPhotoEditorListenerInvoker")]
	public partial interface IOnPhotoEditorListener : IJavaObject, IDisposable, IJavaPeerable
	{

		[global::Android.Runtime.Register ("onAddViewListener", "(Lja/dralazo/photoeditor/ViewType;I)V", "GetOnAddViewListener_Lja_dralazo_photoeditor_ViewType_IHandler:JA.Dralazo.Photoeditor.IOnPhotoEditorListenerInvoker, PhotoEditor")]
		unsafe void OnAddViewListener (global::JA.Dralazo.Photoeditor.ViewType? viewType, int numberOfAddedViews);

		[global::Android.Runtime.Register ("onEditTextChangeListener", "(Landroid/view/View;Ljava/lang/String;I)V", "GetOnEditTextChangeListener_Landroid_view_View_Ljava_lang_String_IHandler:JA.Dralazo.Photoeditor.IOnPhotoEditorListenerInvoker, PhotoEditor")]
		unsafe void OnEditTextChangeListener (global::Android.Views.View? rootView, string? text, int colorCode);

		[global::Android.Runtime.Register ("onRemoveViewListener", "(Lja/dralazo/photoeditor/ViewType;I)V", "GetOnRemoveViewListener_Lja_dralazo_photoeditor_ViewType_IHandler:JA.Dralazo.Photoeditor.IOnPhotoEditorListenerInvoker, PhotoEditor")]
		unsafe void OnRemoveViewListener (global::JA.Dralazo.Photoeditor.ViewType? viewType, int numberOfAddedViews);

		[global::Android.Runtime.Register ("onStartViewChangeListener", "(Lja/dralazo/photoeditor/ViewType;)V", "GetOnStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_Handler:JA.Dralazo.Photoeditor.IOnPhotoEditorListenerInvoker, PhotoEditor")]
		unsafe void OnStartViewChangeListener (global::JA.Dralazo.Photoeditor.ViewType? viewType);

		[global::Android.Runtime.Register ("onStopViewChangeListener", "(Lja/dralazo/photoeditor/ViewType;)V", "GetOnStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_Handler:JA.Dralazo.Photoeditor.IOnPhotoEditorListenerInvoker, PhotoEditor")]
		unsafe void OnStopViewChangeListener (global::JA.Dralazo.Photoeditor.ViewType? viewType);

		[global::Android.Runtime.Register ("onTouchSourceImage", "(Landroid/view/MotionEvent;)V", "GetOnTouchSourceImage_Landroid_view_MotionEvent_Handler:JA.Dralazo.Photoeditor.IOnPhotoEditorListenerInvoker, PhotoEditor")]
		unsafe void OnTouchSourceImage (global::Android.Views.MotionEvent? e);

	}

	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/OnPhotoEditorListener", DoNotGenerateAcw=true)]
	internal partial class IOnPhotoEditorListenerInvoker : global::Java.Lang.Object, IOnPhotoEditorListener {

		/// <summary>
		/// This is a global reference owned by this invoker and released in Dispose.
		/// </summary>
		IntPtr class_ref;

		public static IOnPhotoEditorListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IOnPhotoEditorListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// This fails early with InvalidCastException when the handle does not implement
			// OnPhotoEditorListener.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "ja.dralazo.photoeditor.OnPhotoEditorListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The reference is released once and then cleared, so a second Dispose does nothing.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public unsafe void OnAddViewListener (global::JA.Dralazo.Photoeditor.ViewType? viewType, int numberOfAddedViews)
		{
			const string __id = "onAddViewListener.(Lja/dralazo/photoeditor/ViewType;I)V";
			try {
				// Two slots are needed, for the view type reference and the int count.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((viewType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewType).Handle);
				// The int is passed by value, so no reference has to be kept alive for it.
				__args [1] = new JniArgumentValue (numberOfAddedViews);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (viewType);
			}
		}

		public unsafe void OnEditTextChangeListener (global::Android.Views.View? rootView, string? text, int colorCode)
		{
			const string __id = "onEditTextChangeListener.(Landroid/view/View;Ljava/lang/String;I)V";
			try {
				// Java needs its own string object. A null text gives a null reference.
				var native_text = JNIEnv.NewString (text);
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((rootView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) rootView).Handle);
				// The string's local reference goes in the middle slot to match the (View, String,
				// int) signature order.
				__args [1] = new JniArgumentValue (native_text);
				__args [2] = new JniArgumentValue (colorCode);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				// The local string reference is deleted after the call to free its slot in the JNI
				// local reference table.
				JNIEnv.DeleteLocalRef (native_text);
			} finally {
				// Only the view wrapper needs KeepAlive. The string was copied into a Java object.
				GC.KeepAlive (rootView);
			}
		}

		public unsafe void OnRemoveViewListener (global::JA.Dralazo.Photoeditor.ViewType? viewType, int numberOfAddedViews)
		{
			const string __id = "onRemoveViewListener.(Lja/dralazo/photoeditor/ViewType;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((viewType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewType).Handle);
				__args [1] = new JniArgumentValue (numberOfAddedViews);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (viewType);
			}
		}

		public unsafe void OnStartViewChangeListener (global::JA.Dralazo.Photoeditor.ViewType? viewType)
		{
			const string __id = "onStartViewChangeListener.(Lja/dralazo/photoeditor/ViewType;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((viewType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewType).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (viewType);
			}
		}

		public unsafe void OnStopViewChangeListener (global::JA.Dralazo.Photoeditor.ViewType? viewType)
		{
			const string __id = "onStopViewChangeListener.(Lja/dralazo/photoeditor/ViewType;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((viewType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewType).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (viewType);
			}
		}

		public unsafe void OnTouchSourceImage (global::Android.Views.MotionEvent? native_e)
		{
			const string __id = "onTouchSourceImage.(Landroid/view/MotionEvent;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null motion event is passed to Java as null.
				__args [0] = new JniArgumentValue ((native_e == null) ? IntPtr.Zero : ((global::Java.Lang.Object) native_e).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (native_e);
			}
		}

		static Delegate? cb_onAddViewListener_Lja_dralazo_photoeditor_ViewType_I;
#pragma warning disable 0169
		/// <summary>
		/// The delegate cache keeps the callback reachable while Java holds its native pointer.
		/// </summary>
		static Delegate GetOnAddViewListener_Lja_dralazo_photoeditor_ViewType_IHandler () => cb_onAddViewListener_Lja_dralazo_photoeditor_ViewType_I ??= new _JniMarshal_PPLI_V (n_OnAddViewListener_Lja_dralazo_photoeditor_ViewType_I);

		static void n_OnAddViewListener_Lja_dralazo_photoeditor_ViewType_I (IntPtr jnienv, IntPtr native__this, IntPtr native_viewType, int numberOfAddedViews)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IOnPhotoEditorListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The view type is borrowed with DoNotTransfer and may be null when Java passes null.
			var viewType = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ViewType> (native_viewType, JniHandleOwnership.DoNotTransfer);
			__this.OnAddViewListener (viewType, numberOfAddedViews);
		}

		static Delegate? cb_onEditTextChangeListener_Landroid_view_View_Ljava_lang_String_I;
		/// <summary>
		/// PPLLI_V means the environment, this pointer, two object references and an int, returning
		/// void.
		/// </summary>
		static Delegate GetOnEditTextChangeListener_Landroid_view_View_Ljava_lang_String_IHandler () => cb_onEditTextChangeListener_Landroid_view_View_Ljava_lang_String_I ??= new _JniMarshal_PPLLI_V (n_OnEditTextChangeListener_Landroid_view_View_Ljava_lang_String_I);

		static void n_OnEditTextChangeListener_Landroid_view_View_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_rootView, IntPtr native_text, int colorCode)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IOnPhotoEditorListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var rootView = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_rootView, JniHandleOwnership.DoNotTransfer);
			// This copies the Java string into a managed string. Null becomes null, and the
			// reference stays owned by the caller.
			var text = JNIEnv.GetString (native_text, JniHandleOwnership.DoNotTransfer);
			__this.OnEditTextChangeListener (rootView, text, colorCode);
		}

		static Delegate? cb_onRemoveViewListener_Lja_dralazo_photoeditor_ViewType_I;
		static Delegate GetOnRemoveViewListener_Lja_dralazo_photoeditor_ViewType_IHandler () => cb_onRemoveViewListener_Lja_dralazo_photoeditor_ViewType_I ??= new _JniMarshal_PPLI_V (n_OnRemoveViewListener_Lja_dralazo_photoeditor_ViewType_I);

		static void n_OnRemoveViewListener_Lja_dralazo_photoeditor_ViewType_I (IntPtr jnienv, IntPtr native__this, IntPtr native_viewType, int numberOfAddedViews)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IOnPhotoEditorListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The reference is borrowed from Java. Null stays null.
			var viewType = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ViewType> (native_viewType, JniHandleOwnership.DoNotTransfer);
			__this.OnRemoveViewListener (viewType, numberOfAddedViews);
		}

		static Delegate? cb_onStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_;
		static Delegate GetOnStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_Handler () => cb_onStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_ ??= new _JniMarshal_PPL_V (n_OnStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_);

		static void n_OnStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_viewType)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IOnPhotoEditorListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var viewType = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ViewType> (native_viewType, JniHandleOwnership.DoNotTransfer);
			__this.OnStartViewChangeListener (viewType);
		}

		static Delegate? cb_onStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_;
		static Delegate GetOnStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_Handler () => cb_onStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_ ??= new _JniMarshal_PPL_V (n_OnStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_);

		static void n_OnStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_viewType)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IOnPhotoEditorListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var viewType = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ViewType> (native_viewType, JniHandleOwnership.DoNotTransfer);
			__this.OnStopViewChangeListener (viewType);
		}

		static Delegate? cb_onTouchSourceImage_Landroid_view_MotionEvent_;
		static Delegate GetOnTouchSourceImage_Landroid_view_MotionEvent_Handler () => cb_onTouchSourceImage_Landroid_view_MotionEvent_ ??= new _JniMarshal_PPL_V (n_OnTouchSourceImage_Landroid_view_MotionEvent_);

		static void n_OnTouchSourceImage_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_e)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IOnPhotoEditorListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The event reference is owned by the Java caller and only wrapped here.
			var e = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent> (native_e, JniHandleOwnership.DoNotTransfer);
			__this.OnTouchSourceImage (e);
		}
#pragma warning restore 0169
	}
}
