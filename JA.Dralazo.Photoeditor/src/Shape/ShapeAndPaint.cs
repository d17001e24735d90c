/*
 * Managed face of the Java ShapeAndPaint, which pairs an AbstractShape with an Android Paint. The
 * constructor passes both to Java and keeps them alive during the JNI calls. The Shape and Paint
 * properties read them back through getShape and getPaint. Each read crosses JNI and wraps the
 * returned reference, so a null on the Java side comes back as null. Unlike the shape classes,
 * this type is not sealed and has a protected handle constructor for subclasses.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor.Shape {
	/// <include file="../../../../../../docs/IShape.ShapeAndPaint.xml" path="/docs/type[@name='ShapeAndPaint']/*" />
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/shape/ShapeAndPaint", DoNotGenerateAcw=true)]
	public class ShapeAndPaint : global::Java.Lang.Object {
		/// <summary>
		/// Peer metadata for the Java ShapeAndPaint class, used for construction and both getters.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("ja/dralazo/photoeditor/shape/ShapeAndPaint", typeof (ShapeAndPaint));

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
		/// Protected so subclasses can wrap an existing Java object; transfer decides ownership of
		/// that reference.
		/// </summary>
		protected ShapeAndPaint (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>
		/// <para>ja/dralazo/photoeditor/shape/ShapeAndPaint</para>
		/// </java-name>
		/// <include file="../../../../../../docs/IShape.ShapeAndPaint.xml" path="/docs/constructor[@name='ShapeAndPaint' and count(parameter)=2 and parameter[1][@type='ja.dralazo.photoeditor.shape.AbstractShape'] and parameter[2][@type='android.graphics.Paint']]" />
		[global::Android.Runtime.Register (".ctor", "(Lja/dralazo/photoeditor/shape/AbstractShape;Landroid/graphics/Paint;)V", "")]
		public unsafe ShapeAndPaint (global::JA.Dralazo.Photoeditor.Shape.AbstractShape? shape, global::Android.Graphics.Paint? paint) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already bound during base construction means no Java object is created
			// here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Null arguments become Java nulls; otherwise Java receives references to the same
				// objects the managed peers wrap.
				__args [0] = new JniArgumentValue ((shape == null) ? IntPtr.Zero : ((global::Java.Lang.Object) shape).Handle);
				__args [1] = new JniArgumentValue ((paint == null) ? IntPtr.Zero : ((global::Java.Lang.Object) paint).Handle);
				// Allocate, bind the local reference to this peer, then run the two-argument Java
				// constructor, in that order.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lja/dralazo/photoeditor/shape/AbstractShape;Landroid/graphics/Paint;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lja/dralazo/photoeditor/shape/AbstractShape;Landroid/graphics/Paint;)V", this, __args);
			} finally {
				// Keeps shape and paint reachable until the JNI calls return, so their handles in
				// __args stay valid.
				global::System.GC.KeepAlive (shape);
				global::System.GC.KeepAlive (paint);
			}
		}

		/// <java-name>
		/// <para>getPaint</para>
		/// </java-name>
		public unsafe global::Android.Graphics.Paint? Paint {
			[global::Android.Runtime.Register ("getPaint", "()Landroid/graphics/Paint;", "")]
			get {
				const string __id = "getPaint.()Landroid/graphics/Paint;";
				// InvokeNonvirtualObjectMethod calls getPaint as declared on ShapeAndPaint, not
				// through virtual dispatch. The returned local reference goes to GetObject with
				// TransferLocalRef, so the wrapper takes ownership of it.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Paint> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <java-name>
		/// <para>getShape</para>
		/// </java-name>
		public unsafe global::JA.Dralazo.Photoeditor.Shape.AbstractShape? Shape {
			[global::Android.Runtime.Register ("getShape", "()Lja/dralazo/photoeditor/shape/AbstractShape;", "")]
			get {
				const string __id = "getShape.()Lja/dralazo/photoeditor/shape/AbstractShape;";
				// Same pattern for getShape, with the result typed as AbstractShape; a null Java
				// result yields null.
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.Shape.AbstractShape> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
