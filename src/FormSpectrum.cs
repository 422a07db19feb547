using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using UnknownProcessor.Grid;
using UnknownProcessor.Utils;
using ZedGraph;
using UnknownProcessor.Extensions;
using TenTec.Windows.iGridLib;
using Font = System.Drawing.Font;
using Component = System.ComponentModel.Component;

namespace UnknownProcessor
{
    public partial class FormSpectrum : FormWithSettings
    {
        private const int SW_SHOWNOACTIVATE = 4;
        private const int SW_RESTORE = 9;
        private readonly List<PlotAndGrid> _plotAndGrid = new List<PlotAndGrid>();
        private string _lastGridLayout;
        private int _lastGridHScrollValue;
        private Font _underlineFont;
        private static FormSpectrum _instance;
        private bool _settingsLoaded;
        private readonly Batch _batch;
        private double _startX;
        private double _endX;
        private SpectrumPlot _librarySpectrumPlot;
        /// <summary>
        /// Links one spectrum pane to its hit grid. Peak is set for peak spectra and Spectrum for
        /// scans in a time range, and the grid handlers check which one is present.
        /// </summary>
        class PlotAndGrid
        {
            public PlotPane Pane;
            public Grid.Grid Grid;
            public Peak Peak;
            public SpectrumPoints Spectrum;

            public PlotAndGrid()
            {

            }

            public PlotAndGrid(PlotPane pane, Grid.Grid grid)
            {
                this.Pane = pane;
                this.Grid = grid;
            }
            public double Rt { get; set; }
            public int DCenter { get; set; }
        }

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        public FormSpectrum(Batch batch)
        {
            _batch = batch;
            InitializeComponent();
            
            SetupLibraryPlot();
            
            spectrumPlot.VScrollBar = scrollBar;
            spectrumPlot.IsSynchronizeXAxes = true;

            _librarySpectrumPlot.MasterPane.PaneList.Clear();
            spectrumPlot.MasterPane.PaneList.Clear();
            spectrumPlot.MinDataSize = new DataSize(0.1, 10);

            // Removes any grids that were placed in the result table, because AddPlotAndGrid below
            // makes its own grids for each pane.
            foreach (var grid in tlLibraryResult.Controls.OfType<Grid.Grid>())
            {
                grid.Clear();
                grid.Parent = null;
                grid.Dispose();
            }

            KeyPreview = true;
            KeyUp += FormSpectrum_KeyUp;
            KeyDown += FormSpectrum_KeyDown;
            _batch.PeakList.OnSelectionChanged += PeakSelectionChanged;
            _batch.CurrentXRangeChanged += CurrentXRangeChanged;
            WindowButtons.SetParent(panelButtons, batch).HideExport();
            LoadSettings();
            // Picks the initial content from the current selection, or else from the current time
            // range. The timer performs the plotting later.
            if (_batch.PeakList.Selection.Any(p => p.IsValid()))
            {
                PeakSelectionChanged();
            }
            else
            {
                CurrentXRangeChanged();
            }
            AddPlotAndGrid(1);
        }

        private void SetupLibraryPlot()
        {
            _librarySpectrumPlot = new SpectrumPlot();
            this._librarySpectrumPlot.Dock = DockStyle.Left;
            
            panelLibrary.Controls.Add(_librarySpectrumPlot);
            
            var libraryPane = _librarySpectrumPlot.GraphPane;
            libraryPane.YAxis.IsVisible = true;
            _librarySpectrumPlot.InitPaneObjects();
            var info = _librarySpectrumPlot.InfoObjs[libraryPane];
            info.FontSpec.Border.Color = Color.Black;
            info.FontSpec.FontColor = Color.Black;
            info.IsVisible = true;
        }

        /// <summary>
        /// Keeps a single window instance and creates a new one after disposal. In dialog mode the
        /// instance is disposed on return, so the next call makes a new one.
        /// </summary>
        public static void ShowInstance(Batch batch, bool dialog = false, bool activate = true)
        {
            if (_instance == null || _instance.IsDisposed)
            {
                _instance = new FormSpectrum(batch);
            }

            if (dialog)
            {
                _instance.ShowDialog();
                _instance.Dispose();
            }
            else if (activate)
            {
                _instance.Show();
                _instance.RestoreIfMinimized();
            }
            else
            {
                // https://stackoverflow.com/a/28270329
                try
                {
                    if (_instance.WindowState == FormWindowState.Minimized)
                    {
                        ShowWindow(_instance.Handle, SW_RESTORE);
                    }
                    else if (!_instance.Visible)
                    {
                        ShowWindow(_instance.Handle, SW_SHOWNOACTIVATE);
                    }
                }
                catch (Exception e) when (e is EntryPointNotFoundException || e is DllNotFoundException)
                {
                    // No user32 (Mono on Linux): shown the plain way.
                    _instance.Show();
                }
            }
        }

