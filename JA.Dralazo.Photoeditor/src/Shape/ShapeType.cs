/*
 * Binds the Java ShapeType interface and its five nested classes, Arrow, Brush, Line, Oval and
 * Rectangle, each a Java.Lang.Object that implements IShapeType. Arrow is the only one with public
 * constructors: one takes no arguments and one takes an ArrowPointerLocation, which
 * PointerLocation later reads back from Java. Brush, Line, Oval and Rectangle are reached through
 * Instance, which reads their Java class's static INSTANCE field on each access. Every nested
 * class keeps its own static JniPeerMembers for its JNI class name, which its constructors, method
 * calls and field reads use, and reports that class through class_ref, ThresholdClass and
 * ThresholdType.
 */
using System;
using Android.Runtime;

#pragma warning disable 1591

namespace JA.Dralazo.Photoeditor.Shape {

	// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor.shape']/interface[@abstract='true' and @visibility='public' and @name='ShapeType']"
	[global::Android.Runtime.Register ("ja/dralazo/photoeditor/shape/ShapeType", "", "JA.Dralazo.Photoeditor.Shape.IShapeTypeInvoker")]
	public partial interface IShapeType : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		// Metadata.xml XPath class reference: path="/api/package[@name='ja.dralazo.photoeditor.shape']/interface[@abstract='true' and @visibility='public' and @name='ShapeType']/class[@abstract='false' and @visibility='public' and @name='Arrow']"
		[global::Android.Runtime.Register ("ja/dralazo/photoeditor/shape/ShapeType$Arrow", DoNotGenerateAcw=true)]
		public sealed partial class Arrow : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.Shape.IShapeType {

			/// <summary>
			/// Peer members for the Java class ShapeType$Arrow, through which both constructors and
			/// PointerLocation find their Java members.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("ja/dralazo/photoeditor/shape/ShapeType$Arrow", typeof (global::JA.Dralazo.Photoeditor.Shape.IShapeType.Arrow));

			/// <summary>
			/// Hides the inherited class_ref and returns the Arrow Java class handle held by
			/// _members.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returns the static _members, so all Arrow instances share one set of resolved Java
			/// members.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// ThresholdClass and ThresholdType give the Java.Lang.Object base the Java class and
			/// managed type this binding stands for.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Arrow object; transfer says whether this wrapper now owns the
			/// reference.
			/// </summary>
			internal Arrow (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='ja.dralazo.photoeditor.shape']/interface[@abstract='true' and @visibility='public' and @name='ShapeType']/class[@abstract='false' and @visibility='public' and @name='Arrow']/constructor[@name='ShapeType.Arrow' and count(parameter)=0]"
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Arrow ()
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns at once when a Java peer is already attached, so no second Java object
				// is made.
				if (Handle != IntPtr.Zero)
					return;

