// Binding of ja.dralazo.photoeditor.PhotoEditorView, in the generator's style (its generated file is missing).
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor {

	[Register ("ja/dralazo/photoeditor/PhotoEditorView", DoNotGenerateAcw=true)]
	public partial class PhotoEditorView : global::Android.Widget.RelativeLayout {
		/// <summary>
		/// Caches the lookups for the Java layout class, including the getSource method used below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/PhotoEditorView", typeof (global::JA.Dralazo.Photoeditor.PhotoEditorView));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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
		/// Protected, so the runtime can wrap existing Java views of this class; other code has no
		/// shown way to create one.
		/// </summary>
		protected PhotoEditorView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Each read calls into Java again and nothing is cached on the managed side. The nullable
		/// type lets a null result from Java come back as null.
		/// </summary>
		public unsafe global::Android.Widget.ImageView? Source {
			[Register ("getSource", "()Landroid/widget/ImageView;", "")]
			get {
				// The id is the Java method name, a dot, then its JNI signature: no arguments and
				// an ImageView return value.
				const string __id = "getSource.()Landroid/widget/ImageView;";

				// The call is nonvirtual, so it reaches this Java class's getSource even when a
				// Java subclass overrides it.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned local reference to the wrapper, which then
				// frees it.
				return global::Java.Lang.Object.GetObject<global::Android.Widget.ImageView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
