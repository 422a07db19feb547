/*
 * Edits a retention-index calibration list held in _riCal, showing it as grid rows and as two
 * plotted curves of retention time against RI, one for TIC/MS and one for FID. The constructor
 * reads the list from the method's calibration file, hooks up grid events, fills the grid and
 * draws the plot. Edits set Modified, whose setter starts a timer that redraws the plot once on
 * its next tick. Loading from a sample, reloading from the method and closing all ask first to
 * save a modified list. Other buttons fill the list from a sample's peaks, re-fit its retention
 * times to the current sample, or write it to the method file or into selected samples' data
 * files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MoreLinq;
using TenTec.Windows.iGridLib;
using UnknownProcessor.Extensions;
using ZedGraph;
using DialogResult = System.Windows.Forms.DialogResult;

namespace UnknownProcessor
{
    /// <inheritdoc />
    public partial class FormRiCal : FormWithSettings
    {
        /// <summary>
        /// Shared form reused by ShowInstance; a new one is built when it is null or disposed.
        /// </summary>
        private static FormRiCal _instance;

        private readonly Batch _batch;
        /// <summary>
        /// Methods change this list and then refill the grid from it with SetItems, so the grid
        /// rows and the list hold the same RiCalRow objects.
        /// </summary>
        private RiCal _riCal;

        public FormRiCal(Batch batch)
        {
            _batch = batch;
            _riCal = new RiCal();
            // The list is filled before the controls exist; the grid is loaded from it at the end
            // of the constructor.
            _riCal.ReadFromFile(AppSettingsCore.AppPaths.RiCalFileName);

            InitializeComponent();
            this.grid.CurCellChanged += GridOnCurCellChanged;
            this.grid.CellDynamicFormatting += GridOnCellDynamicFormatting;
            this.grid.AfterCommitEdit += GridOnAfterCommitEdit;
            this.grid.AfterCommitWithoutEdit += AfterCommitWithoutEdit;
            // Later code finds columns by the keys RtFid and RtMs.
            this.grid.SetupColumns<RiCalRow>();

            this.Text = "RI Calibration - Current method " + AppSettings.Instance.CurrentMethod.MethodName;

            plot.GraphPane.YAxis.Title.Text = "Retention Index";
            plot.GraphPane.XAxis.Title.Text = "Retention Time [min]";
            plot.InitPaneObjects();
            // Clicking a plotted point selects its row in the grid.
            plot.Click += PlotOnClick;

            // LoadGridFromCalList sets Modified, which also starts the timer, so a second redraw
            // follows on its tick.
            LoadGridFromCalList();
            UpdatePlot();
        }

        /// <summary>
        /// A commit with no change redraws the plot but leaves the list marked clean.
        /// </summary>
        private void AfterCommitWithoutEdit(object sender, EventArgs e)
        {
            UpdatePlot();
        }

        /// <summary>
        /// A real edit marks the list dirty; the setter also queues a redraw by timer.
        /// </summary>
        private void GridOnAfterCommitEdit(object sender, iGAfterCommitEditEventArgs e)
        {
            Modified = true;
            UpdatePlot();
        }

        private void PlotOnClick(object sender, EventArgs args)
        {
            // Click gives no position, so the current mouse position is converted to plot
            // coordinates.
            var pos = plot.PointToClient(Control.MousePosition);
            plot.GraphPane.FindNearestPoint(pos, out var curve, out var index);
            if ((curve == null) || (index < 0))
                return;
            // UpdatePlot stores the source RiCalRow in each point's Tag.
            if (!(curve.Points[index].Tag is RiCalRow clicked))
                return;

            // sloppy matching!!!
            clicked = _riCal.FirstOrDefault(r => Math.Abs(r.Ri - clicked.Ri) < 0.1);

            // select in gridview
            for (int i = 0; i < grid.Rows.Count; i++)
            {
                // Rows without an RiCalRow tag are skipped.
                if (!(grid.Rows[i].Tag is RiCalRow r))
                    continue;
                // Rows are matched by their string form; when clicked is null no row has a null
                // string, so nothing is selected.
                if (r.ToString() != clicked?.ToString())
                    continue;
                // The selection is cleared on each match, so if several rows have the same string
                // form only the last of them stays selected and current.
                grid.PerformAction(iGActions.ClearSelections);
                grid.CurRow = grid.Rows[i];
                grid.SelectRow(i);
            }
        }


        #region Form stuff

        /// <summary>
        /// In dialog mode the form is shown modally and then disposed, so the next call builds a
        /// fresh form that re-reads the method file; otherwise the existing instance is reused.
        /// </summary>
        public static void ShowInstance(Batch batch, bool dialog = false)
        {
            if (_instance == null || _instance.IsDisposed)
                _instance = new FormRiCal(batch);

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

        private bool _modified;

        /// <summary>
        /// Setting either value starts the redraw timer, so the plot updates shortly after, not at
        /// once.
        /// </summary>
        public bool Modified
        {
            get => _modified;
            set
            {
                _modified = value;
                timerUpdatePlot.Start();
            }
        }

        /// <summary>
        /// Guards SaveSettings so the ValueChanged raised while controls are set up does not
        /// overwrite the stored RT window with the designer's initial value.
        /// </summary>
        private bool _settingsLoaded;

        private void GridOnCellDynamicFormatting(object sender, iGCellDynamicFormattingEventArgs e)
        {
            // Colors the RtFid column blue, the same color as the FID curve.
            if (grid.Cols[e.ColIndex].Key == "RtFid")
                e.ForeColor = Color.Blue;
        }

        #endregion

        #region Plot
        /// <summary>
        /// Builds both curves from the grid's items, not from _riCal. A row is plotted only when
        /// its Ri and that detector's RT are positive, and points are joined in RI order. For
        /// example, a row with Ri 1000, RtMs 5.2 and RtFid 0 appears only on the TIC curve.
        /// </summary>
        private void UpdatePlot()
        {
            // Only curves are cleared; the highlight markers in GraphObjList are kept.
            plot.GraphPane.CurveList.Clear();

            var lineItemMs = new LineItem($"{ChromatogramType.TotalIonChromatogram}");
            lineItemMs.Line.Color = Color.Black;
            lineItemMs.Symbol = new Symbol(SymbolType.Circle, Color.Black);
            foreach (var point in grid.GetItems<RiCalRow>().Where(c => c.Ri > 0 && c.RtMs > 0).OrderBy(c => c.Ri))
            {
                var xy = new PointPair
                {
                    X = point.RtMs,
                    Y = point.Ri,
                    Tag = point
                };
                lineItemMs.AddPoint(xy);
            }
            plot.GraphPane.CurveList.Add(lineItemMs);

            var lineItemFid = new LineItem($"{ChromatogramType.FlameIonizationDetector}");
            lineItemFid.Line.Color = Color.Blue;
            lineItemFid.Symbol = new Symbol(SymbolType.Circle, Color.Blue);
            foreach (var point in grid.GetItems<RiCalRow>().Where(c => c.Ri > 0 && c.RtFid > 0).OrderBy(c => c.Ri))
            {
                var xy = new PointPair
                {
                    X = point.RtFid,
                    Y = point.Ri,
                    Tag = point
                };
                lineItemFid.AddPoint(xy);
            }
            plot.GraphPane.CurveList.Add(lineItemFid);

            // Keeps the axis span at least 0.5 minutes wide in X and 100 RI units in Y, which stops a
            // single point or identical values from giving a zero-width scale.
            plot.MinDataSize = new DataSize(0.5, 100);

            // The data range is padded by 50 RI and 1 minute on each side, so RI 1000 to 2000 and
            // RT 5 to 20 give limits of 950 to 2050 and 4 to 21.
            var bounds = plot.GetDataMinMax(plot.GraphPane, DataRange.Full, DataRange.ZeroAndEmpty);
            bounds.Y1 -= 50;
            bounds.Y2 += 50;
            bounds.X1 -= 1;
            bounds.X2 += 1;
            plot.ScaleLimits[plot.GraphPane] = bounds;
            plot.SetScaleRect(bounds, AxisSelection.Both);
            plot.AxisChange();
            plot.Invalidate();
        }
        #endregion

        /// <summary>
        /// Clears Modified, so callers that changed the data must set it again afterwards.
        /// </summary>
        public void LoadGridFromCalList()
        {
            grid.SetItems(_riCal);
            Modified = false;
        }

        #region Form handling

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadSettings();
            splitContainer.SplitterDistance = AppSettings.Instance.User.FormRiCalGridWidth;
        }

        /// <summary>
        /// The splitter width and RT window are saved each time the form loses focus.
        /// </summary>
        protected override void OnDeactivate(EventArgs e)
        {
            AppSettings.Instance.User.FormRiCalGridWidth = splitContainer.SplitterDistance;
            SaveSettings();
            base.OnDeactivate(e);
        }

        private void LoadSettings()
        {
            // Assigning Value raises ValueChanged; SaveSettings returns early because
            // _settingsLoaded is still false here.
            nupRtWindow.Value = (decimal)AppSettings.Instance.User.RiCalibrationRtWindow;
            _settingsLoaded = true;
        }

        private void SaveSettings()
        {
            if (!_settingsLoaded)
                return;

            AppSettings.Instance.User.RiCalibrationRtWindow = (double)nupRtWindow.Value;
        }
        #endregion

        #region Controls event handling

        /// <summary>
        /// Reading the sample's data file replaces the list, so unsaved edits are offered for
        /// saving first; Cancel stops the load.
        /// </summary>
        private void btLoadFromCurrentSample_Click(object sender, EventArgs e)
        {
            if (AskToSaveListIfDirty() == DialogResult.Cancel)
                return;

            var sample = _batch.SampleList.Current;
            if (sample == null)
                return;

            _riCal.ReadFromDataFile(sample.DataFile);
            LoadGridFromCalList();
            UpdatePlot();
        }


        private void btAddRow_Click(object sender, EventArgs e)
        {
            // A blank row has zero RI and RTs, so it is not plotted until Ri and an RT are filled
            // in.
            var riCalItem = new RiCalRow(null, null, 0, 0, 0);
            _riCal.Add(riCalItem);
            // Added to both the list and the grid directly, so no reload is needed.
            grid.Add(riCalItem);
            UpdatePlot();
        }

        private void btDeleteRow_Click(object sender, EventArgs e)
        {
            // Rows are removed from the list and the grid is then refilled from it.
            grid.GetSelectedItems<RiCalRow>().ForEach(c => _riCal.Remove(c));
            grid.SetItems(_riCal);
            Modified = true;
            UpdatePlot();
        }

        /// <summary>
        /// Returns No when there is nothing to save, so callers go ahead. Yes writes the method
        /// file first. Any answer other than Yes or No counts as Cancel.
        /// </summary>
        private DialogResult AskToSaveListIfDirty()
        {
            if (!Modified)
                return DialogResult.No;

            var dr = Utils.MessageBoxEx.Show(this, "List was modified, save?",
                this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            switch (dr)
            {
                case DialogResult.Yes:
                    _riCal.WriteToFile(AppSettingsCore.AppPaths.RiCalFileName);
                    return DialogResult.Yes;
                case DialogResult.No:
                    return DialogResult.No;
                default:
                    return DialogResult.Cancel;
            }
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FormRiCal_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is stopped only when the user cancels the save prompt.
            e.Cancel = (AskToSaveListIfDirty() == DialogResult.Cancel);
        }

        /// <summary>
        /// Each change is stored at once, and the calibration button reads the window from the
        /// settings.
        /// </summary>
        private void nupRtWindow_ValueChanged(object sender, EventArgs e)
        {
            SaveSettings();
        }

        /// <summary>
        /// For each row and detector with a positive RT, picks the peak with the highest response
        /// whose RT is within half the RT window of the old RT. With a window of 0.2 and an old RT
        /// of 10.0, peaks from 9.9 to 10.1 are candidates. When no peak qualifies the RT is set to
        /// 0, which drops that point from the plot.
        /// </summary>
        private void btCalibrateWithSampleRt_Click(object sender, EventArgs e)
        {
            var sample = _batch.SampleList.Current;
            if (sample == null)
                return;

            UpdateHeader(sample, _riCal);

            foreach (var calRow in _riCal)
            {
                foreach (var type in new[] {ChromatogramType.TotalIonChromatogram, ChromatogramType.FlameIonizationDetector})
                {
                    var rt = calRow.GetRt(type);
                    if (rt <= 0)
                        continue;
                    // If the sample has no chromatogram of this type, the row's RT is left
                    // unchanged.
                    if (!sample.Chromatograms.TryGetValue(type, out var chrom))
                        continue;

                    Peak peak = null;
                    if(chrom != null)
                    {
                        peak = chrom.Peaks
                        .Where(p => Math.Abs(p.Rt - rt) <= AppSettings.Instance.User.RiCalibrationRtWindow / 2)
                        .OrderByDescending(p => p.Response)
                        .FirstOrDefault();
                    }
                    
                    calRow.SetRt(type, peak?.Rt ?? 0);
                }
            }
            _riCal.UpdateCalPoints();
            LoadGridFromCalList();
            UpdatePlot();
            grid.Invalidate(true);
            // Set after LoadGridFromCalList, because that call clears the flag.
            Modified = true;
        }

        /// <summary>
        /// Copies the sample's acquisition time, column phase, instrument and data file name into
        /// the list's header fields.
        /// </summary>
        private void UpdateHeader(Sample sample, RiCal riCal)
        {
            riCal.SourceAcqDateTime = sample.AcqDateTime;
            riCal.SourceColumnPhase = sample.ColumnPhase.ToString();
            riCal.SourceInstrument = sample.Instrument;
            riCal.SourceDataFile = sample.DataFile.FullDotDFileName;
        }

        /// <summary>
        /// Clears the list and pairs FID and TIC peaks by their rank in RT order, so row i gets the
        /// i-th peak of each. Where both exist, the TIC peak's name, RI and CAS overwrite the FID
        /// ones. With 3 FID and 5 TIC peaks there are 5 rows, and the last two have only RtMs.
        /// </summary>
        private void btImportFromSample_Click(object sender, EventArgs e)
        {
            var sample = _batch.SampleList.Current;
            if (sample == null)
                return;

            _riCal.Clear();
            UpdateHeader(sample, _riCal);

            // A missing FID or TIC chromatogram gives a null array, which counts as zero peaks.
            var fidPeaks = sample.Fid?.Peaks.OrderBy(p => p.Rt).ToArray();
            var ticPeaks = sample.Tic?.Peaks.OrderBy(p => p.Rt).ToArray();

            var n = Math.Max(fidPeaks?.Length ?? 0, ticPeaks?.Length ?? 0);
            for (int i = 0; i < n; i++)
            {
                var calItem = new RiCalRow(null, null, 0, 0, 0);
                _riCal.Add(calItem);
                if (i < (fidPeaks?.Length ?? 0))
                {
                    var peak = fidPeaks[i];
                    calItem.RtFid = peak.Rt;
                    calItem.Name = peak.Name;
                    // A peak with no library RI gets 0, which keeps its row off the plot.
                    calItem.Ri = peak.LibRi ?? 0;
                    calItem.Cas = peak.Cas;
                }
                if (i < (ticPeaks?.Length ?? 0))
                {
                    var peak = ticPeaks[i];
                    calItem.RtMs = peak.Rt;
                    calItem.Name = peak.Name;
                    calItem.Ri = peak.LibRi ?? 0;
                    calItem.Cas = peak.Cas;
                }

                // Set inside the loop, so a sample with no peaks leaves the flag as it was.
                Modified = true;
            }
            _riCal.UpdateCalPoints();
            grid.SetItems(_riCal);
            UpdatePlot();
            var colRtFid = grid.Cols["RtFid"];
            var colRtMs = grid.Cols["RtMs"];
            grid.SortColumn(colRtFid);
            grid.SortColumn(colRtMs);
        }

        /// <summary>
        /// Stopping first makes each start of the timer give a single delayed redraw.
        /// </summary>
        private void timerUpdatePlot_Tick(object sender, EventArgs e)
        {
            timerUpdatePlot.Stop();
            UpdatePlot();
        }

        /// <summary>
        /// Moves two markers to the current row's FID and TIC positions. Rows with Ri below 1, or
        /// with both RTs near zero, leave the markers where they were.
        /// </summary>
        private void GridOnCurCellChanged(object sender, EventArgs e)
        {
            var row = grid.GetCurrentItem<RiCalRow>();
            if (row == null)
                return;
            if (row.Ri < 1)
                return;
            if (row.RtFid < 0.001 && row.RtMs < 0.001)
                return;

            var ri = row.Ri;
            var rtFid = row.RtFid;
            var rtMs = row.RtMs;

            // Markers are looked up by their Tag string, created on first use and reused
            // afterwards.
            var objFid = (TextObj)plot.GraphPane.GraphObjList["HighlightFid"];
            if (objFid == null)
            {
                objFid = new TextObj("__", rtFid, ri)
                {
                    Tag = "HighlightFid",
                    ZOrder = ZOrder.E_BehindCurves,
                    FontSpec =
                    {
                        Border = {IsVisible = false},
                        Fill = {Color = Color.LightSkyBlue},
                    }
                };
                // Text color equals the fill color, so only a filled box shows, not the
                // underscores.
                objFid.FontSpec.FontColor = objFid.FontSpec.Fill.Color;
                objFid.Location.AlignH = AlignH.Center;
                objFid.Location.AlignV = AlignV.Center;
                objFid.IsClippedToChartRect = true;
                plot.GraphPane.GraphObjList.Add(objFid);
            }

            var objTic = (TextObj)plot.GraphPane.GraphObjList["HighlightTic"];
            if (objTic == null)
            {
                objTic = new TextObj("__", rtMs, ri)
                {
                    Tag = "HighlightTic",
                    ZOrder = ZOrder.E_BehindCurves,
                    FontSpec =
                    {
                        Border = {IsVisible = false},
                        Fill = {Color = Color.LightGray},
                    }
                };
                objTic.FontSpec.FontColor = objTic.FontSpec.Fill.Color;
                objTic.IsClippedToChartRect = true;
                plot.GraphPane.GraphObjList.Add(objTic);
            }
            // Positions are set on every call; a row with only an FID RT puts the TIC marker at x
            // = 0.
            objFid.Location.X = rtFid;
            objTic.Location.X = rtMs;
            objFid.Location.Y = ri;
            objTic.Location.Y = ri;

            plot.Invalidate();
        }

        private void btSaveToSelectedSamples_Click(object sender, EventArgs e)
        {
            /*
             * with each sample:
             * write to datafile, 
             * reload from datafile
             * calculate ri, 
             * correlate peaks
             */
            var n = 0;
            // Counts selected samples whose current calibration has valid MS or FID points, so a
            // single prompt covers all of them.
            var nExisting = _batch.SampleList.Selection.Count(s => s.RiCal.CalPointsMs.IsValid || s.RiCal.CalPointsFid.IsValid);
            if (nExisting > 0)
            {
                if (Utils.MessageBoxEx.Show(this, $"Selection contains {nExisting} sample(s) with valid RICal files, overwrite?", ProductName,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                    return;
            }
            
            foreach (var sample in _batch.SampleList.Selection)
            {
                n++;
                // Each sample's data file is overwritten and read back, so sample.RiCal holds the
                // written list before RI is recalculated and peaks are correlated.
                _riCal.WriteToDataFile(sample.DataFile, overWrite: true);
                sample.RiCal.ReadFromDataFile(sample.DataFile);
                sample.CalculateRi();
                sample.CorrelatePeaks();
            }
            // Both batch lists are flagged once, after all samples are processed.
            _batch.SampleList.SetItemModified();
            _batch.PeakList.SetItemModified();
            // Clearing the flag means closing afterwards will not prompt, although the method file
            // is not written here.
            Modified = false;
            grid.Invalidate(true);

            var msg = "RICal file saved";
            // n counts every selected sample, so with 3 selected the message says copied to 2
            // other samples.
            if (n > 1)
                msg += $" and copied to {n - 1} other samples";
            Utils.MessageBoxEx.Show(this, msg, ProductName,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Unsaved edits are offered for saving first, then the list is replaced by the method
        /// file's contents.
        /// </summary>
        private void btReloadFromMethod_Click(object sender, EventArgs e)
        {
            if (AskToSaveListIfDirty() == DialogResult.Cancel)
                return;

            _riCal.ReadFromFile(AppSettingsCore.AppPaths.RiCalFileName);
            LoadGridFromCalList();
            UpdatePlot();
        }

        private void btSaveToMethod_Click(object sender, EventArgs e)
        {
            // Writes the list to the method's calibration file without asking for confirmation.
            _riCal.WriteToFile(AppSettingsCore.AppPaths.RiCalFileName);
        }

        #endregion
    }
}
