// Stand-in for the series types of Syncfusion.Maui.Charts (CartesianSeries, ColumnSeries,
// CartesianDataLabelSettings, ChartDataLabelStyle): a series keeps its settings and reads its points
// from ItemsSource through XBindingPath / YBindingPath.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.Charts
{
    /// <summary>
    /// Series keep their chart settings as plain properties, and Points reads each ItemsSource
    /// item's properties named by XBindingPath and YBindingPath by reflection, with x as text and y
    /// as an invariant-culture double (0 when missing).
    /// </summary>
    public abstract class CartesianSeries
    {
        public object ItemsSource { get; set; }
        public string Label { get; set; }
        public string XBindingPath { get; set; }
        public string YBindingPath { get; set; }
        public bool EnableTooltip { get; set; }
        public Brush Fill { get; set; }
        public bool ShowDataLabels { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool IsVisibleOnLegend { get; set; } = true;
        public CartesianDataLabelSettings DataLabelSettings { get; set; }

        /// <summary>Each item's x value and y value, in the order of ItemsSource.</summary>
        public List<KeyValuePair<string, double>> Points
        {
            get
            {
                var points = new List<KeyValuePair<string, double>>();
                foreach (var item in ItemsSource as IEnumerable ?? new object[0])
                    points.Add(new KeyValuePair<string, double>(Read(item, XBindingPath)?.ToString(),
                        System.Convert.ToDouble(Read(item, YBindingPath) ?? 0, CultureInfo.InvariantCulture)));
                return points;
            }
        }

        private static object Read(object item, string path) => path == null ? null : item?.GetType().GetProperty(path)?.GetValue(item);
    }

    public class ColumnSeries : CartesianSeries
    {
        public double Width { get; set; } = 0.8;
        public double Spacing { get; set; }
    }

    public class CartesianDataLabelSettings
    {
        public ChartDataLabelStyle LabelStyle { get; set; }
    }

    public class ChartDataLabelStyle
    {
        public double Angle { get; set; }
    }
}
