// Stands in for Infragistics.Documents.Excel (a commercial library that is not served): the workbook,
// worksheet, row, cell and defined-name members the program uses, handing the work on to ClosedXML.
// Row and column indexes are zero-based, as the callers use them; ClosedXML's are one-based.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;

namespace Infragistics.Documents.Excel
{
    public enum WorkbookFormat
    {
        Excel2007
    }

    public enum CellReferenceMode
    {
        A1
    }

    public enum WorksheetVisibility
    {
        Visible,
        Hidden
    }

    public enum HorizontalCellAlignment
    {
        Default,
        General,
        Left,
        Center,
        Right
    }

    public class Workbook
    {
        private readonly XLWorkbook _workbook;

        /// <summary>
        /// The format argument is ignored: the workbook is always a new ClosedXML one, and
        /// ClosedXML saves it as .xlsx, which is also what Excel2007 gives in Infragistics.
        /// </summary>
        public Workbook(WorkbookFormat format) : this(new XLWorkbook())
        {
        }

        private Workbook(XLWorkbook workbook)
        {
            _workbook = workbook;
            Worksheets = new WorksheetCollection(workbook);
            NamedReferences = new NamedReferenceCollection(workbook);
        }

        public WorksheetCollection Worksheets { get; }

        public NamedReferenceCollection NamedReferences { get; }

        public static Workbook Load(string fileName) => new Workbook(new XLWorkbook(fileName));

        public void Save(string fileName) => _workbook.SaveAs(fileName);
    }

    public class WorksheetCollection
    {
        private readonly XLWorkbook _workbook;

        internal WorksheetCollection(XLWorkbook workbook)
        {
            _workbook = workbook;
        }

        /// <summary>
        /// Each lookup wraps the sheet in a new Worksheet, so two lookups of one name give
        /// different objects, unlike Infragistics, which hands back the sheet object it holds.
        /// </summary>
        public Worksheet this[string name] => new Worksheet(_workbook.Worksheet(name));

        public Worksheet Add(string name) => new Worksheet(_workbook.Worksheets.Add(name));

        public bool Exists(string name) => _workbook.Worksheets.Contains(name);
    }

    public class Worksheet
    {
        private readonly IXLWorksheet _worksheet;

        internal Worksheet(IXLWorksheet worksheet)
        {
            _worksheet = worksheet;
            Rows = new WorksheetRowCollection(worksheet);
            DisplayOptions = new WorksheetDisplayOptions(worksheet);
        }

        public string Name => _worksheet.Name;

        public WorksheetRowCollection Rows { get; }

        public WorksheetDisplayOptions DisplayOptions { get; }

        public void Protect(string password, bool? allowDeletingColumns = null, bool? allowDeletingRows = null, bool? allowEditObjects = null,
            bool? allowEditScenarios = null, bool? allowFiltering = null, bool? allowFormattingCells = null, bool? allowFormattingColumns = null,
            bool? allowFormattingRows = null)
        {
            // A template may come with the sheet already protected (by an earlier report); ClosedXML
            // refuses to protect twice.
            if (_worksheet.IsProtected)
            {
                _worksheet.Unprotect(password);
            }
            var elements = XLSheetProtectionElements.SelectEverything;
            if (allowDeletingColumns == true) elements |= XLSheetProtectionElements.DeleteColumns;
            if (allowDeletingRows == true) elements |= XLSheetProtectionElements.DeleteRows;
            if (allowEditObjects == true) elements |= XLSheetProtectionElements.EditObjects;
            if (allowEditScenarios == true) elements |= XLSheetProtectionElements.EditScenarios;
            if (allowFiltering == true) elements |= XLSheetProtectionElements.AutoFilter;
            if (allowFormattingCells == true) elements |= XLSheetProtectionElements.FormatCells;
            if (allowFormattingColumns == true) elements |= XLSheetProtectionElements.FormatColumns;
            if (allowFormattingRows == true) elements |= XLSheetProtectionElements.FormatRows;
            _worksheet.Protect(password, XLProtectionAlgorithm.Algorithm.SHA512, elements);
        }
    }

    public class WorksheetDisplayOptions
    {
        private readonly IXLWorksheet _worksheet;

        internal WorksheetDisplayOptions(IXLWorksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public WorksheetVisibility Visibility
        {
            // A very hidden ClosedXML sheet reads back as Hidden here, whereas Infragistics would
            // report it as StrongHidden.
            get => _worksheet.Visibility == XLWorksheetVisibility.Visible ? WorksheetVisibility.Visible : WorksheetVisibility.Hidden;
            set => _worksheet.Visibility = value == WorksheetVisibility.Visible ? XLWorksheetVisibility.Visible : XLWorksheetVisibility.Hidden;
        }
    }

