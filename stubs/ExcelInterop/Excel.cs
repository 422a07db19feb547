// Stands in for Microsoft Excel, a host program driven through Microsoft.Office.Interop.Excel (typed,
// LineupExport/ExcelCopySheets.cs) and through the late-bound "Excel.Application" (ExcelCopySheets.cs).
// There is no COM under Mono: the workbooks are opened, changed and saved with ClosedXML in this
// process. Macros are not run. The named parameters are those the callers pass; the parameters
// are typed object where Excel takes a variant, so late-bound calls with plain numbers bind too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSheetVisibility
    {
        xlSheetVisible = -1,
        xlSheetHidden = 0
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }

    public enum XlPasteType
    {
        xlPasteAll = -4104,
        xlPasteValuesAndNumberFormats = 12
    }

    [ProgId("Excel.Application")]
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public bool EnableEvents { get; set; }

        public bool DisplayAlerts { get; set; }

        public bool ScreenUpdating { get; set; }

        public Workbooks Workbooks { get; }

        public void Quit()
        {
            foreach (var workbook in Workbooks.OpenWorkbooks.ToList())
            {
                workbook.Close(false);
            }
        }
    }

    public class Workbooks
    {
        internal List<Workbook> OpenWorkbooks { get; } = new List<Workbook>();

        /// <summary>
        /// The file is read into memory, so it stays free for a SaveAs over it. External links are
        /// never updated; ReadOnly changes nothing, as only SaveAs writes.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null)
        {
            var workbook = new Workbook(new XLWorkbook(Filename), this);
            OpenWorkbooks.Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        private readonly XLWorkbook _workbook;
        private readonly Workbooks _workbooks;

        internal Workbook(XLWorkbook workbook, Workbooks workbooks)
        {
            _workbook = workbook;
            _workbooks = workbooks;
            Worksheets = new Sheets(workbook);
            Names = new Names(workbook);
        }

        public Sheets Worksheets { get; }

        public Names Names { get; }

        public dynamic ActiveSheet => new Worksheet(_workbook.Worksheets.FirstOrDefault(ws => ws.TabActive) ?? _workbook.Worksheet(1));

        public void SaveAs(object Filename, object ConflictResolution = null)
        {
            // Excel keeps formula results up to date; ClosedXML works them out on saving, and the
            // file asks for a full calculation on opening in case a function is beyond ClosedXML.
            _workbook.FullCalculationOnLoad = true;
            try
            {
                _workbook.SaveAs((string)Filename, false, true);
            }
            catch (Exception)
            {
                _workbook.SaveAs((string)Filename);
            }
        }

        /// <summary>Closes without saving: the callers keep changes through SaveAs only.</summary>
        public void Close(object SaveChanges = null)
        {
            _workbooks.OpenWorkbooks.Remove(this);
            _workbook.Dispose();
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly XLWorkbook _workbook;

        internal Sheets(XLWorkbook workbook)
        {
            _workbook = workbook;
        }

        /// <summary>By name; throws, as Excel does, when there is no such sheet.</summary>
        public object this[object Index] => new Worksheet(_workbook.Worksheet((string)Index));

        /// <summary>A new sheet becomes the active one, as in Excel.</summary>
        public object Add()
        {
            var n = _workbook.Worksheets.Count + 1;
            while (_workbook.Worksheets.Contains("Sheet" + n))
            {
                n++;
            }
            var sheet = new Worksheet(_workbook.Worksheets.Add("Sheet" + n));
            sheet.Activate();
            return sheet;
        }

        public IEnumerator GetEnumerator() => _workbook.Worksheets.Select(ws => new Worksheet(ws)).ToList().GetEnumerator();
    }

    public class Worksheet
    {
        private readonly IXLWorksheet _worksheet;

        internal Worksheet(IXLWorksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public string Name
        {
            get => _worksheet.Name;
            set => _worksheet.Name = value;
        }

        public XlSheetVisibility Visible
        {
            get => _worksheet.Visibility == XLWorksheetVisibility.Visible ? XlSheetVisibility.xlSheetVisible : XlSheetVisibility.xlSheetHidden;
            set => _worksheet.Visibility = value == XlSheetVisibility.xlSheetVisible ? XLWorksheetVisibility.Visible : XLWorksheetVisibility.Hidden;
        }

        public Range Cells => new Range(_worksheet.AsRange());

        /// <summary>Range["A1:C3"] as in Excel; the whole sheet indexed by address.</summary>
        public Range Range => Cells;

        /// <summary>From A1 to the last cell holding a value or a format; A1 on an empty sheet.</summary>
        public Range UsedRange => new Range(_worksheet.RangeUsed(XLCellsUsedOptions.All) ?? _worksheet.Range("A1"));

        public void Activate()
        {
            foreach (var ws in _worksheet.Workbook.Worksheets)
            {
                ws.TabActive = ws == _worksheet;
                ws.TabSelected = ws == _worksheet;
            }
        }

        public void Unprotect(object Password = null)
        {
            if (_worksheet.IsProtected)
            {
                _worksheet.Unprotect((string)Password ?? string.Empty);
            }
        }

        public void Protect(object Password = null, object AllowFormattingColumns = null)
        {
            Unprotect(Password);
            var allowed = XLSheetProtectionElements.SelectEverything;
            if (Equals(AllowFormattingColumns, true))
            {
                allowed |= XLSheetProtectionElements.FormatColumns;
            }
            _worksheet.Protect((string)Password ?? string.Empty, XLProtectionAlgorithm.Algorithm.SHA512, allowed);
        }
    }

    public class Range
    {
        // Excel's clipboard: the range of the last Copy, one for the process.
        private static IXLRange _copied;

        private readonly IXLRange _range;

        internal Range(IXLRange range)
        {
            _range = range;
        }

        /// <summary>An address ("B2", "A1:C3") relative to this range.</summary>
        public Range this[object Cell1] => new Range(_range.Range((string)Cell1));

        public string AddressLocal => _range.RangeAddress.FirstAddress.Equals(_range.RangeAddress.LastAddress)
            ? _range.RangeAddress.FirstAddress.ToStringFixed()
            : _range.RangeAddress.FirstAddress.ToStringFixed() + ":" + _range.RangeAddress.LastAddress.ToStringFixed();

        public void ClearContents() => _range.Clear(XLClearOptions.Contents);

        public void Copy() => _copied = _range;

        /// <summary>
        /// Pastes the copied range from this range's first cell on: its values (formula results,
        /// not formulas) and number formats, or with xlPasteAll everything including the styles.
        /// </summary>
        public void PasteSpecial(object Paste = null)
        {
            var all = Paste == null || Convert.ToInt32(Paste) == (int)XlPasteType.xlPasteAll;
            var first = _range.FirstCell();
            foreach (var source in _copied.Cells(false))
            {
                var target = first.CellBelow(source.Address.RowNumber - _copied.RangeAddress.FirstAddress.RowNumber)
                    .CellRight(source.Address.ColumnNumber - _copied.RangeAddress.FirstAddress.ColumnNumber);
                if (all)
                {
                    target.CopyFrom(source);
                    continue;
                }
                target.Value = source.HasFormula ? source.CachedValue : source.Value;
                target.Style.NumberFormat.NumberFormatId = source.Style.NumberFormat.NumberFormatId;
                target.Style.NumberFormat.Format = source.Style.NumberFormat.Format;
            }
        }
    }

    public class Names : IEnumerable
    {
        private readonly XLWorkbook _workbook;

        internal Names(XLWorkbook workbook)
        {
            _workbook = workbook;
        }

        /// <summary>
        /// A name that exists is replaced, as in Excel. RefersTo (A1 style) gives the reference; the
        /// other forms the callers pass along carry the same reference and are not read.
        /// </summary>
        public Name Add(object Name = null, object RefersTo = null, object Visible = null, object MacroType = null, object NameLocal = null,
            object Category = null, object RefersToLocal = null, object RefersToR1C1 = null, object RefersToR1C1Local = null)
        {
            var name = (string)(Name ?? NameLocal);
            if (_workbook.DefinedNames.Contains(name))
            {
                _workbook.DefinedNames.Delete(name);
            }
            var definedName = _workbook.DefinedNames.Add(name, ((string)RefersTo).TrimStart('='));
            definedName.Visible = Visible == null || Convert.ToBoolean(Visible);
            return new NameClass(_workbook, definedName);
        }

        // A copy, so that names can be deleted while they are enumerated.
        public IEnumerator GetEnumerator() => _workbook.DefinedNames.Select(n => new NameClass(_workbook, n)).ToList().GetEnumerator();
    }

    /// <summary>A defined name; an interface as in the interop assembly, so it can have a Name member.</summary>
    public interface Name
    {
        string Name { get; }

        string NameLocal { get; }

        string RefersTo { get; }

        string RefersToLocal { get; }

        string RefersToR1C1 { get; }

        string RefersToR1C1Local { get; }

        bool Visible { get; }

        object MacroType { get; }

        void Delete();
    }

    public class NameClass : Name
    {
        private readonly XLWorkbook _workbook;
        private readonly IXLDefinedName _name;

        internal NameClass(XLWorkbook workbook, IXLDefinedName name)
        {
            _workbook = workbook;
            _name = name;
        }

        public string Name => _name.Name;

        public string NameLocal => _name.Name;

        public string RefersTo => "=" + _name.RefersTo;

        public string RefersToLocal => RefersTo;

        public string RefersToR1C1 => "=" + string.Join(",", _name.Ranges.Select(r => r.RangeAddress.ToStringRelative(true)));

        public string RefersToR1C1Local => RefersToR1C1;

        public bool Visible => _name.Visible;

        // No macros: a name refers to cells only.
        public object MacroType => null;

        public void Delete() => _workbook.DefinedNames.Delete(_name.Name);
    }
}
