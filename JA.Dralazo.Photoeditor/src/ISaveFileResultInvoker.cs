// Invoker of ja.dralazo.photoeditor.SaveFileResult, in the generator's style (its generated file is missing).
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor {

	[Register ("ja/dralazo/photoeditor/SaveFileResult", DoNotGenerateAcw=true)]
	internal partial class ISaveFileResultInvoker : global::Java.Lang.Object, ISaveFileResult {
		/// <summary>
		/// Wraps a Java object that implements the interface; member lookups go through the
		/// interface class, not the object's own class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/SaveFileResult", typeof (ISaveFileResultInvoker));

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
		/// Takes the handle as given, and transfer decides whether this wrapper becomes its owner.
		/// </summary>
		public ISaveFileResultInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
	}
}
