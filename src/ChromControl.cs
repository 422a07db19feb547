using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MoreLinq;

namespace UnknownProcessor
{
    /// <summary>
    /// The chromatogram view: the stacked panes of ChromPlot with a scroll bar for the panes and
    /// the jobs the chromatogram window runs on the batch's selected peaks.
    /// </summary>
    public class ChromControl : UserControl
    {
        private Batch _batch;

        public ToolStripMenuItem tsmiSetWellKnownCompound;

        public ChromControl()
        {
            PanesScrollBar = new VScrollBar { Dock = DockStyle.Right };
            PanesScrollBar.Scroll += (sender, e) => ScrollToPane(PanesScrollBar.Value);
            Plot = new ChromPlot(PanesScrollBar) { Dock = DockStyle.Fill };
            Plot.MouseWheel += (sender, e) => OnMouseWheel(e);

            tsmiSetWellKnownCompound = new ToolStripMenuItem("Set well-known compound...");
            var menu = new ContextMenuStrip();
            menu.Items.Add(tsmiSetWellKnownCompound);
            menu.Items.Add("Show spectrum", null, (sender, e) => ShowSpectrumRequested?.Invoke(this, EventArgs.Empty));
            menu.Items.Add("Review hit", null, (sender, e) => ReviewHit?.Invoke(this, EventArgs.Empty));
            menu.Opening += (sender, e) => MouseAtContextMenuOpening = Cursor.Position;
            Plot.ContextMenuStrip = menu;

            Controls.Add(Plot);
            Controls.Add(PanesScrollBar);
        }

        public ChromPlot Plot { get; }

        public ScrollBar PanesScrollBar { get; }

        /// <summary>
        /// The screen position of the mouse when the context menu opened.
        /// </summary>
        public Point MouseAtContextMenuOpening { get; private set; }

        public event EventHandler ReviewHit;
        public event EventHandler ShowSpectrumRequested;

        public int VisiblePaneCount
        {
            get => Plot.VisiblePaneCount;
            set => Plot.VisiblePaneCount = value;
        }

        public void Init(Batch batch)
        {
            _batch = batch;
            Plot.Init(batch);
            _batch.PeakList.OnSelectionChanged += PeakSelectionChanged;
            _batch.PeakList.OnCurrentChanged += PeakCurrentChanged;
            _batch.PeakList.OnListModified += UpdatePeaks;
            _batch.PeakList.OnItemModified += UpdatePeaks;
            _batch.SampleList.OnCurrentChanged += SampleCurrentChanged;
            _batch.SampleList.OnListModified += UpdateVisiblePanes;
            _batch.QuantResultsChanged += UpdatePeaks;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _batch != null)
            {
                _batch.PeakList.OnSelectionChanged -= PeakSelectionChanged;
                _batch.PeakList.OnCurrentChanged -= PeakCurrentChanged;
                _batch.PeakList.OnListModified -= UpdatePeaks;
                _batch.PeakList.OnItemModified -= UpdatePeaks;
                _batch.SampleList.OnCurrentChanged -= SampleCurrentChanged;
                _batch.SampleList.OnListModified -= UpdateVisiblePanes;
                _batch.QuantResultsChanged -= UpdatePeaks;
            }
            base.Dispose(disposing);
        }

        public void PeakSelectionChanged() => UpdatePeaks();

        public void PeakCurrentChanged() => UpdatePeaks();

