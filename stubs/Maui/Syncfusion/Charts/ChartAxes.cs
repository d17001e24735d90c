// Stand-in for the axis types of Syncfusion.Maui.Charts (ChartAxis, CategoryAxis, NumericalAxis,
// ChartAxisTitle, NumericalPadding): what the app sets on them is kept.
namespace Syncfusion.Maui.Charts
{
    public abstract class ChartAxis
    {
        public bool IsVisible { get; set; } = true;
        public ChartAxisTitle Title { get; set; }
    }

    public class CategoryAxis : ChartAxis
    {
        public bool ArrangeByIndex { get; set; } = true;
    }

    public class NumericalAxis : ChartAxis
    {
        public NumericalPadding RangePadding { get; set; }
    }

    public enum NumericalPadding
    {
        Auto,
        Additional,
    }

    public class ChartAxisTitle
    {
        public string Text { get; set; }
    }

    public class ChartLegend
    {
        public bool IsVisible { get; set; }
    }
}
