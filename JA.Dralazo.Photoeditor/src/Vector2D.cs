/*
 * Gives C# code access to the Java class ja/dralazo/photoeditor/Vector2D, which extends
 * android.graphics.PointF. C# can construct one empty or from two floats, call its normalize
 * method, and call its static getAngle on two vectors. Construction and calls go through the
 * _members table keyed by JNI signatures. Java calls to normalize come back through the cached
 * handler into the managed Normalize, so C# subclass overrides take part.
 */
using Android.Runtime;
using System;
using Android.Graphics;
using Java.Interop;


namespace JA.Dralazo.Photoeditor {
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/Vector2D", DoNotGenerateAcw=true)]
	public class Vector2D : global::Android.Graphics.PointF {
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

		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("ja/dralazo/photoeditor/Vector2D", typeof (Vector2D));

		protected Vector2D (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe Vector2D () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Follows the same create, attach and finish sequence as the two-float constructor
				// below, with no arguments.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		[Register (".ctor", "(FF)V", "")]
		public unsafe Vector2D (float x, float y) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				// x goes in slot 0 and y in slot 1 to match (FF)V; for example, new Vector2D(3f,
				// 4f) passes 3 and then 4 to the Java constructor.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (x);
				__args [1] = new JniArgumentValue (y);
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("(FF)V", GetType (), __args);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(FF)V", this, __args);
			} finally {
			}
		}

		static Delegate cb_normalize;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on Normalize; the delegate is built on first request and
		/// kept in cb_normalize.
		/// </summary>
		static Delegate GetNormalizeHandler ()
		{
			if (cb_normalize == null)
				cb_normalize = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Normalize);
			return cb_normalize;
		}

		static void n_Normalize (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.Vector2D __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.Vector2D> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Normalize ();
		}
#pragma warning restore 0169

		[Register ("getAngle", "(Lja/dralazo/photoeditor/Vector2D;Lja/dralazo/photoeditor/Vector2D;)F", "")]
		public static unsafe float GetAngle (global::JA.Dralazo.Photoeditor.Vector2D vector1, global::JA.Dralazo.Photoeditor.Vector2D vector2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null vector is sent as a zero handle, which Java receives as null; otherwise
				// the Java instance's handle behind the wrapper is passed.
				__args [0] = new JniArgumentValue ((vector1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) vector1).Handle);
				__args [1] = new JniArgumentValue ((vector2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) vector2).Handle);
				// A static call, so no instance goes with it; the trailing F in the signature
				// makes the JNI call return a float, which is passed back unchanged.
				var __rsval = _members.StaticMethods.InvokeSingleMethod ("getAngle.(Lja/dralazo/photoeditor/Vector2D;Lja/dralazo/photoeditor/Vector2D;)F", __args);
				return __rsval;
			} finally {
			}
		}

		[Register ("normalize", "()V", "GetNormalizeHandler")]
		public virtual unsafe void Normalize ()
		{
			try {
				 	const string __id = "normalize.()V";
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

	}
}
