/*
 * Wraps a Java object of class ja/dralazo/photoeditor/PhotoEditor so managed code can drive it
 * through the IPhotoEditor interface, and also supplies static callbacks that route calls arriving
 * from Java back into a managed IPhotoEditor. The constructor first checks the handle against the
 * interface class, then keeps the instance's own runtime class as a global reference in class_ref.
 * Every outgoing member resolves its JNI method ID against that class on first use, caches it in a
 * per-instance field, packs any arguments into a stack-allocated JValue array and invokes the
 * method on Handle. Incoming calls enter through the n_ methods, which find the managed object for
 * the Java 'this' and forward to the matching interface member. Dispose frees class_ref before the
 * base class releases the instance.
 */
using System;
using Android.Runtime;

namespace JA.Dralazo.Photoeditor {
	// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='PhotoEditor']"
	[Register ("ja/dralazo/photoeditor/PhotoEditor", DoNotGenerateAcw=true)]
	internal class IPhotoEditorInvoker : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.IPhotoEditor {

		/// <summary>
		/// Per-type member table keyed by the Java interface name and this managed type. It
		/// supplies java_class_ref for the instance check, the managed type reported by
		/// ThresholdType, and the table returned as this peer's JniPeerMembers, so all three come
		/// from the same source.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/PhotoEditor", typeof (IPhotoEditorInvoker));

		/// <summary>
		/// Class reference of the interface itself, read only by Validate. Unlike class_ref it is
		/// static, is shared by every instance and is not owned by this object, so Dispose never
		/// frees it.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hidden from the debugger and from code completion. It exposes the shared member table,
		/// so base-class lookups resolve against the interface type rather than against
		/// java.lang.Object.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the concrete runtime class of the wrapped object rather than the interface. This
		/// is the same class that every method ID below is looked up in, so base-class dispatch and
		/// this class agree on where methods live.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Reports the managed peer type recorded in _members, which pairs with the interface name
		/// given to that table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's runtime class. It is set once in the
		/// constructor and freed and zeroed in Dispose. All method ID lookups take it as their
		/// class, so members of this invoker are meant to be used only between construction and
		/// Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed IPhotoEditor for a raw JNI handle through the base peer lookup. The
		/// transfer value decides who owns the reference afterwards: for example, TransferLocalRef
		/// hands a local ref to the wrapper to release, while DoNotTransfer leaves it with the
		/// caller.
		/// </summary>
		public static global::JA.Dralazo.Photoeditor.IPhotoEditor? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the constructor's base(...) argument, before the base object exists. A
		/// handle whose object is not an instance of the PhotoEditor interface throws
		/// InvalidCastException, and the message names the object's actual class and the expected
		/// one. A matching handle is returned unchanged so it can flow straight into the base
		/// constructor.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "ja.dralazo.photoeditor.PhotoEditor"));
			return handle;
		}

		/// <summary>
		/// Releases the one reference this class owns itself and then defers to the base for the
		/// instance handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// The nonzero check keeps a second Dispose from deleting the same global ref twice.
			// Setting the field to zero afterwards is what makes that check hold on the next call.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			// Called last, so the class reference is already gone by the time the base class
			// releases the instance handle.
			base.Dispose (disposing);
		}

		/// <summary>
		/// The handle is validated first through Validate in the base call, so by the time this
		/// body runs, Handle is known to implement the interface.
		/// </summary>
		public IPhotoEditorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local ref, which is valid only inside the current JNI
			// frame. It is promoted to a global ref so that later method ID lookups on other
			// frames and threads can still use it. The local copy is then deleted at once so it
			// does not hold a slot in the frame's local reference table.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached callback delegate for getBrushColor. It is static because it wraps a static
		/// method that serves every instance, and it stays null until the handler below first runs.
		/// </summary>
		static Delegate? cb_getBrushColor;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate on the first request and returns the same instance on every later
		/// request. JNINativeWrapper.CreateDelegate wraps n_GetBrushColor so that a managed
		/// exception raised inside it is caught at the JNI boundary instead of unwinding through
		/// Java's native frames. The Func&lt;IntPtr, IntPtr, int&gt; shape matches the JNI env
		/// pointer, the Java 'this' and an int result.
		/// </summary>
		static Delegate GetGetBrushColorHandler ()
		{
			if (cb_getBrushColor == null)
				cb_getBrushColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetBrushColor);
			return cb_getBrushColor;
		}

		/// <summary>
		/// Entry point for a Java call on a managed implementation. native__this is resolved with
		/// DoNotTransfer because that reference belongs to the caller's frame and must not be
		/// released here. The int colour is then returned unchanged as a JNI int.
		/// </summary>
		static int n_GetBrushColor (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.BrushColor;
		}
#pragma warning restore 0169

#pragma warning disable 0618
		/// <summary>
		/// Same lazy caching as the getter's handler, but typed as Action with an int argument to
		/// match the "(I)V" setter signature. Both the handler and its target carry the Obsolete
		/// attribute.
		/// </summary>
		static Delegate? cb_setBrushColor_I;
		[global::System.Obsolete]
		static Delegate GetSetBrushColor_IHandler ()
		{
			if (cb_setBrushColor_I == null)
				cb_setBrushColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetBrushColor_I);
			return cb_setBrushColor_I;
		}

		/// <summary>
		/// Resolves the Java 'this' without taking ownership and assigns the incoming int to the
		/// managed BrushColor, which in turn runs the property's setter.
		/// </summary>
		[global::System.Obsolete]
		static void n_SetBrushColor_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.BrushColor = value;
		}
#pragma warning restore 0618

		/// <summary>
		/// Method IDs for the getter and setter, zero until first use. They are instance fields
		/// rather than static because each is resolved against this instance's class_ref.
		/// </summary>
		IntPtr id_getBrushColor;
		IntPtr id_setBrushColor_I;
		public unsafe int BrushColor {
			get {
				// "()I" is JNI for no arguments and an int result, so CallIntMethod is the
				// matching call. The lookup runs at most once per instance, because after it the
				// field is nonzero.
				if (id_getBrushColor == IntPtr.Zero)
					id_getBrushColor = JNIEnv.GetMethodID (class_ref, "getBrushColor", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getBrushColor);
			}
			set {
				// "(I)V" takes one int and returns nothing. A setter and a getter can share the
				// cached class but need separate IDs, since the two Java methods have different
				// names and signatures.
				if (id_setBrushColor_I == IntPtr.Zero)
					id_setBrushColor_I = JNIEnv.GetMethodID (class_ref, "setBrushColor", "(I)V");
				// One argument slot on the stack. It needs no freeing and lives until the setter
				// returns, which is after CallVoidMethod has finished with it.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (Handle, id_setBrushColor_I, __args);
			}
		}

		/// <summary>
		/// Cached callback delegate for the read-only getBrushDrawableMode. Its Func returns an
		/// IntPtr because the Java result is an object rather than a primitive.
		/// </summary>
		static Delegate? cb_getBrushDrawableMode;
