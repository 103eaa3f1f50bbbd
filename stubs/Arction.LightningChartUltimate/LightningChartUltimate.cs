// Stand-in for the LightningChart chart control (Arction.LightningChartUltimate), a renderer that
// cannot be had here. It has only the members the program uses: a Windows Forms control that keeps
// its series points, axis ranges, scroll position, band, title and legend, paints them plainly and
// saves that painting as PNG. Like the real control, it paints again when the program changes the
// title, the legend's visibility or the series list.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Arction.LightningChartUltimate.Axes;
using Arction.LightningChartUltimate.SeriesXY;
using Arction.LightningChartUltimate.Titles;
using Arction.LightningChartUltimate.Views;

namespace Arction.LightningChartUltimate
{
    public enum ActiveView { ViewXY }
    public enum ColorTheme { Light }
    public enum GradientFill { Solid }
    public enum RendererDeviceType { FastHardwareAccelerated }
    public enum FontsRenderingQuality { Optimized }
    public enum MultiCoreProcessing { AllCores }
    public enum EnhancedAntiAliasing { Off }
    public enum XYAxisGridStrips { AxisXX }
    public enum XAxisAutoPlacement { BottomAxes }
    public enum YAxesLayout { Layered }
    public enum YAxisAutoPlacement { LeftAxesLayered }
    public enum MouseWheelZooming { Off }
    public enum MouseButtonAction { None }
    public enum LinePattern { Solid, Dashed }
    public enum LegendBoxLayout { Landscape }
    public enum LegendBoxCategorization { None }
    public enum ChartTitleAlignment { ChartCenter }
    public enum MouseOverHighlight { None }
    public enum AxisBinding { XAxis }
    public enum LineAntialias { None }
    public enum TargetImageFormat { PNG }

    public struct SeriesPoint
    {
        public double X;
        public double Y;
    }

    public class Fill
    {
        public Color Color { get; set; } = Color.White;
        public Color GradientColor { get; set; }
        public GradientFill GradientFill { get; set; }
    }

    public class LineStyle
    {
        public Color Color { get; set; } = Color.Black;
        public double Width { get; set; } = 1;
        public LinePattern Pattern { get; set; }
        public LineAntialias AntiAliasing { get; set; }
    }

    public class RenderOptionsViewXY
    {
        public bool GDILineSeriesCompression { get; set; }
        public EnhancedAntiAliasing LineSeriesEnhancedAntiAliasing { get; set; }
    }

    /// <summary>
    /// All of these options are only stored in this stub and none of them affects painting, whereas
    /// the real control uses them to choose and set up its renderer.
    /// </summary>
    public class RenderOptions
    {
        public int AntiAliasLevel { get; set; }
        public RendererDeviceType DeviceType { get; set; }
        public bool EffectCaching { get; set; }
        public FontsRenderingQuality FontsQuality { get; set; }
        public bool ForceDeviceCreateOnResize { get; set; }
        public bool InvokeRenderingInUIThread { get; set; }
        public int MultiCoreCountLimit { get; set; }
        public MultiCoreProcessing MultiCoreProcessing { get; set; }
        public int RemoteDesktopVendorId { get; set; }
        public bool UpdateOnResize { get; set; }
        public bool UseThreadPool { get; set; }
        public RenderOptionsViewXY ViewXY { get; } = new RenderOptionsViewXY();
        public bool WaitForVSync { get; set; }
    }

    public class LightningChartUltimate : UserControl
    {
        private int updateLevel;

        public LightningChartUltimate()
        {
            DoubleBuffered = true;
            ViewXY = new ViewXY(Invalidate);
            Title = new ChartTitle(Invalidate);
        }

        /// <summary>
        /// The key is only stored and never checked here, unlike the real control, which validates
        /// its licence.
        /// </summary>
        public string LicenseKey { get; set; }
        public ActiveView ActiveView { get; set; }
        public ColorTheme ColorTheme { get; set; }
        public Fill Background { get; } = new Fill();
        public RenderOptions RenderOptions { get; } = new RenderOptions();
        public ViewXY ViewXY { get; }
        public ChartTitle Title { get; }

