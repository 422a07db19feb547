/*
 * Builds a report workbook from a template for one sample, and logs any exception instead of
 * throwing it. Execute loads the template into _workbook, and every later step works on that
 * shared field, so it must run first. It then removes named references with the Batch, Sample,
 * RefSample and Peak prefixes. It refills the hidden "Sample", "Peak" and chromatogram sheets and
 * adds a named reference for each value cell, which lets the template refer to cells by name.
 * After the workbook is saved to filename, ExcelCopySheets runs with both the template and the
 * output path.
 */
using Infragistics.Documents.Excel;
using System;
using System.Reflection;
using AppSettingsCore;
using UnknownProcessor.Excel;
using UnknownProcessor.Logging;
using MoreLinq;
using TenTec.Windows.iGridLib;
using System.Windows.Forms;
using System.Linq;

namespace UnknownProcessor
{
    class ReporterGraph
    {
        private const string PrefixSeparator = @".";

        private readonly string _filename;
        private readonly string _template;
        private Workbook _workbook;

        private readonly Sample _sample;
        private readonly Batch _batch;

        public static void Report(Sample sample, string template, string filename)
        {
            try
            {
                var reporter = new ReporterGraph(sample, template, filename);
                reporter.Execute();

                var copySheets = new ExcelCopySheets(template, filename);
                copySheets.Execute();
            }
            catch (Exception ex)
            {
               Logging.Logging.Exception(ex, "Report");
            }
        }

        private ReporterGraph(Sample sample, string template, string filename)
        {
            _batch = sample.Batch;
            _sample = sample;
            _template = template;
            _filename = filename;
        }

        private void Execute()
        {
            _sample.ReportTime = DateTime.Now;
            _workbook = Workbook.Load(_template);

            // Every peak in the batch is reset to -1, so only peaks placed on the Peak sheet below
            // end up with a non-negative ReportIndex.
            _batch.PeakList.ForEach(p => { p.ReportIndex = -1; });

            CleanupWorkbook();
            FillSampleSheet();
            FillPeakSheet();
            FillChromatogramSheets();

            _workbook.Save(_filename);
        }

        private void CleanupWorkbook()
        {
            // Names are dropped before the sheets are refilled, so each name added later starts
            // from no existing definition. RefSample needs its own pass because "RefSample.Name"
            // does not start with "Sample.".
            RemoveNamesByPrefix("Batch");
            RemoveNamesByPrefix("Sample");
            RemoveNamesByPrefix("RefSample");
            RemoveNamesByPrefix("Peak");
        }

        private void CleanupWorksheet(Worksheet ws)
        {
            if (ws.Rows.Any())
            {
                ws.Rows.Remove(0, ws.Rows.Count());
            }
        }

        private void RemoveNamesByPrefix(string prefix)
        {
            // The separator is part of the match, so "Sample.Name" and "sample.name" are removed
            // but "SampleX" is kept.
            var names = _workbook.NamedReferences.Where(n => n.Name.StartsWith(prefix + PrefixSeparator, StringComparison.OrdinalIgnoreCase)).ToArray();
            foreach (var n in names) { _workbook.NamedReferences.Remove(n); }
        }

        private Worksheet CreateOrFindDataWorksheet(string name)
        {
            // The sheet is hidden and protected on every call, whether it already existed in the
            // template or was just added.
            var ws = _workbook.Worksheets.Exists(name) ? _workbook.Worksheets[name] : _workbook.Worksheets.Add(name);
            ws.DisplayOptions.Visibility = WorksheetVisibility.Hidden;
            ws.Protect(string.Empty, null, null, null, null, true, null, true, true);
            return ws;
        }

        private void FillSampleSheet()
        {
            var ws = CreateOrFindDataWorksheet("Sample");

            CleanupWorksheet(ws);

            // r is passed by ref so the sample rows follow the batch rows: the eight batch rows
            // fill rows 0 to 7, and sample properties start at row 8.
            int r = 0;
            FillSampleSheetWithBatchValues(ws, ref r);
            FillSampleSheetWithSampleValues(ws, ref r);
        }

