/*
 * Gives C# code access to the Java class ja/dralazo/photoeditor/TextureRenderer, with its init,
 * renderTexture, tearDown, updateTextureSize and updateViewSize methods. Each public virtual
 * method puts its int arguments into a stack array and has the shared _members table call the Java
 * method named by a name-plus-JNI-signature key. Calls from Java come back through the Register
 * attributes. Each attribute names a handler getter that builds and caches a delegate to a static
 * n_ method. That method finds the managed wrapper for the Java object and calls the virtual
 * method, so a C# subclass override runs.
 */
using Android.Runtime;
using System;
using Java.Interop;

namespace JA.Dralazo.Photoeditor {
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/TextureRenderer", DoNotGenerateAcw=true)]
	public class TextureRenderer : global::Java.Lang.Object {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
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
		/// One lookup table, shared by all instances, that pairs the Java class name with this
		/// managed type; the constructor, every method call and the class handle properties go
		/// through it.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("ja/dralazo/photoeditor/TextureRenderer", typeof (TextureRenderer));

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the passed reference or leaves it with the caller.
		/// </summary>
		protected TextureRenderer (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static Delegate cb_init;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on Init; builds the JNI-callable delegate once and
		/// reuses it from cb_init after that.
		/// </summary>
		static Delegate GetInitHandler ()
		{
			if (cb_init == null)
				cb_init = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Init);
			return cb_init;
		}

		static void n_Init (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this belongs to the JNI call and must not be released
			// by the wrapper.
			global::JA.Dralazo.Photoeditor.TextureRenderer __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextureRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Init ();
		}
#pragma warning restore 0169

		[Register (".ctor", "()V", "")]
		public unsafe TextureRenderer () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java instance is already attached, creating another would give this wrapper a
			// second Java object, so the constructor stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() rather than the declared type lets a C# subclass get its own
				// Java counterpart instead of a plain TextureRenderer.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// TransferLocalRef hands the local reference from the creation step to this
				// wrapper, which keeps a lasting reference in its place.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java ()V constructor on the object allocated above; it comes after
				// SetHandle because it acts on this wrapper's handle.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate cb_renderTexture_I;
#pragma warning disable 0169
		static Delegate GetRenderTexture_IHandler ()
		{
			if (cb_renderTexture_I == null)
				cb_renderTexture_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_RenderTexture_I);
			return cb_renderTexture_I;
		}

		static void n_RenderTexture_I (IntPtr jnienv, IntPtr native__this, int texId)
		{
			global::JA.Dralazo.Photoeditor.TextureRenderer __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextureRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RenderTexture (texId);
		}
#pragma warning restore 0169

		static Delegate cb_tearDown;
#pragma warning disable 0169
		static Delegate GetTearDownHandler ()
		{
			if (cb_tearDown == null)
				cb_tearDown = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_TearDown);
			return cb_tearDown;
		}

		static void n_TearDown (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.TextureRenderer __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextureRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TearDown ();
		}
#pragma warning restore 0169

		static Delegate cb_updateTextureSize_II;
#pragma warning disable 0169
		static Delegate GetUpdateTextureSize_IIHandler ()
		{
			if (cb_updateTextureSize_II == null)
				cb_updateTextureSize_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int>) n_UpdateTextureSize_II);
			return cb_updateTextureSize_II;
		}

		static void n_UpdateTextureSize_II (IntPtr jnienv, IntPtr native__this, int texWidth, int texHeight)
		{
			global::JA.Dralazo.Photoeditor.TextureRenderer __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextureRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UpdateTextureSize (texWidth, texHeight);
		}
#pragma warning restore 0169

		static Delegate cb_updateViewSize_II;
#pragma warning disable 0169
		static Delegate GetUpdateViewSize_IIHandler ()
		{
			if (cb_updateViewSize_II == null)
				cb_updateViewSize_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int>) n_UpdateViewSize_II);
			return cb_updateViewSize_II;
		}

		static void n_UpdateViewSize_II (IntPtr jnienv, IntPtr native__this, int viewWidth, int viewHeight)
		{
			global::JA.Dralazo.Photoeditor.TextureRenderer __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextureRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UpdateViewSize (viewWidth, viewHeight);
		}
#pragma warning restore 0169

		[Register ("init", "()V", "GetInitHandler")]
		public virtual unsafe void Init ()
		{
			try {
				 	// The key joins the Java method name and its JNI signature, here no arguments
				 	// and a void return; null stands for the empty argument list.
				 	const string __id = "init.()V";
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		[Register ("renderTexture", "(I)V", "GetRenderTexture_IHandler")]
		public virtual unsafe void RenderTexture (int texId)
		{
			try {
				// One argument slot for texId; the slot count and order must match the (I)V
				// signature in __id.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (texId);
				const string __id = "renderTexture.(I)V";
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		[Register ("tearDown", "()V", "GetTearDownHandler")]
		public virtual unsafe void TearDown ()
		{
			try {
				 	const string __id = "tearDown.()V";
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		[Register ("updateTextureSize", "(II)V", "GetUpdateTextureSize_IIHandler")]
		public virtual unsafe void UpdateTextureSize (int texWidth, int texHeight)
		{
			try {
				// Width goes in slot 0 and height in slot 1, matching (II)V; for example,
				// UpdateTextureSize(1920, 1080) sends 1920 and then 1080.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (texWidth);
				__args [1] = new JniArgumentValue (texHeight);
				const string __id = "updateTextureSize.(II)V";
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		[Register ("updateViewSize", "(II)V", "GetUpdateViewSize_IIHandler")]
		public virtual unsafe void UpdateViewSize (int viewWidth, int viewHeight)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (viewWidth);
				__args [1] = new JniArgumentValue (viewHeight);
				const string __id = "updateViewSize.(II)V";
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

	}
}
