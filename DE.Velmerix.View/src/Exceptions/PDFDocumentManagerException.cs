/*
 * Exception for PDF document handling that carries a PDFManagerError code next to the usual
 * message and inner exception, so a handler can tell which step failed. Each code has a
 * DescriptionAttributeI18N key equal to its own member name. A handler reads the code through
 * PdfManagerError and can also overwrite it there.
 */
namespace DE.Velmerix.View.Exceptions
{
    using System;
    using DE.Velmerix.View.Common;

    public class PDFDocumentManagerException : Exception
    {
        /// <summary>
        /// Values are set explicitly from 0 to 5, so a stored or compared number keeps meaning the
        /// same step if members are added or reordered.
        /// </summary>
        public enum PDFManagerError
        {
            [DescriptionAttributeI18N("Error_Undefined")]
            Error_Undefined = 0,

            [DescriptionAttributeI18N("Error_Create_PDF_Document")]
            Error_Create_PDF_Document = 1,

            [DescriptionAttributeI18N("Error_Save_PDF_Document")]
            Error_Save_PDF_Document = 2,

            [DescriptionAttributeI18N("Error_Show_PDF_Document")]
            Error_Show_PDF_Document = 3,

            [DescriptionAttributeI18N("Error_Print_PDF_Document")]
            Error_Print_PDF_Document = 4,

            [DescriptionAttributeI18N("Error_No_PDF_Viewer_Installed")]
            Error_No_PDF_Viewer_Installed = 5,
        }

        private PDFManagerError pdfManagerError;

        public PDFManagerError PdfManagerError
        {
            get
            {
                return pdfManagerError;
            }

            set
            {
                pdfManagerError = value;
            }
        }

        /// <summary>
        /// Sets Error_Undefined (0) explicitly, so an exception built without a code never claims a
        /// specific failed step.
        /// </summary>
        public PDFDocumentManagerException() 
        {
            pdfManagerError = PDFManagerError.Error_Undefined;
        }

        /// <summary>
        /// Only the code is stored; the message stays the base class default.
        /// </summary>
        public PDFDocumentManagerException(PDFManagerError error)
        {
            pdfManagerError = error;
        }

        public PDFDocumentManagerException(PDFManagerError error, string message) : base(message)
        {
            pdfManagerError = error;
        }

        public PDFDocumentManagerException(PDFManagerError error, string message, Exception inner) : base(message, inner) 
        {
            pdfManagerError = error;
        }
    }
}
