/*
 * Shared constants and preconfigured PDFsharp colours and fonts that the printable objects take as
 * defaults. Objects copy these values in their constructors and can change them afterwards through
 * their own properties.
 */
using System.Drawing;
using PdfSharp.Drawing;

namespace DE.Velmerix.View.PDF.Basis
{
    /// <summary>
    /// This class holds the default values for PDF printing.
    /// </summary>
    public static class PrintableDefaults
    {
        #region Constants

        public const double MillimetersPerPoint = 0.5;
        public const double PointsPerMillimeter = 2.0; // using 2.0 for better calculations

        /// <summary>
        /// Millimetres in one inch, the standard conversion factor.
        /// </summary>
        public const double InchMM = 25.4;

        /// <summary>
        /// DPI = PT_PER_INCH / PDFPrinter.PT_PER_PEL.
        /// </summary>
        public const int Default_PDF_DPI = 144;

        /// <summary>
        /// Diagram size in millimetres. The pixel size below is a separate pair of values, and
        /// nothing in this class derives one from the other.
        /// </summary>
        public const int DefaultDiagramWidthMM = 266;
        public const int DefaultDiagramHeightMM = 110;

        public const int DefaultDiagramWidthPX = 1508;
        public const int DefaultDiagramHeightPX = 623;

        public const string DefaultFontFamily = "Arial";
        public const string FixedCommentFontFamily = "Courier New";

        public const float FontSize22PT = 22F;
        public const float FontSize10PT = 10F;
        public const float FontSize9PT = 9F;
        public const float FontSize8PT = 8F;

        public const double DefaultLineThickness = 1;

        #endregion

        #region Static Fields

        /// <summary>
        /// PDF colours of texts and lines.
        /// </summary>
        public static readonly XColor DefaultTextColor = XColors.Black;

        public static readonly XColor DefaultLineColor = XColors.Black;

        /// <summary>
        /// Each font is created once, when the class is first initialised. The same instance is
        /// then shared by every object that takes it as its default, for example PrintableText.
        /// </summary>
        public static readonly XFont DefaultFont10PTRegular = new XFont(DefaultFontFamily, FontSize10PT, XFontStyleEx.Regular);

        public static readonly XFont DefaultFont10PTBold = new XFont(DefaultFontFamily, FontSize10PT, XFontStyleEx.Bold);

        public static readonly XFont DefaultFont9PTRegular = new XFont(DefaultFontFamily, FontSize9PT, XFontStyleEx.Regular);

        public static readonly XFont DefaultFont9PTBold = new XFont(DefaultFontFamily, FontSize9PT, XFontStyleEx.Bold);

        public static readonly XFont DefaultFont8PTRegular = new XFont(DefaultFontFamily, FontSize8PT, XFontStyleEx.Regular);

        public static readonly XFont DefaultFont8PTBold = new XFont(DefaultFontFamily, FontSize8PT, XFontStyleEx.Bold);

        /// <summary>
        /// Fixed-width family at the same 10 point size as the regular text font.
        /// </summary>
        public static readonly XFont FixedCommentFont = new XFont(FixedCommentFontFamily, FontSize10PT, XFontStyleEx.Regular);

        #endregion
    }
}