        public void BeginUpdate()
        {
            updateLevel++;
        }

        public void EndUpdate()
        {
            updateLevel = Math.Max(0, updateLevel - 1);
            if (updateLevel == 0)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Writes the chart's painting at the given size, also for a chart that is not on screen.
        /// </summary>
        public void SaveToStream(Stream stream, TargetImageFormat format, int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    Render(graphics, width, height);
                }
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Render(e.Graphics, Width, Height);
        }

        private void Render(Graphics g, int width, int height)
        {
            g.Clear(Background.Color);
            Padding m = ViewXY.Margins;
            Rectangle plot = new Rectangle(m.Left, m.Top, Math.Max(1, width - m.Left - m.Right), Math.Max(1, height - m.Top - m.Bottom));
            // Only the first X and Y axis are drawn and used for scaling. Every series and band is
            // placed against these two, even when it was created for other axes, unlike the real
            // control, which draws each series on its own axes.
            AxisX x = ViewXY.XAxes[0];
            AxisY y = ViewXY.YAxes[0];
            double xRange = Math.Max(x.Maximum - x.Minimum, 1e-9);
            double yRange = Math.Max(y.Maximum - y.Minimum, 1e-9);
            bool wrapping = x.ScrollMode == XAxisScrollMode.Sweeping && x.ScrollPosition > x.Maximum;
            // While sweeping, values of the new page are drawn left of the sweep line over the old page.
            Func<double, float> px = value => (float)(plot.Left + ((wrapping && value > x.Maximum ? value - xRange : value) - x.Minimum) / xRange * plot.Width);
            Func<double, float> py = value => (float)(plot.Bottom - (value - y.Minimum) / yRange * plot.Height);

            // Grid lines are always drawn in one fixed faint color, whatever MajorGrid.Visible,
            // MajorGrid.Color or MinorGrid say, unlike the real control, which honours those
            // settings.
            using (Pen grid = new Pen(Color.FromArgb(50, Color.Black)))
            using (Brush text = new SolidBrush(x.LabelsColor))
            {
                StringFormat center = new StringFormat { Alignment = StringAlignment.Center };
                int divisions = Math.Max(1, x.MajorDivCount);
                float labelsEnd = float.MinValue;
                for (int i = 0; i <= divisions; i++)
                {
                    double value = x.Minimum + xRange * i / divisions;
                    float left = plot.Left + plot.Width * i / (float)divisions;
                    g.DrawLine(grid, left, plot.Top, left, plot.Bottom);
                    double shown = wrapping && value < x.ScrollPosition - xRange ? value + xRange : value;
                    string label = x.RaiseFormatValueLabel(shown) ?? x.DateOrigin.Date.AddSeconds(shown).ToString(x.LabelsTimeFormat);
                    // Labels that would overlap the previous one are left out.
                    float half = g.MeasureString(label, x.LabelsFont ?? Font).Width / 2;
                    if (left - half > labelsEnd)
                    {
                        g.DrawString(label, x.LabelsFont ?? Font, text, left, plot.Bottom + 4, center);
                        labelsEnd = left + half + 4;
                    }
                }
                // The Y axis always gets five fixed divisions labelled with "G4" numbers, ignoring
                // AutoDivSpacing and AutoFormatLabels, which the real control uses to choose its
                // divisions and label format.
                for (int i = 0; i <= 5; i++)
                {
                    float top = plot.Bottom - plot.Height * i / 5f;
                    g.DrawLine(grid, plot.Left, top, plot.Right, top);
                    string label = (y.Minimum + yRange * i / 5).ToString("G4");
                    g.DrawString(label, y.LabelsFont ?? Font, text, plot.Left - 4 - g.MeasureString(label, y.LabelsFont ?? Font).Width, top - 7);
                }
            }
            g.DrawRectangle(Pens.Black, plot);

            Region clip = g.Clip;
            g.SetClip(plot);
            foreach (Band band in ViewXY.Bands.Where(band => band.Visible))
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(80, band.Fill.Color)))
                {
                    float left = px(band.ValueBegin);
                    g.FillRectangle(brush, left, plot.Top, Math.Max(1f, px(band.ValueEnd) - left), plot.Height);
                }
            }
            foreach (PointLineSeries series in ViewXY.PointLineSeries)
            {
                using (Pen pen = new Pen(series.LineStyle.Color, (float)series.LineStyle.Width))
                {
                    pen.DashStyle = series.LineStyle.Pattern == LinePattern.Dashed ? DashStyle.Dash : DashStyle.Solid;
                    PointF? last = null;
                    foreach (SeriesPoint point in series.Points.Where(point => !wrapping || point.X > x.ScrollPosition - xRange))
                    {
                        PointF current = new PointF(px(point.X), py(point.Y));
                        if (last.HasValue && current.X >= last.Value.X)
                        {
                            g.DrawLine(pen, last.Value, current);
                        }
                        last = current;
                    }
                }
            }
            g.Clip = clip;

            using (Brush brush = new SolidBrush(Title.Color))
            {
                Font titleFont = Title.Font ?? Font;
                g.DrawString(Title.Text ?? string.Empty, titleFont, brush, (width - g.MeasureString(Title.Text ?? string.Empty, titleFont).Width) / 2, 4);
            }
            if (ViewXY.LegendBox.Visible)
            {
                float left = plot.Left + 8;
                foreach (PointLineSeries series in ViewXY.PointLineSeries.Where(series => series.ShowInLegendBox))
                {
                    Font legendFont = ViewXY.LegendBox.SeriesTitleFont ?? Font;
                    string title = series.Title?.Text ?? string.Empty;
                    using (Brush brush = new SolidBrush(series.LineStyle.Color))
                    using (Brush titleBrush = new SolidBrush(ViewXY.LegendBox.SeriesTitleColor))
                    {
                        g.FillRectangle(brush, left, plot.Top + 8, 12, 12);
                        g.DrawString(title, legendFont, titleBrush, left + 16, plot.Top + 6);
                    }
                    left += 28 + g.MeasureString(title, legendFont).Width;
                }
            }
        }
    }
}

