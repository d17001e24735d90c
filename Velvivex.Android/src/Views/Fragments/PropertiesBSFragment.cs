/*
 * A bottom sheet that forwards brush opacity, brush size and colour picks to the IProperties
 * assigned to Properties. OnCreateView inflates the layout. OnViewCreated makes this fragment the
 * listener of both seek bars and of a horizontal colour adapter. Changes are forwarded only while
 * Properties is set; otherwise they are dropped.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.BottomSheet;
using View = Android.Views.View;

namespace Velvivex.Android.Views.Fragments;

public class PropertiesBSFragment : BottomSheetDialogFragment, SeekBar.IOnSeekBarChangeListener, ColorPickerAdapter.IOnColorPickerClickListener
{
    /// <summary>
    /// Android recreates fragments through a public parameterless constructor.
    /// </summary>
    public PropertiesBSFragment()
    {
    }

    /// <summary>
    /// Must be assigned before the user interacts; while it is null, every callback does nothing.
    /// </summary>
    public IProperties? Properties { get; set; }

    public override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
    }

    public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
    {
        // attachToRoot is false because the dialog fragment attaches the returned view itself.
        return inflater.Inflate(Resource.Layout.item_properties_spacebefore, container, false);
    }

    public override void OnViewCreated(View view, Bundle? savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);

        var rvColors = view.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.rvColors)!;
        SeekBar seekbarOpacity = view.FindViewById<SeekBar>(Resource.Id.brushOpacity)!;
        SeekBar seekbarBrushSize = view.FindViewById<SeekBar>(Resource.Id.brushSize)!;

        seekbarOpacity.SetOnSeekBarChangeListener(this);
        seekbarBrushSize.SetOnSeekBarChangeListener(this);

        // Colours scroll in a single horizontal row; HasFixedSize tells the RecyclerView that its
        // size does not depend on the adapter's contents.
        var layoutManager = new AndroidX.RecyclerView.Widget.LinearLayoutManager(Activity!, AndroidX.RecyclerView.Widget.LinearLayoutManager.Horizontal, false);
        rvColors.SetLayoutManager(layoutManager);
        rvColors.HasFixedSize = true;

        var colorPickerAdapter = new ColorPickerAdapter(Activity!, this);
        rvColors.SetAdapter(colorPickerAdapter);
    }

    public void OnProgressChanged(SeekBar? seekBar, int progress, bool fromUser)
    {
        // Both bars share this listener, so the bar's Id chooses the callback. The progress value
        // is passed on unchanged, and fromUser is not checked, so changes made in code are
        // forwarded too.
        if (seekBar!.Id == Resource.Id.brushOpacity)
        {
            if (Properties != null)
            {
                Properties.OnOpacityChanged(progress);
            }
        }
        else if (seekBar!.Id == Resource.Id.brushSize)
        {
            if (Properties != null)
            {
                Properties.OnBrushSizeChanged(progress);
            }
        }
    }

    public void OnStartTrackingTouch(SeekBar? seekBar)
    {
    }

    public void OnStopTrackingTouch(SeekBar? seekBar)
    {
    }

    public void OnColorPickerClickListener(int colorCode)
    {
        if (Properties != null)
        {
            // Picking a colour closes the sheet and then reports the code; with no Properties set,
            // the tap neither closes the sheet nor reports anything.
            Dismiss();
            Properties.OnColorChanged(colorCode);
        }
    }

    public interface IProperties
    {
        void OnColorChanged(int colorCode);
        void OnOpacityChanged(int opacity);
        void OnBrushSizeChanged(int brushSize);
    }
}
