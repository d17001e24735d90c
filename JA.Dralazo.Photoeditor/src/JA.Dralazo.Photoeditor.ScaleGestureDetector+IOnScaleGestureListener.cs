using System;
using Android.Runtime;

namespace JA.Dralazo.Photoeditor;

public partial class ScaleGestureDetector {
	// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='ScaleGestureDetector']/interface[@name='ScaleGestureDetector.OnScaleGestureListener']"
	[Register ("ja/dralazo/photoeditor/ScaleGestureDetector$OnScaleGestureListener", "", "JA.Dralazo.Photoeditor.ScaleGestureDetector/IOnScaleGestureListenerInvoker")]
	public interface IOnScaleGestureListener : IJavaObject, IDisposable {
		/// <summary>
		/// <para>Responds to scaling events for a gesture in progress.</para>
		/// </summary>
		/// <param name="p0">
		/// <para>the view that reports scale events.</para>
		/// </param>
		/// <param name="p1">
		/// <para>the detector that reports the scaling event.</para>
		/// </param>
		/// <returns>
		/// <para>Whether or not the detector should consider this event as handled.</para>
		/// </returns>
		[Register ("onScale", "(Landroid/view/View;Lja/dralazo/photoeditor/ScaleGestureDetector;)Z", "GetOnScale_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_Handler:JA.Dralazo.Photoeditor.ScaleGestureDetector/IOnScaleGestureListenerInvoker, PhotoEditor")]
		bool OnScale (global::Android.Views.View? p0, global::JA.Dralazo.Photoeditor.ScaleGestureDetector? p1);

		/// <summary>
		/// <para>Responds to the beginning of a scaling gesture.</para>
		/// </summary>
		/// <param name="p0">
		/// <para>the view that reports scale events.</para>
		/// </param>
		/// <param name="p1">
		/// <para>the detector that reports the scaling event.</para>
		/// </param>
		/// <returns>
		/// <para>Whether or not the detector should continue recognizing this gesture.</para>
		/// </returns>
		[Register ("onScaleBegin", "(Landroid/view/View;Lja/dralazo/photoeditor/ScaleGestureDetector;)Z", "GetOnScaleBegin_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_Handler:JA.Dralazo.Photoeditor.ScaleGestureDetector/IOnScaleGestureListenerInvoker, PhotoEditor")]
		bool OnScaleBegin (global::Android.Views.View? p0, global::JA.Dralazo.Photoeditor.ScaleGestureDetector? p1);

		/// <summary>
		/// <para>Responds to the end of a scale gesture.</para>
		/// </summary>
		/// <param name="p0">
		/// <para>the view that reports scale events.</para>
		/// </param>
		/// <param name="p1">
		/// <para>the detector that reports the scaling event.</para>
		/// </param>
		[Register ("onScaleEnd", "(Landroid/view/View;Lja/dralazo/photoeditor/ScaleGestureDetector;)V", "GetOnScaleEnd_Landroid_view_View_Lja_dralazo_photoeditor_ScaleGestureDetector_Handler:JA.Dralazo.Photoeditor.ScaleGestureDetector/IOnScaleGestureListenerInvoker, PhotoEditor")]
		void OnScaleEnd (global::Android.Views.View? p0, global::JA.Dralazo.Photoeditor.ScaleGestureDetector? p1);
	}
}
