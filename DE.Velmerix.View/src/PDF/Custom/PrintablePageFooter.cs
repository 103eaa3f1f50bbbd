/*
 * Draws a page footer into a PdfSharp XGraphics surface at fixed millimetre positions: a
 * horizontal baseline and a grid of text cells laid out in six columns of two rows each. Callers
 * set the texts, fonts, colours and string formats through the properties, and the constructor
 * fills every one with a default so an unconfigured footer still prints. Each Print call discards
 * the previous children, builds one line and twelve strings from the current field values, adds
 * them as children and hands them to PrintChildObjects. Nothing is cached between calls, so
 * property changes made before a Print appear in that print.
 */
using System.Collections.Generic;
using System.Drawing;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;
using DE.Velmerix.View.PDF.Basis;

namespace DE.Velmerix.View.PDF.Custom
{
    /// <summary>
    /// PrintablePageFooter  Page Footer part on the page.
    /// </summary>
    public sealed class PrintablePageFooter : PrintableObject
    {
        /// <summary>
        /// Footer bounds in millimetres, the unit every Build method passes to XUnit. The band runs
        /// from 190 to 200 mm vertically, which is two stacked 5 mm rows. Horizontally it runs from
        /// 10 to 287 mm, the same span the baseline constants use.
        /// </summary>
        public const int FooterXCoordinate = 10;
        public const int FooterYCoordinate = 190;
        public const int FooterWidth = 277;
        public const int FooterHeight = 10;

        public const int LegendBoxCommentBoxGap = 7;

        public const int CopyrightAreaXCoordinate = FooterXCoordinate;
        public const int CopyrightAreaYCoordinate = 190;
        public const int CopyrightAreaWidth = 45;
        public const int CopyrightAreaHeight = 5;

        public const int CompanyURLAreaXCoordinate = FooterXCoordinate;
        public const int CompanyURLAreaYCoordinate = 195;
        public const int CompanyURLAreaWidth = 45;
        public const int CompanyURLAreaHeight = 5;

        /// <summary>
        /// Each remaining column pairs a prefix cell in the upper row with a value cell of the same
        /// x and width in the lower row. Version spans 55 to 100 mm and recording time 100 to 145
        /// mm, so these two columns touch.
        /// </summary>
        public const int VersionPrefixAreaXCoordinate = 55;
        public const int VersionPrefixAreaYCoordinate = 190;
        public const int VersionPrefixAreaWidth = 45;
        public const int VersionPrefixAreaHeight = 5;

        public const int VersionValueAreaXCoordinate = 55;
        public const int VersionValueAreaYCoordinate = 195;
        public const int VersionValueAreaWidth = 45;
        public const int VersionValueAreaHeight = 5;

        public const int RecordingTimePrefixAreaXCoordinate = 100;
        public const int RecordingTimePrefixAreaYCoordinate = 190;
        public const int RecordingTimePrefixAreaWidth = 45;
        public const int RecordingTimePrefixAreaHeight = 5;

        public const int RecordingTimeValueAreaXCoordinate = 100;
        public const int RecordingTimeValueAreaYCoordinate = 195;
        public const int RecordingTimeValueAreaWidth = 45;
        public const int RecordingTimeValueAreaHeight = 5;

        /// <summary>
        /// The printing-time column starts at 152 mm, 7 mm after the recording-time column ends at
        /// 145 mm. Editor then spans 197 to 242 mm and page number 242 to 287 mm, so the last cell
        /// ends exactly where the baseline ends.
        /// </summary>
        public const int PrintingTimePrefixAreaXCoordinate = 152;
        public const int PrintingTimePrefixAreaYCoordinate = 190;
        public const int PrintingTimePrefixAreaWidth = 45;
        public const int PrintingTimePrefixAreaHeight = 5;

        public const int PrintingTimeValueAreaXCoordinate = 152;
        public const int PrintingTimeValueAreaYCoordinate = 195;
        public const int PrintingTimeValueAreaWidth = 45;
        public const int PrintingTimeValueAreaHeight = 5;

        public const int EditorPrefixAreaXCoordinate = 197;
        public const int EditorPrefixAreaYCoordinate = 190;
        public const int EditorPrefixAreaWidth = 45;
        public const int EditorPrefixAreaHeight = 5;

        public const int EditorValueAreaXCoordinate = 197;
        public const int EditorValueAreaYCoordinate = 195;
        public const int EditorValueAreaWidth = 45;
        public const int EditorValueAreaHeight = 5;

