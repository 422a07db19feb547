using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UnknownProcessor.ChromTools;
using ZedGraph;

namespace UnknownProcessor
{
    /// <summary>
    /// The panes of ChromControl: one per displayed chromatogram, panes of frozen samples first and
    /// always shown, the others VisiblePaneCount at a time from the scroll position. All panes
    /// share one retention-time range.
    /// </summary>
    public class ChromPlot : ZedGraphControl
    {
        private readonly ScrollBar _scrollBar;
        private Batch _batch;
        private int _visiblePaneCount = 10;
        private int _firstPane;
        private ChromTool _activeTool;
        private ChromPane _currentPane;
        private Point? _dragStart;
        private DataRect _dragRect = DataRect.Empty;

        public ChromPlot(ScrollBar scrollBar)
        {
            _scrollBar = scrollBar;
            IsEnableHPan = false;
            IsEnableVPan = false;
            IsEnableHZoom = false;
            IsEnableVZoom = false;
            IsEnableWheelZoom = false;
            IsShowContextMenu = false;
            MasterPane.PaneList.Clear();
            MasterPane.Margin.All = 2;
            MasterPane.InnerPaneGap = 2;
        }

        public List<ChromPane> Panes { get; } = new List<ChromPane>();

        public event EventHandler ActiveToolChanged;

