/*
 * Exposes a Java text-styling class and its nested types to C# through JNI, so that managed code
 * can create an instance, pass it style values and apply them to an Android TextView. Each With*
 * method packs its arguments into a stack buffer of JniArgumentValue slots and calls the matching
 * Java method through the shared _members table. The Apply* methods also take the target TextView.
 * The protected virtual Apply* methods work in both directions: C# calls reach Java through
 * InvokeVirtualVoidMethod, and Java calls reach a C# override through a cached n_* callback whose
 * lookup method is named in the Register attribute. Values returns a Java map keyed by the nested
 * TextStyle enum, whose constants are read as Java static fields.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor
{
	// Metadata.xml XPath class reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']"
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/TextStyleBuilder", DoNotGenerateAcw=true)]
	public class TextStyleBuilder : global::Java.Lang.Object
	{
		/// <summary>
		/// One peer-member table shared by every TextStyleBuilder instance. It binds the Java class
		/// name to this managed type, and every __id string in the class is resolved through it
		/// against ja/dralazo/photoeditor/TextStyleBuilder. If the Java class is renamed, this
		/// string and the names in the Register attributes must change together.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/TextStyleBuilder", typeof (TextStyleBuilder));

		/// <summary>
		/// JNI class handle taken from _members. The new modifier hides the Java.Lang.Object member
		/// of the same name, so code asking this type for its class gets TextStyleBuilder rather
		/// than java.lang.Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets the runtime reach this class's member table through the base type. It is hidden
		/// from the debugger and from IntelliSense because callers never use it directly.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, this tells the runtime which Java class and managed type
		/// this wrapper binds directly. An instance whose runtime type differs from ThresholdType
		/// is a managed subclass, and that changes how virtual calls are dispatched.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists, such as one returned from
		/// a Java call. The transfer argument says whether this wrapper takes over the incoming JNI
		/// reference or only borrows it.
		/// </summary>
		protected TextStyleBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/constructor[@name='TextStyleBuilder' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe TextStyleBuilder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the runtime is building this managed object for a Java
			// instance that was created first. Returning here keeps a second Java object from
			// being made for the same managed peer.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// JNI signature of the Java no-argument constructor: an empty parameter list and a
			// void return.
			const string __id = "()V";
			// Begins creating the Java object for the "()V" constructor. Passing the runtime type
			// rather than typeof(TextStyleBuilder) lets a managed subclass get an object of its
			// own Java type.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// Takes ownership of the local reference from StartCreateInstance and registers this
			// object as its managed peer. From here on, Handle is nonzero, so a repeated
			// constructor call would return at the check above.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes construction only after the handle is bound. This order lets any call that
			// Java makes back into this object during construction find its managed peer.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='getValues' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IDictionary<global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle, global::Java.Lang.Object> Values {
			// The Java getter is called nonvirtually and has an empty connector, so a managed
			// subclass cannot replace the map that this property returns.
			[Register ("getValues", "()Ljava/util/Map;", "")]
			get {
				const string __id = "getValues.()Ljava/util/Map;";
				// Returns the Java map as a JNI local reference owned by this frame until it is
				// handed on.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// Wraps the map handle as an IDictionary keyed by the nested TextStyle enum.
				// TransferLocalRef hands the local reference to the wrapper, so no DeleteLocalRef
				// is needed here. Values come back typed as Java.Lang.Object and must be cast or
				// converted by the caller.
				return global::Android.Runtime.JavaDictionary<global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle, global::Java.Lang.Object>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached marshaling delegate for Java-to-C# calls of applyBackgroundColor. It stays null
		/// until the runtime first asks for the handler named in the Register attribute of
		/// ApplyBackgroundColor.
		/// </summary>
		static Delegate cb_applyBackgroundColor_Landroid_widget_TextView_I;
#pragma warning disable 0169
		static Delegate GetApplyBackgroundColor_Landroid_widget_TextView_IHandler ()
		{
			// Builds the delegate on first use and reuses it afterwards.
			// JNINativeWrapper.CreateDelegate wraps n_ApplyBackgroundColor so that a managed
			// exception is raised as a Java exception instead of crossing JNI unhandled.
			if (cb_applyBackgroundColor_Landroid_widget_TextView_I == null)
				cb_applyBackgroundColor_Landroid_widget_TextView_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_ApplyBackgroundColor_Landroid_widget_TextView_I);
			return cb_applyBackgroundColor_Landroid_widget_TextView_I;
		}

		/// <summary>
		/// Entry point Java calls when its applyBackgroundColor is dispatched to a managed
		/// subclass. The JNI environment and the receiver come first, then the raw Java arguments
		/// in declaration order.
		/// </summary>
		static void n_ApplyBackgroundColor_Landroid_widget_TextView_I (IntPtr jnienv, IntPtr native__this, IntPtr native_textView, int color)
		{
			// Finds the managed peer for the Java receiver. DoNotTransfer is used because JNI
			// arguments are references borrowed from the calling frame and must not be released
			// here.
			var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null TextView from Java arrives as a zero handle and yields a null wrapper despite
			// the null-forgiving operator, so overrides still need to handle null.
			var textView = global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (native_textView, JniHandleOwnership.DoNotTransfer)!;
			// Calls the virtual method, so an override in a managed subclass runs. If that
			// override calls base, InvokeVirtualVoidMethod calls the Java body nonvirtually for
			// subclass instances, so control does not loop back into this callback.
			__this.ApplyBackgroundColor (textView, color);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='applyBackgroundColor' and count(parameter)=2 and parameter[1][@type='android.widget.TextView'] and parameter[2][@type='int']]"
		[Register ("applyBackgroundColor", "(Landroid/widget/TextView;I)V", "GetApplyBackgroundColor_Landroid_widget_TextView_IHandler")]
		protected virtual unsafe void ApplyBackgroundColor (global::Android.Widget.TextView? textView, int color)
		{
			// Method name plus JNI signature: an android.widget.TextView, then an int, returning
			// void. It must match the Java declaration exactly, or the method lookup through
			// _members fails.
			const string __id = "applyBackgroundColor.(Landroid/widget/TextView;I)V";
			try {
				// A two-slot argument buffer on the stack, filled in Java parameter order. It
				// needs no heap allocation and disappears when the method returns.
				var __args = stackalloc JniArgumentValue [2];
				// A null TextView becomes IntPtr.Zero, which Java receives as null. Otherwise only
				// the raw handle is stored, which is why the wrapper is kept alive in the finally
				// block.
				__args [0] = new JniArgumentValue ((textView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textView).Handle);
				__args [1] = new JniArgumentValue (color);
				// For a plain TextStyleBuilder this dispatches virtually in Java. For a managed
				// subclass it calls the Java TextStyleBuilder body directly, so a C# override
				// calling base ends up here rather than back in itself.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the TextView wrapper reachable until the Java call returns. Without it,
				// the collector could finalize the wrapper and release its handle while Java is
				// still using the raw pointer stored in __args.
				global::System.GC.KeepAlive (textView);
			}
		}

		/// <summary>
		/// Delegate cache for applyBackgroundDrawable callbacks. It is filled on first request in
		/// the same way as the background-colour cache.
		/// </summary>
		static Delegate cb_applyBackgroundDrawable_Landroid_widget_TextView_Landroid_graphics_drawable_Drawable_;
#pragma warning disable 0169
		/// <summary>
		/// Resolved by name from the Register attribute on ApplyBackgroundDrawable; the delegate is
		/// created once and then reused.
		/// </summary>
		static Delegate GetApplyBackgroundDrawable_Landroid_widget_TextView_Landroid_graphics_drawable_Drawable_Handler ()
		{
			if (cb_applyBackgroundDrawable_Landroid_widget_TextView_Landroid_graphics_drawable_Drawable_ == null)
				cb_applyBackgroundDrawable_Landroid_widget_TextView_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ApplyBackgroundDrawable_Landroid_widget_TextView_Landroid_graphics_drawable_Drawable_);
			return cb_applyBackgroundDrawable_Landroid_widget_TextView_Landroid_graphics_drawable_Drawable_;
		}

		/// <summary>
		/// Java-to-C# path for applyBackgroundDrawable. Both object arguments arrive as borrowed
		/// references and are wrapped without taking ownership before the override runs.
		/// </summary>
		static void n_ApplyBackgroundDrawable_Landroid_widget_TextView_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_textView, IntPtr native_bg)
		{
			var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var textView = global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (native_textView, JniHandleOwnership.DoNotTransfer)!;
			// A null Drawable from Java gives a null bg here, and the override receives it as
			// null.
			var bg = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_bg, JniHandleOwnership.DoNotTransfer)!;
			__this.ApplyBackgroundDrawable (textView, bg);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='applyBackgroundDrawable' and count(parameter)=2 and parameter[1][@type='android.widget.TextView'] and parameter[2][@type='android.graphics.drawable.Drawable']]"
		[Register ("applyBackgroundDrawable", "(Landroid/widget/TextView;Landroid/graphics/drawable/Drawable;)V", "GetApplyBackgroundDrawable_Landroid_widget_TextView_Landroid_graphics_drawable_Drawable_Handler")]
		protected virtual unsafe void ApplyBackgroundDrawable (global::Android.Widget.TextView? textView, global::Android.Graphics.Drawables.Drawable? bg)
		{
			// Signature with two object parameters, TextView then Drawable. The __args slots below
			// must follow this order.
			const string __id = "applyBackgroundDrawable.(Landroid/widget/TextView;Landroid/graphics/drawable/Drawable;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((textView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textView).Handle);
				// A null Drawable is sent to Java as a null reference rather than failing on the
				// C# side.
				__args [1] = new JniArgumentValue ((bg == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bg).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (textView);
				// Both wrappers must stay reachable, because each one's raw handle sits in __args.
				// Each KeepAlive covers one of them.
				global::System.GC.KeepAlive (bg);
			}
		}

		/// <summary>
		/// Delegate cache for applyFontFamily callbacks from Java.
		/// </summary>
		static Delegate cb_applyFontFamily_Landroid_widget_TextView_Landroid_graphics_Typeface_;
#pragma warning disable 0169
		/// <summary>
		/// Looked up by name from the Register attribute on ApplyFontFamily and built only once.
		/// </summary>
		static Delegate GetApplyFontFamily_Landroid_widget_TextView_Landroid_graphics_Typeface_Handler ()
		{
			if (cb_applyFontFamily_Landroid_widget_TextView_Landroid_graphics_Typeface_ == null)
				cb_applyFontFamily_Landroid_widget_TextView_Landroid_graphics_Typeface_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ApplyFontFamily_Landroid_widget_TextView_Landroid_graphics_Typeface_);
			return cb_applyFontFamily_Landroid_widget_TextView_Landroid_graphics_Typeface_;
		}

		/// <summary>
		/// Java-to-C# path for applyFontFamily. The TextView and Typeface references are borrowed,
		/// wrapped with DoNotTransfer, and handed to the virtual method.
		/// </summary>
		static void n_ApplyFontFamily_Landroid_widget_TextView_Landroid_graphics_Typeface_ (IntPtr jnienv, IntPtr native__this, IntPtr native_textView, IntPtr native_typeface)
		{
			var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var textView = global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (native_textView, JniHandleOwnership.DoNotTransfer)!;
			// The Typeface wrapper is resolved from its handle; a Java null arrives here as null.
			var typeface = global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (native_typeface, JniHandleOwnership.DoNotTransfer)!;
			__this.ApplyFontFamily (textView, typeface);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='applyFontFamily' and count(parameter)=2 and parameter[1][@type='android.widget.TextView'] and parameter[2][@type='android.graphics.Typeface']]"
		[Register ("applyFontFamily", "(Landroid/widget/TextView;Landroid/graphics/Typeface;)V", "GetApplyFontFamily_Landroid_widget_TextView_Landroid_graphics_Typeface_Handler")]
		protected virtual unsafe void ApplyFontFamily (global::Android.Widget.TextView? textView, global::Android.Graphics.Typeface? typeface)
		{
			// Object signature that pairs a TextView with an android.graphics.Typeface. A null
			// typeface is passed through as a Java null.
			const string __id = "applyFontFamily.(Landroid/widget/TextView;Landroid/graphics/Typeface;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((textView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textView).Handle);
				__args [1] = new JniArgumentValue ((typeface == null) ? IntPtr.Zero : ((global::Java.Lang.Object) typeface).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (textView);
				global::System.GC.KeepAlive (typeface);
			}
		}

		/// <summary>
		/// Delegate cache for applyGravity callbacks. On this path only the TextView needs a peer
		/// lookup.
		/// </summary>
		static Delegate cb_applyGravity_Landroid_widget_TextView_I;
#pragma warning disable 0169
		/// <summary>
		/// Builds the applyGravity delegate on first request and returns the cached one afterwards.
		/// </summary>
		static Delegate GetApplyGravity_Landroid_widget_TextView_IHandler ()
		{
			if (cb_applyGravity_Landroid_widget_TextView_I == null)
				cb_applyGravity_Landroid_widget_TextView_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_ApplyGravity_Landroid_widget_TextView_I);
			return cb_applyGravity_Landroid_widget_TextView_I;
		}

		/// <summary>
		/// gravity arrives as a plain JNI int and is passed straight to the override.
		/// </summary>
		static void n_ApplyGravity_Landroid_widget_TextView_I (IntPtr jnienv, IntPtr native__this, IntPtr native_textView, int gravity)
		{
			var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var textView = global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (native_textView, JniHandleOwnership.DoNotTransfer)!;
			__this.ApplyGravity (textView, gravity);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='applyGravity' and count(parameter)=2 and parameter[1][@type='android.widget.TextView'] and parameter[2][@type='int']]"
		[Register ("applyGravity", "(Landroid/widget/TextView;I)V", "GetApplyGravity_Landroid_widget_TextView_IHandler")]
		protected virtual unsafe void ApplyGravity (global::Android.Widget.TextView? textView, int gravity)
		{
			// Same shape as ApplyBackgroundColor: one object slot and one int slot, with virtual
			// dispatch on the Java side.
			const string __id = "applyGravity.(Landroid/widget/TextView;I)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((textView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textView).Handle);
				__args [1] = new JniArgumentValue (gravity);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (textView);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='applyStyle' and count(parameter)=1 and parameter[1][@type='android.widget.TextView']]"
		[Register ("applyStyle", "(Landroid/widget/TextView;)V", "")]
		public unsafe void ApplyStyle (global::Android.Widget.TextView? textView)
		{
			// Public and nonvirtual on both sides. The empty connector in Register gives Java no
			// callback into C#, and InvokeNonvirtualVoidMethod always runs the Java
			// TextStyleBuilder body, even on a managed subclass.
			const string __id = "applyStyle.(Landroid/widget/TextView;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((textView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textView).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (textView);
			}
		}

		/// <summary>
		/// Delegate cache for applyTextAppearance callbacks from Java.
		/// </summary>
		static Delegate cb_applyTextAppearance_Landroid_widget_TextView_I;
#pragma warning disable 0169
		static Delegate GetApplyTextAppearance_Landroid_widget_TextView_IHandler ()
		{
			if (cb_applyTextAppearance_Landroid_widget_TextView_I == null)
				cb_applyTextAppearance_Landroid_widget_TextView_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_ApplyTextAppearance_Landroid_widget_TextView_I);
			return cb_applyTextAppearance_Landroid_widget_TextView_I;
		}

		/// <summary>
		/// styleAppearance is forwarded unchanged as an int, so the managed override receives the
		/// same value Java passed.
		/// </summary>
		static void n_ApplyTextAppearance_Landroid_widget_TextView_I (IntPtr jnienv, IntPtr native__this, IntPtr native_textView, int styleAppearance)
		{
			var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var textView = global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (native_textView, JniHandleOwnership.DoNotTransfer)!;
			__this.ApplyTextAppearance (textView, styleAppearance);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='applyTextAppearance' and count(parameter)=2 and parameter[1][@type='android.widget.TextView'] and parameter[2][@type='int']]"
		[Register ("applyTextAppearance", "(Landroid/widget/TextView;I)V", "GetApplyTextAppearance_Landroid_widget_TextView_IHandler")]
		protected virtual unsafe void ApplyTextAppearance (global::Android.Widget.TextView? textView, int styleAppearance)
		{
			// Signature (TextView, int) with a void return. The int goes into the second slot
			// unchanged.
			const string __id = "applyTextAppearance.(Landroid/widget/TextView;I)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((textView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textView).Handle);
				__args [1] = new JniArgumentValue (styleAppearance);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (textView);
			}
		}

		/// <summary>
		/// Delegate cache for applyTextBorder callbacks, whose second argument is a TextBorder
		/// object from this library rather than a platform type.
		/// </summary>
		static Delegate cb_applyTextBorder_Landroid_widget_TextView_Lja_dralazo_photoeditor_TextBorder_;
#pragma warning disable 0169
		static Delegate GetApplyTextBorder_Landroid_widget_TextView_Lja_dralazo_photoeditor_TextBorder_Handler ()
		{
			if (cb_applyTextBorder_Landroid_widget_TextView_Lja_dralazo_photoeditor_TextBorder_ == null)
				cb_applyTextBorder_Landroid_widget_TextView_Lja_dralazo_photoeditor_TextBorder_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ApplyTextBorder_Landroid_widget_TextView_Lja_dralazo_photoeditor_TextBorder_);
			return cb_applyTextBorder_Landroid_widget_TextView_Lja_dralazo_photoeditor_TextBorder_;
		}

		/// <summary>
		/// Java-to-C# path for applyTextBorder. Both references are borrowed from the Java caller
		/// and are not released here.
		/// </summary>
		static void n_ApplyTextBorder_Landroid_widget_TextView_Lja_dralazo_photoeditor_TextBorder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_textView, IntPtr native_textBorder)
		{
			var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var textView = global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (native_textView, JniHandleOwnership.DoNotTransfer)!;
			// A null border from Java arrives here as null, in spite of the null-forgiving
			// operator.
			var textBorder = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextBorder> (native_textBorder, JniHandleOwnership.DoNotTransfer)!;
			__this.ApplyTextBorder (textView, textBorder);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='applyTextBorder' and count(parameter)=2 and parameter[1][@type='android.widget.TextView'] and parameter[2][@type='ja.dralazo.photoeditor.TextBorder']]"
		[Register ("applyTextBorder", "(Landroid/widget/TextView;Lja/dralazo/photoeditor/TextBorder;)V", "GetApplyTextBorder_Landroid_widget_TextView_Lja_dralazo_photoeditor_TextBorder_Handler")]
		protected virtual unsafe void ApplyTextBorder (global::Android.Widget.TextView? textView, global::JA.Dralazo.Photoeditor.TextBorder? textBorder)
		{
			// The signature names the border type as Lja/dralazo/photoeditor/TextBorder;, so the
			// Java class must keep that package and name for the lookup to succeed.
			const string __id = "applyTextBorder.(Landroid/widget/TextView;Lja/dralazo/photoeditor/TextBorder;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((textView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textView).Handle);
				__args [1] = new JniArgumentValue ((textBorder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textBorder).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (textView);
				global::System.GC.KeepAlive (textBorder);
			}
		}

		/// <summary>
		/// Delegate cache for applyTextColor callbacks from Java.
		/// </summary>
		static Delegate cb_applyTextColor_Landroid_widget_TextView_I;
#pragma warning disable 0169
		static Delegate GetApplyTextColor_Landroid_widget_TextView_IHandler ()
		{
			if (cb_applyTextColor_Landroid_widget_TextView_I == null)
				cb_applyTextColor_Landroid_widget_TextView_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_ApplyTextColor_Landroid_widget_TextView_I);
			return cb_applyTextColor_Landroid_widget_TextView_I;
		}

		/// <summary>
		/// color is a JNI int passed straight through; no conversion to a managed colour type
		/// happens on this path.
		/// </summary>
		static void n_ApplyTextColor_Landroid_widget_TextView_I (IntPtr jnienv, IntPtr native__this, IntPtr native_textView, int color)
		{
			var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var textView = global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (native_textView, JniHandleOwnership.DoNotTransfer)!;
			__this.ApplyTextColor (textView, color);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='applyTextColor' and count(parameter)=2 and parameter[1][@type='android.widget.TextView'] and parameter[2][@type='int']]"
		[Register ("applyTextColor", "(Landroid/widget/TextView;I)V", "GetApplyTextColor_Landroid_widget_TextView_IHandler")]
		protected virtual unsafe void ApplyTextColor (global::Android.Widget.TextView? textView, int color)
		{
			// Signature (TextView, int). The colour value crosses JNI as a 32-bit int, so its bits
			// reach Java unchanged.
			const string __id = "applyTextColor.(Landroid/widget/TextView;I)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((textView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textView).Handle);
				__args [1] = new JniArgumentValue (color);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (textView);
			}
		}

		/// <summary>
		/// Delegate cache for applyTextFlag callbacks.
		/// </summary>
		static Delegate cb_applyTextFlag_Landroid_widget_TextView_I;
#pragma warning disable 0169
		static Delegate GetApplyTextFlag_Landroid_widget_TextView_IHandler ()
		{
			if (cb_applyTextFlag_Landroid_widget_TextView_I == null)
				cb_applyTextFlag_Landroid_widget_TextView_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_ApplyTextFlag_Landroid_widget_TextView_I);
			return cb_applyTextFlag_Landroid_widget_TextView_I;
		}

		/// <summary>
		/// flag is passed to the override as the single int Java supplied.
		/// </summary>
		static void n_ApplyTextFlag_Landroid_widget_TextView_I (IntPtr jnienv, IntPtr native__this, IntPtr native_textView, int flag)
		{
			var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var textView = global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (native_textView, JniHandleOwnership.DoNotTransfer)!;
			__this.ApplyTextFlag (textView, flag);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='applyTextFlag' and count(parameter)=2 and parameter[1][@type='android.widget.TextView'] and parameter[2][@type='int']]"
		[Register ("applyTextFlag", "(Landroid/widget/TextView;I)V", "GetApplyTextFlag_Landroid_widget_TextView_IHandler")]
		protected virtual unsafe void ApplyTextFlag (global::Android.Widget.TextView? textView, int flag)
		{
			// Signature (TextView, int). When a subclass instance calls this, it reaches the Java
			// base body rather than looping into its own override.
			const string __id = "applyTextFlag.(Landroid/widget/TextView;I)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((textView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textView).Handle);
				__args [1] = new JniArgumentValue (flag);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (textView);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='applyTextShadow' and count(parameter)=5 and parameter[1][@type='android.widget.TextView'] and parameter[2][@type='float'] and parameter[3][@type='float'] and parameter[4][@type='float'] and parameter[5][@type='int']]"
		[Register ("applyTextShadow", "(Landroid/widget/TextView;FFFI)V", "")]
		protected unsafe void ApplyTextShadow (global::Android.Widget.TextView? textView, float radius, float dx, float dy, int color)
		{
			// Nonvirtual five-argument overload. It is protected, so only subclasses can call it,
			// and it has no connector, so Java cannot route it to a managed override. The
			// signature in __id is what separates it from the TextShadow overload that shares the
			// Java name applyTextShadow.
			const string __id = "applyTextShadow.(Landroid/widget/TextView;FFFI)V";
			try {
				// Five slots in Java order: TextView, radius, dx, dy, color. For example, (tv, 4f,
				// 2f, 2f, c) fills them as L, F, F, F, I, matching
				// (Landroid/widget/TextView;FFFI)V.
				var __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue ((textView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textView).Handle);
				__args [1] = new JniArgumentValue (radius);
				__args [2] = new JniArgumentValue (dx);
				__args [3] = new JniArgumentValue (dy);
				__args [4] = new JniArgumentValue (color);
				// Nonvirtual call, so it always runs the Java TextStyleBuilder implementation
				// whatever the runtime type of this.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (textView);
			}
		}

		/// <summary>
		/// Delegate cache for the TextShadow overload of applyTextShadow. Of the two overloads,
		/// only this one can be overridden from C#.
		/// </summary>
		static Delegate cb_applyTextShadow_Landroid_widget_TextView_Lja_dralazo_photoeditor_TextShadow_;
#pragma warning disable 0169
		static Delegate GetApplyTextShadow_Landroid_widget_TextView_Lja_dralazo_photoeditor_TextShadow_Handler ()
		{
			if (cb_applyTextShadow_Landroid_widget_TextView_Lja_dralazo_photoeditor_TextShadow_ == null)
				cb_applyTextShadow_Landroid_widget_TextView_Lja_dralazo_photoeditor_TextShadow_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ApplyTextShadow_Landroid_widget_TextView_Lja_dralazo_photoeditor_TextShadow_);
			return cb_applyTextShadow_Landroid_widget_TextView_Lja_dralazo_photoeditor_TextShadow_;
		}

		/// <summary>
		/// Java-to-C# path for the TextShadow overload. The receiver, view and shadow are all
		/// borrowed references.
		/// </summary>
		static void n_ApplyTextShadow_Landroid_widget_TextView_Lja_dralazo_photoeditor_TextShadow_ (IntPtr jnienv, IntPtr native__this, IntPtr native_textView, IntPtr native_textShadow)
		{
			var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var textView = global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (native_textView, JniHandleOwnership.DoNotTransfer)!;
			var textShadow = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextShadow> (native_textShadow, JniHandleOwnership.DoNotTransfer)!;
			__this.ApplyTextShadow (textView, textShadow);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='applyTextShadow' and count(parameter)=2 and parameter[1][@type='android.widget.TextView'] and parameter[2][@type='ja.dralazo.photoeditor.TextShadow']]"
		[Register ("applyTextShadow", "(Landroid/widget/TextView;Lja/dralazo/photoeditor/TextShadow;)V", "GetApplyTextShadow_Landroid_widget_TextView_Lja_dralazo_photoeditor_TextShadow_Handler")]
		protected virtual unsafe void ApplyTextShadow (global::Android.Widget.TextView? textView, global::JA.Dralazo.Photoeditor.TextShadow? textShadow)
		{
			// Same Java name as the five-argument overload; the object signature in __id selects
			// this one.
			const string __id = "applyTextShadow.(Landroid/widget/TextView;Lja/dralazo/photoeditor/TextShadow;)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((textView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textView).Handle);
				__args [1] = new JniArgumentValue ((textShadow == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textShadow).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (textView);
				global::System.GC.KeepAlive (textShadow);
			}
		}

		/// <summary>
		/// Delegate cache for applyTextSize, whose callback carries a float rather than an int.
		/// </summary>
		static Delegate cb_applyTextSize_Landroid_widget_TextView_F;
#pragma warning disable 0169
		static Delegate GetApplyTextSize_Landroid_widget_TextView_FHandler ()
		{
			if (cb_applyTextSize_Landroid_widget_TextView_F == null)
				cb_applyTextSize_Landroid_widget_TextView_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLF_V) n_ApplyTextSize_Landroid_widget_TextView_F);
			return cb_applyTextSize_Landroid_widget_TextView_F;
		}

		/// <summary>
		/// size arrives as a JNI float and reaches the override unchanged.
		/// </summary>
		static void n_ApplyTextSize_Landroid_widget_TextView_F (IntPtr jnienv, IntPtr native__this, IntPtr native_textView, float size)
		{
			var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var textView = global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (native_textView, JniHandleOwnership.DoNotTransfer)!;
			__this.ApplyTextSize (textView, size);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='applyTextSize' and count(parameter)=2 and parameter[1][@type='android.widget.TextView'] and parameter[2][@type='float']]"
		[Register ("applyTextSize", "(Landroid/widget/TextView;F)V", "GetApplyTextSize_Landroid_widget_TextView_FHandler")]
		protected virtual unsafe void ApplyTextSize (global::Android.Widget.TextView? textView, float size)
		{
			// Signature (TextView, float) with a void return, dispatched virtually like the other
			// overridable Apply* methods.
			const string __id = "applyTextSize.(Landroid/widget/TextView;F)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((textView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textView).Handle);
				// size is a C# float, so the float JniArgumentValue constructor is chosen,
				// matching the F in the signature. A double value would be stored as a Java double
				// and would no longer match.
				__args [1] = new JniArgumentValue (size);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (textView);
			}
		}

		/// <summary>
		/// Delegate cache for applyTextStyle callbacks.
		/// </summary>
		static Delegate cb_applyTextStyle_Landroid_widget_TextView_I;
#pragma warning disable 0169
		static Delegate GetApplyTextStyle_Landroid_widget_TextView_IHandler ()
		{
			if (cb_applyTextStyle_Landroid_widget_TextView_I == null)
				cb_applyTextStyle_Landroid_widget_TextView_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_ApplyTextStyle_Landroid_widget_TextView_I);
			return cb_applyTextStyle_Landroid_widget_TextView_I;
		}

		/// <summary>
		/// The int argument is forwarded to the override unchanged, after only the TextView has
		/// been wrapped.
		/// </summary>
		static void n_ApplyTextStyle_Landroid_widget_TextView_I (IntPtr jnienv, IntPtr native__this, IntPtr native_textView, int typeface)
		{
			var __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var textView = global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (native_textView, JniHandleOwnership.DoNotTransfer)!;
			__this.ApplyTextStyle (textView, typeface);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='applyTextStyle' and count(parameter)=2 and parameter[1][@type='android.widget.TextView'] and parameter[2][@type='int']]"
		[Register ("applyTextStyle", "(Landroid/widget/TextView;I)V", "GetApplyTextStyle_Landroid_widget_TextView_IHandler")]
		protected virtual unsafe void ApplyTextStyle (global::Android.Widget.TextView? textView, int typeface)
		{
			// Signature (TextView, int). This is distinct from ApplyFontFamily, which passes a
			// Typeface object instead.
			const string __id = "applyTextStyle.(Landroid/widget/TextView;I)V";
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((textView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textView).Handle);
				__args [1] = new JniArgumentValue (typeface);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (textView);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='withBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("withBackgroundColor", "(I)V", "")]
		public unsafe void WithBackgroundColor (int background)
		{
			// Takes a single int, so no object handles are passed and no try/finally or KeepAlive
			// is needed. It is nonvirtual and has no connector, so it always runs the Java
			// TextStyleBuilder body.
			const string __id = "withBackgroundColor.(I)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (background);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='withBackgroundDrawable' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[Register ("withBackgroundDrawable", "(Landroid/graphics/drawable/Drawable;)V", "")]
		public unsafe void WithBackgroundDrawable (global::Android.Graphics.Drawables.Drawable? bgDrawable)
		{
			// Takes an object argument, so unlike the int setters it keeps the Drawable wrapper
			// alive until Java returns. A null Drawable reaches Java as null.
			const string __id = "withBackgroundDrawable.(Landroid/graphics/drawable/Drawable;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((bgDrawable == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bgDrawable).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (bgDrawable);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='withGravity' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("withGravity", "(I)V", "")]
		public unsafe void WithGravity (int gravity)
		{
			// A single int argument with no reference to keep alive; it is called nonvirtually.
			const string __id = "withGravity.(I)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (gravity);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='withTextAppearance' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("withTextAppearance", "(I)V", "")]
		public unsafe void WithTextAppearance (int textAppearance)
		{
			// A single int, called nonvirtually; the value reaches Java's withTextAppearance
			// unchanged.
			const string __id = "withTextAppearance.(I)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (textAppearance);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='withTextBorder' and count(parameter)=1 and parameter[1][@type='ja.dralazo.photoeditor.TextBorder']]"
		[Register ("withTextBorder", "(Lja/dralazo/photoeditor/TextBorder;)V", "")]
		public unsafe void WithTextBorder (global::JA.Dralazo.Photoeditor.TextBorder? textBorder)
		{
			// Passes a TextBorder by its handle, and the finally block keeps the wrapper alive for
			// the duration of the call.
			const string __id = "withTextBorder.(Lja/dralazo/photoeditor/TextBorder;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((textBorder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textBorder).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (textBorder);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='withTextColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("withTextColor", "(I)V", "")]
		public unsafe void WithTextColor (int color)
		{
			// An int-only call. Like every With* method here, it returns void, so calls are
			// written as separate statements rather than chained.
			const string __id = "withTextColor.(I)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (color);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='withTextFlag' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("withTextFlag", "(I)V", "")]
		public unsafe void WithTextFlag (int paintFlag)
		{
			// paintFlag crosses JNI as one int, with no conversion.
			const string __id = "withTextFlag.(I)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (paintFlag);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='withTextFont' and count(parameter)=1 and parameter[1][@type='android.graphics.Typeface']]"
		[Register ("withTextFont", "(Landroid/graphics/Typeface;)V", "")]
		public unsafe void WithTextFont (global::Android.Graphics.Typeface? textTypeface)
		{
			// The Typeface is passed by handle, and a null reference is sent as a Java null.
			const string __id = "withTextFont.(Landroid/graphics/Typeface;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((textTypeface == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textTypeface).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (textTypeface);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='withTextShadow' and count(parameter)=4 and parameter[1][@type='float'] and parameter[2][@type='float'] and parameter[3][@type='float'] and parameter[4][@type='int']]"
		[Register ("withTextShadow", "(FFFI)V", "")]
		public unsafe void WithTextShadow (float radius, float dx, float dy, int color)
		{
			// Four primitive slots in the order of (FFFI)V. For example, WithTextShadow(3f, 1f,
			// -1f, c) stores radius 3, dx 1, dy -1 and colour c. Swapping dx and dy here would
			// swap them in Java too, because argument names do not cross JNI.
			const string __id = "withTextShadow.(FFFI)V";
			var __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (radius);
			__args [1] = new JniArgumentValue (dx);
			__args [2] = new JniArgumentValue (dy);
			__args [3] = new JniArgumentValue (color);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='withTextShadow' and count(parameter)=1 and parameter[1][@type='ja.dralazo.photoeditor.TextShadow']]"
		[Register ("withTextShadow", "(Lja/dralazo/photoeditor/TextShadow;)V", "")]
		public unsafe void WithTextShadow (global::JA.Dralazo.Photoeditor.TextShadow? textShadow)
		{
			// The object overload of withTextShadow; its __id keeps it apart from the
			// four-primitive overload.
			const string __id = "withTextShadow.(Lja/dralazo/photoeditor/TextShadow;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((textShadow == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textShadow).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (textShadow);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='withTextSize' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("withTextSize", "(F)V", "")]
		public unsafe void WithTextSize (float size)
		{
			// size is a float, matching the F in the signature, and there are no references to
			// keep alive.
			const string __id = "withTextSize.(F)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (size);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder']/method[@name='withTextStyle' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("withTextStyle", "(I)V", "")]
		public unsafe void WithTextStyle (int typeface)
		{
			// The int argument is forwarded to Java's withTextStyle, called nonvirtually.
			const string __id = "withTextStyle.(I)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (typeface);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder.TextStyle']"
		[global::Android.Runtime.Register ("ja/dralazo/photoeditor/TextStyleBuilder$TextStyle", DoNotGenerateAcw=true)]
		public sealed class TextStyle : global::Java.Lang.Enum
		{
			/// <summary>
			/// TextStyle wraps a Java enum. Its own peer-member table points at the nested class
			/// name, written with $ as JNI does for nested classes.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/TextStyleBuilder$TextStyle", typeof (TextStyle));

			/// <summary>
			/// Class handle of the nested Java enum; it hides the base member in the same way as
			/// the outer class_ref.
			/// </summary>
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
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so only this assembly and the runtime create wrappers. C# code obtains
			/// constants through the static properties, ValueOf or Values, not by construction.
			/// </summary>
			internal TextStyle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder.TextStyle']/field[@name='BACKGROUND']"
			[Register ("BACKGROUND")]
			public static global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle Background {
				get {
					// Reads the Java static field BACKGROUND; the type part of __id is the enum's
					// own signature.
					const string __id = "BACKGROUND.Lja/dralazo/photoeditor/TextStyleBuilder$TextStyle;";
					// GetStaticObjectField-style access returns a fresh local reference to the
					// constant on every read of the property.
					var __rm = _members.StaticFields.GetObjectValue (__id);
					// TransferLocalRef lets the wrapper lookup release that reference. Because
					// each access performs a JNI field read, code that reads the constant in a
					// loop can read it once and keep the result.
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder.TextStyle']/field[@name='BORDER']"
			[Register ("BORDER")]
			public static global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle Border {
				get {
					// The BORDER constant, read the same way as Background.
					const string __id = "BORDER.Lja/dralazo/photoeditor/TextStyleBuilder$TextStyle;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder.TextStyle']/field[@name='COLOR']"
			[Register ("COLOR")]
			public static global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle Color {
				get {
					// The COLOR constant, read through a static field lookup on the enum class.
					const string __id = "COLOR.Lja/dralazo/photoeditor/TextStyleBuilder$TextStyle;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder.TextStyle']/field[@name='FONT_FAMILY']"
			[Register ("FONT_FAMILY")]
			public static global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle FontFamily {
				get {
					// The Java constant is FONT_FAMILY while the C# property is FontFamily.
					// ValueOf therefore needs "FONT_FAMILY", not "FontFamily".
					const string __id = "FONT_FAMILY.Lja/dralazo/photoeditor/TextStyleBuilder$TextStyle;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder.TextStyle']/field[@name='GRAVITY']"
			[Register ("GRAVITY")]
			public static global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle Gravity {
				get {
					// The GRAVITY constant, fetched as a static enum field.
					const string __id = "GRAVITY.Lja/dralazo/photoeditor/TextStyleBuilder$TextStyle;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder.TextStyle']/field[@name='SHADOW']"
			[Register ("SHADOW")]
			public static global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle Shadow {
				get {
					// The SHADOW constant, fetched the same way.
					const string __id = "SHADOW.Lja/dralazo/photoeditor/TextStyleBuilder$TextStyle;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder.TextStyle']/field[@name='SIZE']"
			[Register ("SIZE")]
			public static global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle Size {
				get {
					// The SIZE constant, fetched the same way.
					const string __id = "SIZE.Lja/dralazo/photoeditor/TextStyleBuilder$TextStyle;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder.TextStyle']/field[@name='TEXT_APPEARANCE']"
			[Register ("TEXT_APPEARANCE")]
			public static global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle TextAppearance {
				get {
					// TEXT_APPEARANCE in Java maps to the TextAppearance property, and ValueOf
					// takes the Java spelling.
					const string __id = "TEXT_APPEARANCE.Lja/dralazo/photoeditor/TextStyleBuilder$TextStyle;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder.TextStyle']/field[@name='TEXT_FLAG']"
			[Register ("TEXT_FLAG")]
			public static global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle TextFlag {
				get {
					// TEXT_FLAG in Java maps to the TextFlag property.
					const string __id = "TEXT_FLAG.Lja/dralazo/photoeditor/TextStyleBuilder$TextStyle;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder.TextStyle']/field[@name='TEXT_STYLE_1']"
			[Register ("TEXT_STYLE_1")]
			public static global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle TextStyle1 {
				get {
					// TEXT_STYLE_1 maps to TextStyle1; the Java field name is the one to pass to
					// ValueOf.
					const string __id = "TEXT_STYLE_1.Lja/dralazo/photoeditor/TextStyleBuilder$TextStyle;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder.TextStyle']/method[@name='getProperty' and count(parameter)=0]"
			public unsafe string Property {
				[Register ("getProperty", "()Ljava/lang/String;", "")]
				get {
					// Calls the Java getProperty nonvirtually on this constant and receives a
					// java.lang.String local reference.
					const string __id = "getProperty.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// GetString builds a .NET string and releases the local reference. A Java null
					// becomes null despite the null-forgiving operator.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder.TextStyle']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lja/dralazo/photoeditor/TextStyleBuilder$TextStyle;", "")]
			public static unsafe global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle ValueOf (string? value)
			{
				// Creates a Java string as a local reference. The finally block deletes it because
				// the invoke below only borrows it.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					const string __id = "valueOf.(Ljava/lang/String;)Lja/dralazo/photoeditor/TextStyleBuilder$TextStyle;";
					// Calls the enum's static valueOf. Under Java's enum rules, a name that
					// matches no constant throws IllegalArgumentException, which surfaces in C# as
					// a Java exception.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// Wraps the returned constant, taking over its local reference.
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Runs on success and on exception alike, so the Java string never outlives
					// the call.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder.TextStyle']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lja/dralazo/photoeditor/TextStyleBuilder$TextStyle;", "")]
			public static unsafe global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle[] Values ()
			{
				// Returns the Java enum's constants in declaration order. This is distinct from
				// the outer class's Values property, which returns the builder's map.
				const string __id = "values.()[Lja/dralazo/photoeditor/TextStyleBuilder$TextStyle;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray turns the Java array into a managed TextStyle[] and takes over the
				// local reference to the array.
				return (global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::JA.Dralazo.Photoeditor.TextStyleBuilder.TextStyle));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='TextStyleBuilder.WhenMappings']"
		[global::Android.Runtime.Register ("ja/dralazo/photoeditor/TextStyleBuilder$WhenMappings", DoNotGenerateAcw=true)]
		public sealed class WhenMappings : global::Java.Lang.Object
		{
			/// <summary>
			/// WhenMappings is bound only as a type. Its peer table points at the nested Java
			/// class, and it exposes no Java methods or fields to C#.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/TextStyleBuilder$WhenMappings", typeof (WhenMappings));

			/// <summary>
			/// Class handle for the nested WhenMappings Java class; it hides the base member of the
			/// same name.
			/// </summary>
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
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Has only the internal wrapping constructor, so C# code cannot create a WhenMappings;
			/// it can only receive one that the runtime wraps.
			/// </summary>
			internal WhenMappings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

	}
}
#pragma warning restore 1591
