/*
 * Maps one PageData onto a configured PrintablePageContent. Only the page's diagram image, series
 * list and comment come from the page; every other setting is a fixed style for the legend and
 * comment boxes. PDFPageContentFactory calls this once per page, after the header and before the
 * footer are built.
 */
using DE.Velmerix.View.PDF.Basis;
using DE.Velmerix.View.PDF.Custom;
using DE.Velmerix.View.PDF.Data;
using DE.Velmerix.View.Properties;
using PdfSharp.Drawing;

namespace DE.Velmerix.View.PDF.Factories
{
    /// <summary>
    /// Factory for PrintablePageContent instances.
    /// </summary>
    public static class PageContentFactory
    {
        /// <summary>
        /// Builds a PrintablePageContent object instance.
        /// </summary>
        /// <param name="pageData">PageData object instance.</param>
        /// <returns>PrintablePageContent object instance.</returns>
        public static PrintablePageContent CreatePrintablePageContents(PageData pageData)
        {
            // Both boxes have border painting on and a light gray frame of thickness 1. The box
            // titles come from the Legend and Comment resource strings, so their text follows the
            // application's resources. Channel names use their own font, set separately from the
            // title font.
            return new PrintablePageContent()
            {
                DiagramImage = pageData.PageDiagramImage,
                LegendBoxTitle = Resources.Legend,
                LegendBoxTitleFont = PrintableDefaults.DefaultFont10PTBold,
                LegendBoxTitleColor = PrintableDefaults.DefaultTextColor,
                LegendBoxTitleFormat = XStringFormats.TopLeft,
                LegendBoxFrameLineColor = XColors.LightGray,
                LegendBoxFrameLineThickness = 1,
                LegendBoxPaintBorder = true,
                LegendBoxSeriesData = pageData.PageSeries,
                ChannelNameLineThickness = 1,
                ChannelNameFont = PrintableDefaults.DefaultFont8PTRegular,
                ChannelNameFontColor = PrintableDefaults.DefaultTextColor,
                CommentBoxTitle = Resources.Comment,
                CommentBoxTitleFont = PrintableDefaults.DefaultFont10PTBold,
                CommentBoxTitleColor = PrintableDefaults.DefaultTextColor,
                CommentBoxTitleFormat = XStringFormats.TopLeft,
                CommentBoxFrameLineColor = XColors.LightGray,
                CommentBoxFrameLineThickness = 1,
                CommentBoxText = pageData.PageComment,
                CommentBoxTextColor = PrintableDefaults.DefaultTextColor,
                CommentBoxTextFont = PrintableDefaults.FixedCommentFont,
                CommentBoxPaintBorder = true
            };
        }
    }
}