#pragma warning disable 0169
		static Delegate GetGetBrushDrawableModeHandler ()
		{
			if (cb_getBrushDrawableMode == null)
				cb_getBrushDrawableMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBrushDrawableMode);
			return cb_getBrushDrawableMode;
		}

		/// <summary>
		/// Returns the managed Java Boolean to the Java caller as a new local reference made by
		/// ToLocalJniHandle. Per standard JNI rules, that local ref is released when the native
		/// call returns to Java.
		/// </summary>
		static IntPtr n_GetBrushDrawableMode (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.BrushDrawableMode);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for getBrushDrawableMode. No setter ID exists, so this property has no setter.
		/// </summary>
		IntPtr id_getBrushDrawableMode;
		/// <summary>
		/// The value is a java.lang.Boolean object and not a C# bool, so callers must unwrap it
		/// themselves.
		/// </summary>
		public unsafe global::Java.Lang.Boolean BrushDrawableMode {
			get {
				if (id_getBrushDrawableMode == IntPtr.Zero)
					id_getBrushDrawableMode = JNIEnv.GetMethodID (class_ref, "getBrushDrawableMode", "()Ljava/lang/Boolean;");
				// "()Ljava/lang/Boolean;" returns an object, so CallObjectMethod is used and
				// yields a local ref. TransferLocalRef hands that ref to the new wrapper, which
				// releases it; that is why no DeleteLocalRef follows, and adding one would free
				// the reference twice.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (JNIEnv.CallObjectMethod (Handle, id_getBrushDrawableMode), JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Cached callback delegate for getBrushSize. Its Func returns a float to match the JNI "F"
		/// return type.
		/// </summary>
		static Delegate? cb_getBrushSize;
#pragma warning disable 0169
		static Delegate GetGetBrushSizeHandler ()
		{
			if (cb_getBrushSize == null)
				cb_getBrushSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetBrushSize);
			return cb_getBrushSize;
		}

		/// <summary>
		/// Forwards to the managed BrushSize getter and returns the float unchanged as a JNI float.
		/// </summary>
		static float n_GetBrushSize (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.BrushSize;
		}
#pragma warning restore 0169

#pragma warning disable 0618
		/// <summary>
		/// Setter callback delegate typed as Action with a float argument, matching "(F)V". Like
		/// the colour setter, it is marked Obsolete.
		/// </summary>
		static Delegate? cb_setBrushSize_F;
		[global::System.Obsolete]
		static Delegate GetSetBrushSize_FHandler ()
		{
			if (cb_setBrushSize_F == null)
				cb_setBrushSize_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetBrushSize_F);
			return cb_setBrushSize_F;
		}

		/// <summary>
		/// Assigns the float from Java to the managed BrushSize property without any conversion.
		/// </summary>
		[global::System.Obsolete]
		static void n_SetBrushSize_F (IntPtr jnienv, IntPtr native__this, float value)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.BrushSize = value;
		}
#pragma warning restore 0618

		IntPtr id_getBrushSize;
		IntPtr id_setBrushSize_F;
		/// <summary>
		/// A float property backed by getBrushSize "()F" and setBrushSize "(F)V". The two method
		/// IDs are cached independently, so reading the property never resolves the setter's ID.
		/// </summary>
		public unsafe float BrushSize {
			get {
				if (id_getBrushSize == IntPtr.Zero)
					id_getBrushSize = JNIEnv.GetMethodID (class_ref, "getBrushSize", "()F");
				return JNIEnv.CallFloatMethod (Handle, id_getBrushSize);
			}
			set {
				if (id_setBrushSize_F == IntPtr.Zero)
					id_setBrushSize_F = JNIEnv.GetMethodID (class_ref, "setBrushSize", "(F)V");
				// Packs the float into a single JValue so it crosses as a jfloat.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (Handle, id_setBrushSize_F, __args);
			}
		}

		/// <summary>
		/// Cached callback delegate for getEraserSize. It has the same float shape as the brush
		/// size getter.
		/// </summary>
		static Delegate? cb_getEraserSize;
#pragma warning disable 0169
		static Delegate GetGetEraserSizeHandler ()
		{
			if (cb_getEraserSize == null)
				cb_getEraserSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetEraserSize);
			return cb_getEraserSize;
		}

		/// <summary>
		/// Forwards to the managed EraserSize getter. No setter callback exists for this property.
		/// </summary>
		static float n_GetEraserSize (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.EraserSize;
		}
#pragma warning restore 0169

		IntPtr id_getEraserSize;
		/// <summary>
		/// Read-only float backed by getEraserSize "()F". A value is written through
		/// SetBrushEraserSize further down, not through this property.
		/// </summary>
		public unsafe float EraserSize {
			get {
				if (id_getEraserSize == IntPtr.Zero)
					id_getEraserSize = JNIEnv.GetMethodID (class_ref, "getEraserSize", "()F");
				return JNIEnv.CallFloatMethod (Handle, id_getEraserSize);
			}
		}

		/// <summary>
		/// Cached callback delegate for isCacheEmpty. Its bool result matches the JNI "Z" return
		/// type.
		/// </summary>
		static Delegate? cb_isCacheEmpty;
#pragma warning disable 0169
		static Delegate GetIsCacheEmptyHandler ()
		{
			if (cb_isCacheEmpty == null)
				cb_isCacheEmpty = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsCacheEmpty);
			return cb_isCacheEmpty;
		}

		/// <summary>
		/// Returns the managed IsCacheEmpty value to Java as a jboolean.
		/// </summary>
		static bool n_IsCacheEmpty (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsCacheEmpty;
		}
#pragma warning restore 0169

		IntPtr id_isCacheEmpty;
		/// <summary>
		/// Read-only flag backed by isCacheEmpty "()Z". CallBooleanMethod converts the jboolean
		/// into a C# bool.
		/// </summary>
		public unsafe bool IsCacheEmpty {
			get {
				if (id_isCacheEmpty == IntPtr.Zero)
					id_isCacheEmpty = JNIEnv.GetMethodID (class_ref, "isCacheEmpty", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_isCacheEmpty);
			}
		}

		/// <summary>
		/// Cached callback delegate for the two-argument addEmoji. Both arguments arrive as IntPtr
		/// handles, one for a Typeface and one for a String.
		/// </summary>
		static Delegate? cb_addEmoji_Landroid_graphics_Typeface_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetAddEmoji_Landroid_graphics_Typeface_Ljava_lang_String_Handler ()
		{
			if (cb_addEmoji_Landroid_graphics_Typeface_Ljava_lang_String_ == null)
				cb_addEmoji_Landroid_graphics_Typeface_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddEmoji_Landroid_graphics_Typeface_Ljava_lang_String_);
			return cb_addEmoji_Landroid_graphics_Typeface_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts each raw handle into a managed value without taking ownership: the typeface
		/// becomes a wrapper, and the string is read into a managed string. The ! operator only
		/// silences nullable warnings and does not check anything, so a Java null still reaches
		/// AddEmoji as null.
		/// </summary>
		static void n_AddEmoji_Landroid_graphics_Typeface_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_emojiTypeface, IntPtr native_emojiName)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Typeface? emojiTypeface = global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (native_emojiTypeface, JniHandleOwnership.DoNotTransfer);
			string? emojiName = JNIEnv.GetString (native_emojiName, JniHandleOwnership.DoNotTransfer);
			__this.AddEmoji (emojiTypeface!, emojiName!);
		}