    /// <summary>
    /// Enumerates every row from the first down to the last one holding anything, so that
    /// Remove(0, Count()) clears the whole sheet.
    /// </summary>
    public class WorksheetRowCollection : IEnumerable<WorksheetRow>
    {
        private readonly IXLWorksheet _worksheet;

        internal WorksheetRowCollection(IXLWorksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public WorksheetRow this[int index] => new WorksheetRow(_worksheet, index);

        public void Remove(int index, int count)
        {
            if (count > 0)
            {
                _worksheet.Rows(index + 1, index + count).Delete();
            }
        }

        public IEnumerator<WorksheetRow> GetEnumerator()
        {
            var last = _worksheet.LastRowUsed(XLCellsUsedOptions.All)?.RowNumber() ?? 0;
            return Enumerable.Range(0, last).Select(i => this[i]).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class WorksheetRow
    {
        internal WorksheetRow(IXLWorksheet worksheet, int index)
        {
            Cells = new WorksheetCellCollection(worksheet, index);
        }

        public WorksheetCellCollection Cells { get; }
    }

    public class WorksheetCellCollection
    {
        private readonly IXLWorksheet _worksheet;
        private readonly int _rowIndex;

        internal WorksheetCellCollection(IXLWorksheet worksheet, int rowIndex)
        {
            _worksheet = worksheet;
            _rowIndex = rowIndex;
        }

        public WorksheetCell this[int index] => new WorksheetCell(_worksheet.Cell(_rowIndex + 1, index + 1));
    }

    public class WorksheetCell
    {
        private readonly IXLCell _cell;

        internal WorksheetCell(IXLCell cell)
        {
            _cell = cell;
            CellFormat = new CellFormat(cell);
        }

        public int RowIndex => _cell.Address.RowNumber - 1;

        public int ColumnIndex => _cell.Address.ColumnNumber - 1;

        public CellFormat CellFormat { get; }

        public object Value
        {
            get
            {
                var value = _cell.Value;
                switch (value.Type)
                {
                    case XLDataType.Blank: return null;
                    case XLDataType.Boolean: return value.GetBoolean();
                    case XLDataType.Number: return value.GetNumber();
                    case XLDataType.Text: return value.GetText();
                    case XLDataType.DateTime: return value.GetDateTime();
                    case XLDataType.TimeSpan: return value.GetTimeSpan();
                    default: return value.ToString(CultureInfo.InvariantCulture);
                }
            }
            set
            {
                // Enums and other types without a cell value of their own are written as text.
                _cell.Value = value is Enum ? value.ToString() : XLCellValue.FromObject(value, CultureInfo.InvariantCulture);
            }
        }
    }

    public class CellFormat
    {
        private readonly IXLCell _cell;

        internal CellFormat(IXLCell cell)
        {
            _cell = cell;
        }

        public HorizontalCellAlignment Alignment
        {
            get
            {
                switch (_cell.Style.Alignment.Horizontal)
                {
                    case XLAlignmentHorizontalValues.Left: return HorizontalCellAlignment.Left;
                    case XLAlignmentHorizontalValues.Center: return HorizontalCellAlignment.Center;
                    case XLAlignmentHorizontalValues.Right: return HorizontalCellAlignment.Right;
                    default: return HorizontalCellAlignment.General;
                }
            }
            set
            {
                switch (value)
                {
                    case HorizontalCellAlignment.Left: _cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left; break;
                    case HorizontalCellAlignment.Center: _cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; break;
                    case HorizontalCellAlignment.Right: _cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right; break;
                    default: _cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.General; break;
                }
            }
        }

        public string FormatString
        {
            get => _cell.Style.NumberFormat.Format;
            set => _cell.Style.NumberFormat.Format = value;
        }
    }

    public class NamedReferenceCollection : IEnumerable<NamedReference>
    {
        private readonly XLWorkbook _workbook;

        internal NamedReferenceCollection(XLWorkbook workbook)
        {
            _workbook = workbook;
        }

        /// <summary>
        /// The cellReferenceMode argument is ignored, and ClosedXML reads the formula as A1. The
        /// NamedReference returned holds only the name, not the formula and scope that an
        /// Infragistics NamedReference carries.
        /// </summary>
        public NamedReference Add(string name, string formula, CellReferenceMode cellReferenceMode)
        {
            // Infragistics formulas start with "=", ClosedXML's name formulas do not.
            _workbook.DefinedNames.Add(name, formula.TrimStart('='));
            return new NamedReference(name);
        }

        public void Remove(NamedReference namedReference) => _workbook.DefinedNames.Delete(namedReference.Name);

        public IEnumerator<NamedReference> GetEnumerator() => _workbook.DefinedNames.Select(n => new NamedReference(n.Name)).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NamedReference
    {
        internal NamedReference(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
