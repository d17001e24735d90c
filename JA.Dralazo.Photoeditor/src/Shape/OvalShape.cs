/*
 * Managed face of the Java OvalShape, a sealed AbstractShape with a no-argument constructor. The
 * constructor creates the Java object and binds it in two JNI steps. MoveShape, StartShape and
 * StopShape forward their arguments to the Java methods of the same names with virtual dispatch.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor.Shape {

	/// <include file="../../../../../../docs/IShape.OvalShape.xml" path="/docs/type[@name='OvalShape']/*" />
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/shape/OvalShape", DoNotGenerateAcw=true)]
	public sealed class OvalShape : global::JA.Dralazo.Photoeditor.Shape.AbstractShape {
		/// <summary>
		/// Peer metadata for the Java OvalShape class, shared by every instance for constructor and
		/// method lookups.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("ja/dralazo/photoeditor/shape/OvalShape", typeof (OvalShape));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object handle instead of creating a new one; transfer sets who
		/// owns that reference.
		/// </summary>
		internal OvalShape (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>
		/// <para>ja/dralazo/photoeditor/shape/OvalShape</para>
		/// </java-name>
		/// <include file="../../../../../../docs/IShape.OvalShape.xml" path="/docs/constructor[@name='OvalShape' and count(parameter)=0]" />
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe OvalShape () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the base construction has already bound a handle.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// "()V" selects the no-argument Java constructor; SetHandle gives the new local
				// reference to this peer before FinishCreateInstance runs the constructor body.
				// The finally block is empty because no argument peers need keeping alive.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <java-name>
		/// <para>moveShape</para>
		/// </java-name>
		[global::Android.Runtime.Register ("moveShape", "(FF)V", "")]
		public override unsafe void MoveShape (float x, float y)
		{
			// The two floats fill a stack buffer in the order x, y, matching the (FF)V signature
			// named in the key.
			const string __id = "moveShape.(FF)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (x);
			__args [1] = new JniArgumentValue (y);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		/// <java-name>
		/// <para>startShape</para>
		/// </java-name>
		[global::Android.Runtime.Register ("startShape", "(FF)V", "")]
		public override unsafe void StartShape (float x, float y)
		{
			// Packed the same way as MoveShape but keyed to startShape, so the two calls never
			// resolve to the same Java method.
			const string __id = "startShape.(FF)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (x);
			__args [1] = new JniArgumentValue (y);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		/// <java-name>
		/// <para>stopShape</para>
		/// </java-name>
		[global::Android.Runtime.Register ("stopShape", "()V", "")]
		public override unsafe void StopShape ()
		{
			// No arguments, so null replaces the buffer.
			const string __id = "stopShape.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}
	}
}
