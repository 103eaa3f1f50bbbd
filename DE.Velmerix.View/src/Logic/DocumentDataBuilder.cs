/*
 * Turns a list of diagram controls into the document model for a printout, with one page per
 * control numbered from 1 in list order. Header values for the whole document, such as time mode,
 * page total, images, author and timestamps, are written into static members of PageData before
 * the pages are built. Every page therefore shares them, and a later call overwrites them. Each
 * page holds a PNG snapshot of its chart and the name and colour of each point-line series.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;

using Arction.LightningChartUltimate;
using Arction.LightningChartUltimate.Views;

using DE.Velmerix.View.Common;
using DE.Velmerix.View.GUI.Controls;
using DE.Velmerix.View.PDF.Data;

using log4net;

using PdfSharp.Drawing;

namespace DE.Velmerix.View.Logic
{
	public static class DocumentDataBuilder
	{
		private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType);

		public static DocumentData BuildDocumentData(IList<DiagramControl> diagramControls, DateTime measurementStart, TimeModeType timeMode, DocumentInformation documentInformation)
		{
			DocumentData documentData = new ();
			int pageNumber = 1;

			// These members are static, so they must be set before any page is created; with an
			// empty list TotalPages is 0 and the page list stays empty.
			PageData.TimeMode = timeMode;
			PageData.TotalPages = diagramControls.Count;
			PageData.Version = documentInformation.Version;
			PageData.CompanyImage = documentInformation.CompanyImage;
			PageData.ApplicationImage = documentInformation.ApplicationImage;
			PageData.Copyright = documentInformation.CopyRight;
			PageData.CompanyURL = documentInformation.CompanyURL;
			PageData.DocumentTitle = documentInformation.Title;
			PageData.Author = documentInformation.Author;
			PageData.RecordingTime = measurementStart;
			PageData.PrintingTime = DateTime.Now;


			documentData.DocumentInformation = documentInformation;
			documentData.Pages = new List<PageData>(PageData.TotalPages);
			// Select is lazy, so pageNumber++ runs once per element as the foreach pulls it; three
			// controls give pages 1, 2 and 3 in list order.
			foreach (PageData pageData in diagramControls.Select(diagramControl => CreatePageData(diagramControl, pageNumber++)))
			{
				documentData.Pages.Add(pageData);
			}

			return documentData;
		}

		private static PageData CreatePageData(DiagramControl diagramControl, int pageNumber)
		{
			return new PageData { PageComment = diagramControl.DiagramComment, PageDiagramImage = GetDiagramImage(diagramControl), PageNumber = pageNumber, PageSeries = CreateSeriesData(diagramControl.Chart.ViewXY.PointLineSeries) };
		}

		private static List<SeriesData> CreateSeriesData(IReadOnlyCollection<Arction.LightningChartUltimate.SeriesXY.PointLineSeries> series)
		{
			List<SeriesData> seriesData = new List<SeriesData>(series.Count);
			// ToArgb packs the chart colour into one int that XColor.FromArgb unpacks, so alpha is
			// kept along with red, green and blue.
			seriesData.AddRange(series.Select(pointLineSeries => new SeriesData { SeriesName = pointLineSeries.Title.Text, SeriesColor = XColor.FromArgb(pointLineSeries.LineStyle.Color.ToArgb()) }));
			return seriesData;
		}

		/// <summary>
		/// Returns null when rendering or loading the image throws. The exception is logged, and
		/// because the catch swallows it, the legend visibility is still restored afterwards.
		/// </summary>
		private static XImage GetDiagramImage(DiagramControl diagramControl)
		{
			XImage diagramImage = null;
			// hide legend while saving chart as image
			bool legendVisible = diagramControl.Chart.ViewXY.LegendBox.Visible;
			if (legendVisible)
			{
				diagramControl.Chart.ViewXY.LegendBox.Visible = false;
			}

			try
			{
				using (MemoryStream stream = new MemoryStream())
				{
					// The image is rendered at the fixed size of 1508 by 623 pixels passed here.
					diagramControl.Chart.SaveToStream(stream, TargetImageFormat.PNG, 1508, 623);
					diagramImage = XImage.FromStream(stream);
				}
			}
			catch (Exception ex)
			{
				Logger.ErrorFormat("Diagram image could not be created! {0}", ex);
			}

			if (legendVisible)
			{
				diagramControl.Chart.ViewXY.LegendBox.Visible = true;
			}


			return diagramImage;
		}
	}
}
