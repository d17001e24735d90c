// Binding of ja.dralazo.photoeditor.shape.AbstractShape, in the generator's style (its generated file is missing).
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor.Shape {

	[Register ("ja/dralazo/photoeditor/shape/AbstractShape", DoNotGenerateAcw=true)]
	public abstract partial class AbstractShape : global::Java.Lang.Object {
		/// <summary>
		/// Caches the lookups for the abstract Java shape class; any concrete subclass needs its
		/// own binding.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/shape/AbstractShape", typeof (global::JA.Dralazo.Photoeditor.Shape.AbstractShape));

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
		/// Protected, so only subclasses and the runtime can wrap Java shape objects.
		/// </summary>
		protected AbstractShape (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The (FF)V signature means two floats in and nothing back, so x and y map to Java floats
		/// in that order.
		/// </summary>
		[Register ("moveShape", "(FF)V", "")]
		public abstract void MoveShape (float x, float y);

		/// <summary>
		/// Takes the same two float coordinates as MoveShape.
		/// </summary>
		[Register ("startShape", "(FF)V", "")]
		public abstract void StartShape (float x, float y);

		/// <summary>
		/// Takes no arguments and returns nothing, which is what ()V means.
		/// </summary>
		[Register ("stopShape", "()V", "")]
		public abstract void StopShape ();
	}
}