namespace Arction.LightningChartUltimate.Titles
{
    public class ChartTitle
    {
        private readonly Action changed;
        private string text = string.Empty;

        internal ChartTitle(Action changed)
        {
            this.changed = changed;
        }

        public string Text
        {
            get => text;
            set
            {
                text = value;
                changed();
            }
        }

        public ChartTitleAlignment Align { get; set; }
        public int Angle { get; set; }
        public Font Font { get; set; }
        public Color Color { get; set; } = Color.Black;
        public MouseOverHighlight MouseHighlight { get; set; }
        public bool MouseInteraction { get; set; }
        public bool MoveByMouse { get; set; }
    }

    public class SeriesTitle
    {
        public string Text { get; set; }
    }

    public class AxisTitle
    {
        public bool Visible { get; set; }
        public string Text { get; set; }
    }
}

namespace Arction.LightningChartUltimate.Axes
{
    public enum AxisValueType { DateTime, Number }
    public enum XAxisScrollMode { Sweeping, Scrolling, Stepping }

    public delegate string FormatValueLabelHandler(AxisBase axis, double value);

    public class GridOptions
    {
        public bool Visible { get; set; }
        public LinePattern Pattern { get; set; }
        public Color Color { get; set; }
    }

    public class AxisBase
    {
        public AxisValueType ValueType { get; set; }
        public bool AutoDivSpacing { get; set; }
        public bool AutoFormatLabels { get; set; }
        public AxisTitle Title { get; } = new AxisTitle();
        public double AxisThickness { get; set; }
        public Color AxisColor { get; set; }
        public Font LabelsFont { get; set; }
        public Color LabelsColor { get; set; } = Color.Black;
        public bool MouseInteraction { get; set; }
        public GridOptions MajorGrid { get; } = new GridOptions();
        public GridOptions MinorGrid { get; } = new GridOptions();
        public virtual double Minimum { get; set; }
        public virtual double Maximum { get; set; } = 10;
    }