        private void AddPlotAndGrid(int count)
        {
            // Every call rebuilds all panes and grids from scratch. Peak, Spectrum, Rt and DCenter
            // of the previous entries are dropped.
            spectrumPlot.MasterPane.PaneList.Clear();

            for (int i = 0; i < count; i++)
            {
                PlotPane pane = new PlotPane(_batch, 10);
                spectrumPlot.InitPane(pane, 10);
                // Each pane is inserted at the front, so the list ends up in reverse creation
                // order. The panes are identical, so only their later order in _plotAndGrid
                // matters.
                spectrumPlot.MasterPane.PaneList.Insert(0, pane);
            }

            foreach (var pane in spectrumPlot.MasterPane.PaneList)
            {
                pane.Title.IsVisible = true;
                pane.Title.Text = " ";
                pane.Title.FontSpec.IsBold = false;
                pane.Title.FontSpec.FontColor = Color.Black;
                pane.Title.FontSpec.Size = 11f;
                pane.Title.FontSpec.StringAlignment = StringAlignment.Near;

                pane.XAxis.Title.IsVisible = true;
                pane.XAxis.MinSpace = 30;

                pane.YAxis.Title.Text = null;
                
                pane.Title.IsVisible = true;
                pane.Title.Text = " ";

                pane.Margin.Top = 6;
            } 

            spectrumPlot.InitPaneObjects();

            // Create Grids. The previous grids are disposed, shown or not.
            _plotAndGrid.ForEach(p => p.Grid.Dispose());
            _plotAndGrid.Clear();
            foreach (PlotPane pane in spectrumPlot.MasterPane.PaneList)
            {
                var plotAndGrid = new PlotAndGrid(pane, new Grid.Grid());
                plotAndGrid.Grid.Name = "LibraryEntryValues";
                pane.Tag = plotAndGrid;
                _plotAndGrid.Add(plotAndGrid);
            }
            LoadGridSettings();
            ShowPlotAndGrids();
        }

