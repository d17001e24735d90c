using Android.OS;
using Android.Runtime;
using Android.Views;
using System;
using Android.Graphics;
using Java.Lang;
using Java.Lang.Annotation;
using Android.Widget;
using Android.Graphics.Drawables;
using JA.Dralazo.Photoeditor;

namespace JA.Dralazo.Photoeditor;

public partial class ScaleGestureDetector {
	/// <summary>
	/// Provides data for the <see cref="IOnScaleGestureListener.OnScale" /> callback.
	/// </summary>
	// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='ScaleGestureDetector']/method[@name='onScale' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='ja.dralazo.photoeditor.ScaleGestureDetector']]"
	public class ScaleEventArgs : global::System.EventArgs {
		/// <summary>
		/// handled is the starting value of Handled. IOnScaleGestureListenerImplementor passes
		/// true.
		/// </summary>
		public ScaleEventArgs (bool handled, global::Android.Views.View p0, global::JA.Dralazo.Photoeditor.ScaleGestureDetector p1)
		{
			this.handled = handled;
			this.p0 = p0;
			this.p1 = p1;
		}
	
		bool handled;
		/// <summary>
		/// Gets or sets a value 
		/// that indicates whether the <see cref="IOnScaleGestureListener.OnScale" /> callback has been handled.
		/// </summary>
		public bool Handled {
			get { return handled; }
			set { handled = value; }
		} 
	
		/// <summary>
		/// Can be null: the listener forwards Java's nullable arguments unchanged.
		/// </summary>
		global::Android.Views.View p0;
		public global::Android.Views.View P0 {
			get { return p0; }
		} 
	
		global::JA.Dralazo.Photoeditor.ScaleGestureDetector p1;
		public global::JA.Dralazo.Photoeditor.ScaleGestureDetector P1 {
			get { return p1; }
		} 
	} 
} 