        /// <summary>
        /// The tool the left mouse button works with; null in selection mode.
        /// </summary>
        public ChromTool ActiveTool
        {
            get => _activeTool;
            set
            {
                if (_activeTool == value)
                    return;
                _activeTool = value;
                ActiveToolChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal int VisiblePaneCount
        {
            get => _visiblePaneCount;
            set
            {
                _visiblePaneCount = Math.Max(1, value);
                if (_batch != null)
                    ScrollToPane(_firstPane);
            }
        }

        /// <summary>
        /// The rectangle of the last drag with the left button, DataRect.Empty before any.
        /// </summary>
        internal DataRect DragRect => _dragRect;

        internal void Init(Batch batch)
        {
            _batch = batch;
            Rebuild();
            ZoomOutAll();
            var user = AppSettings.Instance.User;
            if (user.ZoomXWidth > 0)
            {
                SetXRange(user.ZoomXStart, user.ZoomXStart + user.ZoomXWidth);
                AfterXChange();
            }
        }

        /// <summary>
        /// Makes the panes again from the displayed samples and the signal settings, keeping the
        /// retention-time range.
        /// </summary>
        internal void Rebuild()
        {
            var xRange = Panes.FirstOrDefault()?.GetScaleRect();
            var user = AppSettings.Instance.User;
            Panes.Clear();
            foreach (var sample in _batch.SampleList.Where(s => s.Display).OrderBy(s => !s.DisplayFrozen).ThenBy(s => s.DisplayOrder))
            {
                if (user.ChromatogramDisplayTic && sample.Tic != null)
                    Panes.Add(new ChromPane(sample.Tic));
                if (user.ChromatogramDisplayFid && sample.Fid != null)
                    Panes.Add(new ChromPane(sample.Fid));
            }
            _currentPane = null;
            if (xRange.HasValue)
                SetXRange(xRange.Value.X1, xRange.Value.X2);
            ZoomOutY();
            // The quant names hang from their apex or rise from it by the pane's height, so new panes place them again.
            Panes.ForEach(p => p.UpdatePeaks());
            ScrollToPane(_firstPane);
        }

        public int GetFrozenPaneCount() => Panes.Count(p => p.Chromatogram.Sample.DisplayFrozen);

        /// <summary>
        /// The pane of the last mouse press; it may no longer be one of Panes after they were made
        /// again.
        /// </summary>
        public ChromPane GetCurrentPane() => _currentPane;

        /// <summary>
        /// Shows the frozen panes and, below them, the other panes from firstPane on.
        /// </summary>
        public void ScrollToPane(int firstPane)
        {
            var frozen = GetFrozenPaneCount();
            var free = Math.Max(1, _visiblePaneCount - frozen);
            var scrollable = Panes.Count - frozen;
            _firstPane = Math.Max(0, Math.Min(firstPane, scrollable - free));
            _scrollBar.Minimum = 0;
            _scrollBar.Maximum = Math.Max(0, scrollable - 1);
            _scrollBar.LargeChange = free;
            _scrollBar.Value = Math.Min(_firstPane, _scrollBar.Maximum);

            MasterPane.PaneList.Clear();
            MasterPane.PaneList.AddRange(Panes.Take(frozen).Concat(Panes.Skip(frozen + _firstPane).Take(free)));
            using (var g = CreateGraphics())
            {
                MasterPane.SetLayout(g, PaneLayout.SingleColumn);
            }
            AxisChange();
            Invalidate();
        }

        public void ScrollRtInCenter(double rt)
        {
            var rect = Panes.FirstOrDefault()?.GetScaleRect();
            if (rect == null)
                return;
            SetXRange(rt - rect.Value.Width / 2, rt + rect.Value.Width / 2);
            AfterXChange();
        }

        public void HideNoneSelectedSamples()
        {
            _batch.SampleList.Where(s => !_batch.SampleList.Selection.Contains(s)).ToList().ForEach(s => s.Display = false);
            Rebuild();
        }

        public void HideSelectedSamples()
        {
            _batch.SampleList.Selection.ForEach(s => s.Display = false);
            Rebuild();
        }

        public void ShowAllSamples()
        {
            _batch.SampleList.ForEach(s => s.Display = true);
            Rebuild();
        }

        /// <summary>
        /// The retention-time range of all traces.
        /// </summary>
        internal DataRange DataXRange => Panes.Count == 0
            ? new DataRange(0, 1)
            : new DataRange(Panes.Min(p => p.DataXRange.Min), Panes.Max(p => p.DataXRange.Max));

        internal void SetXRange(double min, double max)
        {
            var data = DataXRange;
            var width = Math.Min(max - min, data.Size);
            min = Math.Max(data.Min, Math.Min(min, data.Max - width));
            Panes.ForEach(p => p.SetScaleRect(new DataRect(min, min + width, 0, 0), AxisSelection.X));
        }

        /// <summary>
        /// After the retention-time range changed: Y follows when auto Y zoom is on.
        /// </summary>
        internal void AfterXChange()
        {
            if (AppSettings.Instance.User.ChromatogramAutoYZoom)
                ZoomOutY();
            AxisChange();
            Invalidate();
        }

        /// <summary>
        /// Each pane's Y scale from zero to its highest point in the shown range.
        /// </summary>
        internal void ZoomOutY()
        {
            foreach (var pane in Panes)
                pane.SetScaleRect(new DataRect(0, 0, 0, YTop(pane)), AxisSelection.Y);
            AxisChange();
            Invalidate();
        }

        internal void ZoomOutAll()
        {
            var data = DataXRange;
            SetXRange(data.Min, data.Max);
            ZoomOutY();
        }

        /// <summary>
        /// All panes get the Y scale of the highest of them.
        /// </summary>
        internal void YScaleForAll()
        {
            if (Panes.Count == 0)
                return;
            var top = Panes.Max(YTop);
            Panes.ForEach(p => p.SetScaleRect(new DataRect(0, 0, 0, top), AxisSelection.Y));
            AxisChange();
            Invalidate();
        }

        /// <summary>
        /// No tool chosen: the left button selects, and a click shows the spectrum marker.
        /// </summary>
        private bool IsSelectionMode => ActiveTool == null || ActiveTool is XYBoxXLineXYLine;

        private static double YTop(ChromPane pane) => Math.Max(pane.MaxY(pane.GetScaleRect().XRange), ZoomRange(pane).MinimumY) * 1.1;

        private static ZoomRangeSettings ZoomRange(ChromPane pane) => pane.Chromatogram.ChromatogramType == ChromatogramType.FlameIonizationDetector
                                                                          ? AppSettings.Instance.Common.ZoomSettings.FidZoomRange
                                                                          : AppSettings.Instance.Common.ZoomSettings.TicZoomRange;

        /// <summary>
        /// The arrow and paging keys (also with Alt, Shift or Ctrl) are the window's shortcuts
        /// (KeyPreview), not focus moves to the next control.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            _currentPane = MasterPane.FindChartRect(e.Location) as ChromPane;
            if (e.Button == MouseButtons.Left && _currentPane != null)
                _dragStart = e.Location;
            // The context menu's jobs work at the clicked time.
            if (e.Button == MouseButtons.Right && _currentPane != null)
                ClickAt(_currentPane, e.Location);
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragStart == null || _currentPane == null || Math.Abs(e.X - _dragStart.Value.X) < 3)
                return;
            _currentPane.ReverseTransform(_dragStart.Value, out var x1, out var y1);
            _currentPane.ReverseTransform(e.Location, out var x2, out var y2);
            _dragRect = new DataRect(Math.Min(x1, x2), Math.Max(x1, x2), Math.Min(y1, y2), Math.Max(y1, y2));
            var forAll = IsSelectionMode && AppSettings.Instance.User.ChromatogramSelectionBoxForAll;
            foreach (var pane in forAll ? Panes : new List<ChromPane> { _currentPane })
            {
                var tool = IsSelectionMode ? pane.SelectionTool : pane.ActiveTool ?? pane.SelectionTool;
                tool.DataRect = _dragRect;
                tool.IsVisible = true;
            }
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_dragStart == null || _currentPane == null)
                return;
            var dragged = Math.Abs(e.X - _dragStart.Value.X) >= 3;
            _currentPane.ReverseTransform(_dragStart.Value, out var x1, out var y1);
            _currentPane.ReverseTransform(e.Location, out var x2, out var y2);
            _dragStart = null;
            if (!dragged)
                ClickAt(_currentPane, e.Location);
            else if (IsSelectionMode)
                SelectPeaksInDrag();
            else
                ApplyTool(_currentPane, ActiveTool, new DataPoint(x1, y1), new DataPoint(x2, y2));
        }