        public const int PageNumberPrefixAreaXCoordinate = 242;
        public const int PageNumberPrefixAreaYCoordinate = 190;
        public const int PageNumberPrefixAreaWidth = 45;
        public const int PageNumberPrefixAreaHeight = 5;

        public const int PageNumberValueAreaXCoordinate = 242;
        public const int PageNumberValueAreaYCoordinate = 195;
        public const int PageNumberValueAreaWidth = 45;
        public const int PageNumberValueAreaHeight = 5;

        /// <summary>
        /// The baseline is horizontal at 190 mm, the same y as the upper row of cells, so it runs
        /// along the top edge of the text. Its length, 287 − 10 = 277 mm, equals FooterWidth.
        /// </summary>
        public const int BaseLineStartXCoordinate = FooterXCoordinate;
        public const int BaseLineStartYCoordinate = 190;
        public const int BaseLineEndXCoordinate = 287;
        public const int BaseLineEndYCoordinate = 190;

        /// <summary>
        /// Thickness and colour are passed unchanged to the PrintableLine that BuildBaseLine
        /// creates.
        /// </summary>
        double baseLineThickness;
        XColor baseLineColor;

        string copyright;
        XFont copyrightFont;
        XColor copyrightFontColor;
        XStringFormat copyrightStringFormat;

        string companyURL;
        XFont companyURLFont;
        XColor companyURLFontColor;
        XStringFormat companyURLStringFormat;

        /// <summary>
        /// In each column the prefix and value texts are separate fields, but a single
        /// XStringFormat is applied to both cells of that column.
        /// </summary>
        string versionPrefix;
        string versionValue;
        XStringFormat versionStringFormat;
        string recordingTimePrefix;
        string recordingTimeValue;
        XStringFormat recordingTimeStringFormat;
        string printingTimePrefix;
        string printingTimeValue;
        XStringFormat printingTimeStringFormat;
        string editorPrefix;
        string editorValue;
        XStringFormat editorStringFormat;
        string pageNumberPrefix;
        string pageNumberValue;
        XStringFormat pageNumberStringFormat;

        /// <summary>
        /// One font and colour serve all five prefix cells, so changing them restyles every
        /// upper-row label at once.
        /// </summary>
        XFont prefixFont;
        XColor prefixFontColor;
        
        /// <summary>
        /// One font and colour serve all five value cells in the lower row.
        /// </summary>
        XFont valueFont;
        XColor valueFontColor;

        /// <summary>
        /// Plain accessors with no checks. A value set here is read only when the next Print
        /// rebuilds the children, so it does not alter anything an earlier call already drew.
        /// </summary>
        public double BaseLineThickness { get { return baseLineThickness; } set { baseLineThickness = value; } }
        public XColor BaseLineColor { get { return baseLineColor; } set { baseLineColor = value; } }
        public string Copyright { get { return copyright; } set { copyright = value; } }
        public XFont CopyrightFont { get { return copyrightFont; } set { copyrightFont = value; } }
        public XColor CopyrightFontColor { get { return copyrightFontColor; } set { copyrightFontColor = value; } }
        public XStringFormat CopyrightStringFormat { get { return copyrightStringFormat; } set { copyrightStringFormat = value; } }
        public string CompanyURL { get { return companyURL; } set { companyURL = value; } }
        public XFont CompanyURLFont { get { return companyURLFont; } set { companyURLFont = value; } }
        public XColor CompanyURLFontColor { get { return companyURLFontColor; } set { companyURLFontColor = value; } }
        public XStringFormat CompanyURLStringFormat { get { return companyURLStringFormat; } set { companyURLStringFormat = value; } }
        public string VersionPrefix { get { return versionPrefix; } set { versionPrefix = value; } }
        public string VersionValue { get { return versionValue; } set { versionValue = value; } }
        public XStringFormat VersionStringFormat { get { return versionStringFormat; } set { versionStringFormat = value; } }
        public string RecordingTimePrefix { get { return recordingTimePrefix; } set { recordingTimePrefix = value; } }
        public string RecordingTimeValue { get { return recordingTimeValue; } set { recordingTimeValue = value; } }
        public XStringFormat RecordingTimeStringFormat { get { return recordingTimeStringFormat; } set { recordingTimeStringFormat = value; } }
        public string PrintingTimePrefix { get { return printingTimePrefix; } set { printingTimePrefix = value; } }
        public string PrintingTimeValue { get { return printingTimeValue; } set { printingTimeValue = value; } }
        public XStringFormat PrintingTimeStringFormat { get { return printingTimeStringFormat; } set { printingTimeStringFormat = value; } }
        public string EditorPrefix { get { return editorPrefix; } set { editorPrefix = value; } }
        public string EditorValue { get { return editorValue; } set { editorValue = value; } }
        public XStringFormat EditorStringFormat { get { return editorStringFormat; } set { editorStringFormat = value; } }
        public string PageNumberPrefix { get { return pageNumberPrefix; } set { pageNumberPrefix = value; } }
        public string PageNumberValue { get { return pageNumberValue; } set { pageNumberValue = value; } }
        public XStringFormat PageNumberStringFormat { get { return pageNumberStringFormat; } set { pageNumberStringFormat = value; } }
        public XFont PrefixFont { get { return prefixFont; } set { prefixFont = value; } }
        public XColor PrefixFontColor { get { return prefixFontColor; } set { prefixFontColor = value; } }
        public XFont ValueFont { get { return valueFont; } set { valueFont = value; } }
        public XColor ValueFontColor { get { return valueFontColor; } set { valueFontColor = value; } }