        private void ShowPlotAndGrids()
        {
            var p = _plotAndGrid.FirstOrDefault();
            if (p != null)
            {
                // Unify Y ranges (same as ChromatogramPlot)
                DataRect dr = spectrumPlot.GetScaleRect(p.Pane);
                // All panes share the X range of the first pane and the fixed 0..1200 intensity
                // scale.
                dr.Y1 = 0;
                dr.Y2 = 1200;
                foreach (var plotAndGrid in _plotAndGrid)
                {
                    plotAndGrid.Pane.SetScaleRect(dr, AxisSelection.X | AxisSelection.Y);
                }
            }

            // The scroll bar value is 1-based, so value 1 shows panes from index 0. Only as many
            // panes as the count combo allows are placed in the plot and the table.
            var plotAndGrids = _plotAndGrid.Skip(scrollBar.Value - 1).Take(GetComboBoxVisiblePanesCount()).ToList();

            spectrumPlot.MasterPane.PaneList.Clear();
            tlLibraryResult.Controls.Clear();

            tlLibraryResult.RowCount = plotAndGrids.Count;

            tlLibraryResult.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tlLibraryResult.RowStyles.Clear();
            // The table stays hidden while rows and grids are rebuilt. timerResumeLayout shows it
            // again on its next tick.
            tlLibraryResult.Hide();

            timerResumeLayout.Start();

            for (int i = 0; i < plotAndGrids.Count; i++)
            {
                tlLibraryResult.RowStyles.Add(new RowStyle(SizeType.Percent) { Height = 100f / plotAndGrids.Count });

                var plotAndGrid = plotAndGrids[i];

                spectrumPlot.MasterPane.PaneList.Add(plotAndGrid.Pane);
                plotAndGrid.Grid.Parent = tlLibraryResult;
                plotAndGrid.Grid.Dock = DockStyle.Fill;
                plotAndGrid.Grid.SetDoubleBuffered();
                // Each grid gets these handlers once, when it is first shown: the same grid objects
                // are shown again on scrolling and pane-count changes.
                if (plotAndGrid.Grid.Tag == null)
                {
                    plotAndGrid.Grid.Tag = plotAndGrid;
                    plotAndGrid.Grid.CurCellChanged += (sender, e) =>
                    {
                        if (plotAndGrid.Rt > 0)
                        {
                            _batch.SetCurrentRt(this, plotAndGrid.Rt);
                        }

                        var grid = plotAndGrid.Grid;
                        // A null row or column index counts as 0, so later lookups still use a valid
                        // index when the grid has rows.
                        int r = e.NewRowIndex ?? 0, c = e.NewColIndex ?? 0;

                        if (plotAndGrid.Peak != null && r >= 0 && r < grid.Rows.Count)
                        {
                            var hit = grid.GetItem<Hit>(r);
                            if (hit != null)
                            {
                                UpdateLibrarySpectrum(hit);
                            }
                        }
                        else if (plotAndGrid.Spectrum != null && r >= 0 && r < grid.Rows.Count)
                        {
                            var entry = grid.GetItem<LibEntryValues>(r);
                            if (entry != null && !string.IsNullOrEmpty(entry.SpectrumBase64))
                            {
                                UpdateLibrarySpectrumFromEntry(entry);
                            }
                        }

                        // Only a Ctrl+click on a non-empty "Cas" cell opens the address built from the
                        // configured template.
                        if (!ModifierKeys.HasFlag(Keys.Control))
                            return;

                        if (string.IsNullOrWhiteSpace(grid.Cells[r, c].Text))
                            return;

                        string cas = null;
                        if (plotAndGrid.Peak != null)
                        {
                            var hit = grid.GetItem<Hit>(r);
                            cas = hit?.Cas;
                        }
                        if (plotAndGrid.Spectrum != null)
                        {
                            var entry = grid.GetItem<LibEntryValues>(r);
                            cas = entry?.Cas;
                        }
                        var col = grid.Cols[c];
                        var url = string.Empty;
                        if (col.Key == "Cas")
                        {
                            url = string.Format(AppSettings.Instance.Common.UrlTemplateSettings.Cas, cas);
                        }

                        if (!string.IsNullOrWhiteSpace(url))
                        {
                            Explorer.Open(url);
                        }

                        Invalidate(true);
                    };
                    plotAndGrid.Grid.CellDynamicFormatting += (sender, e) =>
                    {
                        var col = plotAndGrid.Grid.Cols[e.ColIndex];
                        var row = plotAndGrid.Grid.Rows[e.RowIndex];

                        if (plotAndGrid.Peak != null)
                        {
                            // create reference for tidy code
                            var hit = plotAndGrid.Grid.GetItem<Hit>(e.RowIndex);
                            if (hit == null)
                                return;

                            // accepted hits should be already highlighted in the grid
                            var backColor = e.BackColor;

                            switch (col.Key)
                            {
                                case "RiMatch":
                                case "RiDelta":
                                case "RiDeltaAbs":
                                {
                                    // RI colouring is applied only when both library and peak
                                    // retention indices are above 1.1.
                                    if (hit.LibRi > 1.1 && hit.PeakRi > 1.1)
                                    {
                                        backColor = backColor.Blend(Hit.GetRiDeltaColor((int) hit.RiDelta), 0.3);
                                    }
                                    break;
                                }
                                case "Match":
                                {
                                    backColor = backColor.Blend(Hit.GetMatchColor(hit.Match), 0.3);
                                    break;
                                }
                            }
                            // The accepted hit is blended with yellow after the column colours, so it
                            // stays marked in every column.
                            if (hit.Peak.AcceptedHit == hit)
                            {
                                backColor = backColor.Blend(Color.Yellow, 0.5);
                            }
                            e.BackColor = backColor;
                            e.ForeColor = backColor.ContrastColor();

                            // because it is the same for all
                            if (col.Key == "CorrelationRelation")
                            {
                                e.ForeColor = Color.Transparent;
                            }

                            // text underlining
                            if (col.Key == "Cas" && ModifierKeys.HasFlag(Keys.Control) && ContainsFocus)
                            {
                                // One underline font is created from the first cell font seen and then
                                // reused for all grids.
                                if (_underlineFont == null)
                                {
                                    _underlineFont = new Font(e.Font, FontStyle.Underline);
                                }
                                e.Font = _underlineFont;
                                e.ForeColor = Color.Blue;
                            }

                        }

                        if (plotAndGrid.Spectrum != null)
                        {
                            // create reference for tidy code
                            var spectrum = plotAndGrid.Spectrum;
                            var backColor = e.BackColor;
                            var entry = plotAndGrid.Grid.GetItem<LibEntryValues>(e.RowIndex);

                            switch (col.Key)
                            {
                                case "RiMatch":
                                case "RiDelta":
                                case "RiDeltaAbs":
                                {
                                    if (entry.LibRi > 1.1 && entry.PeakRi > 1.1)
                                    {
                                        // A missing RiDelta is treated as 1000 for choosing the
                                        // colour.
                                        backColor = backColor.Blend(Hit.GetRiDeltaColor((int) (entry.RiDelta ?? 1000)), 0.3);
                                    }
                                    break;
                                }
                                case "Match":
                                {
                                    backColor = backColor.Blend(Hit.GetMatchColor(entry.Match), 0.3);
                                    break;
                                }
                            }

                            e.BackColor = backColor;
                            e.ForeColor = backColor.ContrastColor();

                            // because it is the same for all
                            if (col.Key == "CorrelationRelation")
                            {
                                e.ForeColor = Color.Transparent;
                            }

                            // text underlining
                            if (col.Key == "Cas" && ModifierKeys.HasFlag(Keys.Control) && ContainsFocus)
                            {
                                if (_underlineFont == null)
                                {
                                    _underlineFont = new Font(e.Font, FontStyle.Underline);
                                }
                                e.Font = _underlineFont;
                                e.ForeColor = Color.Blue;
                            }
                        }
                    };
                }

                // This takes the first shown peak grid that has rows. It selects
                // the accepted hit, or else the first row. For range spectra only the center pane,
                // with DCenter 0, qualifies. Setting the current cell fires CurCellChanged, which
                // fills the library plot.
                var firstFilledGrid = plotAndGrids.FirstOrDefault(p => p.Peak != null && p.Grid.Rows.Count > 0);
                if (firstFilledGrid == null)
                {
                    firstFilledGrid = plotAndGrids.FirstOrDefault(p => p.Peak == null && p.Grid.Rows.Count > 0 && p.DCenter == 0);
                }
                if (firstFilledGrid != null)
                {
                    var row = firstFilledGrid.Grid.Rows.FirstOrDefault(r => r.Tag is Hit hit && hit.Peak.AcceptedHit == hit) ?? firstFilledGrid.Grid.Rows.FirstOrDefault();
                    if (row != null)
                    {
                        firstFilledGrid.Grid.SetCurCell(row.Index, 0);
                    }
                }

                tlLibraryResult.SetCellPosition(plotAndGrid.Grid, new TableLayoutPanelCellPosition(0, i));
            }

            LoadGridSettings();

            using (Graphics g = spectrumPlot.CreateGraphics())
            {
                spectrumPlot.MasterPane.SetLayout(g, plotAndGrids.Count, 1);
                spectrumPlot.AxisChange();
            }

            ZoomOutY(!cbAutoYZoom.Checked);
            spectrumPlot.Invalidate();
        }

        private void PeakSelectionChanged()
        {
            if (FormChromatogram.IsActive())
            {
                // While a mouse button is held in the active chromatogram window, selection
                // changes are ignored. This avoids replotting on every intermediate selection
                // during a drag.
                if ((MouseButtons & MouseButtons.Left) == MouseButtons.Left || (MouseButtons & MouseButtons.Right) == MouseButtons.Right)
                {
                    return;
                }
            }

            _startX = 0;
            _endX = 0;
            if (cbAutoSynchronize.Checked)
            {
                timerUpdate.Start();
            }
        }

