using DE.Velmerix.View.PDF.Basis;
using DE.Velmerix.View.PDF.Custom;
using DE.Velmerix.View.PDF.Data;
using PdfSharp.Drawing;
using System;
using System.IO;

namespace DE.Velmerix.View.PDF.Factories
{
    /// <summary>
    /// Factory for PrintablePageHeader instances.
    /// </summary>
    public static class PageHeaderFactory
    {
        #region Constants

        public const String TitleFontFamily = "Arial";
        public const float TitleFontSize = 20;
        public const XFontStyleEx TitleFontStyle = XFontStyleEx.Bold;

        /// <summary>
        /// This constant defines the base line thickness.
        /// </summary>
        public const double BaseLineThickness = 1;

        #endregion

        #region Public

        public static readonly XFont TitleFont = new XFont(TitleFontFamily, TitleFontSize, TitleFontStyle);

        public static readonly XColor TitleColor = XColors.Black;
        public static readonly XColor BaseLineColor = XColors.Black;

        #endregion

        /// <summary>
        /// Builds a PrintablePageHeader object instance.
        /// </summary>
        /// <param name="pageData">PageData object instance.</param>
        /// <returns>PrintablePageHeader object instance.</returns>
        public static PrintablePageHeader CreatePrintablePageHeader(PageData pageData)
        {
            // The logos, title and line style are the same on every page because they come from
            // static PageData members.
            return new PrintablePageHeader()
            {
                ApplicationImage = ToXImage(PageData.ApplicationImage),
                Title = PageData.DocumentTitle,
                TitleColor = PrintableDefaults.DefaultTextColor,
                TitleFont = TitleFont,
                TitleStringFormat = XStringFormats.Center,
                CompanyImage = ToXImage(PageData.CompanyImage),
                BaseLineColor = BaseLineColor,
                BaseLineThickness = BaseLineThickness
            };
        }

        /// <summary>
        /// The PDF image of a logo, passed on as PNG; none for no logo.
        /// </summary>
        private static XImage ToXImage(System.Drawing.Image image)
        {
            if (image == null)
            {
                return null;
            }
            MemoryStream stream = new MemoryStream();
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;
            return XImage.FromStream(stream);
        }
    }
}
