// Stand-in for the commercial 10Tec iGrid.NET control library (TenTec.Windows.iGridLib), which no
// package registry serves. Only the types, members and enum values the program uses, written
// from its callers; this is not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace TenTec.Windows.iGridLib
{
    public enum iGBorderStyle
    {
        Flat = 0,
        Flat3D = 1,
        Thick = 2,
        Etched = 3,
        System = 4
    }

    [Flags]
    public enum iGLayoutFlags
    {
        None = 0,
        Header = 1 << 0,
        TopFrozenArea = 1 << 1,
        BottomFrozenArea = 1 << 2,
        Body = 1 << 3,
        Footer = 1 << 4,
        HScrollBar = 1 << 5,
        SplitBox = 1 << 6,
        FullRowResize = 1 << 7,
        AutoFullRowResize = 1 << 8,
        HighlightSelected = 1 << 9,
        UseRows = 1 << 10,
        HeaderAutoFit = 1 << 11,
        RowNoNewAutoFit = 1 << 12,
        RowAutoFit = 1 << 13,
        ColNoNewAutoFit = 1 << 14,
        EnterInRightCol = 1 << 15,
        TabToNext = 1 << 16,
        AllowSortRow = 1 << 17,
        AllowFilterRow = 1 << 18,
        AutoWidthCol = 1 << 19,
        ColHdrHotTrackCell = 1 << 20,
        ColHdrHotTrackColHdrPicture = 1 << 21,
        AutoGroupRows = 1 << 22,
        AutoGroupCols = 1 << 23
    }

    public enum iGSelectionMode
    {
        MultiExtended,
        MultiRange,
        MultiSelectFree
    }

    public enum iGSortType
    {
        None,
        AlphaNumeric
    }

    public enum iGActions
    {
        JumpToCurrentCell,
        CancelCurrentAction,
        ClearSelections
    }

    [Flags]
    public enum iGCustomDrawFlags
    {
        None = 0,
        Foreground = 1
    }

    public enum iGContentAlignment
    {
        MiddleLeft,
        MiddleCenter
    }

    public enum iGScrollBarVisibility
    {
        Auto,
        Always
    }

    public enum iGBool
    {
        True,
        False
    }

    public class iGCellStyle
    {
        public iGCellStyle()
        {
        }

        public iGCellStyle(bool empty)
        {
        }

        public iGCustomDrawFlags CustomDrawFlags { get; set; }

        public string FormatString { get; set; }

        public bool ReadOnly { get; set; }

        public StringTrimming Trimming { get; set; } = StringTrimming.EllipsisCharacter;
    }

    public class iGColHdrStyle
    {
        public iGColHdrStyle()
        {
        }

        public iGColHdrStyle(bool empty)
        {
        }

        public iGContentAlignment TextAlign { get; set; }
    }

    public class iGColHdr
    {
        public object Value { get; set; }

        public Color BackColor { get; set; }

        public int SpanRows { get; set; } = 1;

        public string ToolTipText { get; set; }
    }

    public class iGCol
    {
        internal iGrid Grid;
        internal int IndexField;
        internal int OrderField;
        internal readonly List<iGColHdr> HeaderCells = new List<iGColHdr>();
        private int _width = 80;

        internal iGCol(iGrid grid)
        {
            Grid = grid;
            CellStyle = new iGCellStyle();
            ColHdrStyle = new iGColHdrStyle();
        }

        public string Key { get; set; }

        public object Tag { get; set; }

        public int Index => Grid == null ? -1 : IndexField;

        public int Order
        {
            get => Grid == null ? -1 : OrderField;
            set => Grid?.SetColOrder(this, value);
        }

        public int Width
        {
            get => _width;
            set
            {
                _width = Math.Max(4, value);
                Grid?.LayoutChanged();
            }
        }

        public iGCellStyle CellStyle { get; set; }

        public iGColHdrStyle ColHdrStyle { get; set; }

        public iGSortType SortType { get; set; }

        public iGColCellCollection Cells => new iGColCellCollection(this);

        internal iGColHdr GetHeaderCell(int row)
        {
            while (HeaderCells.Count <= row)
            {
                HeaderCells.Add(new iGColHdr());
            }
            return HeaderCells[row];
        }
    }

    public class iGColCellCollection
    {
        private readonly iGCol _col;

        internal iGColCellCollection(iGCol col)
        {
            _col = col;
        }

        public iGCell this[int rowIndex] => _col.Grid.Rows[rowIndex].GetCell(_col);
    }

    public class iGRow
    {
        internal iGrid Grid;
        internal int IndexField;
        private readonly Dictionary<iGCol, iGCell> _cells = new Dictionary<iGCol, iGCell>();

        internal iGRow(iGrid grid)
        {
            Grid = grid;
        }

        public object Tag { get; set; }

        public int Index => Grid == null ? -1 : IndexField;

        public iGRowCellCollection Cells => new iGRowCellCollection(this);

        /// <summary>Moves this row so that it ends up at the given index.</summary>
        public void Move(int newIndex) => Grid?.MoveRow(this, newIndex);

        internal iGCell GetCell(iGCol col)
        {
            if (!_cells.TryGetValue(col, out var cell))
            {
                cell = new iGCell(this, col);
                _cells[col] = cell;
            }
            return cell;
        }

        internal void Forget(iGCol col) => _cells.Remove(col);
    }

    public class iGRowCellCollection : IEnumerable<iGCell>
    {
        private readonly iGRow _row;

        internal iGRowCellCollection(iGRow row)
        {
            _row = row;
        }

        public iGCell this[int colIndex] => _row.GetCell(_row.Grid.Cols[colIndex]);

        public iGCell this[string colKey] => _row.GetCell(_row.Grid.Cols[colKey]);

        public IEnumerator<iGCell> GetEnumerator() => _row.Grid.Cols.Select(c => _row.GetCell(c)).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class iGCell
    {
        internal object StoredValue;
        private bool _selected;

        internal iGCell(iGRow row, iGCol col)
        {
            Row = row;
            Col = col;
        }

        public iGRow Row { get; }

        public iGCol Col { get; }

        public int RowIndex => Row.Index;

        public int ColIndex => Col.Index;

        public object Value
        {
            get => Row.Grid?.GetCellValueInternal(this);
            set => Row.Grid?.SetCellValueInternal(this, value);
        }

        public string Text
        {
            get => Row.Grid?.GetCellText(this);
            set => Value = value;
        }

        public object AuxValue { get; set; }

        public iGBool Enabled { get; set; } = iGBool.True;

        public bool Selected
        {
            get => _selected;
            set
            {
                if (_selected == value)
                {
                    return;
                }
                _selected = value;
                Row.Grid?.CellSelectionChanged(this);
            }
        }

        internal void SetSelectedSilently(bool value) => _selected = value;

        internal bool IsAttached => Row.Grid != null && Col.Grid != null;

        public void EnsureVisible() => Row.Grid?.EnsureVisible(this);
    }

    public class iGColCollection : IEnumerable<iGCol>
    {
        private readonly iGrid _grid;
        internal readonly List<iGCol> Items = new List<iGCol>();

        internal iGColCollection(iGrid grid)
        {
            _grid = grid;
        }

        public int Count => Items.Count;

        public iGCol this[int index] => Items[index];

        public iGCol this[string key] => Items.FirstOrDefault(c => c.Key == key)
                                         ?? throw new ArgumentException($"No column with the key '{key}'.", nameof(key));

        public iGCol Add()
        {
            var col = new iGCol(_grid);
            col.CellStyle.Trimming = _grid.DefaultCol.CellStyle?.Trimming ?? col.CellStyle.Trimming;
            Items.Add(col);
            _grid.ColOrder.Add(col);
            _grid.RenumberCols();
            return col;
        }

        public void RemoveAt(int index)
        {
            var col = Items[index];
            Items.RemoveAt(index);
            _grid.ColOrder.Remove(col);
            _grid.ColRemoved(col);
        }

        public void Clear()
        {
            while (Items.Count > 0)
            {
                RemoveAt(Items.Count - 1);
            }
        }

        public iGCol FromOrder(int order) => _grid.ColOrder[order];

        public IEnumerator<iGCol> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class iGRowCollection : IEnumerable<iGRow>
    {
        private readonly iGrid _grid;
        internal List<iGRow> Items = new List<iGRow>();

        internal iGRowCollection(iGrid grid)
        {
            _grid = grid;
        }

        public int Count => Items.Count;

        public iGRow this[int index] => Items[index];

        public iGRow Add()
        {
            var row = new iGRow(_grid) { IndexField = Items.Count };
            Items.Add(row);
            _grid.LayoutChanged();
            return row;
        }

        public void RemoveAt(int index)
        {
            var row = Items[index];
            Items.RemoveAt(index);
            _grid.RowsRemoved(new[] { row });
        }

        public void Clear()
        {
            var rows = Items;
            Items = new List<iGRow>();
            _grid.RowsRemoved(rows);
        }

        /// <summary>The row at the client y coordinate, or null.</summary>
        public iGRow FromY(int y, out int index, out int yInRow) => _grid.RowFromY(y, out index, out yInRow);

        public IEnumerator<iGRow> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class iGCellCollection : IEnumerable<iGCell>
    {
        private readonly iGrid _grid;

        internal iGCellCollection(iGrid grid)
        {
            _grid = grid;
        }

        public iGCell this[int rowIndex, int colIndex] => _grid.Rows[rowIndex].GetCell(_grid.Cols[colIndex]);

        public IEnumerator<iGCell> GetEnumerator() =>
            _grid.Rows.SelectMany(r => _grid.Cols.Select(r.GetCell)).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class iGFrozenArea
    {
        private readonly iGrid _grid;
        private int _rowCount;
        private int _colCount;

        internal iGFrozenArea(iGrid grid)
        {
            _grid = grid;
        }

        public int RowCount
        {
            get => _rowCount;
            set
            {
                _rowCount = Math.Max(0, value);
                _grid.LayoutChanged();
            }
        }

        public int ColCount
        {
            get => _colCount;
            set
            {
                _colCount = Math.Max(0, value);
                _grid.LayoutChanged();
            }
        }
    }

    public class iGHeaderRows
    {
        private readonly iGrid _grid;
        private int _count = 1;

        internal iGHeaderRows(iGrid grid)
        {
            _grid = grid;
        }

        public int Count
        {
            get => _count;
            set
            {
                _count = Math.Max(1, value);
                _grid.LayoutChanged();
            }
        }
    }

    public class iGHeader
    {
        private readonly iGrid _grid;
        internal int RowHeight = 20;

        internal iGHeader(iGrid grid)
        {
            _grid = grid;
            Rows = new iGHeaderRows(grid);
        }

        /// <summary>Height of the whole header: every header row has the same height.</summary>
        public int Height
        {
            get => RowHeight * Rows.Count;
            set
            {
                RowHeight = Math.Max(1, value / Rows.Count);
                _grid.LayoutChanged();
            }
        }

        public iGHeaderRows Rows { get; }

        public iGHeaderCellCollection Cells => new iGHeaderCellCollection(_grid);
    }

    public class iGHeaderCellCollection
    {
        private readonly iGrid _grid;

        internal iGHeaderCellCollection(iGrid grid)
        {
            _grid = grid;
        }

        public iGColHdr this[int rowIndex, int colIndex] => _grid.Cols[colIndex].GetHeaderCell(rowIndex);
    }

    public class iGDefaultRow
    {
        private readonly iGrid _grid;
        private int _height = 18;

        internal iGDefaultRow(iGrid grid)
        {
            _grid = grid;
        }

        public int Height
        {
            get => _height;
            set
            {
                _height = Math.Max(4, value);
                _grid.LayoutChanged();
            }
        }
    }

    public class iGDefaultCol
    {
        public iGCellStyle CellStyle { get; set; }

        public iGColHdrStyle ColHdrStyle { get; set; }
    }

    public class iGLayoutObject
    {
        private readonly iGrid _grid;

        internal iGLayoutObject(iGrid grid)
        {
            _grid = grid;
        }

        public iGLayoutFlags Flags { get; set; }

        /// <summary>Column order and widths as "key:width;key:width..." in display order.</summary>
        public string Text
        {
            get => string.Join(";", _grid.ColOrder.Select(c => $"{c.Key}:{c.Width}"));
            set => _grid.ApplyLayout(value);
        }
    }

    public class iGScrollBar
    {
        internal readonly System.Windows.Forms.ScrollBar Bar;
        private iGScrollBarVisibility _visibility;
        private readonly Action _layoutChanged;

        internal iGScrollBar(System.Windows.Forms.ScrollBar bar, Action layoutChanged)
        {
            Bar = bar;
            _layoutChanged = layoutChanged;
        }

        public int Value
        {
            get => Bar.Value;
            set => Bar.Value = Math.Max(0, Math.Min(Maximum, value));
        }

        /// <summary>The largest value the bar can take (content size minus visible size).</summary>
        public int Maximum => Math.Max(0, Bar.Maximum - Bar.LargeChange + 1);

        public iGScrollBarVisibility Visibility
        {
            get => _visibility;
            set
            {
                _visibility = value;
                _layoutChanged();
            }
        }

        public bool Visible => Bar.Visible;

        public int Height => Bar.Visible ? Bar.Height : 0;
    }

    public class iGCurCellChangedEventArgs : EventArgs
    {
        public iGCurCellChangedEventArgs(int? newRowIndex, int? newColIndex)
        {
            NewRowIndex = newRowIndex;
            NewColIndex = newColIndex;
        }

        public int? NewRowIndex { get; }

        public int? NewColIndex { get; }
    }

    public class iGCellEventArgs : EventArgs
    {
        public iGCellEventArgs(int rowIndex, int colIndex)
        {
            RowIndex = rowIndex;
            ColIndex = colIndex;
        }

        public int RowIndex { get; }

        public int ColIndex { get; }
    }

    public class iGCellClickEventArgs : iGCellEventArgs
    {
        public iGCellClickEventArgs(int rowIndex, int colIndex) : base(rowIndex, colIndex)
        {
        }
    }

    public class iGCellDoubleClickEventArgs : iGCellEventArgs
    {
        public iGCellDoubleClickEventArgs(int rowIndex, int colIndex) : base(rowIndex, colIndex)
        {
        }
    }

    public class iGCellMouseMoveEventArgs : iGCellEventArgs
    {
        public iGCellMouseMoveEventArgs(int rowIndex, int colIndex) : base(rowIndex, colIndex)
        {
        }
    }

    public class iGCellMouseUpEventArgs : iGCellEventArgs
    {
        public iGCellMouseUpEventArgs(int rowIndex, int colIndex, Point mousePos, Rectangle bounds) : base(rowIndex, colIndex)
        {
            MousePos = mousePos;
            Bounds = bounds;
        }

        public Point MousePos { get; }

        public Rectangle Bounds { get; }
    }

    public class iGAfterCommitEditEventArgs : iGCellEventArgs
    {
        public iGAfterCommitEditEventArgs(int rowIndex, int colIndex) : base(rowIndex, colIndex)
        {
        }
    }

    public class iGCellDynamicFormattingEventArgs : iGCellEventArgs
    {
        public iGCellDynamicFormattingEventArgs(int rowIndex, int colIndex) : base(rowIndex, colIndex)
        {
        }

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public Font Font { get; set; }
    }

    public class iGCellDynamicContentsEventArgs : iGCellEventArgs
    {
        public iGCellDynamicContentsEventArgs(int rowIndex, int colIndex) : base(rowIndex, colIndex)
        {
        }

        public string Text { get; set; }
    }

    public class iGCustomDrawCellEventArgs : iGCellEventArgs
    {
        public iGCustomDrawCellEventArgs(int rowIndex, int colIndex, Rectangle bounds, Graphics graphics) : base(rowIndex, colIndex)
        {
            Bounds = bounds;
            Graphics = graphics;
        }

        public Rectangle Bounds { get; }

        public Graphics Graphics { get; }
    }

    public class iGColWidthEventArgs : EventArgs
    {
        public iGColWidthEventArgs(int colIndex)
        {
            ColIndex = colIndex;
        }

        public int ColIndex { get; }
    }

    public class iGColHdrEndDragEventArgs : EventArgs
    {
        public iGColHdrEndDragEventArgs(int colIndex, int newOrder)
        {
            ColIndex = colIndex;
            NewOrder = newOrder;
        }

        public int ColIndex { get; }

        public int NewOrder { get; }

        public bool DoDefault { get; set; } = true;
    }
}