        private void CurrentXRangeChanged()
        {
            _startX = _batch.XRange.Min;
            _endX = _batch.XRange.Max;
            // A zero-width range while peaks are selected is cleared, so Synchronize falls back to
            // the selected peaks.
            if (Math.Abs(_startX - _endX) < 0.00001 && _batch.PeakList.Selection.Any())
            {
                _endX = _startX = 0;
            }
            else
            {
                // A nonzero range narrower than 0.001 is widened to 0.001 around its center, so at
                // least one spectrum index can be found.
                if (_batch.XRange.Size < 0.001)
                {
                    _startX = _batch.XRange.Center - 0.0005;
                    _endX = _batch.XRange.Center + 0.0005;
                }
            }

            if (cbAutoSynchronize.Checked)
            {
                timerUpdate.Start();
            }
        }

        private void SetTitle(Sample sample, GraphPane pane, string info)
        {
            if (sample == null)
            {
                pane.Title.Text = null;
                return;
            }

            var title = string.IsNullOrWhiteSpace(info) ? "" : info + " - ";
            title += sample.FileNameWithoutExtension;
            if (!string.Equals(sample.FileNameWithoutExtension, sample.SampleName, StringComparison.OrdinalIgnoreCase))
            {
                title += " - " + sample.SampleName;
            }

            pane.Title.Text = title;
        }

        private void PlotRangeSpectrum(bool searchByButton = false)
        {
            Sample sample = _batch.SampleList.Current;
            _librarySpectrumPlot.MasterPane.PaneList.Clear();
            AddPlotAndGrid(1);
            spectrumPlot.Clear();

            // An empty or reversed range, or one ending below 0.1, leaves only the single cleared
            // pane from the AddPlotAndGrid(1) call above. That pane has no spectrum and no hits.
            if (_startX >= _endX || _endX < 0.1)
            {
                return;
            }

            DataRange xRange = new DataRange(_startX, _endX);
            if (sample != null)
            {
                Analyzer analyzer = new Analyzer(sample);
                DataAccess da = analyzer.GetDataAccess();
                var times = da.GetTimePoints();
                int iStart = da.GetPreviousSpectrumIndex(xRange.Min).Item2;
                // The end is moved back by 0.001 so that a range ending exactly on a scan time
                // does not take in that next scan.
                int iEnd = da.GetPreviousSpectrumIndex(xRange.Max - 0.001).Item2;
                int
                    count = iEnd - iStart + 1;
                int step = 1;
                // At most ten spectra are shown. For more than ten, every step-th spectrum is
                // used: 25 spectra give step 3 and 25 / 3 = 8 panes, while 10 spectra give step 1
                // and 10 panes.
                if (count > 10)
                {
                    step = 1 + count / 10;
                }

                int visible = count / step;
                AddPlotAndGrid(visible);

                SpectrumSearch search = cbAutoSearch.Checked || searchByButton ? new SpectrumSearch() : null;

                // iEnd is moved to the end of the sampled span, so span below is visible * step. For
                // example 8 * 3 = 24.
                iEnd = iStart + visible * step;

                int scanIndex = iStart;
                for (int i = 0; i < visible; i++)
                {
                    // d is the scan offset from the middle pane, so the middle one is 0 and has a
                    // bold title. With 8 panes and step 3, pane 0 gets -12 and pane 7 gets +9.
                    int d = (i - visible / 2) * step;
                    int span = (iEnd - iStart);

                    SpectrumPoints spectrum = da.GetSpectrum(scanIndex);
                    double[] xArray = spectrum.NormPoints.Select(point => point.X).ToArray();
                    double[] yArray = spectrum.NormPoints.Select(point => point.Y).ToArray();

                    var paneGrid = _plotAndGrid[i];
                    paneGrid.Spectrum = spectrum;
                    paneGrid.Grid.Clear();
                    paneGrid.Grid.SetupColumns<LibEntryValues>(true);
                    // The retention index for the search comes from sample.RiCal.CalPointsMs,
                    // while the one given to CalculateMatch comes from sample.Tic.RiCalPoints.
                    // Without a search the grid gets an empty list.
                    var hits = search?.DoSearch(sample.ColumnPhase, spectrum, sample.RiCal.CalPointsMs.GetRiFromRt(times[scanIndex]))
                        ?? new List<LibEntryValues>();
                    var rt = times[scanIndex];
                    var ri = sample.Tic.RiCalPoints.GetRiFromRt(rt);
                    paneGrid.Rt = rt;
                    foreach (var hit in hits)
                    {
                        hit.CalculateMatch(rt, ri);
                    }
                    paneGrid.Grid.AddItems(hits);
                    paneGrid.Pane.AddStick(string.Empty, xArray, yArray, Color.Black);
                    spectrumPlot.AddCurvePointLabels(paneGrid.Pane, 0);

                    SetTitle(sample, paneGrid.Pane, $"Center {d:+#;-#;0} RT {times[scanIndex]:F3}");
                    paneGrid.Pane.Title.FontSpec.IsBold = d == 0;
                    paneGrid.Pane.Title.FontSpec.Fill.IsVisible = true;

                    paneGrid.DCenter = d;
                    // Panes fade toward white as they move away from the center, at 1.5 times
                    // their share of the span. With d = -12 and span = 24 the blend is 0.75. When span
                    // is zero the result is NaN, so the blend below is skipped.
                    var colorDeviation = (double) Math.Abs(d) / span * 1.5;
                    var borderColor = Color.LightGreen;
                    if (d < 0)
                        borderColor = Color.LightBlue;
                    if (d > 0)
                        borderColor = Color.Pink;
                    if (!double.IsNaN(colorDeviation))
                    {
                        borderColor = borderColor.Blend(Color.White, colorDeviation);
                    }

                    paneGrid.Pane.Title.FontSpec.Fill.Color = borderColor;
                    paneGrid.Pane.Title.FontSpec.Fill.Type = FillType.Solid;

                    if (sample.IsReferenceSample)
                    {
                        paneGrid.Pane.Title.FontSpec.FontColor = Color.Red;
                    }

                    scanIndex += step;
                }
            }

            foreach (var p in _plotAndGrid)
                SetScaleLimits(p.Pane);

            SetVisiblePaneCount();
            ZoomOut();

            spectrumPlot.IsSynchronizeXAxes = true;
            spectrumPlot.AxisChange();
            spectrumPlot.Invalidate();
        }

