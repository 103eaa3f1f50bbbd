/*
 * Builds and draws a fixed page header from millimetre constants: an application image on the
 * left, a title in the middle, a company image on the right and a base line under them. On each
 * Print the four parts are created as child objects from the current properties, then added and
 * drawn in that order. The layout comes only from the constants, so the header's own Position and
 * Size have no effect on where the parts appear.
 */
using PdfSharp.Drawing;

using DE.Velmerix.View.PDF.Data;
using System.Collections.Generic;
using DE.Velmerix.View.PDF.Basis;

namespace DE.Velmerix.View.PDF.Custom
{
    /// <summary>
    /// This class extends PrintableObject and represents the page header.
    /// </summary>
    public sealed class PrintablePageHeader : PrintableObject
    {
        #region Constants

        // a4 width (297 mm) - left margin (10 mm) - right margin (10 mm)
        public const int HeaderAreaXCoordinate = 10;
        /// <summary>
        /// All coordinates and sizes in this block are millimetres, turned into points with
        /// XUnit.FromMillimeter when the parts are built. For example, 10 mm becomes about 28.35
        /// points.
        /// </summary>
        public const int HeaderAreaYCoordinate = 10;
        public const int HeaderAreaWidth = 277;
        /// <summary>
        /// The header area spans 10 to 287 mm horizontally and 10 to 25 mm vertically.
        /// </summary>
        public const int HeaderAreaHeight = 15;

        public const int ApplicationAreaXCoordinate = HeaderAreaXCoordinate;
        public const int ApplicationAreaYCoordinate = HeaderAreaYCoordinate;
        public const int ApplicationAreaWidth = 30;
        /// <summary>
        /// The images are 2 mm shorter than the 15 mm header area, so their bottom edge at 23 mm
        /// sits above the base line at 25 mm.
        /// </summary>
        public const int ApplicationAreaHeight = 13;

        // a4 width (297 mm) - left margin (10 mm) - right margin (10 mm) - application area width (30 mm) - company image area width (30 mm)
        public const int TitleAreaXCoordinate = ApplicationAreaXCoordinate + ApplicationAreaWidth;
        public const int TitleAreaYCoordinate = HeaderAreaYCoordinate;
        /// <summary>
        /// Derived values: the title starts at 10 + 30 = 40 mm and is 277 - 30 - 30 = 217 mm wide,
        /// which fills the gap between the two images.
        /// </summary>
        public const int TitleAreaWidth = HeaderAreaWidth - ApplicationAreaWidth - CompanyImageAreaWidth;
        public const int TitleAreaHeight = HeaderAreaHeight;

        // a4 width (297 mm) - right margin (10 mm) - company image area width (30 mm)
        public const int CompanyImageAreaXPosition = HeaderAreaXCoordinate + HeaderAreaWidth - CompanyImageAreaWidth;
        public const int CompanyImageAreaYPosition = HeaderAreaYCoordinate;
        /// <summary>
        /// CompanyImageAreaXPosition above refers to this constant, which C# allows among
        /// constants. That gives 10 + 277 - 30 = 257 mm, so the company image ends at 287 mm, the
        /// right edge of the header.
        /// </summary>
        public const int CompanyImageAreaWidth = ApplicationAreaWidth;
        public const int CompanyImageAreaHeight = ApplicationAreaHeight;

        // a4 width (297 mm) - right margin (10 mm)
        public const int BaseLineStartXCoordinate = HeaderAreaXCoordinate;
        /// <summary>
        /// The base line runs along the bottom of the header area at 10 + 15 = 25 mm, from x = 10
        /// to x = 287 mm.
        /// </summary>
        public const int BaseLineStartYCoordinate = HeaderAreaYCoordinate + HeaderAreaHeight;
        public const int BaseLineEndXCoordinate = HeaderAreaXCoordinate + HeaderAreaWidth;
        public const int BaseLineEndYCoordinate = HeaderAreaYCoordinate + HeaderAreaHeight;
        #endregion

        #region Private Fields

        private XImage applicationImage;
        private XImage companyImage;

        private string title;
        private XFont titleFont;
        private XColor titleColor;
        /// <summary>
        /// No constructor assigns this field, so it stays null until TitleStringFormat is set.
        /// BuildTitle hands it on unchanged.
        /// </summary>
        private XStringFormat titleStringFormat;

        private double baseLineThickness;
        private XColor baseLineColor;

        #endregion

        #region Properties

        public XImage ApplicationImage
        {
            get { return applicationImage; }
            set { applicationImage = value; }
        }

