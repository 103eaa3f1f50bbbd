/*
 * Printable object that draws one straight line between two points with its own pen, then draws
 * its children. It uses StartPoint and EndPoint rather than the inherited Position and Size, which
 * its constructors leave at (0, 0).
 */
using PdfSharp.Drawing;

namespace DE.Velmerix.View.PDF.Basis
{
    /// <summary>
    /// This class extends PrintableObject to represent to be printable lines.
    /// </summary>
    public sealed class PrintableLine : PrintableObject
    {
        #region Private Fields

        private XPoint startPoint;
        private XPoint endPoint;
        private XColor lineColor;
        private double lineThickness;

        #endregion

        #region Properties

        public XPoint StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; }
        }

        public XPoint EndPoint
        {
            get { return endPoint; }
            set { endPoint = value; }
        }

        public XColor LineColor
        {
            get { return lineColor; }
            set { lineColor = value; }
        }

        public double LineThickness
        {
            get { return lineThickness; }
            set { lineThickness = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// With both points at the origin the line has zero length until StartPoint and EndPoint
        /// are set. Colour and thickness come from PrintableDefaults.
        /// </summary>
        public PrintableLine()
        {
            startPoint = new XPoint(0, 0);
            endPoint = new XPoint(0, 0);
            lineColor = PrintableDefaults.DefaultLineColor;
            lineThickness = PrintableDefaults.DefaultLineThickness;
        }

        public PrintableLine(XPoint startPoint, XPoint endPoint, XColor lineColor, double lineThickness)
        {
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            this.lineColor = lineColor;
            this.lineThickness = lineThickness;
        }

        #endregion

        #region Public Methods

        public override void Print(XGraphics xGraphics)
        {
            // The pen is created on each call, so property changes between prints are used at the
            // next Print. GetSurroundingRectangle does not describe this line's extent.
            xGraphics.DrawLine(new XPen(lineColor, lineThickness), startPoint, EndPoint);

            PrintChildObjects(xGraphics);
        }
        #endregion
    }
}