        private void PlotPeaks(List<Peak> peaks)
        {
            AddPlotAndGrid(peaks.Count);

            _librarySpectrumPlot.MasterPane.PaneList.Clear();
            spectrumPlot.Clear();
            for (int i = 0; i < peaks.Count; i++)
            {
                var peak = peaks[i];

                var plotAndGrid = _plotAndGrid[i];
                var xArray = peak.Spectrum.SpectrumPoints.NormPoints.Select(p => p.X).ToArray();
                var yArray = peak.Spectrum.SpectrumPoints.NormPoints.Select(p => p.Y).ToArray();

                plotAndGrid.Peak = peak;
                // A new grid replaces the one made in AddPlotAndGrid, which is disposed. Hit grids
                // get GridOnCurCellChanged in addition to the shared handlers that ShowPlotAndGrids
                // attaches.
                plotAndGrid.Grid.Dispose();
                plotAndGrid.Grid = new Grid.Grid();
                plotAndGrid.Grid.Name = "Hit";
                plotAndGrid.Grid.CurCellChanged += GridOnCurCellChanged;
                plotAndGrid.Grid.SetupColumns<Hit>(true);
                plotAndGrid.Grid.SetItems(peak.Hits.OrderByDescending(h => h.PriorityAndMatch));
                plotAndGrid.Pane.AddStick(string.Empty, xArray, yArray, Color.Black);
                spectrumPlot.AddCurvePointLabels(plotAndGrid.Pane, 0);

                SetTitle(peak.Chromatogram.Sample, plotAndGrid.Pane,
                    peak.Spectrum.Title + (peak.Deconvoluted ? $" {peak.Rt:F2}" : ""));

                if (peak.Chromatogram.Sample.IsReferenceSample)
                {
                    plotAndGrid.Pane.Title.FontSpec.FontColor = Color.Red;
                }
            }

            LoadGridSettings();
            foreach (var plotAndGrid in _plotAndGrid)
                SetScaleLimits(plotAndGrid.Pane);

            // SetVisiblePaneCount rebuilds the visible layout. It has to come after the panes are
            // filled so the grids are shown with their items.
            SetVisiblePaneCount();

            _startX = 0;
            _endX = 0;
            ZoomOut();

            spectrumPlot.IsSynchronizeXAxes = true;
            spectrumPlot.AxisChange();
            spectrumPlot.Invalidate();
        }

        private void GridOnCurCellChanged(object sender, iGCurCellChangedEventArgs e)
        {
            var hit = ((Grid.Grid)sender).GetCurrentItem<Hit>();
            _batch.HitList.Current = hit;
            if (hit != null)
            {
                UpdateLibrarySpectrum(hit);
            }
        }

        /// <summary>
        /// Starts from DataRect.Empty and takes the union of every spectrum pane, plus the library
        /// pane when its panel is visible.
        /// </summary>
        private DataRect GetDataMinMax()
        {
            var dr = DataRect.Empty;

            void UpdateDataBounds(DataRect rect)
            {
                dr.X1 = Math.Min(rect.Left, dr.Left);
                dr.X2 = Math.Max(rect.Right, dr.Right);
                dr.Y1 = Math.Min(rect.Bottom, dr.Bottom);
                dr.Y2 = Math.Max(rect.Top, dr.Top);
            }

            foreach (var p in _plotAndGrid)
            {
                UpdateDataBounds(spectrumPlot.GetDataMinMax(p.Pane, DataRange.Full, DataRange.ZeroAndEmpty));
            }

            if (_librarySpectrumPlot != null && panelLibrary.Visible)
            {
                foreach (var pane in _librarySpectrumPlot.MasterPane.PaneList)
                {
                    UpdateDataBounds(_librarySpectrumPlot.GetDataMinMax(pane, DataRange.Full, DataRange.ZeroAndEmpty));
                }
            }

            return dr;
        }

        private void SetScaleLimits(GraphPane pane)
        {
            if (pane == null)
            {
                return;
            }

            // X limits leave 5 units of slack on each side of all the data, and Y is fixed to
            // 0..1200.
            var dr = GetDataMinMax();
            dr.X1 -= 5;
            dr.Y1 = 0;
            dr.X2 += 5;
            dr.Y2 = 1200;
            spectrumPlot.SetScaleLimits(pane, dr);
        }

        private void FormSpectrum_KeyDown(object sender, KeyEventArgs e)
        {
            Invalidate(true);
        }

        private void FormSpectrum_KeyUp(object sender, KeyEventArgs e)
        {
            Invalidate(true);
        }