    public class AxisX : AxisBase
    {
        private double scrollPosition;

        public bool CustomTicksEnabled { get; set; }
        public string LabelsTimeFormat { get; set; } = "HH:mm:ss";
        public double SweepingGap { get; set; }
        public bool LabelsVisible { get; set; }
        public bool KeepDivCountOnRangeChange { get; set; }
        public bool DivisionReduction { get; set; }
        public XAxisScrollMode ScrollMode { get; set; }
        public double ScrollingGap { get; set; }
        public double SteppingInterval { get; set; }
        public int MajorDivCount { get; set; } = 6;
        public int MinorDivCount { get; set; }
        internal DateTime DateOrigin { get; private set; } = DateTime.Today;

        public event FormatValueLabelHandler FormatValueLabel;

        internal string RaiseFormatValueLabel(double value) => FormatValueLabel?.Invoke(this, value);

        public void SetDateOrigin(DateTime origin)
        {
            DateOrigin = origin;
        }

        /// <summary>
        /// Seconds since midnight of the origin's date.
        /// </summary>
        public double DateTimeToAxisValue(DateTime dateTime)
        {
            return (dateTime - DateOrigin.Date).TotalSeconds;
        }

        public void SetRange(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        /// <summary>
        /// The head of the live view. Scrolling keeps it at the right edge; stepping moves the range on by
        /// SteppingInterval when it passes the right edge; sweeping moves on by a whole page once the head
        /// has swept over the next page.
        /// </summary>
        public double ScrollPosition
        {
            get => scrollPosition;
            set
            {
                scrollPosition = value;
                double range = Maximum - Minimum;
                double step = ScrollMode == XAxisScrollMode.Stepping && SteppingInterval > 0 ? SteppingInterval : range;
                if (ScrollMode == XAxisScrollMode.Scrolling && value > Maximum)
                {
                    SetRange(value - range, value);
                }
                while (range > 0 && ScrollMode != XAxisScrollMode.Scrolling && value > Maximum + (ScrollMode == XAxisScrollMode.Sweeping ? range : 0))
                {
                    SetRange(Minimum + step, Maximum + step);
                }
            }
        }
    }

    public class AxisY : AxisBase
    {
    }
}

namespace Arction.LightningChartUltimate.SeriesXY
{
    public class Band
    {
        /// <summary>
        /// The owner and the axes are ignored here. The real band is bound to the axes it is given,
        /// while this one is always drawn against the first X axis.
        /// </summary>
        public Band(ViewXY owner, AxisX xAxis, AxisY yAxis)
        {
        }

        public Fill Fill { get; } = new Fill();
        public double ValueBegin { get; set; }
        public double ValueEnd { get; set; }
        public AxisBinding Binding { get; set; }
        public double BorderWidth { get; set; }
        public bool MouseInteraction { get; set; }
        public bool ShowInLegendBox { get; set; }
        public bool Visible { get; set; } = true;

        public void SetValues(double begin, double end)
        {
            ValueBegin = begin;
            ValueEnd = end;
        }
    }

    public class PointLineSeries : IDisposable
    {
        private readonly ViewXY owner;
        private readonly AxisX xAxis;

        /// <summary>
        /// The Y axis argument is dropped, so the series is scaled on the first Y axis.
        /// </summary>
        public PointLineSeries(ViewXY owner, AxisX xAxis, AxisY yAxis)
        {
            this.owner = owner;
            this.xAxis = xAxis;
        }

        internal List<SeriesPoint> Points { get; } = new List<SeriesPoint>();
        public LineStyle LineStyle { get; } = new LineStyle();
        public bool MouseInteraction { get; set; }
        public bool ScrollingStabilizing { get; set; }
        public int ScrollModePointsKeepLevel { get; set; }
        public SeriesTitle Title { get; set; } = new SeriesTitle();
        public bool ShowInLegendBox { get; set; }

