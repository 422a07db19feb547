using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using TenTec.Windows.iGridLib;

namespace UnknownProcessor.Grid
{
    /// <summary>
    /// An iGrid whose rows are items: each row carries its item in Tag, and the columns are the
    /// item's properties marked with [GridColumn]. Cells read the property when painted and edits
    /// write it back.
    /// </summary>
    public class Grid : iGrid
    {
        private readonly Dictionary<string, PropertyInfo> _properties = new Dictionary<string, PropertyInfo>();
        private readonly HashSet<ContextMenuStrip> _hookedMenus = new HashSet<ContextMenuStrip>();

        public Grid()
        {
            DefaultCellContextMenu = new ContextMenuStrip();
            DefaultCellContextMenu.Items.Add(new ToolStripMenuItem("Copy", null, (s, e) => Copy()) { ShortcutKeyDisplayString = "Ctrl+C" });
            DefaultCellContextMenu.Items.Add(new ToolStripMenuItem("Freeze columns up to here", null, (s, e) => FreezeColumns()));
            CellContextMenu = DefaultCellContextMenu;
        }

        /// <summary>Raised before a cell context menu opens; sender is the menu.</summary>
        public event EventHandler ContextMenuOpening;

        /// <summary>Raised after the user changed the row order (header click).</summary>
        public event EventHandler RowOrderChanged;

        /// <summary>Raised after the user changed the frozen column count.</summary>
        public event EventHandler FrozenColumnChanged;

        /// <summary>Raised when an edit is ended with the value unchanged.</summary>
        public event EventHandler AfterCommitWithoutEdit;

        /// <summary>While true, SelectionChanged is not raised.</summary>
        public bool DisableOnSelectionChanged { get; set; }

        public bool IsSingleRowHeader { get; set; }

        public ContextMenuStrip DefaultCellContextMenu { get; }

        public ContextMenuStrip CellContextMenu
        {
            get => ContextMenuStrip;
            set
            {
                if (value != null && _hookedMenus.Add(value))
                {
                    value.Opening += (s, e) => ContextMenuOpening?.Invoke(s, EventArgs.Empty);
                }
                ContextMenuStrip = value;
            }
        }