        private void FillSampleSheetWithSampleValues(Worksheet ws, ref int r)
        {
            const string sheetname = "Sample";
            var props = typeof(Sample).GetProperties().Where(p => Attribute.IsDefined(p, typeof(ReportAttribute))).ToArray();
            foreach (var propInfo in props)
            {
                var reportAttribute = propInfo.GetCustomAttribute<ReportAttribute>();
                var name = sheetname + PrefixSeparator + (reportAttribute?.Name ?? propInfo.Name);

                var value = propInfo.GetValue(_sample);
                // With no reference sample, or when this sample is the reference, valueRef is
                // null, so the reference column gets an empty string.
                var valueRef = _batch.ReferenceSample == null || _batch.ReferenceSample == _sample ? null : propInfo.GetValue(_batch.ReferenceSample);

                SetSampleWorksheetCell(ws, name, value, valueRef, r++);
            }
        }

        private void FillSampleSheetWithBatchValues(Worksheet ws, ref int r)
        {
            const string sheetname = "Batch";
            SetSampleWorksheetCell(ws, sheetname + ".BatchPath", _batch.BatchPath ?? "", r++);
            SetSampleWorksheetCell(ws, sheetname + ".Name", _batch.Name ?? "", r++);
            SetSampleWorksheetCell(ws, sheetname + ".UserName", Environment.UserName ?? "", r++);
            SetSampleWorksheetCell(ws, sheetname + ".UserDomain", Environment.UserDomainName ?? "", r++);
            SetSampleWorksheetCell(ws, sheetname + ".UserDnsDomain", Environment.GetEnvironmentVariable("USERDNSDOMAIN") ?? "", r++);

            SetSampleWorksheetCell(ws, sheetname + ".ProductName", ProductNameService.ProductName ?? "", r++);
            SetSampleWorksheetCell(ws, sheetname + ".ProductVersion", Application.ProductVersion ?? "", r++);
            SetSampleWorksheetCell(ws, sheetname + ".Title", FormSample.Instance.Text ?? "", r++);
        }

        private void SetSampleWorksheetCell(Worksheet ws, string name, object value, int r)
        {
            // The name goes in the first column and the value in the second, and the named
            // reference points at the value cell. r is zero-based, so r = 0 gives row 1 in the
            // formula.
            ws.Rows[r].Cells[0].Value = name;
            SetCellValue(ws, r, 1, value);

            _workbook.NamedReferences.Add(name, string.Format(@"={0}!${1}${2}", ws.Name, 2.GetExcelColumnName(), r + 1), CellReferenceMode.A1);
        }

        private void SetSampleWorksheetCell(Worksheet ws, string name, object value, object valueRef, int r)
        {
            ws.Rows[r].Cells[0].Value = name;
            SetCellValue(ws, r, 1, value);
            SetCellValue(ws, r, 2, valueRef);

            _workbook.NamedReferences.Add(name, string.Format(@"={0}!${1}${2}", ws.Name, 2.GetExcelColumnName(), r + 1), CellReferenceMode.A1);
            // The reference value gets a parallel name with a "Ref" prefix, for example
            // "RefSample.Name", which points at the third column of the same row.
            _workbook.NamedReferences.Add("Ref" + name, string.Format(@"={0}!${1}${2}", ws.Name, 3.GetExcelColumnName(), r + 1), CellReferenceMode.A1);
        }

        private void SetCellValue(Worksheet ws, int r, int c, object value)
        {
            ExcelHelper.SetExcelValueAndFormat(ws.Rows[r].Cells[c], value);
        }

        private void SetCellValueAndFormat(Worksheet ws, int r, int c, PropertyInfo propInfo, Item item)
        {
            ExcelHelper.SetExcelValueAndFormat(ws.Rows[r].Cells[c], propInfo, item);
        }