#pragma warning restore 0169

		/// <summary>
		/// JNI tells the two addEmoji overloads apart only by signature, so each overload needs its
		/// own cached ID.
		/// </summary>
		IntPtr id_addEmoji_Landroid_graphics_Typeface_Ljava_lang_String_;
		/// <summary>
		/// Signature "(Landroid/graphics/Typeface;Ljava/lang/String;)V" means a Typeface, then a
		/// String, with no result. The argument slots below are filled in that order.
		/// </summary>
		public unsafe void AddEmoji (global::Android.Graphics.Typeface emojiTypeface, string emojiName)
		{
			if (id_addEmoji_Landroid_graphics_Typeface_Ljava_lang_String_ == IntPtr.Zero)
				id_addEmoji_Landroid_graphics_Typeface_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "addEmoji", "(Landroid/graphics/Typeface;Ljava/lang/String;)V");
			// NewString makes a local Java string that this method owns. It is created before the
			// argument array so that its handle can be stored in the second slot.
			IntPtr native_emojiName = JNIEnv.NewString (emojiName);
			JValue* __args = stackalloc JValue [2];
			// A null typeface is passed as a zero handle, which Java receives as null. Otherwise
			// the wrapper's existing handle is passed as is, and no new reference is created that
			// would need to be freed.
			__args [0] = new JValue (emojiTypeface == null ? IntPtr.Zero : ((global::Java.Lang.Object) emojiTypeface).Handle);
			__args [1] = new JValue (native_emojiName);
			JNIEnv.CallVoidMethod  (Handle, id_addEmoji_Landroid_graphics_Typeface_Ljava_lang_String_, __args);
			// Releases the temporary string after Java has returned. Without this step, each call
			// would leave one more entry in the local reference table of the current frame.
			JNIEnv.DeleteLocalRef (native_emojiName);
		}

		/// <summary>
		/// Cached callback delegate for the single-argument addEmoji, which takes only the String.
		/// </summary>
		static Delegate? cb_addEmoji_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetAddEmoji_Ljava_lang_String_Handler ()
		{
			if (cb_addEmoji_Ljava_lang_String_ == null)
				cb_addEmoji_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddEmoji_Ljava_lang_String_);
			return cb_addEmoji_Ljava_lang_String_;
		}

		/// <summary>
		/// Reads the Java string into a managed string, leaves the reference with the caller, and
		/// forwards to the string-only AddEmoji overload.
		/// </summary>
		static void n_AddEmoji_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_emojiName)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? emojiName = JNIEnv.GetString (native_emojiName, JniHandleOwnership.DoNotTransfer);
			__this.AddEmoji (emojiName!);
		}
#pragma warning restore 0169

		IntPtr id_addEmoji_Ljava_lang_String_;
		/// <summary>
		/// String-only overload with signature "(Ljava/lang/String;)V". It follows the same create,
		/// call, delete pattern for the string as the two-argument overload.
		/// </summary>
		public unsafe void AddEmoji (string emojiName)
		{
			if (id_addEmoji_Ljava_lang_String_ == IntPtr.Zero)
				id_addEmoji_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "addEmoji", "(Ljava/lang/String;)V");
			IntPtr native_emojiName = JNIEnv.NewString (emojiName);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_emojiName);
			JNIEnv.CallVoidMethod  (Handle, id_addEmoji_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_emojiName);
		}

		/// <summary>
		/// Cached callback delegate for addImage. The bitmap arrives as a raw handle.
		/// </summary>
		static Delegate? cb_addImage_Landroid_graphics_Bitmap_;
#pragma warning disable 0169
		static Delegate GetAddImage_Landroid_graphics_Bitmap_Handler ()
		{
			if (cb_addImage_Landroid_graphics_Bitmap_ == null)
				cb_addImage_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddImage_Landroid_graphics_Bitmap_);
			return cb_addImage_Landroid_graphics_Bitmap_;
		}

		/// <summary>
		/// Wraps the incoming bitmap handle without taking ownership and forwards it to the managed
		/// AddImage.
		/// </summary>
		static void n_AddImage_Landroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_desiredImage)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Bitmap? desiredImage = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_desiredImage, JniHandleOwnership.DoNotTransfer);
			__this.AddImage (desiredImage!);
		}
#pragma warning restore 0169

		IntPtr id_addImage_Landroid_graphics_Bitmap_;
		/// <summary>
		/// Passes the bitmap's existing handle, or zero for null, under signature
		/// "(Landroid/graphics/Bitmap;)V". No string is created here, so there is nothing to delete
		/// afterwards.
		/// </summary>
		public unsafe void AddImage (global::Android.Graphics.Bitmap desiredImage)
		{
			if (id_addImage_Landroid_graphics_Bitmap_ == IntPtr.Zero)
				id_addImage_Landroid_graphics_Bitmap_ = JNIEnv.GetMethodID (class_ref, "addImage", "(Landroid/graphics/Bitmap;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (desiredImage == null ? IntPtr.Zero : ((global::Java.Lang.Object) desiredImage).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_addImage_Landroid_graphics_Bitmap_, __args);
		}

		/// <summary>
		/// Cached callback delegate for the three-argument addText. Its shape is two handles
		/// followed by an int, in the same order as the JNI signature.
		/// </summary>
		static Delegate? cb_addText_Landroid_graphics_Typeface_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetAddText_Landroid_graphics_Typeface_Ljava_lang_String_IHandler ()
		{
			if (cb_addText_Landroid_graphics_Typeface_Ljava_lang_String_I == null)
				cb_addText_Landroid_graphics_Typeface_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int>) n_AddText_Landroid_graphics_Typeface_Ljava_lang_String_I);
			return cb_addText_Landroid_graphics_Typeface_Ljava_lang_String_I;
		}

		/// <summary>
		/// The typeface and text are converted from handles and the int colour passes straight
		/// through. Each converted argument may be null despite the ! operator.
		/// </summary>
		static void n_AddText_Landroid_graphics_Typeface_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_textTypeface, IntPtr native_text, int colorCodeTextView)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Typeface? textTypeface = global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (native_textTypeface, JniHandleOwnership.DoNotTransfer);
			string? text = JNIEnv.GetString (native_text, JniHandleOwnership.DoNotTransfer);
			__this.AddText (textTypeface!, text!, colorCodeTextView);
		}
