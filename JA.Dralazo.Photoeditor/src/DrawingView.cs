// Binding of ja.dralazo.photoeditor.DrawingView, in the generator's style (its generated file is missing).
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor {

	[Register ("ja/dralazo/photoeditor/DrawingView", DoNotGenerateAcw=true)]
	public partial class DrawingView : global::Android.Views.View {
		/// <summary>
		/// Caches the JNI class and member lookups for the Java class named in the string; every
		/// member below reads through this one static instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/DrawingView", typeof (global::JA.Dralazo.Photoeditor.DrawingView));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Bindings compare an object's managed type against ThresholdClass and ThresholdType to
		/// choose between a nonvirtual call and ordinary Java dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap a Java object that already exists; transfer
		/// says whether the wrapper takes over the handle.
		/// </summary>
		protected DrawingView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