        public XImage CompanyImage
        {
            get { return companyImage; }
            set { companyImage = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public XFont TitleFont
        {
            get { return titleFont; }
            set { titleFont = value; }
        }

        public XColor TitleColor
        {
            get { return titleColor; }
            set { titleColor = value; }
        }

        public XStringFormat TitleStringFormat
        {
            get { return titleStringFormat; }
            set { titleStringFormat = value; }
        }

        public double BaseLineThickness
        {
            get { return baseLineThickness; }
            set { baseLineThickness = value; }
        }

        public XColor BaseLineColor
        {
            get { return baseLineColor; }
            set { baseLineColor = value; }
        }

        #endregion

        #region Constructors
        public PrintablePageHeader()
        {
            applicationImage = null;
            companyImage = null;

            title = string.Empty;
            // Each header gets its own 22 point bold font instead of one from PrintableDefaults.
            titleFont = new XFont(PrintableDefaults.DefaultFontFamily, PrintableDefaults.FontSize22PT, XFontStyleEx.Bold);
            titleColor = PrintableDefaults.DefaultTextColor;

            baseLineThickness = PrintableDefaults.DefaultLineThickness;
            baseLineColor = PrintableDefaults.DefaultLineColor;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Children are rebuilt on every call, replacing those of an earlier Print, so a second Print
        /// draws one set of header parts again.
        /// </summary>
        public override void Print(XGraphics xGraphics)
        {
            ChildPrintableObjects.Clear();
            BuildPageHeaderPrintableObjects();

            PrintChildObjects(xGraphics);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads the images, title and line settings at call time, so changes made between prints
        /// appear in the next one.
        /// </summary>
        private void BuildPageHeaderPrintableObjects()
        {
            PrintableImage printableApplicationImage = BuildApplicationImage();
            PrintableString printableTitle = BuildTitle();
            PrintableImage printableCompanyImage = BuildCompanyImage();
            PrintableLine printableLine = BuildBaseLine();

            AddPrintableObjects(new List<PrintableObject>() { printableApplicationImage, printableTitle,
                            printableCompanyImage, printableLine});
        }

        /// <summary>
        /// A null ApplicationImage is passed through, and PrintableImage then draws nothing for
        /// this area.
        /// </summary>
        private PrintableImage BuildApplicationImage()
        {
            XPoint positionPoint = new XPoint(XUnit.FromMillimeter(ApplicationAreaXCoordinate), XUnit.FromMillimeter(ApplicationAreaYCoordinate));
            XSize sizingSize = new XSize(XUnit.FromMillimeter(ApplicationAreaWidth), XUnit.FromMillimeter(ApplicationAreaHeight));

            return new PrintableImage(positionPoint, sizingSize, ApplicationImage);
        }

        private PrintableString BuildTitle()
        {
            XPoint positionPoint = new XPoint(XUnit.FromMillimeter(TitleAreaXCoordinate), XUnit.FromMillimeter(TitleAreaYCoordinate));
            XSize sizingSize = new XSize(XUnit.FromMillimeter(TitleAreaWidth), XUnit.FromMillimeter(TitleAreaHeight));
            // The title gets its area only as LayoutRectangle. Position and Size are not set on
            // it, unlike the channel name in PrintableSeriesData.
            XRect layoutRectangle = new XRect(positionPoint, sizingSize);
            

            return new PrintableString() { DisplayString = Title, Font = titleFont, FontColor = titleColor, 
                LayoutRectangle = layoutRectangle, StringFormat = titleStringFormat };
        }

        private PrintableImage BuildCompanyImage()
        {
            XPoint positionPoint = new XPoint(XUnit.FromMillimeter(CompanyImageAreaXPosition), XUnit.FromMillimeter(CompanyImageAreaYPosition));
            XSize sizingSize = new XSize(XUnit.FromMillimeter(CompanyImageAreaWidth), XUnit.FromMillimeter(CompanyImageAreaHeight));

            return new PrintableImage(positionPoint, sizingSize, CompanyImage);
        }

        private PrintableLine BuildBaseLine()
        {
            // Start and end share the same y, so the line is horizontal across the full header
            // width of 277 mm.
            XPoint startPoint = new XPoint(XUnit.FromMillimeter(BaseLineStartXCoordinate), XUnit.FromMillimeter(BaseLineStartYCoordinate));
            XPoint endPoint = new XPoint(XUnit.FromMillimeter(BaseLineEndXCoordinate), XUnit.FromMillimeter(BaseLineEndYCoordinate));

            return new PrintableLine(startPoint, endPoint, baseLineColor, baseLineThickness);
        }

        #endregion
    }
}
