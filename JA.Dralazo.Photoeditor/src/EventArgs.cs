/*
 * Immutable argument objects for the photo editor listener events. Each constructor stores its
 * arguments once and read-only properties hand them back unchanged. A handler therefore sees
 * exactly the values the listener callback received. The listener implementor builds one of these
 * per callback and raises it with its stored sender.
 */
using System;
using Android.Runtime;
using JA.Dralazo.Photoeditor;

namespace JA.Dralazo.Photoeditor
{
	// event args wrapper

	public class AddViewListenerEventArgs : EventArgs
	{
		/// <summary>
		/// Both values are kept exactly as passed; nothing here checks the count's range or that
		/// the view type is non-null.
		/// </summary>
		ViewType viewType;
		int numberOfAddedViews;

		public AddViewListenerEventArgs (ViewType viewType, int numberOfAddedViews)
		{
			this.viewType = viewType;
			this.numberOfAddedViews = numberOfAddedViews;
		}

		public ViewType ViewType {
			get { return viewType; }
		}

		public int NumberOfAddedViews {
			get { return numberOfAddedViews; }
		}
	}

	/// <summary>
	/// Fields follow the order of the text-change callback (root view, text, color code); the color
	/// stays a raw int.
	/// </summary>
	public class EditTextChangeListenerEventArgs : EventArgs
	{
		Android.Views.View rootView;
		string text;
		int colorCode;

		public EditTextChangeListenerEventArgs (Android.Views.View rootView, string text, int colorCode)
		{
			this.rootView = rootView;
			this.text = text;
			this.colorCode = colorCode;
		}

		public Android.Views.View RootView {
			get { return rootView; }
		}

		public string Text {
			get { return text; }
		}

		public int ColorCode {
			get { return colorCode; }
		}
	}

	/// <summary>
	/// Same shape as the add-view args; NumberOfAddedViews holds whatever count the remove callback
	/// passed.
	/// </summary>
	public class RemoveViewListenerEventArgs : EventArgs
	{
		ViewType viewType;
		int numberOfAddedViews;

		public RemoveViewListenerEventArgs (ViewType viewType, int numberOfAddedViews)
		{
			this.viewType = viewType;
			this.numberOfAddedViews = numberOfAddedViews;
		}

		public ViewType ViewType {
			get { return viewType; }
		}

		public int NumberOfAddedViews {
			get { return numberOfAddedViews; }
		}
	}

	public class StartViewChangeListenerEventArgs : EventArgs
	{
		ViewType viewType;

		public StartViewChangeListenerEventArgs (ViewType viewType)
		{
			this.viewType = viewType;
		}

		public ViewType ViewType {
			get { return viewType; }
		}
	}

	public class StopViewChangeListenerEventArgs : EventArgs
	{
		ViewType viewType;

		public StopViewChangeListenerEventArgs (ViewType viewType)
		{
			this.viewType = viewType;
		}

		public ViewType ViewType {
			get { return viewType; }
		}
	}

	/// <summary>
	/// Keeps the MotionEvent reference as given; this constructor makes no copy of it.
	/// </summary>
	public class TouchSourceImageEventArgs : EventArgs
	{
		Android.Views.MotionEvent e;

		public TouchSourceImageEventArgs (Android.Views.MotionEvent e)
		{
			this.e = e;
		}

		public Android.Views.MotionEvent Event {
			get { return e; }
		}
	}
}