        protected override void OnClosed(EventArgs e)
        {
            _batch.PeakList.OnSelectionChanged -= PeakSelectionChanged;
            _batch.CurrentXRangeChanged -= CurrentXRangeChanged;
            base.OnClosed(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadSettings();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            SaveSettings();
            base.OnDeactivate(e);
        }

        private void LoadSettings()
        {
            pnLibraryResult.Width = AppSettings.Instance.User.PeakDetailLibraryResultPanelWidth;
            cbAutoYZoom.Checked = AppSettings.Instance.User.PeakDetailAutoYZoom;
            cbAutoSynchronize.Checked = AppSettings.Instance.User.PeakDetailAutoSynchronize;
            cbShowReference.Checked = AppSettings.Instance.User.PeakDetailShowReference;
            cbAutoSearch.Checked = AppSettings.Instance.User.PeakDetailAutoSearch;
            cbxVisiblePanesCount.SelectedIndex = AppSettings.Instance.User.PeakDetailVisiblePaneCount - 1;
            cbShowLibrarySpectrum.Checked = AppSettings.Instance.User.PeakDetailShowLibrarySpectrum;
            // The stored library panel height is limited to half of the client height and to at
            // least 50 pixels.
            panelLibrary.Height = Math.Max(Math.Min(AppSettings.Instance.User.PeakDetailLibrarySpectrumHeight, ClientRectangle.Height / 2), 50);
            UpdateLibrarySpectrumVisibility();
            _settingsLoaded = true;
        }

        private void SaveSettings()
        {
            // Nothing is saved before LoadSettings has run, so the designer defaults cannot
            // overwrite the stored user settings.
            if (!_settingsLoaded)
                return;
            AppSettings.Instance.User.PeakDetailVisiblePaneCount = GetComboBoxVisiblePanesCount();
            AppSettings.Instance.User.PeakDetailLibraryResultPanelWidth = pnLibraryResult.Width;
            AppSettings.Instance.User.PeakDetailAutoYZoom = cbAutoYZoom.Checked;
            AppSettings.Instance.User.PeakDetailAutoSynchronize = cbAutoSynchronize.Checked;
            AppSettings.Instance.User.PeakDetailShowReference = cbShowReference.Checked;
            AppSettings.Instance.User.PeakDetailAutoSearch = cbAutoSearch.Checked;
            AppSettings.Instance.User.PeakDetailShowLibrarySpectrum = cbShowLibrarySpectrum.Checked;
            // The height is stored only while the panel is shown, so a hidden panel does not
            // overwrite it.
            if (panelLibrary.Visible)
                AppSettings.Instance.User.PeakDetailLibrarySpectrumHeight = panelLibrary.Height;
        }

        private void btYZoom_Click(object sender, EventArgs e)
        {
            ZoomOutY(false);
        }

        private void ZoomOut()
        {
            GraphPane pane = spectrumPlot.GraphPane ?? _plotAndGrid.FirstOrDefault()?.Pane;
            if (pane == null)
                return;

            var dr = GetDataMinMax();

            dr.Y1 = 0;
            // Headroom of 14 pixels at the top and 30 pixels on the right is turned into data
            // units using the chart size. Y is then held between 10 and 1200.
            dr.Y2 += dr.Height * 14 / pane.Chart.Rect.Height;
            dr.X2 = dr.Right + dr.Width * 30 / pane.Chart.Rect.Width;
            // The X axis always starts at 25 here, whatever the data minimum is.
            dr.X1 = 25;
            dr.Y2 = Math.Max(dr.Y2, 10);
            dr.Y2 = Math.Min(dr.Y2, 1200);


            // Views narrower than 20 units are widened to exactly 20, starting 10 units lower but
            // not below 0.
            if (dr.Width < 20)
            {
                dr.X1 -= 10;
                dr.X1 = Math.Max(dr.X1, 0);
                dr.X2 = dr.X1 + 20;
            }

            foreach (var p in _plotAndGrid)
                spectrumPlot.SetScaleRect(p.Pane, dr, AxisSelection.X | AxisSelection.Y);

            spectrumPlot.AxisChange();
            spectrumPlot.Invalidate();

            if (_librarySpectrumPlot.GraphPane == null)
                return;
            _librarySpectrumPlot.SetScaleRect(_librarySpectrumPlot.GraphPane, dr, AxisSelection.X | AxisSelection.Y);
            _librarySpectrumPlot.AxisChange();
            _librarySpectrumPlot.Invalidate();
        }

        private void ZoomOutY(bool onlyIfAtMaxYToCorrectLabelMargin = false)
        {
            GraphPane pane = spectrumPlot.GraphPane ?? _plotAndGrid.FirstOrDefault()?.Pane;
            if (pane == null)
                return;

            var xRange = spectrumPlot.GetScaleRect(pane).XRange;
            xRange.Min = Math.Max(xRange.Min, 0);
            if (xRange.Size < 20)
            {
                xRange.Min -= 10;
                xRange.Min = Math.Max(xRange.Min, 0);
                xRange.Max = xRange.Min + 20;
            }

            foreach (var p in _plotAndGrid)
            {
                var dataRect = spectrumPlot.GetDataMinMax(p.Pane, xRange, DataRange.ZeroAndEmpty);

                // option to move max to top
                if (onlyIfAtMaxYToCorrectLabelMargin && dataRect.Y2 < 1000)
                {
                    continue;
                }

                dataRect.Y1 = 0;
                dataRect.Y2 += dataRect.Height * 14 / pane.Chart.Rect.Height;
                dataRect.Y2 = Math.Max(dataRect.Y2, 10);
                dataRect.Y2 = Math.Min(dataRect.Y2, 1200);

                spectrumPlot.SetScaleRect(p.Pane, dataRect, AxisSelection.Y);
            }

            spectrumPlot.AxisChange();
            spectrumPlot.Invalidate();
        }

        private void ScrollPane(int direction)
        {
            GraphPane pane = spectrumPlot.GraphPane ?? _plotAndGrid.FirstOrDefault()?.Pane;
            if (pane == null)
                return;

            var dr = spectrumPlot.GetScaleRect(pane);
            // Each scroll step moves the view by half of its width.
            dr.Offset(direction * dr.Width / 2, 0);
            dr.X1 = Math.Max(dr.X1, 0);
            if (dr.Width < 20)
            {
                dr.X1 -= 10;
                dr.X1 = Math.Max(dr.X1, 0);
                dr.X2 = dr.X1 + 20;
            }

            spectrumPlot.SetScaleRect(dr, AxisSelection.X);
            spectrumPlot.AxisChange();
            spectrumPlot.Invalidate();

            ZoomOutY(!AppSettings.Instance.User.PeakDetailAutoYZoom);
        }

        private void ZoomStep(int factor)
        {
            GraphPane pane = spectrumPlot.GraphPane ?? _plotAndGrid.FirstOrDefault()?.Pane;
            if (pane == null)
                return;

            var dr = spectrumPlot.GetScaleRect(pane);
            var size = dr.Width;
            // A positive factor widens the view and a negative one narrows it. Width 100 becomes
            // 200 with factor 2 and 50 with factor -4.
            dr.X1 -= size / factor;
            dr.X2 += size / factor;
            if (dr.Width < 20)
            {
                dr.X1 -= 10;
                dr.X1 = Math.Max(dr.X1, 0);
                dr.X2 = dr.X1 + 20;
            }

            // A result of exactly 20 units means the width was clamped, so the X range is left
            // unchanged.
            if (Math.Abs(dr.Width - 20) > 0.00001)
            {
                spectrumPlot.SetScaleRect(dr, AxisSelection.X);
            }

            spectrumPlot.AxisChange();
            spectrumPlot.Invalidate();

            ZoomOutY(!AppSettings.Instance.User.PeakDetailAutoYZoom);
        }

        private void btZoomOutAll_Click(object sender, EventArgs e)
        {
            ZoomOut();
        }

        private void btScrollLeft_Click(object sender, EventArgs e)
        {
            ScrollPane(-1);
        }

        private void btScrollRight_Click(object sender, EventArgs e)
        {
            ScrollPane(1);
        }

        private void btZoomInStep_Click(object sender, EventArgs e)
        {
            ZoomStep(-4);
        }

        private void btZoomOutStep_Click(object sender, EventArgs e)
        {
            ZoomStep(2);
        }

        private void cbAutoYZoom_CheckedChanged(object sender, EventArgs e)
        {
            // Checkbox events raised while the settings are being loaded are ignored here and in
            // the other handlers.
            if (!_settingsLoaded)
                return;
            AppSettings.Instance.User.PeakDetailAutoYZoom = cbAutoYZoom.Checked;
            if (AppSettings.Instance.User.PeakDetailAutoYZoom)
            {
                ZoomOutY();
            }
        }

        public static void ShowSpectrum(double x1, double x2)
        {
            if (_instance == null || _instance.IsDisposed)
                return;

            // Resets to one empty pane at once. The actual plot is made on the next timer tick
            // through the Synchronize button.
            _instance.AddPlotAndGrid(1);
            _instance._startX = x1;
            _instance._endX = x2;
            _instance.timerUpdate.Start();
        }


        private void btSynchronize_Click(object sender, EventArgs e)
        {
            Synchronize();
        }

        private void Synchronize(bool searchByButton = false)
        {
            using (new HourGlass())
            {
                // A stored time range takes priority over the peak selection. PeakSelectionChanged
                // and PlotPeaks reset both ends to zero, so the selection path is used until the
                // next range arrives.
                if (_startX > 0 && _endX > 0)
                {
                    PlotRangeSpectrum(searchByButton);
                }
                else
                {
                    var peaks = _batch.PeakList.Selection.Where(p => p.HasSpectrum).ToList();
                    if (peaks.Count == 1)
                    {
                        if (peaks.Any(p => !p.Chromatogram.Sample.IsReferenceSample))
                        {
                            var referencePeak = !cbShowReference.Checked ? null :
                                peaks.First().Lineup?.Peaks.FirstOrDefault(p => p.Chromatogram.Sample.IsReferenceSample && p.HasSpectrum);
                            if (referencePeak != null)
                            {
                                peaks.Insert(0, referencePeak);
                            }
                        }
                    }

                    PlotPeaks(peaks);
                }
                LoadGridSettings();
            }

            _librarySpectrumPlot.Invalidate();
        }

        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            timerUpdate.Stop();
            // Calling the button keeps one code path for both automatic and manual updates.
            // Stopping the timer first makes every start lead to a single refresh.
            btSynchronize.PerformClick();
        }