        /// <summary>
        /// Sets defaults so that a footer printed without configuration still builds all thirteen
        /// children. Every text gets an empty string, every format is centred, and fonts and
        /// colours come from PrintableDefaults.
        /// </summary>
        public PrintablePageFooter()
        {
            // A thickness of 1 and the default line colour; both can be replaced through the
            // properties.
            this.baseLineThickness = 1;
            this.baseLineColor = PrintableDefaults.DefaultLineColor;

            // Empty strings rather than null, so every cell gets a non-null DisplayString unless a
            // caller assigns null through a property.
            this.copyright = string.Empty;
            this.copyrightFont = PrintableDefaults.DefaultFont8PTBold;
            this.copyrightFontColor = PrintableDefaults.DefaultTextColor;
            // XStringFormats.Center centres the text both horizontally and vertically inside its
            // 45 by 5 mm rectangle.
            this.copyrightStringFormat = XStringFormats.Center;

            this.companyURL = string.Empty;
            this.companyURLFont = PrintableDefaults.DefaultFont8PTBold;
            this.companyURLFontColor = PrintableDefaults.DefaultTextColor;
            this.companyURLStringFormat = XStringFormats.Center;

            this.versionPrefix = string.Empty;
            this.versionValue = string.Empty;
            this.versionStringFormat = XStringFormats.Center;

            this.recordingTimePrefix = string.Empty;
            this.recordingTimeValue = string.Empty;
            this.recordingTimeStringFormat = XStringFormats.Center;

            this.printingTimePrefix = string.Empty;
            this.printingTimeValue = string.Empty;
            this.printingTimeStringFormat = XStringFormats.Center;

            this.editorPrefix = string.Empty;
            this.editorValue = string.Empty;
            this.editorStringFormat = XStringFormats.Center;

            this.pageNumberPrefix = string.Empty;
            this.pageNumberValue = string.Empty;
            this.pageNumberStringFormat = XStringFormats.Center;

            this.prefixFont = PrintableDefaults.DefaultFont10PTBold;
            this.prefixFontColor = PrintableDefaults.DefaultTextColor;

            this.valueFont = PrintableDefaults.DefaultFont10PTRegular;
            this.valueFontColor = PrintableDefaults.DefaultTextColor;
        }

        /// <summary>
        /// Rebuilds the footer and draws it. The three steps depend on this order. Clearing first
        /// discards children left from an earlier call, building then adds a fresh set from the
        /// current values, and PrintChildObjects receives whatever the child list holds at that
        /// point, using the same XGraphics.
        /// </summary>
        public override void Print(XGraphics xGraphics)
        {
            // Starts each call from an empty child list, so children from an earlier Print on this
            // instance are not kept next to the new ones.
            this.ChildPrintableObjects.Clear();
            this.BuildPageFooterPrintableObjects();
            this.PrintChildObjects(xGraphics);
        }

