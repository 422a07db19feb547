/*
 * Builds the Excel report: it fills a workbook at filename from the sample, merges its sheets into
 * a copy of the template, deletes the filled file, then runs macros on the merged workbook, which
 * has the template's extension. Any failure is only logged.
 */
using System;
using System.IO;
using DataTypes;
using UnknownProcessor.Logging;

namespace UnknownProcessor.Report
{
    internal static class ExcelReporter
    {
        public static void Report(Sample sample, string template, string filename)
        {
            try
            {
                var excelFillSheets = new ExcelFillSheets(sample, filename);
                excelFillSheets.Execute();
                var excelCopySheets = new LineupExport.ExcelCopySheets(template, filename);
                excelCopySheets.Execute();
                File.Delete(filename);
                filename = Path.ChangeExtension(filename, Path.GetExtension(template));

                var macroRunner = new ExcelMacroRunner(filename, true);
                macroRunner.Execute();
            }
            catch (Exception ex)
            {
                Logging.Logging.Exception(ex, nameof(Report));
            }
        }
    }
}
