/*
 * Declares the managed form of the Java OnSaveBitmap callback, whose one method receives a Bitmap;
 * the Register attribute names IOnSaveBitmapInvoker as the wrapper for Java implementations.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor {
	// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@abstract='true' and @visibility='public' and @name='OnSaveBitmap']"
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/OnSaveBitmap", "", "JA.Dralazo.Photoeditor.IOnSaveBitmapInvoker")]
	public partial interface IOnSaveBitmap : IJavaObject, IDisposable, IJavaPeerable
	{

		/// <summary>
		/// JNI signature (Landroid/graphics/Bitmap;)V: one Bitmap argument and no return value.
		/// </summary>
		[global::Android.Runtime.Register ("onBitmapReady", "(Landroid/graphics/Bitmap;)V", "GetOnBitmapReady_Landroid_graphics_Bitmap_Handler:JA.Dralazo.Photoeditor.IOnSaveBitmapInvoker, PhotoEditor")]
		unsafe void OnBitmapReady (global::Android.Graphics.Bitmap? saveBitmap);

	}

	internal partial class IOnSaveBitmapInvoker : global::Java.Lang.Object, IOnSaveBitmap {
	}
}
