/*
 * Wraps a Java object implementing the single-method OnSaveBitmap callback so .NET code can invoke
 * onBitmapReady on it. It also provides the static entry point that carries a Java-side
 * onBitmapReady call to a managed implementation. The constructor checks the handle's type, then
 * keeps a global reference to its class for the one lazy method-ID lookup. Dispose releases that
 * reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='OnSaveBitmap']"
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/OnSaveBitmap", DoNotGenerateAcw=true)]
	internal partial class IOnSaveBitmapInvoker : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.IOnSaveBitmap {
		static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/OnSaveBitmap", typeof (IOnSaveBitmapInvoker));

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
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		/// <summary>
		/// Returns the managed peer for the handle, typed as IOnSaveBitmap.
		/// </summary>
		public static new IOnSaveBitmap? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IOnSaveBitmap> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor stores the handle. It throws InvalidCastException
		/// naming the real Java class when the object does not implement OnSaveBitmap.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "ja.dralazo.photoeditor.OnSaveBitmap"));
			return handle;
		}

		/// <summary>
		/// Zeroing class_ref after the delete keeps a second Dispose from freeing the same global
		/// reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// The class is held as a global reference because a local one is valid only in the current
		/// JNI frame; the temporary local reference is freed at once.
		/// </summary>
		public IOnSaveBitmapInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_onBitmapReady_Landroid_graphics_Bitmap_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the native-callable delegate for n_OnBitmapReady on the first request and returns
		/// the cached one afterwards.
		/// </summary>
		static Delegate GetOnBitmapReady_Landroid_graphics_Bitmap_Handler ()
		{
			if (cb_onBitmapReady_Landroid_graphics_Bitmap_ == null)
				cb_onBitmapReady_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBitmapReady_Landroid_graphics_Bitmap_);
			return cb_onBitmapReady_Landroid_graphics_Bitmap_;
		}

		/// <summary>
		/// Maps both handles to managed objects without taking ownership and hands the bitmap to
		/// the managed implementation.
		/// </summary>
		static void n_OnBitmapReady_Landroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_saveBitmap)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.IOnSaveBitmap> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var saveBitmap = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_saveBitmap, JniHandleOwnership.DoNotTransfer)!;
			__this.OnBitmapReady (saveBitmap);
		}
#pragma warning restore 0169

		IntPtr id_onBitmapReady_Landroid_graphics_Bitmap_;
		/// <summary>
		/// Looks up onBitmapReady with its Bitmap signature once per instance. It then calls the
		/// method on the wrapped object with the bitmap as the only argument.
		/// </summary>
		public unsafe void OnBitmapReady (global::Android.Graphics.Bitmap saveBitmap)
		{
			if (id_onBitmapReady_Landroid_graphics_Bitmap_ == IntPtr.Zero)
				id_onBitmapReady_Landroid_graphics_Bitmap_ = JNIEnv.GetMethodID (class_ref, "onBitmapReady", "(Landroid/graphics/Bitmap;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (saveBitmap);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onBitmapReady_Landroid_graphics_Bitmap_, __args);
		}
	}
}
