/*
 * Printable object that draws a rectangle outline over its own position and size, then draws its
 * children on top of it. Pen colour and thickness come from PrintableDefaults unless a constructor
 * is given them.
 */
using PdfSharp.Drawing;

namespace DE.Velmerix.View.PDF.Basis
{
    /// <summary>
    /// This class extends PrintableObject to represent to be printable frames.
    /// </summary>
    public sealed class PrintableFrame : PrintableObject
    {
        #region Private Fields

        private double lineThickness;
        private XColor lineColor;

        #endregion

        #region Properties

        public double LineThickness
        {
            get { return lineThickness; }
            set { lineThickness = value; }
        }
        public XColor LineColor
        {
            get { return lineColor; }
            set { lineColor = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Position and size stay at the base defaults of (0, 0), so a frame made this way covers
        /// no area until both are set.
        /// </summary>
        public PrintableFrame()
        {
            lineThickness = PrintableDefaults.DefaultLineThickness;
            lineColor = PrintableDefaults.DefaultLineColor;
        }

        /// <summary>
        /// Like the parameterless constructor, this leaves position and size at (0, 0).
        /// </summary>
        public PrintableFrame(double lineThickness, XColor lineColor)
        {
            this.lineThickness = lineThickness;
            this.lineColor = lineColor;
        }

        public PrintableFrame(XPoint position, XSize size, double lineThickness, XColor lineColor)
            : base(position, size)
        {
            this.lineThickness = lineThickness;
            this.lineColor = lineColor;
        }

        #endregion

        #region Public Methods

        public override void Print(XGraphics xGraphics)
        {
            // A new pen is built on every call, so changes to LineColor or LineThickness take
            // effect on the next Print.
            xGraphics.DrawRectangle(new XPen(lineColor, lineThickness), GetSurroundingRectangle());

            PrintChildObjects(xGraphics);
        }
        #endregion
    }
}
