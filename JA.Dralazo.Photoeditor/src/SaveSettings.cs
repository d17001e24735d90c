// Binding of ja.dralazo.photoeditor.SaveSettings, in the generator's style (its generated file is missing).
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor {

	[Register ("ja/dralazo/photoeditor/SaveSettings", DoNotGenerateAcw=true)]
	public sealed partial class SaveSettings : global::Java.Lang.Object {
		/// <summary>
		/// Caches the lookups for the Java settings class, separate from the nested Builder's own
		/// instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/SaveSettings", typeof (global::JA.Dralazo.Photoeditor.SaveSettings));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Used with ThresholdType when bindings choose how to dispatch calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so a SaveSettings is obtained from Builder.Build rather than constructed
		/// directly.
		/// </summary>
		internal SaveSettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register ("ja/dralazo/photoeditor/SaveSettings$Builder", DoNotGenerateAcw=true)]
		public sealed partial class Builder : global::Java.Lang.Object {
			/// <summary>
			/// The class name uses Java's $ form for a nested class, and the cache is distinct from
			/// the outer class's _members.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/SaveSettings$Builder", typeof (global::JA.Dralazo.Photoeditor.SaveSettings.Builder));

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
			/// Wraps Builder objects that Java hands back, such as the result of
			/// SetTransparencyEnabled.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				const string __id = "()V";

				// If a handle is already set, for example when the runtime activates this object
				// from Java, there is nothing to create and the constructor stops here.
				if (Handle != IntPtr.Zero)
					return;

				// Allocates the Java object. Because Builder is sealed, GetType() is always
				// Builder itself.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				// The peer is registered before the Java constructor runs, so the object already
				// has its handle during that call.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the no-argument Java constructor on the object allocated above. Skipping
				// this would leave the Java object unconstructed.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}

			[Register ("build", "()Lja/dralazo/photoeditor/SaveSettings;", "")]
			public unsafe global::JA.Dralazo.Photoeditor.SaveSettings Build ()
			{
				const string __id = "build.()Lja/dralazo/photoeditor/SaveSettings;";

				// Each call asks Java for a settings object and wraps the local reference that
				// comes back.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.SaveSettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			[Register ("setTransparencyEnabled", "(Z)Lja/dralazo/photoeditor/SaveSettings$Builder;", "")]
			public unsafe global::JA.Dralazo.Photoeditor.SaveSettings.Builder SetTransparencyEnabled (bool transparencyEnabled)
			{
				const string __id = "setTransparencyEnabled.(Z)Lja/dralazo/photoeditor/SaveSettings$Builder;";
				// One JNI argument slot on the stack holds the bool, matching the Z in the
				// signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (transparencyEnabled);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// Wraps the builder that Java returns, so calls can be chained before Build.
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.SaveSettings.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
