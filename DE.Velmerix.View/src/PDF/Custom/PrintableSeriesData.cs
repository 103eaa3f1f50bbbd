/*
 * Draws one series entry: a short horizontal line in the series colour followed, after a small
 * gap, by the series name, both laid out inside this object's own position and size. Each Print
 * rebuilds the two parts from the current SeriesData and font settings, so SeriesData must be set
 * before printing.
 */
using System.Collections.Generic;

using PdfSharp.Drawing;

using DE.Velmerix.View.PDF.Data;
using DE.Velmerix.View.PDF.Basis;

namespace DE.Velmerix.View.PDF.Custom
{
    /// <summary>
    /// This class extends PrintableObject and represents to be printable series data.
    /// </summary>
    public sealed class PrintableSeriesData : PrintableObject
    {
        #region Constants

        /// <summary>
        /// Both values are millimetres. The line is 10 mm long and the name starts 2 mm after it,
        /// 12 mm from the left edge.
        /// </summary>
        public const int ChannelLineLength = 10;
        public const int ChannelLineNameGap = 2;
        #endregion

        #region Private Fields

        /// <summary>
        /// No constructor is defined, so the font stays null and the line thickness stays 0 until
        /// they are assigned.
        /// </summary>
        private SeriesData seriesData;
        private XFont channelNameFont;
        private XColor channelNameFontColor;
        private double channelLineThickness;
        #endregion

        #region Properties
        public SeriesData SeriesData
        {
            get { return seriesData; }
            set { seriesData = value; }
        }

        public XFont ChannelNameFont
        {
            get { return channelNameFont; }
            set { channelNameFont = value; }
        }

        public XColor ChannelNameFontColor
        {
            get { return channelNameFontColor; }
            set { channelNameFontColor = value; }
        }

        

        public double ChannelLineThickness
        {
            get { return channelLineThickness; }
            set { channelLineThickness = value; }
        }


        #endregion

        #region Public Methods
        /// <summary>
        /// Like the page header, each call replaces the line and name children, so printing twice
        /// draws them once each time.
        /// </summary>
        public override void Print(XGraphics xGraphics)
        {
            ChildPrintableObjects.Clear();
            BuildSeriesDataPrintableObjects();
            PrintChildObjects(xGraphics);
        }

        #endregion

        #region Private Methods

        private void BuildSeriesDataPrintableObjects()
        {
            PrintableLine printableChannelLine = BuildChannelLine();
            PrintableString printableChannelName = BuildChannelName();            

            AddPrintableObjects(new List<PrintableObject>() { printableChannelLine, printableChannelName });
        }

        private PrintableLine BuildChannelLine()
        {
            // The line sits at the vertical middle. Example: Position (100, 200) and Size (150,
            // 20) in points give y = 210 and a line from x = 100 to about 128.35.
            double lineYPosition = Position.Y + Size.Height / 2;
            XPoint startPoint = new XPoint(Position.X, lineYPosition);
            XPoint endPoint = new XPoint(Position.X + XUnit.FromMillimeter(ChannelLineLength), lineYPosition);
            return new PrintableLine() { StartPoint = startPoint, EndPoint = endPoint, LineColor = seriesData.SeriesColor, LineThickness = channelLineThickness };
        }
        
        private PrintableString BuildChannelName()
        {
            // Continuing the example, the name starts at about 100 + 34.02 = 134.02 and is about
            // 150 - 34.02 = 115.98 wide. A Size.Width under 12 mm would give a negative width.
            XPoint postion = new XPoint(Position.X + XUnit.FromMillimeter(ChannelLineLength + ChannelLineNameGap), Position.Y);
            XSize size = new XSize(Size.Width - XUnit.FromMillimeter(ChannelLineLength + ChannelLineNameGap), Size.Height);
            XRect layoutRectangle = new XRect(postion, size);
            return new PrintableString() { Position = postion, Size = size, DisplayString = seriesData.SeriesName, 
                Font = channelNameFont, FontColor = channelNameFontColor, LayoutRectangle = layoutRectangle, 
                StringFormat = XStringFormats.CenterLeft };
        }
        #endregion
    }
}
