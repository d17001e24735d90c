/*
 * Declares the managed form of the Java Shape interface: Draw paints onto a Canvas with a Paint,
 * and StartShape, MoveShape and StopShape receive the Java calls startShape, moveShape and
 * stopShape. Each Register attribute maps a method to its Java name and JNI signature and names
 * the IShapeInvoker handler getter used when Java calls a managed implementation.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor.Shape {
	// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor.shape']/interface[@abstract='true' and @visibility='public' and @name='Shape']"
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/shape/Shape", "", "JA.Dralazo.Photoeditor.Shape.IShapeInvoker")]
	public partial interface IShape : IJavaObject, IDisposable, IJavaPeerable
	{

		/// <summary>
		/// The signature takes a Canvas and a Paint and returns nothing.
		/// </summary>
		[global::Android.Runtime.Register ("draw", "(Landroid/graphics/Canvas;Landroid/graphics/Paint;)V", "GetDraw_Landroid_graphics_Canvas_Landroid_graphics_Paint_Handler:JA.Dralazo.Photoeditor.Shape.IShapeInvoker, PhotoEditor")]
		unsafe void Draw (global::Android.Graphics.Canvas? canvas, global::Android.Graphics.Paint? paint);

		/// <summary>
		/// (FF)V: two float coordinates and no result, the same as startShape.
		/// </summary>
		[global::Android.Runtime.Register ("moveShape", "(FF)V", "GetMoveShape_FFHandler:JA.Dralazo.Photoeditor.Shape.IShapeInvoker, PhotoEditor")]
		unsafe void MoveShape (float x, float y);

		[global::Android.Runtime.Register ("startShape", "(FF)V", "GetStartShape_FFHandler:JA.Dralazo.Photoeditor.Shape.IShapeInvoker, PhotoEditor")]
		unsafe void StartShape (float x, float y);

		/// <summary>
		/// ()V: no arguments and no result.
		/// </summary>
		[global::Android.Runtime.Register ("stopShape", "()V", "GetStopShapeHandler:JA.Dralazo.Photoeditor.Shape.IShapeInvoker, PhotoEditor")]
		unsafe void StopShape ();

	}

	internal partial class IShapeInvoker : global::Java.Lang.Object, IShape {
	}
}
