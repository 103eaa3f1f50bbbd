using DE.Velmerix.View.PDF.Data;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace DE.Velmerix.View.PDF.Factories
{
    /// <summary>
    /// Factory class which creates complete PdfDocument instances from DocumentData object.
    /// </summary>
    public static class PDFDocumentFactory
    {
        #region Public Methods

        /// <summary>
        /// Builts a complete pdf document form the applicable system object instances.
        /// </summary>
        /// <param name="documentData">DocumentData object instance containing all system data.</param>
        /// <returns>PdfDocument object instance.</returns>
        public static PdfDocument CreatePdfDocument(DocumentData documentData)
        {
            // The document metadata comes from DocumentInformation; the page data is read only for
            // drawing.
            var pdfDocument = new PdfDocument();
            pdfDocument.Info.Title = documentData.DocumentInformation.Title;
            pdfDocument.Info.Author = documentData.DocumentInformation.Author;
            pdfDocument.Info.Subject = documentData.DocumentInformation.Subject;
            pdfDocument.Info.Keywords = documentData.DocumentInformation.Keywords;
            pdfDocument.Info.Creator = documentData.DocumentInformation.Creator;

            // One A4 landscape page is added for each PageData in list order. An empty list gives
            // a document with no pages.
            foreach (PageData pageData in documentData.Pages)
            {
                PdfPage page = pdfDocument.AddPage();
                page.Size = PdfSharp.PageSize.A4;
                page.Orientation = PdfSharp.PageOrientation.Landscape;

                // The page layout depends on the page size and orientation, so both are set before
                // drawing.
                using (XGraphics xGraphics = XGraphics.FromPdfPage(page))
                {
                    PDFPageContentFactory.CreatePageContents(xGraphics, pageData);
                }
            }

            return pdfDocument;
        }

        #endregion
    }
}