        private void FillChromatogramSheets()
        {
            FillChromatogramSheet(_sample, _workbook, "ChromMS", _sample.Tic);
            FillChromatogramSheet(_sample, _workbook, "ChromGC", _sample.Fid);

            var referenceSample = _sample.Batch.ReferenceSample;
            // Reference chromatograms are only written when a reference exists and differs from
            // the reported sample.
            if (_sample.IsReferenceSample || referenceSample == null)
            {
                return;
            }

            FillChromatogramSheet(referenceSample, _workbook, "RefChromMS", referenceSample.Tic);
            FillChromatogramSheet(referenceSample, _workbook, "RefChromGC", referenceSample.Fid);
        }

        private void FillChromatogramSheet(Sample sample, Workbook wb, string sheetName, Chromatogram chromatogram)
        {
            // Unlike the Sample and Peak sheets, this sheet is hidden but not protected.
            var ws = wb.Worksheets.Exists(sheetName) ? wb.Worksheets[sheetName] : wb.Worksheets.Add(sheetName);
            ws.DisplayOptions.Visibility = WorksheetVisibility.Hidden;

            "RT,RI,Resp".Split(',').ForEach((h, i) => ws.Rows[0].Cells[i].Value = h);

            var cell = ws.Rows[1].Cells[0];
            // The header row is written even when there is no data, and the method returns before
            // any points are written.
            if (chromatogram == null || !chromatogram.HasData()) return;
            int r = cell.RowIndex;
            foreach (var p in chromatogram.ChromatogramPoints.DataPoints)
            {
                // Each point takes one row starting at row 1. X goes in the RT column, the RI
                // column is skipped by the extra increment, and Y goes in the Resp column.
                var c = cell.ColumnIndex;
                ws.Rows[r].Cells[c++].Value = p.X;
                c++;
                ws.Rows[r].Cells[c++].Value = p.Y;
                r++;
            }
        }

        private void FillPeakSheet()
        {
            const string sheetname = "Peak";
            var ws = CreateOrFindDataWorksheet(sheetname);

            CleanupWorksheet(ws);

            var peaks = new System.Collections.Generic.List<Peak>();
            if (_sample.Tic != null)
            {
                peaks.AddRange(_sample.Tic.Peaks);
            }

            // Excluded peaks are left out of the
            // report.
            peaks.RemoveAll(p => p.ReportCalculation <= ReportCalculation.Exclude);
            // Peaks with a retention index above 1 sort by that index, the rest by retention time;
            // for example, Ri 0 with Rt 5.2 sorts by the key 5.2.
            peaks = peaks.OrderBy(p => p.Ri > 1 ? p.Ri : p.Rt).ToList();

            int itemIndex = 0;
            foreach (var peak in peaks)
            {
                // ReportIndex is the peak's zero-based position in the sorted list, which places
                // the peak one row below that number on the sheet.
                peak.ReportIndex = itemIndex++;
            }

            // Each reported property gets its own column, with the header name in row 0 and one
            // row per peak below it.
            var props = typeof(Peak).GetProperties().Where(p => Attribute.IsDefined(p, typeof(ReportAttribute))).ToArray();
            int c = 0;
            foreach (var propInfo in props)
            {
                var reportAttribute = propInfo.GetCustomAttribute<ReportAttribute>();
                string name = sheetname + PrefixSeparator + (reportAttribute?.Name ?? propInfo.Name);


                // Values start at row 1 because row 0 holds the column header written by
                // SetNameForColumn.
                int r = 1;
                foreach (var peak in peaks)
                {
                    SetCellValueAndFormat(ws, r++, c, propInfo, peak);
                }

                // The range runs from row 2 to row r in one-based rows; with 5 peaks r is 6, which
                // gives $A$2:$A$6. With no peaks it is the empty cell $A$2, not $A$2:$A$1 (rows 1-2).
                SetNameForColumn(ws, r, c, name);

                c++;
            }
        }

        private void SetNameForColumn(Worksheet ws, int r, int c, string name)
        {
            var col = (c + 1).GetExcelColumnName();
            // Math.Max keeps the end row from falling below the start row.
            _workbook.NamedReferences.Add(name, string.Format(@"={0}!${1}${2}:${3}${4}", ws.Name, col, 2, col, Math.Max(r, 2)), CellReferenceMode.A1);
            ws.Rows[0].Cells[c].Value = name;
        }
    }
}
