/*
 * Turns calls on the Java photo editor listener interface into .NET events. The constructor
 * creates a matching Java object. Each interface method then wraps its arguments in an EventArgs
 * object and raises it on the corresponding handler field, with the stored sender. Calls whose
 * handler field is null are dropped. __IsEmpty reports whether no handler is attached at all.
 */
using System;
using Android.Runtime;

namespace JA.Dralazo.Photoeditor
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='OnPhotoEditorListener']"
	[Register ("mono/ja/dralazo/photoeditor/OnPhotoEditorListenerImplementor")]
	sealed class IOnPhotoEditorListenerImplementor : global::Java.Lang.Object, IOnPhotoEditorListener {

		/// <summary>
		/// Passed as the sender to every handler; it is assigned only after the Java object has
		/// been created.
		/// </summary>
		object sender;

		/// <summary>
		/// Starts with no handle so the base binds nothing. If a handle is already present when the
		/// body runs, it returns at once. Otherwise it creates the Java instance through its
		/// no-argument constructor, takes ownership of the returned local reference, and then
		/// finishes construction.
		/// </summary>
		public unsafe IOnPhotoEditorListenerImplementor (object sender)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;
			var h = JniPeerMembers.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (h.Handle, JniHandleOwnership.TransferLocalRef);
			JniPeerMembers.InstanceMethods.FinishCreateInstance ("()V", this, null);
			this.sender = sender;
		}

#pragma warning disable 0649
		public EventHandler<AddViewListenerEventArgs> OnAddViewListenerHandler;
#pragma warning restore 0649

		public void OnAddViewListener (global::JA.Dralazo.Photoeditor.ViewType viewType, int numberOfAddedViews)
		{
			// Reading the field into a local first means a handler removed between the null check
			// and the call cannot cause a NullReferenceException.
			var __h = OnAddViewListenerHandler;
			if (__h != null)
				__h (sender, new AddViewListenerEventArgs (viewType, numberOfAddedViews));
		}

#pragma warning disable 0649
		public EventHandler<EditTextChangeListenerEventArgs> OnEditTextChangeListenerHandler;
#pragma warning restore 0649

		public void OnEditTextChangeListener (global::Android.Views.View rootView, string text, int colorCode)
		{
			var __h = OnEditTextChangeListenerHandler;
			if (__h != null)
				__h (sender, new EditTextChangeListenerEventArgs (rootView, text, colorCode));
		}

#pragma warning disable 0649
		public EventHandler<RemoveViewListenerEventArgs> OnRemoveViewListenerHandler;
#pragma warning restore 0649

		public void OnRemoveViewListener (global::JA.Dralazo.Photoeditor.ViewType viewType, int numberOfAddedViews)
		{
			var __h = OnRemoveViewListenerHandler;
			if (__h != null)
				__h (sender, new RemoveViewListenerEventArgs (viewType, numberOfAddedViews));
		}

#pragma warning disable 0649
		public EventHandler<StartViewChangeListenerEventArgs> OnStartViewChangeListenerHandler;
#pragma warning restore 0649

		public void OnStartViewChangeListener (global::JA.Dralazo.Photoeditor.ViewType viewType)
		{
			var __h = OnStartViewChangeListenerHandler;
			if (__h != null)
				__h (sender, new StartViewChangeListenerEventArgs (viewType));
		}

#pragma warning disable 0649
		public EventHandler<StopViewChangeListenerEventArgs> OnStopViewChangeListenerHandler;
#pragma warning restore 0649

		public void OnStopViewChangeListener (global::JA.Dralazo.Photoeditor.ViewType viewType)
		{
			var __h = OnStopViewChangeListenerHandler;
			if (__h != null)
				__h (sender, new StopViewChangeListenerEventArgs (viewType));
		}

#pragma warning disable 0649
		public EventHandler<TouchSourceImageEventArgs> OnTouchSourceImageHandler;
#pragma warning restore 0649

		public void OnTouchSourceImage (global::Android.Views.MotionEvent e)
		{
			var __h = OnTouchSourceImageHandler;
			if (__h != null)
				__h (sender, new TouchSourceImageEventArgs (e));
		}

		/// <summary>
		/// True only when all six handler fields are null, meaning no event would reach any
		/// subscriber.
		/// </summary>
		internal static bool __IsEmpty (IOnPhotoEditorListenerImplementor value)
		{
			return value.OnAddViewListenerHandler == null && value.OnEditTextChangeListenerHandler == null && value.OnRemoveViewListenerHandler == null && value.OnStartViewChangeListenerHandler == null && value.OnStopViewChangeListenerHandler == null && value.OnTouchSourceImageHandler == null;
		}
	}
}