#pragma warning restore 0169

		IntPtr id_addText_Landroid_graphics_Typeface_Ljava_lang_String_I;
		/// <summary>
		/// Signature "(Landroid/graphics/Typeface;Ljava/lang/String;I)V" expects three slots: slot
		/// 0 holds the typeface handle or zero, slot 1 the new string, and slot 2 the int colour
		/// code.
		/// </summary>
		public unsafe void AddText (global::Android.Graphics.Typeface textTypeface, string text, int colorCodeTextView)
		{
			if (id_addText_Landroid_graphics_Typeface_Ljava_lang_String_I == IntPtr.Zero)
				id_addText_Landroid_graphics_Typeface_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "addText", "(Landroid/graphics/Typeface;Ljava/lang/String;I)V");
			// The text becomes a local Java string and is released after the call, as with
			// AddEmoji.
			IntPtr native_text = JNIEnv.NewString (text);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (textTypeface == null ? IntPtr.Zero : ((global::Java.Lang.Object) textTypeface).Handle);
			__args [1] = new JValue (native_text);
			__args [2] = new JValue (colorCodeTextView);
			JNIEnv.CallVoidMethod  (Handle, id_addText_Landroid_graphics_Typeface_Ljava_lang_String_I, __args);
			JNIEnv.DeleteLocalRef (native_text);
		}

		/// <summary>
		/// Cached callback delegate for addText with only text and a colour.
		/// </summary>
		static Delegate? cb_addText_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetAddText_Ljava_lang_String_IHandler ()
		{
			if (cb_addText_Ljava_lang_String_I == null)
				cb_addText_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_AddText_Ljava_lang_String_I);
			return cb_addText_Ljava_lang_String_I;
		}

		/// <summary>
		/// Reads the text, passes the colour through unchanged, and forwards to the two-argument
		/// AddText.
		/// </summary>
		static void n_AddText_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_text, int colorCodeTextView)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? text = JNIEnv.GetString (native_text, JniHandleOwnership.DoNotTransfer);
			__this.AddText (text!, colorCodeTextView);
		}
#pragma warning restore 0169

		IntPtr id_addText_Ljava_lang_String_I;
		/// <summary>
		/// Overload "(Ljava/lang/String;I)V" takes two slots, string then int, with no typeface.
		/// </summary>
		public unsafe void AddText (string text, int colorCodeTextView)
		{
			if (id_addText_Ljava_lang_String_I == IntPtr.Zero)
				id_addText_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "addText", "(Ljava/lang/String;I)V");
			IntPtr native_text = JNIEnv.NewString (text);
			// The slot order must follow the signature: if the int were swapped into slot 0, Java
			// would read a string reference from an int value.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_text);
			__args [1] = new JValue (colorCodeTextView);
			JNIEnv.CallVoidMethod  (Handle, id_addText_Ljava_lang_String_I, __args);
			JNIEnv.DeleteLocalRef (native_text);
		}

		/// <summary>
		/// Cached callback delegate for addText with a TextStyleBuilder in place of a typeface and
		/// colour.
		/// </summary>
		static Delegate? cb_addText_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_;
#pragma warning disable 0169
		static Delegate GetAddText_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_Handler ()
		{
			if (cb_addText_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_ == null)
				cb_addText_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddText_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_);
			return cb_addText_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_;
		}

		/// <summary>
		/// Wraps the style builder handle without ownership and forwards the text and builder to
		/// the managed AddText.
		/// </summary>
		static void n_AddText_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_text, IntPtr native_styleBuilder)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? text = JNIEnv.GetString (native_text, JniHandleOwnership.DoNotTransfer);
			global::JA.Dralazo.Photoeditor.TextStyleBuilder? styleBuilder = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder> (native_styleBuilder, JniHandleOwnership.DoNotTransfer);
			__this.AddText (text!, styleBuilder!);
		}
#pragma warning restore 0169

		IntPtr id_addText_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_;
		/// <summary>
		/// Signature "(Ljava/lang/String;Lja/dralazo/photoeditor/TextStyleBuilder;)V" puts the text
		/// first, then the style builder.
		/// </summary>
		public unsafe void AddText (string text, global::JA.Dralazo.Photoeditor.TextStyleBuilder styleBuilder)
		{
			if (id_addText_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_ == IntPtr.Zero)
				id_addText_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_ = JNIEnv.GetMethodID (class_ref, "addText", "(Ljava/lang/String;Lja/dralazo/photoeditor/TextStyleBuilder;)V");
			IntPtr native_text = JNIEnv.NewString (text);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_text);
			// Casting to object makes the null test a plain reference comparison, so any ==
			// operator defined on the builder type is bypassed. A null builder is then sent as a
			// zero handle.
			__args [1] = new JValue ((object) styleBuilder == null ? IntPtr.Zero : ((global::Java.Lang.Object) styleBuilder).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_addText_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_, __args);
			JNIEnv.DeleteLocalRef (native_text);
		}

		/// <summary>
		/// Cached callback delegate for brushEraser, which has no arguments and no result.
		/// </summary>
		static Delegate? cb_brushEraser;
#pragma warning disable 0169
		static Delegate GetBrushEraserHandler ()
		{
			if (cb_brushEraser == null)
				cb_brushEraser = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_BrushEraser);
			return cb_brushEraser;
		}

		/// <summary>
		/// Resolves the Java 'this' and calls the managed BrushEraser.
		/// </summary>
		static void n_BrushEraser (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.BrushEraser ();
		}
#pragma warning restore 0169

		IntPtr id_brushEraser;
		/// <summary>
		/// With no arguments there is no JValue array, so this method and the other argument-free
		/// void calls are not marked unsafe.
		/// </summary>
		public void BrushEraser ()
		{
			if (id_brushEraser == IntPtr.Zero)
				id_brushEraser = JNIEnv.GetMethodID (class_ref, "brushEraser", "()V");
			JNIEnv.CallVoidMethod (Handle, id_brushEraser);
		}

		/// <summary>
		/// Cached callback delegate for clearAllViews.
		/// </summary>
		static Delegate? cb_clearAllViews;
#pragma warning disable 0169
		static Delegate GetClearAllViewsHandler ()
		{
			if (cb_clearAllViews == null)
				cb_clearAllViews = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearAllViews);
			return cb_clearAllViews;
		}

		/// <summary>
		/// Forwards a Java clearAllViews call to the managed ClearAllViews.
		/// </summary>
		static void n_ClearAllViews (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ClearAllViews ();
		}
#pragma warning restore 0169

		IntPtr id_clearAllViews;
		/// <summary>
		/// Plain "()V" call on the wrapped object, with its ID resolved once per instance.
		/// </summary>
		public void ClearAllViews ()
		{
			if (id_clearAllViews == IntPtr.Zero)
				id_clearAllViews = JNIEnv.GetMethodID (class_ref, "clearAllViews", "()V");
			JNIEnv.CallVoidMethod (Handle, id_clearAllViews);
		}

		/// <summary>
		/// Cached callback delegate for clearHelperBox.
		/// </summary>
		static Delegate? cb_clearHelperBox;
#pragma warning disable 0169
		static Delegate GetClearHelperBoxHandler ()
		{
			if (cb_clearHelperBox == null)
				cb_clearHelperBox = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearHelperBox);
			return cb_clearHelperBox;
		}

		/// <summary>
		/// Forwards a Java clearHelperBox call to the managed ClearHelperBox.
		/// </summary>
		static void n_ClearHelperBox (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ClearHelperBox ();
		}
