/*
 * Lays out one page's content area with a diagram image across the top and, below it, two columns:
 * a titled legend box on the left and a titled comment box on the right. The public constants fix
 * every region in millimetres. Several are derived from one another, so moving the content area or
 * the diagram also moves the rows below it. Callers set the properties and then call Print, which
 * discards earlier children, builds five new printable objects from the current values and hands
 * them to the base class to draw. Because the children are rebuilt on every call, property changes
 * made between Print calls show up in the next output.
 */
using System.Collections.Generic;
using DE.Velmerix.View.PDF.Basis;
using DE.Velmerix.View.PDF.Data;
using PdfSharp.Drawing;

namespace DE.Velmerix.View.PDF.Custom
{
    public sealed class PrintablePageContent : PrintableObject
    {
        #region Page Content Area Constants
        /// <summary>
        /// The content area spans x 10 to 287 mm (10 + 277) and y 26 to 191 mm (26 + 165). The
        /// diagram and both boxes are placed inside it.
        /// </summary>
        public const int PageContentAreaXCoordinate = 10;
        public const int PageContentAreaYCoordinate = 26;
        public const int PageContentAreaWidth = 277;
        public const int PageContentAreaHeight = 165;
        #endregion

        #region Diagram Area Constants
        public const int DiagramLeftOffset = 15;
        public const int DiagramRightOffset = 5;
        /// <summary>
        /// The margin is used twice: once above the diagram and once between the diagram's bottom
        /// edge and the two title strips.
        /// </summary>
        public const int DiagramAreaMargin = 5;

        public const int DiagramAreaXCoordinate = PageContentAreaXCoordinate;
        /// <summary>
        /// 26 + 5 = 31 mm, so the diagram starts one margin below the top of the content area.
        /// </summary>
        public const int DiagramAreaYCoordinate = PageContentAreaYCoordinate + DiagramAreaMargin;
        /// <summary>
        /// The diagram is as wide as the content area, so it spans both box columns below it.
        /// </summary>
        public const int DiagramAreaWidth = PageContentAreaWidth;
        /// <summary>
        /// The diagram runs from y 31 to 141 mm, and both box rows are positioned relative to this
        /// bottom edge.
        /// </summary>
        public const int DiagramAreaHeight = 110;
        #endregion

        #region LegendBox Constants
        public const int LegendBoxTitleXCoordinate = PageContentAreaXCoordinate;
        /// <summary>
        /// 31 + 110 + 5 = 146 mm, one margin below the diagram's bottom edge.
        /// </summary>
        public const int LegendBoxTitleYCoordinate = DiagramAreaYCoordinate + DiagramAreaHeight + DiagramAreaMargin;
        public const int LegendBoxTitleWidth = 135;
        public const int LegendBoxTitleHeight = 5;

        public const int LegendBoxXCoordinate = PageContentAreaXCoordinate;
        /// <summary>
        /// 146 + 5 = 151 mm, so the box sits directly under its title strip. It ends at 151 + 35 =
        /// 186 mm, 5 mm above the content area bottom at 191.
        /// </summary>
        public const int LegendBoxYCoordinate = LegendBoxTitleYCoordinate + LegendBoxTitleHeight;
        public const int LegendBoxWidth = 135;
        public const int LegendBoxHeight = 35;
        #endregion

        /// <summary>
        /// This is the horizontal gap between the columns. The legend ends at 10 + 135 = 145 mm and
        /// the comment column starts at 152, which is 7 mm later. The comment X values are
        /// literals, so changing this constant or the legend width does not move them.
        /// </summary>
        public const int LegendBoxCommentBoxSpace = 7;

        #region CommentBox Constants
        public const int CommentBoxTitleXCoordinate = 152;
        /// <summary>
        /// This uses the same expression as the legend title's Y, so both titles share one row
        /// starting at 146 mm.
        /// </summary>
        public const int CommentBoxTitleYCoordinate = DiagramAreaYCoordinate + DiagramAreaHeight + DiagramAreaMargin;
        public const int CommentBoxTitleWidth = 135;
        public const int CommentBoxTitleHeight = 5;

        /// <summary>
        /// 152 + 135 = 287 mm, which equals the content area's right edge (10 + 277), so the
        /// comment column ends flush with it.
        /// </summary>
        public const int CommentBoxXCoordinate = 152;
        public const int CommentBoxYCoordinate = CommentBoxTitleYCoordinate + CommentBoxTitleHeight;
        public const int CommentBoxWidth = 135;
        public const int CommentBoxHeight = 35;
        #endregion

        
        #region Attributes
        
        /// <summary>
        /// This is handed unchanged to the diagram child on each Print; no null check happens here.
        /// </summary>
        private XImage diagramImage;

        private string legendBoxTitle;
        private XFont legendBoxTitleFont;
        private XColor legendBoxTitleColor;
        private XStringFormat legendBoxTitleFormat;

