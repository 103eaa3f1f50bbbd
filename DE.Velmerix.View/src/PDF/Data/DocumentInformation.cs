/*
 * Holds document-wide values for PDF generation as plain settable properties. None is set here, so
 * each starts null until a caller assigns it.
 */
using DE.Velmerix.View.Common;
using System;
using System.Drawing;

namespace DE.Velmerix.View.PDF.Data
{
    /// <summary>
    /// Object based data representation used for pdf generation.
    /// </summary>
    public sealed class DocumentInformation 
    {
        public Image CompanyImage { get; set; }
        public String CopyRight { get; set; }
        public String CompanyURL { get; set; }
        public String Version { get; set; }
        public Image ApplicationImage { get; set; }
        /// <summary>
        /// PDFDocumentFactory copies Title through Creator into the PDF's metadata when it creates
        /// the document.
        /// </summary>
        public String Title { get; set; }
        public String Author { get; set; }
        public String Subject { get; set; }
        public String Keywords { get; set; }
        public String Creator { get; set; }
    }
}
