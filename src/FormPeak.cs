/*
 * Shows the peaks of the batch's current sample in a grid and keeps that grid in step with the
 * batch's sample, peak and lineup lists in both directions. Grid events push the current item and
 * selection into the batch only while this form contains focus. Batch events push them back into
 * the grid only while it does not, so a change made here is not echoed back into its own grid.
 * UpdateList rebuilds the rows from the sample's correlates through AddRange, which filters and
 * renumbers them. Context menu items and keyboard shortcuts delete, exclude, merge, correlate,
 * classify, search and add peaks to libraries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using TenTec.Windows.iGridLib;
using UnknownProcessor.Extensions;
using UnknownProcessor.Grid;
using UnknownProcessor.Logging;
using UnknownProcessor.Report;
using UnknownProcessor.Utils;

namespace UnknownProcessor
{
    public partial class FormPeak : FormWithSettings
    {
        /// <summary>
        /// Created once, from the font of the first CAS cell drawn while Ctrl is held, and reused
        /// for every later underlined CAS cell.
        /// </summary>
        private Font _underlineFont;

        #region general

        /// <summary>
        /// Shared by ShowInstance, which replaces it whenever it is null or already disposed.
        /// </summary>
        private static FormPeak _instance;
        private readonly Batch _batch;
        /// <summary>
        /// While true, SaveSettings returns without writing the checkbox state to the application
        /// settings.
        /// </summary>
        private bool _inLoadSetting;

        /// <summary>
        /// InitializeComponent must run first, because the following lines use panelButtons, grid
        /// and contextMenu, which it creates.
        /// </summary>
        public FormPeak(Batch batch)
        {
            _batch = batch;
            InitializeComponent();
            // The export button on the shared button panel is routed to
            // ButtonsOnClickExportButton, which writes the grid rows to Excel.
            WindowButtons.SetParent(panelButtons, batch).ClickExportButton += ButtonsOnClickExportButton;

            // With KeyPreview set, FormPeak_KeyDown sees keys before the grid does, so the
            // shortcuts work whichever cell has focus.
            KeyPreview = true;
            KeyUp += FormPeak_KeyUp;
            KeyDown += FormPeak_KeyDown;

            // The Peak columns must exist before the next line looks up the correlation column by
            // its key.
            grid.SetupColumns<Peak>(true);

            // Foreground custom drawing lets GridOnCustomDrawCellForeground draw the correlation
            // connector lines in this column; GridOnCellDynamicFormatting makes the column's text
            // transparent so only the lines show.
            grid.Cols[Peak.CorrelationRelationField].CellStyle.CustomDrawFlags = iGCustomDrawFlags.Foreground;

            grid.MergeContextMenu(contextMenu);

            grid.CellDynamicFormatting += GridOnCellDynamicFormatting;
            grid.CellDynamicContents += GridOnCellDynamicContents;
            grid.SelectionChanged += GridOnSelectionChanged;
            grid.CurCellChanged += GridOnCurCellChanged;
            grid.CellDoubleClick += GridOnCellDoubleClick;
            grid.CellClick += GridOnCellClick;
            grid.ContextMenuOpening += ContextMenuOpening;
            grid.CustomDrawCellForeground += GridOnCustomDrawCellForeground;
            grid.CellMouseMove += GridOnCellMouseMove;
			grid.LostFocus += GridOnLostFocus;
            // A row reorder, such as a user sort, changes row indexes, so every peak's
            // DisplayOrder is recomputed.
            grid.RowOrderChanged += (s, e) => SetDisplayOrder();

            // These batch subscriptions are removed again in OnClosing, so the batch lists stop
            // calling into a closed form.
            _batch.SampleList.OnCurrentChanged += SampleCurrentChanged;
            _batch.SampleList.OnItemModified += SampleItemModified;
            _batch.PeakList.OnItemModified += PeakItemModified;
            _batch.PeakList.OnCurrentChanged += PeakCurrentChanged;
            _batch.PeakList.OnSelectionChanged += PeakSelectionChanged;
            _batch.PeakList.OnListModified += PeakListChanged;
        }

        /// <summary>
        /// The checkbox state is saved before the handlers are detached and the base close runs.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            SaveSettings();

            _batch.SampleList.OnCurrentChanged -= SampleCurrentChanged;
            _batch.SampleList.OnItemModified -= SampleItemModified;
            _batch.PeakList.OnItemModified -= PeakItemModified;
            _batch.PeakList.OnCurrentChanged -= PeakCurrentChanged;
            _batch.PeakList.OnSelectionChanged -= PeakSelectionChanged;
            _batch.PeakList.OnListModified -= PeakListChanged;

            base.OnClosing(e);
        }

        /// <summary>
        /// Stores the Unidentified checkbox state, which AddRange reads back when it filters rows.
        /// </summary>
        private void SaveSettings()
        {
            if (_inLoadSetting) return;

            AppSettings.Instance.Common.UserInterfaceSettings.PeakShowUnidentified = cbShowUnidentified.Checked;
        }

        /// <summary>
        /// Blanks cells whose values are out of range instead of showing them. The three switches
        /// are independent, so a delta or match cell is cleared if either test hits. For example, a
        /// peak with Ri 1200 and LibRi 0 keeps its RI text, but its RI delta text is cleared by the
        /// second switch.
        /// </summary>
        private void GridOnCellDynamicContents(object sender, iGCellDynamicContentsEventArgs e)
        {
            var peak = grid.GetItem<Peak>(e.RowIndex);
            if (peak == null) return;

            var col = grid.Cols[e.ColIndex];

            switch (col.Key)
            {
                case Hit.RiField:
                    // Retention indices below 1.1 or above 50000 are treated as absent, so a peak
                    // with Ri 0 shows an empty RI cell.
                    if (peak.Ri < 1.1 || peak.Ri > 50000)
                    {
                        e.Text = null;
                    }
                    break;
                case Hit.RiDeltaField:
                case Hit.RiDeltaAbsField:
                case Hit.RiMatchField:
                    // Flame ionization detector peaks never show RI delta or RI match values,
                    // whatever their RI.
                    if (peak.ChromatogramType == ChromatogramType.FlameIonizationDetector || peak.Ri < 1.1 || peak.Ri > 50000)
                    {
                        e.Text = null;
                    }
                    break;
            }

            switch (col.Key)
            {
                case "LibRi":
                case Hit.RiDeltaField:
                case Hit.RiDeltaAbsField:
                case Hit.RiMatchField:
                    if (peak.ChromatogramType == ChromatogramType.FlameIonizationDetector || peak.LibRi < 1.1 || peak.LibRi > 50000)
                    {
                        e.Text = null;
                    }
                    break;
            }

            switch (col.Key)
            {
                case ReferenceQuantitationPeak.ReferencePercentDifferenceField:
                    // NaN reference differences show as empty cells rather than as NaN.
                    if (double.IsNaN(peak.ReferencePercentDifference))
                    {
                        e.Text = null;
                    }

                    break;
                case ReferenceQuantitationPeak.ReferenceFactorDifferenceField:
                    if (double.IsNaN(peak.ReferenceFactorDifference))
                    {
                        e.Text = null;
                    }

                    break;
            }
        }

        /// <summary>
        /// Tints the background per column by blending a status colour into the grid's colour,
        /// passing weight 0.3, 0.15 or 0.5. It also sets every cell's text to the chromatogram
        /// colour and styles CAS cells as links while Ctrl is held.
        /// </summary>
        private void GridOnCellDynamicFormatting(object sender, iGCellDynamicFormattingEventArgs e)
        {
            var peak = grid.GetItem<Peak>(e.RowIndex);
            if (peak == null) return;

            var color = e.BackColor;
            var col = grid.Cols[e.ColIndex];
            switch (col.Key)
            {
                case Hit.RiMatchField:
                case Hit.RiDeltaField:
                case Hit.RiDeltaAbsField:
                    if (!double.IsNaN(peak.RiDelta))
                    {
                        // RiDelta is truncated to an int before the colour lookup, so 4.7 looks up
                        // 4 and -4.7 looks up -4.
                        color = color.Blend(Hit.GetRiDeltaColor((int) peak.RiDelta), 0.3);
                    }

                    break;
                case Hit.MatchField:
                    // A null spectrum makes the null-conditional call yield null, which fails the
                    // == true test, so the match tint is skipped.
                    if (peak.Spectrum?.HasData() == true) color = color.Blend(Hit.GetMatchColor(peak.Match), 0.3);
                    break;
                case Peak.RowNumberField:
                case Peak.RtField:
                case Hit.RiField:
                case Peak.CorrelateIndexField:
                case Peak.LineupIndexField:
                    // Identity columns get the peak's own colour at a lighter weight than the
                    // score columns.
                    color = color.Blend(peak.Color, 0.15);
                    break;
                case ReferenceQuantitationPeak.ReferenceFactorDifferenceField:
                    color = color.Blend(peak.GetReferenceFactorDifferenceColor(), 0.5);
                    break;
            }

            e.BackColor = color;
            e.ForeColor = peak.Chromatogram.Color;

            if (col.Key == Peak.CorrelationRelationField)
            {
                // Hides the text of the correlation column, so only the lines drawn in
                // GridOnCustomDrawCellForeground are visible.
                e.ForeColor = Color.Transparent;
            }

            if (col.Key == Hit.CasField)
            {
                // The link look appears only while Ctrl is down and this form has focus. The KeyUp
                // and KeyDown handlers invalidate the form so it appears and disappears as Ctrl is
                // pressed and released.
                if (ModifierKeys.HasFlag(Keys.Control) && ContainsFocus)
                {
                    if (_underlineFont == null) _underlineFont = new Font(e.Font, FontStyle.Underline);
                    e.Font = _underlineFont;
                    e.ForeColor = Color.Blue;
                }
            }
        }

        /// <summary>
        /// Shows a hand cursor over a non-empty CAS cell while Ctrl is held, matching the link look
        /// and the Ctrl+click behaviour in GridOnCellClick.
        /// </summary>
        private void GridOnCellMouseMove(object sender, iGCellMouseMoveEventArgs e)
        {
            var peak = grid.GetItem<Peak>(e.RowIndex);
            if (peak == null) return;

            var col = grid.Cols[e.ColIndex];

            var cursor = Cursors.Default;

            if (col.Key == Hit.CasField)
                if (ModifierKeys.HasFlag(Keys.Control))
                    if (!grid.Cells[e.RowIndex, e.ColIndex].Text.IsNullOrWhiteSpace())
                        cursor = Cursors.Hand;

            // The cursor is assigned only when it changes, so moving within a cell does not reset
            // it on every event.
            if (Cursor != cursor) Cursor = cursor;
        }

        /// <summary>
        /// Opens a web page for the CAS number on Ctrl+click. The configured template is passed to
        /// string.Format with peak.Cas as its single argument. Other columns leave the URL empty,
        /// so nothing opens for them.
        /// </summary>
        private void GridOnCellClick(object sender, iGCellClickEventArgs e)
        {
            if (!ModifierKeys.HasFlag(Keys.Control)) return;

            if (grid.Cells[e.RowIndex, e.ColIndex].Text.IsNullOrWhiteSpace()) return;

            var peak = grid.GetItem<Peak>(e.RowIndex);
            if (peak == null) return;

            var col = grid.Cols[e.ColIndex];

            var url = string.Empty;

            if (col.Key == Hit.CasField) url = string.Format(AppSettings.Instance.Common.UrlTemplateSettings.Cas, peak.Cas);

            if (!url.IsNullOrWhiteSpace()) Explorer.Open(url);

            // Repaints the form so the link styling reflects the current Ctrl state after the
            // click.
            Invalidate(true);
        }

        /// <summary>
        /// Draws one segment of a bracket joining rows of the same correlate. All five points start
        /// at one third of the cell width and half its height, except point 2, which sits on the
        /// right edge. For example, with bounds X 0, Y 0, width 30, height 20, the points are
        /// (10,10), then (30,10) for the tick, then back to (10,10).
        /// </summary>
        private void GridOnCustomDrawCellForeground(object sender, iGCustomDrawCellEventArgs e)
        {
            if (_batch == null) return;

            var col = grid.Cols[e.ColIndex];

            if (col.Key == Peak.CorrelationRelationField)
            {
                var peak = grid.GetItem<Peak>(e.RowIndex);
                var points = new[]
                {
                    new Point(e.Bounds.X + e.Bounds.Width/3, e.Bounds.Y + e.Bounds.Height/2),
                    new Point(e.Bounds.X + e.Bounds.Width/3, e.Bounds.Y + e.Bounds.Height/2),
                    new Point(e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height/2),
                    new Point(e.Bounds.X + e.Bounds.Width/3, e.Bounds.Y + e.Bounds.Height/2),
                    new Point(e.Bounds.X + e.Bounds.Width/3, e.Bounds.Y + e.Bounds.Height/2)
                };

                if (e.RowIndex > 0)
                {
                    // When the row above belongs to the same correlate, the line is extended up to
                    // the top edge. Consecutive rows of one correlate then join into one vertical
                    // line; this relies on them being adjacent in the grid.
                    if (grid.GetItem<Peak>(e.RowIndex - 1).Correlate.PrimaryIndex == peak.Correlate.PrimaryIndex)
                        points[0].Y = e.Bounds.Y;
                }

                if (e.RowIndex < grid.Rows.Count - 1)
                {
                    // The same extension is made downward to the bottom edge when the next row
                    // shares the correlate's primary index.
                    if (grid.GetItem<Peak>(e.RowIndex + 1).Correlate.PrimaryIndex == peak.Correlate.PrimaryIndex)
                        points[4].Y = e.Bounds.Y + e.Bounds.Height;
                }

                // A correlate of one peak gets a shorter tick ending at three quarters of the
                // width: 22 instead of 30 in the example above.
                if (peak.CorrelateSize == 1)
                {
                    points[2].X = e.Bounds.X + e.Bounds.Width*3/4;
                }

                // Flame ionization detector rows are drawn in blue and others in grey, with a
                // 3-pixel pen that is disposed after drawing.
                using (var pen = new Pen(peak.ChromatogramType == ChromatogramType.FlameIonizationDetector ? Color.CornflowerBlue : Color.DimGray, 3))
                {
                    e.Graphics.DrawLines(pen, points);
                }
            }
        }

        private void ButtonsOnClickExportButton(object sender, EventArgs e)
        {
            using (new HourGlass())
            {
                Export();
            }
        }

        /// <summary>
        /// Writes the rows in current grid order, and only the rows the grid holds, to an Excel
        /// 2007 workbook with a single Peaks sheet. Only Peak properties marked with
        /// ExportAttribute are written, in reflection order. The property list is rebuilt for each
        /// item but is the same each time.
        /// </summary>
        private void Export()
        {
            var workbook = new Infragistics.Documents.Excel.Workbook(Infragistics.Documents.Excel.WorkbookFormat.Excel2007);

            var ws = workbook.Worksheets.Add("Peaks");
            var row = 0;

            foreach (var item in grid.GetItems<Peak>())
            {
                var sheetRow = ws.Rows[row++];
                var col = 0;
                var properties = typeof(Peak).GetProperties().Where(p => Attribute.IsDefined(p, typeof(ExportAttribute))).ToArray();

                // On the first item, row has already advanced to 1. Headers go into sheet row 0,
                // and the item's values move to sheet row 1, leaving row at 2 for the next item.
                if (row == 1)
                {
                    foreach (var property in properties)
                    {
                        ExcelHelper.SetExcelHeaderAndFormat(sheetRow.Cells[col++], property);
                    }

                    sheetRow = ws.Rows[row++];
                }

                col = 0;
                foreach (var property in properties)
                {
                    ExcelHelper.SetExcelValueAndFormat(sheetRow.Cells[col++], property, item);
                }
            }

            // The file name joins batch name, current sample file name and a timestamp from
            // ToNumbers. It needs a current sample, because the file name reads SampleList.Current
            // without a null check.
            var reportPath = Path.Combine(_batch.BatchPath, _batch.Name) + "_" + _batch.SampleList.Current.FileNameWithoutExtension + "_Peaks_" + DateTime.Now.ToNumbers() + ".xlsx";
            workbook.Save(reportPath);

            // Opens the batch folder afterwards so the new file can be found.
            Explorer.Open(_batch.BatchPath);
        }

        private void SampleItemModified()
        {
            Invalidate(true);
        }

        /// <summary>
        /// In dialog mode the form is shown modally and then disposed, so the next call builds a
        /// new one. Otherwise the existing window is reused and restored if it was minimized.
        /// </summary>
        public static void ShowInstance(Batch batch, bool dialog = false)
        {
            if (_instance == null || _instance.IsDisposed) _instance = new FormPeak(batch);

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
        /// Rebuilds the three add-to-library submenus from editable library definitions ordered by
        /// priority. contextMenu_Opening runs the same code, and both start by clearing the
        /// submenus, so running both does not duplicate entries.
        /// </summary>
        private void ContextMenuOpening(object sender, EventArgs e)
        {
            var libraryDefinitions = LibraryDefinitionList.FromCache().Where(ld => ld.AllowEdit).OrderBy(ld => ld.Priority).ToList();

            tsmiAddApprovedToLibrary.DropDownItems.Clear();
            tsmiAddTentativeToLibrary.DropDownItems.Clear();
            tsmiAddUnknownToLibrary.DropDownItems.Clear();

            foreach (var libraryDefinition in libraryDefinitions)
            {
                // Taking the file name without its extension twice drops two extensions, so
                // lib.msp.gz is shown as lib. Each item's Tag carries the library definition that
                // the click handlers read back.
                var itemApproved = new ToolStripMenuItem(Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(libraryDefinition.FileName))) { Tag = libraryDefinition };
                tsmiAddApprovedToLibrary.DropDownItems.Add(itemApproved);
                itemApproved.Click += tsmiAppendApprovedToSelectedLibrary_Click;

                var itemTentative = new ToolStripMenuItem(Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(libraryDefinition.FileName))) { Tag = libraryDefinition };
                tsmiAddTentativeToLibrary.DropDownItems.Add(itemTentative);
                itemTentative.Click += tsmiAppendTentativeToSelectedLibrary_Click;

                var itemUnknown = new ToolStripMenuItem(Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(libraryDefinition.FileName))) { Tag = libraryDefinition };
                tsmiAddUnknownToLibrary.DropDownItems.Add(itemUnknown);
                itemUnknown.Click += tsmiAppendUnknownToSelectedLibrary_Click;
            }
        }

        /// <summary>
        /// Narrows the selection in stages: at or above Approved, named, and with a spectrum. A
        /// distinct error is logged for the first stage that leaves nothing, and only the peaks
        /// passing all stages are appended.
        /// </summary>
        private void tsmiAppendApprovedToSelectedLibrary_Click(object sender, EventArgs e)
        {
            var peaksSelected = _batch.PeakList.Selection.ToList();
            if(peaksSelected.Count == 0)
            {
                Logging.Logging.Error("Nothing selected", nameof(tsmiAppendApprovedToSelectedLibrary_Click));
                return;
            }

            // The >= test relies on the ReviewStatus enum order, so every status ordered at or
            // above Approved qualifies.
            var peaksApproved = peaksSelected.Where(p => p.ReviewStatus >= ReviewStatus.Approved).ToList();
            if (peaksApproved.Count == 0)
            {
                Logging.Logging.Error("Nothing approved", nameof(tsmiAppendApprovedToSelectedLibrary_Click));
                return;
            }

            var peaksHaveName = peaksApproved.Where(p => !string.IsNullOrWhiteSpace(p.Name)).ToList();
            if (peaksHaveName.Count == 0)
            {
                Logging.Logging.Error("Missing compound name", nameof(tsmiAppendApprovedToSelectedLibrary_Click));
                return;
            }

            var peaksHaveSpectrum = peaksHaveName.Where(p => p.HasSpectrum).ToList();
            if (peaksHaveSpectrum.Count == 0)
            {
                Logging.Logging.Error("Peak has no spectrum", nameof(tsmiAppendApprovedToSelectedLibrary_Click));
                return;
            }

            // The target library comes from the Tag of the clicked submenu item, set in the
            // menu-opening handlers.
            if (!(sender is ToolStripMenuItem menuItem)) return;
            if (!(menuItem.Tag is LibraryDefinition libraryDefinition)) return;

            AppendLibrary.Append(libraryDefinition.FileName, peaksHaveSpectrum);
        }

        private void tsmiAppendTentativeToSelectedLibrary_Click(object sender, EventArgs e)
        {
            // Tentative-to-library takes peaks from Tentative up, and unknown-to-library takes
            // only Unknown peaks; both also require a spectrum.
            var peaks = _batch.PeakList.Selection.Where(p => p.HasSpectrum && p.ReviewStatus >= ReviewStatus.Tentative).ToArray();

            if (!(sender is ToolStripMenuItem menuItem)) return;
            if (!(menuItem.Tag is LibraryDefinition libraryDefinition)) return;
            if (peaks.Length == 0)
            {
                Logging.Logging.Error("No valid spectra found in the selected peaks", nameof(tsmiAppendTentativeToSelectedLibrary_Click));
                return;
            }

            AppendLibrary.Append(libraryDefinition.FileName, peaks);
        }

        private void tsmiAppendUnknownToSelectedLibrary_Click(object sender, EventArgs e)
        {
            // Unlike the tentative case, this needs an exact Unknown status, so higher statuses
            // are not added.
            var peaks = _batch.PeakList.Selection.Where(p => p.HasSpectrum && p.ReviewStatus == ReviewStatus.Unknown).ToArray();

            if (!(sender is ToolStripMenuItem menuItem)) return;
            if (!(menuItem.Tag is LibraryDefinition libraryDefinition)) return;
            if (peaks.Length == 0)
            {
                Logging.Logging.Error("No valid spectra found in the selected peaks", nameof(tsmiAppendUnknownToSelectedLibrary_Click));
                return;
            }

            AppendLibrary.Append(libraryDefinition.FileName, peaks);
        }

        /// <summary>
        /// Repaints at once and starts the one-shot timer, which repaints the grid again 2000 ms
        /// later and then stops.
        /// </summary>
        private void PeakItemModified()
        {
            timerInvalidate.Start();
            Invalidate(true);
        }

        /// <summary>
        /// Only follows the batch's current peak while another window has focus; when this form has
        /// focus, the change came from its own grid.
        /// </summary>
        private void PeakCurrentChanged()
        {
            if (ContainsFocus) return;
            grid.SetCurrentItem(_batch.PeakList.Current);
        }

        private void SampleCurrentChanged()
        {
            // A sample change made elsewhere reloads the rows for the new sample.
            if (ContainsFocus) return;
            UpdateList();
        }

        private void PeakSelectionChanged()
        {
            // Mirrors a selection made in another window into the grid, under the same focus
            // guard.
            if (ContainsFocus) return;
            grid.SetSelectedItems(_batch.PeakList.Selection);
        }

        private void PeakListChanged()
        {
            // List changes reload the rows without a focus guard, because adding or removing peaks
            // changes the rows whoever caused it.
            UpdateList();
        }

        public void AddRange(IEnumerable<Peak> peaks)
        {
            // Keeps the scroll position across the reload so rebuilding the rows does not jump to
            // the top. A null sequence (no current sample) stays null and SetItems empties the grid.
            var scrollValue = grid.VScrollBar.Value;

            if (!AppSettings.Instance.Common.UserInterfaceSettings.PeakShowUnidentified)
            {
                // With the Unidentified box cleared, peaks with no name are left out of the grid.
                peaks = peaks?.Where(p => !string.IsNullOrWhiteSpace(p.Name));
            }

            grid.SetItems(peaks);
            // DisplayOrder is renumbered from the new rows before the saved scroll position is put
            // back.
            SetDisplayOrder();
            grid.VScrollBar.Value = scrollValue;
        }

        /// <summary>
        /// On the Group column, the cell context menu is replaced by one listing enabled well-known
        /// groups, sorted by upper-cased name. On other columns the default menu returns. Only
        /// while this form has focus does the current peak, and then its lineup and sample, become
        /// the batch's current items.
        /// </summary>
        private void GridOnCurCellChanged(object sender, EventArgs e)
        {
            if (grid.CurCell?.Col.Key == Peak.GroupField)
            {
                grid.CellContextMenu = contextMenuGroups;

                contextMenuGroups.Items.Clear();

                foreach (var wellKnownGroup in WellKnownGroupList.FromCache().Where(g => g.Enabled).OrderBy(g => g.Name.ToUpperInvariant()))
                {
                    var item = new ToolStripMenuItem(wellKnownGroup.Name, null, WellKnownGroupItem_Click) { Tag = wellKnownGroup };
                    contextMenuGroups.Items.Add(item);
                }
            }
            else
            {
                grid.CellContextMenu = grid.DefaultCellContextMenu;
            }

            if (!ContainsFocus) return;

            var peak = grid.GetCurrentItem<Peak>();
            // A null current peak is still written, which clears the batch's current peak, before
            // the early return skips the lineup and sample.
            _batch.PeakList.Current = peak;
            if (peak == null) return;
            _batch.LineupList.Current = peak.Lineup;
            _batch.SampleList.Current = peak.Chromatogram.Sample;
        }

        /// <summary>
        /// Sets the chosen group name on every peak selected in the grid; an item without a
        /// WellKnownGroup tag does nothing.
        /// </summary>
        private void WellKnownGroupItem_Click(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            if (!(menuItem?.Tag is WellKnownGroup wellKnownGroup)) return;

            foreach (var item in grid.GetSelectedItems<Peak>())
            {
                item.Group = wellKnownGroup.Name;
            }
        }

        /// <summary>
        /// Pushes the grid selection into the batch as peaks, their lineups and their samples, only
        /// when the selection change started in this form.
        /// </summary>
        private void GridOnSelectionChanged(object sender, EventArgs e)
        {
            if (!ContainsFocus) return;

            var peaks = grid.GetSelectedItems<Peak>();
            _batch.PeakList.SetSelection(peaks);
            _batch.LineupList.SetSelection(peaks?.Select(p => p.Lineup));
            _batch.SampleList.SetSelection(peaks?.Select(p => p.Chromatogram.Sample));
        }

        /// <summary>
        /// Reloads the rows from every correlate of the current sample, then restores the current
        /// item and selection from the batch. With no sample the title keeps its separators and
        /// AddRange receives null.
        /// </summary>
        private void UpdateList()
        {
            var sample = _batch.SampleList.Current;
            Text = "Peaks - " + sample?.FileNameWithoutExtension + " - " + sample?.SampleName;

            AddRange(sample?.Correlates.SelectMany(c => c.Peaks));
            grid.SetCurrentItem(_batch.PeakList.Current);
            grid.SetSelectedItems(_batch.PeakList.Selection);
            Invalidate(true);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Fills the grid once the form loads, after the base load has run.
            UpdateList();
        }

        /// <summary>
        /// Walks the rows from last to first, so RemoveAt does not shift the indexes still to be
        /// visited. Only listed peaks that are present in the grid are removed and deleted; other
        /// listed peaks are left as they are.
        /// </summary>
        public void DeletePeaks(List<Peak> peaks)
        {
            for (var i = grid.Rows.Count - 1; i >= 0; i--)
            {
                var peak = grid.GetItem<Peak>(i);
                if (peaks.Contains(peak))
                {
                    grid.Rows.RemoveAt(i);
                    peak.Delete();
                }
            }
        }

        /// <summary>
        /// The column is read from the current cell rather than from the event's column index.
        /// </summary>
        private void GridOnCellDoubleClick(object sender, iGCellDoubleClickEventArgs e)
        {
            var key = grid.CurCell.Col.Key;
            var peak = grid.GetItem<Peak>(e.RowIndex);

            if (peak == null) return;

            if (key == Peak.ProposedGroupField)
            {
                // On the proposed group column, a double-click copies the proposal into Group. On
                // every other column it opens the hit review instead.
                peak.Group = peak.ProposedGroup;
                grid.Invalidate();
            }
            else
            {
                OpenReview();
            }
        }

        /// <summary>
        /// Opens the shared hit review window for the batch, which works from the batch's current
        /// peak.
        /// </summary>
        private void OpenReview()
        {
            _batch.PeakList.Current = _batch.PeakList.Current;
            FormHit.ShowInstance(_batch);
        }

        /// <summary>
        /// Searches only selected peaks from total ion chromatograms. The progress range is the
        /// peak count plus one, starting at 1. The search is started without being awaited. The
        /// dialog is shown only if the progress form has not already been disposed. The rows are
        /// reloaded afterwards even when no peak qualified.
        /// </summary>
        private void SearchSelectedPeaks()
        {
            using (new HourGlass())
            {
                var peaks = grid.GetSelectedItems<Peak>().Where(p => p.Chromatogram.ChromatogramType == ChromatogramType.TotalIonChromatogram).ToArray();
                var form = new FormProgress();
                if (peaks.Length > 0)
                {
                    form.Maximum = peaks.Length + 1;
                    form.Value = 1;
                    form.Description = "Searching libraries";

                    SpectrumSearch.ReloadLibrariesIfNeeded();

                    Analyzer.SearchPeaksAsync(form, peaks);

                    Invalidate(true);

                    if (!form.IsDisposed) form.ShowDialog(this);
                }

                UpdateList();
            }
        }

#endregion

        #region Context Menu

        private void tsmiSearchSpectra_Click(object sender, EventArgs e)
        {
            SearchSelectedPeaks();
        }

        private void tsmiReviewHit_Click(object sender, EventArgs e)
        {
            OpenReview();
        }

        private void tsmiDeleteSelectedPeaks_Click(object sender, EventArgs e)
        {
            var peaks = grid.GetSelectedItems<Peak>();
            DeletePeaks(peaks.ToList());
        }

        private void tsmiDeleteSmallerThanSelected_Click(object sender, EventArgs e)
        {
            DeleteSmallerThanSelected(1.0);
        }

        /// <summary>
        /// For each chromatogram of the current sample, the smallest selected peak of the same
        /// chromatogram type sets a threshold of its response times fraction. Every peak of that
        /// chromatogram below the threshold is deleted. For example, a smallest selected response
        /// of 1000 with fraction 0.2 gives 200: a peak of 199 is deleted and one of 200 is kept.
        /// Chromatograms with no selected peak of their type are untouched.
        /// </summary>
        private void DeleteSmallerThanSelected(double fraction)
        {
            using (new HourGlass())
            {
                var sample = _batch.SampleList.Current;
                var peaks = new List<Peak>();

                foreach (var c in sample.Chromatograms.Values)
                {
                    if (c == null) continue;

                    var smallest = grid.GetSelectedItems<Peak>().OrderBy(p => p.Response).
                        FirstOrDefault(p => p.ChromatogramType == c.ChromatogramType);
                    if (smallest == null) continue;

                    peaks.AddRange(c.Peaks.Where(p => p.Response < smallest.Response * fraction));
                }

                // Deleted peaks are flagged for lineup, and then the Liner reruns and lineup
                // colours are recalculated.
                peaks.ForEach(p => p.SetRequireLineup());

                DeletePeaks(peaks);

                Liner.Execute(this, _batch);
                _batch.RecalculateLineupColor();
            }
        }

        private void tsmiDeleteAllSmallerThan20PctOfSelected_Click(object sender, EventArgs e)
        {
            DeleteSmallerThanSelected(0.2);
        }

        /// <summary>
        /// For each chromatogram, the selected peak of its type with the latest Rt is the cut-off.
        /// Peaks with a strictly greater Rt are deleted, so peaks at exactly that time remain.
        /// </summary>
        private void tsmiDeleteAllAfterSelected_Click(object sender, EventArgs e)
        {
            using (new HourGlass())
            {
                var sample = _batch.SampleList.Current;
                var peaks = new List<Peak>();

                foreach (var c in sample.Chromatograms.Values)
                {
                    if (c == null) continue;

                    var latest = grid.GetSelectedItems<Peak>().Where(p => p.ChromatogramType == c.ChromatogramType).
                        OrderByDescending(p => p.Rt).FirstOrDefault();
                    if (latest == null) continue;

                    peaks.AddRange(c.Peaks.Where(p => p.Rt > latest.Rt));
                }

                peaks.ForEach(p => p.SetRequireLineup());

                DeletePeaks(peaks);

                Liner.Execute(this, _batch);
                _batch.RecalculateLineupColor();
            }
        }

        private void tsmiMergePeaks_Click(object sender, EventArgs e)
        {
            var peaks = grid.GetSelectedItems<Peak>().ToList();
            PeakMergeService.MergeSelectedPeaks(this, peaks);
        }

        private void tsmiBreakCorrelation_Click(object sender, EventArgs e)
        {
            CorrelateService.BreakCorrelation(this, _batch);
        }

        private void tsmiManualCorrelate_Click(object sender, EventArgs e)
        {
            CorrelateService.ManualCorrelate(this, _batch);
        }

        private void tsmiResetManualCorrelation_Click(object sender, EventArgs e)
        {
            CorrelateService.ResetManualCorrelation(this, _batch);
        }

        /// <summary>
        /// The status commands act on the batch's peak selection, which mirrors the grid selection
        /// after GridOnSelectionChanged.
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

        private void tsmiStatusNone_Click(object sender, EventArgs e)
        {
            _batch.PeakList.Selection.ForEach(p => p.ReviewStatus = ReviewStatus.None);
        }

        private void tsmiStatusFullyApproved_Click(object sender, EventArgs e)
        {
            _batch.PeakList.Selection.ForEach(p => p.ReviewStatus = ReviewStatus.FullyApproved);
        }

        /// <summary>
        /// Repaints so the Ctrl link look on CAS cells is dropped when the grid loses focus.
        /// </summary>
        private void GridOnLostFocus(object sender, EventArgs e)
        {
            Invalidate(true);
        }

        private void FormPeak_KeyUp(object sender, KeyEventArgs e)
        {
            Invalidate(true);
        }

        /// <summary>
        /// Every key repaints for the Ctrl link look. Shortcuts are ignored while a cell is being
        /// edited or no cell is current. Each shortcut fires its menu item through PerformClick, so
        /// keys and menu share one handler, and SuppressKeyPress stops the key from reaching the
        /// grid. Both the digit row and the numeric keypad map to the same status.
        /// </summary>
        private void FormPeak_KeyDown(object sender, KeyEventArgs e)
        {
            Invalidate(true);

            if (grid.IsEditing) return;
            if (grid.CurCell == null) return;

            switch (e.KeyData)
            {
                // Plain K, with no modifier, correlates manually; Shift+K breaks a correlation and
                // Ctrl+K resets one.
                case Keys.K:
                    tsmiManualCorrelate.PerformClick();
                    e.SuppressKeyPress = true;
                    break;

                case Keys.K | Keys.Shift:
                    tsmiBreakCorrelation.PerformClick();
                    e.SuppressKeyPress = true;
                    break;

                case Keys.K | Keys.Control:
                    tsmiResetManualCorrelation.PerformClick();
                    e.SuppressKeyPress = true;
                    break;

                case Keys.M | Keys.Control:
                    tsmiMergePeaks.PerformClick();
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
            }
        }

        /// <summary>
        /// Stopping first makes the timer fire only once for each Start in PeakItemModified.
        /// </summary>
        private void timerInvalidate_Tick(object sender, EventArgs e)
        {
            timerInvalidate.Stop();
            grid.Invalidate(true);
        }

        private void tsmiMatch_Click(object sender, EventArgs e)
        {
            MatchSpectra();
        }

        /// <summary>
        /// If the current peak's correlate has a main MS peak, that peak is matched against the
        /// batch. Otherwise, including when there is no current peak, every peak's BatchMatch is
        /// reset to 0. The batch-match colouring is switched on only in the first case.
        /// </summary>
        private void MatchSpectra()
        {
            var main = _batch.PeakList.Current?.Correlate.MainMsPeak;

            if (main == null)
            {
                _batch.PeakList.ForEach(p => p.BatchMatch = 0);
            }
            else
            {
                main.MatchWithBatch();
            }

            _batch.UseBatchMatchColor = main != null;
            grid.Invalidate(true);
        }

        private void tsmiDeleteAllNoneSelectedPeaks_Click(object sender, EventArgs e)
        {
            // Deletes every grid row that is not selected; peaks hidden by the Unidentified filter
            // are not in the grid and survive.
            var peaks = grid.GetItems<Peak>().Except(grid.GetSelectedItems<Peak>()).ToList();
            DeletePeaks(peaks);
            grid.Invalidate(true);
        }

        private void tsmiAcceptHitInfoForAllInLine_Click(object sender, EventArgs e)
        {
            // The peaks whose hit info is copied are the selected ones in the grid; each copies
            // into every other peak of its lineup.
            var peaks = grid.GetSelectedItems<Peak>().ToList();

            foreach (var peak in peaks)
            {
                // The source peak is excluded, so it never copies its own hit info onto itself.
                peak.Lineup.Peaks.Where(v => v != peak).ToList().ForEach(p => p.CopyHitInfoFrom(peak));
            }

            grid.Invalidate(true);
        }

        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            var libraryDefinitions = LibraryDefinitionList.FromCache().Where(ld => ld.AllowEdit).OrderBy(ld => ld.Priority).ToList();

            tsmiAddApprovedToLibrary.DropDownItems.Clear();
            tsmiAddTentativeToLibrary.DropDownItems.Clear();
            tsmiAddUnknownToLibrary.DropDownItems.Clear();

            foreach (var libraryDefinition in libraryDefinitions)
            {
                var itemApproved = new ToolStripMenuItem(Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(libraryDefinition.FileName))) { Tag = libraryDefinition };
                tsmiAddApprovedToLibrary.DropDownItems.Add(itemApproved);
                itemApproved.Click += tsmiAppendApprovedToSelectedLibrary_Click;

                var itemTentative = new ToolStripMenuItem(Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(libraryDefinition.FileName))) { Tag = libraryDefinition };
                tsmiAddTentativeToLibrary.DropDownItems.Add(itemTentative);
                itemTentative.Click += tsmiAppendTentativeToSelectedLibrary_Click;

                var itemUnknown = new ToolStripMenuItem(Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(libraryDefinition.FileName))) { Tag = libraryDefinition };
                tsmiAddUnknownToLibrary.DropDownItems.Add(itemUnknown);
                itemUnknown.Click += tsmiAppendUnknownToSelectedLibrary_Click;
            }
        }

        /// <summary>
        /// Uses the same per-chromatogram threshold as DeleteSmallerThanSelected with fraction 1,
        /// but marks those peaks Exclude instead of deleting them. It then signals a peak-list
        /// modification so listeners refresh.
        /// </summary>
        private void tsmiExcludeSmallerThanSelected_Click(object sender, EventArgs e)
        {
            var sample = _batch.SampleList.Current;
            var peaks = new List<Peak>();

            foreach (var c in sample.Chromatograms.Values)
            {
                if (c == null) continue;

                var smallest = grid.GetSelectedItems<Peak>().OrderBy(p => p.Response).
                    FirstOrDefault(p => p.ChromatogramType == c.ChromatogramType);
                if (smallest == null) continue;

                peaks.AddRange(c.Peaks.Where(p => p.Response < smallest.Response));
            }

            peaks.ForEach(p => p.ReportCalculation = ReportCalculation.Exclude);

            _batch.PeakList.SetItemModified();

            grid.Invalidate(true);
        }

        private void tsmiDeleteExcludedPeaks_Click(object sender, EventArgs e)
        {
            // Only excluded peaks that are currently grid rows are deleted.
            var peaks = grid.GetItems<Peak>().Where(p => p.ReportCalculation == ReportCalculation.Exclude).ToList();
            DeletePeaks(peaks);
            grid.Invalidate(true);
        }

        private void cbShowUnidentified_CheckedChanged(object sender, EventArgs e)
        {
            // The setting is saved before reloading, because AddRange reads it to decide whether
            // unnamed peaks are shown.
            SaveSettings();
            UpdateList();
        }

        /// <summary>
        /// The calculation starts without being awaited, so the modal progress dialog can run while
        /// it works. The task closes the progress form when done, and the dialog is skipped if the
        /// form is already disposed.
        /// </summary>
        private void CalculateSignalNoise(bool doChromatogram, bool doPeak, bool doDeconvolute)
        {
            var form = new FormProgress();
            CalculateSignalNoiseAsync(form, doChromatogram, doPeak, doDeconvolute);

            if (!form.IsDisposed) form.ShowDialog(this);
        }

        private async Task CalculateSignalNoiseAsync(FormProgress progress, bool doChromatogram, bool doPeak, bool doDeconvolute)
        {
            // Only selected total ion chromatogram peaks are processed; the three flags choose
            // which noise values the analyzer computes.
            var peaks = grid.GetSelectedItems<Peak>().Where(p => p.Chromatogram.ChromatogramType == ChromatogramType.TotalIonChromatogram).ToList();
            await Analyzer.CalculateNoiseForChromatogramAsync(progress, peaks, doChromatogram, doPeak, doDeconvolute);
            progress.Close();
            grid.Invalidate(true);
        }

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

        /// <summary>
        /// The first pass numbers each sample's correlates in order of their largest Ri, then their
        /// largest Rt. All peaks of a correlate share one value, and the counter continues across
        /// samples. For example, correlate A with maximum Ri 1200 and correlate B with maximum Ri
        /// 1100 in one sample get 1 and 0.
        /// </summary>
        private void SetDisplayOrder()
        {
            var order = 0;
            foreach (var sample in _batch.SampleList)
            {
                foreach (var correlate in sample.Correlates.OrderBy(c => c.Peaks.Max(p => p.Ri)).ThenBy(c => c.Peaks.Max(p => p.Rt)).ToList())
                {
                    foreach (var peak in correlate.Peaks)
                    {
                        peak.DisplayOrder = order;
                    }

                    order++;
                }
            }

            //make sure all are set to zero before row move
            _batch.PeakList.ForEach(p => p.DisplayOrder = 0);

            // After the reset, each peak in the grid takes its row index, so the first row is 0
            // and peaks not shown keep 0.
            for (var i = 0; i < grid.Rows.Count; i++)
            {
                grid.GetItem<Peak>(i).DisplayOrder = i;
            }
        }

        #endregion
    }
}
