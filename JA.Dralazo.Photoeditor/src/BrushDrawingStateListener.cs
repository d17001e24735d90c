/*
 * Wraps a Java object of class ja/dralazo/photoeditor/BrushDrawingStateListener so managed code
 * can call its five Java methods through JNI, and exposes six .NET events that all feed one Java
 * OnPhotoEditorListener slot on that object. Every member finds the Java class and its methods
 * through the shared static _members table. Calls that take an argument build a one-slot argument
 * buffer on the stack, send a null argument as a zero handle, and keep the managed argument alive
 * until Java returns. The events lazily create one IOnPhotoEditorListenerImplementor, install it
 * with SetOnPhotoEditorListener, and uninstall it when IOnPhotoEditorListenerImplementor.__IsEmpty
 * reports it empty.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor;

/// <summary>
/// Binds this type to the named Java class; DoNotGenerateAcw marks that the Java class already
/// exists, so no Java-side wrapper class is made for it.
/// </summary>
[global::Android.Runtime.Register ("ja/dralazo/photoeditor/BrushDrawingStateListener", DoNotGenerateAcw=true)]
public sealed class BrushDrawingStateListener : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.IBrushViewChangeListener {
	/// <summary>
	/// One table per type, shared by every instance; it resolves method ids from the
	/// "name.signature" strings used below and caches them.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/BrushDrawingStateListener", typeof (BrushDrawingStateListener));

	/// <summary>
	/// Hides the base member of the same name and returns the JNI class handle of
	/// BrushDrawingStateListener rather than java.lang.Object.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Overriding this makes base-class calls resolve against this type's table instead of
	/// java.lang.Object's.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// Gives the base class the Java class handle this wrapper is bound to, taken from the same
	/// table.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// Gives the base class the managed type that matches the bound Java class.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// The only constructor, and it is internal, so instances come from the runtime wrapping an
	/// existing Java reference; transfer says whether this wrapper takes over that reference or
	/// leaves it with the caller.
	/// </summary>
	internal BrushDrawingStateListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


	// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='BrushViewChangeListener']/method[@name='onStartDrawing' and count(parameter)=0]"
	[global::Android.Runtime.Register ("onStartDrawing", "()V", "")]
	public unsafe void OnStartDrawing ()
	{
		// The abstract-method invoke dispatches to the Java object's own implementation of the
		// interface method; null is passed because the method has no arguments.
		_members.InstanceMethods.InvokeAbstractVoidMethod ("onStartDrawing.()V", this, null);
	}


	// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='BrushViewChangeListener']/method[@name='onStopDrawing' and count(parameter)=0]"
	[global::Android.Runtime.Register ("onStopDrawing", "()V", "")]
	public unsafe void OnStopDrawing ()
	{
		_members.InstanceMethods.InvokeAbstractVoidMethod ("onStopDrawing.()V", this, null);
	}


	// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='BrushViewChangeListener']/method[@name='onViewAdd' and count(parameter)=1 and parameter[1][@type='ja.dralazo.photoeditor.DrawingView']]"
	[global::Android.Runtime.Register ("onViewAdd", "(Lja/dralazo/photoeditor/DrawingView;)V", "")]
	public unsafe void OnViewAdd (global::JA.Dralazo.Photoeditor.DrawingView? drawingView)
	{
		// The id joins the Java name and the JNI signature: one DrawingView parameter and a void
		// (V) return; _members looks the method up by this exact string.
		const string __id = "onViewAdd.(Lja/dralazo/photoeditor/DrawingView;)V";
		try {
			// The buffer lives on the stack only for this call, so it needs no freeing but must
			// not outlive it.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null view becomes IntPtr.Zero, which Java receives as null; otherwise the view's
			// JNI handle is passed.
			__args [0] = new JniArgumentValue (drawingView == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawingView).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			// Keeps drawingView reachable until Java returns; without it the collector could
			// reclaim the view after its handle was read and release that handle mid-call, and the
			// finally block does this even when the call throws.
			global::System.GC.KeepAlive (drawingView);
		}
	}


	// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='BrushViewChangeListener']/method[@name='onViewRemoved' and count(parameter)=1 and parameter[1][@type='ja.dralazo.photoeditor.DrawingView']]"
	[global::Android.Runtime.Register ("onViewRemoved", "(Lja/dralazo/photoeditor/DrawingView;)V", "")]
	public unsafe void OnViewRemoved (global::JA.Dralazo.Photoeditor.DrawingView? drawingView)
	{
		// Same steps as OnViewAdd, aimed at onViewRemoved; a null view again reaches Java as null.
		const string __id = "onViewRemoved.(Lja/dralazo/photoeditor/DrawingView;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (drawingView == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawingView).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			global::System.GC.KeepAlive (drawingView);
		}
	}


	// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='BrushViewChangeListener']/method[@name='setOnPhotoEditorListener' and count(parameter)=1 and parameter[1][@type='ja.dralazo.photoeditor.OnPhotoEditorListener']]"
	[global::Android.Runtime.Register ("setOnPhotoEditorListener", "(Lja/dralazo/photoeditor/OnPhotoEditorListener;)V", "")]
	public unsafe void SetOnPhotoEditorListener (global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener? onPhotoEditorListener)
	{
		// This is the setter that every event accessor below calls; passing null clears the
		// Java-side listener.
		const string __id = "setOnPhotoEditorListener.(Lja/dralazo/photoeditor/OnPhotoEditorListener;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (onPhotoEditorListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) onPhotoEditorListener).Handle);
			// Nonvirtual invoke runs BrushDrawingStateListener's own setOnPhotoEditorListener
			// directly, without Java's override lookup.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
		} finally {
			global::System.GC.KeepAlive (onPhotoEditorListener);
		}
	}

	/// <summary>
	/// Weak reference to the single implementor shared by all six events; if it is empty or its
	/// target has been collected, the next add builds and installs a new one.
	/// </summary>
	WeakReference? weak_implementor_SetOnPhotoEditorListener;

	/// <summary>
	/// Factory handed to AddEventHandler; the new implementor receives this wrapper as its
	/// constructor argument.
	/// </summary>
	JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor __CreateIOnPhotoEditorListenerImplementor ()
	{
		return new JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor (this);
	}

	/// <summary>
	/// Listener on Add new View to parent
	/// </summary>
	/// <remarks>
	/// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='OnPhotoEditorListener']"
	/// </remarks>
	public event EventHandler<global::JA.Dralazo.Photoeditor.AddViewListenerEventArgs> AddViewListener {
		// If no live implementor is held, AddEventHandler creates one with the factory, installs
		// it through SetOnPhotoEditorListener and stores it in the weak reference, then adds value
		// to that implementor's handler; example: subscribing AddViewListener and then
		// RemoveViewListener makes one implementor and calls the setter once.
		add {
			global::Java.Interop.EventHelper.AddEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor> (
					ref weak_implementor_SetOnPhotoEditorListener,
					__CreateIOnPhotoEditorListenerImplementor,
					SetOnPhotoEditorListener,
					(IOnPhotoEditorListenerImplementor __h) => __h.OnAddViewListenerHandler += value);
		}
		// Subtracts value from the shared implementor; only when __IsEmpty then holds for it is
		// SetOnPhotoEditorListener(null) called and the weak reference cleared, so with
		// EditTextChangeListener still subscribed the Java listener stays installed.
		remove {
			global::Java.Interop.EventHelper.RemoveEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor>(
					ref weak_implementor_SetOnPhotoEditorListener,
					global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor.__IsEmpty,
					__v => SetOnPhotoEditorListener (null),
					(IOnPhotoEditorListenerImplementor __h) => __h.OnAddViewListenerHandler -= value);
		}
	}

	/// <summary>
	/// Listener when text is edit to TextView
	/// </summary>
	/// <remarks>
	/// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='OnPhotoEditorListener']"
	/// </remarks>
	public event EventHandler<global::JA.Dralazo.Photoeditor.EditTextChangeListenerEventArgs> EditTextChangeListener {
		// Shares the implementor and Java listener slot with AddViewListener; only the delegate on
		// the implementor differs.
		add {
			global::Java.Interop.EventHelper.AddEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor> (
					ref weak_implementor_SetOnPhotoEditorListener,
					__CreateIOnPhotoEditorListenerImplementor,
					SetOnPhotoEditorListener,
					(IOnPhotoEditorListenerImplementor __h) => __h.OnEditTextChangeListenerHandler += value);
		}
		// Removal follows the same rule as AddViewListener: the Java listener is cleared only once
		// __IsEmpty holds for the shared implementor.
		remove {
			global::Java.Interop.EventHelper.RemoveEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor>(
					ref weak_implementor_SetOnPhotoEditorListener,
					global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor.__IsEmpty,
					__v => SetOnPhotoEditorListener (null),
					(IOnPhotoEditorListenerImplementor __h) => __h.OnEditTextChangeListenerHandler -= value);
		}
	}

	/// <summary>
	/// Called when any view is remove from parent
	/// </summary>
	/// <remarks>
	/// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='OnPhotoEditorListener']"
	/// </remarks>
	public event EventHandler<global::JA.Dralazo.Photoeditor.RemoveViewListenerEventArgs> RemoveViewListener {
		// Adds to OnRemoveViewListenerHandler on the same implementor as the other events.
		add {
			global::Java.Interop.EventHelper.AddEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor> (
					ref weak_implementor_SetOnPhotoEditorListener,
					__CreateIOnPhotoEditorListenerImplementor,
					SetOnPhotoEditorListener,
					(IOnPhotoEditorListenerImplementor __h) => __h.OnRemoveViewListenerHandler += value);
		}
		// Removing the last handler here does not clear the Java listener while other events on
		// the implementor keep it non-empty.
		remove {
			global::Java.Interop.EventHelper.RemoveEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor>(
					ref weak_implementor_SetOnPhotoEditorListener,
					global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor.__IsEmpty,
					__v => SetOnPhotoEditorListener (null),
					(IOnPhotoEditorListenerImplementor __h) => __h.OnRemoveViewListenerHandler -= value);
		}
	}

	/// <summary>
	/// Called when editing is started by setting drawing mode to true or adding any view to PhotoEditorView
	/// </summary>
	/// <remarks>
	/// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='OnPhotoEditorListener']"
	/// </remarks>
	public event EventHandler<global::JA.Dralazo.Photoeditor.StartViewChangeListenerEventArgs> StartViewChangeListener {
		// Same add path, feeding OnStartViewChangeListenerHandler.
		add {
			global::Java.Interop.EventHelper.AddEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor> (
					ref weak_implementor_SetOnPhotoEditorListener,
					__CreateIOnPhotoEditorListenerImplementor,
					SetOnPhotoEditorListener,
					(IOnPhotoEditorListenerImplementor __h) => __h.OnStartViewChangeListenerHandler += value);
		}
		// Same removal path, guarded by __IsEmpty.
		remove {
			global::Java.Interop.EventHelper.RemoveEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor>(
					ref weak_implementor_SetOnPhotoEditorListener,
					global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor.__IsEmpty,
					__v => SetOnPhotoEditorListener (null),
					(IOnPhotoEditorListenerImplementor __h) => __h.OnStartViewChangeListenerHandler -= value);
		}
	}

	/// <summary>
	/// Called when editing is done when drawing mode is set to false or no any view is added to PhotoEditorView
	/// </summary>
	/// <remarks>
	/// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='OnPhotoEditorListener']"
	/// </remarks>
	public event EventHandler<global::JA.Dralazo.Photoeditor.StopViewChangeListenerEventArgs> StopViewChangeListener {
		// Same add path, feeding OnStopViewChangeListenerHandler.
		add {
			global::Java.Interop.EventHelper.AddEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor> (
					ref weak_implementor_SetOnPhotoEditorListener,
					__CreateIOnPhotoEditorListenerImplementor,
					SetOnPhotoEditorListener,
					(IOnPhotoEditorListenerImplementor __h) => __h.OnStopViewChangeListenerHandler += value);
		}
		// Same removal path, guarded by __IsEmpty.
		remove {
			global::Java.Interop.EventHelper.RemoveEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor>(
					ref weak_implementor_SetOnPhotoEditorListener,
					global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor.__IsEmpty,
					__v => SetOnPhotoEditorListener (null),
					(IOnPhotoEditorListenerImplementor __h) => __h.OnStopViewChangeListenerHandler -= value);
		}
	}

	/// <remarks>
	/// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='OnPhotoEditorListener']"
	/// </remarks>
	public event EventHandler<global::JA.Dralazo.Photoeditor.TouchSourceImageEventArgs> TouchSourceImage {
		// Same add path, feeding OnTouchSourceImageHandler; this event has no summary of its own,
		// and its argument type is TouchSourceImageEventArgs.
		add {
			global::Java.Interop.EventHelper.AddEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor> (
					ref weak_implementor_SetOnPhotoEditorListener,
					__CreateIOnPhotoEditorListenerImplementor,
					SetOnPhotoEditorListener,
					(IOnPhotoEditorListenerImplementor __h) => __h.OnTouchSourceImageHandler += value);
		}
		// Same removal path; this is the last of the six events sharing one Java listener slot.
		remove {
			global::Java.Interop.EventHelper.RemoveEventHandler<global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener, global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor>(
					ref weak_implementor_SetOnPhotoEditorListener,
					global::JA.Dralazo.Photoeditor.IOnPhotoEditorListenerImplementor.__IsEmpty,
					__v => SetOnPhotoEditorListener (null),
					(IOnPhotoEditorListenerImplementor __h) => __h.OnTouchSourceImageHandler -= value);
		}
	}
}
