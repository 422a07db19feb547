/*
 * Writes a PDF report for one sample with iText. It starts with a property table, then adds a
 * block for each reported peak: a header line, and either "No spectrum" or a plot showing the
 * measured spectrum upward in black and the accepted library hit mirrored downward in red. A
 * single SpectrumPlot is reused for all peaks; each plot is rendered to a bitmap, cropped at both
 * sides and embedded at full table width. Report time, file name and margins are kept in static
 * fields so the nested page handler can draw a footer with page numbers. Errors are logged, not
 * thrown.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using iText.IO.Image;
using iText.Kernel.Events;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Kernel.Pdf.Xobject;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using UnknownProcessor.Logging;
using Image = iText.Layout.Element.Image;
using Path = System.IO.Path;
using Rectangle = iText.Kernel.Geom.Rectangle;

namespace UnknownProcessor.Report
{
    internal class SpectrumReporter
    {

        private readonly string _filename;
        private readonly Sample _sample;
        private readonly Batch _batch;
        /// <summary>
        /// Static so the nested PageNumberHandler, which has no reference to the reporter, can read
        /// them; each report overwrites them.
        /// </summary>
        private static DateTime _reportTime;
        private static string _reportFile;
        private static float _leftMargin;
        private static float _rightMargin;

        public static void Report(Sample sample, string filename)
        {
            try
            {
                var reporter = new SpectrumReporter(sample, filename);
                reporter.Execute();
            }
            catch (Exception ex)
            {
                Logging.Logging.Exception(ex, "Report");
            }
        }

        private SpectrumReporter(Sample sample, string filename)
        {
            _batch = sample.Batch;
            _sample = sample;
            _filename = filename;
        }


        /// <summary>
        /// Returns before the PdfWriter is created when there is no TIC data; otherwise the using
        /// blocks close the document, which also writes the file.
        /// </summary>
        private void Execute()
        {
            _reportFile = Path.GetFileName(_filename);
            _reportTime = DateTime.Now;

            // With no TIC, or no TIC data, return before the PdfWriter is created, so no file is
            // written at all.
            if (_sample.Tic?.HasData() != true)
                return;

            using (var writer = new PdfWriter(_filename))
            using (var pdf = new PdfDocument(writer))
            using (var doc = new Document(pdf))
            {
                _leftMargin = doc.GetLeftMargin();
                _rightMargin = doc.GetRightMargin();

                var handler = new PageNumberHandler();
                // Registered before content is added so the end-of-page event of each page reaches
                // the handler.
                pdf.AddEventHandler(PdfDocumentEvent.END_PAGE, handler);

                // Label column 25% and value column 75%, borderless at 10 pt; the 130 pt bottom
                // margin leaves space below the properties.
                var propTable = new Table(UnitValue.CreatePercentArray(new[] { 25f, 75f })).UseAllAvailableWidth();
                propTable.SetFixedLayout();
                propTable.SetBorderCollapse(BorderCollapsePropertyValue.COLLAPSE);

                AddCell(propTable, "Sample", TextAlignment.LEFT, Border.NO_BORDER, 1, 10f);
                AddCell(propTable, _sample.SampleName, TextAlignment.LEFT, Border.NO_BORDER, 1, 10f);
                AddCell(propTable, "File", TextAlignment.LEFT, Border.NO_BORDER, 1, 10f);
                AddCell(propTable, _sample.DataFile.FileName, TextAlignment.LEFT, Border.NO_BORDER, 1, 10f);
                AddCell(propTable, "Path", TextAlignment.LEFT, Border.NO_BORDER, 1, 10f);
                AddCell(propTable, _sample.DataPath, TextAlignment.LEFT, Border.NO_BORDER, 1, 10f);
                AddCell(propTable, "Acquired", TextAlignment.LEFT, Border.NO_BORDER, 1, 10f);
                AddCell(propTable, $"{_sample.AcqDateTime:yyy-MM-dd HH:mm}", TextAlignment.LEFT, Border.NO_BORDER, 1, 10f);
                propTable.SetMarginBottom(130);
                doc.Add(propTable);

                // One plot and one title object are reused for all peaks and cleared before each
                // is drawn.
                var spectrumPlot = new SpectrumPlot(20)
                {
                    OverLapFactor = 1.0
                };

                var pane = spectrumPlot.GraphPane;
                pane.YAxis.IsVisible = true;

                spectrumPlot.InitPaneObjects();
                // InfoObjs is read after InitPaneObjects; the title is styled once and only its
                // text changes per peak.
                var title = spectrumPlot.InfoObjs[pane];
                title.FontSpec.Border.Color = Color.Black;
                title.FontSpec.FontColor = Color.Black;
                title.IsVisible = true;

                // Only peaks with ReportCalculation above Exclude are included, in ReportIndex
                // order.
                foreach (var peak in _sample.Tic.Peaks.Where(p => p.ReportCalculation > ReportCalculation.Exclude).OrderBy(p => p.ReportIndex).ToList())
                {

                    var table = new Table(UnitValue.CreatePercentArray(new[] { 60f, 40f })).UseAllAvailableWidth();
                    var n = table.GetNumberOfColumns();
                    // Keeps a peak's header row and plot on the same page.
                    table.SetKeepTogether(true);
                  
                    table.SetFixedLayout();
                    table.SetMarginBottom(5);
                    table.SetBorderCollapse(BorderCollapsePropertyValue.COLLAPSE);
                    AddCell(table, $"#{peak.ReportIndex}  RT: {peak.Rt:0.000}  {peak.Name}", TextAlignment.LEFT, Border.NO_BORDER, 1, 7);
                    // LRI is shown only when LibRi > 1, and Match only when > 0; with both at 0
                    // only the library name and RI appear.
                    AddCell(table, $"Library: {peak.LibraryWithoutExtension}  RI: {peak.Ri:0}  {(peak.LibRi > 1 ? $"LRI: {peak.LibRi:0}" : "")}  {(peak.Match > 0 ? $"Match: {peak.Match}" : "")}",
                        TextAlignment.RIGHT,
                        Border.NO_BORDER, 1, 7);

                    if (!peak.HasSpectrum)
                    {
                        AddCell(table, "No spectrum", TextAlignment.LEFT, Border.NO_BORDER, n, 7);
                        doc.Add(table);
                        continue;
                    }

                    title.Text = "   " + peak.SpectrumTitle;
                    // The default range is 40 to 500, and each spectrum can narrow it. Both bounds
                    // use Math.Min: m/z values from 35 to 300 give xMin 35 and xMax 300.
                    double xMin = 40;
                    double xMax = 500;

                    var acceptedSpectrum = peak.AcceptedHit?.SpectrumPoints?.HasData() == true;

                    spectrumPlot.Clear();
                    if (peak.HasSpectrum)
                    {
                        var points = peak.Spectrum.SpectrumPoints.NormPoints;
                        var mz = points.Select(p => p.X).ToArray();
                        xMin = Math.Min(xMin, mz.Min());
                        xMax = Math.Min(xMax, mz.Max());

                        var intens = points.Select(p => p.Y).ToArray();
                        pane.AddStick(string.Empty, mz, intens, Color.Black);
                        spectrumPlot.AddCurvePointLabels(pane, 0);
                    }

                    if (acceptedSpectrum)
                    {
                        var hitPoints = peak.AcceptedHit.SpectrumPoints.NormPoints;
                        var hitMz = hitPoints.Select(p => p.X).ToArray();
                        // Intensities are negated so the hit is drawn below the axis; the fixed y
                        // range of −1200 to 1200 is symmetric for both spectra.
                        var hitIntens = hitPoints.Select(p => -p.Y).ToArray();
                        xMin = Math.Min(xMin, hitMz.Min());
                        xMax = Math.Min(xMax, hitMz.Max());
                        pane.AddStick(string.Empty, hitMz, hitIntens, Color.Red);
                        spectrumPlot.AddCurvePointLabels(pane, 0);
                    }

                    // One twentieth of the range is padded on each side, e.g. 35 to 300 gives a
                    // margin of 13.25 and an axis from 21.75 to 313.25.
                    var margin = (xMax - xMin) / 20;
                    pane.XAxis.Scale.Min = xMin - margin;
                    pane.XAxis.Scale.Max = xMax + margin;
                    pane.YAxis.Scale.Min = -1200;
                    pane.YAxis.Scale.Max = 1200;
                    spectrumPlot.AxisChange();
                    spectrumPlot.Invalidate();
                    var imageWidth = 1500;
                    var leftIgnore = 65;
                    var rightIgnore = 65;

                    // 1500 / 3.7 + 0.5 = 405.9, truncated to 405 pixels high.
                    var imageHeight = (int)(imageWidth / 3.7 + 0.5);
                    var original = pane.GetImage(imageWidth, imageHeight, 600, true);
                    // Crops 65 pixels off each side; for a 1500-pixel-wide render, 1370 pixels are
                    // kept, starting at x = 65.
                    var coordinates = new System.Drawing.Rectangle(leftIgnore, 0, original.Width - leftIgnore - rightIgnore, original.Height);
                    var bitmap = original.Clone(coordinates, PixelFormat.Undefined);
                    original.Dispose();

                    // The bitmap is disposed right after the PDF image data is created from it.
                    var image = new Image(ImageDataFactory.Create(bitmap, null));
                    bitmap.Dispose();
                    var cell = new Cell(1, n);
                    image.SetWidth(UnitValue.CreatePercentValue(100));
                    // Integer arithmetic: 100 * 405 / 1500 gives 27 percent.
                    image.SetHeight(UnitValue.CreatePercentValue(100 * imageHeight / imageWidth));
                    cell.Add(image);
                    table.AddCell(cell);
                    doc.Add(table);

                }

                // Called before the using blocks close the document, so the shared placeholder
                // holds the page count when it is written.
                handler.WriteTotal(pdf);
                doc.Flush();
                writer.Flush();
            }
        }

        /// <summary>
        /// Adds a one-row cell spanning colSpan columns, with padding zeroed on both paragraph and
        /// cell; the cell is returned so callers can style it further.
        /// </summary>
        internal static Cell AddCell(Table table, string text, TextAlignment alignment, Border border, int colSpan, float fontSize, float paddingRight = 0)
        {
            var cell = new Cell(1, colSpan);
            var paragraph = new Paragraph(text);
            paragraph.SetFontSize(fontSize);
            paragraph.SetTextAlignment(alignment);
            paragraph.SetPadding(0);
            paragraph.SetPaddingRight(paddingRight);
            cell.Add(paragraph);
            cell.SetPadding(0);
            cell.SetBorder(border);
            table.AddCell(cell);
            return cell;
        }

        /// <summary>
        /// The total page count is unknown while a page is finished, so each footer refers to one
        /// shared form XObject that WriteTotal fills in at the end.
        /// </summary>
        private class PageNumberHandler : IEventHandler
        {
            private readonly PdfFormXObject _totalPagesPlaceHolder = new PdfFormXObject(
                new Rectangle(0, 0, 40, 20));

            public void HandleEvent(Event e)
            {
                var documentEvent = (PdfDocumentEvent)e;
                var pdfDoc = documentEvent.GetDocument();
                var pageCount = pdfDoc.GetNumberOfPages();
                // Draws nothing while the document has only one page.
                if (pageCount <= 1)
                    return;

                var page = documentEvent.GetPage();
                var pageNum = pdfDoc.GetPageNumber(page);
                var pageSize = page.GetPageSize();
                var canvas = new PdfCanvas(page);
                var layoutCanvas = new Canvas(canvas, pageSize);

                var paragraph = new Paragraph($"Created: {_reportTime:yyyy-MM-dd HH:mm:ss}").SetFontSize(7);
                var x = _leftMargin;
                // The footer sits 20 pt above the bottom edge: the time at the left margin, the
                // file name centred, and the page number ending 20 pt inside the right margin.
                var y = pageSize.GetBottom() + 20;

                layoutCanvas.ShowTextAligned(paragraph, x, y, TextAlignment.LEFT);

                paragraph = new Paragraph("File: " + _reportFile).SetFontSize(7);
                x = pageSize.GetWidth() / 2;
                y = pageSize.GetBottom() + 20;
                layoutCanvas.ShowTextAligned(paragraph, x, y, TextAlignment.CENTER);

                paragraph = new Paragraph($"Page {pageNum}").SetFontSize(7);
                x = pageSize.GetRight() - _rightMargin - 20f;
                y = pageSize.GetBottom() + 20;
                layoutCanvas.ShowTextAligned(paragraph, x, y, TextAlignment.RIGHT);
                layoutCanvas.Close();

                // The placeholder is placed at the x where the right-aligned "Page n" text ends,
                // so its "of m" text follows it on the same baseline.
                canvas.AddXObjectAt(_totalPagesPlaceHolder, x, y);
                canvas.Release();
            }

            public void WriteTotal(PdfDocument pdf)
            {
                var pageCount = pdf.GetNumberOfPages();
                if (pageCount <= 1)
                    return;

                var canvas = new Canvas(_totalPagesPlaceHolder, pdf);
                // Draws "of m" 3 units into the 40 × 20 placeholder; with one page or none it
                // stays empty.
                canvas.ShowTextAligned(new Paragraph($"of {pageCount}").SetFontSize(7), 3, 0, TextAlignment.LEFT);
                canvas.Close();
            }
        }
    }
}
