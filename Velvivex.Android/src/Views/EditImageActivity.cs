/*
 * Lets the user draw, add text, erase or apply filters on a photo, then saves the result over the
 * image service's photo file and returns it to the caller. OnCreate sets the layout and then calls
 * Init, which finds the views, puts the tool and filter adapters into horizontal lists, loads the
 * bitmap and builds the photo editor. The tool adapter, the filter adapter, the properties sheet
 * and the editor all call back into this activity, which forwards each choice to the shared editor
 * and updates the current-tool label. Done starts an asynchronous save. OnSuccess returns
 * Result.Ok and finishes, OnFailure shows a toast and keeps the screen open, and both hide the
 * progress indicator.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Velvivex.Android.Controls;
using Velvivex.Android.Extensions;
using Velvivex.Android.Services;
using Velvivex.Android.Views.Fragments;
using Velvivex.Core;
using Velvivex.Core.Services;
using JA.Dralazo.Photoeditor;
using MvvmCross;
using Java.Lang;
using Exception = Java.Lang.Exception;

namespace Velvivex.Android.Views
{
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateHidden)]
    public class EditImageActivity : FragmentActivity, IOnPhotoEditorListener, View.IOnClickListener, EditingToolsAdapter.IOnItemSelected, FilterViewAdapter.IFilterListener, PropertiesBSFragment.IProperties, IPhotoEditor.IOnSaveListener
    {
        bool mIsFilterVisible;

        PropertiesBSFragment mPropertiesBSFragment;
        EditingToolsAdapter mEditingToolsAdapter;
        FilterViewAdapter mFilterViewAdapter;
        /// <summary>
        /// Built at the end of Init; every tool, filter, undo and save callback goes through this
        /// one editor instance.
        /// </summary>
        IPhotoEditor mPhotoEditor;
        PhotoEditorView mPhotoEditorView;
        TextView mTxtCurrentTool;
        RecyclerView mRvTools;
        RecyclerView mRvFilters;
        private ImageView mBackBtn;
        private CustomTextView mDoneBtn;

        /// <summary>
        /// Starts the editor for a result under request code 1212, so the caller must match that
        /// code in its result handler; Result.Ok is set only after a successful save.
        /// </summary>
        public static void Show(Activity context, string imagePath)
        {
            var intent = new Intent(context, typeof(EditImageActivity));
            intent.PutExtra("ImagePath", imagePath);
            context.StartActivityForResult(intent, 1212);
        }

        /// <summary>
        /// Must run after SetContentView, since every FindViewById here depends on the inflated
        /// activity_edit_image layout.
        /// </summary>
        public void Init()
        {
            mEditingToolsAdapter = new EditingToolsAdapter(this);
            mFilterViewAdapter = new FilterViewAdapter(this);
            mPropertiesBSFragment = new PropertiesBSFragment();
            // Setting this activity as the sheet's Properties sends colour, opacity and size
            // changes to OnColorChanged, OnOpacityChanged and OnBrushSizeChanged.
            mPropertiesBSFragment.Properties = this;

            mPhotoEditorView = FindViewById<PhotoEditorView>(Resource.Id.photoEditorView);
            mTxtCurrentTool = FindViewById<TextView>(Resource.Id.txtCurrentTool);
            mRvTools = FindViewById<RecyclerView>(Resource.Id.rvConstraintTools);
            mRvFilters = FindViewById<RecyclerView>(Resource.Id.rvFilterView);
            mBackBtn = FindViewById<ImageView>(Resource.Id.imgCloseEditor);
            mDoneBtn = FindViewById<CustomTextView>(Resource.Id.imgSaveEditImage);
            mDoneBtn.Font = "fonts/SFUIText-Bold.ttf";

            var llmTools = new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false);
            mRvTools.SetLayoutManager(llmTools);
            mRvTools.SetAdapter(mEditingToolsAdapter);

            var llmFilters = new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false);
            mRvFilters.SetLayoutManager(llmFilters);
            mRvFilters.SetAdapter(mFilterViewAdapter);

            FindViewById<ImageView>(Resource.Id.imgUndo).SetOnClickListener(this);
            FindViewById<ImageView>(Resource.Id.imgRedo).SetOnClickListener(this);

            // The cast to the concrete ImageService is needed to reach PhotoFile; if another
            // IImageService is registered, as yields null and the next line throws.
            var imageService = Mvx.IoCProvider.Resolve<IImageService>() as ImageService;

            // The bitmap is read from the "Images" folder by the photo file's name, and the save
            // below writes back to that file's absolute path.
            Bitmap bitmap = BitmapExtensions.LoadImage(this, "Images", imageService.PhotoFile.Name);
            mPhotoEditorView.Source.SetImageBitmap(bitmap);

            // Pinch-scalable text lets added text labels be resized with two fingers.
            mPhotoEditor = new IPhotoEditor.Builder(this, mPhotoEditorView)
                .SetPinchTextScalable(true)
                .Build();

            // Registering this activity routes taps on existing text back to
            // OnEditTextChangeListener so they can be edited.
            mPhotoEditor.SetOnPhotoEditorListener(this);

            #region events
            // Closing finishes without calling SetResult, so the caller gets Android's default
            // cancelled result.
            mBackBtn.Click += (sender, e) => Finish();

            mDoneBtn.Click += (sender, e) =>
            {
                // Transparency is enabled so transparent areas stay transparent in the saved file
                // instead of being filled.
                SaveSettings saveSettings = new SaveSettings.Builder()
                .SetTransparencyEnabled(true)
                .Build();

                // The save is asynchronous and reports back through OnSuccess or OnFailure on this
                // activity, which is passed as the listener.
                mPhotoEditor.SaveAsFile(imageService.PhotoFile.AbsolutePath, saveSettings, this);
            }; 
            #endregion
        }

        /// <summary>
        /// Gone rather than Invisible, so a hidden filter list also gives up its layout space.
        /// </summary>
        private void ShowFilter(bool isVisible)
        {
            mRvFilters.Visibility = isVisible ? ViewStates.Visible : ViewStates.Gone;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_edit_image);

            Init();
        }

        public void OnAddViewListener(ViewType p0, int p1)
        {
        }

        /// <summary>
        /// p0 is the text view the user tapped, p1 its current text and p2 its colour; the dialog
        /// opens prefilled, and on done the same view is edited in place instead of a new text
        /// being added.
        /// </summary>
        public void OnEditTextChangeListener(View p0, string p1, int p2)
        {
            TextEditorDialogFragment textEditorDialogFragment =
                    TextEditorDialogFragment.Show(this, p1, p2);
            textEditorDialogFragment.OnDone = (string text, int selectedColor) =>
            {
                mPhotoEditor.EditText(p0, text, selectedColor);
                mTxtCurrentTool.SetText(Resource.String.label_text);
            };
        }

        public void OnRemoveViewListener(int p0)
        {
        }

        public void OnRemoveViewListener(ViewType p0, int p1)
        {
        }

        public void OnStartViewChangeListener(ViewType p0)
        {
        }

        public void OnStopViewChangeListener(ViewType p0)
        {
        }

        /// <summary>
        /// Undo and redo share this listener and are told apart only by the view id.
        /// </summary>
        public void OnClick(View v)
        {
            int res = v.Id;
            if (res == Resource.Id.imgUndo)
            {
                mPhotoEditor.Undo();
            }
            else if (res == Resource.Id.imgRedo)
            {
                mPhotoEditor.Redo();
            }
        }

        /// <summary>
        /// Each tool except FILTER hides the filter list, so it stays visible only while filtering.
        /// </summary>
        public void OnToolSelected(ToolType toolType)
        {
            switch (toolType)
            {
                case ToolType.BRUSH:
                    mPhotoEditor.SetBrushDrawingMode(true);
                    // The brush size is reset to 10 each time the brush is picked, replacing any
                    // size set earlier from the properties sheet.
                    mPhotoEditor.BrushSize = 10f;
                    ShowFilter(false);
                    mTxtCurrentTool.SetText(Resource.String.label_brush);
                    // The sheet's class name is used as the fragment tag.
                    mPropertiesBSFragment.Show(SupportFragmentManager, mPropertiesBSFragment.Class.SimpleName);
                    break;
                case ToolType.TEXT:
                    // A new text is added only when the dialog reports done with the chosen text
                    // and colour.
                    TextEditorDialogFragment textEditorDialogFragment = TextEditorDialogFragment.Show(this);
                    ShowFilter(false);
                    textEditorDialogFragment.OnDone = (string text, int selectedColor) =>
                    {
                        mPhotoEditor.AddText(text, selectedColor);
                        mTxtCurrentTool.SetText(Resource.String.label_text);
                    };
                    break;
                case ToolType.ERASER:
                    mPhotoEditor.BrushEraser();
                    ShowFilter(false);
                    mTxtCurrentTool.SetText(Resource.String.label_eraser);
                    break;
                // Choosing the filter tool only shows the list; the editor mode is left as it was
                // until a filter is picked in OnFilterSelected.
                case ToolType.FILTER:
                    mTxtCurrentTool.SetText(Resource.String.label_filter);
                    ShowFilter(true);
                    break;
            }
        }

        public void OnFilterSelected(PhotoFilter photoFilter)
        {
            mPhotoEditor.SetFilterEffect(photoFilter);
        }

        /// <summary>
        /// Any change on the properties sheet sets the label back to brush, since the sheet only
        /// adjusts brush settings.
        /// </summary>
        public void OnColorChanged(int colorCode)
        {
            mPhotoEditor.BrushColor = colorCode;
            mTxtCurrentTool.SetText(Resource.String.label_brush);
        }

        public void OnOpacityChanged(int opacity)
        {
            mPhotoEditor.SetOpacity(opacity);
            mTxtCurrentTool.SetText(Resource.String.label_brush);
        }

        public void OnBrushSizeChanged(int brushSize)
        {
            mPhotoEditor.BrushSize = brushSize;
            mTxtCurrentTool.SetText(Resource.String.label_brush);
        }

        /// <summary>
        /// On failure the activity stays open, so the user can try to save again.
        /// </summary>
        public void OnFailure(Exception p0)
        {
            Toast.MakeText(this, "Failed to save Image", ToastLength.Short).Show();
            Mvx.IoCProvider.Resolve<IProgressService>().HideProgress();
        }

        /// <summary>
        /// The result is set before Finish so it reaches the caller that started this activity with
        /// Show.
        /// </summary>
        public void OnSuccess(string p0)
        {
            SetResult(Result.Ok);
            Finish();
            Mvx.IoCProvider.Resolve<IProgressService>().HideProgress();
        }

        public void OnTouchSourceImage(MotionEvent e)
        {
        }
    }
}
