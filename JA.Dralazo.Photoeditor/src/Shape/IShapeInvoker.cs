/*
 * Wraps a Java object that implements the shape interface so managed code can use it as IShape,
 * and lets Java call back into a managed IShape. Outbound, Draw, MoveShape, StartShape and
 * StopShape each look up a Java method ID on first use, against the object's own runtime class,
 * and then make a virtual JNI call on Handle. Inbound, each n_ method turns raw JNI handles into
 * managed peers and calls the matching IShape member. It is reached through a delegate that its
 * Get…Handler method builds once and keeps in a static field. The constructor runs only if
 * Validate accepts the handle, and the class reference it pins stays valid until Dispose releases
 * it.
 */
using System;
using Android.Runtime;

namespace JA.Dralazo.Photoeditor.Shape {
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/shape/Shape", DoNotGenerateAcw=true)]
	internal partial class IShapeInvoker : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.Shape.IShape {
		/// <summary>
		/// Peer metadata keyed by the Java interface name; java_class_ref and ThresholdType both
		/// read from it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("ja/dralazo/photoeditor/shape/Shape", typeof (IShapeInvoker));

		/// <summary>
		/// Class handle of the interface itself, used here only by Validate for the instance-of
		/// check; _members owns it, so nothing in this class frees it.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Global reference to the wrapped object's concrete runtime class, which may be any Java
		/// class implementing the interface. Method IDs are looked up against it, and this instance
		/// owns it until Dispose.
		/// </summary>
		IntPtr class_ref;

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
		/// Hides the base GetObject so callers get the result typed as IShape; transfer tells the
		/// runtime whether it takes over the JNI reference in handle.
		/// </summary>
		public static new global::JA.Dralazo.Photoeditor.Shape.IShape? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.Shape.IShape> (handle, transfer);
		}

		/// <summary>
		/// Runs as the base-constructor argument, so a handle whose object does not implement the
		/// interface is rejected before any peer is set up; the message names the object's actual
		/// class next to the expected one.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "ja.dralazo.photoeditor.shape.Shape"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The check plus the zeroing below turn a second Dispose into a no-op for this
			// reference instead of deleting the same global reference twice; base.Dispose then
			// releases the object handle itself.
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IShapeInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference valid only in the current JNI frame. It is
			// promoted to a global one for the life of this wrapper, and the local one is dropped
			// at once to free its slot.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Marshalling delegate for the Java-to-managed draw callback; null until the handler
		/// getter first runs, then shared by every instance.
		/// </summary>
		static Delegate? cb_draw_Landroid_graphics_Canvas_Landroid_graphics_Paint_;
#pragma warning disable 0169
		static Delegate GetDraw_Landroid_graphics_Canvas_Landroid_graphics_Paint_Handler ()
		{
			// Built on first request and reused afterward; CreateDelegate adapts n_Draw_… to the
			// JNI shape (env, this, canvas, paint).
			if (cb_draw_Landroid_graphics_Canvas_Landroid_graphics_Paint_ == null)
				cb_draw_Landroid_graphics_Canvas_Landroid_graphics_Paint_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Draw_Landroid_graphics_Canvas_Landroid_graphics_Paint_);
			return cb_draw_Landroid_graphics_Canvas_Landroid_graphics_Paint_;
		}

		static void n_Draw_Landroid_graphics_Canvas_Landroid_graphics_Paint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_canvas, IntPtr native_paint)
		{
			// Every handle is wrapped with DoNotTransfer because the references belong to the Java
			// caller and must not be deleted by these peers; Draw is then dispatched to the
			// managed IShape bound to native__this.
			global::JA.Dralazo.Photoeditor.Shape.IShape? __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.Shape.IShape> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Canvas? canvas = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_canvas, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Graphics.Paint? paint = global::Java.Lang.Object.GetObject<global::Android.Graphics.Paint> (native_paint, JniHandleOwnership.DoNotTransfer)!;
			__this.Draw (canvas, paint);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cached per instance, with IntPtr.Zero meaning not looked up yet; the first
		/// Draw pays for GetMethodID against class_ref and later calls reuse the ID.
		/// </summary>
		IntPtr id_draw_Landroid_graphics_Canvas_Landroid_graphics_Paint_;
		public unsafe void Draw (global::Android.Graphics.Canvas? canvas, global::Android.Graphics.Paint? paint)
		{
			if (id_draw_Landroid_graphics_Canvas_Landroid_graphics_Paint_ == IntPtr.Zero)
				id_draw_Landroid_graphics_Canvas_Landroid_graphics_Paint_ = JNIEnv.GetMethodID (class_ref, "draw", "(Landroid/graphics/Canvas;Landroid/graphics/Paint;)V");
			// Arguments go in a two-slot stack buffer in declaration order; a null Canvas or Paint
			// becomes IntPtr.Zero, which Java receives as null.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (canvas == null ? IntPtr.Zero : ((global::Java.Lang.Object) canvas).Handle);
			__args [1] = new JValue (paint == null ? IntPtr.Zero : ((global::Java.Lang.Object) paint).Handle);
			// CallVoidMethod dispatches virtually, so the Java object's own draw implementation
			// runs.
			JNIEnv.CallVoidMethod (Handle, id_draw_Landroid_graphics_Canvas_Landroid_graphics_Paint_, __args);
		}

		/// <summary>
		/// Same lazy delegate cache as for draw, here for moveShape(float, float).
		/// </summary>
		static Delegate? cb_moveShape_FF;
#pragma warning disable 0169
		static Delegate GetMoveShape_FFHandler ()
		{
			if (cb_moveShape_FF == null)
				cb_moveShape_FF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPFF_V) n_MoveShape_FF);
			return cb_moveShape_FF;
		}

		/// <summary>
		/// The floats arrive as plain values, so only the receiver needs wrapping before MoveShape
		/// is forwarded.
		/// </summary>
		static void n_MoveShape_FF (IntPtr jnienv, IntPtr native__this, float x, float y)
		{
			global::JA.Dralazo.Photoeditor.Shape.IShape? __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.Shape.IShape> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MoveShape (x, y);
		}
