// Binding of ja.dralazo.photoeditor.PhotoFilter, in the generator's style (its generated file is missing).
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor {

	[Register ("ja/dralazo/photoeditor/PhotoFilter", DoNotGenerateAcw=true)]
	public sealed partial class PhotoFilter : global::Java.Lang.Enum {

		/// <summary>
		/// Each read fetches the Java static field NONE again instead of caching it. The id is the
		/// field name, a dot, and the enum's JNI type signature, so a name that Java lacks fails at
		/// run time, not at compile time.
		/// </summary>
		[Register ("NONE")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter None {
			get {
				// The text before the dot has to match the Java constant's name exactly, including
				// case and underscores.
				const string __id = "NONE.Lja/dralazo/photoeditor/PhotoFilter;";

				// Returns a local reference to the constant, or a null handle if the field holds
				// null.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// The wrapper takes over the local reference. Properties in this class always go
				// through this fetch-then-wrap pair.
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads the Java constant AUTO_FIX; the managed name is the Pascal-cased form of the
		/// Register name.
		/// </summary>
		[Register ("AUTO_FIX")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter AutoFix {
			get {
				const string __id = "AUTO_FIX.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads BLACK_WHITE; only the Register name and the id string tie this property to Java.
		/// </summary>
		[Register ("BLACK_WHITE")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter BlackWhite {
			get {
				const string __id = "BLACK_WHITE.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads BRIGHTNESS. If the constant is renamed in Java, both the attribute and the id must
		/// change together.
		/// </summary>
		[Register ("BRIGHTNESS")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter Brightness {
			get {
				const string __id = "BRIGHTNESS.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads CONTRAST using the same fetch-and-wrap steps as NONE.
		/// </summary>
		[Register ("CONTRAST")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter Contrast {
			get {
				const string __id = "CONTRAST.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads CROSS_PROCESS; the signature after the dot stays the same for every constant of
		/// this enum.
		/// </summary>
		[Register ("CROSS_PROCESS")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter CrossProcess {
			get {
				const string __id = "CROSS_PROCESS.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads DOCUMENTARY in a fresh JNI field read on each access.
		/// </summary>
		[Register ("DOCUMENTARY")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter Documentary {
			get {
				const string __id = "DOCUMENTARY.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads the Java constant spelled DUE_TONE; the managed name follows that spelling as it
		/// stands.
		/// </summary>
		[Register ("DUE_TONE")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter DueTone {
			get {
				const string __id = "DUE_TONE.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads FILL_LIGHT; the wrapper owns the returned local reference.
		/// </summary>
		[Register ("FILL_LIGHT")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter FillLight {
			get {
				const string __id = "FILL_LIGHT.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads FISH_EYE; a missing field makes the lookup fail when the property is first read.
		/// </summary>
		[Register ("FISH_EYE")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter FishEye {
			get {
				const string __id = "FISH_EYE.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads FLIP_HORIZONTAL, paired with FlipVertical below.
		/// </summary>
		[Register ("FLIP_HORIZONTAL")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter FlipHorizontal {
			get {
				const string __id = "FLIP_HORIZONTAL.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads FLIP_VERTICAL; the id must keep the exact Java field name.
		/// </summary>
		[Register ("FLIP_VERTICAL")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter FlipVertical {
			get {
				const string __id = "FLIP_VERTICAL.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads GRAIN with a fresh static field read each time.
		/// </summary>
		[Register ("GRAIN")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter Grain {
			get {
				const string __id = "GRAIN.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads GRAY_SCALE; the underscore becomes a word break in the managed name.
		/// </summary>
		[Register ("GRAY_SCALE")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter GrayScale {
			get {
				const string __id = "GRAY_SCALE.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads LOMISH; the name is kept as it stands in Java.
		/// </summary>
		[Register ("LOMISH")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter Lomish {
			get {
				const string __id = "LOMISH.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads NEGATIVE through the shared _members lookups.
		/// </summary>
		[Register ("NEGATIVE")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter Negative {
			get {
				const string __id = "NEGATIVE.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads POSTERIZE; the attribute and the id string name the same field.
		/// </summary>
		[Register ("POSTERIZE")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter Posterize {
			get {
				const string __id = "POSTERIZE.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads ROTATE. No angle is involved here, since this is only the enum constant.
		/// </summary>
		[Register ("ROTATE")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter Rotate {
			get {
				const string __id = "ROTATE.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads SATURATE with the same fetch-then-wrap pair as the others.
		/// </summary>
		[Register ("SATURATE")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter Saturate {
			get {
				const string __id = "SATURATE.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads SEPIA; the result is a wrapper around the Java enum object.
		/// </summary>
		[Register ("SEPIA")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter Sepia {
			get {
				const string __id = "SEPIA.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads SHARPEN, and the lookup fails at run time if Java has no such field.
		/// </summary>
		[Register ("SHARPEN")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter Sharpen {
			get {
				const string __id = "SHARPEN.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads TEMPERATURE; like the others, nothing is cached in managed code.
		/// </summary>
		[Register ("TEMPERATURE")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter Temperature {
			get {
				const string __id = "TEMPERATURE.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads TINT via the static field lookups in _members.
		/// </summary>
		[Register ("TINT")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter Tint {
			get {
				const string __id = "TINT.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads VIGNETTE, the last constant bound here.
		/// </summary>
		[Register ("VIGNETTE")]
		public static global::JA.Dralazo.Photoeditor.PhotoFilter Vignette {
			get {
				const string __id = "VIGNETTE.Lja/dralazo/photoeditor/PhotoFilter;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Declared after the properties that use it. That works because static field initializers
		/// run before any static member of the class is accessed, so textual order only matters
		/// among initializers.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/PhotoFilter", typeof (global::JA.Dralazo.Photoeditor.PhotoFilter));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Used with ThresholdType when bindings choose between nonvirtual and virtual calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so the runtime wraps existing Java constants and managed code cannot add new
		/// ones.
		/// </summary>
		internal PhotoFilter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
