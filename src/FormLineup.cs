/*
 * Shows a batch as a grid with one row per lineup and one column per shown sample. Each sample
 * cell is drawn by hand from that sample's peak in the lineup, and the grid adds an area bar
 * chart, a match-colored jump strip beside the scrollbar, and context-menu and keyboard commands.
 * Batch list events for the current item, the selection and modifications flow into the grid, most
 * of them only while the form lacks focus. Grid current-cell and selection changes flow back into
 * the batch only while it has focus, so a change does not bounce back. Full rebuilds go through
 * UpdateGrid, usually coalesced by a 10 ms one-shot timer; it calls SetupData to recreate rows and
 * sample columns, then restores the current cell, selection and scroll.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using MoreLinq;
using TenTec.Windows.iGridLib;
using UnknownProcessor.Extensions;
using UnknownProcessor.Grid;
using UnknownProcessor.Utils;

namespace UnknownProcessor
{
    public partial class FormLineup : FormWithSettings
    {
        /// <summary>
        /// Underlined copy of the first cell font seen by the Cas formatting, created once and
        /// reused for every repaint while Ctrl is held.
        /// </summary>
        private Font _underlineFont;
        /// <summary>
        /// One style shared by every sample column; its Foreground custom-draw flag routes those
        /// cells to GridOnCustomDrawCellForeground.
        /// </summary>
        private iGCellStyle _lineupStyle;
        /// <summary>
        /// Fonts for the hand-drawn peak cells, at 8 and 7 points in the grid's font family, built
        /// once in the constructor.
        /// </summary>
        private readonly Font cellFont, cellFontBold, cellFontSmall, cellFontSmallBold, cellFontItalic;
        /// <summary>
        /// Form reused by ShowInstance until it is disposed; separate from the public Instance
        /// field, which the constructor sets.
        /// </summary>
        private static FormLineup _instance;
        /// <summary>
        /// One-shot timers: each tick stops its timer before doing the work, so any number of
        /// starts within 10 ms yield one UpdateGrid or one UpdateSampleOrder.
        /// </summary>
        private readonly Timer _updateGridTimer;
        private readonly Timer _updateSampleOrderTimer;

        /// <summary>
        /// False until the first UpdateGrid, which then scrolls once so the whole batch peak
        /// selection comes into view.
        /// </summary>
        private bool _loaded;

        public static FormLineup Instance;

        /// <summary>
        /// Last hit of GetColumnFromSample (a column Order) and of GetRowFromLineup (a row index),
        /// used as the starting point of the next search.
        /// </summary>
        private int _prevGetColumnFromSample, _prevGetRowFromLineup;
        /// <summary>
        /// Lineup of the last current cell or current peak; SampleCurrentChanged keeps the current
        /// cell on this row when only the sample changes.
        /// </summary>
        private Lineup _lastLineup;

        /// <summary>
        /// Set while LoadSettings writes stored values into the controls, so their change handlers
        /// do not write the same values back to AppSettings.
        /// </summary>
        private bool _inLoadSetting;

        private readonly Batch _batch;

        /// <summary>
        /// Builds the lineup columns and six header rows, hooks grid and batch events, and leaves
        /// loading the data to OnLoad through the update timer. Every batch subscription made here
        /// has a matching removal in OnClosing; keep the two lists in step.
        /// </summary>
        public FormLineup(Batch batch)
        {
            Instance = this;

            _batch = batch;

            InitializeComponent();

            // Sizes the jump strip to the system scrollbar metrics so it lines up with the grid's
            // vertical scrollbar: the up and down panels match the arrow buttons, and the filler
            // matches the horizontal scrollbar at the bottom.
            pnJumpDown.Height = SystemInformation.VerticalScrollBarArrowHeight;
            pnJumpUp.Height = SystemInformation.VerticalScrollBarArrowHeight;
            pnJump.Width = SystemInformation.VerticalScrollBarWidth;
            pnJumpFiller.Height = SystemInformation.HorizontalScrollBarHeight;

            // The strip is repainted on every vertical scroll, so it is double buffered.
            pnJumpBar.SetDoubleBuffered();

            // KeyPreview lets FormLineup_KeyDown see keys before the grid does, so the shortcuts
            // work whichever control has focus. KeyUp only repaints, so the Ctrl underline on Cas
            // cells clears when Ctrl is released.
            KeyPreview = true;
            KeyUp += FormLineup_KeyUp;
            KeyDown += FormLineup_KeyDown;

            WindowButtons.SetParent(panelButtons, batch).ClickExportButton += ButtonsOnClickExportButton;

            _updateGridTimer = new Timer { Interval = 10, Enabled = false };
            _updateGridTimer.Tick += (sender, args) =>
            {
                _updateGridTimer.Stop();
                UpdateGrid();
            };

            _updateSampleOrderTimer = new Timer { Interval = 10, Enabled = false };
            _updateSampleOrderTimer.Tick += (sender, args) =>
            {
                _updateSampleOrderTimer.Stop();
                UpdateSampleOrder();
            };

            // Sample cells draw several lines of text each, so the row height is tripled below and
            // these fonts are smaller than the grid's own.
            cellFont = new Font(grid.Font.FontFamily, 8);
            cellFontBold = new Font(cellFont, FontStyle.Bold);
            cellFontItalic = new Font(cellFont, FontStyle.Italic);
            cellFontSmall = new Font(grid.Font.FontFamily, 7);
            cellFontSmallBold = new Font(cellFontSmall, FontStyle.Bold);

            SetupLineupStyle();

            // Six header rows match the six sample header values that SetupData writes: dilution,
            // comment, group, acquisition time, sample name and file name.
            grid.Header.Rows.Count = 6;
            grid.DefaultRow.Height *= 3;

            // Creates the lineup property columns before any sample column exists, so the lineup
            // columns hold the lowest indices; grid_ColHdrDragging relies on that.
            grid.SetupColumns<Lineup>();

            // CurveOfArea cells are drawn by DrawCellCurveOfArea instead of showing text.
            grid.Cols["CurveOfArea"].CellStyle.CustomDrawFlags = iGCustomDrawFlags.Foreground;

            // Merges only the columns present now, so each lineup column gets one tall header
            // cell, while sample columns added later by SetupData keep six separate header rows.
            MergeHeaderCells();

            grid.CustomDrawCellForeground += GridOnCustomDrawCellForeground;
            grid.CellDynamicFormatting += GridOnCellDynamicFormatting;
            grid.CellDynamicContents += GridOnCellDynamicContents;
            grid.VScrollBarValueChanged += GridOnVScrollBarValueChanged;
            grid.CellClick += GridOnCellClick;
            grid.CellMouseUp += GridOnCellMouseUp;
            grid.ColWidthEndChange += grid_ColWidthEndChange;
            grid.ColHdrEndDrag += grid_ColHdrEndDrag;
            grid.ColHdrDragging += grid_ColHdrDragging;
            grid.CurCellChanged += GridOnCurCellChanged;
            grid.SelectionChanged += GridOnSelectionChanged;
            grid.CellDoubleClick += GridOnCellDoubleClick;
            grid.HScrollBarVisibleChanged += GridOnHScrollBarVisibleChanged;

            grid.FrozenColumnChanged += GridOnFrozenColumnChanged;

            // Batch events feed the grid; sample and lineup list modifications only schedule a
            // rebuild through the timer.
            _batch.PeakList.OnCurrentChanged += PeakCurrentChanged;
            _batch.PeakList.OnSelectionChanged += PeakSelectionChanged;
            _batch.PeakList.OnListModified += PeakListChanged;
            _batch.PeakList.OnItemModified += PeakItemModified;
            _batch.SampleList.OnItemModified += SampleItemModified;
            _batch.SampleList.OnCurrentChanged += SampleCurrentChanged;
            _batch.SampleList.OnSelectionChanged += SampleSelectionChanged;
            _batch.SampleList.OnListModified += StartUpdateGridTimer;
            _batch.LineupList.OnListModified += StartUpdateGridTimer;

            grid.MergeContextMenu(contextMenu);

            // The filler under the jump strip is shown only while the grid has a horizontal
            // scrollbar; GridOnHScrollBarVisibleChanged keeps this in step.
            pnJumpFiller.Visible = grid.HScrollBar.Visible;
        }

        /// <summary>
        /// A click on a CurveOfArea cell selects the sample cell, in the same row, of the bar under
        /// the mouse. The X offset maps onto the same equal-width slots that DrawCellCurveOfArea
        /// draws. With a 120 px cell, 4 samples and a click 70 px from the left edge, i = 70 * 4 /
        /// 120 = 2, which is the third sample in column order.
        /// </summary>
        private void GridOnCellMouseUp(object sender, iGCellMouseUpEventArgs e)
        {
            var samples = GetSampleColumns.Select(c => c.Tag as Sample).ToArray();
            if (grid.GetItem<Lineup>(e.RowIndex) == null)
            {
                return;
            }
            if (grid.Cols[e.ColIndex].Key == "CurveOfArea")
            {
                var i = (e.MousePos.X - e.Bounds.Left) * samples.Length / e.Bounds.Width;
                if (i >= 0 && i < samples.Length)
                {
                    var col = GetColumnFromSample(samples[i]);
                    var row = e.RowIndex;
                    grid.SetCurCell(row, col.Index);
                    grid.CurCell.Selected = true;
                }
            }
        }

        /// <summary>
        /// Freezing or unfreezing columns changes which samples are frozen. The sample flags and
        /// order are stored first, then the layout is saved, and then the grid is rebuilt from
        /// those flags.
        /// </summary>
        private void GridOnFrozenColumnChanged(object sender, EventArgs e)
        {
            UpdateSampleOrder();
            SaveFormWithSettings();
            UpdateGrid();
        }

        /// <summary>
        /// Saves the checkbox and heat-map settings and removes every batch handler the constructor
        /// added, so the closed form no longer receives batch events.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            SaveSettings();
            _batch.PeakList.OnCurrentChanged -= PeakCurrentChanged;
            _batch.PeakList.OnSelectionChanged -= PeakSelectionChanged;
            _batch.PeakList.OnListModified -= PeakListChanged;
            _batch.PeakList.OnItemModified -= PeakItemModified;
            _batch.SampleList.OnItemModified -= SampleItemModified;
            _batch.SampleList.OnCurrentChanged -= SampleCurrentChanged;
            _batch.SampleList.OnSelectionChanged -= SampleSelectionChanged;
            _batch.SampleList.OnListModified -= StartUpdateGridTimer;
            _batch.LineupList.OnListModified -= StartUpdateGridTimer;
            base.OnClosing(e);
        }

        /// <summary>
        /// Sample columns in on-screen order (by Order, not Index); lineup columns have no Sample
        /// tag and are left out.
        /// </summary>
        private List<iGCol> GetSampleColumns => grid.Cols.Cast<iGCol>().OrderBy(c => c.Order).Where(c => c.Tag is Sample).ToList();

        /// <summary>
        /// Counts the sample columns inside the frozen area. With 5 frozen columns, of which orders
        /// 3 and 4 hold samples, it returns 2.
        /// </summary>
        private int GetFrozenSampleCount()
        {
            return GetSampleColumns.Count(c => c.Order < grid.FrozenArea.ColCount);
        }

        /// <summary>
        /// Writes the heat-map choice and the three display checkboxes to settings, and returns at
        /// once while LoadSettings is filling these controls.
        /// </summary>
        private void SaveSettings()
        {
            if (_inLoadSetting)
            {
                return;
            }
            AppSettings.Instance.User.LineupHeatMapField = (LineupHeatMapField)cbxHeatMapField.SelectedItem;
            AppSettings.Instance.CurrentMethod.LineupParameters.ShowUnidentified = cbShowUnidentified.Checked;
            AppSettings.Instance.CurrentMethod.LineupParameters.ShowSampleGroupAmountAverage = cbSampleGroupAverage.Checked;
            AppSettings.Instance.CurrentMethod.LineupParameters.ShowReferenceFactorDifference = cbShowReferenceFactorDifference.Checked;
        }

        private void GridOnHScrollBarVisibleChanged(object sender, EventArgs e)
        {
            pnJumpFiller.Visible = grid.HScrollBar.Visible;
        }

        /// <summary>
        /// A changed peak only needs a repaint, since cells draw from live peak data; the jump
        /// strip is repainted too because its colors depend on BatchMatch.
        /// </summary>
        private void PeakItemModified()
        {
            grid.Invalidate();
            pnJumpBar.Invalidate();
        }

        /// <summary>
        /// While this form has focus the change is ignored here; the form's own edits, such as the
        /// delete items, call UpdateGrid themselves.
        /// </summary>
        private void PeakListChanged()
        {
            if (ContainsFocus) return;
            StartUpdateGridTimer();
            grid.Invalidate();
        }

        private void SampleItemModified()
        {
            if (ContainsFocus) return;
            StartUpdateGridTimer();
            grid.Invalidate();
        }

        /// <summary>
        /// Finds the column whose Sample tag is sample: first among orders within two of the last
        /// hit, then across all columns. After a hit at order 10 it checks orders 8 to 12. On a
        /// miss it scans every column and remembers the Order it found, or 0 when none matches; it
        /// returns null when the sample has no column.
        /// </summary>
        private iGCol GetColumnFromSample(Sample sample)
        {
            var d = Math.Max(_prevGetColumnFromSample - 2, 0);
            var u = Math.Min(_prevGetColumnFromSample + 2, grid.Cols.Count - 1);
            for (var i = d; i <= u; i++)
            {
                if (GetSample(grid.Cols.FromOrder(i)) != sample)
                {
                    continue;
                }
                var col = grid.Cols.FromOrder(i);
                _prevGetColumnFromSample = col.Order;
                return col;
            }

            iGCol scannedCol = grid.Cols.Cast<iGCol>().FirstOrDefault(c => GetSample(c) == sample);
            _prevGetColumnFromSample = scannedCol?.Order ?? 0;
            return scannedCol;
        }

        /// <summary>
        /// Scans rows from two before the last hit to the end, and only if nothing matched, all
        /// rows from the first. After a hit at row 40 the next search starts at row 38, so runs of
        /// nearby lookups stay short. Remembers the index found, or 0 when there is none.
        /// </summary>
        private iGRow GetRowFromLineup(Lineup lineup)
        {
            var d = Math.Max(_prevGetRowFromLineup - 2, 0);
            var u = grid.Rows.Count - 1;
            for (var i = d; i <= u; i++)
            {
                if (grid.Rows[i].Tag != lineup)
                {
                    continue;
                }
                var row = grid.Rows[i];
                _prevGetRowFromLineup = row.Index;
                return row;
            }

            iGRow scannedRow = grid.Rows.Cast<iGRow>().FirstOrDefault(r => r.Tag == lineup);
            _prevGetRowFromLineup = scannedRow?.Index ?? 0;
            return scannedRow;
        }

        /// <summary>
        /// Moves the current cell to the new current sample's column while staying on the row of
        /// _lastLineup; nothing changes if either is not in the grid.
        /// </summary>
        private void SampleCurrentChanged()
        {
            if (ContainsFocus)
            {
                return;
            }
            Sample sample = _batch.SampleList.Current;
            iGRow row = GetRowFromLineup(_lastLineup);
            iGCol col = GetColumnFromSample(sample);
            if (row == null || col == null)
            {
                return;
            }
            grid.CurCell = row.Cells[col.Index];
        }

        /// <summary>
        /// Rebuilds first, because SetupData also shows samples that are selected but hidden, so a
        /// new sample selection can add columns. It then selects every cell where a selected
        /// lineup's row meets a selected sample's column; two lineups and three samples give six
        /// cells.
        /// </summary>
        private void SampleSelectionChanged()
        {
            if (ContainsFocus)
            {
                return;
            }
            UpdateGrid();
            grid.PerformAction(iGActions.CancelCurrentAction);
            var rows = _batch.LineupList.Selection.Select(GetRowFromLineup).ToArray();
            if (!rows.Any())
            {
                return;
            }
            // Selection is set inside BeginUpdate/EndUpdate with DisableOnSelectionChanged set.
            // Both are undone in finally, so an exception cannot leave the grid in update mode or
            // the flag set.
            grid.BeginUpdate();
            grid.DisableOnSelectionChanged = true;
            try
            {
                _batch.SampleList.Selection.Select(GetColumnFromSample)
                    .Where(c => c != null)
                    .ForEach(c =>
                        {
                            foreach (var r in rows)
                            {
                                if (r == null)
                                {
                                    continue;
                                }
                                c.Cells[r.Index].Selected = true;
                            }
                        }
                    );
            }
            finally
            {
                grid.DisableOnSelectionChanged = false;
                grid.EndUpdate();
            }
            grid.Invalidate();
        }

        /// <summary>
        /// Follows the batch's current peak by moving the current cell to it, and remembers the
        /// peak's lineup for later sample changes. A peak without a lineup leaves _lastLineup as it
        /// was.
        /// </summary>
        private void PeakCurrentChanged()
        {
            if (ContainsFocus)
            {
                return;
            }
            CurrentPeak = _batch.PeakList.Current;
            var cell = GetCellFromPeak(CurrentPeak);
            grid.CurCell = cell;
            if (_batch.PeakList.Current?.Lineup != null)
            {
                _lastLineup = _batch.PeakList.Current?.Lineup;
            }
        }

        /// <summary>
        /// Mirrors the batch peak selection into grid cells. The sorted row indices and column
        /// orders are used only for scrolling; if no selected peak maps to a row and a column in
        /// the grid, nothing is selected.
        /// </summary>
        private void PeakSelectionChanged()
        {
            if (ContainsFocus)
            {
                return;
            }
            grid.PerformAction(iGActions.CancelCurrentAction);
            var samples = _batch.PeakList.Selection.Where(p => p != null).Select(p => p.Chromatogram.Sample).Distinct().ToArray();
            var rows = _batch.PeakList.Selection.Where(p => p != null)
                .Select(p => p.Lineup)
                .Distinct()
                .Select(GetRowFromLineup)
                .Select(l => l?.Index ?? -1)
                .OrderBy(r => r)
                .Where(i => i > -1)
                .ToArray();
            var cols = samples.Select(s => GetColumnFromSample(s)?.Order ?? -1)
                .OrderBy(c => c)
                .Where(i => i > -1)
                .ToArray();
            if (rows.Length == 0 || cols.Length == 0)
            {
                return;
            }
            grid.DisableOnSelectionChanged = true;
            grid.BeginUpdate();
            try
            {
                _batch.PeakList.Selection.Select(GetCellFromPeak).Where(c => c != null)
                    .ToArray()
                    .ForEach(
                        c =>
                        {
                            c.Selected = true;
                        }
                    );
            }
            finally
            {
                grid.DisableOnSelectionChanged = false;
                grid.EndUpdate();
            }
            // Scrolls the last corner into view first and the first corner second, so when the
            // selection is larger than the view its top-left part ends up visible.
            grid.Cells[rows.Last(), grid.Cols.FromOrder(cols.Last()).Index].EnsureVisible();
            grid.Cells[rows.First(), grid.Cols.FromOrder(cols.First()).Index].EnsureVisible();
        }

        /// <summary>
        /// _lastLineup follows the current cell regardless of focus. The batch current sample, peak
        /// and lineup are set only while this form has focus. When the cell moved because of a
        /// batch event the form is unfocused, so the change is not written back.
        /// </summary>
        private void GridOnCurCellChanged(object sender, EventArgs e)
        {
            if (grid.CurCell == null)
            {
                return;
            }
            if (grid.CurCell != null)
            {
                _lastLineup = grid.CurCell.Row.Tag as Lineup;
            }
            if (!ContainsFocus)
            {
                return;
            }
            var sample = GetSample(grid.CurCell?.Col);
            if (sample != null)
            {
                _batch.SampleList.Current = sample;
            }
            var peak = GetPeak(grid.CurCell);
            if (peak != null)
            {
                _batch.PeakList.Current = peak;
            }
            if (_lastLineup != null)
            {
                _batch.LineupList.Current = _lastLineup;
            }
        }

        /// <summary>
        /// Pushes the grid selection into the batch only while focused. GetPeaks expands each cell
        /// to all peaks of its correlate, so a selected cell also selects its sibling peaks. Each
        /// batch selection is replaced only when the grid yields at least one item, so selecting
        /// only empty cells leaves the batch peak selection as it was.
        /// </summary>
        private void GridOnSelectionChanged(object sender, EventArgs e)
        {
            grid.Invalidate();
            if (!ContainsFocus)
            {
                return;
            }
            grid.BeginUpdate();
            var peaks = grid.SelectedCells.Cast<iGCell>().SelectMany(GetPeaks).ToArray();
            if (peaks.Any())
            {
                _batch.PeakList.SetSelection(peaks);
            }
            var samples = grid.SelectedCellsColumns().Select(c => GetSample(grid.Cols[c])).Where(s => s != null).ToArray();
            if (samples.Any())
            {
                _batch.SampleList.SetSelection(samples);
            }
            var batchLineups = grid.GetSelectedItems<Lineup>().ToArray();
            if (batchLineups.Any())
            {
                _batch.LineupList.SetSelection(batchLineups);
            }
            grid.EndUpdate();
        }

        /// <summary>
        /// Double-click runs the same batch match as the Match menu item.
        /// </summary>
        private void GridOnCellDoubleClick(object sender, iGCellDoubleClickEventArgs e)
        {
            MatchSpectra();
        }

        /// <summary>
        /// Reuses one form until it is disposed. In dialog mode the form is shown modally and
        /// disposed afterwards, so the next call builds a new one.
        /// </summary>
        public static void ShowInstance(Batch batch, bool dialog = false)
        {
            if (_instance == null || _instance.IsDisposed)
            {
                _instance = new FormLineup(batch);
            }
            if (dialog)
            {
                _instance.ShowDialog();
                _instance.Dispose(true);
            }
            else
            {
                _instance.Show();
                _instance.RestoreIfMinimized();
            }
        }

        /// <summary>
        /// Settings go into the controls first, so the first build started by the timer already
        /// uses them.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            LoadSettings();
            StartUpdateGridTimer();
        }

        /// <summary>
        /// Lowers the frozen count by the frozen sample columns while the base class saves, then
        /// restores it. The stored value thus covers only lineup columns, and SetupData re-freezes
        /// sample columns from each Sample.DisplayFrozen. For example, 3 frozen lineup columns plus
        /// 2 frozen samples are saved as 3.
        /// </summary>
        public override void SaveFormWithSettings()
        {
            int frozenArea = grid.FrozenArea.ColCount;
            grid.FrozenArea.ColCount -= GetFrozenSampleCount();
            base.SaveFormWithSettings();
            grid.FrozenArea.ColCount = frozenArea;
        }

        /// <summary>
        /// Fills the heat-map list with every LineupHeatMapField value, selects the stored one,
        /// then sets the checkboxes. Setting these raises their change handlers; _inLoadSetting
        /// makes SaveSettings skip, and finally clears the flag even if a value throws.
        /// </summary>
        private void LoadSettings()
        {
            _inLoadSetting = true;
            try
            {
                cbxHeatMapField.Items.AddRange(Enum.GetValues(typeof(LineupHeatMapField)).Cast<object>().ToArray());
                cbxHeatMapField.SelectedItem = cbxHeatMapField.Items.Cast<LineupHeatMapField>().FirstOrDefault(i => i == AppSettings.Instance.User.LineupHeatMapField);
                cbShowUnidentified.Checked = AppSettings.Instance.CurrentMethod.LineupParameters.ShowUnidentified;
                cbSampleGroupAverage.Checked = AppSettings.Instance.CurrentMethod.LineupParameters.ShowSampleGroupAmountAverage;
                cbShowReferenceFactorDifference.Checked = AppSettings.Instance.CurrentMethod.LineupParameters.ShowReferenceFactorDifference;
            }
            finally
            {
                _inLoadSetting = false;
            }
        }

        private void StartUpdateGridTimer()
        {
            _updateGridTimer.Start();
        }

        /// <summary>
        /// Rebuilds rows and sample columns, then restores the view. The current cell goes to the
        /// batch current peak, or else to the first peak under the cells selected before, and the
        /// batch peak selection is marked again cell by cell. Scroll positions read before the
        /// rebuild are put back only while the form has focus; otherwise the view stays where
        /// EnsureVisible left it.
        /// </summary>
        public void UpdateGrid()
        {
            var vScrollBarValue = grid.VScrollBar.Value;
            var hScrollBarValue = grid.HScrollBar.Value;
            // Read before SetupData, because the rebuild replaces the sample columns and their
            // cells.
            var peaks = grid.SelectedCells.Cast<iGCell>().Select(GetPeak).ToArray();
            grid.BeginUpdate();
            SetupData();
            grid.Sort();
            try
            {
                grid.EndUpdate();
                grid.CurCell = GetCellFromPeak(_batch.PeakList.Current ?? peaks.FirstOrDefault());
                grid.CurCell?.EnsureVisible();
                _batch.PeakList.Selection.ToList().ForEach(p =>
                {
                    var c2 = GetCellFromPeak(p);
                    if (c2 == null)
                    {
                        return;
                    }
                    c2.Selected = true;
                });
                grid.CurCell?.EnsureVisible();
                if (ContainsFocus)
                {
                    grid.VScrollBar.Value = vScrollBarValue;
                    grid.HScrollBar.Value = hScrollBarValue;
                }
            }
            catch
            {
            }
            // On the first build only, scrolls the far corner of the box around all selected peak
            // cells into view, then the near corner, leaving its top-left part visible.
            if (!_loaded)
            {
                _loaded = true;
                var selectedCells = _batch.PeakList.Selection.Select(GetCellFromPeak).Where(c => c != null).ToList();
                if (selectedCells.Count == 0)
                {
                    return;
                }
                var minCol = selectedCells.Min(c => c.ColIndex);
                var minRow = selectedCells.Min(c => c.RowIndex);
                var maxCol = selectedCells.Max(c => c.ColIndex);
                var maxRow = selectedCells.Max(c => c.RowIndex);
                grid.Cells[maxRow, maxCol].EnsureVisible();
                grid.Cells[minRow, minCol].EnsureVisible();
            }
        }

        /// <summary>
        /// Saves the column layout, recomputes the lineups through Liner.Reset, then loads the
        /// layout again.
        /// </summary>
        private void btReset_Click(object sender, EventArgs e)
        {
            SaveFormWithSettings();
            Liner.Reset(this, _batch);
            LoadFormWithSettings();
        }

        private void SetupLineupStyle()
        {
            _lineupStyle = new iGCellStyle { CustomDrawFlags = iGCustomDrawFlags.Foreground };
        }

        private void RemoveSampleColumns()
        {
            // Walks backwards, so removing a column never shifts the index of one not yet visited.
            for (int i = grid.Cols.Count - 1; i >= 0; i--)
            {
                iGCol col = grid.Cols[i];
                if (col.Tag is Sample)
                {
                    grid.Cols.RemoveAt(col.Index);
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid content: a row for every lineup with a peak in a shown sample, and a
        /// column for every shown sample. A sample is shown when Display or IsSelected is set, in
        /// DisplayOrder. With ShowUnidentified off, lineups with blank names are dropped. Removing
        /// the old sample columns also discards the peaks that GetPeak cached in their cells.
        /// </summary>
        private void SetupData()
        {
            _batch.SetItemsSaveFlag();
            // Runs before the columns are keyed, since each key uses the sample's PrimaryIndex.
            _batch.ReIndexPrimary();
            // Frozen lineup columns only, counted before the sample columns are removed.
            int frozenCount = grid.FrozenArea.ColCount - GetFrozenSampleCount();
            RemoveSampleColumns();
            List<Sample> samples = _batch.SampleList.Where(s => s.Display || s.IsSelected).OrderBy(s => s.DisplayOrder).ToList();
            List<Lineup> lineups = _batch.LineupList.Where(l => l.Peaks.Any(p => samples.Contains(p.Chromatogram.Sample))).ToList();
            if (!AppSettings.Instance.CurrentMethod.LineupParameters.ShowUnidentified)
            {
                lineups.RemoveAll(l => string.IsNullOrWhiteSpace(l.Name));
            }
            grid.SetItems(lineups);
            foreach (var sample in samples)
            {
                iGCol col = grid.Cols.Add();
                col.Tag = sample;
                col.ColHdrStyle.TextAlign = iGContentAlignment.MiddleCenter;
                col.CellStyle = _lineupStyle;
                col.SortType = iGSortType.AlphaNumeric;
                col.Key = $"Sample {sample.PrimaryIndex}";
                // All sample columns share one width from user settings, at least 50 px;
                // grid_ColWidthEndChange keeps that setting up to date.
                col.Width = Math.Max(AppSettings.Instance.User.FormLineupGridSampleColumnWidth, 50);
                // Frozen samples go right after the frozen lineup columns. With 3 frozen lineup
                // columns and two frozen samples, the samples get orders 3 and 4 and the frozen
                // area grows to 5 columns.
                if (sample.DisplayFrozen)
                {
                    col.Order = frozenCount++;
                }
                for (int i = 0; i < grid.Header.Rows.Count; i++)
                {
                    iGColHdr cell = grid.Header.Cells[i, col.Index];
                    switch (i)
                    {
                        case 0:
                            cell.Value = $"{sample.Dilution:F3}";
                            break;
                        case 1:
                            cell.Value = sample.Comment;
                            break;
                        case 2:
                            cell.Value = sample.SampleGroup;
                            break;
                        case 3:
                            cell.Value = sample.AcqDateTime.ToString("yyyy-MM-dd HH:mm:ss");
                            break;
                        case 4:
                            cell.Value = sample.SampleName;
                            break;
                        case 5:
                            cell.Value = sample.FileNameWithoutExtension;
                            // The file-name header row marks the reference sample in pink.
                            cell.BackColor = sample.IsReferenceSample ? Color.Pink : Color.White;
                            break;
                    }
                }
            }
            grid.FrozenArea.ColCount = frozenCount;
            grid.Sort();
        }

        private void MergeHeaderCells()
        {
            int hRows = grid.Header.Rows.Count;
            int cols = grid.Cols.Count;
            for (int ci = 0; ci < cols; ci++)
            {
                grid.Header.Cells[0, ci].SpanRows = hRows;
            }
        }

        private void GridOnCellDynamicContents(object sender, iGCellDynamicContentsEventArgs e)
        {
        }

        /// <summary>
        /// Sets each cell's back color by blending onto its default. Sample cells take the
        /// batch-match color of their correlate's main MS peak, and the RowNumber column takes a
        /// light tint of the lineup color. Some lineup columns add a tint of their own, by the
        /// rules below.
        /// </summary>
        private void GridOnCellDynamicFormatting(object sender, iGCellDynamicFormattingEventArgs e)
        {
            Peak peak = GetPeak(e.RowIndex, e.ColIndex)?.Correlate.MainMsPeak;
            Color back = e.BackColor;
            iGCol col = grid.Cols[e.ColIndex];
            var lineup = grid.GetItem<Lineup>(e.RowIndex);
            // Rows without a Lineup item keep their default formatting.
            if (lineup == null)
            {
                return;
            }
            if (peak != null)
            {
                var peakColor = Peak.GetBatchMatchColor(peak.BatchMatch);
                back = back.Blend(peakColor, 0.5);
            }
            else if (col.Key == "RowNumber")
            {
                back = back.Blend(lineup.Color, 0.15);
            }
            switch (col.Key)
            {
                // A lineup that has more than one name is tinted red.
                case "NameCount":
                    if (lineup.NameCount > 1)
                    {
                        back = back.Blend(Color.Red, 0.25);
                    }
                    break;
                case "FirstDuplicateNameOrCas":
                    if (lineup.FirstDuplicateNameOrCas > 0)
                    {
                        back = back.Blend(Color.Red, 0.25);
                    }
                    break;
                // While Ctrl is held and the form has focus, Cas values look like links. The
                // form's KeyDown and KeyUp handlers repaint the grid, so the look follows the Ctrl
                // key, and GridOnCellClick opens the link on Ctrl+click.
                case "Cas":
                    if (ModifierKeys.HasFlag(Keys.Control) && ContainsFocus)
                    {
                        if (_underlineFont == null)
                        {
                            _underlineFont = new Font(e.Font, FontStyle.Underline);
                        }
                        e.Font = _underlineFont;
                        e.ForeColor = Color.Blue;
                    }
                    break;
                // Colored only when every peak of the lineup has the same review status. The color
                // comes from that enum member's GridEnumColorAttribute, looked up by member name;
                // mixed statuses give null and no tint.
                case "ReviewStatus":
                    var reviewStatuses = lineup.Peaks.Select(p => p.ReviewStatus).Distinct().ToArray();
                    var memberName = reviewStatuses.Length > 1 ? null : $"{reviewStatuses.FirstOrDefault()}";
                    var info = memberName == null ? null : typeof(ReviewStatus).GetMember(memberName).First().GetCustomAttribute<GridEnumColorAttribute>();
                    if (info != null)
                    {
                        back = back.Blend(Color.FromName(info.ColorName), 0.5);
                    }
                    break;
                // Same rule as the ReviewStatus column, applied to ReportCalculation.
                case "ReportCalculation":
                    var reportCalculations = lineup.Peaks.Select(p => p.ReportCalculation).Distinct().ToArray();
                    string calculationName = reportCalculations.Length > 1 ? null : $"{reportCalculations.FirstOrDefault()}";
                    GridEnumColorAttribute calculationInfo = calculationName == null ? null : typeof(ReportCalculation).GetMember(calculationName).First().GetCustomAttribute<GridEnumColorAttribute>();
                    if (calculationInfo != null)
                    {
                        back = back.Blend(Color.FromName(calculationInfo.ColorName), 0.5);
                    }
                    break;
                // Lime when Multiplied equals the peak count minus one, yellow for any other
                // positive count, and no tint at zero. With 5 peaks, 4 gives lime and 2 gives
                // yellow.
                case "Multiplied":
                    if (lineup.Multiplied == 0)
                    {
                    }
                    else if (lineup.Multiplied == lineup.Peaks.Count - 1)
                    {
                        back = back.Blend(Color.Lime, 0.5);
                    }
                    else if (lineup.Multiplied > 0)
                    {
                        back = back.Blend(Color.Yellow, 0.5);
                    }
                    break;
            }
            e.BackColor = back;
        }

        /// <summary>
        /// CurveOfArea cells draw the area bars; every other hand-drawn cell is a sample cell using
        /// _lineupStyle.
        /// </summary>
        private void GridOnCustomDrawCellForeground(object sender, iGCustomDrawCellEventArgs e)
        {
            if (grid.Cols[e.ColIndex].Key == "CurveOfArea")
            {
                DrawCellCurveOfArea(sender, e);
            }
            else
            {
                DrawCellLineup(sender, e);
            }
        }

        /// <summary>
        /// Draws one vertical bar per sample column, in column order, with its height in proportion
        /// to that sample's MultipliedArea in this lineup; a sample with no peak counts as 0.
        /// Points start as (index, area), are scaled so the largest area fills the cell height less
        /// the 2 px margins, then shifted to the cell's bottom-left corner. A 48 px cell becomes 44
        /// px high, so with a largest area of 1000 an area of 500 gives a 22 px bar.
        /// </summary>
        private void DrawCellCurveOfArea(object sender, iGCustomDrawCellEventArgs e)
        {
            var lineup = grid.GetItem<Lineup>(e.RowIndex);
            var samples = GetSampleColumns.Select(c => c.Tag as Sample).ToArray();

            // Takes the first peak of the sample in the lineup, without the type and area ordering
            // of GetPeak(lineup, sample).
            PointF[] points = samples
                .Select(s => lineup.Peaks.FirstOrDefault(p => p.Chromatogram.Sample == s))
                .Select((p, i) => new PointF(i, (float)(p?.MultipliedArea ?? 0)))
                .ToArray();

            var dataBounds = new RectangleF
            {
                X = points.Min(p => p.X),
                Y = points.Min(p => p.Y),
                Width = points.Max(p => p.X),
                Height = points.Max(p => p.Y)
            };

            var cellRect = (RectangleF)e.Bounds;

            if (dataBounds.Width < 0.1)
            {
                dataBounds.Width = cellRect.Width;
            }

            int margin = 2;
            cellRect.Inflate(0, -margin);

            var scale = new Matrix();
            // Y is negated so larger areas rise upward from the bottom edge once the translation
            // below is applied.
            scale.Scale(cellRect.Width / samples.Length, -cellRect.Height / dataBounds.Height);
            scale.TransformPoints(points);

            var offset = new Matrix();
            offset.Translate(cellRect.X, cellRect.Y + cellRect.Height);
            offset.TransformPoints(points);

            // Bar width is the sample slot less the margins: a 120 px cell with 4 samples gives
            // round(116 / 4) - 2 = 27 px.
            int penWidth = (int)Math.Round((cellRect.Width - margin * 2f) / samples.Length) - margin;

            using (var pen = new Pen(Color.Silver, penWidth))
            {
                pen.Alignment = PenAlignment.Right;
                for (int i = 0; i < points.Length; i++)
                {
                    PointF point = points[i];
                    if (double.IsNaN(point.X))
                    {
                        continue;
                    }
                    // Bars of the reference sample are pink and the others silver; bars of
                    // selected samples are blended with sky blue.
                    pen.Color = samples[i].IsReferenceSample ? Color.HotPink : Color.Silver;
                    if (_batch.SampleList.Selection.Contains(samples[i]))
                    {
                        pen.Color = pen.Color.Blend(Color.SkyBlue, 0.5);
                    }
                    // x is the bar's center line, so the bar starts one margin past the slot start
                    // and is penWidth wide.
                    var x = (int)(margin + point.X + penWidth / 2.0);
                    e.Graphics.DrawLine(pen, x, cellRect.Y + cellRect.Height, x, point.Y);
                }
            }
        }

        /// <summary>
        /// Draws a sample cell as a 3-column by 4-row layout from GetCellSubRectangles, indexed
        /// r[column, row]. Row 0 holds the retention index (only above 1.1), the retention time,
        /// and the amount or, when there is no amount, the multiplied area in gray. Row 1 holds the
        /// hit name across all three columns. Row 2 holds match, FID/MS flags and batch match, with
        /// the manual-lineup and review-status dots over its left part. Row 3 shows one of three
        /// comparisons, chosen by the lineup parameters.
        /// </summary>
        private void DrawCellLineup(object sender, iGCustomDrawCellEventArgs e)
        {
            Peak peak = GetPeak(e.RowIndex, e.ColIndex);
            if (peak == null)
            {
                return;
            }
            Peak mainPeak = peak.Correlate.MainMsPeak;
            Rectangle cellRect = e.Bounds;
            Rectangle[,] r = GetCellSubRectangles(cellRect);
            if (peak.Ri > 1.1)
            {
                DrawText(e.Graphics, peak.Ri, "0", StringAlignment.Far, cellFontBold, Brushes.Black, r[0, 0]);
            }
            // Format sections '0.000;#;#' print zero as an empty string, so a zero value leaves
            // the slot blank.
            DrawText(e.Graphics, peak.Rt, "0.000;#;#", StringAlignment.Far, cellFont, Brushes.Black, r[1, 0]);
            if (peak.Amount != null)
            {
                DrawText(e.Graphics, peak.Amount, "0.000", StringAlignment.Far, cellFont, Brushes.DodgerBlue, r[2, 0]);
            }
            else
            {
                DrawText(e.Graphics, peak.MultipliedArea, "0;#;#", StringAlignment.Far, cellFontSmall, Brushes.Gray, r[2, 0]);
            }
            DrawText(e.Graphics, peak.NamePeak.Name, "", StringAlignment.Near, cellFont, Brushes.Gray, Rectangle.Union(r[0, 1], r[2, 1]));
            if (peak.Match > 0)
            {
                DrawText(e.Graphics, peak.NamePeak.Match, null, StringAlignment.Far, cellFontBold, Brushes.BlueViolet, r[0, 2]);
            }
            // Builds 'FID', 'MS', 'FID+MS' or an empty string; Trim removes the '+' left over when
            // one side is missing.
            var flags = $"{(peak.Correlate.MainFidPeak == null ? null : "FID")}+{(peak.Correlate.MainMsPeak == null ? null : "MS")}".Trim('+');
            DrawText(e.Graphics, flags, null, StringAlignment.Center, cellFont, Brushes.Orange, r[1, 2]);
            DrawText(e.Graphics, mainPeak?.BatchMatch, "0;#;#", StringAlignment.Far, cellFontBold, Brushes.Gray, r[2, 2]);
            var first = r[0, 2];
            // A red dot in the first square of r[0, 2] marks a manually made lineup.
            if (peak.Lineup.IsManual)
            {
                Rectangle firstButton = first;
                firstButton.Offset(0, 0);
                firstButton.Width = firstButton.Height;
                firstButton.Inflate(-3, -3);
                e.Graphics.FillEllipse(Brushes.Red, firstButton);
                e.Graphics.DrawEllipse(Pens.LightGray, firstButton);
            }
            // The review dot sits in the second square, one row height to the right, and is drawn
            // only when the status has a GridEnumColorAttribute.
            Rectangle review = first;
            review.Offset(review.Height, 0);
            review.Width = review.Height;
            review.Inflate(-3, -3);
            GridEnumColorAttribute info = typeof(ReviewStatus).GetMember($"{peak.ReviewStatus}").First().GetCustomAttribute<GridEnumColorAttribute>();
            if (info != null)
            {
                using (var brush = new SolidBrush(Color.FromName(info.ColorName)))
                {
                    e.Graphics.FillEllipse(brush, review);
                }
                e.Graphics.DrawEllipse(Pens.LightGray, review);
            }
            // When both checkboxes are on, the group average wins over the reference comparisons.
            if (AppSettings.Instance.CurrentMethod.LineupParameters.ShowSampleGroupAmountAverage)
            {
                DrawText(e.Graphics, peak.SampleGroupAverageAmount, "x̄ 0.000", StringAlignment.Far, cellFont, Brushes.DodgerBlue, r[2, 3]);
                // RSD is held in percent, and the '%' format multiplies by 100, hence the
                // division: 12.3 prints as 12.3 %.
                DrawText(e.Graphics, peak.SampleGroupAverageAmountRsdPercent / 100, "0.0 %", StringAlignment.Far, cellFont, Brushes.DodgerBlue, r[1, 3]);
            }
            else if (AppSettings.Instance.CurrentMethod.LineupParameters.ShowReferenceFactorDifference)
            {
                // Bar length grows with |fd| up to four times the error limit, where it fills the
                // whole width, and the bar fills the middle third of the row height. With a 90 px
                // row, error limit 5 and fd -8: w = 90 * 8 / 20 = 36, drawn left of center.
                Rectangle diffRect = Rectangle.Union(r[0, 3], r[2, 3]);
                if (peak.ReferenceSamplePeak != null)
                {
                    var fd = peak.ReferenceFactorDifference;
                    int center = (diffRect.Left + diffRect.Right) / 2;
                    int warningLimit = AppSettings.Instance.CurrentMethod.LineupParameters.ReferenceFactorDifferenceWarning;
                    int errorLimit = AppSettings.Instance.CurrentMethod.LineupParameters.ReferenceFactorDifferenceError;
                    int w = (int)(diffRect.Width * Math.Min(Math.Abs(fd), errorLimit * 4d) / (errorLimit * 4d));
                    diffRect.Width = w;
                    diffRect.Height /= 3;
                    diffRect.Y += diffRect.Height;
                    Color color = peak.GetReferenceFactorDifferenceColor();
                    // With positive limits, every branch puts a positive fd right of center and
                    // the rest left of it; the color comes from GetReferenceFactorDifferenceColor,
                    // not from these branches.
                    if (fd > errorLimit)
                    {
                        diffRect.X = center;
                    }
                    else if (fd < -errorLimit)
                    {
                        diffRect.X = center - w;
                    }
                    else if (fd < -warningLimit)
                    {
                        diffRect.X = center - w;
                    }
                    else if (fd > warningLimit)
                    {
                        diffRect.X = center;
                    }
                    else if (fd > 0)
                    {
                        diffRect.X = center;
                    }
                    else
                    {
                        diffRect.X = center - w;
                    }
                    using (var brush = new SolidBrush(color))
                    {
                        e.Graphics.FillRectangle(brush, diffRect);
                    }
                    if (!double.IsNaN(fd))
                    {
                        DrawText(e.Graphics, fd, "0.0", StringAlignment.Center, cellFont, Brushes.Black, r[1, 3]);
                    }
                }
            }
            else
            {
                // Percent-difference bar: 100 % or more fills half the width, positive values go
                // right in pink and negative values left in light blue, and zero draws no bar. A
                // 90 px row at 50 % gives w = 90 * 50 / 200 = 22.
                Rectangle pd = Rectangle.Union(r[0, 3], r[2, 3]);
                if (peak.ReferenceSamplePeak != null)
                {
                    double difference = peak.ReferencePercentDifference;
                    int center = (pd.Left + pd.Right) / 2;
                    int w = (int)(pd.Width * Math.Min(Math.Abs(difference), 100) / 200);
                    pd.Width = w;
                    pd.Height /= 3;
                    pd.Y += pd.Height;
                    if (difference > 0)
                    {
                        pd.X = center;
                        e.Graphics.FillRectangle(Brushes.Pink, pd);
                    }
                    if (difference < 0)
                    {
                        pd.X = center - w;
                        e.Graphics.FillRectangle(Brushes.LightSkyBlue, pd);
                    }
                    if (!double.IsNaN(difference))
                    {
                        DrawText(e.Graphics, difference, "0", StringAlignment.Center, cellFont, Brushes.Black, r[1, 3]);
                    }
                }
            }
        }

        /// <summary>
        /// Splits the cell into equal rectangles by integer division, leaving any remainder pixels
        /// unused: a 120 by 48 cell gives 40 by 12 pieces. The result is indexed [column, row].
        /// </summary>
        private static Rectangle[,] GetCellSubRectangles(Rectangle cellRect)
        {
            const int rows = 4;
            const int cols = 3;
            var r = cellRect;
            r.Width /= cols;
            r.Height /= rows;
            var result = new Rectangle[cols, rows];
            for (int c = 0; c < cols; c++)
            {
                r.X = cellRect.X + r.Width * c;
                for (int j = 0; j < rows; j++)
                {
                    r.Y = cellRect.Y + r.Height * j;
                    result[c, j] = r;
                }
            }
            return result;
        }

        /// <summary>
        /// Formats value with a composite format, adding ':' when a format is given, so 'x̄ 0.000'
        /// prints the literal prefix before the number. A null value prints as an empty string. The
        /// text is centered vertically, not wrapped or trimmed, and clipped to rect.
        /// </summary>
        private void DrawText(Graphics graphics, object value, string format, StringAlignment stringAlignment, Font font, Brush brush, Rectangle rect)
        {
            if (!string.IsNullOrWhiteSpace(format))
            {
                format = ":" + format;
            }
            string textToDraw = string.Format("{0" + format + "}", value);
            StringFormat sf = StringFormat.GenericDefault;
            sf.Alignment = stringAlignment;
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.None;
            graphics.DrawString(textToDraw, font, brush, rect, sf);
        }

        public void Clear()
        {
            grid.Clear();
        }

        public void Add(Lineup lineup)
        {
            grid.Add(lineup);
        }

        public Peak GetPeak(int r, int c)
        {
            return GetPeak(grid.Cells[r, c]);
        }

        /// <summary>
        /// Deletes a peak from the lineup view, ignoring null and already deleted peaks, so callers
        /// can pass raw cell lookups and overlapping sets. When the peak's correlate has exactly
        /// two peaks, both are deleted; otherwise only this one.
        /// </summary>
        public void DeleteLineupPeak(Peak peak)
        {
            if (peak == null || peak.Deleted)
            {
                return;
            }
            if (peak.Correlate.Peaks.Count == 2)
            {
                peak.Correlate.Peaks.ToList().ForEach(p => p.Delete());
            }
            else
            {
                peak.Delete();
            }
        }

        /// <summary>
        /// Picks the peak to show for a lineup and sample: the highest ChromatogramType value
        /// first, then the largest MultipliedArea. Returns null when the sample has no peak in the
        /// lineup.
        /// </summary>
        public Peak GetPeak(Lineup lineup, Sample sample)
        {
            return lineup.Peaks.Where(p => p.Chromatogram.Sample == sample)
                    .OrderByDescending(p => p.ChromatogramType)
                    .ThenByDescending(p => p.MultipliedArea)
                    .FirstOrDefault();
        }

        /// <summary>
        /// Resolves a cell's peak and caches the answer in cell.Value: a Peak when found, false
        /// when none. A cached peak that has since been deleted is looked up again, while a cached
        /// false returns null at once until SetupData recreates the cells. Cells outside sample
        /// columns or lineup rows return null and are not written.
        /// </summary>
        public Peak GetPeak(iGCell cell)
        {
            if (cell.Value is Peak p && !p.Deleted)
            {
                return p;
            }
            if (cell.Value is bool)
            {
                return null;
            }
            var sample = cell.Col.Tag as Sample;
            var lineup = cell.Row.Tag as Lineup;
            if (sample == null || lineup == null)
            {
                return null;
            }
            var peak = GetPeak(lineup, sample);
            if (peak == null)
            {
                cell.Value = false;
            }
            else
            {
                cell.Value = peak;
            }
            return peak;
        }

        /// <summary>
        /// Expands a cell to all peaks of its correlate, or to an empty array when the cell has no
        /// peak.
        /// </summary>
        public Peak[] GetPeaks(iGCell cell)
        {
            return GetPeak(cell)?.Correlate.Peaks.ToArray() ?? new Peak[0];
        }

        public Sample GetSample(iGCol col)
        {
            if (col == null) return null;
            return col.Tag as Sample;
        }

        /// <summary>
        /// The getter returns the first peak of the current cell's lineup in that cell's sample.
        /// The setter moves the current cell to the given peak and ignores null.
        /// </summary>
        public Peak CurrentPeak
        {
            get
            {
                var lineup = grid.GetItem<Lineup>(grid.CurCell?.RowIndex ?? -1);
                var sample = GetSample(grid.CurCell?.Col);
                return lineup?.Peaks.FirstOrDefault(p => p.Chromatogram.Sample == sample);
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                grid.CurCell = GetCellFromPeak(value);
            }
        }

        /// <summary>
        /// The row comes from the peak's lineup, or, when that lineup is not in the grid, from the
        /// lineup of its correlate's main MS peak. Returns null when the row or the sample column
        /// is missing.
        /// </summary>
        public iGCell GetCellFromPeak(Peak p)
        {
            var row = GetRowFromLineup(p?.Lineup) ?? GetRowFromLineup(p?.Correlate?.MainMsPeak?.Lineup);
            iGCol col = GetColumnFromSample(p?.Chromatogram.Sample);
            return col == null ? null : row?.Cells[col.Index];
        }

        /// <summary>
        /// Resizing one sample column gives every sample column the same width, at least 50 px, and
        /// stores it for the next SetupData.
        /// </summary>
        private void grid_ColWidthEndChange(object sender, iGColWidthEventArgs e)
        {
            iGCol col = grid.Cols[e.ColIndex];
            if (col.Tag is Sample)
            {
                int width = Math.Max(col.Width, 50);
                AppSettings.Instance.User.FormLineupGridSampleColumnWidth = width;
                GetSampleColumns.ForEach(c => c.Width = width);
            }
        }

        /// <summary>
        /// Refuses drops that would move a column across the border between lineup columns and
        /// sample columns. Sample columns are added after the lineup columns, so indices from
        /// lineupCols upward belong to samples. With 10 lineup columns, dragging a sample column to
        /// order 7, or a lineup column to order 10, is cancelled.
        /// </summary>
        private void grid_ColHdrDragging(object sender, iGColHdrEndDragEventArgs e)
        {
            int lineupCols = grid.Cols.Count - GetSampleColumns.Count;
            if (e.ColIndex >= lineupCols && e.NewOrder < lineupCols)
            {
                e.DoDefault = false;
            }
            if (e.ColIndex < lineupCols && e.NewOrder > lineupCols - 1)
            {
                e.DoDefault = false;
            }
        }

        /// <summary>
        /// Reorders the samples on the next timer tick, after this drag event has returned.
        /// </summary>
        private void grid_ColHdrEndDrag(object sender, iGColHdrEndDragEventArgs e)
        {
            _updateSampleOrderTimer.Start();
        }

        /// <summary>
        /// Copies the grid's sample column order and frozen state back to the samples. For the i-th
        /// sample column, FormSample moves that sample to the position, in the full DisplayOrder
        /// list, held by the i-th shown sample. With the grid showing B, A and all samples A, B, C:
        /// for B, oldIndex is 1 and newIndex 0, so row 1 moves to 0. Both lists are rebuilt on each
        /// pass, so each comparison reads DisplayOrder after the previous move.
        /// </summary>
        private void UpdateSampleOrder()
        {
            var cols = GetSampleColumns.ToArray();
            for (int i = 0; i < cols.Length; i++)
            {
                var col = cols[i];
                var sample = col.Tag as Sample;
                sample.DisplayFrozen = col.Order < grid.FrozenArea.ColCount;
                List<Sample> allSamples = _batch.SampleList.OrderBy(s => s.DisplayOrder).ToList();
                List<Sample> samples = allSamples.Where(s => s.Display || s.IsSelected).ToList();
                int oldIndex = allSamples.IndexOf(sample);
                int newIndex = allSamples.IndexOf(samples[i]);
                if (oldIndex != newIndex)
                {
                    FormSample.Instance.MoveRow(oldIndex, newIndex);
                }
            }
            FormSample.Instance.SetFrozenSampleCount(GetFrozenSampleCount());
        }

        private void OpenReview()
        {
            _batch.PeakList.Current = _batch.PeakList.Current;
            FormHit.ShowInstance(_batch, false);
        }

        private void tsmiSearchSpectra_Click(object sender, EventArgs e)
        {
            SearchSelectedPeaks();
        }

        private Peak[] GetSelectedPeaks()
        {
            return grid.SelectedCells.Cast<iGCell>().Select(GetPeak).Where(p => p != null).ToArray();
        }

        /// <summary>
        /// Starts the library search on the selected peaks and shows a modal progress dialog while
        /// it runs; the dialog is skipped when the progress form is already disposed. The progress
        /// maximum is the peak count plus one, starting at 1, so 3 peaks begin at 1 of 4.
        /// </summary>
        private void SearchSelectedPeaks()
        {
            using (new HourGlass())
            {
                var peaks = GetSelectedPeaks();
                var progress = new FormProgress();
                if (peaks.Length == 0)
                {
                    return;
                }
                progress.Maximum = peaks.Length + 1;
                progress.Value = 1;
                progress.Description = "Searching libraries";
                Analyzer.SearchPeaksAsync(progress, peaks);
                if (!progress.IsDisposed)
                {
                    progress.ShowDialog(this);
                }
                grid.Invalidate(true);
            }
        }

        private void tsmiReviewHit_Click(object sender, EventArgs e)
        {
            OpenReview();
        }

        /// <summary>
        /// Deletes the peaks under the selected cells, then runs Liner.Execute so the lineups
        /// reflect the deletions before the grid is rebuilt.
        /// </summary>
        private void tsmiDeleteSelectedPeaks_Click(object sender, EventArgs e)
        {
            grid.SelectedCells.Cast<iGCell>().Select(GetPeak).ToList().ForEach(DeleteLineupPeak);
            Liner.Execute(this, _batch);
            UpdateGrid();
        }

        /// <summary>
        /// Collects the peak of every grid cell, removes those under selected cells and deletes the
        /// rest; cells in lineup columns yield null, which DeleteLineupPeak ignores.
        /// </summary>
        private void tsmiDeleteAllNoneSelectedPeaks_Click(object sender, EventArgs e)
        {
            grid.Cells.Cast<iGCell>().Select(GetPeak).Except(grid.SelectedCells.Cast<iGCell>().Select(GetPeak)).ToList().ForEach(DeleteLineupPeak);
            Liner.Execute(this, _batch);
            UpdateGrid();
        }

        /// <summary>
        /// For each chromatogram type that has a selected peak, the smallest selected
        /// MultipliedArea is the limit, and every batch peak of that type at or below it is
        /// deleted, the smallest selected one included. Selected areas of 500 and 800 delete all
        /// peaks of that type up to 500, across the whole batch and not only the shown samples.
        /// </summary>
        private void tsmiDeleteSmallerThanSelected_Click(object sender, EventArgs e)
        {
            using (new HourGlass())
            {
                foreach (ChromatogramType chromatogramType in Chromatogram.ChromatogramTypes)
                {
                    var peaks = GetSelectedPeaks().Where(p => p.ChromatogramType == chromatogramType).ToArray();
                    if (peaks.Length < 1)
                    {
                        continue;
                    }
                    double limit = peaks.Min(p => p.MultipliedArea);
                    DeleteSmallerPeaks(chromatogramType, limit);
                }
                Liner.Execute(this, _batch);
                UpdateGrid();
            }
        }

        /// <summary>
        /// The limit is 20 % of the largest selected area per type; a largest area of 800 deletes
        /// every peak of that type at or below 160.
        /// </summary>
        private void tsmiDeleteAllSmallerThan20PctOfSelected_Click(object sender, EventArgs e)
        {
            using (new HourGlass())
            {
                foreach (ChromatogramType chromatogramType in Chromatogram.ChromatogramTypes)
                {
                    var peaks = GetSelectedPeaks().Where(p => p.ChromatogramType == chromatogramType).ToArray();
                    if (peaks.Length < 1)
                    {
                        continue;
                    }
                    double limit = peaks.Max(p => p.MultipliedArea) * 0.2;
                    DeleteSmallerPeaks(chromatogramType, limit);
                }
                Liner.Execute(this, _batch);
                UpdateGrid();
            }
        }

        private void DeleteSmallerPeaks(ChromatogramType chromatogramType, double limit)
        {
            using (new HourGlass())
            {
                _batch.PeakList.Where(p => p.ChromatogramType == chromatogramType)
                    .Where(p => p.MultipliedArea <= limit).ToList().ForEach(DeleteLineupPeak);
            }
        }

        /// <summary>
        /// For each chromatogram type, deletes every batch peak of that type whose Rt is later than
        /// the latest selected Rt.
        /// </summary>
        private void tsmiDeleteAllAfterSelected_Click(object sender, EventArgs e)
        {
            using (new HourGlass())
            {
                foreach (ChromatogramType chromatogramType in Chromatogram.ChromatogramTypes)
                {
                    var peaks = GetSelectedPeaks().Where(p => p.ChromatogramType == chromatogramType).ToArray();
                    if (peaks.Length < 1)
                    {
                        continue;
                    }
                    double rtLimit = peaks.Max(p => p.Rt);
                    _batch.PeakList.Where(p => p.ChromatogramType == chromatogramType)
                        .Where(p => p.Rt > rtLimit).ToList().ForEach(DeleteLineupPeak);
                }
                Liner.Execute(this, _batch);
                UpdateGrid();
            }
        }

        private void tsmiMatch_Click(object sender, EventArgs e)
        {
            MatchSpectra();
        }

        /// <summary>
        /// Matches the current peak's main MS peak against the batch; with no such peak, every
        /// BatchMatch is reset to 0. UseBatchMatchColor is on only while a match exists.
        /// </summary>
        private void MatchSpectra()
        {
            Peak peak = _batch.PeakList.Current?.Correlate.MainMsPeak;
            if (peak == null)
            {
                _batch.PeakList.ForEach(p => p.BatchMatch = 0);
            }
            else
            {
                peak.MatchWithBatch();
            }
            _batch.UseBatchMatchColor = peak != null;
        }

        /// <summary>
        /// Paints an overview beside the scrollbar: a 5 px tick for each row with peaks, at y =
        /// index * height / rowCount and colored by the row's highest BatchMatch, then a red box
        /// around the rows in view. Ticks are drawn in ascending match order, so where ticks
        /// overlap the best match ends on top. With height 485 and 1000 rows, row 200 sits at y 97.
        /// </summary>
        private void pnJumpBar_Paint(object sender, PaintEventArgs e)
        {
            int rowCount = grid.Rows.Count;
            if (rowCount < 1) return;
            int height = pnJumpBar.Height;
            var r = pnJumpBar.ClientRectangle;
            r.Width -= 2;
            r.Height = 5;
            r.Offset(2, 0);
            var rowsAndBatchMatches = grid.Rows.Cast<iGRow>()
                .Select(r2 => new { R = r2, Ps = (r2.Tag as Lineup).Peaks })
                .Where(i => i.Ps.Count > 0)
                .Select(i => new { R = i.R, M = i.Ps.Max(p => p.BatchMatch) })
                .OrderBy(r2 => r2.M)
                .ToArray();
            foreach (var rowAndBatchMatch in rowsAndBatchMatches)
            {
                var color = Peak.GetBatchMatchColor(rowAndBatchMatch.M);
                r.Y = rowAndBatchMatch.R.Index * height / rowCount;
                using (var brush = new SolidBrush(color))
                {
                    e.Graphics.FillRectangle(brush, r);
                }
            }
            // Visible rows are found from the first pixel below the header and the last pixel
            // above the horizontal scrollbar. With rows 200 to 230 in view, the box starts at 97
            // and is 485 * 231 / 1000 - 97 - 1 = 14 high.
            int fVisibleRow = grid.Rows.FromY(grid.Header.Height, out _, out _)?.Index ?? 0;
            int lVisibleRow = (grid.Rows.FromY(grid.Height - grid.HScrollBar.Height - 1, out _, out _)?.Index ?? 0) + 1;
            r.Offset(-2, 0);
            r.Width += 1;
            r.Y = height * fVisibleRow / rowCount;
            r.Height = height * lVisibleRow / rowCount - r.Y - 1;
            // A view box shorter than 5 px is grown to 5, kept centered where possible.
            if (r.Height < 5)
            {
                r.Y = Math.Max(0, r.Y - (5 - r.Height) / 2);
                r.Height = 5;
            }
            // Stored for the mouse handlers, which hit-test and scale against it.
            _jumpBarViewRectangle = r;
            e.Graphics.DrawRectangle(Pens.Red, r);
        }

        private void GridOnVScrollBarValueChanged(object sender, EventArgs e)
        {
            pnJumpBar.Invalidate();
        }

        /// <summary>
        /// Drag state for the jump strip: the mouse-down event (null when no drag is running), the
        /// view box from the last paint, and the scroll value when the drag began.
        /// </summary>
        private MouseEventArgs _jumpBarMouseDownEventArgs;
        private Rectangle _jumpBarViewRectangle;
        private int _jumpBarMouseDownScrollValue;

        /// <summary>
        /// A left press inside the view box also starts a drag, storing the scroll value from
        /// before the jump below. Every left press then centers the view box on the mouse: with a
        /// 485 px strip, a 14 px box and maximum 970, a press at y 250 gives (250 - 7) * 970 / 471
        /// = 500.
        /// </summary>
        private void pnJumpBar_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            var p = e.Location;
            if (_jumpBarViewRectangle.Contains(p))
            {
                _jumpBarMouseDownEventArgs = e;
                _jumpBarMouseDownScrollValue = grid.VScrollBar.Value;
            }
            int h = _jumpBarViewRectangle.Height / 2;
            grid.VScrollBar.Value = (p.Y - h) * grid.VScrollBar.Maximum / (pnJumpBar.Height - _jumpBarViewRectangle.Height);
        }

        /// <summary>
        /// While dragging, scrolls by the mouse travel since the press, scaled as in the jump, from
        /// the value stored at mouse-down; any move without the left button ends the drag.
        /// </summary>
        private void pnJumpBar_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || _jumpBarMouseDownEventArgs == null)
            {
                _jumpBarMouseDownEventArgs = null;
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                grid.VScrollBar.Value = _jumpBarMouseDownScrollValue + (e.Y - _jumpBarMouseDownEventArgs.Y) * grid.VScrollBar.Maximum / (pnJumpBar.Height - _jumpBarViewRectangle.Height);
            }
        }

        private void pnJumpBar_MouseUp(object sender, MouseEventArgs e)
        {
            _jumpBarMouseDownEventArgs = null;
        }

        private void tsmiManualLineup_Click(object sender, EventArgs e)
        {
            LineupService.ManualLineup(this, _batch);
        }

        private void tsmiBreakLineup_Click(object sender, EventArgs e)
        {
            LineupService.BreakLineup(this, _batch);
        }

        private void tsmiResetManualLineup_Click(object sender, EventArgs e)
        {
            LineupService.ResetManualLineup(this, _batch);
        }

        private void FormLineup_KeyUp(object sender, KeyEventArgs e)
        {
            grid.Invalidate();
        }

        /// <summary>
        /// Maps the lineup, status and sample shortcuts to their menu items and suppresses the key,
        /// so the grid does not also act on it. Keys pass through untouched while a cell is being
        /// edited. The repaint keeps the Ctrl underline on Cas cells in step with the key.
        /// </summary>
        private void FormLineup_KeyDown(object sender, KeyEventArgs e)
        {
            grid.Invalidate();
            if (grid.IsEditing)
            {
                return;
            }
            switch (e.KeyData)
            {
                case Keys.L:
                    tsmiManualLineup.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.L | Keys.Shift:
                    tsmiBreakLineup.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.L | Keys.Control:
                    tsmiResetManualLineup.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.L | Keys.Shift | Keys.Control:
                    tsmiBreakAndResetLineup.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Enter | Keys.Control:
                    tsmiAcceptHitInfoForAllInLine.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Delete | Keys.Control:
                    tsmiDeleteSelectedPeaks.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.D1 | Keys.Control:
                case Keys.NumPad1 | Keys.Control:
                    tsmiStatusExclude.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.D2 | Keys.Control:
                case Keys.NumPad2 | Keys.Control:
                    tsmiStatusReport.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.D3 | Keys.Control:
                case Keys.NumPad3 | Keys.Control:
                    tsmiStatusHighlight.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.D4 | Keys.Control:
                case Keys.NumPad4 | Keys.Control:
                    tsmiStatusUnknown.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.D5 | Keys.Control:
                case Keys.NumPad5 | Keys.Control:
                    tsmiStatusTentative.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.D6 | Keys.Control:
                case Keys.NumPad6 | Keys.Control:
                    tsmiStatusApproved.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.D7 | Keys.Control:
                case Keys.NumPad7 | Keys.Control:
                    tsmiStatusFullyApproved.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.D0 | Keys.Control:
                case Keys.NumPad0 | Keys.Control:
                    tsmiStatusNone.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.G | Keys.Control:
                    tsmiHideNonSelectedSamples.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.H | Keys.Control | Keys.Shift:
                    tsmiHideSelectedSamples.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.G | Keys.Control | Keys.Shift:
                    tsmiShowAllSamples.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
            }
        }

        /// <summary>
        /// The status items act on the batch peak selection, which the grid selection fills with
        /// every peak of each selected cell's correlate.
        /// </summary>
        private void tsmiStatusExclude_Click(object sender, EventArgs e)
        {
            _batch.PeakList.Selection.ForEach(p => p.ReportCalculation = ReportCalculation.Exclude);
        }

        private void tsmiStatusReport_Click(object sender, EventArgs e)
        {
            _batch.PeakList.Selection.ForEach(p => p.ReportCalculation = ReportCalculation.Report);
        }

        private void tsmiStatusHighlight_Click(object sender, EventArgs e)
        {
            _batch.PeakList.Selection.ForEach(p => p.ReportCalculation = ReportCalculation.Highlight);
        }

        private void tsmiStatusUnknown_Click(object sender, EventArgs e)
        {
            _batch.PeakList.Selection.ForEach(p => p.ReviewStatus = ReviewStatus.Unknown);
        }

        private void tsmiStatusTentative_Click(object sender, EventArgs e)
        {
            _batch.PeakList.Selection.ForEach(p => p.ReviewStatus = ReviewStatus.Tentative);
        }

        private void tsmiStatusApproved_Click(object sender, EventArgs e)
        {
            _batch.PeakList.Selection.ForEach(p => p.ReviewStatus = ReviewStatus.Approved);
        }

        private void tsmiStatusFullyApproved_Click(object sender, EventArgs e)
        {
            _batch.PeakList.Selection.ForEach(p => p.ReviewStatus = ReviewStatus.FullyApproved);
        }

        private void tsmiStatusNone_Click(object sender, EventArgs e)
        {
            _batch.PeakList.Selection.ForEach(p => p.ReviewStatus = ReviewStatus.None);
        }

        /// <summary>
        /// For each lineup among the selected peaks, the tallest selected peak in it copies its hit
        /// info to every peak of that lineup. With A (height 900) and B (300) selected in one
        /// lineup and C in another, A is copied across the first lineup and C across the second,
        /// and B is not used.
        /// </summary>
        private void tsmiAcceptHitInfoForAllInLine_Click(object sender, EventArgs e)
        {
            if (_batch.PeakList.Selection == null)
            {
                return;
            }
            _batch.PeakList.Selection
                .OrderByDescending(p => p.Height)
                .DistinctBy(p => p.Lineup)
                .ForEach(mainPeak => mainPeak.Lineup.Peaks.ForEach(p => p.CopyHitInfoFrom(mainPeak)));
            grid.Invalidate();
        }

        private void tsmiSetAsReferenceSample_Click(object sender, EventArgs e)
        {
            _batch.ReferenceSample = _batch.SampleList.Current;
        }

        private void ButtonsOnClickExportButton(object sender, EventArgs e)
        {
            SaveFormWithSettings();
            var dialog = new FormLineupExport(_batch);
            dialog.ShowDialog(this);
        }

        /// <summary>
        /// Ctrl+click on a non-empty Cas cell opens the CAS URL built from the template in settings
        /// with the escaped value; other columns open nothing.
        /// </summary>
        private void GridOnCellClick(object sender, iGCellClickEventArgs e)
        {
            if (!ModifierKeys.HasFlag(Keys.Control))
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(grid.Cells[e.RowIndex, e.ColIndex].Text))
            {
                return;
            }
            var lineup = grid.GetItem<Lineup>(e.RowIndex);
            if (lineup == null)
            {
                return;
            }
            var col = grid.Cols[e.ColIndex];
            string url = string.Empty;
            if (col.Key == "Cas")
            {
                url = string.Format(AppSettings.Instance.Common.UrlTemplateSettings.Cas, Uri.EscapeDataString($"{lineup.Cas}"));
            }
            if (!string.IsNullOrWhiteSpace(url))
            {
                Explorer.Open(url);
            }
            grid.Invalidate();
        }

        private void btParameters_Click(object sender, EventArgs e)
        {
            FormLineupParameters.ShowInstance(_batch);
        }

        /// <summary>
        /// Paints the heat-map legend one pixel column at a time, using i / width as the weight of
        /// both blends, so the color changes steadily across the strip.
        /// </summary>
        private void pnHeatMap_Paint(object sender, PaintEventArgs e)
        {
            var r = pnHeatMap.ClientRectangle;
            for (int i = 0; i < r.Width; i++)
            {
                using (Pen pen = new Pen(Color.White.Blend(Color.Blue.Blend(Color.Red, (double)i / r.Width), (double)i / r.Width)))
                {
                    e.Graphics.DrawLine(pen, r.Left + i, r.Top, r.Left + i, r.Bottom);
                }
            }
        }

        /// <summary>
        /// Runs break and then reset through their menu items, so each handler runs as if it had
        /// been clicked.
        /// </summary>
        private void tsmiBreakAndResetLineup_Click(object sender, EventArgs e)
        {
            tsmiBreakLineup.PerformClick();
            tsmiResetManualLineup.PerformClick();
        }

        /// <summary>
        /// Top peak by the chosen heat-map field, set in cbxHeatMapField_SelectedIndexChanged.
        /// </summary>
        private Peak _basePeak;

        /// <summary>
        /// Stores the field, shows the legend unless None is chosen, and sets _basePeak to the
        /// highest peak by that field among all non-excluded peaks in every correlate of the
        /// samples holding a selected peak. MaxArea and FidArea both rank by MultipliedArea.
        /// Setting SelectedItem in LoadSettings also raises this handler; SaveSettings then writes
        /// nothing, but the stored field still drives the rest.
        /// </summary>
        private void cbxHeatMapField_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveSettings();
            pnHeatMap.Visible = AppSettings.Instance.User.LineupHeatMapField != LineupHeatMapField.None;
            var peaks = _batch.PeakList.Selection.Where(p => p != null).Select(p => p.Chromatogram.Sample).Distinct().ToArray()
                .SelectMany(s => s.Correlates.SelectMany(c => c.Peaks)).Where(p => p.ReportCalculation != ReportCalculation.Exclude).ToList();
            switch (AppSettings.Instance.User.LineupHeatMapField)
            {
                case LineupHeatMapField.MaxArea:
                    peaks.Sort((l, r) => Math.Sign(r.MultipliedArea - l.MultipliedArea));
                    break;
                case LineupHeatMapField.FidArea:
                    peaks.Sort((l, r) => Math.Sign(r.MultipliedArea - l.MultipliedArea));
                    break;
                case LineupHeatMapField.Amount:
                    // Amount can be null; Nullable.Compare takes a null Amount as smaller than any
                    // value, so those peaks come last.
                    peaks.Sort((l, r) => Nullable.Compare(r.Amount, l.Amount));
                    break;
                case LineupHeatMapField.Match:
                    peaks.Sort((l, r) => Math.Sign(r.Match - l.Match));
                    break;
                case LineupHeatMapField.BatchMatch:
                    peaks.Sort((l, r) => Math.Sign(r.BatchMatch - l.BatchMatch));
                    break;
            }
            _basePeak = peaks.FirstOrDefault();
            grid.Invalidate(true);
        }

        private void tsmiShowAllSamples_Click(object sender, EventArgs e)
        {
            _batch.SampleList.ForEach(s => s.Display = true);
            _updateGridTimer.Start();
        }

        private List<Sample> GetSelectedSamples()
        {
            return grid.SelectedCells.Cast<iGCell>().Select(c => GetSample(c.Col)).Distinct().Where(s => s != null).ToList();
        }

        /// <summary>
        /// Hiding only clears Display; a hidden sample that is selected still gets a column,
        /// because SetupData also shows selected samples.
        /// </summary>
        private void tsmiHideSelectedSamples_Click(object sender, EventArgs e)
        {
            GetSelectedSamples().ForEach(s => s.Display = false);
            _updateGridTimer.Start();
        }

        /// <summary>
        /// Hides every batch sample except those under the selected cells.
        /// </summary>
        private void tsmiHideNonSelectedSamples_Click(object sender, EventArgs e)
        {
            _batch.SampleList.Except(GetSelectedSamples()).ForEach(s => s.Display = false);
            _updateGridTimer.Start();
        }

        /// <summary>
        /// Saves the checkbox and schedules a rebuild; DrawCellLineup and SetupData read these
        /// values from settings, not from the checkboxes.
        /// </summary>
        private void cb_CheckedChanged(object sender, EventArgs e)
        {
            SaveSettings();
            _updateGridTimer.Start();
        }

        /// <summary>
        /// Uses the batch current peak and every peak of the selected lineups, then schedules a
        /// rebuild.
        /// </summary>
        private void tsmiCalculateMultiplier_Click(object sender, EventArgs e)
        {
            InlineMultiplierService.CalculateMultiplier(_batch.PeakList.Current, _batch.LineupList.Selection.SelectMany(l => l.Peaks).ToList());
            _updateGridTimer.Start();
        }

        private void tsmiResetMultiplier_Click(object sender, EventArgs e)
        {
            InlineMultiplierService.ResetMultiplier(_batch.LineupList.Selection.SelectMany(l => l.Peaks).ToList());
            _updateGridTimer.Start();
        }

        /// <summary>
        /// Starts the noise calculation without awaiting it and shows the progress dialog modally;
        /// the async part closes the dialog when the work ends, after which the grid repaints. The
        /// dialog is skipped when the progress form is already disposed.
        /// </summary>
        private void CalculateSignalNoise(bool doChromatogram, bool doPeak, bool doDeconvolute)
        {
            var progress = new FormProgress();
            CalculateSignalNoiseAsync(progress, doChromatogram, doPeak, doDeconvolute);
            if (!progress.IsDisposed)
            {
                progress.ShowDialog(this);
            }
        }

        private async Task CalculateSignalNoiseAsync(FormProgress progress, bool doChromatogram, bool doPeak, bool doDeconvolute)
        {
            var peaks = GetSelectedPeaks();
            await Analyzer.CalculateNoiseForChromatogramAsync(progress, peaks.ToList(), doChromatogram, doPeak, doDeconvolute);
            progress.Close();
            grid.Invalidate(true);
        }

        /// <summary>
        /// The three flags choose chromatogram, peak and deconvoluted-peak noise; the All item sets
        /// all three.
        /// </summary>
        private void tsmiSignalToNoiseFindChromatogramNoise_Click(object sender, EventArgs e)
        {
            CalculateSignalNoise(true, false, false);
        }

        private void tsmiSignalToNoiseFindPeakNoise_Click(object sender, EventArgs e)
        {
            CalculateSignalNoise(false, true, false);
        }

        private void tsmiSignalToNoiseFindDeconvolutedPeakNoise_Click(object sender, EventArgs e)
        {
            CalculateSignalNoise(false, false, true);
        }

        private void tsmiSignalToNoiseFindAllNoise_Click(object sender, EventArgs e)
        {
            CalculateSignalNoise(true, true, true);
        }
    }
}
