// Stand-in for Syncfusion.Maui.Charts.SfCartesianChart: a chart that keeps its title, axes, series
// and legend. It is not drawn: on Android (ToPlatform) it becomes a column of text views, the
// licence notice first (no licence is ever accepted here, see SyncfusionLicenseProvider), then the
// title, the axis titles and each visible series with its points, which the device prints.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Widget;
using Syncfusion.Licensing;

namespace Syncfusion.Maui.Charts
{
    public class SfCartesianChart : Microsoft.Maui.Controls.View
    {
        public object Title { get; set; }
        public List<CartesianSeries> Series { get; } = new List<CartesianSeries>();
        public List<ChartAxis> XAxes { get; } = new List<ChartAxis>();
        public List<ChartAxis> YAxes { get; } = new List<ChartAxis>();
        public ChartLegend Legend { get; set; }

        internal override Android.Views.View CreatePlatformView(Context context)
        {
            var view = new LinearLayout(context) { Orientation = Orientation.Vertical };
            if (!IsVisible)
                return view;
            var lines = new List<string> { SyncfusionLicenseProvider.LicenseMessage, Title?.ToString() };
            lines.AddRange(XAxes.Concat(YAxes).Where(a => a.IsVisible).Select(a => a.Title?.Text));
            foreach (var series in Series.Where(s => s.IsVisible))
                lines.Add(series.Label + ": " + string.Join(", ", series.Points.Select(p => p.Key + " " + p.Value.ToString(CultureInfo.InvariantCulture))));
            foreach (var line in lines.Where(l => !string.IsNullOrEmpty(l)))
                view.AddView(new TextView(context) { Text = line });
            return view;
        }
    }
}