        /// <summary>
        /// One column per public property of T with [GridColumn]; Key is the property name. With
        /// initGridSize each column is made as wide as its caption.
        /// </summary>
        public void SetupColumns<T>(bool initGridSize = false)
        {
            BeginUpdate();
            try
            {
                Rows.Clear();
                Cols.Clear();
                _properties.Clear();
                foreach (var p in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    var column = p.GetCustomAttribute<GridColumnAttribute>();
                    if (column == null || _properties.ContainsKey(p.Name))
                    {
                        continue;
                    }
                    var format = p.GetCustomAttribute<GridFormatAttribute>()?.Value;
                    var col = Cols.Add();
                    col.Key = p.Name;
                    col.CellStyle = new iGCellStyle
                    {
                        FormatString = format == "G" ? null : format,
                        ReadOnly = p.IsDefined(typeof(GridReadOnlyAttribute)) || p.GetSetMethod() == null
                    };
                    var header = Header.Cells[0, col.Index];
                    header.Value = column.Value;
                    header.ToolTipText = p.GetCustomAttribute<GridToolTipAttribute>()?.Value;
                    if (initGridSize)
                    {
                        col.Width = Math.Max(50, TextRenderer.MeasureText(column.Value ?? "", Font).Width + 16);
                    }
                    _properties[p.Name] = p;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        public T GetItem<T>(int rowIndex) =>
            rowIndex >= 0 && rowIndex < Rows.Count && Rows[rowIndex].Tag is T item ? item : default;

        public IEnumerable<T> GetItems<T>() => Rows.Select(r => r.Tag).OfType<T>().ToArray();

        public T[] GetSelectedItems<T>() =>
            SelectedCells.Select(c => c.Row).Distinct().OrderBy(r => r.Index).Select(r => r.Tag).OfType<T>().ToArray();

        public T GetCurrentItem<T>() => CurCell?.Row.Tag is T item ? item : default;

        public void SetItems<T>(IEnumerable<T> items)
        {
            BeginUpdate();
            try
            {
                Rows.Clear();
                AddItems(items);
            }
            finally
            {
                EndUpdate();
            }
        }

        public void AddItems<T>(IEnumerable<T> items)
        {
            BeginUpdate();
            try
            {
                foreach (var item in items ?? Enumerable.Empty<T>())
                {
                    Rows.Add().Tag = item;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        public void Add(object item) => AddItems(new[] { item });

        public void Clear() => Rows.Clear();

        public void SetCurrentItem(object item)
        {
            // No item leaves the current row as it is: the hit review clears its current hit
            // right after making the accepted hit's row current.
            if (item == null)
            {
                return;
            }
            CurRow = Rows.FirstOrDefault(r => r.Tag == item);
        }

        public void SetSelectedItems<T>(IEnumerable<T> items)
        {
            var wanted = new HashSet<object>((items ?? Enumerable.Empty<T>()).Where(i => i != null).Cast<object>());
            SelectCells(Rows.Where(r => r.Tag != null && wanted.Contains(r.Tag)).SelectMany(r => r.Cells), true);
        }

        /// <summary>The raw value of the cell (the item's property value).</summary>
        public object GetValue(int rowIndex, int colIndex) => Cells[rowIndex, colIndex].Value;

        public void SelectRow(int rowIndex) => SelectCells(Rows[rowIndex].Cells, false);

        /// <summary>Stable ascending sort by the column: a second call keeps ties in the first order.</summary>
        public void SortColumn(iGCol col) => SortRows(col, false);

        public IEnumerable<int> SelectedCellsColumns() => SelectedCells.Select(c => c.ColIndex).Distinct().OrderBy(i => i).ToArray();

        /// <summary>Moves the menu's items into the grid's own cell context menu, ahead of its items.</summary>
        public void MergeContextMenu(ContextMenuStrip menu)
        {
            var items = menu.Items.Cast<ToolStripItem>().ToArray();
            if (items.Length > 0)
            {
                DefaultCellContextMenu.Items.Insert(0, new ToolStripSeparator());
            }
            for (var i = items.Length - 1; i >= 0; i--)
            {
                DefaultCellContextMenu.Items.Insert(0, items[i]);
            }
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            if (!DisableOnSelectionChanged)
            {
                base.OnSelectionChanged(e);
            }
        }

        protected override void OnUserSorted(EventArgs e) => RowOrderChanged?.Invoke(this, e);

        protected override void OnCommitUnchanged(iGCell cell) => AfterCommitWithoutEdit?.Invoke(this, EventArgs.Empty);

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyData == (Keys.Control | Keys.C))
            {
                Copy();
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override object GetCellValue(iGCell cell)
        {
            var p = GetProperty(cell);
            if (p == null)
            {
                return base.GetCellValue(cell);
            }
            try
            {
                return p.GetValue(cell.Row.Tag);
            }
            catch (TargetInvocationException)
            {
                // A property that cannot be read for this item shows as an empty cell rather than
                // breaking the painting of the whole grid.
                return null;
            }
        }

        protected override void SetCellValue(iGCell cell, object value)
        {
            var p = GetProperty(cell);
            if (p == null)
            {
                base.SetCellValue(cell, value);
                return;
            }
            p.SetValue(cell.Row.Tag, value);
        }

        protected override Type GetCellValueType(iGCell cell) => GetProperty(cell)?.PropertyType ?? base.GetCellValueType(cell);

        // Only property cells are edited; other cells hold what the form put there.
        protected override bool IsCellReadOnly(iGCell cell) => GetProperty(cell) == null || base.IsCellReadOnly(cell);

        private PropertyInfo GetProperty(iGCell cell) =>
            cell.Col.Key != null && _properties.TryGetValue(cell.Col.Key, out var p) && p.DeclaringType.IsInstanceOfType(cell.Row.Tag) ? p : null;

        /// <summary>Copies the selected cells as tab-separated text, one line per row.</summary>
        private void Copy()
        {
            var cells = SelectedCells.ToArray();
            if (cells.Length == 0)
            {
                return;
            }
            var cols = cells.Select(c => c.Col).Distinct().OrderBy(c => c.Order).ToArray();
            var text = new StringBuilder();
            foreach (var row in cells.Select(c => c.Row).Distinct().OrderBy(r => r.Index))
            {
                text.AppendLine(string.Join("\t", cols.Select(c => row.Cells[c.Index].Selected ? row.Cells[c.Index].Text : "")));
            }
            Clipboard.SetText(text.ToString());
        }

        private void FreezeColumns()
        {
            if (CurCell == null)
            {
                return;
            }
            var count = CurCell.Col.Order + 1;
            FrozenArea.ColCount = FrozenArea.ColCount == count ? 0 : count;
            FrozenColumnChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