        private void cbShowReference_CheckedChanged(object sender, EventArgs e)
        {
            if (!_settingsLoaded)
                return;
            AppSettings.Instance.User.PeakDetailShowReference = cbShowReference.Checked;
            timerUpdate.Start();
        }

        private void cbAutoSynchronize_CheckedChanged(object sender, EventArgs e)
        {
            if (!_settingsLoaded)
                return;
            AppSettings.Instance.User.PeakDetailAutoSynchronize = cbAutoSynchronize.Checked;
            if (cbAutoSynchronize.Checked)
            {
                timerUpdate.Start();
            }
        }

        private int GetComboBoxVisiblePanesCount()
        {
            // Keeps the pane count in the range 1..10 even when nothing is selected in the combo,
            // where SelectedIndex is -1.
            return Math.Min(Math.Max(cbxVisiblePanesCount.SelectedIndex + 1, 1), 10);
        }

        private void cbxVisiblePanesCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveSettings();
            SetVisiblePaneCount();
            spectrumPlot.Invalidate();
        }

        private void SetVisiblePaneCount()
        {
            var visible = GetComboBoxVisiblePanesCount();

            scrollBar.Minimum = 1;
            // The value is clamped to the last valid position before Maximum is lowered, so the
            // scroll bar never rejects a value that is out of range.
            scrollBar.Value = Math.Max(1, Math.Min(scrollBar.Value, _plotAndGrid.Count - visible + 1));
            // Maximum is the last valid first-pane position, and with LargeChange 1 every position
            // can be reached. For example, 8 panes with 3 visible give Maximum 6.
            scrollBar.Maximum = Math.Max(1, _plotAndGrid.Count - visible + 1);
            scrollBar.LargeChange = 1;

            ShowPlotAndGrids();
        }

