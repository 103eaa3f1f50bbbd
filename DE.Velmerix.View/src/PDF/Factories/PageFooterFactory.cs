using DE.Velmerix.View.Common;
using DE.Velmerix.View.PDF.Basis;
using DE.Velmerix.View.PDF.Custom;
using DE.Velmerix.View.PDF.Data;
using DE.Velmerix.View.Properties;
using PdfSharp.Drawing;
using System;
using System.Globalization;
using System.Text;
using PageData = DE.Velmerix.View.PDF.Data.PageData;

namespace DE.Velmerix.View.PDF.Factories
{
    /// <summary>
    /// Factory for PrintablePageFooter instances.
    /// </summary>
    public static class PageFooterFactory
    {
        #region Constants

        /// <summary>
        /// Separates the current page from the total page count.
        /// </summary>
        public const char PageNumberDelimiter = '/';
        /// <summary>
        /// Both time helpers format with this culture, so month names and separators don't follow
        /// the machine's regional settings.
        /// </summary>
        public const String EnglishCultureInfo = "en-US";
        /// <summary>
        /// Shown in place of a time equal to DateTime.MinValue, which is taken to mean the time was
        /// not set.
        /// </summary>
        public const String NotAvailableShortCut = "N/A";
        /// <summary>
        /// Put before the recording time only in relative mode; in any other mode the
        /// recording-time value is an empty string.
        /// </summary>
        public const String RelativeStartTimePrefix = "Start: ";

        /// <summary>
        /// This constant defines the base line thickness.
        /// </summary>
        public const double BaseLineThickness = 1;

        #region Font Settings

        public const String PrefixFontFamily = "Arial";
        public const float PrefixFontSize = 8;
        public const XFontStyleEx PrefixFontStyle = XFontStyleEx.Bold;

        public const String ValueFontFamily = "Arial";
        public const float ValueFontSize = 8;
        public const XFontStyleEx ValueFontStyle = XFontStyleEx.Regular;

        #endregion

        #region Public

        /// <summary>
        /// Not readonly, so a caller can change the date format for every later footer; each time
        /// string reads it when it is built.
        /// </summary>
        public static String DateTimeFormatString = Resources.DateFormat;

        public static readonly XFont PrefixFont = new XFont(PrefixFontFamily, PrefixFontSize, PrefixFontStyle);
        public static readonly XColor PrefixFontColor = XColors.Black;

        public static readonly XFont ValueFont = new XFont(ValueFontFamily, ValueFontSize, ValueFontStyle);
        public static readonly XColor ValueFontColor = XColors.Black;

        public static readonly XColor BaseLineColor = XColors.Black;

        public static readonly XStringFormat CopyrightStringFormat = XStringFormats.CenterLeft;
        public static readonly XStringFormat CompanyUrlStringFormat = XStringFormats.CenterLeft;
        public static readonly XStringFormat VersionStringFormat = XStringFormats.Center;
        public static readonly XStringFormat RecordingTimeStringFormat = XStringFormats.CenterRight;
        public static readonly XStringFormat PrintingTimeStringFormat = XStringFormats.CenterLeft;
        public static readonly XStringFormat EditorStringFormat = XStringFormats.Center;
        public static readonly XStringFormat PageNumberStringFormat = XStringFormats.CenterRight;

        #endregion

        #region Private

        /// <summary>
        /// VersionPrefix is a fixed literal, while the other prefixes are loaded from Resources
        /// when the class initialises.
        /// </summary>
        private static String VersionPrefix = "Version";
        private static String RecordingTimePrefixAbsolute = Resources.AbsoluteTimeBase;
        private static String RecordingTimePrefixRelative = Resources.RelativeTimeBase;
        private static String PrintingTimePrefix = Resources.PDF_Generated;
        private static String EditorPrefix = Resources.Editor;
        private static String PageNumberPrefix = Resources.Page;

        #endregion

        #endregion

        #region Private Fields

        /// <summary>
        /// Internal string builder.
        /// </summary>
        private static readonly StringBuilder stringBuilder = new StringBuilder();
        
        #endregion

