/*
 * Shows job statistics for a chosen period as a four-series column chart. Init fills the
 * Daily/Monthly/Weekly list, selects the first entry and runs the view model's date-type command.
 * It then loads the accessible route and the work types for that route. DrawChart runs whenever
 * the view model raises a change for JobStatistics. It turns a MAUI chart into a native view and
 * swaps it into the chart frame. Touching the route field forces its dropdown and the soft
 * keyboard open.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Velvivex.Core;
using Velvivex.Core.ViewModels;
using Microsoft.Maui.Platform;
using MvvmCross.Platforms.Android.Binding.Views;
using Syncfusion.Maui.Charts;
using System.ComponentModel;

namespace Velvivex.Android.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateHidden, LaunchMode = LaunchMode.SingleTop)]
    public class JobSummaryView : BaseView<JobSummaryViewModel>
    {
        /// <summary>
        /// These three strings are the date-type list items, the values matched by both title
        /// helpers, and the words placed into the chart title and X-axis title, so they must stay
        /// identical across all three uses.
        /// </summary>
        private const string daily = "Daily";
        private const string monthly = "Monthly";
        private const string weekly = "Weekly";
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Init runs after base.OnCreate so that the layout set in OnViewModelSet is in place
            // for its FindViewById lookups.
            Init();
        }

        /// <summary>
        /// Declared async void and not awaited by OnCreate, so OnCreate returns before the route
        /// and work-type loads finish, and any exception from them is not seen by the caller.
        /// </summary>
        public async void Init()
        {
            ViewModel.IsEditable = true;
            // The handler is attached before the date-type command and the loads run, so any
            // JobStatistics change they raise reaches DrawChart.
            ViewModel.PropertyChanged += ViewModelPropertyChanged;

            var spinnerDateType = FindViewById<MvxSpinner>(Resource.Id.spinner_date_type);
            if (spinnerDateType != null)
            {
                // The list is only built when the spinner exists in the layout; without it,
                // SelectedDateType stays unset and the chart titles fall back to empty strings.
                ViewModel.DateTypeText = new MvvmCross.ViewModels.MvxObservableCollection<string>()
                {
                    daily,
                    monthly,
                    weekly
                };
                if (ViewModel.DateTypeText != null && ViewModel.DateTypeText.Count > 0)
                {
                    // The first entry, Daily, becomes the initial selection, and the command is
                    // run with it as though the user had picked it.
                    ViewModel.SelectedDateType = ViewModel.DateTypeText[0];
                    ViewModel.DateTypeItemClickCommand.Execute(ViewModel.SelectedDateType);
                }
            }

            // The work types depend on the route, so they are requested only after the accessible
            // route has loaded; with no selected route, an empty ObjectID is passed.
            await ViewModel.GetAccessibleRoute();
            if (ViewModel.SelectedRoute != null)
            {
                await ViewModel.GetTypeOfWorks(ViewModel.SelectedRoute.ObjectID);
            }
            else
            {
                await ViewModel.GetTypeOfWorks(string.Empty);
            }

            var autocomplete = FindViewById<MvxAutoCompleteTextView>(Resource.Id.jsv_route);
            if (autocomplete != null)
            {
                autocomplete.Touch += RouteTouch;
            }
        }

        /// <summary>
        /// Acts only on the initial Down event of a touch, so a single tap triggers the command,
        /// cursor placement, dropdown and keyboard once, not again on move or up events.
        /// </summary>
        private void RouteTouch(object? sender, View.TouchEventArgs e)
        {
            if (e.Event?.Action == MotionEventActions.Down)
            {
                this.ViewModel.FirstTouchCommand?.Execute(null);
                MvxAutoCompleteTextView editText = (MvxAutoCompleteTextView)sender;

                // With existing text the cursor goes to the end of it, for example after position
                // 5 for a five-character route. An empty field is instead given focus so that
                // typing can begin.
                if(editText.Text.Length > 0)
                    editText.SetSelection(editText.Text.Length);
                else
                    editText.RequestFocus();

                editText?.ShowDropDown();
                // ShowSoftInput and ToggleSoftInput are both called with the Forced flag to bring
                // up the keyboard for the field.
                InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
                inputMethodManager.ShowSoftInput(editText, ShowFlags.Forced);
                inputMethodManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
            }
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // The content view is set here, during the view-model hookup, not in OnCreate; Init's
            // lookups depend on it.
            SetContentView(Resource.Layout.job_summary_view);
        }

        public void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only JobStatistics changes redraw the chart; a change to SelectedDateType alone does
            // not refresh the titles until new statistics arrive.
            if (e.PropertyName == nameof(ViewModel.JobStatistics))
            {
                DrawChart();
            }
        }

        private void DrawChart()
        {
            // A null or empty JobStatistics leaves the frame untouched, so any chart drawn earlier
            // stays on screen.
            var parentLayout = FindViewById<FrameLayout>(Resource.Id.job_summary_frame_chart);
            if (parentLayout != null)
            {
                if (ViewModel?.JobStatistics != null && ViewModel.JobStatistics.Count > 0)
                {
                    // A new chart is built on every redraw, not updated in place, so each redraw
                    // starts with no series or axes left from before.
                    var chart = new SfCartesianChart();
                    chart.Series.Clear();
                    // The title follows the selected date type; Weekly gives "Weekly Job
                    // Statistics", and an unrecognised or null type gives an empty title.
                    chart.Title = SffChartTitle(ViewModel.SelectedDateType);
                    chart.BackgroundColor = Microsoft.Maui.Graphics.Color.FromRgb(255, 255, 255);
                    chart.HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill;
                    chart.VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Fill;

                    // ArrangeByIndex is false, so categories are placed by their Name values
                    // rather than by item position.
                    var primaryXAxis = new CategoryAxis()
                    {
                        IsVisible = true,
                        ArrangeByIndex = false,
                        Title = new ChartAxisTitle()
                        {
                            Text = SffChartAxisTitle(ViewModel.SelectedDateType)
                        }
                    };
                    var primaryYAxis = new NumericalAxis()
                    {
                        IsVisible = true,
                        RangePadding = NumericalPadding.Additional,
                        Title = new ChartAxisTitle()
                        {
                            Text = "Total Number of Jobs Scheduled"
                        }
                    };

                    chart.XAxes.Add(primaryXAxis);
                    chart.YAxes.Add(primaryYAxis);

                    //Total
                    var totalSeries = new ColumnSeries
                    {
                        ItemsSource = ViewModel.JobStatistics,
                        Label = "Total",
                        XBindingPath = "Name",
                        YBindingPath = "Total",
                        EnableTooltip = true,
                        Width = 0.8,
                        Spacing = 0.1,
                        Fill = new Microsoft.Maui.Controls.SolidColorBrush(Microsoft.Maui.Graphics.Color.FromRgb(68, 114, 196)),
                        ShowDataLabels = true,
                        IsVisible = true,
                        IsVisibleOnLegend = true,
                        DataLabelSettings = new CartesianDataLabelSettings()
                        {
                            LabelStyle = new ChartDataLabelStyle()
                            {
                                Angle = 0
                            }
                        }
                    };

                    //In Progress
                    var inprogressSeries = new ColumnSeries
                    {
                        ItemsSource = ViewModel.JobStatistics,
                        Label = "In Progress",
                        XBindingPath = "Name",
                        YBindingPath = "InProgress",
                        EnableTooltip = true,
                        Width = 0.8,
                        Spacing = 0.1,
                        Fill = new Microsoft.Maui.Controls.SolidColorBrush(Microsoft.Maui.Graphics.Color.FromRgb(237, 125, 48)),
                        ShowDataLabels = true,
                        IsVisible = true,
                        IsVisibleOnLegend = true,
                        DataLabelSettings = new CartesianDataLabelSettings()
                        {
                            LabelStyle = new ChartDataLabelStyle()
                            {
                                Angle = 0
                            }
                        }
                    };

                    //OMS
                    var omsSeries = new ColumnSeries
                    {
                        ItemsSource = ViewModel.JobStatistics,
                        Label = "OMS",
                        XBindingPath = "Name",
                        YBindingPath = "OMS",
                        EnableTooltip = true,
                        Width = 0.8,
                        Spacing = 0.1,
                        Fill = new Microsoft.Maui.Controls.SolidColorBrush(Microsoft.Maui.Graphics.Color.FromRgb(165, 165, 165)),
                        ShowDataLabels = true,
                        IsVisible = true,
                        IsVisibleOnLegend = true,
                        DataLabelSettings = new CartesianDataLabelSettings()
                        {
                            LabelStyle = new ChartDataLabelStyle()
                            {
                                Angle = 0
                            }
                        }
                    };

                    //Final End
                    var futureSeries = new ColumnSeries
                    {
                        ItemsSource = ViewModel.JobStatistics,
                        Label = "Final End",
                        XBindingPath = "Name",
                        YBindingPath = "FinalEnd",
                        EnableTooltip = true,
                        Width = 0.8,
                        Spacing = 0.1,
                        Fill = new Microsoft.Maui.Controls.SolidColorBrush(Microsoft.Maui.Graphics.Color.FromRgb(243, 3, 0)),
                        ShowDataLabels = true,
                        IsVisible = true,
                        IsVisibleOnLegend = true,
                        DataLabelSettings = new CartesianDataLabelSettings()
                        {
                            LabelStyle = new ChartDataLabelStyle()
                            {
                                Angle = 0
                            }
                        }
                    };


                    // All four series share the same ItemsSource and bind X to each item's Name. Y
                    // is bound to the Total, InProgress, OMS and FinalEnd properties by name
                    // string, so renaming those properties silently empties a series. They are
                    // added in this order, which sets their side-by-side order and legend order.
                    chart.Series.Add(totalSeries);
                    chart.Series.Add(inprogressSeries);
                    chart.Series.Add(omsSeries);
                    chart.Series.Add(futureSeries);

                    chart.Legend = new ChartLegend() { IsVisible = true };
                    chart.IsVisible = true;

                    // The MAUI chart is converted to a native Android view through the app's MAUI
                    // context for this activity. That view replaces whatever the frame held
                    // before.
                    var nativeView = chart.ToPlatform(MauiProgram.GetMauiContext(this));
                    parentLayout.RemoveAllViews();
                    parentLayout.AddView(nativeView);
                    parentLayout.Invalidate();
                }
            }
        }

        /// <summary>
        /// A switch on a null name matches no case and falls to the default, so null yields an
        /// empty string rather than throwing.
        /// </summary>
        private string SffChartTitle(string name)
        {
            string pattern = "{0} Job Statistics";
            switch (name)
            {
                case daily: return string.Format(pattern, daily);
                case monthly: return string.Format(pattern, monthly);
                case weekly: return string.Format(pattern, weekly);
                default: return (string.Empty);
            }
        }

        /// <summary>
        /// Returns the date-type word itself for the axis title, for example Monthly gives Monthly;
        /// anything else, including null, gives an empty string.
        /// </summary>
        private string SffChartAxisTitle(string? name) =>
            name switch
            {
                daily => daily,
                monthly => monthly,
                weekly => weekly,
                _ => (string.Empty)
            };
    }
}