        /// <summary>
        /// Creates the baseline and the twelve text cells with one Build call each, then registers
        /// all thirteen through a single AddPrintableObjects call. Every Build call reads the
        /// fields at that moment and creates new objects, so no child is shared between Print
        /// calls.
        /// </summary>
        private void BuildPageFooterPrintableObjects()
        {
            PrintableLine baseLine = this.BuildBaseLine();

            PrintableString copyright = this.BuildCopyright();
            PrintableString companyURL = this.BuildCompanyURL();

            PrintableString versionPrefix = this.BuildVersionPrefix();
            PrintableString versionValue = this.BuildVersionValue();

            PrintableString recordingTimePrefix = this.BuildRecordingTimePrefix();
            PrintableString recordingTimeValue = this.BuildRecordingTimeValue();

            PrintableString printingTimePrefix = this.BuildPrintingTimePrefix();
            PrintableString printingTimeValue = this.BuildPrintingTimeValue();

            PrintableString editorPrefix = this.BuildEditorPrefix();
            PrintableString editorValue = this.BuildEditorValue();

            PrintableString pageNumberPrefix = this.BuildPageNumberPrefix();
            PrintableString pageNumberValue = this.BuildPageNumberValue();
            
            // The list puts the baseline first, then the cells column by column from left to
            // right, with the upper cell of each column before the lower one.
            this.AddPrintableObjects(
                    new List<PrintableObject> {
                        baseLine,
                        copyright,
                        companyURL,
                        versionPrefix,
                        versionValue,
                        recordingTimePrefix,
                        recordingTimeValue,
                        printingTimePrefix,
                        printingTimeValue,
                        editorPrefix,
                        editorValue,
                        pageNumberPrefix,
                        pageNumberValue
                    }
            );
        }

        public PrintableLine BuildBaseLine()
        {
            XPoint start = new XPoint(new XUnit(BaseLineStartXCoordinate, XGraphicsUnit.Millimeter), new XUnit(BaseLineStartYCoordinate, XGraphicsUnit.Millimeter));
            XPoint end = new XPoint(new XUnit(BaseLineEndXCoordinate, XGraphicsUnit.Millimeter), new XUnit(BaseLineEndYCoordinate, XGraphicsUnit.Millimeter));
            return new PrintableLine(start, end, this.baseLineColor, this.baseLineThickness);
        }

