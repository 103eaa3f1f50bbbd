/*
 * Printable object that lays out a string inside its own rectangle with PDFsharp's XTextFormatter,
 * in a chosen font, colour and paragraph alignment, optionally inside a border. GetModifiedText
 * and WrapText are separate helpers that break a given string into fixed-width lines of at most 63
 * characters. Print does not call them, so text that needs fixed lines must be wrapped before it
 * is assigned.
 */
using System.Text;
using System.Collections.Generic;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;

namespace DE.Velmerix.View.PDF.Basis
{
    /// <summary>
    /// This class extends PrintableObject to represent to be printable strings.
    /// </summary>
    public sealed class PrintableText : PrintableObject
    {
        #region Constants

        /// <summary>
        /// These negative values shrink the text rectangle by 3 units on every side when a border
        /// is drawn, which keeps the text off the border.
        /// </summary>
        private const int Width_Inflate_Factor = -3;
        private const int Height_Inflate_Factor = -3;

        private const string CR_LF = "\r\n";
        
        private const int MaximumCharactersPerLine = 63;

        #endregion

        #region Private Fields

        private string text;
        private XParagraphAlignment textAlignment;
        private XFont font;
        private XColor fontColor;
        private bool paintBorder;
        private double lineThickness;
        private XColor lineColor;

        #endregion

        #region Properties

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public XParagraphAlignment TextAlignment
        {
            get { return textAlignment; }
            set { textAlignment = value; }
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

        public bool PaintBorder
        {
            get { return paintBorder; }
            set { paintBorder = value; }
        }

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

        public PrintableText()
        {
            text = string.Empty;            
            textAlignment = XParagraphAlignment.Left;

            font = PrintableDefaults.DefaultFont10PTRegular;
            fontColor = PrintableDefaults.DefaultTextColor;

            paintBorder = false;

            lineThickness = PrintableDefaults.DefaultLineThickness;

            lineColor = PrintableDefaults.DefaultLineColor;
        }

        #endregion

        #region Public Methods

        public override void Print(XGraphics xGraphics)
        {
            XSolidBrush drawTextBrush = new XSolidBrush(fontColor);
                        
            XTextFormatter text_layout = new XTextFormatter(xGraphics);

            text_layout.Alignment = textAlignment;

            if (this.paintBorder)
            {
                XRect rectangle = this.GetSurroundingRectangle();
                // Example: a 100 by 20 rectangle at (0, 0) becomes 94 by 14 at (3, 3), while the
                // border itself is drawn on the full rectangle.
                rectangle.Inflate(Width_Inflate_Factor, Height_Inflate_Factor);
                XPen drawBorderPen = new XPen(this.lineColor, this.lineThickness);

                xGraphics.DrawRectangle(drawBorderPen, GetSurroundingRectangle());
                text_layout.DrawString(text, font, drawTextBrush, rectangle, XStringFormats.TopLeft);
            }
            else
            {
                text_layout.DrawString(text, font, drawTextBrush, GetSurroundingRectangle(), XStringFormats.TopLeft);
            }

            PrintChildObjects(xGraphics);
        }

        /// <summary>
        /// Wraps aText into 63-character chunks and adds a CR LF after every chunk that holds none.
        /// Example: 130 characters give chunks of 63, 63 and 4, each followed by CR LF. An empty
        /// string gives just CR LF.
        /// </summary>
        public string GetModifiedText(string aText)
        {
            StringBuilder comment = new StringBuilder();

            foreach (string partToDraw in WrapText(aText, MaximumCharactersPerLine))
            {
                comment.Append(partToDraw);

                if (!partToDraw.Contains(CR_LF))
                {
                    comment.Append(CR_LF);
                }
            }
            return comment.ToString();
        }

        /// <summary>
        /// Lazy iterator that cuts by character count, not at words, so nothing runs until the
        /// result is enumerated. aText must not be null, and length must be positive, since with
        /// zero a non-empty string never shrinks. A string of exactly twice the length yields two
        /// full chunks and then an empty one.
        /// </summary>
        public IEnumerable<string> WrapText(string aText, int length)
        {
            string toWrap = aText;

            while (toWrap.Length > length)
            {
                string partToDraw = toWrap.Substring(0, length);
                toWrap = toWrap.Substring(length);

                yield return partToDraw;
            }

            yield return toWrap;
        }
        #endregion
    }
}