        /// <summary>
        /// What a drag with a tool does in a pane, from start to end (axis positions, intensities):
        /// manual integration adds the peak over the dragged baseline; the spectrum tool shows the
        /// scans of the range in the spectrum view; the peak spectrum tool gives the peak in the
        /// range the mean spectrum of the range; the background tool subtracts the mean spectrum of
        /// the range from the current peak's.
        /// </summary>
        public void ApplyTool(ChromPane pane, ChromTool tool, DataPoint start, DataPoint end)
        {
            var range = new DataRange(pane.ToRt(Math.Min(start.X, end.X)), pane.ToRt(Math.Max(start.X, end.X)));
            var chromatogram = pane.Chromatogram;
            var analyzer = new Analyzer(chromatogram.Sample);
            var hasScans = chromatogram.ChromatogramType == ChromatogramType.TotalIonChromatogram && chromatogram.Sample.DataFile != null;
            Peak changed = null;
            switch (tool)
            {
                case ManualIntegrationObj _:
                    changed = pane.ManualPeak(start, end);
                    if (changed == null)
                        return;
                    analyzer.AddManualPeak(changed);
                    (Parent as ChromControl)?.AfterNewPeaks(new List<Peak> { changed });
                    break;
                case SpectrumObj _:
                    _batch.SampleList.Current = chromatogram.Sample;
                    _batch.SetCurrentXRange(range);
                    FormSpectrum.ShowInstance(_batch, false, false);
                    return;
                case PeakSpectrumObj _ when hasScans:
                    changed = chromatogram.Peaks.Where(p => range.Contains(p.Rt)).OrderByDescending(p => p.Height).FirstOrDefault();
                    if (changed != null)
                        changed.Spectrum = new PeakSpectrum(analyzer.MeanSpectrum(range), $"{chromatogram.Sample.FileNameWithoutExtension} {range.Min:F3}-{range.Max:F3}");
                    break;
                case BackgroundSpectrumObj _ when hasScans:
                    changed = _batch.PeakList.Current?.Chromatogram == chromatogram ? _batch.PeakList.Current : chromatogram.Peaks.FirstOrDefault(_batch.PeakList.Selection.Contains);
                    if (changed?.HasSpectrum == true)
                        changed.Spectrum = new PeakSpectrum(Analyzer.SubtractSpectrum(changed.Spectrum.SpectrumPoints, analyzer.MeanSpectrum(range)), changed.Spectrum.Title + " - background");
                    break;
            }
            if (changed == null)
                return;
            _batch.PeakList.SetSelection(new[] { changed });
            _batch.PeakList.Current = changed;
            _batch.PeakList.SetItemModified();
            Panes.ForEach(p => p.UpdatePeaks());
            Invalidate();
        }

        /// <summary>
        /// A click sets the batch's current retention time, shows the spectrum marker there and
        /// makes the clicked peak current and selected.
        /// </summary>
        private void ClickAt(ChromPane pane, Point location)
        {
            pane.ReverseTransform(location, out var x, out _);
            var rt = pane.ToRt(x);
            if (IsSelectionMode)
            {
                foreach (var p in Panes)
                {
                    p.SelectionTool.IsVisible = false;
                    p.SpectrumSelectedTool.IsVisible = true;
                    p.ActiveTool = p.SpectrumSelectedTool;
                }
            }
            var peak = pane.Chromatogram.Peaks.FirstOrDefault(p => p.StartX <= rt && rt <= p.EndX);
            _batch.SampleList.Current = pane.Chromatogram.Sample;
            _batch.PeakList.SetSelection(peak == null ? new Peak[0] : new[] { peak });
            _batch.PeakList.Current = peak;
            _batch.SetCurrentRt(this, rt);
            // The spectrum view follows: the clicked peak's spectrum, else the scan at the time.
            // The selection is announced first, as it would reset the range when announced later.
            _batch.PeakList.InvokeSelectionHandlers();
            _batch.SetCurrentXRange(new DataRange(rt, rt));
            Invalidate();
        }

        private void SelectPeaksInDrag()
        {
            var panes = AppSettings.Instance.User.ChromatogramSelectionBoxForAll ? Panes : new List<ChromPane> { _currentPane };
            var peaks = panes.SelectMany(pane => pane.Chromatogram.Peaks.Where(p => _dragRect.X1 <= pane.ToX(p.Rt) && pane.ToX(p.Rt) <= _dragRect.X2)).ToList();
            _batch.PeakList.SetSelection(peaks);
            _batch.PeakList.Current = peaks.FirstOrDefault();
        }
    }
}
