/*
 * A bottom sheet for drawing properties: two seek bars report opacity and brush size, and a row of
 * color swatches reports a chosen color. The fragment is itself the listener for both seek bars
 * and for the swatches. Each change goes through its own callbacks before it is forwarded to the
 * IProperties receiver that the caller sets.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace velvivex.droid.Views.Fragments
{
    [Register("velvivex.droid.Views.Fragments.PropertiesBSFragment")]
    public class PropertiesBSFragment : BottomSheetDialogFragment, SeekBar.IOnSeekBarChangeListener, ColorPickerAdapter.IOnColorPickerClickListener
    {
        /// <summary>
        /// Set this before showing; while it is null, slider moves and swatch taps are ignored.
        /// </summary>
        public IProperties Properties { get; set; }

        public PropertiesBSFragment()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) 
        {
            // attachToRoot is false because the fragment manager adds the returned view.
            return inflater.Inflate(Resource.Layout.fragment_bottom_sheet_properties, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            RecyclerView colorPickerRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.rvColors);

            SeekBar setOpacitySeekBar = view.FindViewById<SeekBar>(Resource.Id.opacitySeekBar);
            SeekBar setBrushSizeSeekBar = view.FindViewById<SeekBar>(Resource.Id.brushSeekBar);
            // Both seek bars share this listener; OnProgressChanged tells them apart by view id.
            setOpacitySeekBar.SetOnSeekBarChangeListener(this);
            setBrushSizeSeekBar.SetOnSeekBarChangeListener(this);

            //RecyclerView
            LinearLayoutManager layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Horizontal, false);
            colorPickerRecyclerView.SetLayoutManager(layoutManager);
            // The list's size does not depend on adapter contents, so RecyclerView can skip
            // re-measuring itself when items change.
            colorPickerRecyclerView.HasFixedSize = true;
            // Passing this makes OnColorPickerClickListener below receive taps; the adapter uses
            // its default palette.
            ColorPickerAdapter colorPickerAdapter = new ColorPickerAdapter(Activity, this);
            colorPickerRecyclerView.SetAdapter(colorPickerAdapter);

        }
        
        public void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            // Progress is forwarded as-is, whether or not fromUser is set. Its range is whatever
            // the layout defines for each bar.
            switch (seekBar.Id)
            {
                case Resource.Id.opacitySeekBar:
                    Properties?.OnOpacityChanged(progress);
                    break;
                case Resource.Id.brushSeekBar:
                    Properties?.OnBrushSizeChanged(progress);
                    break;
            }
        }

        /// <summary>
        /// Required by the listener interface; neither the start nor the end of a drag needs
        /// handling.
        /// </summary>
        public void OnStartTrackingTouch(SeekBar seekBar)
        {
        }

        public void OnStopTrackingTouch(SeekBar seekBar)
        {
        }

        public void OnColorPickerClickListener(int colorCode)
        {
            // The sheet closes on a swatch tap only when a receiver is set, and then reports the
            // color. With no receiver, the tap leaves the sheet open.
            if(Properties != null)
            {
                Dismiss();
                Properties.OnColorChanged(colorCode);
            }
        }

        /// <summary>
        /// Receiver for the sheet's values: the color as a packed int, and opacity and brush size
        /// as raw seek bar progress.
        /// </summary>
        public interface IProperties 
        {
            void OnColorChanged(int colorCode);
            void OnOpacityChanged(int opacity);
            void OnBrushSizeChanged(int brushSize);
        }
    }
}