        private XColor legendBoxFrameLineColor;
        private double legendBoxFrameLineThickness;
        /// <summary>
        /// The list reference itself is assigned to the legend box child, so entries added to this
        /// list before Print are what the legend receives.
        /// </summary>
        private List<SeriesData> legendBoxSeriesData;
        bool legendBoxPaintBorder;

        /// <summary>
        /// This goes to the legend box as ChannelLineThickness; the comment box does not use it.
        /// </summary>
        private double channelNameLineThickness;

        /// <summary>
        /// This font and the colour below style channel names inside the legend box, separately
        /// from the legend title font.
        /// </summary>
        private XFont channelNameFont;
        private XColor channelNameFontColor;


        private string commentBoxTitle;
        private XFont commentBoxTitleFont;
        private XColor commentBoxTitleColor;
        private XStringFormat commentBoxTitleFormat;

        private XColor commentBoxFrameLineColor;
        private double commentBoxFrameLineThickness;
        /// <summary>
        /// The comment body text is passed to a PrintableText child, while the comment title goes
        /// to a PrintableString. The two are styled independently.
        /// </summary>
        private string commentBoxText;
        private XFont commentBoxTextFont;
        private XColor commentBoxTextColor;
        bool commentBoxPaintBorder;

        #endregion


        #region Properties
        /// <summary>
        /// Every property here is a plain pass-through to its field with no validation. A value
        /// only takes effect when Print next rebuilds the children.
        /// </summary>
        public XImage DiagramImage {
            get { return diagramImage; } 
            set { diagramImage = value; }
        }

        public string LegendBoxTitle
        {
            get { return legendBoxTitle; }
            set { legendBoxTitle = value; }
        }

        public XFont LegendBoxTitleFont
        {
            get { return legendBoxTitleFont; }
            set { legendBoxTitleFont = value; }
        }

        public XColor LegendBoxTitleColor 
        {
            get { return legendBoxTitleColor; } 
            set { legendBoxTitleColor = value; }
        }

        public XStringFormat LegendBoxTitleFormat 
        {
            get { return legendBoxTitleFormat; } 
            set { legendBoxTitleFormat = value; }
        }

        public XColor LegendBoxFrameLineColor 
        {
            get { return legendBoxFrameLineColor; } 
            set { legendBoxFrameLineColor = value; }
        }

        public double LegendBoxFrameLineThickness {
            get { return legendBoxFrameLineThickness; } 
            set { legendBoxFrameLineThickness = value; }
        }

        public List<SeriesData> LegendBoxSeriesData 
        {
            get { return legendBoxSeriesData; } 
            set { legendBoxSeriesData = value; }
        }

        public bool LegendBoxPaintBorder 
        {
            get { return legendBoxPaintBorder; }
            set { legendBoxPaintBorder = value; }
        }

        public double ChannelNameLineThickness
        {
            get { return channelNameLineThickness; }
            set { channelNameLineThickness = value; }
        }

        public XFont ChannelNameFont {
            get { return channelNameFont; } 
            set { channelNameFont = value; }
        }

        public XColor ChannelNameFontColor 
        {
            get { return channelNameFontColor; } 
            set { channelNameFontColor = value; }
        }

        public string CommentBoxTitle 
        {
            get { return commentBoxTitle; }
            set { commentBoxTitle = value; }
        }

        public XFont CommentBoxTitleFont 
        {
            get { return commentBoxTitleFont; } 
            set { commentBoxTitleFont = value; }
        }

        public XColor CommentBoxTitleColor 
        {
            get { return commentBoxTitleColor; } 
            set { commentBoxTitleColor = value; }
        }

        public XStringFormat CommentBoxTitleFormat 
        {
            get { return commentBoxTitleFormat; } 
            set { commentBoxTitleFormat = value; }
        }

        public XColor CommentBoxFrameLineColor 
        {
            get { return commentBoxFrameLineColor; } 
            set { commentBoxFrameLineColor = value; }
        }

        public double CommentBoxFrameLineThickness 
        {
            get { return commentBoxFrameLineThickness; } 
            set { commentBoxFrameLineThickness = value; }
        }

        public bool CommentBoxPaintBorder 
        {
            get { return commentBoxPaintBorder; } 
            set { commentBoxPaintBorder = value; }
        }

        public string CommentBoxText 
        {
            get { return commentBoxText; } 
            set { commentBoxText = value; }
        }

        public XFont CommentBoxTextFont 
        {
            get { return commentBoxTextFont; } 
            set { commentBoxTextFont = value; }
        }

        public XColor CommentBoxTextColor 
        {
            get { return commentBoxTextColor; } 
            set { commentBoxTextColor = value; }
        }
        #endregion


        #region Methods

        #region Print
        /// <summary>
        /// Clearing first keeps repeated Print calls from stacking duplicate children on earlier
        /// ones. The build must run before PrintChildObjects, or the new children would not be
        /// drawn.
        /// </summary>
        public override void Print(XGraphics xGraphics)
        {
            ChildPrintableObjects.Clear();
            BuildPageContentPrintableObjects();
            PrintChildObjects(xGraphics);
        }
        #endregion

