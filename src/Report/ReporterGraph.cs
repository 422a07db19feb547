/*
 * Fills an Excel template with one sample's data and saves it under a new name, then hands the
 * template and output to ExcelCopySheets. Report first computes report indexes so that peaks carry
 * ReportIndex. Execute then loads the template and strips the template's names with the prefixes
 * it will write. It next fills hidden Sample, Peak and chromatogram sheets, naming value cells and
 * columns, and saves the result. Sample rows carry the reference sample's value in a third column
 * under a "Ref" name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BatchData;
using DataTypes;
using Infragistics.Documents.Excel;
using MoreLinq;
using UnknownProcessor.ExcelUtils;
using UnknownProcessor.Logging;
using AppSettings = DataTypes.AppSettings;

namespace UnknownProcessor.Report
{
	/// <summary>
	/// Reporter application
	/// </summary>
	internal class ReporterGraph
	{
		private readonly string _filename;
		/// <summary>
		/// Read by Workbook.Load and also passed to ExcelCopySheets after the output is saved.
		/// </summary>
		private readonly string _template;

		private Workbook _workbook;

		private const string PrefixSeparator = ".";

		private readonly Sample _sample;
		private readonly Batch _batch;

		public static void Report(Sample sample, string template, string filename)
		{
			try
			{
				// Called for its effect of setting ReportIndex on the peaks of the selected
				// lineups before the sheets are filled.
				ReportIndexService.CalculateReportIndex(sample);

				var reporter = new ReporterGraph(sample, template, filename);
				reporter.Execute();

				// Runs only after Execute has saved the output file.
				var copy = new ExcelCopySheets(template, filename);
				copy.Execute();
			}
			catch (Exception ex)
			{
				// Exceptions are logged and not rethrown, so the caller cannot tell whether the
				// report was written.
				Logging.Logging.Exception(ex, nameof(Report));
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

			// load the template file into a workbook
			_workbook = Workbook.Load(_template);

			// Removing the template's prefixed names first leaves the names added while filling as
			// the only ones with these prefixes.
			CleanupWorkbook();

			FillSampleSheet();

			FillPeakSheet();

			FillChromatogramSheets();

			// save the result
			_workbook.Save(_filename);
		}

		private void CleanupWorkbook()
		{
			RemoveNamesByPrefix("Batch");
			RemoveNamesByPrefix("Sample");
			// Covers the "Ref" + "Sample." names added by the five-argument SetSampleWorksheetCell
			// overload.
			RemoveNamesByPrefix("RefSample");
			RemoveNamesByPrefix("Peak");
		}

		private void CleanupWorksheet(Worksheet ws)
		{
			// Removes every existing row of the template sheet so no template rows stay below the
			// newly written ones.
			if (ws.Rows.Any())
			{
				ws.Rows.Remove(0, ws.Rows.Count());
			}
		}
		
		private void RemoveNamesByPrefix(string prefix)
		{
			// The matches are copied to an array first so that removals do not change the
			// collection being enumerated; the match ignores case.
			foreach (var n in _workbook.NamedReferences.Where(n => n.Name.StartsWith(prefix + PrefixSeparator, StringComparison.OrdinalIgnoreCase))
				.ToArray())
			{
				_workbook.NamedReferences.Remove(n);
			}
		}

		private Worksheet CreateOrFindDataWorksheet(string name)
		{
			Worksheet ws = (!_workbook.Worksheets.Exists(name)) ? _workbook.Worksheets.Add(name) : _workbook.Worksheets[name];

			// Data sheets are hidden; they are meant to be reached through their workbook names.
			ws.DisplayOptions.Visibility = WorksheetVisibility.Hidden;

			return ws;
		}

		private void FillSampleSheet()
		{
			var ws = CreateOrFindDataWorksheet("Sample");
			CleanupWorksheet(ws);

			int r = 0;
			FillSampleSheetWithBatchValues(ws, ref r);
			FillSampleSheetWithSampleValues(ws, ref r);
		}

		private void FillSampleSheetWithSampleValues(Worksheet ws, ref int r)
		{
			var pn = "Sample";

			// iterate all the public properties of the item to find
			// the ones that are flagged with the ReportAttribute
			foreach (var propInfo in typeof(Sample).GetProperties().Where(p => Attribute.IsDefined(p, typeof(ReportAttribute))).ToArray())
			{
				var ra = propInfo.GetCustomAttribute<ReportAttribute>();
				var name = pn + PrefixSeparator + ((ra != null) ? ra.Name : propInfo.Name);
				
				var value = propInfo.GetValue(_sample);
				// Null when there is no reference sample or this sample is the reference, leaving
				// the reference cell without a value.
				var valueRef = (_batch.ReferenceSample is null) || (_batch.ReferenceSample == _sample) ? null : propInfo.GetValue(_batch.ReferenceSample);

				SetSampleWorksheetCell(ws, name, value, valueRef, r++);
			}
		}

		private void FillSampleSheetWithBatchValues(Worksheet ws, ref int r)
		{
			var pn = "Batch";

			SetSampleWorksheetCell(ws, pn + PrefixSeparator + "BatchPath", _batch.BatchPath ?? "", r++);
			SetSampleWorksheetCell(ws, pn + PrefixSeparator + "Name", _batch.Name ?? "", r++);
			SetSampleWorksheetCell(ws, pn + PrefixSeparator + "UserName", Environment.UserName ?? "", r++);
			SetSampleWorksheetCell(ws, pn + PrefixSeparator + "UserDomain", Environment.UserDomainName ?? "", r++);
			SetSampleWorksheetCell(ws, pn + PrefixSeparator + "UserDnsDomain", Environment.GetEnvironmentVariable("USERDNSDOMAIN") ?? "", r++);
			SetSampleWorksheetCell(ws, pn + PrefixSeparator + "ProductName", AppSettingsCore.ProductNameService.ProductName ?? "", r++);
			SetSampleWorksheetCell(ws, pn + PrefixSeparator + "ProductVersion", Application.ProductVersion ?? "", r++);
			SetSampleWorksheetCell(ws, pn + PrefixSeparator + "Title", FormSample.Instance.Text ?? "", r++);
		}

		private void SetSampleWorksheetCell(Worksheet ws, string name, object value, int r)
		{
			// set the value
			ws.Rows[r].Cells[0].Value = name;
			SetCellValue(ws, r, 1, value);

			// set the named reference for this value
			_workbook.NamedReferences.Add(name, String.Format("={0}!${1}${2}", ws.Name, Utils.GetExcelColumnName(2), r + 1));
		}

		/// <summary>
		/// Writes the value in column index 1 and the reference value in index 2. It adds
		/// "Sample.X" for the first and "RefSample.X" for the second, both at row r + 1.
		/// </summary>
		private void SetSampleWorksheetCell(Worksheet ws, string name, object value, object valueRef, int r)
		{
			// set the value
			ws.Rows[r].Cells[0].Value = name;
			SetCellValue(ws, r, 1, value);
			SetCellValue(ws, r, 2, valueRef);

			// set the named reference for this value
			_workbook.NamedReferences.Add(name, String.Format("={0}!${1}${2}", ws.Name, Utils.GetExcelColumnName(2), r + 1));
			_workbook.NamedReferences.Add("Ref" + name, String.Format("={0}!${1}${2}", ws.Name, Utils.GetExcelColumnName(3), r + 1));
		}

		private void SetCellValue(Worksheet ws, int r, int c, object value)
		{
			ExcelHelper.SetExcelValueAndFormat(ws.Rows[r].Cells[c], value);
		}
		
		/// <summary>
		/// Here the format is chosen from the property and its item rather than from the value
		/// alone.
		/// </summary>
		private void SetCellValueAndFormat(Worksheet ws, int r, int c, PropertyInfo propInfo, Item item)
		{
			ExcelHelper.SetExcelValueAndFormat(ws.Rows[r].Cells[c], propInfo, item);
		}
		
		private void FillChromatogramSheets()
		{
			FillChromatogramSheet(_sample, _workbook, "ChromMS", _sample.Tic);
			FillChromatogramSheet(_sample, _workbook, "ChromGC", _sample.Fid);

			var refSample = _sample.Batch.ReferenceSample;
			if (_sample.IsReferenceSample || refSample is null)
			{
				return;
			}
			FillChromatogramSheet(refSample, _workbook, "RefChromMS", refSample.Tic);
			FillChromatogramSheet(refSample, _workbook, "RefChromGC", refSample.Fid);
		}

		private void FillChromatogramSheet(Sample sample, Workbook wb, string sheetName, Chromatogram chromatogram)
		{
			Worksheet ws = wb.Worksheets.Exists(sheetName) ? wb.Worksheets[sheetName] : wb.Worksheets.Add(sheetName);
			
			// Sheets reached here bypass CreateOrFindDataWorksheet, so they are hidden explicitly.
			ws.DisplayOptions.Visibility = WorksheetVisibility.Hidden;

			"RT,RI,Resp".Split(',').ForEach((h, i) => ws.Rows[0].Cells[i].Value = h);

			var start = ws.Rows[1].Cells[0];
			
			if ((chromatogram is null) || !chromatogram.HasData())
			{
				return;
			}
			
			int r = start.RowIndex;

			foreach (var dataPoint in chromatogram.ChromatogramPoints.DataPoints)
			{
				int c = start.ColumnIndex;

				ws.Rows[r].Cells[c++].Value = dataPoint.X;
				// Leaves the RI column empty so Y lands under Resp.
				c++;
				ws.Rows[r].Cells[c++].Value = dataPoint.Y;


				r++;
			}
		}

		private void FillPeakSheet()
		{
			var pn = "Peak";
			var ws = CreateOrFindDataWorksheet("Peak");
			CleanupWorksheet(ws);
			
			var peaks = new List<Peak>();
			// Only TIC peaks are written; without a Tic the sheet holds headings and empty-range
			// names only.
			if (!(_sample.Tic is null))
			{
				peaks.AddRange(_sample.Tic.Peaks);
			}

			// Peaks are kept by their own ReportCalculation, with no lineup filter.
			peaks.RemoveAll(p => p.ReportCalculation <= ReportCalculation.Exclude);
			// The sort key is Ri when it is above 1, otherwise Rt. A peak with Ri 1200 sorts at
			// 1200, while one with Ri 0 and Rt 5.3 sorts at 5.3.
			peaks = peaks.OrderBy(p => p.Ri > 1 ? p.Ri : p.Rt).ToList();

			var pinfos = typeof(Peak).GetProperties().Where(p => Attribute.IsDefined(p, typeof(ReportAttribute))).ToArray();

			int c = 0;
			foreach (var propInfo in pinfos)
			{
				var ra = propInfo.GetCustomAttribute<ReportAttribute>();
				var name = pn + PrefixSeparator + ((ra != null) ? ra.Name : propInfo.Name);

				int r = 1;
				foreach (var peak in peaks)
				{
					SetCellValueAndFormat(ws, r++, c, propInfo, peak);
				}
				// r is now the peak count plus 1, which is the last 1-based data row of this
				// column.
				SetNameForColumn(ws, r, c, name);
				c++;
			}
		}

		private void SetNameForColumn(Worksheet ws, int r, int c, string name)
		{
			// set the named reference for this value
			var c1 = Utils.GetExcelColumnName(c + 1);
			// With no peaks r is 1: the name is then the empty cell of row 2, not rows 1-2 with the heading.
			_workbook.NamedReferences.Add(name, String.Format("={0}!${1}${2}:${3}${4}", ws.Name, c1, 2, c1, Math.Max(r, 2)));
			
			// set the worksheet heading
			ws.Rows[0].Cells[c].Value = name;
		}

	}
}