#pragma warning restore 0169

		IntPtr id_clearHelperBox;
		/// <summary>
		/// Plain "()V" call, like ClearAllViews.
		/// </summary>
		public void ClearHelperBox ()
		{
			if (id_clearHelperBox == IntPtr.Zero)
				id_clearHelperBox = JNIEnv.GetMethodID (class_ref, "clearHelperBox", "()V");
			JNIEnv.CallVoidMethod (Handle, id_clearHelperBox);
		}

		/// <summary>
		/// Cached callback delegate for the four-argument editText: three handles, for a View, a
		/// Typeface and a String, then an int colour.
		/// </summary>
		static Delegate? cb_editText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetEditText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_IHandler ()
		{
			if (cb_editText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_I == null)
				cb_editText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, int>) n_EditText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_I);
			return cb_editText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_I;
		}

		/// <summary>
		/// Each handle is converted without taking ownership, and the colour passes through
		/// unchanged. The view and typeface may arrive as null.
		/// </summary>
		static void n_EditText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_view, IntPtr native_textTypeface, IntPtr native_inputText, int colorCode)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Views.View? view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Typeface? textTypeface = global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (native_textTypeface, JniHandleOwnership.DoNotTransfer);
			string? inputText = JNIEnv.GetString (native_inputText, JniHandleOwnership.DoNotTransfer);
			__this.EditText (view!, textTypeface!, inputText!, colorCode);
		}
#pragma warning restore 0169

		IntPtr id_editText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_I;
		/// <summary>
		/// Signature "(Landroid/view/View;Landroid/graphics/Typeface;Ljava/lang/String;I)V" needs
		/// four slots in that order. The view identifies the existing item whose text, typeface and
		/// colour are passed in.
		/// </summary>
		public unsafe void EditText (global::Android.Views.View view, global::Android.Graphics.Typeface textTypeface, string inputText, int colorCode)
		{
			if (id_editText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_I == IntPtr.Zero)
				id_editText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "editText", "(Landroid/view/View;Landroid/graphics/Typeface;Ljava/lang/String;I)V");
			// Only the string is created here, so it is the only reference this method deletes.
			// The view and typeface handles belong to their wrappers.
			IntPtr native_inputText = JNIEnv.NewString (inputText);
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (view == null ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
			__args [1] = new JValue (textTypeface == null ? IntPtr.Zero : ((global::Java.Lang.Object) textTypeface).Handle);
			__args [2] = new JValue (native_inputText);
			__args [3] = new JValue (colorCode);
			JNIEnv.CallVoidMethod  (Handle, id_editText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_I, __args);
			JNIEnv.DeleteLocalRef (native_inputText);
		}

		/// <summary>
		/// Cached callback delegate for editText with a view, text and colour, but no typeface.
		/// </summary>
		static Delegate? cb_editText_Landroid_view_View_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetEditText_Landroid_view_View_Ljava_lang_String_IHandler ()
		{
			if (cb_editText_Landroid_view_View_Ljava_lang_String_I == null)
				cb_editText_Landroid_view_View_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int>) n_EditText_Landroid_view_View_Ljava_lang_String_I);
			return cb_editText_Landroid_view_View_Ljava_lang_String_I;
		}

		/// <summary>
		/// Converts the view and text, passes the colour through, and forwards to the
		/// three-argument EditText.
		/// </summary>
		static void n_EditText_Landroid_view_View_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_view, IntPtr native_inputText, int colorCode)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Views.View? view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			string? inputText = JNIEnv.GetString (native_inputText, JniHandleOwnership.DoNotTransfer);
			__this.EditText (view!, inputText!, colorCode);
		}
#pragma warning restore 0169

		IntPtr id_editText_Landroid_view_View_Ljava_lang_String_I;
		/// <summary>
		/// Signature "(Landroid/view/View;Ljava/lang/String;I)V" takes the view handle or zero,
		/// then the new string, then the int.
		/// </summary>
		public unsafe void EditText (global::Android.Views.View view, string inputText, int colorCode)
		{
			if (id_editText_Landroid_view_View_Ljava_lang_String_I == IntPtr.Zero)
				id_editText_Landroid_view_View_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "editText", "(Landroid/view/View;Ljava/lang/String;I)V");
			IntPtr native_inputText = JNIEnv.NewString (inputText);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (view == null ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
			__args [1] = new JValue (native_inputText);
			__args [2] = new JValue (colorCode);
			JNIEnv.CallVoidMethod  (Handle, id_editText_Landroid_view_View_Ljava_lang_String_I, __args);
			JNIEnv.DeleteLocalRef (native_inputText);
		}

		/// <summary>
		/// Cached callback delegate for editText that takes a TextStyleBuilder in place of the
		/// colour.
		/// </summary>
		static Delegate? cb_editText_Landroid_view_View_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_;
#pragma warning disable 0169
		static Delegate GetEditText_Landroid_view_View_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_Handler ()
		{
			if (cb_editText_Landroid_view_View_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_ == null)
				cb_editText_Landroid_view_View_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_EditText_Landroid_view_View_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_);
			return cb_editText_Landroid_view_View_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_;
		}

		/// <summary>
		/// Converts the view, text and style builder, none of which it owns, and forwards them to
		/// the matching EditText overload.
		/// </summary>
		static void n_EditText_Landroid_view_View_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view, IntPtr native_inputText, IntPtr native_styleBuilder)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Views.View? view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			string? inputText = JNIEnv.GetString (native_inputText, JniHandleOwnership.DoNotTransfer);
			global::JA.Dralazo.Photoeditor.TextStyleBuilder? styleBuilder = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder> (native_styleBuilder, JniHandleOwnership.DoNotTransfer);
			__this.EditText (view!, inputText!, styleBuilder!);
		}
#pragma warning restore 0169

		IntPtr id_editText_Landroid_view_View_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_;
		/// <summary>
		/// Signature
		/// "(Landroid/view/View;Ljava/lang/String;Lja/dralazo/photoeditor/TextStyleBuilder;)V".
		/// Like AddText with a builder, it compares the builder through object for its null check.
		/// </summary>
		public unsafe void EditText (global::Android.Views.View view, string inputText, global::JA.Dralazo.Photoeditor.TextStyleBuilder styleBuilder)
		{
			if (id_editText_Landroid_view_View_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_ == IntPtr.Zero)
				id_editText_Landroid_view_View_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_ = JNIEnv.GetMethodID (class_ref, "editText", "(Landroid/view/View;Ljava/lang/String;Lja/dralazo/photoeditor/TextStyleBuilder;)V");
			IntPtr native_inputText = JNIEnv.NewString (inputText);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (view == null ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
			__args [1] = new JValue (native_inputText);
			__args [2] = new JValue ((object) styleBuilder == null ? IntPtr.Zero : ((global::Java.Lang.Object) styleBuilder).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_editText_Landroid_view_View_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_, __args);
			JNIEnv.DeleteLocalRef (native_inputText);
		}

		/// <summary>
		/// Cached callback delegate for redo. Its Func returns bool to match the JNI "Z" result.
		/// </summary>
		static Delegate? cb_redo;
#pragma warning disable 0169
		static Delegate GetRedoHandler ()
		{
			if (cb_redo == null)
				cb_redo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Redo);
			return cb_redo;
		}

		/// <summary>
		/// Returns the managed Redo result to the Java caller.
		/// </summary>
		static bool n_Redo (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Redo ();
		}
