// The half of IBrushViewChangeListenerInvoker that IBrushViewChangeListener_Invoker.cs uses and lacks, in the generator's style.
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor {

	internal partial class IBrushViewChangeListenerInvoker {
		/// <summary>
		/// Lookups are keyed on the Java listener interface, not on the concrete class of the
		/// wrapped object.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/BrushViewChangeListener", typeof (IBrushViewChangeListenerInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			// Returns the per-instance class_ref that the constructor sets, which is the object's
			// runtime class, while java_class_ref is the interface.
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public IBrushViewChangeListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Validate runs before the base constructor. The object's class is then fetched as a
			// local reference and promoted to a global one, because a local reference stops being
			// valid when the current JNI frame ends.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			// Freeing the local reference once it is promoted keeps the JNI local reference table
			// from growing.
			JNIEnv.DeleteLocalRef (local_ref);
		}
	}
}
