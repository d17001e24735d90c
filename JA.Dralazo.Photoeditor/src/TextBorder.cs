// Binding of ja.dralazo.photoeditor.TextBorder, in the generator's style (its generated file is missing).
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor {

	[Register ("ja/dralazo/photoeditor/TextBorder", DoNotGenerateAcw=true)]
	public sealed partial class TextBorder : global::Java.Lang.Object {
		/// <summary>
		/// Caches the lookups for the Java class; this binding exposes no members of its own.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/TextBorder", typeof (global::JA.Dralazo.Photoeditor.TextBorder));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Used with ThresholdType so that bindings can choose nonvirtual or virtual dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so managed code outside the assembly can only get this object by wrapping one
		/// that Java returns.
		/// </summary>
		internal TextBorder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