#pragma warning restore 0169

		IntPtr id_redo;
		/// <summary>
		/// Calls redo "()Z" and passes the Java boolean result straight back, with no checks of its
		/// own.
		/// </summary>
		public unsafe bool Redo ()
		{
			if (id_redo == IntPtr.Zero)
				id_redo = JNIEnv.GetMethodID (class_ref, "redo", "()Z");
			return JNIEnv.CallBooleanMethod (Handle, id_redo);
		}

		/// <summary>
		/// Cached callback delegate for saveAsBitmap with only a result callback object.
		/// </summary>
		static Delegate? cb_saveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_;
#pragma warning disable 0169
		static Delegate GetSaveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_Handler ()
		{
			if (cb_saveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_ == null)
				cb_saveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SaveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_);
			return cb_saveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_;
		}

		/// <summary>
		/// Wraps the callback handle as IOnSaveBitmap without taking ownership and forwards it to
		/// the managed SaveAsBitmap.
		/// </summary>
		static void n_SaveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_onSaveBitmap)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::JA.Dralazo.Photoeditor.IOnSaveBitmap? onSaveBitmap = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IOnSaveBitmap> (native_onSaveBitmap, JniHandleOwnership.DoNotTransfer);
			__this.SaveAsBitmap (onSaveBitmap!);
		}
#pragma warning restore 0169

		IntPtr id_saveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_;
		/// <summary>
		/// Passes the IOnSaveBitmap's handle under "(Lja/dralazo/photoeditor/OnSaveBitmap;)V". The
		/// result comes back through that callback object, because this method itself returns
		/// nothing.
		/// </summary>
		public unsafe void SaveAsBitmap (global::JA.Dralazo.Photoeditor.IOnSaveBitmap onSaveBitmap)
		{
			if (id_saveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_ == IntPtr.Zero)
				id_saveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_ = JNIEnv.GetMethodID (class_ref, "saveAsBitmap", "(Lja/dralazo/photoeditor/OnSaveBitmap;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (onSaveBitmap == null ? IntPtr.Zero : ((global::Java.Lang.Object) onSaveBitmap).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_saveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_, __args);
		}

		/// <summary>
		/// Cached callback delegate for saveAsBitmap with save settings and a callback.
		/// </summary>
		static Delegate? cb_saveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_;
#pragma warning disable 0169
		static Delegate GetSaveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_Handler ()
		{
			if (cb_saveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_ == null)
				cb_saveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SaveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_);
			return cb_saveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_;
		}

		/// <summary>
		/// Converts both the settings and the callback handle, and forwards them in the same order
		/// as the Java method.
		/// </summary>
		static void n_SaveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_saveSettings, IntPtr native_onSaveBitmap)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::JA.Dralazo.Photoeditor.SaveSettings? saveSettings = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.SaveSettings> (native_saveSettings, JniHandleOwnership.DoNotTransfer);
			global::JA.Dralazo.Photoeditor.IOnSaveBitmap? onSaveBitmap = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IOnSaveBitmap> (native_onSaveBitmap, JniHandleOwnership.DoNotTransfer);
			__this.SaveAsBitmap (saveSettings!, onSaveBitmap!);
		}
#pragma warning restore 0169

		IntPtr id_saveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_;
		/// <summary>
		/// Settings go in slot 0 and the callback in slot 1. Either one is sent as a zero handle,
		/// which Java sees as null, when the managed value is null.
		/// </summary>
		public unsafe void SaveAsBitmap (global::JA.Dralazo.Photoeditor.SaveSettings saveSettings, global::JA.Dralazo.Photoeditor.IOnSaveBitmap onSaveBitmap)
		{
			if (id_saveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_ == IntPtr.Zero)
				id_saveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_ = JNIEnv.GetMethodID (class_ref, "saveAsBitmap", "(Lja/dralazo/photoeditor/SaveSettings;Lja/dralazo/photoeditor/OnSaveBitmap;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (saveSettings == null ? IntPtr.Zero : ((global::Java.Lang.Object) saveSettings).Handle);
			__args [1] = new JValue (onSaveBitmap == null ? IntPtr.Zero : ((global::Java.Lang.Object) onSaveBitmap).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_saveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_, __args);
		}

		/// <summary>
		/// Cached callback delegate for saveAsFile with a path and a listener.
		/// </summary>
		static Delegate? cb_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_;
#pragma warning disable 0169
		static Delegate GetSaveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_Handler ()
		{
			if (cb_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ == null)
				cb_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SaveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_);
			return cb_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_;
		}

		/// <summary>
		/// Reads the path into a managed string and wraps the listener as
		/// IPhotoEditor.IOnSaveListener, taking ownership of neither.
		/// </summary>
		static void n_SaveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_imagePath, IntPtr native_onSaveListener)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? imagePath = JNIEnv.GetString (native_imagePath, JniHandleOwnership.DoNotTransfer);
			global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListener? onSaveListener = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListener> (native_onSaveListener, JniHandleOwnership.DoNotTransfer);
			__this.SaveAsFile (imagePath!, onSaveListener!);
		}
#pragma warning restore 0169

		IntPtr id_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_;
		/// <summary>
		/// The listener type appears in the signature as PhotoEditor$OnSaveListener, because JNI
		/// writes a nested class with $. On the managed side it maps to the nested
		/// IPhotoEditor.IOnSaveListener.
		/// </summary>
		public unsafe void SaveAsFile (string imagePath, global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListener onSaveListener)
		{
			if (id_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ == IntPtr.Zero)
				id_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ = JNIEnv.GetMethodID (class_ref, "saveAsFile", "(Ljava/lang/String;Lja/dralazo/photoeditor/PhotoEditor$OnSaveListener;)V");
			// The path is the only new Java string created here, and it is released after the
			// call.
			IntPtr native_imagePath = JNIEnv.NewString (imagePath);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_imagePath);
			__args [1] = new JValue (onSaveListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) onSaveListener).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_, __args);
			JNIEnv.DeleteLocalRef (native_imagePath);
		}

		/// <summary>
		/// Cached callback delegate for saveAsFile with a path, settings and a listener.
		/// </summary>
		static Delegate? cb_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_;
#pragma warning disable 0169
		static Delegate GetSaveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_Handler ()
		{
			if (cb_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ == null)
				cb_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SaveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_);
			return cb_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_;
		}

		/// <summary>
		/// Converts the path, settings and listener, and forwards them in the same order as the
		/// Java signature.
		/// </summary>
		static void n_SaveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_imagePath, IntPtr native_saveSettings, IntPtr native_onSaveListener)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? imagePath = JNIEnv.GetString (native_imagePath, JniHandleOwnership.DoNotTransfer);
			global::JA.Dralazo.Photoeditor.SaveSettings? saveSettings = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.SaveSettings> (native_saveSettings, JniHandleOwnership.DoNotTransfer);
			global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListener? onSaveListener = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListener> (native_onSaveListener, JniHandleOwnership.DoNotTransfer);
			__this.SaveAsFile (imagePath!, saveSettings!, onSaveListener!);
		}
