/*
 * Wraps the Java SaveFileResult interface and its two nested classes. Failure carries an
 * IOException: its public constructor creates a Java Failure object around that exception, and its
 * Exception property reads it back from Java. Success has no public constructor and is reached
 * through Instance, which reads the Java class's static INSTANCE field. Both classes hold a static
 * JniPeerMembers for their JNI class name, and every constructor, method call and field read goes
 * through it.
 */
using System;
using Android.Runtime;

#pragma warning disable 1591

namespace JA.Dralazo.Photoeditor {

	// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@abstract='true' and @visibility='public' and @name='SaveFileResult']"
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/SaveFileResult", "", "JA.Dralazo.Photoeditor.ISaveFileResultInvoker")]
	public partial interface ISaveFileResult : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		// Metadata.xml XPath class reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@abstract='true' and @visibility='public' and @name='SaveFileResult']/class[@abstract='false' and @visibility='public' and @name='Failure']"
		[global::Android.Runtime.Register ("ja/dralazo/photoeditor/SaveFileResult$Failure", DoNotGenerateAcw=true)]
		public sealed partial class Failure : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.ISaveFileResult {

			/// <summary>
			/// Binds the JNI name of the nested Java class, written with $, to this managed type;
			/// all Failure members share it.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("ja/dralazo/photoeditor/SaveFileResult$Failure", typeof (global::JA.Dralazo.Photoeditor.ISaveFileResult.Failure));

			/// <summary>
			/// Hides the inherited class_ref and returns the handle of the Java class reference
			/// that _members holds.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// ThresholdClass and ThresholdType report this binding's Java class and managed type
			/// to the Java.Lang.Object base.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java object; transfer decides whether the wrapper takes over the
			/// given reference.
			/// </summary>
			internal Failure (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@abstract='true' and @visibility='public' and @name='SaveFileResult']/class[@abstract='false' and @visibility='public' and @name='Failure']/constructor[@name='SaveFileResult.Failure' and count(parameter)=1 and parameter[1][@type='java.io.IOException']]"
			[global::Android.Runtime.Register (".ctor", "(Ljava/io/IOException;)V", "")]
			public unsafe Failure (global::Java.IO.IOException exception)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A nonzero Handle means a Java peer already exists, so no second Java object is
				// created.
				if (Handle != IntPtr.Zero)
					return;

				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					// A null exception becomes a null JNI argument.
					__args [0] = new global::Java.Interop.JniArgumentValue ((exception == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) exception).Handle);
					// Creation takes three steps in this order: StartCreateInstance makes the Java
					// object through the IOException constructor, SetHandle binds it to this
					// wrapper and takes over the local reference, and FinishCreateInstance then
					// completes construction for the now bound peer.
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("(Ljava/io/IOException;)V", ((object) this).GetType (), __args);
					SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/io/IOException;)V", this, __args);
				} finally {
					// Keeps exception reachable until construction has finished with its handle.
					global::System.GC.KeepAlive (exception);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@abstract='true' and @visibility='public' and @name='SaveFileResult']/class[@abstract='false' and @visibility='public' and @name='Failure']/method[@name='getException' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getException", "()Ljava/io/IOException;", "")]
			public unsafe global::Java.IO.IOException Exception {
				get {
					const string __id = "getException.()Ljava/io/IOException;";

					// Nonvirtual call to getException; the returned local reference is handed to
					// the wrapper that GetObject returns.
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Java.IO.IOException> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@abstract='true' and @visibility='public' and @name='SaveFileResult']/class[@abstract='false' and @visibility='public' and @name='Success']"
		[global::Android.Runtime.Register ("ja/dralazo/photoeditor/SaveFileResult$Success", DoNotGenerateAcw=true)]
		public sealed partial class Success : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.ISaveFileResult {

			/// <summary>
			/// Same peer-member binding as in Failure, for the Success class.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("ja/dralazo/photoeditor/SaveFileResult$Success", typeof (global::JA.Dralazo.Photoeditor.ISaveFileResult.Success));

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@abstract='true' and @visibility='public' and @name='SaveFileResult']/class[@abstract='false' and @visibility='public' and @name='Success']/field[@name='INSTANCE']"
			[global::Android.Runtime.Register ("INSTANCE")]
			public static global::JA.Dralazo.Photoeditor.ISaveFileResult.Success Instance {
				get {
					const string __id = "INSTANCE.Lja/dralazo/photoeditor/SaveFileResult$Success;";

					// Reads the static field afresh on every access and wraps the result, taking
					// over the returned local reference.
					global::Java.Interop.JniObjectReference __result = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.ISaveFileResult.Success> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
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
			/// The IntPtr and JniHandleOwnership form is the one used to wrap an existing Java
			/// Success object.
			/// </summary>
			internal Success (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
