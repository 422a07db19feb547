// Stand-in for the commercial 10Tec iGrid.NET control (TenTec.Windows.iGridLib.iGrid), which no
// package registry serves. A small owner-drawn grid written from the program's calls: columns,
// rows carrying their item in Tag, cell selection (click, Ctrl, Shift), frozen rows and columns,
// sorting by header click, column resizing and dragging, in-place editing and the dynamic
// formatting and drawing events. It is not the real control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace TenTec.Windows.iGridLib
{
    public class iGrid : Control, ISupportInitialize
    {
        internal readonly List<iGCol> ColOrder = new List<iGCol>();
        private readonly HashSet<iGCell> _selected = new HashSet<iGCell>();
        private readonly VScrollBar _vBar = new VScrollBar();
        private readonly HScrollBar _hBar = new HScrollBar();
        private readonly ToolTip _toolTip = new ToolTip();
        private iGCell _curCell;
        private iGCell _anchor;
        private int _updateCount;
        private iGCol _sortCol;
        private bool _sortDescending;
        private Control _editor;
        private iGCell _editCell;
        private iGCol _resizeCol;
        private int _resizeStartX;
        private int _resizeStartWidth;
        private iGCol _hdrDownCol;
        private int _hdrDownX;
        private int _dragOrder = -1;
        private bool _dragAllowed;
        private bool _cellMouseDown;
        private iGCell _mouseDownCell;
        private string _toolTipText;

        public iGrid()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            Cols = new iGColCollection(this);
            Rows = new iGRowCollection(this);
            Cells = new iGCellCollection(this);
            FrozenArea = new iGFrozenArea(this);
            Header = new iGHeader(this);
            DefaultRow = new iGDefaultRow(this);
            DefaultCol = new iGDefaultCol();
            LayoutObject = new iGLayoutObject(this);
            VScrollBar = new iGScrollBar(_vBar, LayoutChanged);
            HScrollBar = new iGScrollBar(_hBar, LayoutChanged);
            _vBar.Visible = false;
            _hBar.Visible = false;
            _vBar.ValueChanged += (s, e) =>
            {
                CommitEdit();
                Invalidate();
                OnVScrollBarValueChanged(EventArgs.Empty);
            };
            _hBar.ValueChanged += (s, e) =>
            {
                CommitEdit();
                Invalidate();
            };
            _hBar.VisibleChanged += (s, e) => OnHScrollBarVisibleChanged(EventArgs.Empty);
            Controls.Add(_vBar);
            Controls.Add(_hBar);
        }

        public event EventHandler SelectionChanged;
        public event EventHandler<iGCurCellChangedEventArgs> CurCellChanged;
        public event EventHandler<iGCellClickEventArgs> CellClick;
        public event EventHandler<iGCellDoubleClickEventArgs> CellDoubleClick;
        public event EventHandler<iGCellMouseMoveEventArgs> CellMouseMove;
        public event EventHandler<iGCellMouseUpEventArgs> CellMouseUp;
        public event EventHandler<iGCellDynamicFormattingEventArgs> CellDynamicFormatting;
        public event EventHandler<iGCellDynamicContentsEventArgs> CellDynamicContents;
        public event EventHandler<iGCustomDrawCellEventArgs> CustomDrawCellForeground;
        public event EventHandler<iGAfterCommitEditEventArgs> AfterCommitEdit;
        public event EventHandler<iGColWidthEventArgs> ColWidthEndChange;
        public event EventHandler<iGColHdrEndDragEventArgs> ColHdrDragging;
        public event EventHandler<iGColHdrEndDragEventArgs> ColHdrEndDrag;
        public event EventHandler HScrollBarVisibleChanged;
        public event EventHandler VScrollBarValueChanged;

        public iGColCollection Cols { get; }

        public iGRowCollection Rows { get; }

        public iGCellCollection Cells { get; }

        public iGFrozenArea FrozenArea { get; }

        public iGHeader Header { get; }

        public iGDefaultRow DefaultRow { get; }

        public iGDefaultCol DefaultCol { get; }

        public iGLayoutObject LayoutObject { get; }

        public iGScrollBar VScrollBar { get; }

        public iGScrollBar HScrollBar { get; }

        public iGBorderStyle BorderStyle { get; set; }

        /// <summary>
        /// Stored but never read in this stub, so Ctrl-click, Shift-click, arrow keys with Shift
        /// and dragging can select several cells whatever the mode. The real iGrid applies this
        /// setting to selection, for example keeping a single selected cell in One mode.
        /// </summary>
        public iGSelectionMode SelectionMode { get; set; }

        public bool HighlightSelCells { get; set; }

        public bool ImmediateRowResizing { get; set; }

        public bool AdjustScrollBarValuesRedrawOff { get; set; }

        public Color SelCellsBackColor { get; set; } = SystemColors.Highlight;

        public Color SelCellsBackColorNoFocus { get; set; } = SystemColors.Highlight;

        public Color SelCellsForeColor { get; set; } = SystemColors.HighlightText;

        public Color SelCellsForeColorNoFocus { get; set; } = SystemColors.HighlightText;

        public bool IsEditing => _editCell != null;

        public IEnumerable<iGCell> SelectedCells =>
            _selected.Where(c => c.IsAttached).OrderBy(c => c.RowIndex).ThenBy(c => c.Col.Order).ToList();

        public iGCell CurCell
        {
            get => _curCell != null && _curCell.IsAttached ? _curCell : null;
            set
            {
                if (value != null && !value.IsAttached)
                {
                    value = null;
                }
                if (value == CurCell)
                {
                    return;
                }
                if (IsEditing)
                {
                    CommitEdit();
                }
                _curCell = value;
                Invalidate();
                OnCurCellChanged(new iGCurCellChangedEventArgs(value?.RowIndex, value?.ColIndex));
            }
        }

        public iGRow CurRow
        {
            get => CurCell?.Row;
            set => CurCell = value == null || Cols.Count == 0 ? null : value.GetCell(CurCell?.Col ?? ColOrder[0]);
        }

        public void SetCurCell(int rowIndex, int colIndex) => CurCell = Cells[rowIndex, colIndex];

        public void BeginUpdate() => _updateCount++;

        public void EndUpdate()
        {
            if (_updateCount > 0 && --_updateCount == 0)
            {
                LayoutChanged();
            }
        }

        void ISupportInitialize.BeginInit() => BeginUpdate();

        void ISupportInitialize.EndInit() => EndUpdate();

        /// <summary>Sorts the rows again by the column the user last sorted by.</summary>
        public void Sort()
        {
            if (_sortCol?.Grid == this)
            {
                SortRows(_sortCol, _sortDescending);
            }
        }

        public void PerformAction(iGActions action)
        {
            switch (action)
            {
                case iGActions.JumpToCurrentCell:
                    CurCell?.EnsureVisible();
                    break;
                case iGActions.CancelCurrentAction:
                    CancelEdit();
                    _resizeCol = null;
                    _hdrDownCol = null;
                    _cellMouseDown = false;
                    break;
                case iGActions.ClearSelections:
                    ClearSelection();
                    break;
            }
        }

        protected virtual void OnSelectionChanged(EventArgs e) => SelectionChanged?.Invoke(this, e);

        protected virtual void OnCurCellChanged(iGCurCellChangedEventArgs e) => CurCellChanged?.Invoke(this, e);

        protected virtual void OnAfterCommitEdit(iGAfterCommitEditEventArgs e) => AfterCommitEdit?.Invoke(this, e);

        /// <summary>Called when the editor closes with the value unchanged.</summary>
        protected virtual void OnCommitUnchanged(iGCell cell)
        {
        }

        /// <summary>Called after the user sorted the rows by a header click.</summary>
        protected virtual void OnUserSorted(EventArgs e)
        {
        }

        protected virtual void OnHScrollBarVisibleChanged(EventArgs e) => HScrollBarVisibleChanged?.Invoke(this, e);

        protected virtual void OnVScrollBarValueChanged(EventArgs e) => VScrollBarValueChanged?.Invoke(this, e);

        // Value source of a cell; a derived grid reads the value from the row's item instead.
        protected virtual object GetCellValue(iGCell cell) => cell.StoredValue;

        protected virtual void SetCellValue(iGCell cell, object value) => cell.StoredValue = value;

        protected virtual Type GetCellValueType(iGCell cell) => cell.Value?.GetType() ?? typeof(string);

        protected virtual bool IsCellReadOnly(iGCell cell) =>
            (cell.Col.CellStyle ?? DefaultCol.CellStyle)?.ReadOnly == true || cell.Enabled == iGBool.False;

        protected void SortRows(iGCol col, bool descending)
        {
            var keyed = Rows.Items.Select(r => new { Row = r, Value = r.GetCell(col).Value }).ToList();
            var comparer = Comparer<object>.Create(CompareValues);
            var sorted = descending ? keyed.OrderByDescending(k => k.Value, comparer) : keyed.OrderBy(k => k.Value, comparer);
            Rows.Items = sorted.Select(k => k.Row).ToList();
            _sortCol = col;
            _sortDescending = descending;
            RenumberRows();
            LayoutChanged();
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null || b == null)
            {
                return a == null ? (b == null ? 0 : -1) : 1;
            }
            if (a.GetType() == b.GetType() && a is IComparable comparable)
            {
                return comparable.CompareTo(b);
            }
            return string.Compare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture),
                StringComparison.CurrentCultureIgnoreCase);
        }

        protected void ClearSelection()
        {
            var changed = _selected.Count > 0;
            foreach (var cell in _selected.ToList())
            {
                cell.SetSelectedSilently(false);
            }
            _selected.Clear();
            if (changed)
            {
                Invalidate();
                OnSelectionChanged(EventArgs.Empty);
            }
        }

        /// <summary>Sets the selection of many cells and raises SelectionChanged once.</summary>
        protected void SelectCells(IEnumerable<iGCell> cells, bool clearFirst)
        {
            var changed = false;
            if (clearFirst)
            {
                foreach (var cell in _selected.ToList())
                {
                    cell.SetSelectedSilently(false);
                    changed = true;
                }
                _selected.Clear();
            }
            foreach (var cell in cells)
            {
                if (!cell.Selected)
                {
                    cell.SetSelectedSilently(true);
                    _selected.Add(cell);
                    changed = true;
                }
            }
            if (changed)
            {
                Invalidate();
                OnSelectionChanged(EventArgs.Empty);
            }
        }

        internal void CellSelectionChanged(iGCell cell)
        {
            if (cell.Selected)
            {
                _selected.Add(cell);
            }
            else
            {
                _selected.Remove(cell);
            }
            Invalidate();
            OnSelectionChanged(EventArgs.Empty);
        }

        internal object GetCellValueInternal(iGCell cell) => GetCellValue(cell);

        internal void SetCellValueInternal(iGCell cell, object value)
        {
            SetCellValue(cell, value);
            Invalidate();
        }

        internal string GetCellText(iGCell cell)
        {
            var value = cell.Value;
            var format = (cell.Col.CellStyle ?? DefaultCol.CellStyle)?.FormatString;
            switch (value)
            {
                case null:
                    return string.Empty;
                case double d when double.IsNaN(d):
                    return string.Empty;
                case IFormattable f when !string.IsNullOrEmpty(format):
                    return f.ToString(format, CultureInfo.CurrentCulture);
                default:
                    return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        internal void RenumberCols()
        {
            for (var i = 0; i < Cols.Items.Count; i++)
            {
                Cols.Items[i].IndexField = i;
            }
            for (var i = 0; i < ColOrder.Count; i++)
            {
                ColOrder[i].OrderField = i;
            }
            LayoutChanged();
        }

        private void RenumberRows()
        {
            for (var i = 0; i < Rows.Items.Count; i++)
            {
                Rows.Items[i].IndexField = i;
            }
        }

        internal void SetColOrder(iGCol col, int order)
        {
            ColOrder.Remove(col);
            ColOrder.Insert(Math.Max(0, Math.Min(ColOrder.Count, order)), col);
            RenumberCols();
        }

        internal void ColRemoved(iGCol col)
        {
            if (_editCell?.Col == col)
            {
                CancelEdit();
            }
            foreach (var row in Rows.Items)
            {
                row.Forget(col);
            }
            _selected.RemoveWhere(c => c.Col == col);
            col.Grid = null;
            RenumberCols();
        }

        internal void RowsRemoved(IEnumerable<iGRow> rows)
        {
            var hadCurrent = CurCell != null;
            if (_editCell != null && rows.Contains(_editCell.Row))
            {
                CancelEdit();
            }
            foreach (var row in rows)
            {
                row.Grid = null;
            }
            var selectionChanged = _selected.RemoveWhere(c => c.Row.Grid == null) > 0;
            RenumberRows();
            LayoutChanged();
            if (selectionChanged)
            {
                OnSelectionChanged(EventArgs.Empty);
            }
            if (hadCurrent && CurCell == null)
            {
                _curCell = null;
                OnCurCellChanged(new iGCurCellChangedEventArgs(null, null));
            }
        }

        internal void MoveRow(iGRow row, int newIndex)
        {
            Rows.Items.Remove(row);
            Rows.Items.Insert(Math.Max(0, Math.Min(Rows.Items.Count, newIndex)), row);
            RenumberRows();
            Invalidate();
        }

        internal void ApplyLayout(string text)
        {
            var listed = new List<iGCol>();
            foreach (var part in (text ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var i = part.LastIndexOf(':');
                var col = i < 0 ? null : Cols.Items.FirstOrDefault(c => c.Key == part.Substring(0, i) && !listed.Contains(c));
                if (col == null)
                {
                    continue;
                }
                if (int.TryParse(part.Substring(i + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out var width))
                {
                    col.Width = width;
                }
                listed.Add(col);
            }
            var order = listed.Concat(ColOrder.Except(listed)).ToList();
            ColOrder.Clear();
            ColOrder.AddRange(order);
            RenumberCols();
        }

        internal void LayoutChanged()
        {
            if (_updateCount > 0)
            {
                return;
            }
            UpdateScrollBars();
            Invalidate();
        }

        #region Geometry

        private int BorderWidth => BorderStyle == iGBorderStyle.Thick ? 2 : 1;

        private int RowHeight => DefaultRow.Height;

        private int FrozenRows => Math.Min(FrozenArea.RowCount, Rows.Count);

        private int FrozenCols => Math.Min(FrozenArea.ColCount, ColOrder.Count);

        private int FrozenWidth => ColOrder.Take(FrozenCols).Sum(c => c.Width);

        private Rectangle DataArea
        {
            get
            {
                var b = BorderWidth;
                var right = ClientSize.Width - b - (_vBar.Visible ? _vBar.Width : 0);
                var bottom = ClientSize.Height - b - (_hBar.Visible ? _hBar.Height : 0);
                var top = b + Header.Height;
                return new Rectangle(b, top, Math.Max(0, right - b), Math.Max(0, bottom - top));
            }
        }

        private void UpdateScrollBars()
        {
            var b = BorderWidth;
            var contentW = ColOrder.Skip(FrozenCols).Sum(c => c.Width);
            var contentH = (Rows.Count - FrozenRows) * RowHeight;
            var availW = ClientSize.Width - 2 * b - FrozenWidth;
            var availH = ClientSize.Height - 2 * b - Header.Height - FrozenRows * RowHeight;
            var needV = VScrollBar.Visibility == iGScrollBarVisibility.Always || contentH > availH;
            var needH = contentW > availW - (needV ? _vBar.Width : 0);
            needV = needV || contentH > availH - (needH ? _hBar.Height : 0);
            availW -= needV ? _vBar.Width : 0;
            availH -= needH ? _hBar.Height : 0;

            _vBar.Visible = needV;
            _hBar.Visible = needH;
            _vBar.SetBounds(ClientSize.Width - b - _vBar.Width, b, _vBar.Width, Math.Max(0, ClientSize.Height - 2 * b - (needH ? _hBar.Height : 0)));
            _hBar.SetBounds(b, ClientSize.Height - b - _hBar.Height, Math.Max(0, ClientSize.Width - 2 * b - (needV ? _vBar.Width : 0)), _hBar.Height);
            SetRange(_vBar, contentH, Math.Max(1, availH), RowHeight);
            SetRange(_hBar, contentW, Math.Max(1, availW), 20);
        }

        private static void SetRange(ScrollBar bar, int content, int visible, int small)
        {
            bar.Enabled = content > visible;
            bar.Minimum = 0;
            bar.SmallChange = small;
            bar.LargeChange = visible;
            bar.Maximum = Math.Max(0, content - 1);
            var max = Math.Max(0, content - visible);
            if (bar.Value > max)
            {
                bar.Value = max;
            }
        }

        /// <summary>Left edge of each column, indexed by display order.</summary>
        private int[] ColumnLefts()
        {
            var area = DataArea;
            var lefts = new int[ColOrder.Count];
            var x = area.Left;
            for (var i = 0; i < ColOrder.Count; i++)
            {
                if (i == FrozenCols)
                {
                    x -= _hBar.Value;
                }
                lefts[i] = x;
                x += ColOrder[i].Width;
            }
            return lefts;
        }

        private int RowTop(int index)
        {
            var top = DataArea.Top + index * RowHeight;
            return index < FrozenRows ? top : top - _vBar.Value;
        }

        private Rectangle CellBounds(iGCell cell)
        {
            var lefts = ColumnLefts();
            return new Rectangle(lefts[cell.Col.Order], RowTop(cell.RowIndex), cell.Col.Width, RowHeight);
        }

        internal iGRow RowFromY(int y, out int index, out int yInRow)
        {
            var area = DataArea;
            index = -1;
            yInRow = 0;
            if (y < area.Top || y >= area.Bottom)
            {
                return null;
            }
            var frozenBottom = area.Top + FrozenRows * RowHeight;
            var i = y < frozenBottom ? (y - area.Top) / RowHeight : (y - area.Top + _vBar.Value) / RowHeight;
            if (i < 0 || i >= Rows.Count || (y >= frozenBottom && i < FrozenRows))
            {
                return null;
            }
            index = i;
            yInRow = y - RowTop(i);
            return Rows[i];
        }

        private iGCol ColFromX(int x)
        {
            var area = DataArea;
            if (x < area.Left || x >= area.Right)
            {
                return null;
            }
            var lefts = ColumnLefts();
            var frozenRight = area.Left + FrozenWidth;
            for (var i = 0; i < ColOrder.Count; i++)
            {
                if ((i < FrozenCols) != (x < frozenRight))
                {
                    continue;
                }
                if (x >= lefts[i] && x < lefts[i] + ColOrder[i].Width)
                {
                    return ColOrder[i];
                }
            }
            return null;
        }

        private iGCell CellFromPoint(Point p)
        {
            var row = RowFromY(p.Y, out _, out _);
            var col = ColFromX(p.X);
            return row == null || col == null ? null : row.GetCell(col);
        }

        internal void EnsureVisible(iGCell cell)
        {
            if (!cell.IsAttached)
            {
                return;
            }
            UpdateScrollBars();
            var area = DataArea;
            if (cell.RowIndex >= FrozenRows)
            {
                var top = (cell.RowIndex - FrozenRows) * RowHeight;
                var visible = area.Height - FrozenRows * RowHeight;
                if (top < _vBar.Value)
                {
                    VScrollBar.Value = top;
                }
                else if (top + RowHeight > _vBar.Value + visible)
                {
                    VScrollBar.Value = top + RowHeight - visible;
                }
            }
            if (cell.Col.Order >= FrozenCols)
            {
                var left = ColOrder.Skip(FrozenCols).Take(cell.Col.Order - FrozenCols).Sum(c => c.Width);
                var visible = area.Width - FrozenWidth;
                if (left < _hBar.Value)
                {
                    HScrollBar.Value = left;
                }
                else if (left + cell.Col.Width > _hBar.Value + visible)
                {
                    HScrollBar.Value = left + cell.Col.Width - visible;
                }
            }
            Invalidate();
        }

        #endregion

        #region Painting

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutChanged();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var area = DataArea;
            var lefts = ColumnLefts();
            var frozenRight = area.Left + FrozenWidth;
            var frozenBottom = area.Top + FrozenRows * RowHeight;

            // Scrolling parts first, clipped so that they stay out of the frozen parts.
            var scrolledCols = new Rectangle(frozenRight, 0, Math.Max(0, area.Right - frozenRight), ClientSize.Height);
            var frozenCols = new Rectangle(area.Left, 0, FrozenWidth, ClientSize.Height);
            foreach (var (clip, from, to) in new[] { (scrolledCols, FrozenCols, ColOrder.Count), (frozenCols, 0, FrozenCols) })
            {
                g.SetClip(Rectangle.Intersect(clip, new Rectangle(0, area.Top, ClientSize.Width, area.Height)));
                g.IntersectClip(new Rectangle(0, frozenBottom, ClientSize.Width, Math.Max(0, area.Bottom - frozenBottom)));
                var first = FrozenRows + _vBar.Value / RowHeight;
                var last = Math.Min(Rows.Count - 1, FrozenRows + (_vBar.Value + area.Height) / RowHeight);
                for (var r = first; r <= last; r++)
                {
                    PaintRow(g, r, lefts, from, to);
                }
                g.SetClip(Rectangle.Intersect(clip, new Rectangle(0, area.Top, ClientSize.Width, FrozenRows * RowHeight)));
                for (var r = 0; r < FrozenRows; r++)
                {
                    PaintRow(g, r, lefts, from, to);
                }
                g.SetClip(Rectangle.Intersect(clip, new Rectangle(0, BorderWidth, ClientSize.Width, Header.Height)));
                PaintHeader(g, lefts, from, to);
            }
            g.ResetClip();

            using (var pen = new Pen(SystemColors.ControlDark))
            {
                if (FrozenRows > 0)
                {
                    g.DrawLine(pen, area.Left, frozenBottom - 1, area.Right, frozenBottom - 1);
                }
                if (FrozenCols > 0)
                {
                    g.DrawLine(pen, frozenRight - 1, BorderWidth, frozenRight - 1, area.Bottom);
                }
            }
            PaintBorder(g);
            if (_dragOrder >= 0 && _hdrDownCol != null && _dragOrder < lefts.Length)
            {
                using (var pen = new Pen(_dragAllowed ? Color.Blue : Color.Red, 2))
                {
                    var x = lefts[_dragOrder] + (_dragOrder > _hdrDownCol.Order ? ColOrder[_dragOrder].Width : 0);
                    g.DrawLine(pen, x, BorderWidth, x, BorderWidth + Header.Height);
                }
            }
        }

        private void PaintBorder(Graphics g)
        {
            var rect = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            switch (BorderStyle)
            {
                case iGBorderStyle.Flat3D:
                case iGBorderStyle.Etched:
                    ControlPaint.DrawBorder3D(g, ClientRectangle, BorderStyle == iGBorderStyle.Etched ? Border3DStyle.Etched : Border3DStyle.Sunken);
                    break;
                case iGBorderStyle.Thick:
                    using (var pen = new Pen(SystemColors.ControlDarkDark, 2))
                    {
                        g.DrawRectangle(pen, 1, 1, ClientSize.Width - 2, ClientSize.Height - 2);
                    }
                    break;
                default:
                    g.DrawRectangle(SystemPens.ControlDark, rect);
                    break;
            }
        }

        private void PaintHeader(Graphics g, int[] lefts, int from, int to)
        {
            var rowH = Header.RowHeight;
            var top = BorderWidth;
            for (var o = from; o < to; o++)
            {
                var col = ColOrder[o];
                var x = lefts[o];
                for (var hr = 0; hr < Header.Rows.Count;)
                {
                    var hdr = col.GetHeaderCell(hr);
                    var span = Math.Max(1, Math.Min(hdr.SpanRows, Header.Rows.Count - hr));
                    var rect = new Rectangle(x, top + hr * rowH, col.Width, span * rowH);
                    using (var brush = new SolidBrush(hdr.BackColor.IsEmpty ? SystemColors.Control : hdr.BackColor))
                    {
                        g.FillRectangle(brush, rect);
                    }
                    g.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                    var text = Convert.ToString(hdr.Value, CultureInfo.CurrentCulture);
                    if (hr == 0 && col == _sortCol)
                    {
                        text += _sortDescending ? " \u25BC" : " \u25B2";
                    }
                    var align = (col.ColHdrStyle ?? DefaultCol.ColHdrStyle)?.TextAlign == iGContentAlignment.MiddleCenter
                        ? StringAlignment.Center
                        : StringAlignment.Near;
                    DrawText(g, text, Font, SystemColors.ControlText, Rectangle.Inflate(rect, -2, 0), align);
                    hr += span;
                }
            }
        }

        private void PaintRow(Graphics g, int r, int[] lefts, int from, int to)
        {
            var row = Rows[r];
            var top = RowTop(r);
            for (var o = from; o < to; o++)
            {
                var col = ColOrder[o];
                var rect = new Rectangle(lefts[o], top, col.Width, RowHeight);
                if (g.IsVisible(rect))
                {
                    PaintCell(g, row.GetCell(col), rect);
                }
            }
        }

        private void PaintCell(Graphics g, iGCell cell, Rectangle rect)
        {
            var style = cell.Col.CellStyle ?? DefaultCol.CellStyle;
            var focused = ContainsFocus;
            var format = new iGCellDynamicFormattingEventArgs(cell.RowIndex, cell.ColIndex)
            {
                BackColor = BackColor,
                ForeColor = ForeColor,
                Font = Font
            };
            CellDynamicFormatting?.Invoke(this, format);
            var back = format.BackColor;
            var fore = format.ForeColor;
            if (cell.Selected)
            {
                var sel = focused ? SelCellsBackColor : SelCellsBackColorNoFocus;
                // The selection colour is mixed with the cell's own colour so that colour codes
                // stay recognisable in selected cells.
                back = Color.FromArgb((sel.R * 2 + back.R) / 3, (sel.G * 2 + back.G) / 3, (sel.B * 2 + back.B) / 3);
                fore = focused ? SelCellsForeColor : SelCellsForeColorNoFocus;
            }
            using (var brush = new SolidBrush(back))
            {
                g.FillRectangle(brush, rect);
            }

            var value = cell.Value;
            if (style != null && style.CustomDrawFlags.HasFlag(iGCustomDrawFlags.Foreground))
            {
                CustomDrawCellForeground?.Invoke(this, new iGCustomDrawCellEventArgs(cell.RowIndex, cell.ColIndex, rect, g));
            }
            else if (value is bool check)
            {
                var box = CheckBoxBounds(rect);
                g.FillRectangle(SystemBrushes.Window, box);
                g.DrawRectangle(IsCellReadOnly(cell) ? SystemPens.GrayText : SystemPens.WindowText, box);
                if (check)
                {
                    using (var pen = new Pen(SystemColors.WindowText, 2))
                    {
                        g.DrawLines(pen, new[]
                        {
                            new Point(box.Left + 2, box.Top + box.Height / 2),
                            new Point(box.Left + box.Width / 2 - 1, box.Bottom - 3),
                            new Point(box.Right - 2, box.Top + 2)
                        });
                    }
                }
            }
            else
            {
                var contents = new iGCellDynamicContentsEventArgs(cell.RowIndex, cell.ColIndex) { Text = cell.Text };
                CellDynamicContents?.Invoke(this, contents);
                DrawText(g, contents.Text, format.Font ?? Font, fore, Rectangle.Inflate(rect, -2, 0), StringAlignment.Near,
                    style?.Trimming ?? StringTrimming.EllipsisCharacter);
            }

            using (var pen = new Pen(Color.FromArgb(220, 220, 220)))
            {
                g.DrawLine(pen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
                g.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
            }
            if (cell == CurCell)
            {
                using (var pen = new Pen(focused ? SystemColors.WindowText : SystemColors.GrayText) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
                {
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 2, rect.Height - 2);
                }
            }
        }

        private void DrawText(Graphics g, string text, Font font, Color color, Rectangle rect, StringAlignment align,
            StringTrimming trimming = StringTrimming.EllipsisCharacter)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            using (var sf = new StringFormat { Alignment = align, LineAlignment = StringAlignment.Center, Trimming = trimming })
            using (var brush = new SolidBrush(color))
            {
                if (rect.Height < font.Height * 2)
                {
                    sf.FormatFlags |= StringFormatFlags.NoWrap;
                }
                g.DrawString(text, font, brush, rect, sf);
            }
        }

        private static Rectangle CheckBoxBounds(Rectangle cell) =>
            new Rectangle(cell.Left + (cell.Width - 13) / 2, cell.Top + (cell.Height - 13) / 2, 12, 12);

        #endregion

        #region Mouse and keyboard

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (IsEditing)
            {
                CommitEdit();
            }
            if (e.Y < BorderWidth + Header.Height)
            {
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }
                _resizeCol = ResizeColAt(e.X);
                if (_resizeCol != null)
                {
                    _resizeStartX = e.X;
                    _resizeStartWidth = _resizeCol.Width;
                    return;
                }
                _hdrDownCol = ColFromX(e.X);
                _hdrDownX = e.X;
                _dragOrder = -1;
                return;
            }

            var cell = CellFromPoint(e.Location);
            if (cell == null)
            {
                return;
            }
            _mouseDownCell = cell;
            if (e.Button == MouseButtons.Right)
            {
                // A right click keeps a selection it falls into, so the context menu acts on it.
                if (!cell.Selected)
                {
                    SelectCells(new[] { cell }, true);
                    _anchor = cell;
                }
                CurCell = cell;
                return;
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            _cellMouseDown = true;
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                cell.Selected = !cell.Selected;
                _anchor = cell;
            }
            else if ((ModifierKeys & Keys.Shift) == Keys.Shift && _anchor?.IsAttached == true)
            {
                SelectCells(Range(_anchor, cell), true);
            }
            else
            {
                SelectCells(new[] { cell }, true);
                _anchor = cell;
                if (cell.Value is bool && !IsCellReadOnly(cell) && CheckBoxBounds(CellBounds(cell)).Contains(e.Location))
                {
                    CurCell = cell;
                    Commit(cell, !(bool)cell.Value);
                }
            }
            CurCell = cell;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_resizeCol != null)
            {
                _resizeCol.Width = Math.Max(10, _resizeStartWidth + e.X - _resizeStartX);
                return;
            }
            if (_hdrDownCol != null)
            {
                if (Math.Abs(e.X - _hdrDownX) > 4)
                {
                    var target = ColFromX(Math.Max(DataArea.Left, Math.Min(DataArea.Right - 1, e.X)));
                    if (target != null && target.Order != _dragOrder)
                    {
                        _dragOrder = target.Order;
                        var args = new iGColHdrEndDragEventArgs(_hdrDownCol.Index, _dragOrder);
                        ColHdrDragging?.Invoke(this, args);
                        _dragAllowed = args.DoDefault;
                        Invalidate();
                    }
                }
                return;
            }
            if (e.Y < BorderWidth + Header.Height)
            {
                Cursor = ResizeColAt(e.X) != null ? Cursors.VSplit : Cursors.Default;
                var col = ColFromX(e.X);
                var tip = col == null ? null : col.GetHeaderCell(0).ToolTipText;
                if (tip != _toolTipText)
                {
                    _toolTipText = tip;
                    _toolTip.SetToolTip(this, tip);
                }
                return;
            }
            if (Cursor == Cursors.VSplit)
            {
                Cursor = Cursors.Default;
            }
            var cell = CellFromPoint(e.Location);
            if (cell == null)
            {
                return;
            }
            CellMouseMove?.Invoke(this, new iGCellMouseMoveEventArgs(cell.RowIndex, cell.ColIndex));
            if (_cellMouseDown && e.Button == MouseButtons.Left && _anchor?.IsAttached == true && cell != CurCell)
            {
                SelectCells(Range(_anchor, cell), (ModifierKeys & Keys.Control) != Keys.Control);
                CurCell = cell;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_resizeCol != null)
            {
                var col = _resizeCol;
                _resizeCol = null;
                ColWidthEndChange?.Invoke(this, new iGColWidthEventArgs(col.Index));
                return;
            }
            if (_hdrDownCol != null)
            {
                var col = _hdrDownCol;
                _hdrDownCol = null;
                if (_dragOrder >= 0)
                {
                    var args = new iGColHdrEndDragEventArgs(col.Index, _dragOrder) { DoDefault = _dragAllowed };
                    _dragOrder = -1;
                    if (args.DoDefault)
                    {
                        col.Order = args.NewOrder;
                    }
                    ColHdrEndDrag?.Invoke(this, args);
                    Invalidate();
                }
                else if (col.Grid == this)
                {
                    SortRows(col, col == _sortCol && !_sortDescending);
                    OnUserSorted(EventArgs.Empty);
                }
                return;
            }
            _cellMouseDown = false;
            var cell = CellFromPoint(e.Location);
            if (cell == null)
            {
                return;
            }
            CellMouseUp?.Invoke(this, new iGCellMouseUpEventArgs(cell.RowIndex, cell.ColIndex, e.Location, CellBounds(cell)));
            if (cell == _mouseDownCell && e.Button == MouseButtons.Left)
            {
                CellClick?.Invoke(this, new iGCellClickEventArgs(cell.RowIndex, cell.ColIndex));
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var cell = CellFromPoint(e.Location);
            if (cell == null || e.Button != MouseButtons.Left)
            {
                return;
            }
            CellDoubleClick?.Invoke(this, new iGCellDoubleClickEventArgs(cell.RowIndex, cell.ColIndex));
            if (cell.IsAttached && !(cell.Value is bool))
            {
                BeginEdit(cell, null);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            VScrollBar.Value -= e.Delta / 120 * 3 * RowHeight;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                case Keys.Enter:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Rows.Count == 0 || Cols.Count == 0)
            {
                return;
            }
            var cur = CurCell;
            if (cur != null && (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter))
            {
                BeginEdit(cur, null);
                e.Handled = true;
                return;
            }
            if (cur != null && e.KeyCode == Keys.Space && cur.Value is bool b && !IsCellReadOnly(cur))
            {
                Commit(cur, !b);
                e.Handled = true;
                return;
            }
            var r = cur?.RowIndex ?? 0;
            var o = cur?.Col.Order ?? 0;
            var page = Math.Max(1, DataArea.Height / RowHeight - 1);
            switch (e.KeyCode)
            {
                case Keys.Up: r--; break;
                case Keys.Down: r++; break;
                case Keys.Left: o--; break;
                case Keys.Right: o++; break;
                case Keys.PageUp: r -= page; break;
                case Keys.PageDown: r += page; break;
                case Keys.Home: r = 0; break;
                case Keys.End: r = Rows.Count - 1; break;
                default: return;
            }
            r = Math.Max(0, Math.Min(Rows.Count - 1, r));
            o = Math.Max(0, Math.Min(ColOrder.Count - 1, o));
            var cell = Rows[r].GetCell(ColOrder[o]);
            if (e.Shift && _anchor?.IsAttached == true)
            {
                SelectCells(Range(_anchor, cell), true);
            }
            else
            {
                SelectCells(new[] { cell }, true);
                _anchor = cell;
            }
            CurCell = cell;
            cell.EnsureVisible();
            e.Handled = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !char.IsControl(e.KeyChar) && e.KeyChar != ' ' && CurCell != null && !IsEditing)
            {
                BeginEdit(CurCell, e.KeyChar.ToString());
                e.Handled = true;
            }
        }

        private iGCol ResizeColAt(int x)
        {
            var lefts = ColumnLefts();
            for (var i = 0; i < ColOrder.Count; i++)
            {
                var right = lefts[i] + ColOrder[i].Width;
                if (Math.Abs(x - right) <= 3 && ColFromX(right - 1) == ColOrder[i])
                {
                    return ColOrder[i];
                }
            }
            return null;
        }

        private IEnumerable<iGCell> Range(iGCell a, iGCell b)
        {
            int r1 = Math.Min(a.RowIndex, b.RowIndex), r2 = Math.Max(a.RowIndex, b.RowIndex);
            int o1 = Math.Min(a.Col.Order, b.Col.Order), o2 = Math.Max(a.Col.Order, b.Col.Order);
            for (var r = r1; r <= r2; r++)
            {
                for (var o = o1; o <= o2; o++)
                {
                    yield return Rows[r].GetCell(ColOrder[o]);
                }
            }
        }

        #endregion

        #region Editing

        private void BeginEdit(iGCell cell, string initialText)
        {
            if (IsEditing || IsCellReadOnly(cell) || cell.Value is bool)
            {
                return;
            }
            var type = Nullable.GetUnderlyingType(GetCellValueType(cell)) ?? GetCellValueType(cell);
            cell.EnsureVisible();
            _editCell = cell;
            if (type.IsEnum)
            {
                var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                combo.Items.AddRange(Enum.GetNames(type));
                combo.SelectedItem = Convert.ToString(cell.Value);
                _editor = combo;
            }
            else
            {
                var value = cell.Value;
                var text = value is IConvertible c ? c.ToString(CultureInfo.CurrentCulture) : Convert.ToString(value, CultureInfo.CurrentCulture);
                if (value is double d && double.IsNaN(d))
                {
                    text = string.Empty;
                }
                var box = new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.None, Text = initialText ?? text };
                box.SelectionStart = box.Text.Length;
                _editor = box;
            }
            _editor.Font = Font;
            var bounds = Rectangle.Inflate(CellBounds(cell), -1, -1);
            _editor.Bounds = new Rectangle(bounds.X, bounds.Y, Math.Max(bounds.Width, type.IsEnum ? 100 : 0), bounds.Height);
            // Enter and Escape belong to the editor, not to the form's accept and cancel buttons.
            _editor.PreviewKeyDown += (s, e) => e.IsInputKey |= e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape;
            _editor.KeyDown += EditorKeyDown;
            _editor.Leave += (s, e) => CommitEdit();
            Controls.Add(_editor);
            _editor.Focus();
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                CommitEdit();
                e.Handled = e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                CancelEdit();
                e.Handled = e.SuppressKeyPress = true;
            }
        }

        private void CommitEdit()
        {
            var cell = _editCell;
            var editor = _editor;
            if (cell == null)
            {
                return;
            }
            var type = GetCellValueType(cell);
            object value;
            try
            {
                value = editor is ComboBox combo
                    ? Enum.Parse(Nullable.GetUnderlyingType(type) ?? type, (string)combo.SelectedItem ?? Convert.ToString(cell.Value))
                    : ParseText(editor.Text, type);
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is NotSupportedException || ex.InnerException is FormatException)
            {
                System.Media.SystemSounds.Beep.Play();
                CancelEdit();
                return;
            }
            CloseEditor();
            if (Equals(value, cell.Value))
            {
                OnCommitUnchanged(cell);
                return;
            }
            Commit(cell, value);
        }

        private static object ParseText(string text, Type type)
        {
            if (type == typeof(string))
            {
                return text;
            }
            if (string.IsNullOrWhiteSpace(text))
            {
                if (type == typeof(double))
                {
                    return double.NaN;
                }
                if (!type.IsValueType || Nullable.GetUnderlyingType(type) != null)
                {
                    return null;
                }
            }
            return TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.CurrentCulture, text.Trim());
        }

        private void Commit(iGCell cell, object value)
        {
            cell.Value = value;
            OnAfterCommitEdit(new iGAfterCommitEditEventArgs(cell.RowIndex, cell.ColIndex));
            Invalidate();
        }

        private void CancelEdit() => CloseEditor();

        private void CloseEditor()
        {
            var editor = _editor;
            _editor = null;
            _editCell = null;
            if (editor != null)
            {
                var refocus = editor.Focused;
                Controls.Remove(editor);
                editor.Dispose();
                if (refocus)
                {
                    Focus();
                }
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
