/*
 * Shows live measurement values for up to eight channels as line series in a LightningChart XY
 * view, next to a side panel that holds the latest value of each channel. A channel is added
 * through AddChannel, usually from a tree node dropped on the chart. AddChannel checks the
 * channel, creates its series and value panel, recomputes the Y range and returns the delivery
 * parameters that the controller registers. SetMeasurementStartValues and the TimeInterval,
 * ScrollMode and TimeMode setters configure the time axis. UpdateDiagram then appends each batch
 * of values, updates the panels and moves the scroll position and a red marker band. The series
 * and dynamicDataPanels maps are both keyed by channel view id, and every id in an update batch
 * must exist in both.
 */
using Arction.LightningChartUltimate;
using Arction.LightningChartUltimate.Axes;
using Arction.LightningChartUltimate.SeriesXY;
using Arction.LightningChartUltimate.Titles;
using Arction.LightningChartUltimate.Views;
using DE.Velmerix.Interfaces.MeasureDataProvider;
using DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes;
using DE.Velmerix.Library.MeasureDataProvider;
using DE.Velmerix.View.Common;
using DE.Velmerix.View.Data;
using DE.Velmerix.View.Exceptions;
using DE.Velmerix.View.Interfaces;
using DE.Velmerix.View.Logic;
using DE.Velmerix.View.Main;
using DE.Velmerix.View.Objects;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace DE.Velmerix.View.GUI.Controls
{
    /// <summary>
    /// Control that displays the measurement values of up to eight channels in an Arction chart
    /// together with a digital display of the latest values.
    /// </summary>
    public class DiagramControl : UserControl, IDiagramDataUpdatable
    {
        #region Constants

        /// <summary>
        /// Read from the resources once, when the type is initialised. Used for X axis labels in
        /// absolute mode and for the start time label.
        /// </summary>
        public static string AbsoluteTimeLabelFormatString = Properties.Resources.ResourceManager.GetString("TimeFormat");

        /// <summary>
        /// Read from the resources once. Used for the full start date shown in the tooltip of the
        /// start time label.
        /// </summary>
        public static string DateTimeFormatString = Properties.Resources.ResourceManager.GetString("DateFormat");

        /// <summary>
        /// Passed as the first argument of the DataDeliveryProperties that AddChannel builds for
        /// each channel.
        /// </summary>
        public const int ProviderRefreshInterval = 25;

        /// <summary>
        /// Limit on the number of values a channel is expected to deliver across the visible
        /// interval. Above it, the pixel time ratio methods request a nonzero ratio; at or below
        /// it, they return 0.
        /// </summary>
        private const uint MaximumDataPointsPerChannel = 20000;

        /// <summary>
        /// Assigned to the chart's LicenseKey in InitializeArctionControl.
        /// </summary>
        private const string ArctionLicenseKey = "<ARCTION-LICENSE-KEY>";

        /// <summary>
        /// Used with UnitSuffix to build the title; for example, text "Speed" and unit "km/h" give
        /// "Speed [km/h]".
        /// </summary>
        public const string UnitPrefix = " [";

        public const char UnitSuffix = ']';

        public const string FontDefaultFamilyName = "Arial";

        /// <summary>
        /// Caps channelCount in AddChannel and in a device drop. It also sizes the series and panel
        /// maps, and matches the eight keys (1 to 8) of availableChannelColors.
        /// </summary>
        public const int MaximumChannelCount = 8;

        public const float DiagramDefaultFontSize = 10;

        /// <summary>
        /// Turns seconds per pixel into microseconds per pixel in the pixel time ratio methods.
        /// </summary>
        public const int OneMillion = 1000000;

        /// <summary>
        /// Shown by FormatTime in place of a time when the given time is DateTime.MinValue.
        /// </summary>
        public const string NotAvailableShortCut = "N/A";

        /// <summary>
        /// Fixes the culture used to format time labels, so the output does not depend on the
        /// user's regional settings.
        /// </summary>
        public const string EnglishCultureInfo = "en-US";

        /// <summary>
        ///     A divisor to adapt the actual used value to a 0.000 µs to 8.000 µs time format.
        /// </summary>
        public const uint XBandWithDivisor = 1000;

        #endregion

        #region Fields

        // Logger instance for this class
        private static readonly log4net.ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // Culture used for formatting time labels.
        private static readonly CultureInfo CurrentCultureInfo = new CultureInfo(EnglishCultureInfo);

        // Channels of the last drag and drop operation that could not be added, grouped by reason.
        public static Dictionary<NonMatchingChannelStates, List<ChannelBaseType>> _nonMatchingChannels = new Dictionary<NonMatchingChannelStates, List<ChannelBaseType>>();

        // Controller instance of this view.
        private readonly DiagramController diagramController;

        // Diagram Id for identification of the diagram.
        private readonly int diagramId = Singleton<IdentifierManager>.Instance.GetNextDiagramViewId();

        // Instance of Arction control.
        private LightningChartUltimate chart;

        // Diagram's drag box in which the dragging started.
        private Rectangle dragBox;

        // Diagram properties.
        private DiagramProperties diagramProperties;

        // Count of channels that are currently in relation with this diagram.
        private int channelCount;

        // Map to identify if a channel is already added. Key = Physical channel id, Value = Channel view id
        private Dictionary<string, int> physicalChannelConsumerMap;

        // Text of the diagram.
        private string diagramText;

        // Unit of all channels of the diagram.
        private string diagramUnit;

        // Annotation text of the first vertical axis.
        private string diagramComment;

        // Minimum value of the first vertical axis.
        private double minimumDisplayRange;

        // Maximum value of the first vertical axis.
        private double maximumDisplayRange;

        // Map of the series objects.
        private Dictionary<int, PointLineSeries> series;

        // Minimum value of the horizontal time axis.
        private DateTime minimumXAxisValue;

        // Maximum value of the horizontal time axis.
        private DateTime maximumXAxisValue;

        // Start time of the measurement.
        private DateTime measurementStartTime;

        /// <summary>
        /// Added to each value's tick count after it is divided by 1000, and the sum is multiplied
        /// by 10 into DateTime ticks. Ten DateTime ticks make one microsecond, so the offset is
        /// counted in microseconds.
        /// </summary>
        private uint measurementStartOffset;

        // Start time of the measurement in values format;
        public double measurementStartTimeSeconds;

        // Latest x axis value
        private double latestXValue;

        /// <summary>
        ///     A dictionary for synchronized dynamic data panels.
        /// </summary>
        private Dictionary<int, DynamicDataPanel> dynamicDataPanels;

        // All available colors of the diagram's channel data series.
        private Dictionary<int, Color> availableChannelColors;

        // A color of one of the predefined brushes is set to a series while creating a line series.
        private Color currentChannelColor;

        // Instance of parent form LorvaToForm;
        private LorvaToForm parentForm;

        // Flag that indicates if the empty digital display is enabled.
        private bool enableDigitalDisplay;

        // Flag that indicates if the legend should be shown not shown.
        private bool showLegend;

        // Scroll mode of the diagram.
        private ScrollModeType scrollMode;

        // Time interval of the diagram.
        private TimeIntervalType timeInterval;

        // Current time mode of the digram.
        private TimeModeType timeMode;

        // A band without data that shows the empty area of a chart that is not coverd by series yet.
        private Band xBand;

        // Width of the Band in time intervall.
        private double xBandWidth;

        // An offset that must be subtracted from a start time to clear the time part from days upwards.
        private TimeSpan timeOffset;

        /// <summary>
        /// Container that owns the tooltip; it is disposed in Dispose.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Panel1 holds the digital display and Panel2 holds the chart. Collapsing Panel1 hides the
        /// digital display.
        /// </summary>
        private SplitContainer splitContainer;

        /// <summary>
        /// Three rows: an empty 20 px top row, the channel panel list filling the middle, and a 25
        /// px row for the start time.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel;

        /// <summary>
        /// Shows a channel's display name over its value label, and the full start date over the
        /// start time label.
        /// </summary>
        private ToolTip toolTip;

        /// <summary>
        /// Holds one DynamicDataPanel per channel, in the order the channels were added.
        /// </summary>
        private FlowLayoutPanel flowLayoutPanel;

        /// <summary>
        /// Hosts relativeStartTimeLabel in the bottom row of the table.
        /// </summary>
        private FlowLayoutPanel startTimeFlowLayoutPanel;

        /// <summary>
        /// Shows "Start: ..." in relative time mode. It is emptied and hidden in absolute mode.
        /// </summary>
        private System.Windows.Forms.Label relativeStartTimeLabel;

        #endregion

        #region Enums

        /// <summary>
        /// Keys of _nonMatchingChannels. chart_DragDrop files each rejected channel of a device
        /// drop under one of these reasons.
        /// </summary>
        public enum NonMatchingChannelStates
        {
            ChannelAlreadyExist = 0,
            ChannelHasWrongUnit = 1,
            MaximumCountOfChannelsReached = 2
        }

        #endregion

        #region Delegates and Events

        /// <summary>
        /// Static event, so subscribers hear every diagram instance; the sender identifies which
        /// diagram raised it. The other three events below work the same way.
        /// </summary>
        public static event EventHandler<EventArgs> ChannelAddedEvent;

        public static event EventHandler<EventArgs> ChannelRemovedEvent;

        public static event EventHandler<EventArgs> MinimumDisplayRangeChangedEvent;

        public static event EventHandler<EventArgs> MaximumDisplayRangeChangedEvent;

        #endregion

        #region Event Handling

        private void OnChannelAdded()
        {
            // The null-conditional call makes this a no-op when nothing is subscribed. The other
            // three raisers below behave the same way.
            ChannelAddedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void OnChannelRemoved()
        {
            ChannelRemovedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void OnMinimumDisplayRangeChangedEvent()
        {
            MinimumDisplayRangeChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void OnMaximumDisplayRangeChangedEvent()
        {
            MaximumDisplayRangeChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Properties

        public Dictionary<int, PointLineSeries> Series => series;

        public FlowLayoutPanel FlowLayoutPanel => flowLayoutPanel;

        public SplitContainer SplitContainer => splitContainer;

        public TableLayoutPanel TableLayoutPanel => tableLayoutPanel;

        public string DiagramText
        {
            get => diagramText;
            set => diagramText = value;
        }

        public string DiagramUnit
        {
            get => diagramUnit;
            set => diagramUnit = value;
        }

        public string DiagramComment
        {
            get => diagramComment;
            set => diagramComment = value;
        }

        /// <summary>
        /// The setter writes both the field and the chart's first Y axis, but raises no event.
        /// CalculateAndSetNewYAxisProperties raises the range events after setting both bounds.
        /// </summary>
        public double MinimumDisplayRange
        {
            get => minimumDisplayRange;
            set
            {
                minimumDisplayRange = value;
                chart.BeginUpdate();
                chart.ViewXY.YAxes[0].Minimum = value;
                chart.EndUpdate();
            }
        }

        /// <summary>
        /// Same as MinimumDisplayRange, but for the upper bound of the first Y axis.
        /// </summary>
        public double MaximumDisplayRange
        {
            get => maximumDisplayRange;
            set
            {
                maximumDisplayRange = value;
                chart.BeginUpdate();
                chart.ViewXY.YAxes[0].Maximum = value;
                chart.EndUpdate();
            }
        }

        public DiagramProperties DiagramProperties
        {
            get => diagramProperties;
            set => diagramProperties = value;
        }

        public LightningChartUltimate Chart => chart;

        /// <summary>
        /// Reads the channel map in diagramProperties rather than channelCount. The device drop
        /// relies on it for its unit check.
        /// </summary>
        public bool HasChannels => diagramProperties.ChannelPropertiesMap.Count > 0;

        public Dictionary<string, int> PhysicalChannelConsumerMap => physicalChannelConsumerMap;

        public int ChannelCount
        {
            get => channelCount;
            set => channelCount = value;
        }

        public Dictionary<int, DynamicDataPanel> DynamicDataPanels
        {
            get => dynamicDataPanels;
            set => dynamicDataPanels = value;
        }

        public LorvaToForm ParentForm
        {
            get => parentForm;
            set => parentForm = value;
        }

        public DateTime MeasurementStartTime
        {
            get => measurementStartTime;
            set => measurementStartTime = value;
        }

        /// <summary>
        /// Collapses or shows Panel1 of the split container, so the chart takes the full width when
        /// the display is off.
        /// </summary>
        public bool EnableDigitalDisplay
        {
            get => enableDigitalDisplay;
            set
            {
                enableDigitalDisplay = value;
                splitContainer.Panel1Collapsed = !value;
            }
        }

        /// <summary>
        /// Each assignment calls ResetLocation on the legend box before it applies visibility, even
        /// if the value is unchanged. AddChannel assigns this on every added channel.
        /// </summary>
        public bool ShowLegend
        {
            get => showLegend;
            set
            {
                chart.ViewXY.LegendBox.ResetLocation();
                showLegend = value;
                chart.ViewXY.LegendBox.Visible = showLegend;
            }
        }

        /// <summary>
        /// The setter goes through SetScrollMode, which also clears all series and resets the X
        /// axis.
        /// </summary>
        public ScrollModeType ScrollMode
        {
            get => scrollMode;
            set => SetScrollMode(value);
        }

        /// <summary>
        /// The setter goes through SetTimeInterval, which also reapplies the scroll mode and resets
        /// the X axis.
        /// </summary>
        public TimeIntervalType TimeInterval
        {
            get => timeInterval;
            set => SetTimeInterval(value);
        }

        /// <summary>
        /// The setter goes through SetTimeMode, which also toggles the start label and resets the X
        /// axis.
        /// </summary>
        public TimeModeType TimeMode
        {
            get => timeMode;
            set => SetTimeMode(value);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The order matters. InitializeComponent creates the split container that the chart is
        /// added to, and the chart must exist before InitializeDiagramControl configures it. The
        /// diagramId field initializer has already run, so InitializeFields can pass it to
        /// DiagramProperties.
        /// </summary>
        public DiagramControl(DiagramController diagramController)
        {
            this.diagramController = diagramController;
            InitializeComponent();
            InitializeArctionControl();
            InitializeFields();
            InitializeDiagramControl();
        }

        #endregion

        #region initializing Methods

        /// <summary>
        ///     Initializes, locates and sets the chart object.
        /// </summary>
        private void InitializeArctionControl()
        {
            // AllowDrop is needed for the chart to receive the DragEnter, DragOver and DragDrop
            // events wired below.
            chart = new LightningChartUltimate {Dock = DockStyle.Fill, AllowDrop = true};

            splitContainer.Panel2.Controls.Add(chart);

            // BeginUpdate and EndUpdate bracket each batch of chart changes in this class, so the
            // chart applies them together.
            chart.BeginUpdate();

            chart.LicenseKey = ArctionLicenseKey;
            chart.ActiveView = ActiveView.ViewXY;

            chart.ColorTheme = ColorTheme.Light;

            chart.Background.Color = Color.White;
            chart.Background.GradientFill = GradientFill.Solid;

            chart.RenderOptions.AntiAliasLevel = 1;
            chart.RenderOptions.DeviceType = RendererDeviceType.FastHardwareAccelerated;
            chart.RenderOptions.EffectCaching = true;
            chart.RenderOptions.FontsQuality = FontsRenderingQuality.Optimized;
            chart.RenderOptions.ForceDeviceCreateOnResize = false;
            chart.RenderOptions.InvokeRenderingInUIThread = false;
            chart.RenderOptions.MultiCoreCountLimit = 8;
            chart.RenderOptions.MultiCoreProcessing = MultiCoreProcessing.AllCores;
            chart.RenderOptions.RemoteDesktopVendorId = 0;
            chart.RenderOptions.UpdateOnResize = true;
            chart.RenderOptions.UseThreadPool = true;
            chart.RenderOptions.ViewXY.GDILineSeriesCompression = true;
            chart.RenderOptions.ViewXY.LineSeriesEnhancedAntiAliasing = EnhancedAntiAliasing.Off;
            chart.RenderOptions.WaitForVSync = false;

            chart.DragDrop += chart_DragDrop;
            chart.DragEnter += chart_DragEnter;
            chart.DragOver += chart_DragOver;
            chart.DragLeave += chart_DragLeave;

            // MouseDown records a drag box and MouseMove starts a drag of this whole control once
            // the cursor leaves that box.
            chart.MouseDown += chart_MouseDown; //Required for dragging
            chart.MouseMove += chart_MouseMove; // Required for dragging

            chart.EndUpdate();
        }

        /// <summary>
        ///     Initializes common fields that persists over the whole life cycle of the instance.
        /// </summary>
        private void InitializeFields()
        {
            // Set here as well as in InitializeComponent.
            DoubleBuffered = true;

            diagramText = string.Empty;
            diagramUnit = string.Empty;

            channelCount = 0;
            physicalChannelConsumerMap = new Dictionary<string, int>();

            diagramProperties = new DiagramProperties(diagramId);

            series = new Dictionary<int, PointLineSeries>(MaximumChannelCount);

            dynamicDataPanels = new Dictionary<int, DynamicDataPanel>(MaximumChannelCount);

            // The keys run from 1 to 8 to match the possible values of channelCount. GetNextColor
            // looks up the color after AddChannel has incremented the count, so the first channel
            // gets OrangeRed.
            availableChannelColors = new Dictionary<int, Color>
            {
                {1, Color.OrangeRed},
                {2, Color.Blue},
                {3, Color.Green},
                {4, Color.Gold},
                {5, Color.BlueViolet},
                {6, Color.Orange},
                {7, Color.Aqua},
                {8, Color.Lime}
            };
        }

        /// <summary>
        ///     Initializes all Arction objects.
        /// </summary>
        private void InitializeDiagramControl()
        {
            // The X band is created last, after the axes it binds to have been configured.
            InitializeChart();
            InitializeLegend();
            InitializeTitle();
            InitializeXBand();
        }

        /// <summary>
        ///     Sets settings for view XY charts.
        /// </summary>
        private void InitializeChart()
        {
            chart.BeginUpdate();

            chart.ViewXY.AxisLayout.AutoAdjustAxisGap = 0;
            chart.ViewXY.AxisLayout.AutoAdjustMargins = false;
            chart.ViewXY.AxisLayout.AutoShrinkSegmentsGap = false;
            chart.ViewXY.AxisLayout.AxisGridStrips = XYAxisGridStrips.AxisXX;
            chart.ViewXY.AxisLayout.XAxisAutoPlacement = XAxisAutoPlacement.BottomAxes;
            chart.ViewXY.AxisLayout.XAxisTitleAutoPlacement = true;
            chart.ViewXY.AxisLayout.XGridStripAxisIndex = 0;
            chart.ViewXY.AxisLayout.YAxesLayout = YAxesLayout.Layered;
            chart.ViewXY.AxisLayout.YAxisAutoPlacement = YAxisAutoPlacement.LeftAxesLayered;
            chart.ViewXY.AxisLayout.YAxisTitleAutoPlacement = true;
            chart.ViewXY.AxisLayout.YGridStripAxisIndexLayered = 0;

            // Zooming and panning by mouse are turned off, so the left button is used only by the
            // drag handlers.
            chart.ViewXY.ZoomPanOptions.MouseWheelZooming = MouseWheelZooming.Off;
            chart.ViewXY.ZoomPanOptions.LeftMouseButtonAction = MouseButtonAction.None;
            chart.ViewXY.ZoomPanOptions.RightMouseButtonAction = MouseButtonAction.None;

            // The left (90) and right (40) margins are subtracted from the chart width when the
            // pixel time ratios are computed.
            chart.ViewXY.Margins = new Padding(90, 30, 40, 35);

            // Lets the chart discard series data that has scrolled out of the view.
            chart.ViewXY.DropOldSeriesData = true;

            var xAxis = chart.ViewXY.XAxes[0];

            // Values on this axis are handled as seconds: xAxis_FormatValueLabel reads them with
            // TimeSpan.FromSeconds, and RefreshXAxis sets a range of 0 to the interval length.
            xAxis.ValueType = AxisValueType.DateTime;
            xAxis.AutoDivSpacing = false;
            xAxis.CustomTicksEnabled = false;
            // With automatic formatting off, the FormatValueLabel handler wired below produces the
            // label text.
            xAxis.AutoFormatLabels = false;

            xAxis.Title.Visible = false;
            xAxis.Title.Text = string.Empty;

            xAxis.LabelsTimeFormat = AbsoluteTimeLabelFormatString;
            xAxis.SweepingGap = 0;
            xAxis.AxisThickness = 1;
            xAxis.AxisColor = Color.Black;
            xAxis.LabelsFont = new Font(FontDefaultFamilyName, DiagramDefaultFontSize, FontStyle.Regular);
            xAxis.LabelsColor = Color.Black;
            xAxis.MouseInteraction = false;
            xAxis.LabelsVisible = true;
            xAxis.KeepDivCountOnRangeChange = true;
            xAxis.DivisionReduction = false;
            xAxis.MajorGrid.Visible = true;
            xAxis.MajorGrid.Pattern = LinePattern.Solid;
            xAxis.MajorGrid.Color = Color.FromArgb(50, Color.Black);
            xAxis.MinorGrid.Visible = true;
            xAxis.MinorGrid.Pattern = LinePattern.Dashed;
            xAxis.MinorGrid.Color = Color.FromArgb(30, Color.Black);
            // The origin is taken once, at construction. Every DateTimeToAxisValue call in this
            // class goes through this axis, so they all share it.
            xAxis.SetDateOrigin(DateTime.Now);
            xAxis.FormatValueLabel += xAxis_FormatValueLabel;

            var yAxis = chart.ViewXY.YAxes[0];

            yAxis.ValueType = AxisValueType.Number;
            yAxis.AutoDivSpacing = true;
            yAxis.AutoFormatLabels = true;
            yAxis.Title.Text = string.Empty;
            yAxis.AxisThickness = 1;
            yAxis.AxisColor = Color.Black;
            yAxis.LabelsFont = new Font(FontDefaultFamilyName, DiagramDefaultFontSize, FontStyle.Regular);
            yAxis.LabelsColor = Color.Black;
            yAxis.MouseInteraction = false;
            yAxis.MajorGrid.Visible = true;
            yAxis.MajorGrid.Color = Color.FromArgb(50, Color.Black);
            yAxis.MajorGrid.Pattern = LinePattern.Solid;
            yAxis.MinorGrid.Visible = false;
            yAxis.MinorGrid.Pattern = LinePattern.Dashed;
            yAxis.MinorGrid.Color = Color.FromArgb(50, Color.Black);

            chart.EndUpdate();
        }

        /// <summary>
        ///     Sets settings for legend box.
        /// </summary>
        private void InitializeLegend()
        {
            chart.BeginUpdate();

            chart.ViewXY.LegendBox.Visible = false;
            chart.ViewXY.LegendBox.Layout = LegendBoxLayout.Landscape;
            chart.ViewXY.LegendBox.MoveByMouse = true;
            chart.ViewXY.LegendBox.ShowCheckboxes = true;
            chart.ViewXY.LegendBox.SeriesTitleFont = new Font(FontDefaultFamilyName, DiagramDefaultFontSize);
            chart.ViewXY.LegendBox.Categorization = LegendBoxCategorization.None;
            chart.ViewXY.LegendBox.Fill.Color = Color.White;
            chart.ViewXY.LegendBox.Fill.GradientColor = Color.WhiteSmoke;
            chart.ViewXY.LegendBox.Fill.GradientFill = GradientFill.Solid;
            chart.ViewXY.LegendBox.CheckBoxColor = Color.DarkGray;
            chart.ViewXY.LegendBox.CheckMarkColor = Color.Black;
            chart.ViewXY.LegendBox.SeriesTitleColor = Color.Black;

            chart.EndUpdate();
        }

        /// <summary>
        ///     Sets title for the chart.
        /// </summary>
        private void InitializeTitle()
        {
            chart.BeginUpdate();

            chart.Title.Align = ChartTitleAlignment.ChartCenter;
            chart.Title.Angle = 0;
            chart.Title.Font = new Font(FontDefaultFamilyName, 14);
            chart.Title.Color = Color.Black;
            chart.Title.MouseHighlight = MouseOverHighlight.None;
            chart.Title.MouseInteraction = false;
            chart.Title.MoveByMouse = false;

            chart.EndUpdate();
        }

        /// <summary>
        ///     Initalizes an x band without data to show the empty part of the diagram if
        ///     there are no values available to a specific time Range. E.g. If the measurement
        ///     is quite new there is no data available for the whole time of a time interval.
        /// </summary>
        private void InitializeXBand()
        {
            // Red band bound to the X axis that starts with zero width. UpdateDiagram moves it to
            // just ahead of the latest value to mark the area that has no data yet. It stays out
            // of the legend.
            xBand = new Band(chart.ViewXY, chart.ViewXY.XAxes[0], chart.ViewXY.YAxes[0])
            {
                Fill =
                {
                    GradientFill = GradientFill.Solid,
                    Color = Color.Red
                },
                ValueBegin = 0,
                ValueEnd = 0,
                Binding = AxisBinding.XAxis,
                BorderWidth = 0,
                MouseInteraction = false,
                ShowInLegendBox = false
            };

            // Adding the band to the chart's band list makes it part of the view.
            chart.ViewXY.Bands.Add(xBand);
        }

        #endregion

        #region Public methods

        public int DiagramId => diagramId;

        /// <summary>
        /// Appends one batch of values per channel view id and then moves the time axis and band to
        /// the current time. Every key must exist in series and dynamicDataPanels, or the lookup
        /// throws. A null batch is ignored.
        /// </summary>
        public void UpdateDiagram(IDictionary<int, IList<IEnumerable<MeasurementValue>>> channelMeasuredValues)
        {
            if (channelMeasuredValues is null)
            {
                return;
            }

            // One timestamp is used for the whole batch, so the scroll position and band agree.
            var currentDate = DateTime.Now;

            latestXValue = chart.ViewXY.XAxes[0].DateTimeToAxisValue(currentDate);
            // Relative mode subtracts the start's time of day. For example, with a start at
            // 14:30:00 (timeOffset 14:30:00), 14:30:05 maps to 00:00:05 on the start day. That is
            // 5 s after the axis minimum set by SetMeasurementStartValues.
            if (timeMode == TimeModeType.Relative)
            {
                var fittedDateTime = currentDate - timeOffset;
                latestXValue = chart.ViewXY.XAxes[0].DateTimeToAxisValue(fittedDateTime);
            }

            foreach (var ci in channelMeasuredValues.Keys)
            {
                var channelValues = channelMeasuredValues[ci];

                // The array is sized to the total number of values across all chunks of this
                // channel, and k fills it in the same order.
                var pointArray = GetSeriesPointArray(channelValues);

                var k = 0;
                foreach (var measurementValue in channelValues)
                {
                    foreach (var measurementValueValue in measurementValue)
                    {
                        // Points come from a pool and are handed back after AddPoints and the
                        // label update below.
                        var point = SeriesPointPool.GetObject();

                        // For example, Ticks 5,000,000 with offset 0 gives 5,000 µs, which is
                        // 50,000 DateTime ticks, or 5 ms after measurementStartTime. The long
                        // division truncates any remainder below 1000. In relative mode
                        // measurementStartTime is midnight of the start day, matching the axis
                        // origin set there.
                        point.X = chart.ViewXY.XAxes[0].DateTimeToAxisValue(measurementStartTime.AddTicks(((long)measurementValueValue.Ticks / 1000 + measurementStartOffset) * 10));
                        point.Y = measurementValueValue.MeasuredValue;

                        pointArray[k] = point;
                        k++;
                    }
                }

                // A channel with no new values keeps its series and label unchanged. The check
                // also keeps the last-element read below from running on an empty array.
                if (pointArray.Count() > 0)
                {
                    series[ci].AddPoints(pointArray, false);

                    // For example, 3.14159 is shown as "3.142"; the invariant culture keeps a dot
                    // as the separator.
                    var lastValue = Math.Round(pointArray[pointArray.Length - 1].Y, 3);
                    dynamicDataPanels[ci].ValueLabel.Text = lastValue.ToString("f3", CultureInfo.InvariantCulture);

                    SeriesPointPool.ReleaseObjects(pointArray);
                }
            }

            var x = latestXValue;

            chart.BeginUpdate();

            // The axis follows the current time rather than the last sample, so the view keeps
            // moving when data pauses.
            chart.ViewXY.XAxes[0].ScrollPosition = x;
            var currentRange = chart.ViewXY.XAxes[0].Maximum - chart.ViewXY.XAxes[0].Minimum;

            // In sweeping mode, once the current time is past the axis maximum, the band is
            // shifted back by one visible range. For example, with range 10, maximum 100, x 103
            // and width 0.01, the band spans 93 to 93.01.
            if (latestXValue > chart.ViewXY.XAxes[0].Maximum && chart.ViewXY.XAxes[0].ScrollMode == XAxisScrollMode.Sweeping)
            {
                xBand.SetValues(x - currentRange, x + xBandWidth - currentRange);
            }
            else
            {
                // For example, at x = 50 with a 10 s interval (width 0.01), the band spans 50 to
                // 50.01.
                xBand.SetValues(x, x + xBandWidth);
            }

            chart.EndUpdate();
        }

        /// <summary>
        /// Counts all values across the chunks and returns an unfilled array of that length. Chunks
        /// that are not lists are copied to a list only for counting. An empty input gives a
        /// zero-length array.
        /// </summary>
        private SeriesPoint[] GetSeriesPointArray(IEnumerable<IEnumerable<MeasurementValue>> measurementValues)
        {
            var valueCount = measurementValues
                .SelectMany(measurementValue => measurementValue as IList<MeasurementValue> ?? measurementValue.ToList())
                .Count();

            var pointArray = new SeriesPoint[valueCount];
            return pointArray;
        }

        /// <summary>
        /// Diagrams are equal when they share a diagramId; GetHashCode returns the same id, so both
        /// stay consistent.
        /// </summary>
        public bool Equals(DiagramControl other)
        {
            return diagramId == other.DiagramId;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type match is required, so an instance of a subclass never equals a
            // DiagramControl.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((DiagramControl) obj);
        }

        public override int GetHashCode()
        {
            return diagramId;
        }

        /// <summary>
        /// Hides the band until SetMeasurementStartValues shows it again. The stepping cases take a
        /// fraction of the interval computed with integer arithmetic; for example, a 60 s interval
        /// gives 12, 30, 48 and 60 for Stepping20 to Stepping100. RefreshXAxis at the end clears
        /// the series and resets the range.
        /// </summary>
        private void SetScrollMode(ScrollModeType scrollModeType)
        {
            Logger.DebugFormat("Set scroll mode to {0}", scrollModeType.GetDescription());

            xBand.Visible = false;

            scrollMode = scrollModeType;
            var xAxis1 = chart.ViewXY.XAxes[0];

            chart.BeginUpdate();

            switch (scrollMode)
            {
                case ScrollModeType.Sweeping:
                    xAxis1.SweepingGap = 0;
                    xAxis1.ScrollMode = XAxisScrollMode.Sweeping;
                    break;
                case ScrollModeType.Scrolling:
                    xAxis1.ScrollMode = XAxisScrollMode.Scrolling;
                    xAxis1.ScrollingGap = 0;
                    break;
                case ScrollModeType.Stepping20:
                    xAxis1.ScrollMode = XAxisScrollMode.Stepping;
                    xAxis1.SteppingInterval = (int)timeInterval / 10 * 2;
                    break;
                case ScrollModeType.Stepping50:
                    xAxis1.ScrollMode = XAxisScrollMode.Stepping;
                    xAxis1.SteppingInterval = (int)timeInterval / 10 * 5;
                    break;
                case ScrollModeType.Stepping80:
                    xAxis1.ScrollMode = XAxisScrollMode.Stepping;
                    xAxis1.SteppingInterval = (int)timeInterval / 10 * 8;
                    break;
                case ScrollModeType.Stepping100:
                    xAxis1.ScrollMode = XAxisScrollMode.Stepping;
                    xAxis1.SteppingInterval = (int)timeInterval;
                    break;
            }

            chart.EndUpdate();

            RefreshXAxis(timeInterval);
        }

        /// <summary>
        /// The interval is stored before SetScrollMode runs, because the stepping values are
        /// derived from it. SetScrollMode already calls RefreshXAxis, and it is called again here.
        /// For example, the band width becomes 60 / 1000 = 0.06 s for a 60 s interval.
        /// </summary>
        private void SetTimeInterval(TimeIntervalType timeIntervalType)
        {
            Logger.DebugFormat("Set time interval to '{0}'", timeIntervalType.GetDescription());

            xBand.Visible = false;

            timeInterval = timeIntervalType;

            SetScrollMode(scrollMode);

            RefreshXAxis(timeIntervalType);

            xBandWidth = (int)timeInterval / 1000d;
        }

        /// <summary>
        /// Switching to relative mode shows "Start: N/A" until SetMeasurementStartValues supplies
        /// the real start. Absolute mode empties and hides the label.
        /// </summary>
        private void SetTimeMode(TimeModeType timeModeType)
        {
            Logger.DebugFormat("Set time mode to '{0}'", timeModeType.GetDescription());

            xBand.Visible = false;

            timeMode = timeModeType;

            switch (timeMode)
            {
                case TimeModeType.Absolute:
                    relativeStartTimeLabel.Text = string.Empty;
                    relativeStartTimeLabel.Visible = false;
                    break;
                case TimeModeType.Relative:
                    relativeStartTimeLabel.Visible = true;
                    ShowStartTime(DateTime.MinValue);
                    break;
            }

            RefreshXAxis(timeInterval);
        }

        /// <summary>
        /// Empties the value labels and series, then takes the division counts from CommonValues
        /// for the argument. The range is set from 0 to the timeInterval field; every caller here
        /// passes that same field. The range stays like this until SetMeasurementStartValues sets a
        /// date-based one.
        /// </summary>
        private void RefreshXAxis(TimeIntervalType timeIntervalType)
        {
            ClearDynamicDataPanels();
            ClearAllSeries();

            chart.BeginUpdate();

            var xAxis1 = chart.ViewXY.XAxes[0];
            var division = CommonValues.TimeIntervalDivisions[timeIntervalType];
            xAxis1.MajorDivCount = division.majorDivisionCount;
            xAxis1.MinorDivCount = division.minorDivisionCount;
            xAxis1.SetRange(0, (int)timeInterval);
            xAxis1.ScrollPosition = 0;

            chart.EndUpdate();
        }

        /// <summary>
        /// DateTime.MinValue gives "Start: N/A" and an empty tooltip. Otherwise the label shows the
        /// time and the tooltip shows the full date.
        /// </summary>
        public void ShowStartTime(DateTime startTime)
        {
            relativeStartTimeLabel.Text = "Start: " + FormatTime(startTime);
            toolTip.SetToolTip(relativeStartTimeLabel, FormatDateTimeString(startTime));
        }

        /// <summary>
        /// Sets where values are placed in time and the visible start range, then shows the band.
        /// The sub-interval uses the timeInterval field, while TimePeriod stores the argument. Any
        /// failure is logged and rethrown to the caller.
        /// </summary>
        public void SetMeasurementStartValues(DateTime startTime, uint startOffset, TimeIntervalType timeIntervalType)
        {
            try
            {
                //Actual time of the backend (measure data provider) timeline. Measure data provider timestamps must be added to that timestamp
                measurementStartOffset = startOffset;

                ClearAllSeries();

                diagramProperties.TimePeriod = (int)timeIntervalType;

                var interval = CommonValues.TimeIntervalDivisions[timeIntervalType];
                var subIntervalRange = (int)timeInterval / interval.majorDivisionCount;

                if (timeMode == TimeModeType.Absolute)
                {
                    measurementStartTime = startTime; //For setting a new ScrollPosition/Range
                    minimumXAxisValue = startTime.Truncate(TimeSpan.FromSeconds(1));

                    // Aligns the minimum to a sub-interval on its second. For example, a 60 s
                    // interval with 6 major divisions gives 10 s; a start of 12:34:27 moves back 7
                    // s to 12:34:20, so the maximum becomes 12:35:20. Only the seconds field is
                    // checked, so this works for sub-intervals that divide a minute.
                    if (startTime.Second % subIntervalRange > 0)
                    {
                        var secondOffset = startTime.Second % subIntervalRange; //Calculate a second offset to get nice time values on the X-Axis [hh:mm:ss]
                        minimumXAxisValue = minimumXAxisValue.AddSeconds(-secondOffset);
                    }
                }
                else
                {
                    ShowStartTime(startTime);
                    // Relative mode anchors the axis at midnight of the start day. timeOffset
                    // keeps the time of day, which UpdateDiagram subtracts from the current time,
                    // so the axis starts at 0.
                    measurementStartTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0, 0);
                    timeOffset = startTime - measurementStartTime;

                    minimumXAxisValue = measurementStartTime;
                }

                // The visible range is exactly one interval long, measured in seconds.
                maximumXAxisValue = minimumXAxisValue.AddSeconds((int)timeInterval);

                chart.BeginUpdate();

                var xAxis1 = chart.ViewXY.XAxes[0];

                // Set start range
                xAxis1.SetRange(xAxis1.DateTimeToAxisValue(minimumXAxisValue), xAxis1.DateTimeToAxisValue(maximumXAxisValue));

                // Scrolls to the start, so the first values appear at the left edge.
                xAxis1.ScrollPosition = xAxis1.DateTimeToAxisValue(minimumXAxisValue);

                // The band is made visible only here; the scroll mode, interval and time mode
                // setters hide it.
                xBand.Visible = true;

                chart.EndUpdate();
            }
            catch (Exception e)
            {
                Logger.Error("Setting measuring start values for diagram control failed!", e);
                throw;
            }
        }

        /// <summary>
        /// Checks in this order: the count limit, a duplicate channel id, then the unit. It throws
        /// the matching exception and leaves the state unchanged. The first channel sets the
        /// diagram unit and title; later ones must share that unit. Returns the parameters that the
        /// controller uses to register this channel as a consumer.
        /// </summary>
        public DataDeliveryParameter AddChannel(ChannelBaseType channelType)
        {
            if (channelCount == MaximumChannelCount)
            {
                throw new MaximumChannelCountReachedException("The maximum count of channels is reached!");
            }

            if (physicalChannelConsumerMap.ContainsKey(channelType.ChannelId))
            {
                throw new ChannelAlreadyExistException("The channel '" + channelType.DisplayName + "' already exists!");
            }

            if (channelCount > 0 && channelType.Unit != diagramUnit)
            {
                throw new WrongChannelTypeException("Adding a channel of unit '" + channelType.Unit + "' is not allowed!");
            }

            // The count is incremented before AddChannelSeries, because GetNextColor looks up the
            // color by this count.
            channelCount++;

            if (channelCount == 1)
            {
                diagramUnit = channelType.Unit;
                // For example, diagramText "Pressure" with unit "bar" gives the title "Pressure
                // [bar]".
                chart.Title.Text = diagramText + UnitPrefix + diagramUnit + UnitSuffix;
                if (showLegend)
                {
                    chart.ViewXY.LegendBox.Visible = true;
                }
            }

            var channelProperties = new ChannelProperties(channelType);

            physicalChannelConsumerMap.Add(channelType.ChannelId, channelProperties.ChannelViewId);

            // The channel must be in the map before AddChannelSeries, because the Y range
            // recalculation there reads every entry. On an empty set the range would become 0 to
            // 0.
            diagramProperties.AddChannelProperties(channelProperties);

            AddChannelSeries(channelProperties.ChannelViewId, channelType.DisplayName);

            // Must follow AddChannelSeries: the panel's back color is read from
            // currentChannelColor, which GetNextColor sets.
            AddDynamicDataPanel(channelProperties.ChannelViewId, channelType.DisplayName);

            var timePixelRatio = CalculatePixelTimeRatio(channelType);

            // Overrides the visibility set above with the form's static legend setting.
            ShowLegend = LorvaToForm.ShowLegend;

            OnChannelAdded();

            // The consumer is the channel's view id and the group is this diagram's id. These are
            // the same ids that RemoveChannels later returns for unregistering.
            var dataDeliveryParameters = new DataDeliveryParameter
            {
                ConsumerId = (uint)channelProperties.ChannelViewId,
                DataSourceId = channelType.ChannelId,
                GroupId = (uint)diagramId,
                Properties = new DataDeliveryProperties(ProviderRefreshInterval, timePixelRatio, 0)
            };

            return dataDeliveryParameters;
        }

        /// <summary>
        /// Each id must be in physicalChannelConsumerMap, or the lookup throws. Returns this
        /// diagram's id with the view ids to unregister, and raises ChannelRemovedEvent once per
        /// channel. Removing the last channel resets the title, unit, legend and band, so the next
        /// AddChannel sets a new unit.
        /// </summary>
        public KeyValuePair<int, List<int>> RemoveChannels(List<string> channels)
        {
            var unregistrationMap = new KeyValuePair<int, List<int>>(diagramId, new List<int>());

            foreach (var channel in channels)
            {
                channelCount--;

                var channelViewId = physicalChannelConsumerMap[channel];

                physicalChannelConsumerMap.Remove(channel);

                diagramProperties.RemoveChannelProperties(channelViewId);

                RemoveChannelSeries(channelViewId);

                RemoveDynamicDataPanel(channelViewId);

                unregistrationMap.Value.Add(channelViewId);

                OnChannelRemoved();
            }

            if (channelCount != 0)
            {
                return unregistrationMap;
            }

            chart.Title.Text = diagramText;

            diagramUnit = string.Empty;

            ShowLegend = false;

            xBand.Visible = false;

            return unregistrationMap;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Looks up a resource string by key; the message box texts in this class come from here.
        /// </summary>
        public static string GetResourceValue(string resourceKey)
        {
            return Properties.Resources.ResourceManager.GetString(resourceKey);
        }

        private string FormatTime(DateTime time)
        {
            // Used for the start label. DateTime.MinValue, passed by SetTimeMode, is shown as
            // "N/A".
            return time != DateTime.MinValue ? time.ToString(AbsoluteTimeLabelFormatString, CurrentCultureInfo) : NotAvailableShortCut;
        }

        private string FormatDateTimeString(DateTime dateTime)
        {
            // Used for the start label's tooltip; DateTime.MinValue gives an empty string.
            return dateTime != DateTime.MinValue ? dateTime.ToString(DateTimeFormatString, CurrentCultureInfo) : string.Empty;
        }

        /// <summary>
        /// Picks the color by the current channel count; for example, the third channel gets Green.
        /// The color is also stored for AddDynamicDataPanel.
        /// </summary>
        private Color GetNextColor()
        {
            var color = availableChannelColors[channelCount];
            currentChannelColor = color;

            return color;
        }

        /// <summary>
        /// Creates a series on the first X and Y axes, stores it under the view id and recomputes
        /// the Y range. This all happens inside one BeginUpdate/EndUpdate block.
        /// </summary>
        private void AddChannelSeries(int consumerId, string displayName)
        {
            chart.BeginUpdate();

            var lineSeries = new PointLineSeries(chart.ViewXY, chart.ViewXY.XAxes[0], chart.ViewXY.YAxes[0])
            {
                LineStyle =
                {
                    Color = GetNextColor(),
                    Width = 1,
                    Pattern = LinePattern.Solid,
                    AntiAliasing = LineAntialias.None
                },
                MouseInteraction = false,
                ScrollingStabilizing = true,
                ScrollModePointsKeepLevel = 0,
                Title = new SeriesTitle {Text = displayName},
                ShowInLegendBox = true
            };

            chart.ViewXY.PointLineSeries.Add(lineSeries);

            series.Add(consumerId, lineSeries);

            CalculateAndSetNewYAxisProperties();

            chart.EndUpdate();
        }

        /// <summary>
        /// The series is taken out of the chart and the map before it is disposed. An unknown id
        /// throws on the lookup.
        /// </summary>
        private void RemoveChannelSeries(int consumerId)
        {
            var lineSeries = series[consumerId];

            chart.ViewXY.PointLineSeries.Remove(lineSeries);

            series.Remove(consumerId);
            lineSeries.Dispose();
        }

        /// <summary>
        /// Both bounds are set before either event is raised, so subscribers see a consistent
        /// range.
        /// </summary>
        public void CalculateAndSetNewYAxisProperties()
        {
            var newMinimum = CalculateYAxisMinimum();
            var newMaximum = CalculateYAxisMaximum();

            MinimumDisplayRange = newMinimum;
            MaximumDisplayRange = newMaximum;

            OnMinimumDisplayRangeChangedEvent();
            OnMaximumDisplayRangeChangedEvent();
        }

        /// <summary>
        /// Takes the lowest per-channel minimum, using the user value unless it is NaN. For
        /// example, a channel with physical 0..100 and no user range, plus a channel with user
        /// -10..50, gives -10. An empty map yields 0.
        /// </summary>
        public double CalculateYAxisMinimum()
        {
            var newMinimums = new SortedSet<double>();

            foreach (var channelProperties in diagramProperties.ChannelPropertiesMap.Values)
            {
                newMinimums.Add(double.IsNaN(channelProperties.UserMinimum) ? channelProperties.PhysicalMinimum : channelProperties.UserMinimum);
            }

            return newMinimums.Min;
        }

        /// <summary>
        /// Mirrors CalculateYAxisMinimum with the highest per-channel maximum; the example there
        /// gives 100.
        /// </summary>
        public double CalculateYAxisMaximum()
        {
            var newMaximums = new SortedSet<double>();

            foreach (var channelProperties in diagramProperties.ChannelPropertiesMap.Values)
            {
                newMaximums.Add(double.IsNaN(channelProperties.UserMaximum) ? channelProperties.PhysicalMaximum : channelProperties.UserMaximum);
            }

            return newMaximums.Max;
        }

        /// <summary>
        /// Chooses the calculation by channel type. Any other channel type gets 0.
        /// </summary>
        public uint CalculatePixelTimeRatio(ChannelBaseType channelType)
        {
            var timePixelRatio = (uint)0;

            if (channelType is MessageBasedChannelType messageBasedChannelType)
            {
                timePixelRatio = CalculatePixelTimeRatioCAN(messageBasedChannelType);
            }
            else if (channelType is MemoryVariableBasedChannelType variableBasedChannelType)
            {
                timePixelRatio = CalculatePixelTimeRatioXCP(variableBasedChannelType);
            }

            return timePixelRatio;
        }

        /// <summary>
        /// For example, a 10 s interval and a chart 1130 px wide give 1000 px, so 10,000 µs/px.
        /// MessageRate is multiplied by 10^-6 as a period: a value of 100 gives 100,000 values,
        /// which exceeds 20,000. The result is then 10,000 × 1000 / 8 = 1,250,000, using unsigned
        /// integer arithmetic.
        /// </summary>
        private uint CalculatePixelTimeRatioCAN(MessageBasedChannelType messageBasedChannelType)
        {
            var timePixelRatio = (uint)0;

            var visibleTimeInterval = (int)timeInterval; //[s]
            var xAxisWidth = chart.Width - chart.ViewXY.Margins.Left - chart.ViewXY.Margins.Right; //[px]
            var pixelTimeRatio = (double)visibleTimeInterval / xAxisWidth * OneMillion; //[µs/px]
            var measurementValueCount = visibleTimeInterval / (messageBasedChannelType.MessageRate * Math.Pow(10, -6));

            if (measurementValueCount > MaximumDataPointsPerChannel)
            {
                timePixelRatio = (uint)pixelTimeRatio;
            }

            Logger.DebugFormat("Channel name: {0}, Time interval[s]: {1}, X-axis width[px]: {2}, Measurement value count: {3}, Pixel time ratio[µs/px]: {4}",
                messageBasedChannelType.DisplayName,
                visibleTimeInterval,
                xAxisWidth,
                measurementValueCount,
                timePixelRatio);

            return timePixelRatio * XBandWithDivisor / 8;
        }

        /// <summary>
        /// Same pixel ratio as CalculatePixelTimeRatioCAN, but the expected count is the interval
        /// times the events per second from the form's GetEventDataRate. For example, 10 s × 5000/s
        /// = 50,000 exceeds the limit, so 10,000 µs/px becomes 10,000 × 1000 / 128 = 78,125.
        /// </summary>
        private uint CalculatePixelTimeRatioXCP(MemoryVariableBasedChannelType memoryVariableBasedChannelType)
        {
            var timePixelRatio = (uint)0;

            var visibleTimeInterval = (int)timeInterval; //[s]
            var xAxisWidth = chart.Width - chart.ViewXY.Margins.Left - chart.ViewXY.Margins.Right; //[px]
            var pixelTimeRatio = (double)visibleTimeInterval / xAxisWidth * OneMillion; //[µs/px]
            var dataRate = LorvaToForm.GetEventDataRate(memoryVariableBasedChannelType.EventChannelNumber); //[1/s]
            var measurementValueCount = visibleTimeInterval * dataRate;

            if (measurementValueCount > MaximumDataPointsPerChannel)
            {
                timePixelRatio = (uint)pixelTimeRatio;
            }

            Logger.DebugFormat("Channel name: {0}, Time interval[s]: {1}, X-axis width[px]: {2}, Measurement value count: {3}, Pixel time ratio[µs/px]: {4}",
                memoryVariableBasedChannelType.DisplayName,
                visibleTimeInterval,
                xAxisWidth,
                measurementValueCount,
                timePixelRatio);

            return timePixelRatio * XBandWithDivisor / 128;
        }

        /// <summary>
        /// Docked at the top of the flow panel and colored like the channel's series; the tooltip
        /// on its value label shows the channel name.
        /// </summary>
        private void AddDynamicDataPanel(int consumerId, string displayName)
        {
            var dynamicDataPanel = new DynamicDataPanel
            {
                Dock = DockStyle.Top,
                BackColor = currentChannelColor,
                Margin = new Padding(3, 2, 1, 1)
            };

            toolTip.SetToolTip(dynamicDataPanel.ValueLabel, displayName);

            flowLayoutPanel.Controls.Add(dynamicDataPanel);

            dynamicDataPanels.Add(consumerId, dynamicDataPanel);
        }

        /// <summary>
        /// An unknown id throws on the indexer. The null check only skips entries stored as null.
        /// </summary>
        private void RemoveDynamicDataPanel(int consumerId)
        {
            var dynamicDataPanel = dynamicDataPanels[consumerId];
            if (dynamicDataPanel != null)
            {
                flowLayoutPanel.Controls.Remove(dynamicDataPanel);
                dynamicDataPanels.Remove(consumerId);
                dynamicDataPanel.Dispose();
            }
        }

        /// <summary>
        /// Removes the panels from the flow panel only. The dynamicDataPanels map and the series
        /// keep their entries.
        /// </summary>
        public void RemoveAllDynamicDataPanels()
        {
            flowLayoutPanel.Controls.Clear();
        }

        /// <summary>
        /// Empties the value text but keeps the panels and their colors.
        /// </summary>
        private void ClearDynamicDataPanels()
        {
            foreach (var dynamicDataPanel in dynamicDataPanels.Values)
            {
                dynamicDataPanel.ValueLabel.Text = string.Empty;
            }
        }

        /// <summary>
        /// Removes the points from every series in the chart, but keeps the series objects and
        /// their ids.
        /// </summary>
        private void ClearAllSeries()
        {
            if (chart.ViewXY != null)
            {
                foreach (var lineSeries in chart.ViewXY.PointLineSeries)
                {
                    lineSeries.Clear();
                }
            }
        }

        /// <summary>
        /// Creates an error message that is used in a messagebox when using Drag'n Drop creation.
        /// It lists nodes that are dragged into a diagram, but their unit, their name or the maximum channel count is not suitable while
        /// being inserted and thus not being added to the diagram. The message conatins all nodes that are dragged together, but it is split
        /// into 3 categories: 
        ///  - nodes that are already added to the diagram, 
        ///  - nodes that have a deviant unit compared to the inital (first) channel
        ///  - or nodes if an existing diagram has no space left to add them (max. 8 channels)
        /// </summary>
        /// <returns>Pretty formatted error message for a messagebox</returns>
        public static string CreateNonMatchingChannelErrorMessage()
        {
            var result = new StringBuilder();
            result.AppendLine(GetResourceValue("MsgBox_Error_CanNotAddChannels"));
            result.AppendLine();

            // The text comes entirely from the static map that chart_DragDrop fills. Each reason
            // present gets its own block of names followed by a singular or plural resource
            // message.
            foreach (var state in _nonMatchingChannels.Keys)
            {
                switch (state)
                {
                    case NonMatchingChannelStates.ChannelAlreadyExist:
                        var alreadyExist = _nonMatchingChannels[state];
                        foreach (var channel in alreadyExist)
                        {
                            result.AppendLine(channel.DisplayName);
                        }

                        result.AppendLine();
                        result.AppendLine(alreadyExist.Count == 1 ? GetResourceValue("MsgBox_Error_ChannelExist") : GetResourceValue("MsgBox_Error_ChannelsExist"));
                        result.AppendLine();

                        break;

                    case NonMatchingChannelStates.ChannelHasWrongUnit:
                        var wrongUnit = _nonMatchingChannels[state];
                        foreach (var channel in wrongUnit)
                        {
                            result.AppendLine(channel.DisplayName);
                        }

                        result.AppendLine();
                        // For wrong units, the joined channel names are also passed as the format
                        // argument of the resource text.
                        result.AppendLine(string.Format(wrongUnit.Count == 1 ? GetResourceValue("MsgBox_Error_ChNoMatchingUnit") : GetResourceValue("MsgBox_Error_ChsNoMatchingUnit"),
                            string.Join(Environment.NewLine, wrongUnit.Select(channel => channel.DisplayName))));
                        result.AppendLine();

                        break;

                    case NonMatchingChannelStates.MaximumCountOfChannelsReached:
                        foreach (var channel in _nonMatchingChannels[state])
                        {
                            result.AppendLine(channel.DisplayName);
                        }

                        result.AppendLine();
                        result.AppendLine(GetResourceValue("MsgBox_Error_MaxChCountIsReached"));
                        result.AppendLine();

                        break;
                }
            }

            return result.ToString();
        }

        #endregion

        #region Events

        /// <summary>
        /// Records a box of the system drag size centred on the press point. For example, a 4×4
        /// drag size at (100, 50) gives a box at (98, 48). Presses with other buttons are ignored.
        /// </summary>
        private void chart_MouseDown(object sender, MouseEventArgs e)
        {
            Logger.Debug("chart --> MouseDown");

            if ((e.Button & MouseButtons.Left) == 0)
            {
                return;
            }

            var dragSize = SystemInformation.DragSize;

            dragBox = new Rectangle(new Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2), dragSize);
        }

        /// <summary>
        /// Starts a move drag of this control once the left button is held outside the drag box.
        /// chart.Parent.Parent.Parent walks from the chart through Panel2 and the split container
        /// to this control.
        /// </summary>
        private void chart_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (dragBox == Rectangle.Empty || dragBox.Contains(e.X, e.Y))
            {
                return;
            }

            if (!(sender is LightningChartUltimate))
            {
                return;
            }

            var diagramControl = chart.Parent.Parent.Parent as DiagramControl;
            if (diagramControl != null)
            {
                DoDragDrop(diagramControl, DragDropEffects.Move);
            }
        }

        private void chart_DragEnter(object sender, DragEventArgs e)
        {
            Logger.Debug("chart --> DragEnter");
        }

        private void chart_DragLeave(object sender, EventArgs e)
        {
            Logger.Debug("chart --> DragLeave");
        }

        /// <summary>
        /// Always reports Move, whatever the data is; chart_DragDrop decides what is actually
        /// accepted.
        /// </summary>
        private void chart_DragOver(object sender, DragEventArgs e)
        {
            Logger.Debug("chart --> DragOver");

            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Adding nodes (channels or devices) to this diagram. When adding one or more nodes, maximum channel count (max. 8), name conflicts and different units of channels
        /// are checked. Not matching channels are sorted into an array and will in the end created to an error message that is shown in a messagebox dialog. 
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">An Event arg</param>
        private void chart_DragDrop(object sender, DragEventArgs e)
        {
            ChannelBaseType channelType = null;
            // The map is cleared on every drop, so the error message lists only this drop's
            // rejected channels.
            _nonMatchingChannels.Clear();

            try
            {
                Logger.Debug("chart --> DragDrop");

                if (!e.Data.GetDataPresent(typeof(TreeNodeEx)))
                {
                    return;
                }

                // A direct cast, so the result is null only when the control has no top-level
                // control.
                var lorvaToForm = (LorvaToForm)TopLevelControl;
                if (lorvaToForm is null)
                {
                    return;
                }

                // The diagram's node in the form's tree, which receives a child node for each
                // added channel.
                var cgiNode = lorvaToForm.DiagramTreeNodeMap[this];

                var treeNode = (TreeNodeEx)e.Data.GetData(typeof(TreeNodeEx));

                if (treeNode.NodeType.Equals(TreeNodeType.Channel))
                {
                    // If the drag node is a channel:
                    channelType = (ChannelBaseType)treeNode.Tag;
                    if (channelType is null)
                    {
                        return;
                    }

                    // Failures of a single channel surface as the exceptions that AddChannel
                    // throws, each handled by a catch below with its own message box.
                    var dataDeliveryParameters = AddChannel(channelType);

                    var controllerInputMap = new Dictionary<IDiagramDataUpdatable, List<DataDeliveryParameter>>(1)
                    {
                        {this, new List<DataDeliveryParameter>(1) {dataDeliveryParameters}}
                    };

                    // The data source is registered for recording before the consumer map is
                    // registered.
                    diagramController.RegisterDataRecordings(new List<string>(1) {dataDeliveryParameters.DataSourceId});
                    diagramController.RegisterConsumers(controllerInputMap);

                    var tvNode = DeviceTreeBuilder.CreateChannelNode(channelType);
                    cgiNode.Nodes.Add(tvNode);
                }
                else if (treeNode.NodeType.Equals(TreeNodeType.Device))
                {
                    // If the drag node is a device with channels that should be added to a digram:
                    var channelTreeNodes = treeNode.Nodes;

                    var controllerInputMap = new Dictionary<IDiagramDataUpdatable, List<DataDeliveryParameter>>(1);
                    var dataSourceIds = new HashSet<string>();

                    var dataTransferParameterList = new List<DataDeliveryParameter>();

                    foreach (TreeNodeEx item in channelTreeNodes)
                    {
                        channelType = (ChannelBaseType)item.Tag;

                        // These checks repeat AddChannel's checks in the same order, so rejected
                        // channels are collected instead of thrown. The unit check uses
                        // HasChannels, so the first accepted channel of a device sets the unit for
                        // the rest.
                        if (channelCount >= MaximumChannelCount)
                        {
                            if (!_nonMatchingChannels.ContainsKey(NonMatchingChannelStates.MaximumCountOfChannelsReached))
                            {
                                _nonMatchingChannels.Add(NonMatchingChannelStates.MaximumCountOfChannelsReached, new List<ChannelBaseType>());
                            }

                            _nonMatchingChannels[NonMatchingChannelStates.MaximumCountOfChannelsReached].Add(channelType);
                        }
                        else if (physicalChannelConsumerMap.ContainsKey(channelType.ChannelId))
                        {
                            if (!_nonMatchingChannels.ContainsKey(NonMatchingChannelStates.ChannelAlreadyExist))
                            {
                                _nonMatchingChannels.Add(NonMatchingChannelStates.ChannelAlreadyExist, new List<ChannelBaseType>());
                            }

                            _nonMatchingChannels[NonMatchingChannelStates.ChannelAlreadyExist].Add(channelType);
                        }
                        else if (channelType.Unit != diagramUnit && HasChannels)
                        {
                            if (!_nonMatchingChannels.ContainsKey(NonMatchingChannelStates.ChannelHasWrongUnit))
                            {
                                _nonMatchingChannels.Add(NonMatchingChannelStates.ChannelHasWrongUnit, new List<ChannelBaseType>());
                            }

                            _nonMatchingChannels[NonMatchingChannelStates.ChannelHasWrongUnit].Add(channelType);
                        }
                        else
                        {
                            var dataDeliveryParameter = AddChannel(channelType);
                            dataTransferParameterList.Add(dataDeliveryParameter);

                            dataSourceIds.Add(dataDeliveryParameter.DataSourceId);

                            var tvNode = DeviceTreeBuilder.CreateChannelNode(channelType);
                            cgiNode.Nodes.Add(tvNode);
                        }
                    }

                    // Registration runs even when no channel was accepted; the list and set are
                    // then empty.
                    controllerInputMap.Add(this, dataTransferParameterList);
                    diagramController.RegisterDataRecordings(dataSourceIds);
                    diagramController.RegisterConsumers(controllerInputMap);

                    // Error message about nodes that can't be added due to max. channel count, unit conflicts or a name conflicts (channel already added)
                    if (_nonMatchingChannels.Count > 0)
                    {
                        string errorMessage = CreateNonMatchingChannelErrorMessage();
                        MessageBox.Show(this, errorMessage,
                            "LorvaTo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (MeasureDataProviderErrorException exception)
            {
                // channelType holds the last channel processed before the failure.
                Logger.Error("Registering of channel '" + channelType.DisplayName + "' failed!", exception);
                var message = string.Format(GetResourceValue("MsgBox_Error_ChannelNotReg"), channelType.DisplayName);
                MessageBox.Show(this, message, "LorvaTo",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (MaximumChannelCountReachedException)
            {
                var message = GetResourceValue("MsgBox_Error_MaxChCount");
                MessageBox.Show(this, message, "LorvaTo",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (WrongChannelTypeException)
            {
                var message = string.Format(GetResourceValue("MsgBox_Error_ChannelUnitNotAdded"), channelType.Unit);
                MessageBox.Show(this, message, "LorvaTo",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (ChannelAlreadyExistException)
            {
                var message = string.Format(GetResourceValue("MsgBox_Error_ChannelAlreadyExist"), channelType.DisplayName);
                MessageBox.Show(this, message, "LorvaTo",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Absolute mode reads the value as seconds since DateTime's zero and formats it with the
        /// time format. For example, 45,296 s gives 12:34:56 in an "HH:mm:ss" format. Relative mode
        /// drops the fraction and passes whole seconds to TimeLabelGenerator.
        /// </summary>
        private string xAxis_FormatValueLabel(AxisBase axis, double value)
        {
            var axisLabel = string.Empty;

            switch (timeMode)
            {
                case TimeModeType.Absolute:
                    var time = new DateTime(TimeSpan.FromSeconds(value).Ticks);
                    axisLabel = time.ToString(AbsoluteTimeLabelFormatString, CurrentCultureInfo);
                    break;
                case TimeModeType.Relative:
                    axisLabel = TimeLabelGenerator.GetTimeLabelBySeconds((int)value);
                    break;
            }

            return axisLabel;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the container that owns the tooltip; base.Dispose disposes the child controls,
        /// including the chart inside Panel2.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the split container fills the control, and Panel1 is fixed at 140 px
        /// and holds the table with the value panels and the start label. The chart is added to
        /// Panel2 later, by InitializeArctionControl.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.startTimeFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.relativeStartTimeLabel = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.startTimeFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.BackColor = System.Drawing.Color.White;
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.IsSplitterFixed = true;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer.Panel1.Controls.Add(this.tableLayoutPanel);
            this.splitContainer.Panel1MinSize = 140;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainer.Size = new System.Drawing.Size(932, 262);
            this.splitContainer.SplitterDistance = 140;
            this.splitContainer.TabIndex = 1;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel.CausesValidation = false;
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.flowLayoutPanel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.startTimeFlowLayoutPanel, 0, 2);
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(140, 262);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel.Location = new System.Drawing.Point(0, 20);
            this.flowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(140, 217);
            this.flowLayoutPanel.TabIndex = 0;
            // 
            // startTimeFlowLayoutPanel
            // 
            this.startTimeFlowLayoutPanel.AutoSize = true;
            this.startTimeFlowLayoutPanel.BackColor = System.Drawing.Color.White;
            this.startTimeFlowLayoutPanel.Controls.Add(this.relativeStartTimeLabel);
            this.startTimeFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.startTimeFlowLayoutPanel.Location = new System.Drawing.Point(0, 237);
            this.startTimeFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.startTimeFlowLayoutPanel.Name = "startTimeFlowLayoutPanel";
            this.startTimeFlowLayoutPanel.Size = new System.Drawing.Size(140, 25);
            this.startTimeFlowLayoutPanel.TabIndex = 1;
            // 
            // relativeStartTimeLabel
            // 
            this.relativeStartTimeLabel.AutoSize = true;
            this.relativeStartTimeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.relativeStartTimeLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.relativeStartTimeLabel.Location = new System.Drawing.Point(0, 0);
            this.relativeStartTimeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.relativeStartTimeLabel.Name = "relativeStartTimeLabel";
            this.relativeStartTimeLabel.Size = new System.Drawing.Size(0, 18);
            this.relativeStartTimeLabel.TabIndex = 1;
            // 
            // DiagramControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.splitContainer);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DiagramControl";
            this.Size = new System.Drawing.Size(932, 262);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.startTimeFlowLayoutPanel.ResumeLayout(false);
            this.startTimeFlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
