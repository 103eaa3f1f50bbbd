/*
 * Holds the name and colour of one series shown as a legend row.
 */
using System;
using PdfSharp.Drawing;

namespace DE.Velmerix.View.PDF.Data
{
    public sealed class SeriesData
    {
        public String SeriesName { get; set; }

        public XColor SeriesColor { get; set; }
    }
}
