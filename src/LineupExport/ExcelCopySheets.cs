/*
 * Builds an output workbook by opening the template read-only in a private, hidden Excel instance
 * and clearing the cell contents of its "Peaks" sheet. It then copies each sheet of the filled
 * workbook into the template as a hidden sheet, along with every workbook name that starts with
 * "Sample.", "Lineup." or "Peak." or equals "Peaks". The result is saved next to the filled file,
 * under that file's name with the template's extension. Execute saves the clipboard contents
 * before the copy and puts them back afterwards. COM wrappers are released explicitly as soon as
 * they are done with, and garbage collection is forced at the end so Excel can exit.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using UnknownProcessor.Logging;

namespace UnknownProcessor.LineupExport
{

    public partial class ExcelCopySheets
    {
        /// <summary>
        /// Opened read-only as the base of the output; its extension also becomes the output's
        /// extension.
        /// </summary>
        private readonly string _template;
        /// <summary>
        /// Source of the copied sheets; the output goes beside it, e.g. "a.xlsx" with template
        /// "t.xlsm" is saved as "a.xlsm".
        /// </summary>
        private readonly string _filename;
        /// <summary>
        /// Template sheet to clear, and also a workbook name matched case-insensitively when names
        /// are replaced.
        /// </summary>
        private static readonly string SheetName = "Peaks";

        public ExcelCopySheets(string template, string filename)
        {
            _template = template;
            _filename = filename;
        }

        /// <summary>
        /// If reading the clipboard throws, the error is only logged and savedClipboard stays null,
        /// so afterwards the clipboard is cleared instead of restored.
        /// </summary>
        public void Execute()
        {
            System.Windows.Forms.IDataObject savedClipboard = null;
            try
            {
                savedClipboard = System.Windows.Forms.Clipboard.GetDataObject();
            }
            catch (Exception ex)
            {
                Logging.Logging.Exception(ex, nameof(Execute));
            }

            try
            {
                CopySheets();
            }
            finally
            {
                // In finally so the clipboard is restored even when the copy throws; that
                // exception still reaches the caller.
                if (savedClipboard == null)
                    System.Windows.Forms.Clipboard.Clear();
                else
                    System.Windows.Forms.Clipboard.SetDataObject(savedClipboard);
            }

            // Two collect-and-wait rounds let the finalizers of any remaining COM wrappers run and
            // drop their Excel references, so the Excel process started in CopySheets can end.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Order matters: the template's "Peaks" sheet is cleared before any source sheet is
        /// copied, names are replaced after each sheet, and the source is closed before the
        /// template is saved under the new name.
        /// </summary>
        private void CopySheets()
        {
            var excelApp = new Microsoft.Office.Interop.Excel.Application
            {
                // Don't display any dialog boxes (such as confirmation to save changes when closing the Excel file). Don't update the screen, that saves time and looks flickering  
                EnableEvents = false,
                DisplayAlerts = false,
                ScreenUpdating = false
            };

            try
            {
                // UpdateLinks 2 opens the workbook without updating external links. The template
                // workbook receives the sheets and is saved as the output.
                var targetWorkbook = excelApp.Workbooks.Open(_template, UpdateLinks: 2, ReadOnly: true);
                // Adding worksheets changes the active sheet, so the sheet active on open is kept
                // and reactivated after each copy.
                Worksheet targetWorkbookActiveSheet = targetWorkbook.ActiveSheet;
                var sourceWorkbook = excelApp.Workbooks.Open(_filename, UpdateLinks: 2);

                var targetWorksheets = targetWorkbook.Worksheets;
                foreach (Worksheet targetWorksheet in targetWorksheets)
                {
                    // ClearContents removes values and formulas but keeps formatting, so the
                    // cleared sheet keeps its layout.
                    if (string.Equals(SheetName, targetWorksheet.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        targetWorksheet.Unprotect();
                        ClearCells(targetWorksheet);
                    }

                    // Released inside the loop so each enumerated sheet wrapper is dropped at once
                    // instead of waiting for a collection.
                    if (Marshal.IsComObject(targetWorksheet)) Marshal.FinalReleaseComObject(targetWorksheet);
                }

                if (Marshal.IsComObject(targetWorksheets)) Marshal.FinalReleaseComObject(targetWorksheets);

                var sourceWorksheets = sourceWorkbook.Worksheets;
                foreach (Worksheet sourceWorksheet in sourceWorksheets)
                {
                    var name = sourceWorksheet.Name;
                    // A source sheet named like an existing template sheet (such as "Peaks") is
                    // copied into that sheet; otherwise a new one is added.
                    var targetWorksheet = FindOrCreateWorksheet(targetWorkbook, name);
                    targetWorksheet.Unprotect();
                    // Unprotect comes before any cell is written, because template sheets may be
                    // protected; every copied sheet ends up hidden.
                    targetWorksheet.Visible = XlSheetVisibility.xlSheetHidden;
                    CopySheetCellsValueAndFormat(sourceWorksheet, targetWorksheet);

                    var targetNames = targetWorkbook.Names;
                    // Runs once per source sheet, so with three source sheets the matching names
                    // are deleted and re-added three times; the names from the last pass remain.
                    foreach (Name targetName in targetNames)
                    {
                        if (targetName.Name.StartsWith("Sample.") || targetName.Name.StartsWith("Lineup.") ||
                            targetName.Name.StartsWith("Peak.") || string.Equals(targetName.Name, SheetName, StringComparison.OrdinalIgnoreCase))
                        {
                            targetName.Delete();
                        }

                        if (Marshal.IsComObject(targetName)) Marshal.FinalReleaseComObject(targetName);
                    }

                    var sourceNames = sourceWorkbook.Names;
                    foreach (Name sourceName in sourceNames)
                    {
                        if (sourceName.Name.StartsWith("Sample.") || sourceName.Name.StartsWith("Lineup.") ||
                            sourceName.Name.StartsWith("Peak.") || string.Equals(sourceName.Name, SheetName, StringComparison.OrdinalIgnoreCase))
                        {
                            // The name is recreated with all the source's properties; its RefersTo
                            // formulas name sheets by name, so they point at the target's
                            // same-named sheets.
                            targetWorkbook.Names.Add(Name: sourceName.Name, RefersTo: sourceName.RefersTo, Visible: sourceName.Visible, MacroType: sourceName.MacroType,
                                NameLocal: sourceName.NameLocal, RefersToLocal: sourceName.RefersToLocal, RefersToR1C1: sourceName.RefersToR1C1, RefersToR1C1Local: sourceName.RefersToR1C1Local);
                        }
                        if (Marshal.IsComObject(sourceName)) Marshal.FinalReleaseComObject(sourceName);
                    }

                    // A failure to reactivate is ignored so it does not stop the copy.
                    try
                    {
                        targetWorkbookActiveSheet.Activate();
                    }
                    catch { }

                    if (Marshal.IsComObject(targetWorksheet)) Marshal.FinalReleaseComObject(targetWorksheet);
                    if (Marshal.IsComObject(sourceNames)) Marshal.FinalReleaseComObject(sourceNames);
                    if (Marshal.IsComObject(targetNames)) Marshal.FinalReleaseComObject(targetNames);
                    if (Marshal.IsComObject(sourceWorksheet)) Marshal.FinalReleaseComObject(sourceWorksheet);
                }

                // The source is closed unsaved; with DisplayAlerts off, SaveAs replaces an
                // existing file of the output name without asking.
                sourceWorkbook.Close(false);
                targetWorkbook.SaveAs(Path.ChangeExtension(_filename, Path.GetExtension(_template)), ConflictResolution: XlSaveAsAccessMode.xlNoChange);
                targetWorkbook.Close(false);

                // Lets pending Windows messages be processed before the remaining wrappers are
                // released.
                System.Windows.Forms.Application.DoEvents();
                if (Marshal.IsComObject(targetWorkbookActiveSheet)) Marshal.FinalReleaseComObject(targetWorkbookActiveSheet);
                if (Marshal.IsComObject(sourceWorksheets)) Marshal.FinalReleaseComObject(sourceWorksheets);
                if (Marshal.IsComObject(sourceWorkbook)) Marshal.FinalReleaseComObject(sourceWorkbook);
                if (Marshal.IsComObject(targetWorkbook)) Marshal.FinalReleaseComObject(targetWorkbook);
            }
            finally
            {
                // Also after a failed open, copy or save, so that no hidden Excel is left running.
                excelApp.Quit();
                if (Marshal.IsComObject(excelApp)) Marshal.FinalReleaseComObject(excelApp);
            }
        }

        /// <summary>
        /// The Cells range wrapper is released even when ClearContents throws.
        /// </summary>
        private void ClearCells(Worksheet ws)
        {
            Range cells = ws.Cells;
            try
            {
                cells.ClearContents();
            }
            finally
            {
                if (Marshal.IsComObject(cells)) Marshal.FinalReleaseComObject(cells);
            }
        }

        /// <summary>
        /// Any exception from the name lookup is treated as "sheet not found" and a new sheet with
        /// that name is added. The caller owns and releases the returned sheet. The Sheets
        /// collection is released in finally, after the return value has been taken.
        /// </summary>
        private Worksheet FindOrCreateWorksheet(Workbook wb, string name)
        {
            Sheets sheets = wb.Worksheets;
            try
            {
                return (Worksheet)sheets[name];
            }
            catch
            {
                var ws = (Worksheet)sheets.Add();
                ws.Name = name;
                return ws;
            }
            finally
            {
                if (Marshal.IsComObject(sheets)) Marshal.FinalReleaseComObject(sheets);
            }
        }
    }
}
