/*
 * PrintableString holds a text with its font, colour, optional layout rectangle and optional
 * format, and draws them onto an XGraphics. Print chooses between drawing inside LayoutRectangle,
 * when a StringFormat is set, and drawing at the inherited Position, and then prints any child
 * objects. The constructors fill unset values from PrintableDefaults.
 */
using PdfSharp.Drawing;

namespace DE.Velmerix.View.PDF.Basis
{
    /// <summary>
    /// This class extends PrintableObject to represent to be printable strings.
    /// </summary>
    public sealed class PrintableString : PrintableObject
    {
        #region Private Fields

        private string displayString;
        private XFont font;
        private XColor fontColor;
        private XRect layoutRectangle;
        private XStringFormat stringFormat;

        #endregion

        #region Properties

        public string DisplayString
        {
            get { return displayString; }
            set { displayString = value; }
        }

        public XFont Font
        {
            get { return font; }
            set { font = value; }
        }

        public XColor FontColor
        {
            get { return fontColor; }
            set { fontColor = value; }
        }

        public XRect LayoutRectangle
        {
            get { return layoutRectangle; }
            set { layoutRectangle = value; }
        }

        public XStringFormat StringFormat
        {
            get { return stringFormat; }
            set { stringFormat = value; }
        }

        #endregion

        #region Constructors

        public PrintableString()
        {
            displayString = string.Empty;
            // Same family, size and style as PrintableDefaults.DefaultFont10PTRegular, but a
            // separate instance for each string.
            font = new XFont(PrintableDefaults.DefaultFontFamily, PrintableDefaults.FontSize10PT, XFontStyleEx.Regular);
            fontColor = PrintableDefaults.DefaultTextColor;
            // Captures an empty rectangle at (0,0); later changes to Position or Size do not
            // update LayoutRectangle.
            layoutRectangle = GetSurroundingRectangle();
            stringFormat = null;
        }

        /// <summary>
        /// Leaves StringFormat null, so Print places this text at Position unless a format is
        /// assigned later.
        /// </summary>
        public PrintableString(string displayString, XFont font, XColor fontColor)
        {
            this.displayString = displayString;
            this.font = font;
            this.fontColor = fontColor;

            // Takes the same snapshot as the default constructor, before any Position or Size is
            // assigned through the properties.
            this.layoutRectangle = GetSurroundingRectangle();
            this.stringFormat = null;
        }

        /// <summary>
        /// The only constructor that takes a format; with a non-null one, Print lays the text out
        /// inside layoutRectangle.
        /// </summary>
        public PrintableString(string displayString, XFont font, XColor fontColor,
                    XRect layoutRectangle, XStringFormat stringFormat)
        {
            this.displayString = displayString;
            this.font = font;
            this.fontColor = fontColor;
            this.layoutRectangle = layoutRectangle;
            this.stringFormat = stringFormat;
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// With no StringFormat the string is drawn at Position and LayoutRectangle is ignored.
        /// </summary>
        public override void Print(XGraphics xGraphics)
        {
            // The brush is built on each call from the current FontColor, so a colour set after
            // construction still applies.
            XSolidBrush drawTextBrush = new XSolidBrush(fontColor);

            if (null != stringFormat)
            {
                xGraphics.DrawString(displayString, font, drawTextBrush,
                                     layoutRectangle, stringFormat);
            }
            else
            {
                // This overload places Position on the text baseline, so text extends upward from
                // the given point.
                xGraphics.DrawString(displayString, font, drawTextBrush, Position);
            }

            // Children are drawn after the text, so they appear over it.
            PrintChildObjects(xGraphics);
        }

        #endregion
    }
}
