/*
 * Wraps the Java class ja/dralazo/photoeditor/CustomEffect and its nested CustomEffect$Builder for
 * calls through JNI. A caller creates a Builder from an effect name, adds key and value pairs with
 * SetParameter, which returns a builder so calls can chain, and calls Build to get a CustomEffect
 * whose EffectName and Parameters are read back from Java. CustomEffect has no public constructor,
 * so its instances come from Build or from the runtime wrapping a Java reference. Every method and
 * getter call here is nonvirtual, and each string made for Java is freed, and each object passed
 * in is kept alive, until the call ends.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor;

/// <summary>
/// Binds CustomEffect to its existing Java class, with no Java-side wrapper made.
/// </summary>
[global::Android.Runtime.Register ("ja/dralazo/photoeditor/CustomEffect", DoNotGenerateAcw=true)]
public sealed class CustomEffect : global::Java.Lang.Object {
	/// <summary>
	/// This table belongs to CustomEffect alone; the nested Builder keeps its own.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/CustomEffect", typeof (CustomEffect));

	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Used when a Java CustomEffect reference is wrapped, as Build does.
	/// </summary>
	internal CustomEffect (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


	/// <summary>
	/// The $ in the Java name marks Builder as a nested class of CustomEffect.
	/// </summary>
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/CustomEffect$Builder", DoNotGenerateAcw=true)]
	public sealed class Builder : global::Java.Lang.Object {
		/// <summary>
		/// Hides the outer _members, so Builder's calls resolve against CustomEffect$Builder;
		/// resolving them against CustomEffect would look the builder methods up in the wrong
		/// class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/CustomEffect$Builder", typeof (Builder));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Lets returned builder references be wrapped, as SetParameter does.
		/// </summary>
		internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		// Metadata.xml XPath constructor reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='CustomEffect']/constructor[@name='CustomEffect.Builder' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe Builder (string effectName) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists, so a second one is not
			// created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Makes a Java string from effectName as a local reference, which the finally block
			// frees.
			IntPtr native_effectName = JNIEnv.NewString (effectName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_effectName);
				// StartCreateInstance returns the new Java object's reference, SetHandle with
				// TransferLocalRef makes this wrapper own it, and FinishCreateInstance then
				// completes construction against this with the same argument buffer; the handle
				// has to be set before the last step because that step acts on this.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				// Frees the string's local reference whether construction succeeded or threw.
				JNIEnv.DeleteLocalRef (native_effectName);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='CustomEffect']/method[@name='CustomEffect.Builder.getMEffectName' and count(parameter)=0]"
		public unsafe string? MEffectName {
			[global::Android.Runtime.Register ("getMEffectName", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getMEffectName.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// GetString converts the Java string and, because of TransferLocalRef, takes over
				// and frees the local reference; the result may be null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='CustomEffect']/method[@name='CustomEffect.Builder.getParametersMap' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object?>? ParametersMap {
			[global::Android.Runtime.Register ("getParametersMap", "()Ljava/util/Map;", "")]
			get {
				const string __id = "getParametersMap.()Ljava/util/Map;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// FromJniHandle wraps the returned Java Map as an IDictionary and takes over its
				// local reference.
				return global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object?>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='CustomEffect']/method[@name='CustomEffect.Builder.build' and count(parameter)=0]"
		[global::Android.Runtime.Register ("build", "()Lja/dralazo/photoeditor/CustomEffect;", "")]
		public unsafe global::JA.Dralazo.Photoeditor.CustomEffect? Build ()
		{
			const string __id = "build.()Lja/dralazo/photoeditor/CustomEffect;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			// Wraps the returned reference as a CustomEffect through the runtime, which is how the
			// internal constructor above gets used.
			return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.CustomEffect> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='CustomEffect']/method[@name='CustomEffect.Builder.setParameter' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("setParameter", "(Ljava/lang/String;Ljava/lang/Object;)Lja/dralazo/photoeditor/CustomEffect$Builder;", "")]
		public unsafe global::JA.Dralazo.Photoeditor.CustomEffect.Builder? SetParameter (string? paramKey, global::Java.Lang.Object? paramValue)
		{
			// The signature takes a String and an Object and returns the builder, which is what
			// lets calls chain.
			const string __id = "setParameter.(Ljava/lang/String;Ljava/lang/Object;)Lja/dralazo/photoeditor/CustomEffect$Builder;";
			IntPtr native_paramKey = JNIEnv.NewString (paramKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_paramKey);
				// A null value reaches Java as null; a null key string is sent as whatever
				// NewString produced for it.
				__args [1] = new JniArgumentValue (paramValue == null ? IntPtr.Zero : ((global::Java.Lang.Object) paramValue).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// Wraps the builder Java returns, so new Builder(name).SetParameter(k, v)!.Build()
				// reads as one chain.
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.CustomEffect.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The key's local reference is freed and paramValue kept alive until Java has
				// returned, on success or on throw.
				JNIEnv.DeleteLocalRef (native_paramKey);
				global::System.GC.KeepAlive (paramValue);
			}
		}

	}

	// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='CustomEffect']/method[@name='CustomEffect.getEffectName' and count(parameter)=0]"
	public unsafe string? EffectName {
		// Read from the built Java object, not from the builder's MEffectName.
		[global::Android.Runtime.Register ("getEffectName", "()Ljava/lang/String;", "")]
		get {
			const string __id = "getEffectName.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='CustomEffect']/method[@name='CustomEffect.getParameters' and count(parameter)=0]"
	public unsafe global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object?>? Parameters {
		// Like Builder.ParametersMap, but read from the built effect.
		[global::Android.Runtime.Register ("getParameters", "()Ljava/util/Map;", "")]
		get {
			const string __id = "getParameters.()Ljava/util/Map;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object?>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

}