        /// <summary>
        /// Builds a PrintablePageFooter object instance.
        /// </summary>
        /// <param name="pageData">PageData obejct instance.</param>
        /// <returns>PrintablePageFooter object instance.</returns>
        public static PrintablePageFooter CreatePrintablePageFooter(PageData pageData)
        {
            return new PrintablePageFooter()
            {
                BaseLineColor = BaseLineColor,
                BaseLineThickness = BaseLineThickness,
                PrefixFont = PrefixFont,
                PrefixFontColor = PrefixFontColor,
                ValueFont = ValueFont,
                ValueFontColor = ValueFontColor,
                Copyright = PageData.Copyright,
                CopyrightFont = PrefixFont,
                CopyrightFontColor = PrefixFontColor,
                CopyrightStringFormat = CopyrightStringFormat,
                CompanyURL = PageData.CompanyURL,
                CompanyURLFont = PrefixFont,
                CompanyURLFontColor = PrefixFontColor,
                CompanyURLStringFormat = CompanyUrlStringFormat,
                VersionPrefix = VersionPrefix,
                VersionValue = PageData.Version,
                VersionStringFormat = VersionStringFormat,
                RecordingTimePrefix = PageData.TimeMode == TimeModeType.Absolute
                                        ? RecordingTimePrefixAbsolute
                                        : RecordingTimePrefixRelative,
                RecordingTimeValue = BuildTimeString(PageData.RecordingTime, PageData.TimeMode),
                RecordingTimeStringFormat = RecordingTimeStringFormat,
                PrintingTimePrefix = PrintingTimePrefix,
                PrintingTimeValue = BuildTimeString(PageData.PrintingTime),
                PrintingTimeStringFormat = PrintingTimeStringFormat,
                EditorPrefix = EditorPrefix,
                EditorValue = PageData.Author,
                EditorStringFormat = EditorStringFormat,
                PageNumberPrefix = PageNumberPrefix,
                PageNumberValue = BuildPageNumberString(pageData.PageNumber),
                PageNumberStringFormat = PageNumberStringFormat
            };
        }

        #region Private Methods

        /// <summary>
        /// Builds a page number string.
        /// </summary>
        /// <param name="pageNumber">Number of the current page.</param>
        /// <returns>Page number string.</returns>
        private static String BuildPageNumberString(int pageNumber)
        {
            // Clearing first discards whatever an earlier helper left in the shared builder.
            stringBuilder.Clear();

            // Example: page 3 with TotalPages 10 gives "3/10". TotalPages is static, so it must be
            // set before the footers are built.
            stringBuilder.Append(pageNumber);
            stringBuilder.Append(PageNumberDelimiter);
            stringBuilder.Append(PageData.TotalPages);

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Builds a time string.
        /// </summary>
        /// <param name="time">DateTime compnent.</param>
        /// <returns>Time string.</returns>
        private static String BuildTimeString(DateTime time)
        {
            // The printing time has no prefix. DateTime.MinValue gives "N/A"; any other value is
            // formatted with DateTimeFormatString under en-US.
            return time == DateTime.MinValue ? NotAvailableShortCut :
                                               time.ToString(DateTimeFormatString, new CultureInfo(EnglishCultureInfo));
        }

        /// <summary>
        /// Builds a time string.
        /// </summary>
        /// <param name="time">DateTime compnent.</param>
        /// <param name="timeMode">Absolute or relative time mode.</param>
        /// <returns>Time string.</returns>
        private static String BuildTimeString(DateTime time, TimeModeType timeMode)
        {
            stringBuilder.Clear();

            // In any mode other than Relative nothing is appended, so the method returns an empty
            // string.
            if (timeMode == TimeModeType.Relative)
            {
                stringBuilder.Append(RelativeStartTimePrefix);
                // Example: in relative mode, a time equal to DateTime.MinValue reads "Start: N/A";
                // any other time puts the formatted date after the prefix.
                stringBuilder.Append(time == DateTime.MinValue ? NotAvailableShortCut : time.ToString(DateTimeFormatString, new CultureInfo(EnglishCultureInfo)));
            }

            return stringBuilder.ToString();
        }

        #endregion
    }
}
