/*
 * Carries the data for one PDF page. Instance properties hold that page's number, diagram image,
 * comment and series. Static properties hold values that every page shares, and the header and
 * footer factories read them.
 */
using DE.Velmerix.View.Common;
using PdfSharp.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DE.Velmerix.View.PDF.Data
{
    public sealed class PageData
    {
        #region Document Data

        /// <summary>
        /// Static, so one value serves every PageData instance; set these before building any
        /// page's header or footer.
        /// </summary>
        public static TimeModeType TimeMode { get; set; }

        public static int TotalPages { get; set; }

        public static Image ApplicationImage { get; set; }

        public static String Copyright { get; set; }

        public static String CompanyURL { get; set; }

        public static String Version { get; set; }

        public static Image CompanyImage {get; set; }

        public static String DocumentTitle { get; set; }

        public static String Author { get; set; }

        public static DateTime RecordingTime { get; set; }

        public static DateTime PrintingTime { get; set; }

        #endregion

        #region Page Data

        public int PageNumber { get; set; }

        public XImage PageDiagramImage { get; set; }

        public String PageComment { get; set; }

        public List<SeriesData> PageSeries { get; set; }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public PageData()
        {
            // Starts as an empty list, so a page with no series gives a legend with no rows.
            PageSeries = new List<SeriesData>();
        }
    }
}
