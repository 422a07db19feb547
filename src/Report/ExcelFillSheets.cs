/*
 * Builds a new Excel 2007 workbook for one sample and saves it to the given file. The constructor
 * computes the report lineups, which also stamps ReportIndex on their peaks. Execute then fills a
 * Sample sheet, a Peak sheet, chromatogram point sheets and peak lists, and each is reused if a
 * sheet of that name already exists. Sample-sheet rows and Peak-sheet columns each get a workbook
 * name of the form "Sample.X" or "Peak.X" pointing at their value cells. A peak is written only
 * when its lineup is among the computed lineups. Reference-sample sheets are added when the batch
 * has a reference sample other than this one.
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
	// ReSharper disable UnusedMember.Local
	
	/// <summary>
	/// Test extender of native Excel format functionality.
	/// This is used for investigating the functionality opportunities.
	/// </summary>
	internal class ExcelFillSheets
	{
		/// <summary>
		/// Output path handed to Workbook.Save at the end of Execute.
		/// </summary>
		private readonly string _filename;

		/// <summary>
		/// Only set inside Execute, so every Fill method and named-reference call depends on
		/// Execute having created it first.
		/// </summary>
		private Workbook _workbook;

		private const string PrefixSeparator = ".";
		/// <summary>
		/// Index 0 prefixes batch value names, 1 is both the sample sheet name and its name prefix,
		/// and 2 prefixes peak column names.
		/// </summary>
		private static readonly string[] PrefixNames = new[] {"Batch", "Sample", "Peak"};

		private readonly Sample _sample;
		private readonly Batch _batch;

		/// <summary>
		/// Lineups kept by ReportIndexService; used as the filter for which peaks reach the Peak
		/// sheet and peak lists.
		/// </summary>
		private readonly Lineup[] _lineups;
		
		public ExcelFillSheets(Sample sample, string filename)
		{
			_batch = sample.Batch;
			_sample = sample;
			_filename = filename;
			// Besides returning the lineups, this sets ReportIndex on their peaks, so peaks are
			// numbered before any sheet reads or sorts by ReportIndex.
			_lineups = ReportIndexService.CalculateReportIndex(sample);
		}

		public void Execute()
		{
			// Set before the sheets are filled, so the reflective read of Sample properties sees
			// this run's time.
			_sample.ReportTime = DateTime.Now;

			// create the workbook
			_workbook = new Workbook(WorkbookFormat.Excel2007);

			// fill in the sheet for the sample header
			FillSampleSheet();

			FillPeakSheet();

			FillChromatogramSheets();

			FillPeakList();

			// save the result
			_workbook.Save(_filename);
		}

		private Worksheet CreateOrFindDataWorksheet(string name)
		{
			// Returns the existing sheet when the name is taken, so a second call with the same
			// name adds nothing.
			return (!_workbook.Worksheets.Exists(name)) ? _workbook.Worksheets.Add(name) : _workbook.Worksheets[name];
		}

		private void FillSampleSheet()
		{
			var pn = PrefixNames[1];

			var ws = CreateOrFindDataWorksheet(pn);
	
			// The row counter is passed by ref and shared: the eight batch rows take rows 0 to 7,
			// and sample properties continue from row 8.
			int r = 0;
			FillSampleSheetWithBatchValues(ws, ref r);
			FillSampleSheetWithSampleValues(ws, ref r);
		}
		
		private void FillSampleSheetWithSampleValues(Worksheet ws, ref int r)
		{
			var pn = PrefixNames[1];

			// iterate all the public properties of the item to find
			// the ones that are flagged with the ReportAttribute
			foreach (var propInfo in typeof(Sample).GetProperties().Where(p => Attribute.IsDefined(p, typeof(ReportAttribute))).ToArray())
			{
				var ra = propInfo.GetCustomAttribute<ReportAttribute>();
				string name = pn + PrefixSeparator + ((ra != null) ? ra.Name : propInfo.Name);
				
				object value = propInfo.GetValue(_sample);
				
				// Post-increment passes the current row and advances the caller's counter for the
				// next property.
				SetSampleWorksheetCell(ws, name, value, r++);
			}
		}

		private void FillSampleSheetWithBatchValues(Worksheet ws, ref int r)
		{
			var pn = PrefixNames[0];
			
			// Null values become empty strings so each row still gets a text cell and a name.
			SetSampleWorksheetCell(ws, pn + PrefixSeparator + "BatchPath", _batch.BatchPath ?? "", r++);
			SetSampleWorksheetCell(ws, pn + PrefixSeparator + "Name", _batch.Name ?? "", r++);
			SetSampleWorksheetCell(ws, pn + PrefixSeparator + "UserName", Environment.UserName ?? "", r++);
			SetSampleWorksheetCell(ws, pn + PrefixSeparator + "UserDomain", Environment.UserDomainName ?? "", r++);
			// When the variable is not set, the row holds an empty string.
			SetSampleWorksheetCell(ws, pn + PrefixSeparator + "UserDnsDomain", Environment.GetEnvironmentVariable("USERDNSDOMAIN") ?? "", r++);
			SetSampleWorksheetCell(ws, pn + PrefixSeparator + "ProductName", AppSettingsCore.ProductNameService.ProductName ?? "", r++);
			SetSampleWorksheetCell(ws, pn + PrefixSeparator + "ProductVersion", Application.ProductVersion ?? "", r++);
			SetSampleWorksheetCell(ws, pn + PrefixSeparator + "Title", FormSample.Instance.Text ?? "", r++);
		}
		
		/// <summary>
		/// Writes the name in column index 0 and the value in index 1. The named reference uses
		/// GetExcelColumnName(2), the same value column counted from 1, with row r + 1 because
		/// Excel rows start at 1; for example, r = 0 gives "=Sample!$B$1".
		/// </summary>
		private void SetSampleWorksheetCell(Worksheet ws, string name, object value, int r)
		{
			// set the value
			ws.Rows[r].Cells[0].Value = name;
			SetCellValue(ws, r, 1, value);

			// set the named reference for this value
			_workbook.NamedReferences.Add(name, String.Format("={0}!${1}${2}", ws.Name, Utils.GetExcelColumnName(2), r + 1));
		}
		
		private void SetCellValue(Worksheet ws, int r, int c, object value)
		{
			// Both value and number format are left to ExcelHelper, based on the value's runtime
			// type.
			ExcelHelper.SetExcelValueAndFormat(ws.Rows[r].Cells[c], value);
		}
		
		private void FillChromatogramSheets()
		{
			// The MS sheet is filled from the Tic chromatogram and the GC sheet from the Fid
			// chromatogram.
			FillChromatogramSheet(_sample, _workbook, "ChromatogramMS", _sample.Tic);
			FillChromatogramSheet(_sample, _workbook, "ChromatogramGC", _sample.Fid);

			var refSample = _sample.Batch.ReferenceSample;
			// Reference sheets are skipped when this sample is itself the reference or the batch
			// has none.
			if (_sample.IsReferenceSample || refSample is null)
			{
				return;
			}
			FillChromatogramSheet(refSample, _workbook, "ChromatogramMS_Ref", refSample.Tic);
			FillChromatogramSheet(refSample, _workbook, "ChromatogramGC_Ref", refSample.Fid);
		}

		private void FillPeakList()
		{
			FillPeakList(_sample, _workbook, "PeaklistMS", ChromatogramType.MassSpectrum);
			FillPeakList(_sample, _workbook, "PeaklistGC", ChromatogramType.Fid);

			var refSample = _sample.Batch.ReferenceSample;
			if (_sample.IsReferenceSample || refSample is null)
			{
				return;
			}
			FillPeakList(refSample, _workbook, "PeaklistMS_Ref", ChromatogramType.MassSpectrum);
			FillPeakList(refSample, _workbook, "PeaklistGC_Ref", ChromatogramType.Fid);
		}

		private void FillPeakList(Sample sample, Workbook wb, string sheetName, ChromatogramType chromatogramType)
		{
			var ws = wb.Worksheets.Exists(sheetName) ? wb.Worksheets[sheetName] : wb.Worksheets.Add(sheetName);

			"ReportIndex,Comment,CompoundName,Cas,Rt,Ri,StartX,StartX,EndX,EndX,StartRi,EndRi,StartRi,EndRi,StartY,StartBl,EndBl,EndY,LabelOn".Split(',')
				.ForEach((h, i) => ws.Rows[0].Cells[i].Value = h);

			// Data begins at row index 1 below the headings. The headings are written before the
			// null or empty check, so a missing chromatogram still leaves a sheet with only its
			// header row.
			var start = ws.Rows[1].Cells[0];

			var chromatogram = sample.GetChromatogram(chromatogramType);
			if ((chromatogram is null) || (!chromatogram.HasData()))
			{
				return;
			}
			
			int r = start.RowIndex;

			foreach (var peak in chromatogram.Peaks)
			{
				// Rows stay contiguous because r advances only for written peaks; rows follow the
				// order of chromatogram.Peaks rather than ReportIndex.
				if (_lineups.Contains(peak.Lineup))
				{
					int c = start.ColumnIndex;

					// The 19 values below line up one-to-one with the 19 headings, from
					// ReportIndex in column 0 to LabelOn in column 18.
					ws.Rows[r].Cells[c++].Value = peak.ReportIndex;
					ws.Rows[r].Cells[c++].Value = peak.NamePeak.Comment;
					ws.Rows[r].Cells[c++].Value = peak.NamePeak.CompoundName ?? "";
					ws.Rows[r].Cells[c++].Value = peak.NamePeak.Cas ?? "";
					ws.Rows[r].Cells[c++].Value = peak.Rt;
					ws.Rows[r].Cells[c++].Value = peak.Ri;
					ws.Rows[r].Cells[c++].Value = peak.StartX;
					ws.Rows[r].Cells[c++].Value = peak.StartX;
					ws.Rows[r].Cells[c++].Value = peak.EndX;
					ws.Rows[r].Cells[c++].Value = peak.EndX;
					// The four StartRi and EndRi columns are filled with 0 rather than peak
					// values.
					ws.Rows[r].Cells[c++].Value = 0;
					ws.Rows[r].Cells[c++].Value = 0;
					ws.Rows[r].Cells[c++].Value = 0;
					ws.Rows[r].Cells[c++].Value = 0;
					ws.Rows[r].Cells[c++].Value = peak.StartY;
					ws.Rows[r].Cells[c++].Value = peak.StartBl;
					ws.Rows[r].Cells[c++].Value = peak.EndBl;
					ws.Rows[r].Cells[c++].Value = peak.EndY;
					ws.Rows[r].Cells[c++].Value = peak.ReportChromatogramLabel;
					
					r++;
				}
			}
		}

		/// <summary>
		/// Writes one row per data point: X under RT and Y under Resp, with the RI column left
		/// empty.
		/// </summary>
		private void FillChromatogramSheet(Sample sample, Workbook wb, string sheetName, Chromatogram chromatogram)
		{
			var ws = wb.Worksheets.Exists(sheetName) ? wb.Worksheets[sheetName] : wb.Worksheets.Add(sheetName);

			"RT,RI,Resp".Split(',').ForEach((h, i) => ws.Rows[0].Cells[i].Value = h);

			var start = ws.Rows[1].Cells[0];
			
			if ((chromatogram is null) || (!chromatogram.HasData()))
			{
				return;
			}
			
			int r = start.RowIndex;

			foreach (var dataPoint in chromatogram.ChromatogramPoints.DataPoints)
			{
				int c = start.ColumnIndex;

				ws.Rows[r].Cells[c++].Value = dataPoint.X;
				// Skips the RI column so Y lands under the Resp heading.
				c++;
				ws.Rows[r].Cells[c++].Value = dataPoint.Y;

				r++;
			}
		}

		private void FillPeakSheet()
		{
			var pn = PrefixNames[2];
			var ws = CreateOrFindDataWorksheet("Peak");
			
			var peaks = new List<Peak>();
			// Only TIC peaks feed this sheet; a sample without Tic yields a sheet with headings
			// and empty-range names only.
			if (!(_sample.Tic is null))
			{
				peaks.AddRange(_sample.Tic.Peaks);
			}

			// Peaks outside the report lineups are dropped, and the rest are sorted by the
			// ReportIndex set in the constructor, so rows follow lineup order.
			peaks.RemoveAll(p => !_lineups.Contains(p.Lineup));
			peaks = peaks.OrderBy(p => p.ReportIndex).ToList();

			var pinfos = typeof(Peak).GetProperties().Where(p => Attribute.IsDefined(p, typeof(ReportAttribute))).ToArray();

			// Each report-flagged Peak property becomes column c, with one row per peak starting
			// at row 1 below the heading.
			int c = 0;
			foreach (var propInfo in pinfos)
			{
				var ra = propInfo.GetCustomAttribute<ReportAttribute>();
				string name = pn + PrefixSeparator + ((ra != null) ? ra.Name : propInfo.Name);

				int r = 1;
				foreach (var peak in peaks)
				{
					object value = propInfo.GetValue(peak);
					SetCellValue(ws, r++, c, value);
				}
				// After the loop r equals the peak count plus 1, which is the last data row as a
				// 1-based Excel row; for example, 3 peaks give r = 4.
				SetNameForColumn(ws, r, c, name);
				c++;
			}
		}
		
		/// <summary>
		/// The range runs from row 2 to r; with three peaks r is 4, giving $A$2:$A$4. With no peaks
		/// r is 1 and the range is the empty cell $A$2, as $A$2:$A$1 would take in the heading.
		/// </summary>
		private void SetNameForColumn(Worksheet ws, int r, int c, string name)
		{
			// set the named reference for this value
			string c1 = Utils.GetExcelColumnName(c + 1);
			_workbook.NamedReferences.Add(name, String.Format("={0}!${1}${2}:${3}${4}", ws.Name, c1, 2, c1, Math.Max(r, 2)));
			
			// set the worksheet heading
			ws.Rows[0].Cells[c].Value = name;
		}
	}
}
