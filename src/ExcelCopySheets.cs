/*
 * Rebuilds a results workbook from a template. The template's "Sample" and "Peak" sheets are
 * cleared and refilled with the values and number formats of the same-named sheets in the results
 * file. The template's names that start with the listed prefixes are replaced by the results
 * file's names. Execute drives one hidden Excel instance through nested try/finally blocks, so
 * each opened workbook is closed and Excel quits even when a step throws. The finished template is
 * saved over the results path only after the results workbook has been closed.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace UnknownProcessor
{
    public class ExcelCopySheets
    {
        private readonly string _template;
        private readonly string _filename;

        public ExcelCopySheets(string template, string filename)
        {
            _template = template;
            _filename = filename;
        }

        public void Execute()
        {
            // The instance is created late-bound from its ProgID, so a misspelled member on any of
            // these dynamic objects fails only at runtime.
            dynamic app = Microsoft.VisualBasic.Interaction.CreateObject("Excel.Application");
            app.EnableEvents = false;
            // With alerts off, the later SaveAs over an existing file overwrites it without a
            // prompt.
            app.DisplayAlerts = false;
            app.ScreenUpdating = false;

            try
            {
                // Open template and the file
                dynamic wbT = app.Workbooks.Open(_template, 2, true);
                try
                {
                    dynamic wsT = wbT.ActiveSheet;
                    try
                    {
                        // Opened read-only, since it is only read from and is closed without
                        // saving.
                        dynamic wb = app.Workbooks.Open(_filename, 2, true);
                        try
                        {
                            // A missing source sheet makes this indexer throw, which unwinds
                            // through the finally blocks without saving anything.
                            dynamic sampleSheet = wb.Worksheets["Sample"];
                            dynamic peakSheet = wb.Worksheets["Peak"];

                            dynamic sampleTemplateSheet = FindOrCreateWorksheet(wbT, "Sample");
                            dynamic peakTemplateSheet = FindOrCreateWorksheet(wbT, "Peak");

                            // Clean template sheets
                            sampleTemplateSheet.Unprotect();
                            // Unprotect is called without a password. ClearContents removes values
                            // but keeps cell formatting.
                            peakTemplateSheet.Unprotect();
                            sampleTemplateSheet.Cells.ClearContents();
                            peakTemplateSheet.Cells.ClearContents();

                            //Copy values and number formats of both sheets
                            var backup = Clipboard.GetDataObject();
                            // Pasting goes through the system clipboard, so whatever the user had
                            // there is put back afterwards, even if the copy throws.
                            try
                            {
                                CopyUsedRange((object)sampleSheet, (object)sampleTemplateSheet);
                                CopyUsedRange((object)peakSheet, (object)peakTemplateSheet);
                            }
                            finally
                            {
                                // A null backup means there was nothing to restore, so the Excel
                                // range is cleared off the clipboard instead.
                                if (backup == null)
                                {
                                    Clipboard.Clear();
                                }
                                else
                                {
                                    Clipboard.SetDataObject(backup);
                                }
                            }

                            // Copy defined names of interest
                            var namesToCopy = new[] { "Batch.", "Sample.", "RefSample.", "Peak." };
                            // Prefixed names already in the template are removed first, so names
                            // that the results file no longer has don't carry over.
                            foreach (dynamic name in ((System.Collections.IEnumerable)wbT.Names))
                            {
                                // The match is case-sensitive and includes the dot, so "Sample.Id"
                                // matches but "SampleId" does not.
                                if (namesToCopy.Any(p => name.Name.StartsWith(p)))
                                {
                                    name.Delete();
                                }
                            }

                            foreach (dynamic name in ((System.Collections.IEnumerable)wb.Names))
                            {
                                if (namesToCopy.Any(p => name.Name.StartsWith(p)))
                                {
                                    // Each name keeps its RefersTo formula exactly as written in
                                    // the results file, and Visible and MacroType are copied with
                                    // it.
                                    wbT.Names.Add(
                                        Name: name.Name,
                                        RefersTo: name.RefersTo,
                                        Visible: name.Visible,
                                        MacroType: name.MacroType,
                                        NameLocal: name.NameLocal,
                                        RefersToLocal: name.RefersToLocal,
                                        RefersToR1C1: name.RefersToR1C1,
                                        RefersToR1C1Local: name.RefersToR1C1Local);
                                }
                            }

                            // Protection is restored, still letting users resize columns of the
                            // copied data.
                            sampleTemplateSheet.Protect(AllowFormattingColumns: true);
                            peakTemplateSheet.Protect(AllowFormattingColumns: true);
                        }
                        finally
                        {
                            wb.Close(false);
                        }
                    }
                    finally
                    {
                        // Worksheets.Add activates a new sheet, so the original active sheet is
                        // re-activated before saving.
                        wsT.Activate();
                        if (Marshal.IsComObject(wsT)) Marshal.FinalReleaseComObject(wsT);
                    }

                    // Only after the copy succeeded, so a failed copy leaves the results file as
                    // it was. The results workbook is closed first, so the path is free here.
                    wbT.SaveAs(_filename);
                }
                finally
                {
                    // SaveAs has already written the file, so closing discards nothing.
                    wbT.Close(false);
                }
            }
            finally
            {
                app.Quit();
                if (Marshal.IsComObject(app)) Marshal.FinalReleaseComObject(app);
            }
        }

        /// <summary>
        /// Any exception from the indexer is treated as a missing sheet. The added sheet is placed
        /// before the active one and becomes active.
        /// </summary>
        private dynamic FindOrCreateWorksheet(dynamic wb, string name)
        {
            try
            {
                return wb.Worksheets[name];
            }
            catch
            {
                dynamic sheet = wb.Worksheets.Add();
                sheet.Name = name;
                return sheet;
            }
        }

        /// <summary>
        /// Pastes at the same address the source used range has, so cell positions match the
        /// source. Only values and number formats are pasted.
        /// </summary>
        internal static void CopyUsedRange(object src, object dst)
        {
            ((dynamic)src).UsedRange.Copy();
            ((dynamic)dst).Range[((dynamic)src).UsedRange.AddressLocal].PasteSpecial((int)XlPasteType.xlPasteValuesAndNumberFormats);
        }
    }
}