#pragma warning restore 0169

		IntPtr id_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_;
		/// <summary>
		/// Three slots: the new path string, the settings handle or zero, and the listener handle
		/// or zero. The path string is deleted after the call, while the other two handles are left
		/// to their wrappers.
		/// </summary>
		public unsafe void SaveAsFile (string imagePath, global::JA.Dralazo.Photoeditor.SaveSettings saveSettings, global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListener onSaveListener)
		{
			if (id_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ == IntPtr.Zero)
				id_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ = JNIEnv.GetMethodID (class_ref, "saveAsFile", "(Ljava/lang/String;Lja/dralazo/photoeditor/SaveSettings;Lja/dralazo/photoeditor/PhotoEditor$OnSaveListener;)V");
			IntPtr native_imagePath = JNIEnv.NewString (imagePath);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_imagePath);
			__args [1] = new JValue (saveSettings == null ? IntPtr.Zero : ((global::Java.Lang.Object) saveSettings).Handle);
			__args [2] = new JValue (onSaveListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) onSaveListener).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_, __args);
			JNIEnv.DeleteLocalRef (native_imagePath);
		}

		/// <summary>
		/// Cached callback delegate for setBrushDrawingMode. Its bool argument matches JNI "Z".
		/// </summary>
		static Delegate? cb_setBrushDrawingMode_Z;
#pragma warning disable 0169
		static Delegate GetSetBrushDrawingMode_ZHandler ()
		{
			if (cb_setBrushDrawingMode_Z == null)
				cb_setBrushDrawingMode_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetBrushDrawingMode_Z);
			return cb_setBrushDrawingMode_Z;
		}

		/// <summary>
		/// Passes the jboolean from Java, already converted to a C# bool, to the managed
		/// SetBrushDrawingMode.
		/// </summary>
		static void n_SetBrushDrawingMode_Z (IntPtr jnienv, IntPtr native__this, bool brushDrawingMode)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetBrushDrawingMode (brushDrawingMode);
		}
#pragma warning restore 0169

		IntPtr id_setBrushDrawingMode_Z;
		/// <summary>
		/// Unlike BrushDrawableMode above, which reads a Boolean object, this method writes a
		/// primitive boolean through "(Z)V".
		/// </summary>
		public unsafe void SetBrushDrawingMode (bool brushDrawingMode)
		{
			if (id_setBrushDrawingMode_Z == IntPtr.Zero)
				id_setBrushDrawingMode_Z = JNIEnv.GetMethodID (class_ref, "setBrushDrawingMode", "(Z)V");
			// The JValue bool constructor stores the value as a jboolean, which is the type that
			// "(Z)V" expects.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (brushDrawingMode);
			JNIEnv.CallVoidMethod  (Handle, id_setBrushDrawingMode_Z, __args);
		}

		/// <summary>
		/// Cached callback delegate for setBrushEraserSize, which takes a float argument.
		/// </summary>
		static Delegate? cb_setBrushEraserSize_F;
#pragma warning disable 0169
		static Delegate GetSetBrushEraserSize_FHandler ()
		{
			if (cb_setBrushEraserSize_F == null)
				cb_setBrushEraserSize_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetBrushEraserSize_F);
			return cb_setBrushEraserSize_F;
		}

		/// <summary>
		/// Forwards the float from Java to the managed SetBrushEraserSize.
		/// </summary>
		static void n_SetBrushEraserSize_F (IntPtr jnienv, IntPtr native__this, float brushEraserSize)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetBrushEraserSize (brushEraserSize);
		}
#pragma warning restore 0169

		IntPtr id_setBrushEraserSize_F;
		/// <summary>
		/// Writes through "(F)V". The EraserSize property above is the matching reader.
		/// </summary>
		public unsafe void SetBrushEraserSize (float brushEraserSize)
		{
			if (id_setBrushEraserSize_F == IntPtr.Zero)
				id_setBrushEraserSize_F = JNIEnv.GetMethodID (class_ref, "setBrushEraserSize", "(F)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (brushEraserSize);
			JNIEnv.CallVoidMethod  (Handle, id_setBrushEraserSize_F, __args);
		}

		/// <summary>
		/// Cached callback delegate for setFilterEffect with a CustomEffect.
		/// </summary>
		static Delegate? cb_setFilterEffect_Lja_dralazo_photoeditor_CustomEffect_;
#pragma warning disable 0169
		static Delegate GetSetFilterEffect_Lja_dralazo_photoeditor_CustomEffect_Handler ()
		{
			if (cb_setFilterEffect_Lja_dralazo_photoeditor_CustomEffect_ == null)
				cb_setFilterEffect_Lja_dralazo_photoeditor_CustomEffect_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFilterEffect_Lja_dralazo_photoeditor_CustomEffect_);
			return cb_setFilterEffect_Lja_dralazo_photoeditor_CustomEffect_;
		}

		/// <summary>
		/// Wraps the CustomEffect handle without ownership and forwards it to the managed overload.
		/// </summary>
		static void n_SetFilterEffect_Lja_dralazo_photoeditor_CustomEffect_ (IntPtr jnienv, IntPtr native__this, IntPtr native_customEffect)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::JA.Dralazo.Photoeditor.CustomEffect? customEffect = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.CustomEffect> (native_customEffect, JniHandleOwnership.DoNotTransfer);
			__this.SetFilterEffect (customEffect!);
		}
#pragma warning restore 0169

		IntPtr id_setFilterEffect_Lja_dralazo_photoeditor_CustomEffect_;
		/// <summary>
		/// The CustomEffect overload. It is told apart from the PhotoFilter overload only by its
		/// "(Lja/dralazo/photoeditor/CustomEffect;)V" signature and cached ID.
		/// </summary>
		public unsafe void SetFilterEffect (global::JA.Dralazo.Photoeditor.CustomEffect customEffect)
		{
			if (id_setFilterEffect_Lja_dralazo_photoeditor_CustomEffect_ == IntPtr.Zero)
				id_setFilterEffect_Lja_dralazo_photoeditor_CustomEffect_ = JNIEnv.GetMethodID (class_ref, "setFilterEffect", "(Lja/dralazo/photoeditor/CustomEffect;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (customEffect == null ? IntPtr.Zero : ((global::Java.Lang.Object) customEffect).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_setFilterEffect_Lja_dralazo_photoeditor_CustomEffect_, __args);
		}

		/// <summary>
		/// Cached callback delegate for setFilterEffect with a PhotoFilter value.
		/// </summary>
		static Delegate? cb_setFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_;
#pragma warning disable 0169
		static Delegate GetSetFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_Handler ()
		{
			if (cb_setFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_ == null)
				cb_setFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_);
			return cb_setFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_;
		}

		/// <summary>
		/// Wraps the PhotoFilter handle and forwards it. A null handle reaches the managed method
		/// as null.
		/// </summary>
		static void n_SetFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filterType)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::JA.Dralazo.Photoeditor.PhotoFilter? filterType = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (native_filterType, JniHandleOwnership.DoNotTransfer);
			__this.SetFilterEffect (filterType!);
		}
