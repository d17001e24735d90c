/*
 * Wraps any Java object implementing the ShapeType interface so that managed code can hold it as
 * IShapeType. It adds no methods of its own. Construction checks the object against the interface
 * in Validate and pins a global reference to the object's runtime class. Dispose releases that
 * reference once before the base releases the object.
 */
using System;
using Android.Runtime;

namespace JA.Dralazo.Photoeditor.Shape {
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/shape/ShapeType", DoNotGenerateAcw=true)]
	internal class IShapeTypeInvoker : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.Shape.IShapeType {
		/// <summary>
		/// Peer metadata for the Java ShapeType interface; java_class_ref and ThresholdType both
		/// read from it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("ja/dralazo/photoeditor/shape/ShapeType", typeof (IShapeTypeInvoker));

		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		IntPtr class_ref;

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

		/// <summary>
		/// Returns the peer typed as IShapeType; transfer decides whether the runtime takes over
		/// the reference in handle.
		/// </summary>
		public static new global::JA.Dralazo.Photoeditor.Shape.IShapeType? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.Shape.IShapeType> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Evaluated inside the base-constructor argument list, so a mismatched handle throws
			// InvalidCastException before the base object is set up.
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "ja.dralazo.photoeditor.shape.ShapeType"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing after the delete means repeated Dispose calls skip the release instead of
			// freeing the reference twice.
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IShapeTypeInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is promoted to a global one so it outlives the current JNI
			// frame, then freed right away.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

	}
}
