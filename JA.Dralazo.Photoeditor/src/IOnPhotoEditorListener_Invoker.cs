/*
 * Binds a Java listener interface to C# so that managed code can implement it and Java can call
 * back into it. Each method's Register attribute pairs a Java method name and JNI signature with a
 * handler getter on IOnPhotoEditorListenerInvoker, and the runtime resolves that getter by name.
 */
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

		/// <summary>
		/// The JNI signature (ViewType, int) returning void must match the Java method exactly, or
		/// the method cannot be bound at runtime.
		/// </summary>
		[global::Android.Runtime.Register ("onAddViewListener", "(Lja/dralazo/photoeditor/ViewType;I)V", "GetOnAddViewListener_Lja_dralazo_photoeditor_ViewType_IHandler:JA.Dralazo.Photoeditor.IOnPhotoEditorListenerInvoker, PhotoEditor")]
		unsafe void OnAddViewListener (global::JA.Dralazo.Photoeditor.ViewType? viewType, int numberOfAddedViews);

		[global::Android.Runtime.Register ("onEditTextChangeListener", "(Landroid/view/View;Ljava/lang/String;I)V", "GetOnEditTextChangeListener_Landroid_view_View_Ljava_lang_String_IHandler:JA.Dralazo.Photoeditor.IOnPhotoEditorListenerInvoker, PhotoEditor")]
		unsafe void OnEditTextChangeListener (global::Android.Views.View? rootView, string? text, int colorCode);

		/// <summary>
		/// This has the same JNI signature as onAddViewListener, so only the Java method name and
		/// the handler getter tell the two apart.
		/// </summary>
		[global::Android.Runtime.Register ("onRemoveViewListener", "(Lja/dralazo/photoeditor/ViewType;I)V", "GetOnRemoveViewListener_Lja_dralazo_photoeditor_ViewType_IHandler:JA.Dralazo.Photoeditor.IOnPhotoEditorListenerInvoker, PhotoEditor")]
		unsafe void OnRemoveViewListener (global::JA.Dralazo.Photoeditor.ViewType? viewType, int numberOfAddedViews);

		[global::Android.Runtime.Register ("onStartViewChangeListener", "(Lja/dralazo/photoeditor/ViewType;)V", "GetOnStartViewChangeListener_Lja_dralazo_photoeditor_ViewType_Handler:JA.Dralazo.Photoeditor.IOnPhotoEditorListenerInvoker, PhotoEditor")]
		unsafe void OnStartViewChangeListener (global::JA.Dralazo.Photoeditor.ViewType? viewType);

		/// <summary>
		/// This pairs with OnStartViewChangeListener and shares its signature.
		/// </summary>
		[global::Android.Runtime.Register ("onStopViewChangeListener", "(Lja/dralazo/photoeditor/ViewType;)V", "GetOnStopViewChangeListener_Lja_dralazo_photoeditor_ViewType_Handler:JA.Dralazo.Photoeditor.IOnPhotoEditorListenerInvoker, PhotoEditor")]
		unsafe void OnStopViewChangeListener (global::JA.Dralazo.Photoeditor.ViewType? viewType);

		/// <summary>
		/// The managed MotionEvent parameter is null when Java passes null.
		/// </summary>
		[global::Android.Runtime.Register ("onTouchSourceImage", "(Landroid/view/MotionEvent;)V", "GetOnTouchSourceImage_Landroid_view_MotionEvent_Handler:JA.Dralazo.Photoeditor.IOnPhotoEditorListenerInvoker, PhotoEditor")]
		unsafe void OnTouchSourceImage (global::Android.Views.MotionEvent? e);

	}

	internal partial class IOnPhotoEditorListenerInvoker : global::Java.Lang.Object, IOnPhotoEditorListener {
	}
}