				// Creates the Java Arrow through its no-argument constructor ()V; null stands for
				// the empty argument list.
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// SetHandle must run before FinishCreateInstance: it binds the new Java object to
				// this wrapper and takes over the local reference that creation returned.
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='ja.dralazo.photoeditor.shape']/interface[@abstract='true' and @visibility='public' and @name='ShapeType']/class[@abstract='false' and @visibility='public' and @name='Arrow']/constructor[@name='ShapeType.Arrow' and count(parameter)=1 and parameter[1][@type='ja.dralazo.photoeditor.shape.ArrowPointerLocation']]"
			[global::Android.Runtime.Register (".ctor", "(Lja/dralazo/photoeditor/shape/ArrowPointerLocation;)V", "")]
			public unsafe Arrow (global::JA.Dralazo.Photoeditor.Shape.ArrowPointerLocation? pointerLocation)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same guard as in the no-argument constructor: an attached peer ends construction
				// here.
				if (Handle != IntPtr.Zero)
					return;

				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					// A null pointerLocation is passed as a null JNI reference instead of being
					// dereferenced.
					__args [0] = new global::Java.Interop.JniArgumentValue ((pointerLocation == null) ? IntPtr.Zero : ((global::Java.Lang.Object) pointerLocation).Handle);
					// Same start, bind, finish order as above, with the ArrowPointerLocation
					// signature so the one-argument Java constructor is chosen.
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("(Lja/dralazo/photoeditor/shape/ArrowPointerLocation;)V", ((object) this).GetType (), __args);
					SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lja/dralazo/photoeditor/shape/ArrowPointerLocation;)V", this, __args);
				} finally {
					// Keeps pointerLocation reachable until the Java constructor is done with its
					// handle.
					global::System.GC.KeepAlive (pointerLocation);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor.shape']/interface[@abstract='true' and @visibility='public' and @name='ShapeType']/class[@abstract='false' and @visibility='public' and @name='Arrow']/method[@name='getPointerLocation' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getPointerLocation", "()Lja/dralazo/photoeditor/shape/ArrowPointerLocation;", "")]
			public unsafe global::JA.Dralazo.Photoeditor.Shape.ArrowPointerLocation? PointerLocation {
				get {
					// Key for getPointerLocation: the method name, a dot, then a JNI signature
					// with no arguments that returns an ArrowPointerLocation.
					const string __id = "getPointerLocation.()Lja/dralazo/photoeditor/shape/ArrowPointerLocation;";

					// Nonvirtual call with no arguments; Arrow is sealed, so no managed subclass
					// can change which method runs.
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// GetObject wraps the returned reference and takes over that local reference;
					// the property type is nullable.
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.Shape.ArrowPointerLocation> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='ja.dralazo.photoeditor.shape']/interface[@abstract='true' and @visibility='public' and @name='ShapeType']/class[@abstract='false' and @visibility='public' and @name='Brush']"
		[global::Android.Runtime.Register ("ja/dralazo/photoeditor/shape/ShapeType$Brush", DoNotGenerateAcw=true)]
		public sealed partial class Brush : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.Shape.IShapeType {

			/// <summary>
			/// Peer members for ShapeType$Brush; Instance reads its static field through them.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("ja/dralazo/photoeditor/shape/ShapeType$Brush", typeof (global::JA.Dralazo.Photoeditor.Shape.IShapeType.Brush));

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor.shape']/interface[@abstract='true' and @visibility='public' and @name='ShapeType']/class[@abstract='false' and @visibility='public' and @name='Brush']/field[@name='INSTANCE']"
			[global::Android.Runtime.Register ("INSTANCE")]
			public static global::JA.Dralazo.Photoeditor.Shape.IShapeType.Brush Instance {
				// Each get does a fresh JNI read of the static INSTANCE field, typed as
				// ShapeType$Brush in the key below.
				get {
					const string __id = "INSTANCE.Lja/dralazo/photoeditor/shape/ShapeType$Brush;";
			
					// GetObjectValue finds the field by that name-and-type key and returns a local
					// reference.
					global::Java.Interop.JniObjectReference __result = _members.StaticFields.GetObjectValue (__id);
					// TransferLocalRef gives that local reference to the returned wrapper, which
					// then owns it.
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.Shape.IShapeType.Brush> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Returns the Brush Java class handle from _members, hiding the inherited class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// No public constructor is declared; a Brush is obtained from Instance or by wrapping
			/// a Java reference with this constructor.
			/// </summary>
			internal Brush (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='ja.dralazo.photoeditor.shape']/interface[@abstract='true' and @visibility='public' and @name='ShapeType']/class[@abstract='false' and @visibility='public' and @name='Line']"
		[global::Android.Runtime.Register ("ja/dralazo/photoeditor/shape/ShapeType$Line", DoNotGenerateAcw=true)]
		public sealed partial class Line : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.Shape.IShapeType {

			/// <summary>
			/// Peer members for ShapeType$Line; Line follows the Brush layout, with only the JNI
			/// class name and managed type changed.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("ja/dralazo/photoeditor/shape/ShapeType$Line", typeof (global::JA.Dralazo.Photoeditor.Shape.IShapeType.Line));

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor.shape']/interface[@abstract='true' and @visibility='public' and @name='ShapeType']/class[@abstract='false' and @visibility='public' and @name='Line']/field[@name='INSTANCE']"
			[global::Android.Runtime.Register ("INSTANCE")]
			public static global::JA.Dralazo.Photoeditor.Shape.IShapeType.Line Instance {
				// Reads the Line INSTANCE field from Java on every get rather than storing it on
				// the managed side.
				get {
					const string __id = "INSTANCE.Lja/dralazo/photoeditor/shape/ShapeType$Line;";
			
					// The returned local reference is taken over by the wrapper on the next line.
					global::Java.Interop.JniObjectReference __result = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.Shape.IShapeType.Line> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Line object; transfer decides who owns the reference.
			/// </summary>
			internal Line (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='ja.dralazo.photoeditor.shape']/interface[@abstract='true' and @visibility='public' and @name='ShapeType']/class[@abstract='false' and @visibility='public' and @name='Oval']"
		[global::Android.Runtime.Register ("ja/dralazo/photoeditor/shape/ShapeType$Oval", DoNotGenerateAcw=true)]
		public sealed partial class Oval : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.Shape.IShapeType {

			/// <summary>
			/// Peer members for ShapeType$Oval, shared by Instance and the overrides below.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("ja/dralazo/photoeditor/shape/ShapeType$Oval", typeof (global::JA.Dralazo.Photoeditor.Shape.IShapeType.Oval));

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor.shape']/interface[@abstract='true' and @visibility='public' and @name='ShapeType']/class[@abstract='false' and @visibility='public' and @name='Oval']/field[@name='INSTANCE']"
			[global::Android.Runtime.Register ("INSTANCE")]
			public static global::JA.Dralazo.Photoeditor.Shape.IShapeType.Oval Instance {
				// Same fresh static-field read as Brush and Line, keyed on INSTANCE with the
				// ShapeType$Oval type.
				get {
					const string __id = "INSTANCE.Lja/dralazo/photoeditor/shape/ShapeType$Oval;";
			
					global::Java.Interop.JniObjectReference __result = _members.StaticFields.GetObjectValue (__id);
					// The wrapper takes ownership of the local reference from the field read.
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.Shape.IShapeType.Oval> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// The Oval Java class handle from _members; new hides the inherited class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Handle-wrapping constructor; Oval declares no public constructor, so instances come
			/// from Instance or from Java references.
			/// </summary>
			internal Oval (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='ja.dralazo.photoeditor.shape']/interface[@abstract='true' and @visibility='public' and @name='ShapeType']/class[@abstract='false' and @visibility='public' and @name='Rectangle']"
		[global::Android.Runtime.Register ("ja/dralazo/photoeditor/shape/ShapeType$Rectangle", DoNotGenerateAcw=true)]
		public sealed partial class Rectangle : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.Shape.IShapeType {

			/// <summary>
			/// Peer members for ShapeType$Rectangle, with the same layout as Oval.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("ja/dralazo/photoeditor/shape/ShapeType$Rectangle", typeof (global::JA.Dralazo.Photoeditor.Shape.IShapeType.Rectangle));

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor.shape']/interface[@abstract='true' and @visibility='public' and @name='ShapeType']/class[@abstract='false' and @visibility='public' and @name='Rectangle']/field[@name='INSTANCE']"
			[global::Android.Runtime.Register ("INSTANCE")]
			public static global::JA.Dralazo.Photoeditor.Shape.IShapeType.Rectangle Instance {
				// Reads the Java static INSTANCE field of type ShapeType$Rectangle anew on each
				// get.
				get {
					const string __id = "INSTANCE.Lja/dralazo/photoeditor/shape/ShapeType$Rectangle;";
			
					// GetObjectValue returns a local reference that the next line hands to the
					// wrapper with TransferLocalRef.
					global::Java.Interop.JniObjectReference __result = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.Shape.IShapeType.Rectangle> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// The Rectangle Java class handle, taken from _members.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports the Rectangle Java class and managed type to the base class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Rectangle object; transfer states who owns the reference.
			/// </summary>
			internal Rectangle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