        private void scrollBar_ValueChanged(object sender, EventArgs e)
        {
            ShowPlotAndGrids();
            spectrumPlot.Invalidate();
        }

        private void timerSaveGrid_Tick(object sender, EventArgs e)
        {
            // Only the focused grid is used as the reference. Its horizontal scroll position is
            // copied to all grids, and a layout change is saved and reapplied to the others.
            if (!(ActiveControl is Grid.Grid grid))
                return;

            if (_lastGridHScrollValue != grid.HScrollBar.Value)
            {
                _lastGridHScrollValue = grid.HScrollBar.Value;
                _plotAndGrid.ForEach(u => u.Grid.HScrollBar.Value = _lastGridHScrollValue);
            }

            if (!string.Equals(_lastGridLayout, grid.LayoutObject.Text, StringComparison.OrdinalIgnoreCase))
            {
                SaveGridSettings(grid);
                _lastGridLayout = grid.LayoutObject.Text;
                LoadGridSettings();
            }
        }

        private void timerResumeLayout_Tick(object sender, EventArgs e)
        {
            timerResumeLayout.Stop();
            tlLibraryResult.Show();
        }

        private void btSearch_Click(object sender, EventArgs e)
        {
            Synchronize(true);
        }

        private void spectrumPlot_MouseClick(object sender, MouseEventArgs e)
        {
            // Panes made in AddPlotAndGrid carry their PlotAndGrid in Tag. An Rt of 0 means a peak
            // pane, which has no scan time to jump to.
            if (!(spectrumPlot.MouseDownPane.Tag is PlotAndGrid plotAndGrid))
                return;
            if (plotAndGrid.Rt == 0)
                return;
            _batch.SetCurrentRt(this, plotAndGrid.Rt);
        }

        private void cbShowLibrarySpectrum_CheckedChanged(object sender, EventArgs e)
        {
            if (!_settingsLoaded)
                return;
            AppSettings.Instance.User.PeakDetailShowLibrarySpectrum = cbShowLibrarySpectrum.Checked;
            UpdateLibrarySpectrumVisibility();
        }

        private void UpdateLibrarySpectrumVisibility()
        {
            panelLibrary.Visible = cbShowLibrarySpectrum.Checked;
        }

        private void UpdateLibrarySpectrum(Hit hit)
        {
            if (hit == null || hit.LibEntry == null)
            {
                _librarySpectrumPlot.Clear();
                _librarySpectrumPlot.Invalidate();
                return;
            }
            UpdateLibrarySpectrumInternal(hit.Name, hit.Match, hit.LibEntry.SpectrumPoints);
        }

        private void UpdateLibrarySpectrumFromEntry(LibEntryValues entry)
        {
            if (entry == null || string.IsNullOrEmpty(entry.SpectrumBase64))
            {
                _librarySpectrumPlot.Clear();
                _librarySpectrumPlot.Invalidate();
                return;
            }
            var spectrumPoints = new SpectrumPoints(entry.SpectrumBase64);
            UpdateLibrarySpectrumInternal(entry.CompoundName, entry.Match, spectrumPoints);
        }

        private void UpdateLibrarySpectrumInternal(string name, int match, SpectrumPoints spectrumPoints)
        {
            var plot = _librarySpectrumPlot;
            plot.Clear();
            
            plot.MasterPane.InnerPaneGap = 0;
            plot.MasterPane.Margin.All = 0;

            plot.MasterPane.PaneList.Clear();
            var pane = new PlotPane(_batch, 10);
            plot.InitPane(pane, 10);
            plot.MasterPane.PaneList.Add(pane);
            // SetLayout needs a Graphics object for measuring, so one is created from the form
            // just for this call and disposed afterwards.
            using (Graphics g = this.CreateGraphics())
            {
                plot.MasterPane.SetLayout(g, 1, 1);
            }
            plot.InitPaneObjects();
            pane.Title.IsVisible = true;
            pane.Title.FontSpec.Size = 11f;
            pane.XAxis.Title.IsVisible = true;
            pane.YAxis.Title.Text = null;
            pane.Legend.IsVisible = false;

            var xArray = spectrumPoints.NormPoints.Select(p => p.X).ToArray();
            var yArray = spectrumPoints.NormPoints.Select(p => p.Y).ToArray();
            pane.AddStick("Library", xArray, yArray, Color.Red);
            plot.AddCurvePointLabels(pane, 0);
            
            pane.Title.Text = $"{name} (Match: {match})";
            
            var dr = plot.GetDataMinMax(pane, DataRange.Full, DataRange.ZeroAndEmpty);
            dr.X1 -= 5;
            dr.Y1 = 0;
            dr.X2 += 5;
            dr.Y2 = Math.Min(1200, dr.Y2 + dr.Height * 0.15);
            plot.SetScaleRect(pane, dr, AxisSelection.X | AxisSelection.Y);
            
            // After the library spectrum changes, the shared data bounds change too. All panes get
            // new limits and are zoomed out together so the spectra line up.
            SetScaleLimits(pane);
            foreach (var p in _plotAndGrid)
            {
                SetScaleLimits(p.Pane);
            }
            ZoomOut();
            
            plot.AxisChange();
            plot.Invalidate();
        }

        private void splitterLibrarySpectrum_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (!_settingsLoaded)
                return;
            AppSettings.Instance.User.PeakDetailLibrarySpectrumHeight = panelLibrary.Height;
        }
        
        private void panelPlot_Resize(object sender, EventArgs e)
        {
            if (_librarySpectrumPlot == null) return;
            // The library plot is docked left and ends where the scroll bar begins, so it lines up
            // with the spectrum panes beneath it.
            _librarySpectrumPlot.Width = scrollBar.Left;
        }
    }
}
