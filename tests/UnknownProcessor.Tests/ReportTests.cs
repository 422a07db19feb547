/*
 * Tests for the report window, covering filling an Excel template and a spectrum PDF for a
 * selected sample, refusing a missing template, copying sheets into a results workbook, and
 * reusing the single report window. Each test builds batch "b1" with samples S0 and S1 (files
 * run0.D and run1.D). Each sample has a 100-point TIC and eight peaks carrying an accepted Decane
 * hit, and S0 is the reference sample. RunReport writes the template and PDF choice into the
 * shared method settings and selects S1. It then clicks Report, answers every dialog with OK while
 * recording their captions, and returns the files in the report folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using PdfSharpCore.Pdf.IO;
using Xunit;

namespace UnknownProcessor.Tests
{
    public class ReportTests
    {
        private readonly string _folder;
        private readonly Batch _batch;

        public ReportTests()
        {
            TestEnvironment.Init();
            // The pattern is false when Instance is null or disposed, so a sample window always
            // exists before a report is run.
            if (!(FormSample.Instance is { IsDisposed: false }))
                new FormSample();
            _folder = TestEnvironment.NewFolder();
            _batch = new Batch { BatchPath = _folder, Name = "b1" };
            var entry = new LibEntry { Name = "Decane", Cas = "124-18-5", Library = "main.msp", SpectrumPoints = new SpectrumPoints(new[] { new DataPoint(57, 999), new DataPoint(142, 80) }) };
            for (var s = 0; s < 2; s++)
            {
                var sample = _batch.SampleList.NewSample();
                sample.FullFileName = Path.Combine(_folder, $"run{s}.D");
                sample.DataFile = new DataFile(sample.FullFileName);
                sample.SampleName = "S" + s;
                var tic = new Chromatogram(sample, ChromatogramType.TotalIonChromatogram)
                {
                    ChromatogramPoints = new ChromatogramPoints(Enumerable.Range(0, 100).Select(i => new DataPoint(i * 0.1, i % 7)))
                };
                sample.AddChromatogram(tic);
                for (var p = 0; p < 8; p++)
                {
                    // Sample 0 gets RTs 8, 7 … 1 and sample 1 gets 8.5, 7.5 … 1.5.
                    var peak = new Peak(tic) { Rt = 8 - p + s * 0.5, Response = 1000 };
                    peak.Spectrum = new PeakSpectrum(entry.SpectrumPoints, "apex");
                    tic.AddPeak(peak);
                    peak.AddHit(new Hit(peak, entry, 900));
                    peak.AcceptHit(peak.Hits.First(), false);
                }
            }
            _batch.ReferenceSample = _batch.SampleList[0];
            // The earliest peak of the reported sample is left out of both reports.
            _batch.SampleList[1].Tic.Peaks.Single(p => p.Rt == 1.5).ReportCalculation = ReportCalculation.Exclude;
        }

        /// <summary>
        /// The three template cells hold references the report fills in: the sample name, the first
        /// peak RT and the reference sample name.
        /// </summary>
        private string NewTemplate()
        {
            var template = Path.Combine(_folder, "template.xlsx");
            using (var wb = new XLWorkbook())
            {
                var ws = wb.AddWorksheet("Report");
                ws.Cell("A1").FormulaA1 = "Sample.SampleName";
                ws.Cell("A2").FormulaA1 = "INDEX(Peak.Rt,1)";
                ws.Cell("A3").FormulaA1 = "RefSample.SampleName";
                wb.SaveAs(template);
            }
            return template;
        }

        /// <summary>Clicks Report for the second sample, answering each dialog; gives the files written and the dialogs' captions.</summary>
        private string[] RunReport(string template, bool pdf, out string dialogs)
        {
            AppSettings.Instance.CurrentMethod.ReportTemplateFileName = template;
            AppSettings.Instance.CurrentMethod.IncludeSpectrumPdfReport = pdf;
            _batch.SampleList.SetSelection(new[] { _batch.SampleList[1] });
            var shown = "";
            using (var form = new FormReport(_batch))
            {
                form.Show();
                // Each dialog's caption is appended with a ";" so the test can check which dialogs
                // appeared and in what order.
                TestEnvironment.Click(form, "btReport_Click", d => { shown += d.Text + ";"; return DialogResult.OK; });
            }
            dialogs = shown;
            var dir = Path.Combine(_folder, "UnknownProcessor Reports");
            // Returns an empty array when the report folder was never created.
            return Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
        }

        [Fact]
        public void SampleReportFillsTheTemplateSheetAndThePdfOfItsReportedPeaks()
        {
            var files = RunReport(NewTemplate(), true, out var dialogs);

            // A successful report opens no dialog.
            Assert.Equal("", dialogs);
            var xlsx = files.Single(f => f.EndsWith(".xlsx"));
            // The file name starts with the batch name and the data file name run1, not the sample
            // name S1.
            Assert.StartsWith("b1_run1_", Path.GetFileName(xlsx));
            using (var wb = new XLWorkbook(xlsx))
            {
                var ws = wb.Worksheet("Report");
                Assert.True(ws.TabActive);
                Assert.Equal("S1", ws.Cell("A1").Value.ToString());
                // S1's peaks run 8.5 down to 1.5. With 1.5 excluded, the first reported RT is 2.5,
                // compared to 3 decimals.
                Assert.Equal(2.5, ws.Cell("A2").Value.GetNumber(), 3);
                Assert.Equal("S0", ws.Cell("A3").Value.ToString());
            }
            using (var pdf = PdfReader.Open(files.Single(f => f.EndsWith(".pdf")), PdfDocumentOpenMode.Import))
                Assert.Equal(2, pdf.PageCount);
        }

        [Fact]
        public void FailedSheetCopyLeavesTheResultsFileAsItWas()
        {
            // The results workbook already has a sheet named "Sample" with A1 set. The failed copy
            // must leave that cell unchanged on disk.
            var results = Path.Combine(_folder, "results.xlsx");
            using (var wb = new XLWorkbook())
            {
                wb.AddWorksheet("Sample").Cell("A1").Value = "Sample.SampleName";
                wb.SaveAs(results);
            }

            Assert.ThrowsAny<Exception>(() => new ExcelCopySheets(NewTemplate(), results).Execute());

            using (var wb = new XLWorkbook(results))
                Assert.Equal("Sample.SampleName", wb.Worksheet("Sample").Cell("A1").GetString());
        }

        [Fact]
        public void MissingTemplateIsRefusedWithAMessageAndWritesNothing()
        {
            var files = RunReport(Path.Combine(_folder, "missing.xlsx"), true, out var dialogs);

            // A missing template shows a single dialog, captioned UnknownProcessor, and no report
            // folder is created.
            Assert.Equal("UnknownProcessor;", dialogs);
            Assert.Empty(files);
        }

        [Fact]
        public void ReportWindowShownAgainTakesTheNewBatchAndGivesWayToTheReportMenu()
        {
            AppSettings.Instance.CurrentMethod.ReportTemplateFileName = NewTemplate();
            AppSettings.Instance.CurrentMethod.IncludeSpectrumPdfReport = false;
            _batch.SampleList.SetSelection(new[] { _batch.SampleList[1] });
            FormReport.ShowInstance(new Batch { BatchPath = TestEnvironment.NewFolder(), Name = "b0" });
            // The report lands in _folder and not in b0's folder, which shows that the already
            // open window took the new batch.
            FormReport.ShowInstance(_batch);
            TestEnvironment.Click(Application.OpenForms.OfType<FormReport>().Single(), "btReport_Click", d => DialogResult.OK);
            Assert.True(Directory.Exists(Path.Combine(_folder, "UnknownProcessor Reports")));

            // Report > Report asks for the window as a dialog while it is still open.
            var shown = "";
            // The Report menu on the sample window shows a dialog captioned "Report". Cancelling
            // it must leave no report window open.
            TestEnvironment.Click(FormSample.Instance, "tsmiReport_Click", d => { shown += d.Text + ";"; return DialogResult.Cancel; });
            Assert.Equal("Report;", shown);
            Assert.Empty(Application.OpenForms.OfType<FormReport>());
        }
    }
}
