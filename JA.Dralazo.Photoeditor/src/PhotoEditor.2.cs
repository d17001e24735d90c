/*
 * Lets managed code drive a Java photo-editing object through JNI. Each instance member of
 * PhotoEditor builds a "name.signature" id and its arguments, then asks the shared _members table
 * to invoke that Java method on this object. Calls also run the other way: each virtual member
 * names a Get...Handler connector whose cached delegate sends Java calls into a static n_ method,
 * which finds the managed peer and calls the virtual member, so a managed subclass can override
 * Java behaviour. Five C# events share one weakly held listener implementor, installed through
 * SetOnPhotoEditorListener. Nested types wrap the save-listener interface both ways, carry its
 * results, and expose the Java builder.
 */
using System;
using System.Runtime;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor {

	// Metadata.xml XPath class reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']"
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/PhotoEditor", DoNotGenerateAcw=true)]
	public class PhotoEditor : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.IBrushViewChangeListener {

		/// <summary>
		/// Shared JNI metadata for the Java class ja/dralazo/photoeditor/PhotoEditor. Each
		/// "name.signature" id used by PhotoEditor's own members is resolved against this table,
		/// which looks up the Java method IDs and caches them. The type argument binds the Java
		/// class to this managed type. Builder and the save-listener invoker each declare their own
		/// _members, which hide this one inside their bodies.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/PhotoEditor", typeof (PhotoEditor));

		/// <summary>
		/// JNI reference to the declared Java PhotoEditor class, read from the same peer table.
		/// Because it is static, it names that class and not the runtime class of any one instance.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared table to the Java.Lang.Object base, so the base's own JNI work also
		/// resolves members against the PhotoEditor class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the base which Java class and managed type this
		/// wrapper binds. This lets the runtime tell calls on a plain PhotoEditor apart from calls
		/// on a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this to wrap a Java PhotoEditor that already exists, such as the one
		/// Builder.Build returns. No Java object is created here. transfer says whether the wrapper
		/// takes over the given JNI reference or leaves it with the caller.
		/// </summary>
		protected PhotoEditor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached delegate for the getBrushColor callback. It stays null until
		/// GetGetBrushColorHandler first runs and is reused after that. Every cb_ field below
		/// follows the same lazy pattern for its own method.
		/// </summary>
		static Delegate? cb_getBrushColor;
		#pragma warning disable 0169
		/// <summary>
		/// The connector named in the Register attribute on BrushColor's getter. The runtime asks
		/// for it when the Java peer of a managed subclass needs a native body for getBrushColor.
		/// JNINativeWrapper.CreateDelegate wraps n_GetBrushColor in the runtime's exception
		/// handling for calls that arrive from Java.
		/// </summary>
		static Delegate GetGetBrushColorHandler ()
		{
			if (cb_getBrushColor is null)
				cb_getBrushColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetBrushColor);
			return cb_getBrushColor;
		}

		/// <summary>
		/// Entry point when Java calls getBrushColor on a managed subclass. GetObject maps
		/// native__this back to its managed peer with DoNotTransfer, because that reference belongs
		/// to the calling JNI frame and must not be released here.
		/// </summary>
		static int n_GetBrushColor (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reading the virtual property runs a managed override if one exists. Without an
			// override, the getter goes back to Java through a non-virtual call.
			return __this.BrushColor;
		}
		#pragma warning restore 0169

		static Delegate? cb_setBrushColor_I;
		#pragma warning disable 0169
		static Delegate GetSetBrushColor_IHandler ()
		{
			if (cb_setBrushColor_I is null)
				cb_setBrushColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetBrushColor_I);
			return cb_setBrushColor_I;
		}

		/// <summary>
		/// Mirror of n_GetBrushColor for the setter. The Java int is assigned to BrushColor
		/// unchanged, so a managed override of the setter sees exactly the value Java passed.
		/// </summary>
		static void n_SetBrushColor_I (IntPtr jnienv, IntPtr native__this, int color)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.BrushColor = color;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Maps getBrushColor and setBrushColor onto one property. No value is stored on the
		/// managed side: each read and each write is a separate JNI round trip, and a read returns
		/// whatever the Java getter reports.
		/// </summary>
		public virtual unsafe int BrushColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='getBrushColor' and count(parameter)=0]"
			[Register ("getBrushColor", "()I", "GetGetBrushColorHandler")]
			get {
				// The id joins the Java method name with its JNI signature. "()I" means no
				// parameters and an int result. It must match the Java method exactly, or the
				// lookup fails when the call is made.
				const string __id = "getBrushColor.()I";
				try {
					// The argument pointer is null because the getter takes no parameters. When
					// the runtime type is a managed subclass, the library calls the Java
					// implementation non-virtually, so an override that calls base.BrushColor
					// reaches Java instead of re-entering itself.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='setBrushColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setBrushColor", "(I)V", "GetSetBrushColor_IHandler")]
			set {
				// "(I)V" means one int parameter and no result.
				const string __id = "setBrushColor.(I)V";
				try {
					// A one-slot argument array on the stack. It only has to live for the JNI call
					// below, so it needs no heap allocation and no cleanup.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					// Uses the same virtual or non-virtual dispatch rule as the getter. The Java
					// method returns void, so nothing comes back.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// BrushDrawableMode registers only a getter callback; this class has no setter connector
		/// for it.
		/// </summary>
		static Delegate? cb_getBrushDrawableMode;
		#pragma warning disable 0169
		static Delegate GetGetBrushDrawableModeHandler ()
		{
			if (cb_getBrushDrawableMode is null)
				cb_getBrushDrawableMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBrushDrawableMode);
			return cb_getBrushDrawableMode;
		}

		/// <summary>
		/// Java expects an object here, so ToLocalJniHandle makes a new local reference for the
		/// Java caller to own. A null Boolean from the property becomes a null Java reference.
		/// </summary>
		static IntPtr n_GetBrushDrawableMode (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.BrushDrawableMode);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Typed as a nullable boxed java.lang.Boolean and not bool, because the Java getter
		/// returns an object. A null result stays null instead of turning into false.
		/// </summary>
		public virtual unsafe global::Java.Lang.Boolean? BrushDrawableMode {
			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='getBrushDrawableMode' and count(parameter)=0]"
			[Register ("getBrushDrawableMode", "()Ljava/lang/Boolean;", "GetGetBrushDrawableModeHandler")]
			get {
				const string __id = "getBrushDrawableMode.()Ljava/lang/Boolean;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef gives the local reference returned by the call to the
					// wrapper, which will release it; the caller must not delete __rm's handle
					// itself. A zero handle comes back as null.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate? cb_getBrushSize;
		#pragma warning disable 0169
		static Delegate GetGetBrushSizeHandler ()
		{
			if (cb_getBrushSize is null)
				cb_getBrushSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetBrushSize);
			return cb_getBrushSize;
		}

		/// <summary>
		/// Returns the float directly. Primitive results need no reference handling in either
		/// direction.
		/// </summary>
		static float n_GetBrushSize (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the virtual BrushSize, so a managed override answers Java's getBrushSize.
			return __this.BrushSize;
		}
		#pragma warning restore 0169

		static Delegate? cb_setBrushSize_F;
		#pragma warning disable 0169
		static Delegate GetSetBrushSize_FHandler ()
		{
			if (cb_setBrushSize_F is null)
				cb_setBrushSize_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetBrushSize_F);
			return cb_setBrushSize_F;
		}

		/// <summary>
		/// Forwards Java's float to the BrushSize setter unchanged.
		/// </summary>
		static void n_SetBrushSize_F (IntPtr jnienv, IntPtr native__this, float size)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.BrushSize = size;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Pairs "()F" and "(F)V" into one property. The float passes through unchanged both ways,
		/// and no range check happens on the managed side.
		/// </summary>
		public virtual unsafe float BrushSize {
			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='getBrushSize' and count(parameter)=0]"
			[Register ("getBrushSize", "()F", "GetGetBrushSizeHandler")]
			get {
				const string __id = "getBrushSize.()F";
				try {
					// InvokeVirtualSingleMethod returns the JNI float as a C# float.
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='setBrushSize' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("setBrushSize", "(F)V", "GetSetBrushSize_FHandler")]
			set {
				const string __id = "setBrushSize.(F)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Wraps the float in a JniArgumentValue so JNI receives a jfloat for the
					// "(F)V" signature.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate? cb_getEraserSize;
		#pragma warning disable 0169
		static Delegate GetGetEraserSizeHandler ()
		{
			if (cb_getEraserSize is null)
				cb_getEraserSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetEraserSize);
			return cb_getEraserSize;
		}

		/// <summary>
		/// Entry point for Java's getEraserSize on a managed subclass. It reads the virtual
		/// EraserSize property.
		/// </summary>
		static float n_GetEraserSize (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.EraserSize;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Read-only here: there is a getter callback but no setter connector, so a subclass can
		/// override only the read.
		/// </summary>
		public virtual unsafe float EraserSize {
			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='getEraserSize' and count(parameter)=0]"
			[Register ("getEraserSize", "()F", "GetGetEraserSizeHandler")]
			get {
				const string __id = "getEraserSize.()F";
				try {
					// No arguments; returns the Java float unchanged.
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate? cb_isCacheEmpty;
		#pragma warning disable 0169
		static Delegate GetIsCacheEmptyHandler ()
		{
			if (cb_isCacheEmpty is null)
				cb_isCacheEmpty = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsCacheEmpty);
			return cb_isCacheEmpty;
		}

		/// <summary>
		/// Returns the virtual IsCacheEmpty to Java; the C# bool becomes a JNI boolean on the way
		/// out.
		/// </summary>
		static bool n_IsCacheEmpty (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsCacheEmpty;
		}
		#pragma warning restore 0169

		/// <summary>
		/// "()Z" marks a boolean result. Whatever cache this refers to lives on the Java side; the
		/// managed wrapper keeps none.
		/// </summary>
		public virtual unsafe bool IsCacheEmpty {
			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='isCacheEmpty' and count(parameter)=0]"
			[Register ("isCacheEmpty", "()Z", "GetIsCacheEmptyHandler")]
			get {
				const string __id = "isCacheEmpty.()Z";
				try {
					// InvokeVirtualBooleanMethod turns the JNI jboolean into a bool.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate? cb_addEmoji_Landroid_graphics_Typeface_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetAddEmoji_Landroid_graphics_Typeface_Ljava_lang_String_Handler ()
		{
			if (cb_addEmoji_Landroid_graphics_Typeface_Ljava_lang_String_ is null)
				cb_addEmoji_Landroid_graphics_Typeface_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddEmoji_Landroid_graphics_Typeface_Ljava_lang_String_);
			return cb_addEmoji_Landroid_graphics_Typeface_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts both Java arguments: the typeface through GetObject and the string through
		/// JNIEnv.GetString, both with DoNotTransfer because the references still belong to the
		/// Java caller. The ! operators only silence nullable warnings; a null from Java still
		/// reaches AddEmoji as null.
		/// </summary>
		static void n_AddEmoji_Landroid_graphics_Typeface_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_emojiTypeface, IntPtr native_emojiName)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Typeface? emojiTypeface = global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (native_emojiTypeface, JniHandleOwnership.DoNotTransfer);
			string? emojiName = Android.Runtime.JNIEnv.GetString (native_emojiName, JniHandleOwnership.DoNotTransfer)!;
			__this.AddEmoji (emojiTypeface!, emojiName!);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='addEmoji' and count(parameter)=2 and parameter[1][@type='android.graphics.Typeface'] and parameter[2][@type='java.lang.String']]"
		[Register ("addEmoji", "(Landroid/graphics/Typeface;Ljava/lang/String;)V", "GetAddEmoji_Landroid_graphics_Typeface_Ljava_lang_String_Handler")]
		public virtual unsafe void AddEmoji (global::Android.Graphics.Typeface? emojiTypeface, string? emojiName)
		{
			// The Java string is created as a local reference before the try block. That way the
			// finally block can delete it whether or not the Java call throws. Local references
			// hold a slot until they are deleted or the native frame ends.
			IntPtr native_emojiName = JNIEnv.NewString (emojiName);
			try {
				const string __id = "addEmoji.(Landroid/graphics/Typeface;Ljava/lang/String;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null typeface is sent as IntPtr.Zero, a null Java reference. Otherwise the
				// wrapper's existing handle is passed as is; no new reference is made, so nothing
				// needs deleting for it.
				__args [0] = new JniArgumentValue ((emojiTypeface == null) ? IntPtr.Zero : ((global::Java.Lang.Object) emojiTypeface).Handle);
				__args [1] = new JniArgumentValue (native_emojiName);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Matches the NewString above. Only the string needs releasing; the typeface
				// handle still belongs to its wrapper.
				JNIEnv.DeleteLocalRef (native_emojiName);
			}
		}

		static Delegate? cb_addEmoji_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetAddEmoji_Ljava_lang_String_Handler ()
		{
			if (cb_addEmoji_Ljava_lang_String_ is null)
				cb_addEmoji_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddEmoji_Ljava_lang_String_);
			return cb_addEmoji_Ljava_lang_String_;
		}

		/// <summary>
		/// Callback for the one-argument addEmoji overload. It converts only the string, then calls
		/// the virtual AddEmoji(string).
		/// </summary>
		static void n_AddEmoji_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_emojiName)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? emojiName = Android.Runtime.JNIEnv.GetString (native_emojiName, JniHandleOwnership.DoNotTransfer)!;
			__this.AddEmoji (emojiName!);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='addEmoji' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("addEmoji", "(Ljava/lang/String;)V", "GetAddEmoji_Ljava_lang_String_Handler")]
		public virtual unsafe void AddEmoji (string? emojiName)
		{
			// Same create, call and delete pattern as the two-argument overload, with just the
			// name in a one-slot array.
			IntPtr native_emojiName = JNIEnv.NewString (emojiName);
			try {
				const string __id = "addEmoji.(Ljava/lang/String;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The string's local reference fills the single slot required by
				// "(Ljava/lang/String;)V".
				__args [0] = new JniArgumentValue (native_emojiName);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_emojiName);
			}
		}

		static Delegate? cb_addImage_Landroid_graphics_Bitmap_;
		#pragma warning disable 0169
		static Delegate GetAddImage_Landroid_graphics_Bitmap_Handler ()
		{
			if (cb_addImage_Landroid_graphics_Bitmap_ is null)
				cb_addImage_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddImage_Landroid_graphics_Bitmap_);
			return cb_addImage_Landroid_graphics_Bitmap_;
		}

		/// <summary>
		/// Wraps the incoming bitmap reference with DoNotTransfer and passes it to the virtual
		/// AddImage, so a managed override receives a managed Bitmap.
		/// </summary>
		static void n_AddImage_Landroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_desiredImage)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Bitmap? desiredImage = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_desiredImage, JniHandleOwnership.DoNotTransfer);
			__this.AddImage (desiredImage!);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='addImage' and count(parameter)=1 and parameter[1][@type='android.graphics.Bitmap']]"
		[Register ("addImage", "(Landroid/graphics/Bitmap;)V", "GetAddImage_Landroid_graphics_Bitmap_Handler")]
		public virtual unsafe void AddImage (global::Android.Graphics.Bitmap? desiredImage)
		{
			const string __id = "addImage.(Landroid/graphics/Bitmap;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes the bitmap's own JNI handle, so Java receives a reference to that same
				// bitmap object. A null image is sent as a null reference.
				__args [0] = new JniArgumentValue ((desiredImage == null) ? IntPtr.Zero : ((global::Java.Lang.Object) desiredImage).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate? cb_addText_Landroid_graphics_Typeface_Ljava_lang_String_I;
		#pragma warning disable 0169
		static Delegate GetAddText_Landroid_graphics_Typeface_Ljava_lang_String_IHandler ()
		{
			if (cb_addText_Landroid_graphics_Typeface_Ljava_lang_String_I is null)
				cb_addText_Landroid_graphics_Typeface_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int>) n_AddText_Landroid_graphics_Typeface_Ljava_lang_String_I);
			return cb_addText_Landroid_graphics_Typeface_Ljava_lang_String_I;
		}

		/// <summary>
		/// Converts the typeface, the text and the int, in the order Java passes them, then calls
		/// the virtual three-argument AddText.
		/// </summary>
		static void n_AddText_Landroid_graphics_Typeface_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_textTypeface, IntPtr native_text, int colorCodeTextView)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Typeface? textTypeface = global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (native_textTypeface, JniHandleOwnership.DoNotTransfer);
			string? text = Android.Runtime.JNIEnv.GetString (native_text, JniHandleOwnership.DoNotTransfer)!;
			__this.AddText (textTypeface!, text!, colorCodeTextView);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='addText' and count(parameter)=3 and parameter[1][@type='android.graphics.Typeface'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int']]"
		[Register ("addText", "(Landroid/graphics/Typeface;Ljava/lang/String;I)V", "GetAddText_Landroid_graphics_Typeface_Ljava_lang_String_IHandler")]
		public virtual unsafe void AddText (global::Android.Graphics.Typeface? textTypeface, string? text, int colorCodeTextView)
		{
			// The text becomes a Java string before the try block, so the finally block can
			// release it on every path.
			IntPtr native_text = JNIEnv.NewString (text);
			try {
				const string __id = "addText.(Landroid/graphics/Typeface;Ljava/lang/String;I)V";
				// Slot order must follow "(Landroid/graphics/Typeface;Ljava/lang/String;I)V": slot
				// 0 is the typeface handle or zero, slot 1 is the string, slot 2 is
				// colorCodeTextView as a jint. Putting them in another order would silently hand
				// values to the wrong parameters, because nothing checks this at compile time.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((textTypeface == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textTypeface).Handle);
				__args [1] = new JniArgumentValue (native_text);
				// The int is passed unchanged; the managed side does not interpret or range-check
				// it.
				__args [2] = new JniArgumentValue (colorCodeTextView);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_text);
			}
		}

		static Delegate? cb_addText_Ljava_lang_String_I;
		#pragma warning disable 0169
		static Delegate GetAddText_Ljava_lang_String_IHandler ()
		{
			if (cb_addText_Ljava_lang_String_I is null)
				cb_addText_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_AddText_Ljava_lang_String_I);
			return cb_addText_Ljava_lang_String_I;
		}

		/// <summary>
		/// Callback for the two-argument addText. It has no typeface to convert, only the string
		/// and the int.
		/// </summary>
		static void n_AddText_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_text, int colorCodeTextView)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? text = Android.Runtime.JNIEnv.GetString (native_text, JniHandleOwnership.DoNotTransfer)!;
			__this.AddText (text!, colorCodeTextView);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='addText' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("addText", "(Ljava/lang/String;I)V", "GetAddText_Ljava_lang_String_IHandler")]
		public virtual unsafe void AddText (string? text, int colorCodeTextView)
		{
			// Same string lifetime as the three-argument overload: created here and deleted in
			// finally.
			IntPtr native_text = JNIEnv.NewString (text);
			try {
				const string __id = "addText.(Ljava/lang/String;I)V";
				// Two slots in signature order: the string reference first, then the int.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_text);
				__args [1] = new JniArgumentValue (colorCodeTextView);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_text);
			}
		}

		static Delegate? cb_brushEraser;
		#pragma warning disable 0169
		static Delegate GetBrushEraserHandler ()
		{
			if (cb_brushEraser is null)
				cb_brushEraser = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_BrushEraser);
			return cb_brushEraser;
		}

		/// <summary>
		/// Java calls brushEraser on a managed subclass through here. There are no arguments to
		/// convert.
		/// </summary>
		static void n_BrushEraser (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.BrushEraser ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='brushEraser' and count(parameter)=0]"
		[Register ("brushEraser", "()V", "GetBrushEraserHandler")]
		public virtual unsafe void BrushEraser ()
		{
			// "()V": no parameters and no result, so the argument pointer below is null.
			const string __id = "brushEraser.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate? cb_clearAllViews;
		#pragma warning disable 0169
		static Delegate GetClearAllViewsHandler ()
		{
			if (cb_clearAllViews is null)
				cb_clearAllViews = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearAllViews);
			return cb_clearAllViews;
		}

		/// <summary>
		/// Forwards Java's clearAllViews to the virtual method, so a managed override runs.
		/// </summary>
		static void n_ClearAllViews (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ClearAllViews ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='clearAllViews' and count(parameter)=0]"
		[Register ("clearAllViews", "()V", "GetClearAllViewsHandler")]
		public virtual unsafe void ClearAllViews ()
		{
			// A parameterless void call. Any removal of views happens in Java, because this
			// wrapper tracks no views.
			const string __id = "clearAllViews.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate? cb_clearHelperBox;
		#pragma warning disable 0169
		static Delegate GetClearHelperBoxHandler ()
		{
			if (cb_clearHelperBox is null)
				cb_clearHelperBox = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearHelperBox);
			return cb_clearHelperBox;
		}

		/// <summary>
		/// Forwards Java's clearHelperBox to the virtual ClearHelperBox.
		/// </summary>
		static void n_ClearHelperBox (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ClearHelperBox ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='clearHelperBox' and count(parameter)=0]"
		[Register ("clearHelperBox", "()V", "GetClearHelperBoxHandler")]
		public virtual unsafe void ClearHelperBox ()
		{
			// A parameterless void call with the same dispatch rule as the other wrappers.
			const string __id = "clearHelperBox.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate? cb_editText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_I;
		#pragma warning disable 0169
		static Delegate GetEditText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_IHandler ()
		{
			if (cb_editText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_I is null)
				cb_editText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, int>) n_EditText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_I);
			return cb_editText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_I;
		}

		/// <summary>
		/// Converts a View, a Typeface and a string, each with DoNotTransfer, then passes the int
		/// colorCode straight through to the four-argument EditText.
		/// </summary>
		static void n_EditText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_view, IntPtr native_textTypeface, IntPtr native_inputText, int colorCode)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Views.View? view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Typeface? textTypeface = global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (native_textTypeface, JniHandleOwnership.DoNotTransfer);
			string? inputText = Android.Runtime.JNIEnv.GetString (native_inputText, JniHandleOwnership.DoNotTransfer)!;
			__this.EditText (view!, textTypeface!, inputText!, colorCode);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='editText' and count(parameter)=4 and parameter[1][@type='android.view.View'] and parameter[2][@type='android.graphics.Typeface'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='int']]"
		[Register ("editText", "(Landroid/view/View;Landroid/graphics/Typeface;Ljava/lang/String;I)V", "GetEditText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_IHandler")]
		public virtual unsafe void EditText (global::Android.Views.View? view, global::Android.Graphics.Typeface? textTypeface, string? inputText, int colorCode)
		{
			// The input text is the only new local reference this method makes, so it is the only
			// one released in finally.
			IntPtr native_inputText = JNIEnv.NewString (inputText);
			try {
				const string __id = "editText.(Landroid/view/View;Landroid/graphics/Typeface;Ljava/lang/String;I)V";
				// Four slots in the order
				// "(Landroid/view/View;Landroid/graphics/Typeface;Ljava/lang/String;I)V" requires:
				// view, typeface, text, colour. Null view or typeface become zero.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				__args [1] = new JniArgumentValue ((textTypeface == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textTypeface).Handle);
				__args [2] = new JniArgumentValue (native_inputText);
				__args [3] = new JniArgumentValue (colorCode);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_inputText);
			}
		}

		static Delegate? cb_editText_Landroid_view_View_Ljava_lang_String_I;
		#pragma warning disable 0169
		static Delegate GetEditText_Landroid_view_View_Ljava_lang_String_IHandler ()
		{
			if (cb_editText_Landroid_view_View_Ljava_lang_String_I is null)
				cb_editText_Landroid_view_View_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int>) n_EditText_Landroid_view_View_Ljava_lang_String_I);
			return cb_editText_Landroid_view_View_Ljava_lang_String_I;
		}

		/// <summary>
		/// Callback for the three-argument editText, which has no typeface parameter.
		/// </summary>
		static void n_EditText_Landroid_view_View_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_view, IntPtr native_inputText, int colorCode)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Views.View? view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			string? inputText = Android.Runtime.JNIEnv.GetString (native_inputText, JniHandleOwnership.DoNotTransfer)!;
			__this.EditText (view!, inputText!, colorCode);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='editText' and count(parameter)=3 and parameter[1][@type='android.view.View'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int']]"
		[Register ("editText", "(Landroid/view/View;Ljava/lang/String;I)V", "GetEditText_Landroid_view_View_Ljava_lang_String_IHandler")]
		public virtual unsafe void EditText (global::Android.Views.View? view, string? inputText, int colorCode)
		{
			// The text is wrapped and then released in finally, as in the four-argument overload.
			IntPtr native_inputText = JNIEnv.NewString (inputText);
			try {
				const string __id = "editText.(Landroid/view/View;Ljava/lang/String;I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// The view goes by its existing handle, or zero when null, so the Java method gets
				// a reference to the same view object.
				__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				__args [1] = new JniArgumentValue (native_inputText);
				__args [2] = new JniArgumentValue (colorCode);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_inputText);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='getEmojis' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getEmojis", "(Landroid/content/Context;)Ljava/util/ArrayList;", "")]
		public static unsafe global::System.Collections.Generic.IList<string?>? GetEmojis (global::Android.Content.Context? context)
		{
			// This is static, so it is resolved through StaticMethods on the PhotoEditor class and
			// needs no instance. The Register attribute above has an empty connector because a
			// static method has no override for Java to call back into.
			const string __id = "getEmojis.(Landroid/content/Context;)Ljava/util/ArrayList;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is sent as IntPtr.Zero. Otherwise the context's existing handle
				// is passed.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// FromJniHandle exposes the returned java.util.ArrayList as an IList<string?>, and
				// TransferLocalRef hands over the call's local reference. A zero handle gives
				// null, which the nullable return type allows.
				return global::Android.Runtime.JavaList<string?>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate? cb_onStartDrawing;
		#pragma warning disable 0169
		static Delegate GetOnStartDrawingHandler ()
		{
			if (cb_onStartDrawing is null)
				cb_onStartDrawing = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnStartDrawing);
			return cb_onStartDrawing;
		}

		/// <summary>
		/// When Java calls onStartDrawing on a managed subclass, the call lands here and reaches
		/// that subclass's override.
		/// </summary>
		static void n_OnStartDrawing (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnStartDrawing ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='onStartDrawing' and count(parameter)=0]"
		[Register ("onStartDrawing", "()V", "GetOnStartDrawingHandler")]
		public virtual unsafe void OnStartDrawing ()
		{
			// A parameterless void call. Overriding OnStartDrawing and calling base still reaches
			// the Java method non-virtually.
			const string __id = "onStartDrawing.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate? cb_onStopDrawing;
		#pragma warning disable 0169
		static Delegate GetOnStopDrawingHandler ()
		{
			if (cb_onStopDrawing is null)
				cb_onStopDrawing = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnStopDrawing);
			return cb_onStopDrawing;
		}

		/// <summary>
		/// Counterpart of n_OnStartDrawing for onStopDrawing.
		/// </summary>
		static void n_OnStopDrawing (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnStopDrawing ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='onStopDrawing' and count(parameter)=0]"
		[Register ("onStopDrawing", "()V", "GetOnStopDrawingHandler")]
		public virtual unsafe void OnStopDrawing ()
		{
			// A parameterless void call with the same dispatch rule as OnStartDrawing.
			const string __id = "onStopDrawing.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate? cb_onViewAdd_Lja_dralazo_photoeditor_BrushDrawingView_;
		#pragma warning disable 0169
		static Delegate GetOnViewAdd_Lja_dralazo_photoeditor_BrushDrawingView_Handler ()
		{
			if (cb_onViewAdd_Lja_dralazo_photoeditor_BrushDrawingView_ is null)
				cb_onViewAdd_Lja_dralazo_photoeditor_BrushDrawingView_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnViewAdd_Lja_dralazo_photoeditor_BrushDrawingView_);
			return cb_onViewAdd_Lja_dralazo_photoeditor_BrushDrawingView_;
		}

		/// <summary>
		/// GetObject&lt;BrushDrawingView&gt; returns the managed wrapper for the Java view, reusing
		/// an existing peer when there is one, before the virtual OnViewAdd is called.
		/// </summary>
		static void n_OnViewAdd_Lja_dralazo_photoeditor_BrushDrawingView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_brushDrawingView)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::JA.Dralazo.Photoeditor.BrushDrawingView? brushDrawingView = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.BrushDrawingView> (native_brushDrawingView, JniHandleOwnership.DoNotTransfer);
			__this.OnViewAdd (brushDrawingView!);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='onViewAdd' and count(parameter)=1 and parameter[1][@type='ja.dralazo.photoeditor.BrushDrawingView']]"
		[Register ("onViewAdd", "(Lja/dralazo/photoeditor/BrushDrawingView;)V", "GetOnViewAdd_Lja_dralazo_photoeditor_BrushDrawingView_Handler")]
		public virtual unsafe void OnViewAdd (global::JA.Dralazo.Photoeditor.BrushDrawingView? brushDrawingView)
		{
			// The signature names ja/dralazo/photoeditor/BrushDrawingView, so only that Java type,
			// or a subclass of it, fits the one argument.
			const string __id = "onViewAdd.(Lja/dralazo/photoeditor/BrushDrawingView;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((brushDrawingView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) brushDrawingView).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate? cb_onViewRemoved_Lja_dralazo_photoeditor_BrushDrawingView_;
		#pragma warning disable 0169
		static Delegate GetOnViewRemoved_Lja_dralazo_photoeditor_BrushDrawingView_Handler ()
		{
			if (cb_onViewRemoved_Lja_dralazo_photoeditor_BrushDrawingView_ is null)
				cb_onViewRemoved_Lja_dralazo_photoeditor_BrushDrawingView_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnViewRemoved_Lja_dralazo_photoeditor_BrushDrawingView_);
			return cb_onViewRemoved_Lja_dralazo_photoeditor_BrushDrawingView_;
		}

		/// <summary>
		/// Same conversion as n_OnViewAdd_…, forwarded to the virtual OnViewRemoved.
		/// </summary>
		static void n_OnViewRemoved_Lja_dralazo_photoeditor_BrushDrawingView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_brushDrawingView)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::JA.Dralazo.Photoeditor.BrushDrawingView? brushDrawingView = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.BrushDrawingView> (native_brushDrawingView, JniHandleOwnership.DoNotTransfer);
			__this.OnViewRemoved (brushDrawingView!);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='onViewRemoved' and count(parameter)=1 and parameter[1][@type='ja.dralazo.photoeditor.BrushDrawingView']]"
		[Register ("onViewRemoved", "(Lja/dralazo/photoeditor/BrushDrawingView;)V", "GetOnViewRemoved_Lja_dralazo_photoeditor_BrushDrawingView_Handler")]
		public virtual unsafe void OnViewRemoved (global::JA.Dralazo.Photoeditor.BrushDrawingView? brushDrawingView)
		{
			// The view is passed by its handle, or zero when null, the same way OnViewAdd passes
			// it.
			const string __id = "onViewRemoved.(Lja/dralazo/photoeditor/BrushDrawingView;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((brushDrawingView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) brushDrawingView).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate? cb_redo;
		#pragma warning disable 0169
		static Delegate GetRedoHandler ()
		{
			if (cb_redo is null)
				cb_redo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Redo);
			return cb_redo;
		}

		/// <summary>
		/// Returns the override's bool to Java as a jboolean.
		/// </summary>
		static bool n_Redo (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Redo ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='redo' and count(parameter)=0]"
		[Register ("redo", "()Z", "GetRedoHandler")]
		public virtual unsafe bool Redo ()
		{
			// "()Z": no parameters, boolean result.
			const string __id = "redo.()Z";
			try {
				// The bool comes straight from Java. This wrapper keeps no undo history, so the
				// meaning of true or false is decided entirely on the Java side.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate? cb_saveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_;
		#pragma warning disable 0169
		static Delegate GetSaveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_Handler ()
		{
			if (cb_saveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_ is null)
				cb_saveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SaveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_);
			return cb_saveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_;
		}

		/// <summary>
		/// For a Java object with no managed peer, GetObject&lt;IOnSaveBitmap&gt; builds whatever
		/// wrapper that interface's registration names. The result is then passed to the virtual
		/// SaveAsBitmap.
		/// </summary>
		static void n_SaveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_onSaveBitmap)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::JA.Dralazo.Photoeditor.IOnSaveBitmap? onSaveBitmap = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IOnSaveBitmap> (native_onSaveBitmap, JniHandleOwnership.DoNotTransfer);
			__this.SaveAsBitmap (onSaveBitmap!);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='saveAsBitmap' and count(parameter)=1 and parameter[1][@type='ja.dralazo.photoeditor.OnSaveBitmap']]"
		[Register ("saveAsBitmap", "(Lja/dralazo/photoeditor/OnSaveBitmap;)V", "GetSaveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_Handler")]
		public virtual unsafe void SaveAsBitmap (global::JA.Dralazo.Photoeditor.IOnSaveBitmap? onSaveBitmap)
		{
			// The one-argument form sends only a listener; the two-argument form below also
			// carries SaveSettings.
			const string __id = "saveAsBitmap.(Lja/dralazo/photoeditor/OnSaveBitmap;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The listener is cast to Java.Lang.Object to get its handle. An IOnSaveBitmap
				// implementation that does not derive from Java.Lang.Object would throw
				// InvalidCastException here, before anything reaches Java.
				__args [0] = new JniArgumentValue (onSaveBitmap == null ? IntPtr.Zero : ((global::Java.Lang.Object) onSaveBitmap).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate? cb_saveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_;
		#pragma warning disable 0169
		static Delegate GetSaveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_Handler ()
		{
			if (cb_saveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_ is null)
				cb_saveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SaveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_);
			return cb_saveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_;
		}

		/// <summary>
		/// Converts the settings and the listener in signature order, then calls the virtual
		/// two-argument SaveAsBitmap.
		/// </summary>
		static void n_SaveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_saveSettings, IntPtr native_onSaveBitmap)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::JA.Dralazo.Photoeditor.SaveSettings? saveSettings = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.SaveSettings> (native_saveSettings, JniHandleOwnership.DoNotTransfer);
			global::JA.Dralazo.Photoeditor.IOnSaveBitmap? onSaveBitmap = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IOnSaveBitmap> (native_onSaveBitmap, JniHandleOwnership.DoNotTransfer);
			__this.SaveAsBitmap (saveSettings!, onSaveBitmap!);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='saveAsBitmap' and count(parameter)=2 and parameter[1][@type='ja.dralazo.photoeditor.SaveSettings'] and parameter[2][@type='ja.dralazo.photoeditor.OnSaveBitmap']]"
		[Register ("saveAsBitmap", "(Lja/dralazo/photoeditor/SaveSettings;Lja/dralazo/photoeditor/OnSaveBitmap;)V", "GetSaveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_Handler")]
		public virtual unsafe void SaveAsBitmap (global::JA.Dralazo.Photoeditor.SaveSettings? saveSettings, global::JA.Dralazo.Photoeditor.IOnSaveBitmap? onSaveBitmap)
		{
			const string __id = "saveAsBitmap.(Lja/dralazo/photoeditor/SaveSettings;Lja/dralazo/photoeditor/OnSaveBitmap;)V";
			try {
				// Two slots: settings first, listener second, as
				// "(Lja/dralazo/photoeditor/SaveSettings;Lja/dralazo/photoeditor/OnSaveBitmap;)V"
				// requires. Either one may be zero.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((saveSettings == null) ? IntPtr.Zero : ((global::Java.Lang.Object) saveSettings).Handle);
				__args [1] = new JniArgumentValue (onSaveBitmap == null ? IntPtr.Zero : ((global::Java.Lang.Object) onSaveBitmap).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate? cb_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_;
		#pragma warning disable 0169
		static Delegate GetSaveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_Handler ()
		{
			if (cb_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ is null)
				cb_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SaveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_);
			return cb_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_;
		}

		/// <summary>
		/// When the listener is a Java object with no managed peer, GetObject creates the
		/// IOnSaveListenerInvoker named in the interface's Register attribute. Managed code then
		/// calls it like any IOnSaveListener.
		/// </summary>
		static void n_SaveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_imagePath, IntPtr native_onSaveListener)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? imagePath = Android.Runtime.JNIEnv.GetString (native_imagePath, JniHandleOwnership.DoNotTransfer)!;
			global::JA.Dralazo.Photoeditor.PhotoEditor.IOnSaveListener? onSaveListener = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor.IOnSaveListener> (native_onSaveListener, JniHandleOwnership.DoNotTransfer);
			__this.SaveAsFile (imagePath!, onSaveListener!);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='saveAsFile' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='ja.dralazo.photoeditor.PhotoEditor.OnSaveListener']]"
		[Register ("saveAsFile", "(Ljava/lang/String;Lja/dralazo/photoeditor/PhotoEditor$OnSaveListener;)V", "GetSaveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_Handler")]
		public virtual unsafe void SaveAsFile (string? imagePath, global::JA.Dralazo.Photoeditor.PhotoEditor.IOnSaveListener? onSaveListener)
		{
			// The path string is created before the try block and deleted in finally, so it is
			// released even if saveAsFile throws.
			IntPtr native_imagePath = JNIEnv.NewString (imagePath);
			try {
				const string __id = "saveAsFile.(Ljava/lang/String;Lja/dralazo/photoeditor/PhotoEditor$OnSaveListener;)V";
				// Slot 0 is the path and slot 1 is the listener. The "$" in the signature marks
				// OnSaveListener as a class nested in PhotoEditor.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_imagePath);
				// As with IOnSaveBitmap, a listener must be a Java.Lang.Object for this cast to
				// succeed.
				__args [1] = new JniArgumentValue (onSaveListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) onSaveListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_imagePath);
			}
		}

		static Delegate? cb_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_;
		#pragma warning disable 0169
		static Delegate GetSaveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_Handler ()
		{
			if (cb_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ is null)
				cb_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SaveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_);
			return cb_saveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_;
		}

		/// <summary>
		/// Converts the path, the settings and the listener, then calls the three-argument
		/// SaveAsFile.
		/// </summary>
		static void n_SaveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_imagePath, IntPtr native_saveSettings, IntPtr native_onSaveListener)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? imagePath = Android.Runtime.JNIEnv.GetString (native_imagePath, JniHandleOwnership.DoNotTransfer)!;
			global::JA.Dralazo.Photoeditor.SaveSettings? saveSettings = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.SaveSettings> (native_saveSettings, JniHandleOwnership.DoNotTransfer);
			global::JA.Dralazo.Photoeditor.PhotoEditor.IOnSaveListener? onSaveListener = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor.IOnSaveListener> (native_onSaveListener, JniHandleOwnership.DoNotTransfer);
			__this.SaveAsFile (imagePath!, saveSettings!, onSaveListener!);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='saveAsFile' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='ja.dralazo.photoeditor.SaveSettings'] and parameter[3][@type='ja.dralazo.photoeditor.PhotoEditor.OnSaveListener']]"
		[Register ("saveAsFile", "(Ljava/lang/String;Lja/dralazo/photoeditor/SaveSettings;Lja/dralazo/photoeditor/PhotoEditor$OnSaveListener;)V", "GetSaveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_Handler")]
		public virtual unsafe void SaveAsFile (string? imagePath, global::JA.Dralazo.Photoeditor.SaveSettings? saveSettings, global::JA.Dralazo.Photoeditor.PhotoEditor.IOnSaveListener? onSaveListener)
		{
			// The path is the only new local reference here. Settings and listener go by their
			// existing handles.
			IntPtr native_imagePath = JNIEnv.NewString (imagePath);
			try {
				const string __id = "saveAsFile.(Ljava/lang/String;Lja/dralazo/photoeditor/SaveSettings;Lja/dralazo/photoeditor/PhotoEditor$OnSaveListener;)V";
				// Three slots in the order path, settings, listener; this must match the signature
				// string above.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_imagePath);
				__args [1] = new JniArgumentValue ((saveSettings == null) ? IntPtr.Zero : ((global::Java.Lang.Object) saveSettings).Handle);
				__args [2] = new JniArgumentValue (onSaveListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) onSaveListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_imagePath);
			}
		}

		static Delegate? cb_saveImage_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_;
		#pragma warning disable 0169
		static Delegate GetSaveImage_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_Handler ()
		{
			if (cb_saveImage_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ is null)
				cb_saveImage_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SaveImage_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_);
			return cb_saveImage_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_;
		}

		/// <summary>
		/// This callback is itself marked obsolete, so calling the obsolete SaveImage from inside
		/// it raises no obsolete warning.
		/// </summary>
		[Obsolete]
		static void n_SaveImage_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_imagePath, IntPtr native_onSaveListener)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? imagePath = Android.Runtime.JNIEnv.GetString (native_imagePath, JniHandleOwnership.DoNotTransfer)!;
			global::JA.Dralazo.Photoeditor.PhotoEditor.IOnSaveListener? onSaveListener = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor.IOnSaveListener> (native_onSaveListener, JniHandleOwnership.DoNotTransfer);
			__this.SaveImage (imagePath!, onSaveListener!);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='saveImage' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='ja.dralazo.photoeditor.PhotoEditor.OnSaveListener']]"
		[Obsolete ("deprecated")]
		[Register ("saveImage", "(Ljava/lang/String;Lja/dralazo/photoeditor/PhotoEditor$OnSaveListener;)V", "GetSaveImage_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_Handler")]
		public virtual unsafe void SaveImage (string? imagePath, global::JA.Dralazo.Photoeditor.PhotoEditor.IOnSaveListener? onSaveListener)
		{
			// Same argument shape and string lifetime as the two-argument SaveAsFile, but a
			// different Java method.
			IntPtr native_imagePath = JNIEnv.NewString (imagePath);
			try {
				const string __id = "saveImage.(Ljava/lang/String;Lja/dralazo/photoeditor/PhotoEditor$OnSaveListener;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_imagePath);
				__args [1] = new JniArgumentValue (onSaveListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) onSaveListener).Handle);
				// Calls saveImage on the Java object with the path and listener handles.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_imagePath);
			}
		}

		static Delegate? cb_setBrushDrawingMode_Z;
		#pragma warning disable 0169
		static Delegate GetSetBrushDrawingMode_ZHandler ()
		{
			if (cb_setBrushDrawingMode_Z is null)
				cb_setBrushDrawingMode_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetBrushDrawingMode_Z);
			return cb_setBrushDrawingMode_Z;
		}

		/// <summary>
		/// The JNI boolean arrives as a C# bool and goes to the virtual SetBrushDrawingMode.
		/// </summary>
		static void n_SetBrushDrawingMode_Z (IntPtr jnienv, IntPtr native__this, bool brushDrawingMode)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetBrushDrawingMode (brushDrawingMode);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='setBrushDrawingMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setBrushDrawingMode", "(Z)V", "GetSetBrushDrawingMode_ZHandler")]
		public virtual unsafe void SetBrushDrawingMode (bool brushDrawingMode)
		{
			// "(Z)V": one boolean in, nothing returned.
			const string __id = "setBrushDrawingMode.(Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// JniArgumentValue turns the bool into the jboolean that the signature needs.
				__args [0] = new JniArgumentValue (brushDrawingMode);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate? cb_setBrushEraserSize_F;
		#pragma warning disable 0169
		static Delegate GetSetBrushEraserSize_FHandler ()
		{
			if (cb_setBrushEraserSize_F is null)
				cb_setBrushEraserSize_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetBrushEraserSize_F);
			return cb_setBrushEraserSize_F;
		}

		/// <summary>
		/// Forwards Java's float to the virtual SetBrushEraserSize.
		/// </summary>
		static void n_SetBrushEraserSize_F (IntPtr jnienv, IntPtr native__this, float brushEraserSize)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetBrushEraserSize (brushEraserSize);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='setBrushEraserSize' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setBrushEraserSize", "(F)V", "GetSetBrushEraserSize_FHandler")]
		public virtual unsafe void SetBrushEraserSize (float brushEraserSize)
		{
			// "(F)V": one float in, nothing returned. No managed range check is done.
			const string __id = "setBrushEraserSize.(F)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (brushEraserSize);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate? cb_setFilterEffect_Lja_dralazo_photoeditor_CustomEffect_;
		#pragma warning disable 0169
		static Delegate GetSetFilterEffect_Lja_dralazo_photoeditor_CustomEffect_Handler ()
		{
			if (cb_setFilterEffect_Lja_dralazo_photoeditor_CustomEffect_ is null)
				cb_setFilterEffect_Lja_dralazo_photoeditor_CustomEffect_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFilterEffect_Lja_dralazo_photoeditor_CustomEffect_);
			return cb_setFilterEffect_Lja_dralazo_photoeditor_CustomEffect_;
		}

		/// <summary>
		/// Wraps the CustomEffect reference and calls the CustomEffect overload of SetFilterEffect.
		/// </summary>
		static void n_SetFilterEffect_Lja_dralazo_photoeditor_CustomEffect_ (IntPtr jnienv, IntPtr native__this, IntPtr native_customEffect)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::JA.Dralazo.Photoeditor.CustomEffect? customEffect = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.CustomEffect> (native_customEffect, JniHandleOwnership.DoNotTransfer);
			__this.SetFilterEffect (customEffect!);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='setFilterEffect' and count(parameter)=1 and parameter[1][@type='ja.dralazo.photoeditor.CustomEffect']]"
		[Register ("setFilterEffect", "(Lja/dralazo/photoeditor/CustomEffect;)V", "GetSetFilterEffect_Lja_dralazo_photoeditor_CustomEffect_Handler")]
		public virtual unsafe void SetFilterEffect (global::JA.Dralazo.Photoeditor.CustomEffect? customEffect)
		{
			// The Java overload is chosen by the signature in the id, not by C# overload
			// resolution. This id names the CustomEffect form.
			const string __id = "setFilterEffect.(Lja/dralazo/photoeditor/CustomEffect;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((customEffect == null) ? IntPtr.Zero : ((global::Java.Lang.Object) customEffect).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate? cb_setFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_;
		#pragma warning disable 0169
		static Delegate GetSetFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_Handler ()
		{
			if (cb_setFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_ is null)
				cb_setFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_);
			return cb_setFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_;
		}

		/// <summary>
		/// Both SetFilterEffect overloads share the name, so the parameter type in the signature
		/// keeps the PhotoFilter and CustomEffect callbacks apart.
		/// </summary>
		static void n_SetFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filterType)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The ! here matches the non-nullable PhotoFilter parameter. A null from Java would
			// still arrive as null.
			global::JA.Dralazo.Photoeditor.PhotoFilter filterType = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (native_filterType, JniHandleOwnership.DoNotTransfer)!;
			__this.SetFilterEffect (filterType);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='setFilterEffect' and count(parameter)=1 and parameter[1][@type='ja.dralazo.photoeditor.PhotoFilter']]"
		[Register ("setFilterEffect", "(Lja/dralazo/photoeditor/PhotoFilter;)V", "GetSetFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_Handler")]
		public virtual unsafe void SetFilterEffect (global::JA.Dralazo.Photoeditor.PhotoFilter filterType)
		{
			const string __id = "setFilterEffect.(Lja/dralazo/photoeditor/PhotoFilter;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Although the parameter type is not nullable, a null filterType is still checked
				// for and sent as IntPtr.Zero.
				__args [0] = new JniArgumentValue ((filterType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filterType).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate? cb_setOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_;
		#pragma warning disable 0169
		static Delegate GetSetOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_Handler ()
		{
			if (cb_setOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_ is null)
				cb_setOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_);
			return cb_setOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_;
		}

		/// <summary>
		/// Converts the incoming listener with GetObject&lt;IOnPhotoEditorListener&gt;, then calls
		/// the virtual setter.
		/// </summary>
		static void n_SetOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_onPhotoEditorListener)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener? onPhotoEditorListener = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener> (native_onPhotoEditorListener, JniHandleOwnership.DoNotTransfer);
			__this.SetOnPhotoEditorListener (onPhotoEditorListener!);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='setOnPhotoEditorListener' and count(parameter)=1 and parameter[1][@type='ja.dralazo.photoeditor.OnPhotoEditorListener']]"
		[Register ("setOnPhotoEditorListener", "(Lja/dralazo/photoeditor/OnPhotoEditorListener;)V", "GetSetOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_Handler")]
		public virtual unsafe void SetOnPhotoEditorListener (global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener? onPhotoEditorListener)
		{
			// The five events below use this method too. They install their shared implementor
			// through it, and pass null once it has no handlers left.
			const string __id = "setOnPhotoEditorListener.(Lja/dralazo/photoeditor/OnPhotoEditorListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The listener must derive from Java.Lang.Object, or the cast throws
				// InvalidCastException. A null listener is sent as a null Java reference.
				__args [0] = new JniArgumentValue (onPhotoEditorListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) onPhotoEditorListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate? cb_setOpacity_I;
		#pragma warning disable 0169
		static Delegate GetSetOpacity_IHandler ()
		{
			if (cb_setOpacity_I is null)
				cb_setOpacity_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetOpacity_I);
			return cb_setOpacity_I;
		}

		/// <summary>
		/// Forwards Java's int to the virtual SetOpacity.
		/// </summary>
		static void n_SetOpacity_I (IntPtr jnienv, IntPtr native__this, int opacity)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetOpacity (opacity);
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='setOpacity' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setOpacity", "(I)V", "GetSetOpacity_IHandler")]
		public virtual unsafe void SetOpacity (int opacity)
		{
			// "(I)V": one int in, nothing returned. The value is neither clamped nor checked here.
			const string __id = "setOpacity.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (opacity);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate? cb_undo;
		#pragma warning disable 0169
		static Delegate GetUndoHandler ()
		{
			if (cb_undo is null)
				cb_undo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Undo);
			return cb_undo;
		}

		/// <summary>
		/// Returns the override's result to Java. This mirrors n_Redo.
		/// </summary>
		static bool n_Undo (IntPtr jnienv, IntPtr native__this)
		{
			global::JA.Dralazo.Photoeditor.PhotoEditor __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Undo ();
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor']/method[@name='undo' and count(parameter)=0]"
		[Register ("undo", "()Z", "GetUndoHandler")]
		public virtual unsafe bool Undo ()
		{
			// "()Z": no arguments, boolean result.
			const string __id = "undo.()Z";
			try {
				// Any undo state lives in Java; this wrapper only relays the result.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Weak reference to the one IOnPhotoEditorListenerImplementor shared by all five events
		/// below. It is weak so this wrapper does not keep the implementor alive on its own. If it
		/// is null or the target has been collected, the next handler added creates and installs a
		/// new implementor.
		/// </summary>
		WeakReference? weak_implementor_SetOnPhotoEditorListener;

		#pragma warning restore 0169

		/// <summary>Event being raised when an emoji, text or image is added in PhotoEditor</summary>
		/// <remarks>The event is <see cref="K:JA.Dralazo.Photoeditor.PhotoEditor.AddViewListener" /> , to which your app can add event handlers. Raised when add emoji, text or image in PhotoEditor</remarks>
		public event EventHandler<AddViewListenerEventArgs> AddViewListener {
			// EventHelper reuses the implementor behind the weak reference if it is still alive.
			// Otherwise it creates one with __CreateIOnPhotoEditorListenerImplementor, passes it
			// to SetOnPhotoEditorListener, and stores a new weak reference. Then it adds the
			// handler to OnAddViewListenerHandler. Later subscriptions to any of the five events
			// do not call SetOnPhotoEditorListener again.
			add {
				Java.Interop.EventHelper.AddEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor > (
					ref weak_implementor_SetOnPhotoEditorListener,
					__CreateIOnPhotoEditorListenerImplementor,
					SetOnPhotoEditorListener,
					(__h) => __h.OnAddViewListenerHandler += value);
			}
			// Removes the handler from the live implementor. If __IsEmpty then returns true for
			// it, the Java listener is cleared by SetOnPhotoEditorListener(null) and the weak
			// reference is reset, so the next add starts fresh.
			remove {
				Java.Interop.EventHelper.RemoveEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor > (
					ref weak_implementor_SetOnPhotoEditorListener,
					global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor.__IsEmpty,
					(__v) => SetOnPhotoEditorListener (null),
					(__h) => __h.OnAddViewListenerHandler -= value);
			}
		}

		/// <summary>Event being raised when an existing emoji, text or image changes in PhotoEditor</summary>
		/// <remarks>The event is <see cref="K:JA.Dralazo.Photoeditor.PhotoEditor.EditTextChangeListener" /> , to which your app can add event handlers. Raised when modifying an existing emoji, text or image in PhotoEditor</remarks>
		public event EventHandler<EditTextChangeListenerEventArgs> EditTextChangeListener {
			// Same path as AddViewListener. An EditTextChangeListener handler lands on the same
			// shared implementor, so subscribing here after AddViewListener installs no second
			// Java listener.
			add {
				Java.Interop.EventHelper.AddEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor > (
					ref weak_implementor_SetOnPhotoEditorListener,
					__CreateIOnPhotoEditorListenerImplementor,
					SetOnPhotoEditorListener,
					(__h) => __h.OnEditTextChangeListenerHandler += value);
			}
			// Removal clears the Java listener only when __IsEmpty says so for the shared
			// implementor. Handlers of the other four events live on that same object.
			remove {
				Java.Interop.EventHelper.RemoveEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor > (
					ref weak_implementor_SetOnPhotoEditorListener,
					global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor.__IsEmpty,
					(__v) => SetOnPhotoEditorListener (null),
					(__h) => __h.OnEditTextChangeListenerHandler -= value);
			}
		}

		/// <summary>Event being raised when an emoji, text or image is removed in PhotoEditor</summary>
		/// <remarks>The event is <see cref="K:JA.Dralazo.Photoeditor.PhotoEditor.RemoveViewListener" /> , to which your app can add event handlers. Raised when remove existing emoji, text or image in PhotoEditor</remarks>
		public event EventHandler<RemoveViewListenerEventArgs> RemoveViewListener {
			// Adds to OnRemoveViewListenerHandler on the shared implementor, creating and
			// installing it first if none is alive.
			add {
				Java.Interop.EventHelper.AddEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor > (
					ref weak_implementor_SetOnPhotoEditorListener,
					__CreateIOnPhotoEditorListenerImplementor,
					SetOnPhotoEditorListener,
					(__h) => __h.OnRemoveViewListenerHandler += value);
			}
			// Detaches only this handler. The Java listener stays installed while __IsEmpty is
			// false.
			remove {
				Java.Interop.EventHelper.RemoveEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor > (
					ref weak_implementor_SetOnPhotoEditorListener,
					global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor.__IsEmpty,
					(__v) => SetOnPhotoEditorListener (null),
					(__h) => __h.OnRemoveViewListenerHandler -= value);
			}
		}

		/// <summary>Event being raised when a view starts changing in PhotoEditor</summary>
		/// <remarks>The event is <see cref="K:JA.Dralazo.Photoeditor.PhotoEditor.StartViewChangeListener" /> , to which your app can add event handlers. Raised when started changes in PhotoEditor</remarks>
		public event EventHandler<StartViewChangeListenerEventArgs> StartViewChangeListener {
			// Subscribes through the same weak-reference path, to
			// OnStartViewChangeListenerHandler.
			add {
				Java.Interop.EventHelper.AddEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor > (
					ref weak_implementor_SetOnPhotoEditorListener,
					__CreateIOnPhotoEditorListenerImplementor,
					SetOnPhotoEditorListener,
					(__h) => __h.OnStartViewChangeListenerHandler += value);
			}
			// Same removal rule as the other four events, applied to
			// OnStartViewChangeListenerHandler.
			remove {
				Java.Interop.EventHelper.RemoveEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor > (
					ref weak_implementor_SetOnPhotoEditorListener,
					global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor.__IsEmpty,
					(__v) => SetOnPhotoEditorListener (null),
					(__h) => __h.OnStartViewChangeListenerHandler -= value);
			}
		}

		/// <summary>Event being raised when a view stops changing in PhotoEditor</summary>
		/// <remarks>The event is <see cref="K:JA.Dralazo.Photoeditor.PhotoEditor.StopViewChangeListener" /> , to which your app can add event handlers. Raised when stopped changes in PhotoEditor</remarks>
		public event EventHandler<StopViewChangeListenerEventArgs> StopViewChangeListener {
			// Subscribes to OnStopViewChangeListenerHandler on the shared implementor.
			add {
				Java.Interop.EventHelper.AddEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor > (
					ref weak_implementor_SetOnPhotoEditorListener,
					__CreateIOnPhotoEditorListenerImplementor,
					SetOnPhotoEditorListener,
					(__h) => __h.OnStopViewChangeListenerHandler += value);
			}
			// Removes from OnStopViewChangeListenerHandler. The listener is uninstalled only when
			// the shared implementor reports empty.
			remove {
				Java.Interop.EventHelper.RemoveEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor > (
					ref weak_implementor_SetOnPhotoEditorListener,
					global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor.__IsEmpty,
					(__v) => SetOnPhotoEditorListener (null),
					(__h) => __h.OnStopViewChangeListenerHandler -= value);
			}
		}

		/// <summary>
		/// Factory handed to EventHelper. The implementor gets this PhotoEditor as its constructor
		/// argument. Each call makes a new implementor, so EventHelper calls it only when no live
		/// one is held.
		/// </summary>
		global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor __CreateIOnPhotoEditorListenerImplementor ()
		{
			return new global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor (this);
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='PhotoEditor.OnSaveListener']"
		[Register ("ja/dralazo/photoeditor/PhotoEditor$OnSaveListener", "", "JA.Dralazo.Photoeditor.PhotoEditor/IOnSaveListenerInvoker")]
		public interface IOnSaveListener : IJavaObject {

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='PhotoEditor.OnSaveListener']/method[@name='onFailure' and count(parameter)=1 and parameter[1][@type='java.lang.Exception']]"
			[Register ("onFailure", "(Ljava/lang/Exception;)V", "GetOnFailure_Ljava_lang_Exception_Handler:JA.Dralazo.Photoeditor.PhotoEditor/IOnSaveListenerInvoker, PhotoEditor")]
			void OnFailure (global::Java.Lang.Exception? p0);

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='PhotoEditor.OnSaveListener']/method[@name='onSuccess' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("onSuccess", "(Ljava/lang/String;)V", "GetOnSuccess_Ljava_lang_String_Handler:JA.Dralazo.Photoeditor.PhotoEditor/IOnSaveListenerInvoker, PhotoEditor")]
			void OnSuccess (string? p0);

		}

		/// <summary>
		/// The managed face of a Java object that implements OnSaveListener but has no managed
		/// peer. GetObject creates one when such a listener crosses into managed code. Its calls go
		/// back to Java through JNIEnv, using a class reference held by each instance. No Java
		/// wrapper class is produced for it.
		/// </summary>
		[global::Android.Runtime.Register ("ja/dralazo/photoeditor/PhotoEditor$OnSaveListener", DoNotGenerateAcw=true)]
		internal class IOnSaveListenerInvoker : global::Java.Lang.Object, IOnSaveListener {

			/// <summary>
			/// Inside this nested class, _members means the invoker's own table declared below. So
			/// this is the OnSaveListener interface class, and Validate checks against it.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Global reference to the concrete Java class of the wrapped object. It is created in
			/// the constructor, released in Dispose, and used to look up the method IDs below.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Hides Java.Lang.Object.GetObject so callers get the interface type back. It forwards
			/// to the generic lookup.
			/// </summary>
			public static new IOnSaveListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.PhotoEditor.IOnSaveListener> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor, so a handle of the wrong type is rejected before
			/// this wrapper takes ownership of it. For example, a handle to a java.lang.String
			/// fails IsInstanceOf and raises InvalidCastException naming java.lang.String and
			/// ja.dralazo.photoeditor.PhotoEditor.OnSaveListener.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "ja.dralazo.photoeditor.PhotoEditor.OnSaveListener"));
				return handle;
			}

			/// <summary>
			/// Deletes the global class reference at most once. The zero check and the reset make a
			/// second Dispose skip it, and then the base releases the object handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IOnSaveListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference, which stops being valid when the
				// current native frame ends. Promoting it to a global reference keeps the class
				// for the wrapper's lifetime, and the local reference is dropped at once.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// The interface's Register attribute names GetOnFailure_Ljava_lang_Exception_Handler
			/// on this type and assembly. That is how managed classes implementing IOnSaveListener
			/// get Java's onFailure calls routed through this delegate.
			/// </summary>
			static Delegate? cb_onFailure_Ljava_lang_Exception_;
			static Delegate GetOnFailure_Ljava_lang_Exception_Handler ()
			{
				if (cb_onFailure_Ljava_lang_Exception_ == null)
					cb_onFailure_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnFailure_Ljava_lang_Exception_);
				return cb_onFailure_Ljava_lang_Exception_;
			}

			/// <summary>
			/// Converts the exception reference with DoNotTransfer and calls the managed OnFailure.
			/// A null exception from Java arrives as null.
			/// </summary>
			static void n_OnFailure_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::JA.Dralazo.Photoeditor.PhotoEditor.IOnSaveListener __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor.IOnSaveListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Java.Lang.Exception? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnFailure (p0);
			}

			/// <summary>
			/// Method ID cached per instance and looked up against class_ref on first use. Zero
			/// means it has not been resolved yet.
			/// </summary>
			IntPtr id_onFailure_Ljava_lang_Exception_;
			public unsafe void OnFailure (global::Java.Lang.Exception? p0)
			{
				if (id_onFailure_Ljava_lang_Exception_ == IntPtr.Zero)
					id_onFailure_Ljava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "onFailure", "(Ljava/lang/Exception;)V");
				JValue* __args = stackalloc JValue [1];
				// Java.Lang.Exception derives from Throwable, and the cast only reaches its
				// Handle. A null p0 is sent as a null reference.
				__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) p0).Handle);
				// A plain virtual JNI call on the wrapped object, so the Java implementation's
				// onFailure runs.
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onFailure_Ljava_lang_Exception_, __args);
			}

			static Delegate? cb_onSuccess_Ljava_lang_String_;
			static Delegate GetOnSuccess_Ljava_lang_String_Handler ()
			{
				if (cb_onSuccess_Ljava_lang_String_ == null)
					cb_onSuccess_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnSuccess_Ljava_lang_String_);
				return cb_onSuccess_Ljava_lang_String_;
			}

			/// <summary>
			/// Routes Java's onSuccess into a managed IOnSaveListener, converting the string
			/// argument first.
			/// </summary>
			static void n_OnSuccess_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::JA.Dralazo.Photoeditor.PhotoEditor.IOnSaveListener __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor.IOnSaveListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// No ! here, because the managed OnSuccess accepts a null string.
				string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnSuccess (p0);
			}

			/// <summary>
			/// Same lazy per-instance caching as the onFailure method ID.
			/// </summary>
			IntPtr id_onSuccess_Ljava_lang_String_;
			public unsafe void OnSuccess (string? p0)
			{
				if (id_onSuccess_Ljava_lang_String_ == IntPtr.Zero)
					id_onSuccess_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onSuccess", "(Ljava/lang/String;)V");
				// The managed string becomes a Java local reference. It is released after the
				// call.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onSuccess_Ljava_lang_String_, __args);
				// Releases the string made above once Java has received it.
				JNIEnv.DeleteLocalRef (native_p0);
			}

			/// <summary>
			/// The invoker's own peer table, naming the interface. Its calls go through JNIEnv and
			/// class_ref; this table serves java_class_ref, JniPeerMembers and ThresholdType.
			/// </summary>
			internal static readonly JniPeerMembers _members = new JniPeerMembers ("ja/dralazo/photoeditor/PhotoEditor$OnSaveListener", typeof (IOnSaveListenerInvoker));
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Unlike PhotoEditor, this returns the concrete class held in class_ref and not the
			/// declared interface.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='PhotoEditor.OnSaveListener']"
		[Register ("mono/ja/dralazo/photoeditor/PhotoEditor_OnSaveListenerImplementor")]
		internal sealed class IOnSaveListenerImplementor : global::Java.Lang.Object, IOnSaveListener {
			/// <summary>
			/// The object passed as sender to every handler. It is set once in the constructor.
			/// </summary>
			object sender;

			/// <summary>
			/// StartCreateInstance allocates an instance of the Java class named in the Register
			/// attribute, and the base takes over its local reference. FinishCreateInstance then
			/// runs the "()V" constructor on that handle, so the wrapper is already bound when the
			/// Java constructor runs.
			/// </summary>
			public IOnSaveListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/ja/dralazo/photoeditor/PhotoEditor_OnSaveListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

			/// <summary>
			/// Multicast handler for onFailure. While it is null, a failure callback from Java is
			/// dropped without error.
			/// </summary>
			public EventHandler<global::JA.Dralazo.Photoeditor.PhotoEditor.FailureEventArgs>? OnFailureHandler;
			public void OnFailure (global::Java.Lang.Exception? p0)
			{
				// Copying the field into a local before the null test means a handler removed
				// between the test and the call cannot cause a NullReferenceException.
				EventHandler<global::JA.Dralazo.Photoeditor.PhotoEditor.FailureEventArgs>? __h = OnFailureHandler;
				if (__h != null)
					__h (sender, new global::JA.Dralazo.Photoeditor.PhotoEditor.FailureEventArgs (p0));
			}

			public EventHandler<global::JA.Dralazo.Photoeditor.PhotoEditor.SuccessEventArgs>? OnSuccessHandler;
			/// <summary>
			/// Wraps the string Java passed in SuccessEventArgs and raises it with the same
			/// copy-then-test pattern as OnFailure.
			/// </summary>
			public void OnSuccess (string? p0)
			{
				EventHandler<global::JA.Dralazo.Photoeditor.PhotoEditor.SuccessEventArgs>? __h = OnSuccessHandler;
				if (__h != null)
					__h (sender, new global::JA.Dralazo.Photoeditor.PhotoEditor.SuccessEventArgs (p0));
			}

			/// <summary>
			/// True only when neither callback has a subscriber. One remaining handler on either
			/// field keeps it false.
			/// </summary>
			internal static bool __IsEmpty (IOnSaveListenerImplementor value)
			{
				return value.OnFailureHandler == null && value.OnSuccessHandler == null;
			}
		}

		/// <summary>
		/// Carries the exception from onFailure, which may be null, through the read-only P0.
		/// </summary>
		public class FailureEventArgs : global::System.EventArgs
		{

			public FailureEventArgs (global::Java.Lang.Exception? p0)
			{
				this.p0 = p0;
			}
			global::Java.Lang.Exception? p0;
			public global::Java.Lang.Exception? P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// The managed face of the Java PhotoEditor$Builder. It is built from a Context and a
		/// PhotoEditorView, set up through setters that each return a Builder for chaining, and
		/// Build produces the PhotoEditor. Its members follow the same id and connector pattern as
		/// PhotoEditor, but resolve through Builder's own _members.
		/// </summary>
		[global::Android.Runtime.Register ("ja/dralazo/photoeditor/PhotoEditor$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {

			static Delegate? cb_build;
			#pragma warning disable 0169
			static Delegate GetBuildHandler ()
			{
				if (cb_build is null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			/// <summary>
			/// When Java calls build on a managed subclass, the override runs, and the PhotoEditor
			/// it returns goes back to Java as a new local reference.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::JA.Dralazo.Photoeditor.PhotoEditor.Builder __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
			#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lja/dralazo/photoeditor/PhotoEditor;", "GetBuildHandler")]
			public virtual unsafe global::JA.Dralazo.Photoeditor.PhotoEditor Build ()
			{
				// "()Lja/dralazo/photoeditor/PhotoEditor;": no parameters, and the result is a
				// PhotoEditor object.
				const string __id = "build.()Lja/dralazo/photoeditor/PhotoEditor;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The ! declares a non-null result to callers. If Java returned null,
					// GetObject would still yield null.
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			static Delegate? cb_setDefaultEmojiTypeface_Landroid_graphics_Typeface_;
			#pragma warning disable 0169
			static Delegate GetSetDefaultEmojiTypeface_Landroid_graphics_Typeface_Handler ()
			{
				if (cb_setDefaultEmojiTypeface_Landroid_graphics_Typeface_ is null)
					cb_setDefaultEmojiTypeface_Landroid_graphics_Typeface_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDefaultEmojiTypeface_Landroid_graphics_Typeface_);
				return cb_setDefaultEmojiTypeface_Landroid_graphics_Typeface_;
			}

			/// <summary>
			/// Forwards the typeface to the virtual setter and returns the Builder it gives back to
			/// Java as a new local reference.
			/// </summary>
			static IntPtr n_SetDefaultEmojiTypeface_Landroid_graphics_Typeface_ (IntPtr jnienv, IntPtr native__this, IntPtr native_emojiTypeface)
			{
				global::JA.Dralazo.Photoeditor.PhotoEditor.Builder __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Android.Graphics.Typeface? emojiTypeface = global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (native_emojiTypeface, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetDefaultEmojiTypeface (emojiTypeface));
				return __ret;
			}
			#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/method[@name='setDefaultEmojiTypeface' and count(parameter)=1 and parameter[1][@type='android.graphics.Typeface']]"
			[Register ("setDefaultEmojiTypeface", "(Landroid/graphics/Typeface;)Lja/dralazo/photoeditor/PhotoEditor$Builder;", "GetSetDefaultEmojiTypeface_Landroid_graphics_Typeface_Handler")]
			public virtual unsafe global::JA.Dralazo.Photoeditor.PhotoEditor.Builder SetDefaultEmojiTypeface (global::Android.Graphics.Typeface? emojiTypeface)
			{
				// The setter returns a builder, so the signature ends in PhotoEditor$Builder. The
				// object Java returns is wrapped with TransferLocalRef so the chained call can
				// continue.
				const string __id = "setDefaultEmojiTypeface.(Landroid/graphics/Typeface;)Lja/dralazo/photoeditor/PhotoEditor$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null typeface is sent as a null reference.
					__args [0] = new JniArgumentValue ((emojiTypeface == null) ? IntPtr.Zero : ((global::Java.Lang.Object) emojiTypeface).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			static Delegate? cb_setDefaultTextTypeface_Landroid_graphics_Typeface_;
			#pragma warning disable 0169
			static Delegate GetSetDefaultTextTypeface_Landroid_graphics_Typeface_Handler ()
			{
				if (cb_setDefaultTextTypeface_Landroid_graphics_Typeface_ is null)
					cb_setDefaultTextTypeface_Landroid_graphics_Typeface_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDefaultTextTypeface_Landroid_graphics_Typeface_);
				return cb_setDefaultTextTypeface_Landroid_graphics_Typeface_;
			}

			/// <summary>
			/// Same shape as the emoji-typeface callback, but for setDefaultTextTypeface.
			/// </summary>
			static IntPtr n_SetDefaultTextTypeface_Landroid_graphics_Typeface_ (IntPtr jnienv, IntPtr native__this, IntPtr native_textTypeface)
			{
				global::JA.Dralazo.Photoeditor.PhotoEditor.Builder __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Android.Graphics.Typeface? textTypeface = global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (native_textTypeface, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetDefaultTextTypeface (textTypeface));
				return __ret;
			}
			#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/method[@name='setDefaultTextTypeface' and count(parameter)=1 and parameter[1][@type='android.graphics.Typeface']]"
			[Register ("setDefaultTextTypeface", "(Landroid/graphics/Typeface;)Lja/dralazo/photoeditor/PhotoEditor$Builder;", "GetSetDefaultTextTypeface_Landroid_graphics_Typeface_Handler")]
			public virtual unsafe global::JA.Dralazo.Photoeditor.PhotoEditor.Builder SetDefaultTextTypeface (global::Android.Graphics.Typeface? textTypeface)
			{
				// The id differs from setDefaultEmojiTypeface only in its method name; both take a
				// Typeface and return the builder.
				const string __id = "setDefaultTextTypeface.(Landroid/graphics/Typeface;)Lja/dralazo/photoeditor/PhotoEditor$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((textTypeface == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textTypeface).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			static Delegate? cb_setPinchTextScalable_Z;
			#pragma warning disable 0169
			static Delegate GetSetPinchTextScalable_ZHandler ()
			{
				if (cb_setPinchTextScalable_Z is null)
					cb_setPinchTextScalable_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetPinchTextScalable_Z);
				return cb_setPinchTextScalable_Z;
			}

			/// <summary>
			/// The JNI boolean arrives as a C# bool, and the returned Builder goes back as a new
			/// local reference.
			/// </summary>
			static IntPtr n_SetPinchTextScalable_Z (IntPtr jnienv, IntPtr native__this, bool isTextPinchZoomable)
			{
				global::JA.Dralazo.Photoeditor.PhotoEditor.Builder __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.SetPinchTextScalable (isTextPinchZoomable));
			}
			#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/method[@name='setPinchTextScalable' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setPinchTextScalable", "(Z)Lja/dralazo/photoeditor/PhotoEditor$Builder;", "GetSetPinchTextScalable_ZHandler")]
			public virtual unsafe global::JA.Dralazo.Photoeditor.PhotoEditor.Builder SetPinchTextScalable (bool isTextPinchZoomable)
			{
				// "(Z)…": one boolean in, and the builder comes back for chaining.
				const string __id = "setPinchTextScalable.(Z)Lja/dralazo/photoeditor/PhotoEditor$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (isTextPinchZoomable);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditor.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			/// <summary>
			/// Builder's own peer table for PhotoEditor$Builder. Inside Builder it hides the outer
			/// _members, so every id in this class resolves against the builder class.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/PhotoEditor$Builder", typeof (Builder));
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives the base the builder's table, so the base resolves members against
			/// PhotoEditor$Builder.
			/// </summary>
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
			/// Wraps a Java builder that already exists, such as one returned by a setter. No Java
			/// object is created.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/constructor[@name='PhotoEditor.Builder' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='ja.dralazo.photoeditor.PhotoEditorView']]"
			[Register (".ctor", "(Landroid/content/Context;Lja/dralazo/photoeditor/PhotoEditorView;)V", "")]
			public unsafe Builder (global::Android.Content.Context? context, global::JA.Dralazo.Photoeditor.PhotoEditorView? photoEditorView) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A nonzero Handle here means the Java side has already created and bound this
				// object, as happens when Java constructs a managed subclass. Returning early
				// avoids making a second Java instance.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// Context and view go by their existing handles, with zero for null, in the
					// order the constructor signature gives.
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue ((photoEditorView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) photoEditorView).Handle);
					// StartCreateInstance is given the runtime type, so a managed subclass gets an
					// instance of its own Java peer class and not of plain PhotoEditor$Builder.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lja/dralazo/photoeditor/PhotoEditorView;)V", ((object) this).GetType (), __args);
					// Binds the wrapper to the new handle before FinishCreateInstance runs the
					// Java constructor. That way the Java object already has its managed peer
					// while it is being constructed.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lja/dralazo/photoeditor/PhotoEditorView;)V", this, __args);
				} finally {
				}
			}

		}

		/// <summary>
		/// Carries the string from onSuccess, which may be null, through the read-only P0.
		/// </summary>
		public class SuccessEventArgs : global::System.EventArgs
		{

			public SuccessEventArgs (string? p0)
			{
				this.p0 = p0;
			}
			string? p0;
			public string? P0 {
				get { return p0; }
			}
		}
	}
}
