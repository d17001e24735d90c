/*
 * Exposes a Java photo-editing object to C# through JNI. IPhotoEditor mirrors the Java
 * PhotoEditor's members, and each Register attribute ties a member to a Java name, a JNI signature
 * and a connector on IPhotoEditorInvoker. Builder wraps the Java PhotoEditor$Builder: its
 * constructor creates the Java object, its fluent setters call Java and return a Builder wrapper,
 * and Build hands back the editor as IPhotoEditor. Save results travel through IOnSaveListener.
 * IOnSaveListenerImplementor turns Java callbacks into C# events carrying SuccessEventArgs or
 * FailureEventArgs, and IOnSaveListenerInvoker lets C# call a listener object that lives in Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor
{
	[Register ("ja/dralazo/photoeditor/PhotoEditor", "", "JA.Dralazo.Photoeditor.IPhotoEditorInvoker")]
	public partial interface IPhotoEditor : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{
		/// <summary>
		/// The getter and setter map to getBrushColor "()I" and setBrushColor "(I)V" in JNI
		/// descriptor notation, so the colour crosses the boundary as a plain 32-bit Java int in
		/// both directions.
		/// </summary>
		int BrushColor {
			[Register ("getBrushColor", "()I", "GetGetBrushColorHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")] get;
			[Register ("setBrushColor", "(I)V", "GetSetBrushColor_IHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")] set;
		}

		/// <summary>
		/// The descriptor "()Ljava/lang/Boolean;" returns a boxed Java Boolean object rather than a
		/// primitive Z, so the C# type is Java.Lang.Boolean and not bool. There is no setter here;
		/// SetBrushDrawingMode is the separate method that takes a bool.
		/// </summary>
		global::Java.Lang.Boolean BrushDrawableMode {
			[Register ("getBrushDrawableMode", "()Ljava/lang/Boolean;", "GetGetBrushDrawableModeHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")] get;
		}

		/// <summary>
		/// Both accessors use the primitive float descriptor F, so no boxing or object wrapper is
		/// involved when reading or writing the size.
		/// </summary>
		float BrushSize {
			[Register ("getBrushSize", "()F", "GetGetBrushSizeHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")] get;
			[Register ("setBrushSize", "(F)V", "GetSetBrushSize_FHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")] set;
		}

		/// <summary>
		/// This property is read-only on this interface. SetBrushEraserSize further down is the
		/// separate method that takes an eraser size value.
		/// </summary>
		float EraserSize {
			[Register ("getEraserSize", "()F", "GetGetEraserSizeHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")] get;
		}

		/// <summary>
		/// The Java getter uses the "is" prefix and the descriptor "()Z", so it maps to a C# bool
		/// property named IsCacheEmpty rather than to a Get method.
		/// </summary>
		bool IsCacheEmpty {
			[Register ("isCacheEmpty", "()Z", "GetIsCacheEmptyHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")] get;
		}

		/// <summary>
		/// The two AddEmoji overloads share one Java name and differ only by JNI signature. For
		/// that reason each connector string encodes the full parameter list, here Typeface plus
		/// String.
		/// </summary>
		[Register ("addEmoji", "(Landroid/graphics/Typeface;Ljava/lang/String;)V", "GetAddEmoji_Landroid_graphics_Typeface_Ljava_lang_String_Handler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void AddEmoji (global::Android.Graphics.Typeface emojiTypeface, string emojiName);

		/// <summary>
		/// This is the overload without a Typeface argument. Its signature "(Ljava/lang/String;)V"
		/// has to stay distinct from the one above, or the two would resolve to the same Java
		/// method.
		/// </summary>
		[Register ("addEmoji", "(Ljava/lang/String;)V", "GetAddEmoji_Ljava_lang_String_Handler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void AddEmoji (string emojiName);

		/// <summary>
		/// The Bitmap is passed as a reference to its Java object, so the Java side works on the
		/// same bitmap instance the caller holds.
		/// </summary>
		[Register ("addImage", "(Landroid/graphics/Bitmap;)V", "GetAddImage_Landroid_graphics_Bitmap_Handler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void AddImage (global::Android.Graphics.Bitmap desiredImage);

		/// <summary>
		/// This is the first of three AddText overloads. This one takes a Typeface, the text and an
		/// int colour, matching "(Landroid/graphics/Typeface;Ljava/lang/String;I)V".
		/// </summary>
		[Register ("addText", "(Landroid/graphics/Typeface;Ljava/lang/String;I)V", "GetAddText_Landroid_graphics_Typeface_Ljava_lang_String_IHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void AddText (global::Android.Graphics.Typeface textTypeface, string text, int colorCodeTextView);

		/// <summary>
		/// This overload omits the Typeface and keeps the text and the int colour.
		/// </summary>
		[Register ("addText", "(Ljava/lang/String;I)V", "GetAddText_Ljava_lang_String_IHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void AddText (string text, int colorCodeTextView);

		/// <summary>
		/// This overload replaces the colour and typeface arguments with a TextStyleBuilder object
		/// that carries the styling.
		/// </summary>
		[Register ("addText", "(Ljava/lang/String;Lja/dralazo/photoeditor/TextStyleBuilder;)V", "GetAddText_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_Handler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void AddText (string text, global::JA.Dralazo.Photoeditor.TextStyleBuilder styleBuilder);

		/// <summary>
		/// The JNI signature "()V" shows that this call takes no arguments and returns nothing.
		/// </summary>
		[Register ("brushEraser", "()V", "GetBrushEraserHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void BrushEraser ();

		/// <summary>
		/// This call takes no arguments and returns nothing; the JNI signature is "()V".
		/// </summary>
		[Register ("clearAllViews", "()V", "GetClearAllViewsHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void ClearAllViews ();

		/// <summary>
		/// ClearHelperBox is declared separately from ClearAllViews and maps to its own Java
		/// method, clearHelperBox.
		/// </summary>
		[Register ("clearHelperBox", "()V", "GetClearHelperBoxHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void ClearHelperBox ();

		/// <summary>
		/// The EditText overloads take the existing View to change as their first argument. The
		/// remaining arguments mirror the matching AddText overloads: Typeface, text and colour in
		/// this case.
		/// </summary>
		[Register ("editText", "(Landroid/view/View;Landroid/graphics/Typeface;Ljava/lang/String;I)V", "GetEditText_Landroid_view_View_Landroid_graphics_Typeface_Ljava_lang_String_IHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void EditText (global::Android.Views.View view, global::Android.Graphics.Typeface textTypeface, string inputText, int colorCode);

		/// <summary>
		/// This overload takes the View, the text and an int colour, with no Typeface.
		/// </summary>
		[Register ("editText", "(Landroid/view/View;Ljava/lang/String;I)V", "GetEditText_Landroid_view_View_Ljava_lang_String_IHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void EditText (global::Android.Views.View view, string inputText, int colorCode);

		/// <summary>
		/// This overload styles the edited text through a TextStyleBuilder instead of a colour
		/// code.
		/// </summary>
		[Register ("editText", "(Landroid/view/View;Ljava/lang/String;Lja/dralazo/photoeditor/TextStyleBuilder;)V", "GetEditText_Landroid_view_View_Ljava_lang_String_Lja_dralazo_photoeditor_TextStyleBuilder_Handler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void EditText (global::Android.Views.View view, string inputText, global::JA.Dralazo.Photoeditor.TextStyleBuilder styleBuilder);

		/// <summary>
		/// The "()Z" descriptor means redo reports its outcome as a Java boolean, which arrives
		/// here as a C# bool.
		/// </summary>
		[Register ("redo", "()Z", "GetRedoHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		bool Redo ();

		/// <summary>
		/// This method returns void. The bitmap is delivered later through the IOnSaveBitmap
		/// callback object, so the caller must keep that callback alive until Java invokes it.
		/// </summary>
		[Register ("saveAsBitmap", "(Lja/dralazo/photoeditor/OnSaveBitmap;)V", "GetSaveAsBitmap_Lja_dralazo_photoeditor_OnSaveBitmap_Handler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void SaveAsBitmap (global::JA.Dralazo.Photoeditor.IOnSaveBitmap onSaveBitmap);

		/// <summary>
		/// This overload adds a SaveSettings argument before the callback. The callback type stays
		/// the same as in the shorter overload.
		/// </summary>
		[Register ("saveAsBitmap", "(Lja/dralazo/photoeditor/SaveSettings;Lja/dralazo/photoeditor/OnSaveBitmap;)V", "GetSaveAsBitmap_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_OnSaveBitmap_Handler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void SaveAsBitmap (global::JA.Dralazo.Photoeditor.SaveSettings saveSettings, global::JA.Dralazo.Photoeditor.IOnSaveBitmap onSaveBitmap);

		/// <summary>
		/// The listener type is the nested IOnSaveListener declared in this file. Its Java name
		/// PhotoEditor$OnSaveListener uses "$" because it is a nested type in Java.
		/// </summary>
		[Register ("saveAsFile", "(Ljava/lang/String;Lja/dralazo/photoeditor/PhotoEditor$OnSaveListener;)V", "GetSaveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_Handler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void SaveAsFile (string imagePath, global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListener onSaveListener);

		/// <summary>
		/// The nullable annotations on saveSettings and onSaveListener only affect C# nullability
		/// analysis. The JNI signature is unchanged by them.
		/// </summary>
		[Register ("saveAsFile", "(Ljava/lang/String;Lja/dralazo/photoeditor/SaveSettings;Lja/dralazo/photoeditor/PhotoEditor$OnSaveListener;)V", "GetSaveAsFile_Ljava_lang_String_Lja_dralazo_photoeditor_SaveSettings_Lja_dralazo_photoeditor_PhotoEditor_OnSaveListener_Handler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void SaveAsFile (string imagePath, global::JA.Dralazo.Photoeditor.SaveSettings? saveSettings, global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListener? onSaveListener);

		/// <summary>
		/// This is the bool counterpart to the read-only BrushDrawableMode property above. It
		/// passes a primitive Z rather than a boxed Boolean.
		/// </summary>
		[Register ("setBrushDrawingMode", "(Z)V", "GetSetBrushDrawingMode_ZHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void SetBrushDrawingMode (bool brushDrawingMode);

		/// <summary>
		/// This passes a float descriptor F, matching the type of the read-only EraserSize
		/// property.
		/// </summary>
		[Register ("setBrushEraserSize", "(F)V", "GetSetBrushEraserSize_FHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void SetBrushEraserSize (float brushEraserSize);

		/// <summary>
		/// The two SetFilterEffect overloads are told apart only by their argument class,
		/// CustomEffect here and PhotoFilter below.
		/// </summary>
		[Register ("setFilterEffect", "(Lja/dralazo/photoeditor/CustomEffect;)V", "GetSetFilterEffect_Lja_dralazo_photoeditor_CustomEffect_Handler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void SetFilterEffect (global::JA.Dralazo.Photoeditor.CustomEffect customEffect);

		/// <summary>
		/// This overload takes a PhotoFilter and maps to setFilterEffect with a PhotoFilter
		/// signature.
		/// </summary>
		[Register ("setFilterEffect", "(Lja/dralazo/photoeditor/PhotoFilter;)V", "GetSetFilterEffect_Lja_dralazo_photoeditor_PhotoFilter_Handler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void SetFilterEffect (global::JA.Dralazo.Photoeditor.PhotoFilter filterType);

		/// <summary>
		/// The listener is handed to Java as an object reference, so it must be a Java-backed
		/// IOnPhotoEditorListener.
		/// </summary>
		[Register ("setOnPhotoEditorListener", "(Lja/dralazo/photoeditor/OnPhotoEditorListener;)V", "GetSetOnPhotoEditorListener_Lja_dralazo_photoeditor_OnPhotoEditorListener_Handler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void SetOnPhotoEditorListener (global::JA.Dralazo.Photoeditor.IOnPhotoEditorListener onPhotoEditorListener);

		/// <summary>
		/// The Obsolete attribute makes any C# call to SetOpacity raise an obsolete warning
		/// carrying the text "deprecated". The call still maps to setOpacity "(I)V".
		/// </summary>
		[Obsolete ("deprecated")]
		[Register ("setOpacity", "(I)V", "GetSetOpacity_IHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void SetOpacity (int opacity);

		/// <summary>
		/// The ShapeBuilder type lives in the nested Java package shape, which is why its
		/// descriptor is Lja/dralazo/photoeditor/shape/ShapeBuilder.
		/// </summary>
		[Register ("setShape", "(Lja/dralazo/photoeditor/shape/ShapeBuilder;)V", "GetSetShape_Lja_dralazo_photoeditor_shape_ShapeBuilder_Handler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		void SetShape (global::JA.Dralazo.Photoeditor.Shape.ShapeBuilder shapeBuilder);

		/// <summary>
		/// This is the counterpart to Redo and also returns the Java boolean result as a C# bool.
		/// </summary>
		[Register ("undo", "()Z", "GetUndoHandler:JA.Dralazo.Photoeditor.IPhotoEditorInvoker, PhotoEditor")]
		bool Undo ();

		// Metadata.xml XPath class reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']"
		[global::Android.Runtime.Register ("ja/dralazo/photoeditor/PhotoEditor$Builder", DoNotGenerateAcw=true)]
		public sealed partial class Builder : global::Java.Lang.Object {
			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/field[@name='clipSourceImage']"
			[Register ("clipSourceImage")]
			public bool ClipSourceImage {
				// The getter reads the Java field directly through JNI instead of calling a Java
				// method. The key "clipSourceImage.Z" joins the field name and its type
				// descriptor, and both must match the Java declaration.
				get {
					return _members.InstanceFields.GetBooleanValue ("clipSourceImage.Z", this);
				}
				set {
					// This writes the Java field directly and skips any logic that
					// SetClipSourceImage below might run in Java.
					_members.InstanceFields.SetValue ("clipSourceImage.Z", this, value);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/field[@name='deleteView']"
			[Register ("deleteView")]
			public global::Android.Views.View? DeleteView {
				// Reading an object field returns a local JNI reference. GetObject with
				// TransferLocalRef hands that reference to the returned wrapper, and a null field
				// gives a null wrapper.
				get {
					const string __id = "deleteView.Landroid/view/View;";
					var __v = _members.InstanceFields.GetObjectValue (__id, this);
					return global::Java.Lang.Object.GetObject<global::Android.Views.View> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
				// ToLocalJniHandle creates a local reference for the value, or zero for null. The
				// finally block deletes it once the field has been stored, because the Java field
				// keeps its own reference, and this also runs if SetValue throws.
				set {
					const string __id = "deleteView.Landroid/view/View;";
					var native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new global::Java.Interop.JniObjectReference (native_value));
					} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/field[@name='drawingView']"
			[Register ("drawingView")]
			public global::JA.Dralazo.Photoeditor.DrawingView? DrawingView {
				// This works the same way as DeleteView, but the field descriptor names the
				// DrawingView class, so the wrapper is created as DrawingView.
				get {
					const string __id = "drawingView.Lja/dralazo/photoeditor/DrawingView;";
					var __v = _members.InstanceFields.GetObjectValue (__id, this);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.DrawingView> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
				// The local reference made for the new value is released in finally, whether or
				// not the field write succeeds.
				set {
					const string __id = "drawingView.Lja/dralazo/photoeditor/DrawingView;";
					var native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new global::Java.Interop.JniObjectReference (native_value));
					} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/field[@name='emojiTypeface']"
			[Register ("emojiTypeface")]
			public global::Android.Graphics.Typeface? EmojiTypeface {
				// This reads the emojiTypeface field as a local reference and transfers it into a
				// Typeface wrapper.
				get {
					const string __id = "emojiTypeface.Landroid/graphics/Typeface;";
					var __v = _members.InstanceFields.GetObjectValue (__id, this);
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
				// The stored value is the one SetDefaultEmojiTypeface also takes. Writing here
				// bypasses that Java method.
				set {
					const string __id = "emojiTypeface.Landroid/graphics/Typeface;";
					var native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new global::Java.Interop.JniObjectReference (native_value));
					} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/field[@name='imageView']"
			[Register ("imageView")]
			public global::Android.Widget.ImageView? ImageView {
				// The field descriptor "Landroid/widget/ImageView;" has to match the Java field's
				// declared type exactly, or the field lookup fails.
				get {
					const string __id = "imageView.Landroid/widget/ImageView;";
					var __v = _members.InstanceFields.GetObjectValue (__id, this);
					return global::Java.Lang.Object.GetObject<global::Android.Widget.ImageView> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
				// This passes a temporary local reference to SetValue and deletes it afterwards,
				// the same pattern as the other object fields.
				set {
					const string __id = "imageView.Landroid/widget/ImageView;";
					var native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new global::Java.Interop.JniObjectReference (native_value));
					} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/field[@name='isTextPinchScalable']"
			[Register ("isTextPinchScalable")]
			public bool IsTextPinchScalable {
				// This is a primitive boolean field read by name and the Z descriptor. It backs
				// the flag that SetPinchTextScalable also takes.
				get {
					return _members.InstanceFields.GetBooleanValue ("isTextPinchScalable.Z", this);
				}
				// Writing this field directly changes the Java flag without returning a Builder
				// for chaining.
				set {
					_members.InstanceFields.SetValue ("isTextPinchScalable.Z", this, value);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/field[@name='textTypeface']"
			[Register ("textTypeface")]
			public global::Android.Graphics.Typeface? TextTypeface {
				// The textTypeface field is read the same way as emojiTypeface, using its own
				// field name in the key.
				get {
					const string __id = "textTypeface.Landroid/graphics/Typeface;";
					var __v = _members.InstanceFields.GetObjectValue (__id, this);
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
				// The temporary local reference is released in finally so repeated assignments do
				// not fill the JNI local reference table.
				set {
					const string __id = "textTypeface.Landroid/graphics/Typeface;";
					var native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue (__id, this, new global::Java.Interop.JniObjectReference (native_value));
					} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}
			/// <summary>
			/// This returns the JNI class handle held by _members. The new modifier hides the base
			/// class member of the same name.
			/// </summary>
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// This constructor wraps an existing Java object and is what GetObject can use when
			/// Java returns a Builder, as the fluent setters below do.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			// Metadata.xml XPath constructor reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/constructor[@name='PhotoEditor.Builder' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='ja.dralazo.photoeditor.PhotoEditorView']]"
			[Register (".ctor", "(Landroid/content/Context;Lja/dralazo/photoeditor/PhotoEditorView;)V", "")]
			public unsafe Builder (global::Android.Content.Context? context, global::JA.Dralazo.Photoeditor.PhotoEditorView? photoEditorView) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The base constructor is called with a zero handle. This guard skips creating a
				// new Java object if a handle is already attached by the time this body runs.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// The two constructor arguments are packed on the stack. A null context or
					// view becomes IntPtr.Zero, which Java receives as null.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue ((photoEditorView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) photoEditorView).Handle);
					// StartCreateInstance allocates the Java object and SetHandle ties it to this
					// wrapper. Only then does FinishCreateInstance run the Java constructor, so
					// the order of these three calls matters.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lja/dralazo/photoeditor/PhotoEditorView;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lja/dralazo/photoeditor/PhotoEditorView;)V", this, __args);
				} finally {
					// KeepAlive holds both managed wrappers reachable until the JNI calls are
					// done, so their Java handles cannot be released while Java still uses them.
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (photoEditorView);
				}
			}

			/// <summary>
			/// The property wraps the Java getContext and setContext methods. Both are invoked
			/// nonvirtually, so they always run the Builder's own Java implementation.
			/// </summary>
			public unsafe global::Android.Content.Context? Context {
				// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/method[@name='getContext' and count(parameter)=0]"
				[Register ("getContext", "()Landroid/content/Context;", "")]
				get {
					const string __id = "getContext.()Landroid/content/Context;";
			
					// Passing null as the argument list matches the zero-argument descriptor
					// "()Landroid/content/Context;".
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/method[@name='setContext' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
				[Register ("setContext", "(Landroid/content/Context;)V", "")]
				set {
					// A null value is passed to Java as a zero handle. KeepAlive in finally keeps
					// the wrapper alive for the duration of the call.
					const string __id = "setContext.(Landroid/content/Context;)V";
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
						global::System.GC.KeepAlive (value);
					}
				}
			}

			/// <summary>
			/// This wraps getPhotoEditorView and setPhotoEditorView, the same view that the
			/// constructor also receives.
			/// </summary>
			public unsafe global::JA.Dralazo.Photoeditor.PhotoEditorView? PhotoEditorView {
				// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/method[@name='getPhotoEditorView' and count(parameter)=0]"
				[Register ("getPhotoEditorView", "()Lja/dralazo/photoeditor/PhotoEditorView;", "")]
				get {
					const string __id = "getPhotoEditorView.()Lja/dralazo/photoeditor/PhotoEditorView;";
			
					// The returned local reference is handed to a new or existing PhotoEditorView
					// wrapper with TransferLocalRef.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.PhotoEditorView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/method[@name='setPhotoEditorView' and count(parameter)=1 and parameter[1][@type='ja.dralazo.photoeditor.PhotoEditorView']]"
				[Register ("setPhotoEditorView", "(Lja/dralazo/photoeditor/PhotoEditorView;)V", "")]
				set {
					// The view handle is packed into a single stack argument, with IntPtr.Zero
					// standing for Java null.
					const string __id = "setPhotoEditorView.(Lja/dralazo/photoeditor/PhotoEditorView;)V";
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
						_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
					} finally {
						global::System.GC.KeepAlive (value);
					}
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lja/dralazo/photoeditor/PhotoEditor;", "")]
			public unsafe global::JA.Dralazo.Photoeditor.IPhotoEditor Build ()
			{
				// The Java method returns a PhotoEditor, but the result is requested as
				// IPhotoEditor. That interface's Register attribute names IPhotoEditorInvoker as
				// the wrapper type to use.
				const string __id = "build.()Lja/dralazo/photoeditor/PhotoEditor;";
			
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/method[@name='setClipSourceImage' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setClipSourceImage", "(Z)Lja/dralazo/photoeditor/PhotoEditor$Builder;", "")]
			public unsafe global::JA.Dralazo.Photoeditor.IPhotoEditor.Builder SetClipSourceImage (bool clip)
			{
				// The bool goes straight into the argument slot as a primitive. The Java method
				// returns a Builder, which is wrapped so calls can be chained, for example
				// SetClipSourceImage(true).SetPinchTextScalable(false).Build().
				const string __id = "setClipSourceImage.(Z)Lja/dralazo/photoeditor/PhotoEditor$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (clip);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/method[@name='setDefaultEmojiTypeface' and count(parameter)=1 and parameter[1][@type='android.graphics.Typeface']]"
			[Register ("setDefaultEmojiTypeface", "(Landroid/graphics/Typeface;)Lja/dralazo/photoeditor/PhotoEditor$Builder;", "")]
			public unsafe global::JA.Dralazo.Photoeditor.IPhotoEditor.Builder SetDefaultEmojiTypeface (global::Android.Graphics.Typeface? emojiTypeface)
			{
				// The Typeface handle is passed in, or zero for null. The Builder that Java
				// returns is wrapped for chaining, and KeepAlive protects the argument until the
				// call ends.
				const string __id = "setDefaultEmojiTypeface.(Landroid/graphics/Typeface;)Lja/dralazo/photoeditor/PhotoEditor$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((emojiTypeface == null) ? IntPtr.Zero : ((global::Java.Lang.Object) emojiTypeface).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (emojiTypeface);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/method[@name='setDefaultTextTypeface' and count(parameter)=1 and parameter[1][@type='android.graphics.Typeface']]"
			[Register ("setDefaultTextTypeface", "(Landroid/graphics/Typeface;)Lja/dralazo/photoeditor/PhotoEditor$Builder;", "")]
			public unsafe global::JA.Dralazo.Photoeditor.IPhotoEditor.Builder SetDefaultTextTypeface (global::Android.Graphics.Typeface? textTypeface)
			{
				// This follows the same steps as SetDefaultEmojiTypeface, but targets
				// setDefaultTextTypeface.
				const string __id = "setDefaultTextTypeface.(Landroid/graphics/Typeface;)Lja/dralazo/photoeditor/PhotoEditor$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((textTypeface == null) ? IntPtr.Zero : ((global::Java.Lang.Object) textTypeface).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (textTypeface);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/method[@name='setDeleteView' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
			[Register ("setDeleteView", "(Landroid/view/View;)Lja/dralazo/photoeditor/PhotoEditor$Builder;", "")]
			public unsafe global::JA.Dralazo.Photoeditor.IPhotoEditor.Builder SetDeleteView (global::Android.Views.View? deleteView)
			{
				// This passes the View handle, or zero for null, and wraps the Builder that Java
				// returns.
				const string __id = "setDeleteView.(Landroid/view/View;)Lja/dralazo/photoeditor/PhotoEditor$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((deleteView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) deleteView).Handle);
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (deleteView);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='PhotoEditor.Builder']/method[@name='setPinchTextScalable' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setPinchTextScalable", "(Z)Lja/dralazo/photoeditor/PhotoEditor$Builder;", "")]
			public unsafe global::JA.Dralazo.Photoeditor.IPhotoEditor.Builder SetPinchTextScalable (bool isTextPinchScalable)
			{
				// Like SetClipSourceImage, this takes a primitive bool and needs no KeepAlive,
				// because no managed object is passed.
				const string __id = "setPinchTextScalable.(Z)Lja/dralazo/photoeditor/PhotoEditor$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (isTextPinchScalable);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Every JNI lookup in Builder goes through these members, keyed by the class name
			/// "ja/dralazo/photoeditor/PhotoEditor$Builder". If that string does not match the Java
			/// class, every field and method access here fails.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/PhotoEditor$Builder", typeof (global::JA.Dralazo.Photoeditor.IPhotoEditor.Builder));
		}

		[Register ("ja/dralazo/photoeditor/PhotoEditor$DefaultImpls", DoNotGenerateAcw=true)]
		public sealed partial class DefaultImpls : global::Java.Lang.Object {
			/// <summary>
			/// DefaultImpls wraps the Java class PhotoEditor$DefaultImpls. What is declared for it
			/// here is only the peer plumbing: its class handle, members and threshold overrides.
			/// </summary>
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// This gives the Java.Lang.Object base the peer members of
				// PhotoEditor$DefaultImpls.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// This is the JNI class handle of PhotoEditor$DefaultImpls, the same handle that
				// class_ref returns.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				// This is the managed DefaultImpls type recorded in _members.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// This constructor wraps an existing Java DefaultImpls handle together with the given
			/// ownership mode.
			/// </summary>
			internal DefaultImpls (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			/// <summary>
			/// These peer members are keyed by the JNI name of the nested DefaultImpls class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/PhotoEditor$DefaultImpls", typeof (global::JA.Dralazo.Photoeditor.IPhotoEditor.DefaultImpls));
		}

		public partial class FailureEventArgs : global::System.EventArgs {

			/// <summary>
			/// This holds the Java exception passed to OnFailure. It can be null when Java reported
			/// a null exception, because the invoker forwards it unchecked.
			/// </summary>
			private global::Java.Lang.Exception exception;
			/// <summary>
			/// The constructor stores the reference as given; no copy or check is made.
			/// </summary>
			public FailureEventArgs (global::Java.Lang.Exception exception)
			{
				this.exception = exception;
			}

			/// <summary>
			/// This exposes the stored Java exception to event handlers.
			/// </summary>
			public global::Java.Lang.Exception Exception {
				get { return exception; }
			}
		}

		public partial class SuccessEventArgs : global::System.EventArgs {

			/// <summary>
			/// This holds the saved image path passed to OnSuccess.
			/// </summary>
			private string imagePath;
			/// <summary>
			/// The constructor stores the path exactly as it arrived from Java.
			/// </summary>
			public SuccessEventArgs (string imagePath)
			{
				this.imagePath = imagePath;
			}

			/// <summary>
			/// This exposes the path to handlers of the success event.
			/// </summary>
			public string ImagePath {
				get { return imagePath; }
			}
		}

		[Register ("mono/ja/dralazo/photoeditor/PhotoEditor_OnSaveListenerImplementor")]
		internal sealed partial class IOnSaveListenerImplementor : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListener {

			/// <summary>
			/// This object is passed as the sender argument to both event handlers.
			/// </summary>
			object sender;

			/// <summary>
			/// This creates a Java object of the registered class
			/// mono/ja/dralazo/photoeditor/PhotoEditor_OnSaveListenerImplementor, so Java can call
			/// OnSuccess and OnFailure on a real listener instance.
			/// </summary>
			public unsafe IOnSaveListenerImplementor (object sender)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// If a Java handle is already attached, the constructor returns before creating
				// another Java object. In that case sender is never set.
				if (Handle != IntPtr.Zero)
					return;

				// The "()V" descriptor calls the Java no-argument constructor. The handle is
				// attached between the start and finish steps, as in Builder.
				var __r = JniPeerMembers.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				JniPeerMembers.InstanceMethods.FinishCreateInstance ("()V", this, null);
				// The sender is stored only after the Java object exists.
				this.sender = sender;
			}

			/// <summary>
			/// Each event is backed by a public delegate field. Combining delegates into these
			/// fields adds subscribers.
			/// </summary>
			public global::System.EventHandler<global::JA.Dralazo.Photoeditor.IPhotoEditor.FailureEventArgs> OnFailureHandler;
			public global::System.EventHandler<global::JA.Dralazo.Photoeditor.IPhotoEditor.SuccessEventArgs> OnSuccessHandler;
			/// <summary>
			/// The field is copied to a local before the null check, so a handler removed between
			/// the check and the call cannot cause a null invocation.
			/// </summary>
			public void OnFailure (global::Java.Lang.Exception exception)
			{
				var __h = OnFailureHandler;
				if (__h != null)
					__h (sender, new global::JA.Dralazo.Photoeditor.IPhotoEditor.FailureEventArgs (exception));
			}

			/// <summary>
			/// The same copy-then-check pattern delivers the saved path to OnSuccessHandler,
			/// wrapped in SuccessEventArgs.
			/// </summary>
			public void OnSuccess (string imagePath)
			{
				var __h = OnSuccessHandler;
				if (__h != null)
					__h (sender, new global::JA.Dralazo.Photoeditor.IPhotoEditor.SuccessEventArgs (imagePath));
			}

			/// <summary>
			/// This returns true only when both handler fields are null. Adding either handler
			/// makes it false.
			/// </summary>
			internal static bool __IsEmpty (global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListenerImplementor value)
			{
				return value.OnFailureHandler == null && value.OnSuccessHandler == null;
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='PhotoEditor.OnSaveListener']"
		[global::Android.Runtime.Register ("ja/dralazo/photoeditor/PhotoEditor$OnSaveListener", "", "JA.Dralazo.Photoeditor.IPhotoEditor/IOnSaveListenerInvoker")]
		public partial interface IOnSaveListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='PhotoEditor.OnSaveListener']/method[@name='onFailure' and count(parameter)=1 and parameter[1][@type='java.lang.Exception']]"
			[Register ("onFailure", "(Ljava/lang/Exception;)V", "GetOnFailure_Ljava_lang_Exception_Handler:JA.Dralazo.Photoeditor.IPhotoEditor/IOnSaveListenerInvoker, PhotoEditor")]
			void OnFailure (global::Java.Lang.Exception exception);

			// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/interface[@name='PhotoEditor.OnSaveListener']/method[@name='onSuccess' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("onSuccess", "(Ljava/lang/String;)V", "GetOnSuccess_Ljava_lang_String_Handler:JA.Dralazo.Photoeditor.IPhotoEditor/IOnSaveListenerInvoker, PhotoEditor")]
			void OnSuccess (string imagePath);
		}

		[global::Android.Runtime.Register ("ja/dralazo/photoeditor/PhotoEditor$OnSaveListener", DoNotGenerateAcw=true)]
		internal partial class IOnSaveListenerInvoker : global::Java.Lang.Object, global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListener {
			/// <summary>
			/// These peer members are keyed by the Java interface name PhotoEditor$OnSaveListener
			/// and the managed invoker type.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/PhotoEditor$OnSaveListener", typeof (global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListenerInvoker));

			/// <summary>
			/// This is the JNI class of the OnSaveListener interface. Validate uses it to check
			/// incoming handles.
			/// </summary>
			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// This gives the Java.Lang.Object base the members registered for the
				// OnSaveListener interface.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// This returns the per-instance class_ref, the concrete Java class of the wrapped
				// object, rather than the interface class.
				get { return class_ref; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				// This reports the managed invoker type recorded in _members.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// This is a global reference to the wrapped object's runtime class. It is created in
			/// the constructor, used for method lookups, and released in Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// This looks up or creates the managed wrapper for a Java OnSaveListener handle with
			/// the given ownership mode.
			/// </summary>
			public static new global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListener> (handle, transfer);
			}

			/// <summary>
			/// This runs before the base constructor stores the handle. A handle whose object is
			/// not an OnSaveListener, such as a java.lang.String, throws InvalidCastException
			/// naming java.lang.String as the source type.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "ja.dralazo.photoeditor.PhotoEditor.OnSaveListener"));
				return handle;
			}

			/// <summary>
			/// The global class reference is deleted and zeroed before the base is disposed. A
			/// second Dispose then finds zero and skips the delete.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// The handle is checked by Validate and then passed on. GetObjectClass returns a local
			/// reference, which is promoted to a global one so it outlives the current JNI frame,
			/// and the local is then freed.
			/// </summary>
			public IOnSaveListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref  = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// This caches the native callback delegate for onFailure. It is static, so it is
			/// shared by all instances.
			/// </summary>
			static Delegate? cb_onFailure_Ljava_lang_Exception_;
			/// <summary>
			/// The delegate is built the first time Java asks for it and reused afterwards. The
			/// method name matches the connector string in the Register attribute on
			/// IOnSaveListener.OnFailure.
			/// </summary>
			static Delegate GetOnFailure_Ljava_lang_Exception_Handler ()
			{
				if (cb_onFailure_Ljava_lang_Exception_ == null)
					cb_onFailure_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnFailure_Ljava_lang_Exception_);
				return cb_onFailure_Ljava_lang_Exception_;
			}

			/// <summary>
			/// Java calls this entry point. Both handles are wrapped with DoNotTransfer because JNI
			/// still owns the references it passed in.
			/// </summary>
			static void n_OnFailure_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_exception)
			{
				global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListener __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Java.Lang.Exception? exception = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_exception, JniHandleOwnership.DoNotTransfer);
				// The "!" only silences nullable warnings. A null exception from Java reaches
				// OnFailure as null.
				__this.OnFailure (exception!);
			}

			/// <summary>
			/// This caches the JNI method id per instance. It stays zero until the first OnFailure
			/// call.
			/// </summary>
			IntPtr id_onFailure_Ljava_lang_Exception_;
			/// <summary>
			/// The method id is looked up on class_ref the first time and reused afterwards. The
			/// exception's Java handle is passed as the single argument.
			/// </summary>
			public unsafe void OnFailure (global::Java.Lang.Exception exception)
			{
				if (id_onFailure_Ljava_lang_Exception_ == IntPtr.Zero)
					id_onFailure_Ljava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "onFailure", "(Ljava/lang/Exception;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (exception);
				JNIEnv.CallVoidMethod  (Handle, id_onFailure_Ljava_lang_Exception_, __args);
			}

			/// <summary>
			/// This caches the native callback delegate for onSuccess in the same way as the
			/// onFailure one.
			/// </summary>
			static Delegate? cb_onSuccess_Ljava_lang_String_;
			/// <summary>
			/// The delegate is created lazily, once, and its name matches the connector on
			/// IOnSaveListener.OnSuccess.
			/// </summary>
			static Delegate GetOnSuccess_Ljava_lang_String_Handler ()
			{
				if (cb_onSuccess_Ljava_lang_String_ == null)
					cb_onSuccess_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnSuccess_Ljava_lang_String_);
				return cb_onSuccess_Ljava_lang_String_;
			}

			/// <summary>
			/// This is the entry point Java calls with the saved path. JNIEnv.GetString copies the
			/// Java string into a C# string without taking ownership of the reference.
			/// </summary>
			static void n_OnSuccess_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_imagePath)
			{
				global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListener __this = global::Java.Lang.Object.GetObject<global::JA.Dralazo.Photoeditor.IPhotoEditor.IOnSaveListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? imagePath = JNIEnv.GetString (native_imagePath, JniHandleOwnership.DoNotTransfer);
				// A null path from Java is passed through as null despite the "!" annotation.
				__this.OnSuccess (imagePath!);
			}

			/// <summary>
			/// This caches the onSuccess method id per instance, filled on first use.
			/// </summary>
			IntPtr id_onSuccess_Ljava_lang_String_;
			/// <summary>
			/// The C# path is turned into a new Java string local reference and passed as the only
			/// argument. The local reference is deleted after the call, since Java no longer needs
			/// it from this frame.
			/// </summary>
			public unsafe void OnSuccess (string imagePath)
			{
				if (id_onSuccess_Ljava_lang_String_ == IntPtr.Zero)
					id_onSuccess_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onSuccess", "(Ljava/lang/String;)V");
				IntPtr native_imagePath = JNIEnv.NewString (imagePath);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_imagePath);
				JNIEnv.CallVoidMethod  (Handle, id_onSuccess_Ljava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_imagePath);
			}
		}
	}
}
