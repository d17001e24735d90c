/*
 * Hosts a photo editor screen: it loads the image service's photo file into a PhotoEditorView,
 * lets the user draw, erase, add or edit text and apply filters, and saves the result back to that
 * same file. Init wires the tool and filter lists, the undo and redo clicks and the close and done
 * buttons. This activity is the listener for every callback, so tool picks, brush properties and
 * filter picks all come back here and go to the one PhotoEditor. A save ends in OnSuccess, which
 * closes the screen with Ok, or in OnFailure, which shows a toast.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using Android.Views;
using Android.OS;
using JA.Dralazo.Photoeditor;
using Android.Support.V7.Widget;
using velvivex.droid.Controls;
using velvivex.droid.Views.Fragments;
using velvivex.droid.Services;
using velvivex.droid.Extensions;
using Android.Graphics;
using MvvmCross.Platform;
using velvivex.core.Services;
using Android.Support.V4.App;
using velvivex.core;

namespace velvivex.droid.Views
{
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateHidden)]
    public class EditImageActivity : FragmentActivity, IOnPhotoEditorListener,
        View.IOnClickListener, EditingToolsAdapter.IOnItemSelected, FilterViewAdapter.IFilterListener,
        PropertiesBSFragment.IProperties, PhotoEditor.IOnSaveListener
    {
        bool mIsFilterVisible = false;
        PropertiesBSFragment mPropertiesBSFragment;
        EditingToolsAdapter mEditingToolsAdapter;
        FilterViewAdapter mFilterViewAdapter;
        PhotoEditor mPhotoEditor;
        PhotoEditorView mPhotoEditorView;
        TextView mTxtCurrentTool;
        RecyclerView mRvTools, mRvFilters;
        ImageView mBackBtn;
        TextView mDoneBtn;

        /// <summary>
        /// Starts the editor for a result with request code 1212; the caller gets Result.Ok only
        /// after a successful save reaches OnSuccess.
        /// </summary>
        public static void Show(Activity context, string imagePath)
        {
            var analysisIntent = new Intent(context, typeof(EditImageActivity));
            analysisIntent.PutExtra("ImagePath", imagePath);
            context.StartActivityForResult(analysisIntent, 1212);
        }

        /// <summary>
        /// Must run after SetContentView, because every FindViewById here searches the inflated
        /// activity_edit_image layout. The properties sheet gets this activity as its Properties
        /// callback, so brush color, opacity and size changes arrive in the On...Changed methods
        /// below.
        /// </summary>
        public void Init()
        {
            mEditingToolsAdapter = new EditingToolsAdapter(this);
            mFilterViewAdapter = new FilterViewAdapter(this);

            mPropertiesBSFragment = new PropertiesBSFragment();
            mPropertiesBSFragment.Properties = this;

            mPhotoEditorView = FindViewById<PhotoEditorView>(Resource.Id.photoEditorView);
            mTxtCurrentTool = FindViewById<TextView>(Resource.Id.txtCurrentTool);
            mRvTools = FindViewById<RecyclerView>(Resource.Id.rvConstraintTools);
            mRvFilters = FindViewById<RecyclerView>(Resource.Id.rvFilterView);
            mBackBtn = FindViewById<ImageView>(Resource.Id.imgClose);
            mDoneBtn = FindViewById<TextView>(Resource.Id.tvDone);

            //Set Tool Adapter
            LinearLayoutManager toolsLayoutManager = new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false);
            mRvTools.SetLayoutManager(toolsLayoutManager);
            mRvTools.SetAdapter(mEditingToolsAdapter);

            LinearLayoutManager filterLayoutManager = new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false);
            mRvFilters.SetLayoutManager(filterLayoutManager);
            mRvFilters.SetAdapter(mFilterViewAdapter);

            FindViewById<ImageView>(Resource.Id.imgRedo).SetOnClickListener(this);
            FindViewById<ImageView>(Resource.Id.imgUndo).SetOnClickListener(this);

            // The bitmap shown here and the file written on Done are both the image service's
            // PhotoFile, so a successful save overwrites the photo that was loaded.
            IImageService imageService = Mvx.Resolve<IImageService>() as ImageService;
            Bitmap myBitmap = ((Activity)this).LoadImage("Images", imageService.PhotoFile.Name);
            mPhotoEditorView.Source.SetImageBitmap(myBitmap);

            // The editor is built only after the source bitmap is set; all later drawing, text,
            // filter, undo and save calls go through this single instance.
            mPhotoEditor = new PhotoEditor.Builder(this, mPhotoEditorView)
                .SetPinchTextScalable(true) // set flag to make text scalable when pinch
                .Build();

            mPhotoEditor.SetOnPhotoEditorListener(this);

            mBackBtn.Click += delegate {
                this.Finish();
            };

            // SaveAsFile reports back through this activity's IOnSaveListener methods, OnSuccess
            // or OnFailure; transparency is enabled in the save settings.
            mDoneBtn.Click += delegate {
                SaveSettings saveSettings = new SaveSettings.Builder().SetTransparencyEnabled(true).Build();
                mPhotoEditor.SaveAsFile(imageService.PhotoFile.AbsolutePath, saveSettings, this);
            };
        }

        /// <summary>
        /// Gone rather than Invisible, so the hidden filter list takes no layout space; only the
        /// FILTER tool shows it.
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

        #region Photo editor

        public void OnAddViewListener(ViewType p0, int p1)
        {
        }

        /// <summary>
        /// Called when existing text on the photo is chosen for editing: the dialog opens with p1
        /// and p2, and on confirm the returned text and color replace the content of view p0.
        /// </summary>
        public void OnEditTextChangeListener(View p0, string p1, int p2)
        {
            var textEditorDialogFragment = TextEditorDialogFragment.Show(this, p1, p2);
            textEditorDialogFragment.OnDone = (text, color) => {
                mPhotoEditor.EditText(p0, text, color);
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
        /// Only the undo and redo icons register this listener in Init, so any other id falls
        /// through the switch with no effect.
        /// </summary>
        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.imgUndo:
                    mPhotoEditor.Undo();
                    break;

                case Resource.Id.imgRedo:
                    mPhotoEditor.Redo();
                    break;
            }
        }

        public void OnToolSelected(velvivex.droid.Controls.ToolType toolType)
        {
            switch (toolType)
            {
                // Brush size resets to 10 each time this tool is picked, then the properties sheet
                // opens so the user can change color, opacity and size.
                case velvivex.droid.Controls.ToolType.BRUSH:
                    mPhotoEditor.SetBrushDrawingMode(true);
                    mPhotoEditor.BrushSize = 10f;
                    ShowFilter(false);
                    mTxtCurrentTool.SetText(Resource.String.label_brush);
                    mPropertiesBSFragment.Show(SupportFragmentManager, mPropertiesBSFragment.Class.SimpleName);
                    break;

                // Unlike OnEditTextChangeListener, the dialog opens with no text and confirming it
                // adds a new text item rather than editing one.
                case velvivex.droid.Controls.ToolType.TEXT:
                    var textEditorDialogFragment = TextEditorDialogFragment.Show(this);
                    ShowFilter(false);
                    textEditorDialogFragment.OnDone = (text, color) => {
                        mPhotoEditor.AddText(text, color);
                        mTxtCurrentTool.SetText(Resource.String.label_text);
                    };
                    break;

                case velvivex.droid.Controls.ToolType.ERASER:
                    mPhotoEditor.BrushEraser();
                    ShowFilter(false);
                    mTxtCurrentTool.SetText(Resource.String.label_eraser);
                    break;

                // FILTER switches no editor mode; it only reveals the filter list, whose picks
                // arrive in OnFilterSelected.
                case velvivex.droid.Controls.ToolType.FILTER:
                    mTxtCurrentTool.SetText(Resource.String.label_filter);
                    ShowFilter(true);
                    break;
            }
        }

        public void OnFilterSelected(PhotoFilter photoFilter)
        {
            mPhotoEditor.SetFilterEffect(photoFilter);
        }

        public void OnColorChanged(int colorCode)
        {
            mPhotoEditor.BrushColor = colorCode;
            mTxtCurrentTool.SetText(Resource.String.label_brush);
        }

        /// <summary>
        /// Like color and size, opacity comes from the brush properties sheet, so the tool label
        /// goes back to brush.
        /// </summary>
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
        /// The activity stays open after a failed save, so Done can be pressed again.
        /// </summary>
        public void OnFailure(Java.Lang.Exception p0)
        {
            Toast.MakeText(this, "Failed to save Image", ToastLength.Short).Show();
            Mvx.Resolve<IProgressService>().HideProgress();
        }

        public void OnSuccess(string p0)
        {
            // The result is set before Finish so that it is delivered to the caller's request
            // 1212.
            this.SetResult(Result.Ok);
            this.Finish();
            Mvx.Resolve<IProgressService>().HideProgress();
        }

        #endregion
    }
}
