/*
 * Managed face of the Java LineShape, a sealed AbstractShape built from a Context and an
 * ArrowPointerLocation. Construction creates the Java object through JNI in two steps, binds its
 * handle between them, and keeps both arguments alive until the calls return. MoveShape,
 * StartShape and StopShape each forward to the Java method of the same name through a
 * "name.signature" key. The three deprecated constants are fixed values registered under Java
 * field names. AngleRad is ArrowAngle in radians (30 × π / 180 ≈ 0.5235988), and as C# constants
 * they are compiled into the code that uses them.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor.Shape {

	/// <summary>
	/// <para>LineShape object which helps to draw Line shape given arrow pointer location from start and end of the line</para>
	/// </summary>
	/// <include file="../../../../../../docs/IShape.LineShape.xml" path="/docs/type[@name='LineShape']/*" />
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/shape/LineShape", DoNotGenerateAcw=true)]
	public sealed class LineShape : global::JA.Dralazo.Photoeditor.Shape.AbstractShape {

		/// <include file="../../../../../../docs/IShape.LineShape.xml" path="/docs/field[@name='ANGLE_RAD']/*" />
		[global::Android.Runtime.Register ("ANGLE_RAD")]
		[global::System.ObsoleteAttribute(@"deprecated")]
		public const float AngleRad = (float) 0.5235988;
		/// <include file="../../../../../../docs/IShape.LineShape.xml" path="/docs/field[@name='ARROW_ANGLE']/*" />
		[global::Android.Runtime.Register ("ARROW_ANGLE")]
		[global::System.ObsoleteAttribute(@"deprecated")]
		public const double ArrowAngle = (double) 30;
		/// <include file="../../../../../../docs/IShape.LineShape.xml" path="/docs/field[@name='MAX_ARROW_RADIUS_DP']/*" />
		[global::Android.Runtime.Register ("MAX_ARROW_RADIUS_DP")]
		[global::System.ObsoleteAttribute(@"deprecated")]
		public const float MaxArrowRadiusDp = (float) 32;
		/// <summary>
		/// Peer metadata for the Java LineShape class, supplying the class handle, the constructor
		/// calls and the instance-method lookups below.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("ja/dralazo/photoeditor/shape/LineShape", typeof (LineShape));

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
		/// Wraps an existing Java object; transfer says whether this peer takes over the JNI
		/// reference.
		/// </summary>
		internal LineShape (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>
		/// <para>ja/dralazo/photoeditor/shape/LineShape</para>
		/// </java-name>
		/// <include file="../../../../../../docs/IShape.LineShape.xml" path="/docs/constructor[@name='LineShape' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='ja.dralazo.photoeditor.shape.ArrowPointerLocation']]" />
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Lja/dralazo/photoeditor/shape/ArrowPointerLocation;)V", "")]
		public unsafe LineShape (global::Android.Content.Context? context, global::JA.Dralazo.Photoeditor.Shape.ArrowPointerLocation? pointerLocation) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the base construction has already bound a Java object, no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null context or pointerLocation is passed to Java as null.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((pointerLocation == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pointerLocation).Handle);
				// StartCreateInstance allocates the Java object for this signature and GetType().
				// SetHandle then binds it to this peer and takes over the local reference, and
				// only then does FinishCreateInstance run the Java constructor with the same
				// arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lja/dralazo/photoeditor/shape/ArrowPointerLocation;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lja/dralazo/photoeditor/shape/ArrowPointerLocation;)V", this, __args);
			} finally {
				// Keeps both argument peers reachable until the JNI calls finish, so the handles
				// copied into __args stay valid for the whole call.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (pointerLocation);
			}
		}

		/// <java-name>
		/// <para>moveShape</para>
		/// </java-name>
		[global::Android.Runtime.Register ("moveShape", "(FF)V", "")]
		public override unsafe void MoveShape (float x, float y)
		{
			// The key joins the Java method name to its JNI signature; InvokeAbstractVoidMethod
			// calls it on this object with virtual dispatch.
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
			// Same float packing as MoveShape, x first and y second, for the (FF)V signature in
			// the key.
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
			// stopShape takes no arguments, so null stands in for the argument buffer.
			const string __id = "stopShape.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}
	}
}
