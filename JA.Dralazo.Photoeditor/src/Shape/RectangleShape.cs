/*
 * Managed face of the Java RectangleShape, a sealed AbstractShape built with no arguments.
 * Creation happens in two JNI steps, with the handle bound between them. The three shape methods
 * forward straight to their Java counterparts, selected by name and signature.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor.Shape {

	/// <include file="../../../../../../docs/IShape.RectangleShape.xml" path="/docs/type[@name='RectangleShape']/*" />
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/shape/RectangleShape", DoNotGenerateAcw=true)]
	public sealed class RectangleShape : global::JA.Dralazo.Photoeditor.Shape.AbstractShape {
		/// <summary>
		/// Peer metadata for the Java RectangleShape class; class_ref, ThresholdClass and every
		/// call below go through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("ja/dralazo/photoeditor/shape/RectangleShape", typeof (RectangleShape));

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
		/// Used to wrap a Java object that already exists rather than constructing one.
		/// </summary>
		internal RectangleShape (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>
		/// <para>ja/dralazo/photoeditor/shape/RectangleShape</para>
		/// </java-name>
		/// <include file="../../../../../../docs/IShape.RectangleShape.xml" path="/docs/constructor[@name='RectangleShape' and count(parameter)=0]" />
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe RectangleShape () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set by base construction means the Java object exists, so
			// construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The Java object is allocated, bound to this peer with ownership of its local
				// reference, and only then constructed with "()V"; the finally block has nothing
				// to release.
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
			// x and y become two Java float arguments in that order; the key picks moveShape by
			// name and (FF)V signature.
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
			// Same two-float layout as MoveShape, sent to startShape instead.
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
			// Called without an argument buffer because stopShape declares none.
			const string __id = "stopShape.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}
	}
}
