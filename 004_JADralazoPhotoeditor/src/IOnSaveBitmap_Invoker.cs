using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor {
	// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@abstract='true' and @visibility='public' and @name='OnSaveBitmap']"
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/OnSaveBitmap", "", "JA.Dralazo.Photoeditor.IOnSaveBitmapInvoker")]
	public partial interface IOnSaveBitmap : IJavaObject, IDisposable, IJavaPeerable
	{

		/// <summary>
		/// The bitmap may be null according to the nullable annotation. Ownership of the Java
		/// bitmap stays with the caller.
		/// </summary>
		[global::Android.Runtime.Register ("onBitmapReady", "(Landroid/graphics/Bitmap;)V", "GetOnBitmapReady_Landroid_graphics_Bitmap_Handler:JA.Dralazo.Photoeditor.IOnSaveBitmapInvoker, PhotoEditor")]
		unsafe void OnBitmapReady (global::Android.Graphics.Bitmap? saveBitmap);

	}

	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/OnSaveBitmap", DoNotGenerateAcw=true)]
	internal partial class IOnSaveBitmapInvoker : global::Java.Lang.Object, IOnSaveBitmap {

		/// <summary>
		/// This is a global reference owned by the invoker and deleted in Dispose.
		/// </summary>
		IntPtr class_ref;

		public static IOnSaveBitmap? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IOnSaveBitmap> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// This rejects handles that do not implement OnSaveBitmap by throwing
			// InvalidCastException.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "ja.dralazo.photoeditor.OnSaveBitmap"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The global reference is released at most once, then zeroed.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public unsafe void OnBitmapReady (global::Android.Graphics.Bitmap? native_saveBitmap)
		{
			const string __id = "onBitmapReady.(Landroid/graphics/Bitmap;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null bitmap becomes a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((native_saveBitmap == null) ? IntPtr.Zero : ((global::Java.Lang.Object) native_saveBitmap).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// This keeps the bitmap wrapper alive so its handle is valid for the whole Java
				// call.
				GC.KeepAlive (native_saveBitmap);
			}
		}

		static Delegate? cb_onBitmapReady_Landroid_graphics_Bitmap_;
#pragma warning disable 0169
		/// <summary>
		/// The cached delegate stays reachable while Java holds the callback pointer.
		/// </summary>
		static Delegate GetOnBitmapReady_Landroid_graphics_Bitmap_Handler () => cb_onBitmapReady_Landroid_graphics_Bitmap_ ??= new _JniMarshal_PPL_V (n_OnBitmapReady_Landroid_graphics_Bitmap_);

		static void n_OnBitmapReady_Landroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_saveBitmap)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IOnSaveBitmap> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The bitmap is wrapped with DoNotTransfer, so this wrapper does not release the
			// caller's reference.
			var saveBitmap = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_saveBitmap, JniHandleOwnership.DoNotTransfer);
			__this.OnBitmapReady (saveBitmap);
		}
#pragma warning restore 0169
	}
}