#pragma warning restore 0169

		IntPtr id_moveShape_FF;
		public unsafe void MoveShape (float x, float y)
		{
			if (id_moveShape_FF == IntPtr.Zero)
				id_moveShape_FF = JNIEnv.GetMethodID (class_ref, "moveShape", "(FF)V");
			// x goes in slot 0 and y in slot 1 as Java floats, matching the (FF)V signature looked
			// up above.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (x);
			__args [1] = new JValue (y);
			JNIEnv.CallVoidMethod (Handle, id_moveShape_FF, __args);
		}

		/// <summary>
		/// Lazy delegate cache for the startShape(float, float) callback.
		/// </summary>
		static Delegate? cb_startShape_FF;
#pragma warning disable 0169
		static Delegate GetStartShape_FFHandler ()
		{
			if (cb_startShape_FF == null)
				cb_startShape_FF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPFF_V) n_StartShape_FF);
			return cb_startShape_FF;
		}

		static void n_StartShape_FF (IntPtr jnienv, IntPtr native__this, float x, float y)
		{
			global::JA.Dralazo.Photoeditor.Shape.IShape? __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.Shape.IShape> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StartShape (x, y);
		}
#pragma warning restore 0169

		/// <summary>
		/// Kept apart from id_moveShape_FF even though both signatures are (FF)V, because an ID is
		/// bound to a method name as well as its signature.
		/// </summary>
		IntPtr id_startShape_FF;
		public unsafe void StartShape (float x, float y)
		{
			if (id_startShape_FF == IntPtr.Zero)
				id_startShape_FF = JNIEnv.GetMethodID (class_ref, "startShape", "(FF)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (x);
			__args [1] = new JValue (y);
			JNIEnv.CallVoidMethod (Handle, id_startShape_FF, __args);
		}

		/// <summary>
		/// Lazy delegate cache for the no-argument stopShape callback.
		/// </summary>
		static Delegate? cb_stopShape;
#pragma warning disable 0169
		static Delegate GetStopShapeHandler ()
		{
			if (cb_stopShape == null)
				cb_stopShape = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopShape);
			return cb_stopShape;
		}

		static void n_StopShape (IntPtr jnienv, IntPtr native__this)
		{
			// Only the receiver is wrapped, with DoNotTransfer, because stopShape passes nothing
			// else.
			global::JA.Dralazo.Photoeditor.Shape.IShape? __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.Shape.IShape> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StopShape ();
		}
#pragma warning restore 0169

		IntPtr id_stopShape;
		public void StopShape ()
		{
			if (id_stopShape == IntPtr.Zero)
				id_stopShape = JNIEnv.GetMethodID (class_ref, "stopShape", "()V");
			// With no arguments, the call needs no argument buffer.
			JNIEnv.CallVoidMethod (Handle, id_stopShape);
		}

	}
}
