// Binding of ja.dralazo.photoeditor.shape.ShapeBuilder, in the generator's style (its generated file is missing).
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor.Shape {

	[Register ("ja/dralazo/photoeditor/shape/ShapeBuilder", DoNotGenerateAcw=true)]
	public partial class ShapeBuilder : global::Java.Lang.Object {
		/// <summary>
		/// Caches the lookups for the Java builder class; no members use them yet apart from these
		/// base overrides.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/shape/ShapeBuilder", typeof (global::JA.Dralazo.Photoeditor.Shape.ShapeBuilder));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Used when bindings choose between a nonvirtual call and Java virtual dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected, so this type can only be obtained by wrapping an existing Java object or from
		/// a subclass.
		/// </summary>
		protected ShapeBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