        private void BuildPageContentPrintableObjects()
        {
            // Each builder turns its millimetre constants into a position and size and copies the
            // current field values into a new child object.
            PrintableImage diagram = BuildDiagram();
            PrintableString legendBoxTitle = BuildLegendBoxTitle();
            PrintableLegendBox legendBox = BuildLegendBox();

            PrintableString commentBoxTitle = BuildCommentBoxTitle();
            PrintableText commentBox = BuildCommentBox();

            AddPrintableObjects(new List<PrintableObject>{diagram, legendBoxTitle, legendBox, commentBoxTitle, commentBox});
        }

        #region BuildDiagram
        private PrintableImage BuildDiagram()
        {
            // XUnit values given in millimetres convert to the point-based coordinates PDFsharp
            // uses for XPoint and XSize, so the layout constants can stay in millimetres.
            XPoint position = new XPoint(new XUnit(DiagramAreaXCoordinate, XGraphicsUnit.Millimeter),
                new XUnit(DiagramAreaYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(DiagramAreaWidth, XGraphicsUnit.Millimeter),
                new XUnit(DiagramAreaHeight, XGraphicsUnit.Millimeter));
            // The 277 × 110 mm box is passed on as is; any fitting of the image into it is left to
            // the child.
            return new PrintableImage { Position = position, Size = size, Image = diagramImage };
        }
        #endregion


        #region BuildLegendBoxTitle

        private PrintableString BuildLegendBoxTitle()
        {
            XPoint position = new XPoint(new XUnit(LegendBoxTitleXCoordinate, XGraphicsUnit.Millimeter),
                new XUnit(LegendBoxTitleYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(LegendBoxTitleWidth, XGraphicsUnit.Millimeter),
                new XUnit(LegendBoxTitleHeight, XGraphicsUnit.Millimeter));

            // The titles get a layout rectangle instead of a position and size, so the string
            // format controls alignment within the 135 × 5 mm strip.
            XRect layoutRectangle = new XRect(position, size);
            return new PrintableString{DisplayString = LegendBoxTitle, Font = LegendBoxTitleFont, FontColor = legendBoxTitleColor,
                LayoutRectangle = layoutRectangle, StringFormat = LegendBoxTitleFormat};
        }
        #endregion

        #region BuildLegendBox

        private PrintableLegendBox BuildLegendBox()
        {
            XPoint position = new XPoint(new XUnit(LegendBoxXCoordinate, XGraphicsUnit.Millimeter),
                new XUnit(LegendBoxYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(LegendBoxWidth, XGraphicsUnit.Millimeter),
                new XUnit(LegendBoxHeight, XGraphicsUnit.Millimeter));
            // This bundles the frame settings, the series data and the channel name styling into
            // one child. Every value is read from the fields at build time.
            return new PrintableLegendBox{Position = position, Size = size, FrameLineColor = legendBoxFrameLineColor,
                FrameLineThickness = legendBoxFrameLineThickness, SeriesData = legendBoxSeriesData,
                ChannelLineThickness = channelNameLineThickness, ChannelNameFont = channelNameFont,
                ChannelNameFontColor = channelNameFontColor, PaintBorder = legendBoxPaintBorder
            };
        }
        #endregion

        #region BuildCommentBoxTitle

        private PrintableString BuildCommentBoxTitle()
        {
            XPoint position = new XPoint(new XUnit(CommentBoxTitleXCoordinate, XGraphicsUnit.Millimeter),
                new XUnit(CommentBoxTitleYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(CommentBoxTitleWidth, XGraphicsUnit.Millimeter),
                new XUnit(CommentBoxTitleHeight, XGraphicsUnit.Millimeter));

            // The comment title uses the same 135 × 5 mm strip shape as the legend title, only
            // shifted to x 152.
            XRect layoutRectangle = new XRect(position, size);
            return new PrintableString
            {
                DisplayString = CommentBoxTitle,
                Font = CommentBoxTitleFont,
                FontColor = CommentBoxTitleColor,
                LayoutRectangle = layoutRectangle,
                StringFormat = CommentBoxTitleFormat
            };
        }
        #endregion

        #region BuildCommentBox

        private PrintableText BuildCommentBox()
        {
            XPoint position = new XPoint(new XUnit(CommentBoxXCoordinate, XGraphicsUnit.Millimeter),
                new XUnit(CommentBoxYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(CommentBoxWidth, XGraphicsUnit.Millimeter),
                new XUnit(CommentBoxHeight, XGraphicsUnit.Millimeter));
            // Unlike the titles, the comment body is placed by Position and Size. It also gets the
            // frame line colour and thickness, which are mapped here onto LineColor and
            // LineThickness.
            return new PrintableText
            {
                Position = position,
                Size = size,
                Text = commentBoxText,
                Font = commentBoxTextFont,
                FontColor = commentBoxTextColor,
                LineColor = commentBoxFrameLineColor,
                LineThickness = commentBoxFrameLineThickness,
                PaintBorder = commentBoxPaintBorder
            };
        }
        #endregion

        #endregion
    }
}
