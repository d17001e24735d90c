using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor.Shape {
	// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor.shape']/interface[@abstract='true' and @visibility='public' and @name='Shape']"
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/shape/Shape", "", "JA.Dralazo.Photoeditor.Shape.IShapeInvoker")]
	public partial interface IShape : IJavaObject, IDisposable, IJavaPeerable
	{

		/// <summary>
		/// The handler getter name and invoker type in this string are resolved by name, so
		/// renaming them breaks Java-to-managed dispatch.
		/// </summary>
		[global::Android.Runtime.Register ("draw", "(Landroid/graphics/Canvas;Landroid/graphics/Paint;)V", "GetDraw_Landroid_graphics_Canvas_Landroid_graphics_Paint_Handler:JA.Dralazo.Photoeditor.Shape.IShapeInvoker, PhotoEditor")]
		unsafe void Draw (global::Android.Graphics.Canvas? canvas, global::Android.Graphics.Paint? paint);

		[global::Android.Runtime.Register ("moveShape", "(FF)V", "GetMoveShape_FFHandler:JA.Dralazo.Photoeditor.Shape.IShapeInvoker, PhotoEditor")]
		unsafe void MoveShape (float x, float y);

		[global::Android.Runtime.Register ("startShape", "(FF)V", "GetStartShape_FFHandler:JA.Dralazo.Photoeditor.Shape.IShapeInvoker, PhotoEditor")]
		unsafe void StartShape (float x, float y);

		[global::Android.Runtime.Register ("stopShape", "()V", "GetStopShapeHandler:JA.Dralazo.Photoeditor.Shape.IShapeInvoker, PhotoEditor")]
		unsafe void StopShape ();

	}

	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/shape/Shape", DoNotGenerateAcw=true)]
	internal partial class IShapeInvoker : global::Java.Lang.Object, IShape {

		/// <summary>
		/// This is a global reference owned by this invoker and released in Dispose.
		/// </summary>
		IntPtr class_ref;

		public static IShape? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IShape> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// This throws InvalidCastException when the Java object does not implement Shape.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "ja.dralazo.photoeditor.shape.Shape"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The global reference is released once and then cleared.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public unsafe void Draw (global::Android.Graphics.Canvas? native_canvas, global::Android.Graphics.Paint? native_paint)
		{
			const string __id = "draw.(Landroid/graphics/Canvas;Landroid/graphics/Paint;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The canvas and paint map to slots 0 and 1 in the order of the (Canvas, Paint)
				// signature. Nulls become zero handles.
				__args [0] = new JniArgumentValue ((native_canvas == null) ? IntPtr.Zero : ((global::Java.Lang.Object) native_canvas).Handle);
				__args [1] = new JniArgumentValue ((native_paint == null) ? IntPtr.Zero : ((global::Java.Lang.Object) native_paint).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both wrappers are kept alive until the draw call returns.
				GC.KeepAlive (native_canvas);
				GC.KeepAlive (native_paint);
			}
		}

		public unsafe void MoveShape (float native_x, float native_y)
		{
			const string __id = "moveShape.(FF)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Floats are passed by value, so no KeepAlive is needed.
				__args [0] = new JniArgumentValue (native_x);
				__args [1] = new JniArgumentValue (native_y);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		public unsafe void StartShape (float native_x, float native_y)
		{
			const string __id = "startShape.(FF)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_x);
				__args [1] = new JniArgumentValue (native_y);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		public unsafe void StopShape ()
		{
			const string __id = "stopShape.()V";
			try {
				// A zero-length argument block matches the ()V signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate? cb_draw_Landroid_graphics_Canvas_Landroid_graphics_Paint_;
#pragma warning disable 0169
		/// <summary>
		/// The cached delegate stays alive while Java holds the native pointer to it.
		/// </summary>
		static Delegate GetDraw_Landroid_graphics_Canvas_Landroid_graphics_Paint_Handler () => cb_draw_Landroid_graphics_Canvas_Landroid_graphics_Paint_ ??= new _JniMarshal_PPLL_V (n_Draw_Landroid_graphics_Canvas_Landroid_graphics_Paint_);

		static void n_Draw_Landroid_graphics_Canvas_Landroid_graphics_Paint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_canvas, IntPtr native_paint)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.Shape.IShape> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The canvas and paint are borrowed from the Java caller and may be null.
			var canvas = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_canvas, JniHandleOwnership.DoNotTransfer);
			var paint = global::Java.Lang.Object.GetObject<global::Android.Graphics.Paint> (native_paint, JniHandleOwnership.DoNotTransfer);
			__this.Draw (canvas, paint);
		}

		static Delegate? cb_moveShape_FF;
		/// <summary>
		/// PPFF_V carries two floats after the environment and this pointer.
		/// </summary>
		static Delegate GetMoveShape_FFHandler () => cb_moveShape_FF ??= new _JniMarshal_PPFF_V (n_MoveShape_FF);

		static void n_MoveShape_FF (IntPtr jnienv, IntPtr native__this, float x, float y)
		{
			// Java keeps ownership of this reference, so DoNotTransfer is used.
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.Shape.IShape> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MoveShape (x, y);
		}

		static Delegate? cb_startShape_FF;
		static Delegate GetStartShape_FFHandler () => cb_startShape_FF ??= new _JniMarshal_PPFF_V (n_StartShape_FF);

		static void n_StartShape_FF (IntPtr jnienv, IntPtr native__this, float x, float y)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.Shape.IShape> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StartShape (x, y);
		}

		static Delegate? cb_stopShape;
		static Delegate GetStopShapeHandler () => cb_stopShape ??= new _JniMarshal_PP_V (n_StopShape);

		static void n_StopShape (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<JA.Dralazo.Photoeditor.Shape.IShape> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StopShape ();
		}
#pragma warning restore 0169
	}
}