        private PrintableString BuildCopyright()
        {
            XPoint origin = new XPoint(new XUnit(CopyrightAreaXCoordinate, XGraphicsUnit.Millimeter), new XUnit(CopyrightAreaYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(CopyrightAreaWidth, XGraphicsUnit.Millimeter), new XUnit(CopyrightAreaHeight, XGraphicsUnit.Millimeter));
            // XRect(origin, size) takes the origin as the top-left corner, so the cell extends
            // downward from y = 190 mm on the top-down XGraphics coordinate system.
            XRect layoutRectangle = new XRect(origin, size);
            PrintableString printableCopyright = new PrintableString
            {
                DisplayString = this.copyright,
                Font = this.copyrightFont,
                FontColor = this.copyrightFontColor,
                LayoutRectangle = layoutRectangle,
                StringFormat = this.copyrightStringFormat
            };
            return printableCopyright;
        }

        /// <summary>
        /// Same construction as BuildCopyright, but in the lower row. The rectangle runs from (10,
        /// 195) to (55, 200) mm, so it ends at the bottom edge of the footer.
        /// </summary>
        private PrintableString BuildCompanyURL()
        {
            XPoint origin = new XPoint(new XUnit(CompanyURLAreaXCoordinate, XGraphicsUnit.Millimeter), new XUnit(CompanyURLAreaYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(CompanyURLAreaWidth, XGraphicsUnit.Millimeter), new XUnit(CompanyURLAreaHeight, XGraphicsUnit.Millimeter));
            XRect layoutRectangle = new XRect(origin, size);
            
            PrintableString printableCompanyURL = new PrintableString
            {
                DisplayString = this.companyURL,
                Font = this.companyURLFont,
                FontColor = this.companyURLFontColor,
                LayoutRectangle = layoutRectangle,
                StringFormat = this.companyURLStringFormat
            };
            return printableCompanyURL;
        }

        /// <summary>
        /// The column builders from here on follow one pattern. The prefix cell uses the column's
        /// upper-row constants with the shared prefix font and colour. The value cell uses the
        /// lower-row constants with the shared value font and colour. Both take the column's single
        /// string format. For version, the prefix rectangle runs from (55, 190) to (100, 195) mm.
        /// </summary>
        public PrintableString BuildVersionPrefix()
        {
            XPoint origin = new XPoint(new XUnit(VersionPrefixAreaXCoordinate, XGraphicsUnit.Millimeter), new XUnit(VersionPrefixAreaYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(VersionPrefixAreaWidth, XGraphicsUnit.Millimeter), new XUnit(VersionPrefixAreaHeight, XGraphicsUnit.Millimeter));
            XRect layoutRectangle = new XRect(origin, size);
            PrintableString printableVersionPrefix = new PrintableString
            {
                DisplayString = this.versionPrefix,
                Font = this.prefixFont,
                FontColor = this.prefixFontColor,
                LayoutRectangle = layoutRectangle,
                StringFormat = this.versionStringFormat
            };
            return printableVersionPrefix;
        }

        /// <summary>
        /// The version value sits directly under its prefix, at (55, 195) to (100, 200) mm. Each
        /// label and its value are therefore stacked in the same 45 mm width.
        /// </summary>
        public PrintableString BuildVersionValue()
        {
            XPoint origin = new XPoint(new XUnit(VersionValueAreaXCoordinate, XGraphicsUnit.Millimeter), new XUnit(VersionValueAreaYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(VersionValueAreaWidth, XGraphicsUnit.Millimeter), new XUnit(VersionValueAreaHeight, XGraphicsUnit.Millimeter));
            XRect layoutRectangle = new XRect(origin, size);
            PrintableString printableVersionValue = new PrintableString
            {
                DisplayString = this.versionValue,
                Font = this.valueFont,
                FontColor = this.valueFontColor,
                LayoutRectangle = layoutRectangle,
                StringFormat = this.versionStringFormat
            };
            return printableVersionValue;
        }

        /// <summary>
        /// Recording-time label, spanning 100 to 145 mm across the upper row.
        /// </summary>
        public PrintableString BuildRecordingTimePrefix()
        {
            XPoint origin = new XPoint(new XUnit(RecordingTimePrefixAreaXCoordinate, XGraphicsUnit.Millimeter), new XUnit(RecordingTimePrefixAreaYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(RecordingTimePrefixAreaWidth, XGraphicsUnit.Millimeter), new XUnit(RecordingTimePrefixAreaHeight, XGraphicsUnit.Millimeter));
            XRect layoutRectangle = new XRect(origin, size);
            PrintableString printableRecordingTimePrefix = new PrintableString
            {
                DisplayString = this.recordingTimePrefix,
                Font = this.prefixFont,
                FontColor = this.prefixFontColor,
                LayoutRectangle = layoutRectangle,
                StringFormat = this.recordingTimeStringFormat
            };
            return printableRecordingTimePrefix;
        }

        /// <summary>
        /// Recording-time value under its label. It reuses recordingTimeStringFormat, so changing
        /// that format changes the alignment of both cells together.
        /// </summary>
        public PrintableString BuildRecordingTimeValue()
        {
            XPoint origin = new XPoint(new XUnit(RecordingTimeValueAreaXCoordinate, XGraphicsUnit.Millimeter), new XUnit(RecordingTimeValueAreaYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(RecordingTimeValueAreaWidth, XGraphicsUnit.Millimeter), new XUnit(RecordingTimeValueAreaHeight, XGraphicsUnit.Millimeter));
            XRect layoutRectangle = new XRect(origin, size);
            PrintableString printableRecordingTimeValue = new PrintableString
            {
                DisplayString = this.recordingTimeValue,
                Font = this.valueFont,
                FontColor = this.valueFontColor,
                LayoutRectangle = layoutRectangle,
                StringFormat = this.recordingTimeStringFormat
            };
            return printableRecordingTimeValue;
        }

        /// <summary>
        /// Printing-time label, spanning 152 to 197 mm across the upper row.
        /// </summary>
        public PrintableString BuildPrintingTimePrefix()
        {
            XPoint origin = new XPoint(new XUnit(PrintingTimePrefixAreaXCoordinate, XGraphicsUnit.Millimeter), new XUnit(PrintingTimePrefixAreaYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(PrintingTimePrefixAreaWidth, XGraphicsUnit.Millimeter), new XUnit(PrintingTimePrefixAreaHeight, XGraphicsUnit.Millimeter));
            XRect layoutRectangle = new XRect(origin, size);
            PrintableString printablePrintingTimePrefix = new PrintableString
            {
                DisplayString = this.printingTimePrefix,
                Font = this.prefixFont,
                FontColor = this.prefixFontColor,
                LayoutRectangle = layoutRectangle,
                StringFormat = this.printingTimeStringFormat
            };
            return printablePrintingTimePrefix;
        }

        /// <summary>
        /// Printing-time value, covering the same x range in the lower row.
        /// </summary>
        public PrintableString BuildPrintingTimeValue()
        {
            XPoint origin = new XPoint(new XUnit(PrintingTimeValueAreaXCoordinate, XGraphicsUnit.Millimeter), new XUnit(PrintingTimeValueAreaYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(PrintingTimeValueAreaWidth, XGraphicsUnit.Millimeter), new XUnit(PrintingTimeValueAreaHeight, XGraphicsUnit.Millimeter));
            XRect layoutRectangle = new XRect(origin, size);
            PrintableString printablePrintingTimeValue = new PrintableString
            {
                DisplayString = this.printingTimeValue,
                Font = this.valueFont,
                FontColor = this.valueFontColor,
                LayoutRectangle = layoutRectangle,
                StringFormat = this.printingTimeStringFormat
            };
            return printablePrintingTimeValue;
        }

        /// <summary>
        /// Editor label, spanning 197 to 242 mm across the upper row.
        /// </summary>
        public PrintableString BuildEditorPrefix()
        {
            XPoint origin = new XPoint(new XUnit(EditorPrefixAreaXCoordinate, XGraphicsUnit.Millimeter), new XUnit(EditorPrefixAreaYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(EditorPrefixAreaWidth, XGraphicsUnit.Millimeter), new XUnit(EditorPrefixAreaHeight, XGraphicsUnit.Millimeter));
            XRect layoutRectangle = new XRect(origin, size);

            PrintableString printableEditorPrefix = new PrintableString
            {
                DisplayString = this.editorPrefix,
                Font = this.prefixFont,
                FontColor = this.prefixFontColor,
                LayoutRectangle = layoutRectangle,
                StringFormat = this.editorStringFormat
            };
            return printableEditorPrefix;
        }

        /// <summary>
        /// Editor value below its label, styled with the shared value font and colour.
        /// </summary>
        public PrintableString BuildEditorValue()
        {
            XPoint origin = new XPoint(new XUnit(EditorValueAreaXCoordinate, XGraphicsUnit.Millimeter), new XUnit(EditorValueAreaYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(EditorValueAreaWidth, XGraphicsUnit.Millimeter), new XUnit(EditorValueAreaHeight, XGraphicsUnit.Millimeter));
            XRect layoutRectangle = new XRect(origin, size);

            PrintableString printableEditorValue = new PrintableString
            {
                DisplayString = this.editorValue,
                Font = this.valueFont,
                FontColor = this.valueFontColor,
                LayoutRectangle = layoutRectangle,
                StringFormat = this.editorStringFormat
            };
            return printableEditorValue;
        }

        /// <summary>
        /// Page-number label at 242 to 287 mm, the rightmost cell of the upper row. It reads the
        /// PageNumberPrefix and PageNumberStringFormat properties, which return the same fields the
        /// other builders read directly.
        /// </summary>
        public PrintableString BuildPageNumberPrefix()
        {
            XPoint origin = new XPoint(new XUnit(PageNumberPrefixAreaXCoordinate, XGraphicsUnit.Millimeter), new XUnit(PageNumberPrefixAreaYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(PageNumberPrefixAreaWidth, XGraphicsUnit.Millimeter), new XUnit(PageNumberPrefixAreaHeight, XGraphicsUnit.Millimeter));
            XRect layoutRectangle = new XRect(origin, size);
            PrintableString printablePageNumberPrefix = new PrintableString
            {
                DisplayString = this.PageNumberPrefix,
                Font = this.prefixFont,
                FontColor = this.prefixFontColor,
                LayoutRectangle = layoutRectangle,
                StringFormat = this.PageNumberStringFormat
            };
            return printablePageNumberPrefix;
        }

        /// <summary>
        /// Page-number value in the lower right corner, from 242 to 287 mm across and 195 to 200 mm
        /// down. It ends where both the baseline and the footer band end.
        /// </summary>
        public PrintableString BuildPageNumberValue()
        {
            XPoint origin = new XPoint(new XUnit(PageNumberValueAreaXCoordinate, XGraphicsUnit.Millimeter), new XUnit(PageNumberValueAreaYCoordinate, XGraphicsUnit.Millimeter));
            XSize size = new XSize(new XUnit(PageNumberValueAreaWidth, XGraphicsUnit.Millimeter), new XUnit(PageNumberValueAreaHeight, XGraphicsUnit.Millimeter));
            XRect layoutRectangle = new XRect(origin, size);
            PrintableString printablePageNumberValue = new PrintableString
            {
                DisplayString = this.pageNumberValue,
                Font = this.valueFont,
                FontColor = this.valueFontColor,
                LayoutRectangle = layoutRectangle,
                StringFormat = this.PageNumberStringFormat
            };
            return printablePageNumberValue;
        }
    }
}
