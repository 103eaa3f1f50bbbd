using DE.Velmerix.View.PDF.Basis;
using DE.Velmerix.View.PDF.Custom;
using DE.Velmerix.View.PDF.Data;
using PdfSharp.Drawing;

namespace DE.Velmerix.View.PDF.Factories
{
    /// <summary>
    /// Factory class for creating printable page contents from page data.
    /// </summary>
    public static class PDFPageContentFactory
    {
        #region Public Methods

        /// <summary>
        /// Creates the content for the given XGraphics object depending 
        /// on the given page data.
        /// </summary>
        /// <param name="xGraphics">The target XGraphics containing the PDF page.</param>
        /// <param name="pageData">Element of PageData instance containing page information.</param>
        public static void CreatePageContents(XGraphics xGraphics, PageData pageData)
        {
            CreatePageContent(xGraphics, pageData);
        }

        /// <summary>
        /// Creates the content information on the given XGraphics instance.
        /// </summary>
        /// <param name="xGraphics">The target XGraphics containing the PDF page.</param>
        /// <param name="pageData">Element of PageData instance containing page information.</param>
        private static void CreatePageContent(XGraphics xGraphics, PageData pageData)
        {
            // All three parts are built first and then printed in order: header, content, footer.
            // Later parts are drawn over earlier ones where they overlap.
            PrintablePageHeader printablePageHeader = PageHeaderFactory.CreatePrintablePageHeader(pageData);

            PrintablePageContent printablePageContents = PageContentFactory.CreatePrintablePageContents(pageData);

            PrintablePageFooter printablePageFooter = PageFooterFactory.CreatePrintablePageFooter(pageData);

            printablePageHeader.Print(xGraphics);
            printablePageContents.Print(xGraphics);
            printablePageFooter.Print(xGraphics);
        }

        #endregion
    }
}
