using DE.Velmerix.View.Exceptions;
using DE.Velmerix.View.PDF.Factories;
using DE.Velmerix.View.Utilities;
using log4net;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using System;
using System.IO;
using System.Reflection;
using System.Text;
using DE.Velmerix.View.PDF.Data;

namespace DE.Velmerix.View.PDF.Manager
{
    /// <summary>
    /// Static helper class for creating and showing PDF documents from application data.
    /// </summary>
    public static class PDFDocumentManager
    {
        #region Constants

        /// <summary>
        /// This constant defines the default target directory for the Windows operating system to fill locally saved PDF documents.
        /// </summary>
        public const string DefaultPDFDirectoryName = "LorvaToPDF";

        /// <summary>
        /// This constants defines the default PDF file extension.
        /// </summary>
        public const string PDFFileExtension = ".pdf";

        /// <summary>
        /// This character constant is used to built file name.
        /// </summary>
        public const char SplitCharacter = '.';

        /// <summary>
        /// This character constant is used to built file name.
        /// </summary>
        public const char OpenedRoundBracket = '(';

        /// <summary>
        /// This character constant is used to built file name.
        /// </summary>
        public const char ClosedRoundBracket = ')';

        /// <summary>
        /// This string constant defines the statement for opening a file.
        /// </summary>
        public const string Verb_Open = "open";

        #endregion

        #region Private Fields

        /// <summary>
        /// Logging framework.
        /// </summary>
        private static readonly ILog Logger;

        /// <summary>
        /// Internal string builder.
        /// </summary>
        private static readonly StringBuilder stringBuilder;

        #endregion

        #region Constructors

        /// <summary>
        /// Static constructor
        /// </summary>
        static PDFDocumentManager()
        {
            // The logger is named after this class so that its entries can be filtered by type.
            Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            // This builder is shared by every call of SavePDFDocument and is cleared before each
            // candidate name is built.
            stringBuilder = new StringBuilder();
            // PDFsharp's Core build finds no font by itself; the resolver must be set before the first XFont.
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new PDFFontResolver();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a pdf document from the given document data.
        /// </summary>
        /// <param name="documentData">DocumentData object instance containing all system data.</param>
        /// <returns>PdfDocument object instance.</returns>
        public static PdfDocument CreatePDFDocument(DocumentData documentData)
        {
            try
            {
                // Any failure inside the factory is logged with its details and rethrown as a
                // manager exception, so callers handle one exception type.
                return PDFDocumentFactory.CreatePdfDocument(documentData);
            }
            catch (Exception exception)
            {
                Logger.Error("Creating PDF document has failed!", exception);
                // The original exception goes to the log only; the thrown exception carries just
                // the error code.
                throw new PDFDocumentManagerException(PDFDocumentManagerException.PDFManagerError.Error_Create_PDF_Document);
            }
        }

        /// <summary>
        /// Takes the given pdf document and saves it into the given collection file object.
        /// </summary>
        /// <param name="pdfDocument">PdfDocument object instance.</param>
        /// <param name="fileInfo">FileInfo object instance</param>
        /// <returns>FileInfo object instance built from targeted full path.</returns>
        public static FileInfo SavePDFDocument(PdfDocument pdfDocument, FileInfo fileInfo)
        {
            try
            {
                // A file that does not exist yet is saved under the given name unchanged; only an
                // existing name starts the search for a free one.
                if (fileInfo.Exists)
                {
                    String directory = fileInfo.Directory.FullName;

                    // Numbering starts at 1 and rises until a name is found that no file uses yet,
                    // so an existing file is never overwritten.
                    int counter = 1;

                    do
                    {
                        stringBuilder.Clear();

                        // Only the part before the first dot is kept. "Report.v2.pdf" gives
                        // "Report", so the candidate becomes "Report(1).pdf".
                        String fileNameWithoutExtension = fileInfo.Name.Split(SplitCharacter)[0];

                        // A name that already ends with ")" has its trailing "(n)" removed first.
                        // Without this step, "Report(1)" would become "Report(1)(1)" instead of
                        // "Report(2)".
                        if(fileNameWithoutExtension.LastIndexOf(ClosedRoundBracket) == (fileNameWithoutExtension.Length -1 ))
                        {
                            int openedBracket = fileNameWithoutExtension.LastIndexOf(OpenedRoundBracket);

                            // A name such as "Report)" has no "(n)" to remove and is kept whole.
                            if (openedBracket >= 0)
                            {
                                fileNameWithoutExtension = fileNameWithoutExtension.Remove(openedBracket, fileNameWithoutExtension.Length - openedBracket);
                            }
                        }

                        stringBuilder.Append(fileNameWithoutExtension);
                        stringBuilder.Append(OpenedRoundBracket);
                        stringBuilder.Append(counter);
                        stringBuilder.Append(ClosedRoundBracket);
                        stringBuilder.Append(PDFFileExtension);

                        // The new name stays in the directory of the original file, and the loop
                        // checks it again.
                        fileInfo = new FileInfo(Path.Combine(directory, stringBuilder.ToString()));

                        counter++;

                    } while (fileInfo.Exists);
                }

                // The document is saved to the final name, which is either the original name or
                // the first free numbered one.
                pdfDocument.Save(fileInfo.FullName);
            }
            catch (Exception exception)
            {
                Logger.Error("Saving PDF document has failed!", exception);
                throw new PDFDocumentManagerException(PDFDocumentManagerException.PDFManagerError.Error_Save_PDF_Document);
            }

            // The caller must use the returned FileInfo, since it can differ from the one passed
            // in.
            return fileInfo;
        }

        /// <summary>
        /// Takes the given pdf document and starts the default application from operating system to show the pdf.
        /// </summary>
        /// <param name="fileInfo">FileInfo object containing the file information.</param>
        public static void ShowPDFDocument(FileInfo fileInfo)
        {
            try
            {
                // The file opens in the program the system has registered for its extension.
                FileAndProtocolHelper.OpenFile(fileInfo.FullName);
            }
            catch (Exception exception)
            {
                Logger.Error("Showing PDF document '" + fileInfo.FullName + "' has failed!", exception);
                throw new PDFDocumentManagerException(PDFDocumentManagerException.PDFManagerError.Error_Show_PDF_Document);
            }
        }

        /// <summary>
        /// Checks if a PDF Viewer is installed on the operating system.
        /// </summary>
        /// <exception cref="PDFDocumentManagerException">Occurs if no PDF Viewer is installed.</exception>
        public static void IsPDFViewerInstalled()
        {
            // This method either returns or throws; it returns no flag. It should be called before
            // ShowPDFDocument to report a missing viewer.
            if (!FileAndProtocolHelper.IsExecutableInstalled(PDFFileExtension, Verb_Open)) throw new PDFDocumentManagerException(PDFDocumentManagerException.PDFManagerError.Error_No_PDF_Viewer_Installed);
        }

        #endregion
    }
}