        /// <summary>
        /// Copies the points; with DropOldSeriesData, points that left the X axis range on the left are dropped.
        /// </summary>
        public void AddPoints(SeriesPoint[] points, bool invalidateChart)
        {
            Points.AddRange(points);
            if (owner.DropOldSeriesData)
            {
                int drop = 0;
                while (drop < Points.Count && Points[drop].X < xAxis.Minimum)
                {
                    drop++;
                }
                Points.RemoveRange(0, drop);
            }
        }

        public void Clear()
        {
            Points.Clear();
        }

        /// <summary>
        /// A series removed from its chart gives up its points.
        /// </summary>
        public void Dispose()
        {
            Points.Clear();
        }
    }
}

namespace Arction.LightningChartUltimate.Views
{
    public class LegendBox
    {
        private readonly Action changed;
        private bool visible;

        internal LegendBox(Action changed)
        {
            this.changed = changed;
        }

        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                changed();
            }
        }

        public LegendBoxLayout Layout { get; set; }
        public bool MoveByMouse { get; set; }
        public bool ShowCheckboxes { get; set; }
        public Font SeriesTitleFont { get; set; }
        public LegendBoxCategorization Categorization { get; set; }
        public Fill Fill { get; } = new Fill();
        public Color CheckBoxColor { get; set; }
        public Color CheckMarkColor { get; set; }
        public Color SeriesTitleColor { get; set; } = Color.Black;

        /// <summary>
        /// Empty in this stub, and the legend has no position to reset, whereas the real control
        /// moves the legend box back to its automatic place.
        /// </summary>
        public void ResetLocation()
        {
        }
    }

    public class AxisLayout
    {
        public int AutoAdjustAxisGap { get; set; }
        public bool AutoAdjustMargins { get; set; }
        public bool AutoShrinkSegmentsGap { get; set; }
        public XYAxisGridStrips AxisGridStrips { get; set; }
        public XAxisAutoPlacement XAxisAutoPlacement { get; set; }
        public bool XAxisTitleAutoPlacement { get; set; }
        public int XGridStripAxisIndex { get; set; }
        public YAxesLayout YAxesLayout { get; set; }
        public YAxisAutoPlacement YAxisAutoPlacement { get; set; }
        public bool YAxisTitleAutoPlacement { get; set; }
        public int YGridStripAxisIndexLayered { get; set; }
    }

    public class ZoomPanOptions
    {
        public MouseWheelZooming MouseWheelZooming { get; set; }
        public MouseButtonAction LeftMouseButtonAction { get; set; }
        public MouseButtonAction RightMouseButtonAction { get; set; }
    }

    /// <summary>
    /// The chart's series; removing one paints the chart again.
    /// </summary>
    public class PointLineSeriesCollection : Collection<PointLineSeries>
    {
        private readonly Action changed;

        internal PointLineSeriesCollection(Action changed)
        {
            this.changed = changed;
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            changed();
        }
    }

    public class ViewXY
    {
        internal ViewXY(Action changed)
        {
            LegendBox = new LegendBox(changed);
            PointLineSeries = new PointLineSeriesCollection(changed);
        }

        public List<AxisX> XAxes { get; } = new List<AxisX> { new AxisX() };
        public List<AxisY> YAxes { get; } = new List<AxisY> { new AxisY() };
        public LegendBox LegendBox { get; }
        public AxisLayout AxisLayout { get; } = new AxisLayout();
        public ZoomPanOptions ZoomPanOptions { get; } = new ZoomPanOptions();
        public Padding Margins { get; set; } = new Padding(40, 30, 20, 30);
        public bool DropOldSeriesData { get; set; }
        public List<Band> Bands { get; } = new List<Band>();
        public PointLineSeriesCollection PointLineSeries { get; }
    }
}