#pragma warning restore 0169

		IntPtr id_setFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_;
		/// <summary>
		/// The PhotoFilter overload. The filter value is passed as an object handle, or as zero
		/// when it is null.
		/// </summary>
		public unsafe void SetFilterEffect (global::JA.Dralazo.Photoeditor.PhotoFilter filterType)
		{
			if (id_setFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_ == IntPtr.Zero)
				id_setFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_ = JNIEnv.GetMethodID (class_ref, "setFilterEffect", "(Lja/dralazo/photoeditor/PhotoFilter;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (filterType == null ? IntPtr.Zero : ((global::Java.Lang.Object) filterType).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_setFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_, __args);
		}

		/// <summary>
		/// Cached callback delegate for setOnPhotoEditorListener.
		/// </summary>
		static Delegate? cb_setOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_;
#pragma warning disable 0169
		static Delegate GetSetOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_Handler ()
		{
			if (cb_setOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_ == null)
				cb_setOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_);
			return cb_setOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_;
		}

		/// <summary>
		/// Wraps the listener handle as IOnPhotoEditorListener without ownership and forwards it to
		/// the managed setter.
		/// </summary>
		static void n_SetOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_onPhotoEditorListener)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener? onPhotoEditorListener = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener> (native_onPhotoEditorListener, JniHandleOwnership.DoNotTransfer);
			__this.SetOnPhotoEditorListener (onPhotoEditorListener!);
		}
#pragma warning restore 0169

		IntPtr id_setOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_;
		/// <summary>
		/// Passes the listener's handle to Java. Java then holds on to that object through whatever
		/// reference it keeps on its side, not through this call's argument slot.
		/// </summary>
		public unsafe void SetOnPhotoEditorListener (global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener onPhotoEditorListener)
		{
			if (id_setOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_ == IntPtr.Zero)
				id_setOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_ = JNIEnv.GetMethodID (class_ref, "setOnPhotoEditorListener", "(Lja/dralazo/photoeditor/OnPhotoEditorListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (onPhotoEditorListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) onPhotoEditorListener).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_setOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_, __args);
		}

#pragma warning disable 0618
		/// <summary>
		/// Cached callback delegate for setOpacity with an int argument. Like the other int and
		/// float setter handlers, it is marked Obsolete.
		/// </summary>
		static Delegate? cb_setOpacity_I;
		[global::System.Obsolete]
		static Delegate GetSetOpacity_IHandler ()
		{
			if (cb_setOpacity_I == null)
				cb_setOpacity_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetOpacity_I);
			return cb_setOpacity_I;
		}

		/// <summary>
		/// Forwards the int opacity from Java unchanged to the managed SetOpacity.
		/// </summary>
		[global::System.Obsolete]
		static void n_SetOpacity_I (IntPtr jnienv, IntPtr native__this, int opacity)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetOpacity (opacity);
		}
#pragma warning restore 0618

		IntPtr id_setOpacity_I;
		/// <summary>
		/// Sends the int through "(I)V" as is. No range is checked here, so any limits are up to
		/// the Java side.
		/// </summary>
		public unsafe void SetOpacity (int opacity)
		{
			if (id_setOpacity_I == IntPtr.Zero)
				id_setOpacity_I = JNIEnv.GetMethodID (class_ref, "setOpacity", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (opacity);
			JNIEnv.CallVoidMethod  (Handle, id_setOpacity_I, __args);
		}

		/// <summary>
		/// Cached callback delegate for setShape. Its argument is a ShapeBuilder from the shape
		/// subpackage.
		/// </summary>
		static Delegate? cb_setShape_Lja_dralazo_photoeditor_shape_ShapeBuilder_;
#pragma warning disable 0169
		static Delegate GetSetShape_Lja_dralazo_photoeditor_shape_ShapeBuilder_Handler ()
		{
			if (cb_setShape_Lja_dralazo_photoeditor_shape_ShapeBuilder_ == null)
				cb_setShape_Lja_dralazo_photoeditor_shape_ShapeBuilder_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetShape_Lja_dralazo_photoeditor_shape_ShapeBuilder_);
			return cb_setShape_Lja_dralazo_photoeditor_shape_ShapeBuilder_;
		}

		/// <summary>
		/// Wraps the ShapeBuilder handle from the Shape namespace without ownership and forwards
		/// it.
		/// </summary>
		static void n_SetShape_Lja_dralazo_photoeditor_shape_ShapeBuilder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_shapeBuilder)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::JA.Dralazo.Photoeditor.Shape.ShapeBuilder? shapeBuilder = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.Shape.ShapeBuilder> (native_shapeBuilder, JniHandleOwnership.DoNotTransfer);
			__this.SetShape (shapeBuilder!);
		}
#pragma warning restore 0169

		IntPtr id_setShape_Lja_dralazo_photoeditor_shape_ShapeBuilder_;
		/// <summary>
		/// The subpackage shows up in the signature path as
		/// ja/dralazo/photoeditor/shape/ShapeBuilder. The Java package there must match the real
		/// class, or GetMethodID fails to find the method.
		/// </summary>
		public unsafe void SetShape (global::JA.Dralazo.Photoeditor.Shape.ShapeBuilder shapeBuilder)
		{
			if (id_setShape_Lja_dralazo_photoeditor_shape_ShapeBuilder_ == IntPtr.Zero)
				id_setShape_Lja_dralazo_photoeditor_shape_ShapeBuilder_ = JNIEnv.GetMethodID (class_ref, "setShape", "(Lja/dralazo/photoeditor/shape/ShapeBuilder;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (shapeBuilder == null ? IntPtr.Zero : ((global::Java.Lang.Object) shapeBuilder).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_setShape_Lja_dralazo_photoeditor_shape_ShapeBuilder_, __args);
		}

		/// <summary>
		/// Cached callback delegate for undo. Its Func returns bool to match "Z".
		/// </summary>
		static Delegate? cb_undo;
#pragma warning disable 0169
		static Delegate GetUndoHandler ()
		{
			if (cb_undo == null)
				cb_undo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Undo);
			return cb_undo;
		}

		/// <summary>
		/// Returns the managed Undo result to the Java caller.
		/// </summary>
		static bool n_Undo (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.IPhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Undo ();
		}
#pragma warning restore 0169

		IntPtr id_undo;
		/// <summary>
		/// Calls undo "()Z" and returns the Java boolean as is, mirroring Redo.
		/// </summary>
		public unsafe bool Undo ()
		{
			if (id_undo == IntPtr.Zero)
				id_undo = JNIEnv.GetMethodID (class_ref, "undo", "()Z");
			return JNIEnv.CallBooleanMethod (Handle, id_undo);
		}

	}
}
