// Binding of ja.dralazo.photoeditor.ViewType, in the generator's style (its generated file is missing).
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor {

	[Register ("ja/dralazo/photoeditor/ViewType", DoNotGenerateAcw=true)]
	public sealed partial class ViewType : global::Java.Lang.Enum {
		/// <summary>
		/// Caches the lookups for the Java enum class. No constants are bound, so values come only
		/// from Java.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/ViewType", typeof (global::JA.Dralazo.Photoeditor.ViewType));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Bindings compare an object's type against these two values to pick a dispatch mode.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so managed code cannot add values to this Java enum.
		/// </summary>
		internal ViewType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