        /// <summary>
        /// Scrolls the first pane of the current sample into view.
        /// </summary>
        public void SampleCurrentChanged()
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action)SampleCurrentChanged);
                return;
            }
            var index = Plot.Panes.FindIndex(p => p.Chromatogram.Sample == _batch.SampleList.Current);
            var frozen = Plot.GetFrozenPaneCount();
            if (index < frozen || Plot.MasterPane.PaneList.Contains(Plot.Panes[index]))
                return;
            ScrollToPane(index - frozen);
        }

        public void ScrollToPane(int firstPane) => Plot.ScrollToPane(firstPane);

        public void ZoomOutY() => Plot.ZoomOutY();

        public void ZoomOutAll() => Plot.ZoomOutAll();

        public void YScaleForAll() => Plot.YScaleForAll();

        /// <summary>
        /// A negative step zooms in and a positive one out around the center: the range grows by
        /// 2/step of its width, so -4 halves it and 2 doubles it.
        /// </summary>
        public void ZoomStep(int step)
        {
            var pane = Plot.Panes.FirstOrDefault();
            if (pane == null || step == 0)
                return;
            var rect = pane.GetScaleRect();
            var width = rect.Width;
            Plot.SetXRange(rect.X1 - width / step, rect.X2 + width / step);
            Plot.AfterXChange();
        }

        /// <summary>
        /// Moves the range by a quarter of its width per step; the range stops at the ends of the
        /// data.
        /// </summary>
        public void ScrollX(int steps)
        {
            var pane = Plot.Panes.FirstOrDefault();
            if (pane == null)
                return;
            var rect = pane.GetScaleRect();
            rect.Offset(steps * rect.Width / 4, 0);
            Plot.SetXRange(rect.X1, rect.X2);
            Plot.AfterXChange();
        }

        /// <summary>
        /// With the setting on, the selection box of the current pane is shown in every pane;
        /// with it off, only in the current pane.
        /// </summary>
        public void SelectionForAllPanes()
        {
            var source = Plot.GetCurrentPane() ?? Plot.Panes.FirstOrDefault();
            if (source == null)
                return;
            var forAll = AppSettings.Instance.User.ChromatogramSelectionBoxForAll;
            foreach (var pane in Plot.Panes.Where(p => p != source))
            {
                pane.SelectionTool.DataRect = source.SelectionTool.DataRect;
                pane.SelectionTool.IsVisible = forAll && source.SelectionTool.IsVisible;
            }
            Plot.Invalidate();
        }

        public void UpdatePeakLabels() => UpdatePeaks();

        public void UpdateVisiblePanes()
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action)UpdateVisiblePanes);
                return;
            }
            Plot.Rebuild();
        }

        /// <summary>
        /// Reads the FID signals again, after the FID alignment was switched.
        /// </summary>
        public void ReloadFidSignals() => Plot.Rebuild();

        /// <summary>
        /// Also called by batch events, which may come from a worker thread.
        /// </summary>
        public void UpdatePeaks()
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action)UpdatePeaks);
                return;
            }
            Plot.Panes.ForEach(p => p.UpdatePeaks());
            Plot.Invalidate();
        }

        public DataRect GetDragRectangle() => Plot.DragRect;

        /// <summary>
        /// True when the mouse is over a pane whose selection box is shown and holds the mouse's
        /// retention time.
        /// </summary>
        public bool IsMouseInSelection()
        {
            var location = Plot.PointToClient(Cursor.Position);
            if (!(Plot.MasterPane.FindChartRect(location) is ChromPane pane) || !pane.SelectionTool.IsVisible)
                return false;
            pane.ReverseTransform(location, out var rt, out _);
            var rect = pane.SelectionTool.DataRect;
            return rect.X1 <= rt && rt <= rect.X2;
        }

        public void SearchSpectra()
        {
            var peaks = _batch.PeakList.Selection.Where(p => p != null).ToArray();
            if (peaks.Length == 0)
                return;
            var form = new FormProgress
            {
                Maximum = peaks.Length + 1,
                Value = 1,
                Description = "Searching libraries"
            };
            Analyzer.SearchPeaksAsync(form, peaks);
            form.ShowDialog(FindForm());
            UpdatePeaks();
        }

        /// <summary>
        /// Deconvolutes the TIC peaks inside the selection box of each sample that shows one.
        /// </summary>
        public void Deconvolute() => InSelectedRanges(ChromatogramType.TotalIonChromatogram, (c, range) => new Analyzer(c.Sample).DeconvoluteRange(range));

        /// <summary>
        /// Integrates again the range of the selection box in each pane that shows one.
        /// </summary>
        public void Integrate() => InSelectedRanges(null, (c, range) => new Analyzer(c.Sample).IntegrateRange(c, range));

        private void InSelectedRanges(ChromatogramType? type, Action<Chromatogram, DataRange> job)
        {
            var panes = Plot.Panes.Where(p => p.SelectionTool.IsVisible && (type == null || p.Chromatogram.ChromatogramType == type)).ToList();
            if (panes.Count == 0)
                return;
            var before = _batch.PeakList.ToList();
            using (new Utils.HourGlass())
            {
                foreach (var pane in panes)
                {
                    var rect = pane.SelectionTool.DataRect;
                    job(pane.Chromatogram, new DataRange(pane.ToRt(rect.X1), pane.ToRt(rect.X2)));
                }
            }
            AfterNewPeaks(_batch.PeakList.Except(before).ToList());
            _batch.PeakList.SetListModified();
            UpdatePeaks();
        }

        /// <summary>
        /// Peaks made in the view are searched and lined up as the method's automatic steps say.
        /// </summary>
        internal void AfterNewPeaks(List<Peak> peaks)
        {
            // New peaks pair with the other detector's peak of their compound, as after an integration.
            peaks.Select(p => p.Chromatogram.Sample).Distinct().ToList().ForEach(s => s.CorrelatePeaks());
            var extraction = AppSettings.Instance.CurrentMethod.SpectrumExtraction;
            var searchable = peaks.Where(p => p.HasSpectrum).ToArray();
            if (extraction.AutomaticLibrarySearch && searchable.Length > 0)
            {
                var form = new FormProgress { Maximum = searchable.Length + 1, Value = 1, Description = "Searching libraries" };
                Analyzer.SearchPeaksAsync(form, searchable);
                form.ShowDialog(FindForm());
            }
            if (extraction.AutomaticLineup && peaks.Count > 0)
            {
                Liner.Execute(FindForm(), _batch);
                _batch.RecalculateLineupColor();
            }
        }

        public void MergeSelectedPeaks()
        {
            PeakMergeService.MergeSelectedPeaks(FindForm(), _batch.PeakList.Selection.ToList());
            UpdatePeaks();
        }

        public void DeleteSelectedPeaks()
        {
            _batch.PeakList.Selection.Where(p => p != null).ToList().ForEach(p => p.Delete());
            UpdatePeaks();
        }

        /// <summary>
        /// The hit information of the highest selected peak of each lineup is copied to every
        /// peak of that lineup.
        /// </summary>
        public void AcceptHitInfoForAllInLine()
        {
            _batch.PeakList.Selection
                .Where(p => p?.Lineup != null)
                .OrderByDescending(p => p.Height)
                .DistinctBy(p => p.Lineup)
                .ForEach(mainPeak => mainPeak.Lineup.Peaks.ForEach(p => p.CopyHitInfoFrom(mainPeak)));
            UpdatePeaks();
        }

        public void StatusExclude() => SetStatus(p => p.ReportCalculation = ReportCalculation.Exclude);
        public void StatusReport() => SetStatus(p => p.ReportCalculation = ReportCalculation.Report);
        public void StatusHighlight() => SetStatus(p => p.ReportCalculation = ReportCalculation.Highlight);
        public void StatusUnknown() => SetStatus(p => p.ReviewStatus = ReviewStatus.Unknown);
        public void StatusTentative() => SetStatus(p => p.ReviewStatus = ReviewStatus.Tentative);
        public void StatusApproved() => SetStatus(p => p.ReviewStatus = ReviewStatus.Approved);
        public void StatusFullyApproved() => SetStatus(p => p.ReviewStatus = ReviewStatus.FullyApproved);
        public void StatusNone() => SetStatus(p => p.ReviewStatus = ReviewStatus.None);

        private void SetStatus(Action<Peak> set)
        {
            _batch.PeakList.Selection.Where(p => p != null).ToList().ForEach(set);
            _batch.PeakList.SetItemModified();
            UpdatePeaks();
        }

        /// <summary>
        /// Makes the next (direction 1) or previous (-1) peak of the current peak's chromatogram
        /// current and centers it; with extend the selection keeps the peaks selected so far.
        /// </summary>
        public void NavigateToPeak(int direction, bool extend)
        {
            var current = _batch.PeakList.Current;
            var chromatogram = current?.Chromatogram ?? Plot.GetCurrentPane()?.Chromatogram ?? Plot.Panes.FirstOrDefault()?.Chromatogram;
            if (chromatogram == null)
                return;
            var peaks = chromatogram.Peaks.OrderBy(p => p.Rt).ToList();
            var next = current == null
                ? peaks.FirstOrDefault()
                : direction > 0 ? peaks.FirstOrDefault(p => p.Rt > current.Rt) : peaks.LastOrDefault(p => p.Rt < current.Rt);
            if (next == null)
                return;
            _batch.PeakList.SetSelection(extend ? _batch.PeakList.Selection.Concat(new[] { next }).ToList() : new[] { next }.ToList());
            _batch.PeakList.Current = next;
            Plot.ScrollRtInCenter(next.Rt);
        }

        public void CopyToClipboard() => Plot.Copy(false);
    }
}
