using DE.Velmerix.View.PDF.Basis;
using DE.Velmerix.View.PDF.Data;
using PdfSharp.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace DE.Velmerix.View.PDF.Custom
{
    /// <summary>
    /// Specialized printable object for displaying a legend box containing multiple channel names.
    /// </summary>
    public sealed class PrintableLegendBox : PrintableObject
    {
        #region Public Constants

        /// <summary>
        /// A negative inflate shrinks the rectangle on every side. 3 on each side keeps the content
        /// clear of the frame, so a 200x80 box gives a 194x74 content area.
        /// </summary>
        public const int Width_Inflate_Factor = -3;
        public const int Height_Inflate_Factor = -3;

        /// <summary>
        /// The row height is always one eighth of the content height, whatever the number of
        /// series.
        /// </summary>
        public const int MaximumChannelCount = 8;

        #endregion

        #region Private Fields

        private XColor frameLineColor;
        private Double frameLineThickness;
        private Boolean paintBorder;
        private List<SeriesData> seriesData;
        private Double channelLineThickness;
        private XFont channelNameFont;
        private XColor channelNameFontColor;

        #endregion

        #region Building Properties

        /// <summary>
        /// Returns or sets the frame line color.
        /// </summary>
        public XColor FrameLineColor
        {
            get { return frameLineColor; }
            set { frameLineColor = value; }
        }

        /// <summary>
        /// Returns or sets if border shall be painted or not.
        /// </summary>
        public Boolean PaintBorder
        {
            get { return paintBorder; }
            set { paintBorder = value; }
        }

        /// <summary>
        /// Returns or sets the frame line thickness.
        /// </summary>
        public Double FrameLineThickness
        {
            get { return frameLineThickness; }
            set { frameLineThickness = value; }
        }

        /// <summary>
        /// Returns or sets the series shown in the legend.
        /// </summary>
        public List<SeriesData> SeriesData
        {
            get { return seriesData; }
            set { seriesData = value; }
        }

        /// <summary>
        /// Returns or sets the line thickness of the channel name representation.
        /// </summary>
        public Double ChannelLineThickness
        {
            get { return channelLineThickness; }
            set { channelLineThickness = value; }
        }

        /// <summary>
        /// Returns or sets the font of the channel names.
        /// </summary>
        public XFont ChannelNameFont
        {
            get { return channelNameFont; }
            set { channelNameFont = value; }
        }

        /// <summary>
        /// Returns or sets the font color of the channel names.
        /// </summary>
        public XColor ChannelNameFontColor
        {
            get { return channelNameFontColor; }
            set { channelNameFontColor = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public PrintableLegendBox()
        {
            frameLineColor = PrintableDefaults.DefaultLineColor;
            frameLineThickness = 1;
            PaintBorder = true;
            seriesData = new List<SeriesData>();
            ChannelLineThickness = 1;
            ChannelNameFont = PrintableDefaults.DefaultFont10PTRegular;
            ChannelNameFontColor = PrintableDefaults.DefaultTextColor;
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Sends a message to the concrete instance to print itself on the given XGraphics object.
        /// </summary>
        /// <param name="xGraphics">The target XGraphics.</param>
        public override void Print(XGraphics xGraphics)
        {
            ChildPrintableObjects.Clear();
            // Building happens at print time, so the properties set before Print decide the
            // layout.
            BuildLegendPrintableObjects();

            PrintChildObjects(xGraphics);
        }

        #endregion

        #region Printable Object Building

        /// <summary>
        /// Builts all relevant legend printable objects.
        /// </summary>
        private void BuildLegendPrintableObjects()
        {
            // The frame is added before the content, so the content is drawn on top of it.
            if (paintBorder)
            {
                PrintableFrame frame = BuildBoxFrame();
                AddPrintableObject(frame);
            }

            PrintableObject content = BuildBoxContent();
            AddPrintableObject(content);
        }

        /// <summary>
        /// Builds the legend box frame object depending on current settings.
        /// </summary>
        /// <returns>PrintableFrame object instance.</returns>
        private PrintableFrame BuildBoxFrame()
        {
            return new PrintableFrame()
            {
                Position = Position,
                Size = Size,
                LineThickness = frameLineThickness,
                LineColor = frameLineColor
            };
        }

        /// <summary>
        /// Builds the legend content object depending on current settings.
        /// </summary>
        /// <returns>PrintableObject object instance.</returns>
        private PrintableObject BuildBoxContent()
        {
            XRect surroundingRectangle = GetSurroundingRectangle();

            // The content is shrunk only when a border is drawn. Without a border it fills the
            // whole box.
            if (paintBorder) surroundingRectangle.Inflate(Width_Inflate_Factor, Height_Inflate_Factor);

            XPoint contentPosition = new XPoint(surroundingRectangle.X, surroundingRectangle.Y);
            XSize contentSize = new XSize(surroundingRectangle.Width, surroundingRectangle.Height);

            // The white, zero-thickness frame serves as the container for the rows.
            PrintableFrame boxContent = new PrintableFrame(contentPosition, contentSize, 0, XColors.White);

            // With no series, only the empty container is returned, and no row height is computed.
            if (seriesData.Count <= 0) return boxContent;

            // For a content height of 74 each row is 9.25 high.
            double singleLineHeight = contentSize.Height / MaximumChannelCount;

            XSize singleSize = new XSize(surroundingRectangle.Width, singleLineHeight);

            // The query is lazy. Each row is created during the foreach below and reads
            // contentPosition at that moment, so it gets the offset added after the row before it.
            // Enumerating it early would put all rows at the top.
            IEnumerable<PrintableSeriesData> dispaySeriesNames = seriesData.Select(data => new PrintableSeriesData()
                {
                    Position = contentPosition,
                    Size = singleSize,
                    SeriesData = data,
                    ChannelLineThickness = ChannelLineThickness,
                    ChannelNameFont = ChannelNameFont,
                    ChannelNameFontColor = ChannelNameFontColor
                }
            );

            foreach (PrintableSeriesData displaySeriesName in dispaySeriesNames)
            {
                boxContent.AddPrintableObject(displaySeriesName);
                // Rows are stacked from top to bottom in list order.
                contentPosition.Y += singleLineHeight;
            }

            return boxContent;
        }

        #endregion
    }
}
