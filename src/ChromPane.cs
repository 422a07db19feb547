using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using UnknownProcessor.ChromTools;
using ZedGraph;

namespace UnknownProcessor
{
    /// <summary>
    /// One chromatogram of the chromatogram window: its trace, its peaks with labels and the
    /// tools drawn over it.
    /// </summary>
    public class ChromPane : GraphPane
    {
        private const string ReferenceTag = "Reference";
        private const string NoiseTag = "Noise";
        private readonly double[] _x;
        private readonly double[] _y;
        private readonly LineItem _trace;
        private readonly RiCalPoints _toAxis;
        private readonly RiCalPoints _toRt;

        public ChromPane(Chromatogram chromatogram)
        {
            Chromatogram = chromatogram;
            Title.IsVisible = false;
            Legend.IsVisible = false;
            Border.IsVisible = false;
            Margin.All = 2;
            IsFontsScaled = false;
            XAxis.Title.IsVisible = false;
            YAxis.Title.IsVisible = false;
            XAxis.Scale.FontSpec.Size = 8;
            YAxis.Scale.FontSpec.Size = 8;
            YAxis.Scale.MagAuto = false;

            var name = new TextObj($"{chromatogram.Sample.FileNameWithoutExtension} {chromatogram.ChromatogramType}", 0.005, 0.01,
                CoordType.ChartFraction, AlignH.Left, AlignV.Top);
            name.FontSpec.Size = 8;
            name.FontSpec.Border.IsVisible = false;
            name.FontSpec.Fill.IsVisible = false;
            GraphObjList.Add(name);

            SelectionTool = new ChromTool(Color.Gray);
            SpectrumSelectedTool = new XYBoxXLineXYLine();
            ManualIntegrationTool = new ManualIntegrationObj();
            SpectrumTool = new SpectrumObj();
            PeakSpectrumTool = new PeakSpectrumObj();
            BackgroundSpectrumTool = new BackgroundSpectrumObj();
            GraphObjList.AddRange(new[] { SelectionTool, SpectrumSelectedTool, ManualIntegrationTool, SpectrumTool, PeakSpectrumTool, BackgroundSpectrumTool });

            // FID alignment: FID times are drawn at the MS times of the sample's RI calibration rows.
            if (chromatogram.ChromatogramType == ChromatogramType.FlameIonizationDetector && AppSettings.Instance.User.ChromatogramDisplayFidAlign)
            {
                var rows = chromatogram.Sample.RiCal.Where(r => r.RtFid > 0 && r.RtMs > 0).ToList();
                _toAxis = new RiCalPoints(rows.Select(r => (r.RtFid, r.RtMs)));
                _toRt = new RiCalPoints(rows.Select(r => (r.RtMs, r.RtFid)));
            }
            var points = chromatogram.ChromatogramPoints.DataPoints.ToList();
            _x = points.Select(p => p.X).ToArray();
            _y = points.Select(p => p.Y).ToArray();
            _trace = AddCurve(null, _x.Select(ToX).ToArray(), _y, chromatogram.Color, SymbolType.None);
            _trace.Symbol.Size = 4;

            OverlayReferenceSampleSignal();
            UpdatePeaks();
        }

        public Chromatogram Chromatogram { get; }

        public ChromTool SelectionTool { get; }
        public ChromTool SpectrumSelectedTool { get; }
        public ManualIntegrationObj ManualIntegrationTool { get; }
        public SpectrumObj SpectrumTool { get; }
        public PeakSpectrumObj PeakSpectrumTool { get; }
        public BackgroundSpectrumObj BackgroundSpectrumTool { get; }

        /// <summary>
        /// The tool the left mouse button works with in this pane; null in selection mode.
        /// </summary>
        public ChromTool ActiveTool { get; set; }

        /// <summary>
        /// The first and last retention time of the trace.
        /// </summary>
        internal DataRange DataXRange => _x.Length == 0 ? new DataRange(0, 1) : new DataRange(ToX(_x[0]), ToX(_x[_x.Length - 1]));

        /// <summary>
        /// The X axis position of a retention time of the chromatogram (they differ only for an
        /// aligned FID).
        /// </summary>
        public double ToX(double rt) => _toAxis?.IsValid == true ? _toAxis.GetRiFromRt(rt) : rt;

        public double ToRt(double x) => _toRt?.IsValid == true ? _toRt.GetRiFromRt(x) : x;

        /// <summary>
        /// A peak over the baseline from start to end (X axis positions and intensities), not yet
        /// added; its area (intensity × seconds, as the integrator's) is the signal above that line.
        /// Null when the signal nowhere rises above it.
        /// </summary>
        public Peak ManualPeak(DataPoint start, DataPoint end)
        {
            if (start.X > end.X)
                (start, end) = (end, start);
            double x1 = ToRt(start.X), x2 = ToRt(end.X);
            double Baseline(double t) => x2 > x1 ? start.Y + (end.Y - start.Y) * (t - x1) / (x2 - x1) : start.Y;
            var inside = Enumerable.Range(0, _x.Length).Where(i => _x[i] >= x1 && _x[i] <= x2).ToList();
            if (inside.Count < 2)
                return null;
            var area = 0.0;
            for (var k = 0; k + 1 < inside.Count; k++)
            {
                int i = inside[k], j = inside[k + 1];
                area += ((_y[i] - Baseline(_x[i])) + (_y[j] - Baseline(_x[j]))) / 2 * (_x[j] - _x[i]) * 60;
            }
            var apex = inside.OrderByDescending(i => _y[i] - Baseline(_x[i])).First();
            var height = _y[apex] - Baseline(_x[apex]);
            if (height <= 0 || area <= 0)
                return null;
            return new Peak(Chromatogram)
                   {
                       Rt = Analyzer.RefineApex(_x, _y, apex),
                       Height = height,
                       Response = area,
                       StartX = x1,
                       EndX = x2,
                       StartY = ApexY(x1),
                       EndY = ApexY(x2),
                       StartBl = start.Y,
                       EndBl = end.Y
                   };
        }

        /// <summary>
        /// The highest intensity of the trace between min and max retention time.
        /// </summary>
        internal double MaxY(DataRange xRange)
        {
            var max = 0.0;
            for (var i = 0; i < _x.Length; i++)
            {
                if (xRange.Contains(ToX(_x[i])))
                    max = Math.Max(max, _y[i]);
            }
            return max;
        }

        public DataRect GetScaleRect() => PlotBase.GetScaleRectOf(this);

        public void SetScaleRect(DataRect rect, AxisSelection axes)
        {
            PlotBase.SetScaleRectOf(this, rect, axes, DataRect.Empty);
        }

        /// <summary>
        /// Draws the signal of the batch's reference sample behind the trace when the setting asks
        /// for it, and removes it otherwise.
        /// </summary>
        public void OverlayReferenceSampleSignal()
        {
            CurveList.RemoveAll(c => ReferenceTag.Equals(c.Tag));
            var reference = Chromatogram.Sample.Batch.ReferenceSample;
            if (!AppSettings.Instance.User.ChromatogramOverlayReferenceSampleSignal || reference == null || reference == Chromatogram.Sample)
                return;
            if (!reference.Chromatograms.TryGetValue(Chromatogram.ChromatogramType, out var chromatogram) || chromatogram == null)
                return;
            var points = chromatogram.ChromatogramPoints.DataPoints.ToList();
            var curve = AddCurve(null, points.Select(p => p.X).ToArray(), points.Select(p => p.Y).ToArray(), Color.LightGray, SymbolType.None);
            curve.Tag = ReferenceTag;
        }

        /// <summary>
        /// Marks each scan of the trace, where a spectrum can be taken.
        /// </summary>
        public void AddSpectrumLines()
        {
            _trace.Symbol.Type = SymbolType.VDash;
            _trace.Symbol.IsVisible = true;
        }

        /// <summary>
        /// Removes the scan marks and hides the tools, before another tool takes over.
        /// </summary>
        public void RemoveGraphPointObjects()
        {
            _trace.Symbol.IsVisible = false;
            foreach (var tool in GraphObjList.OfType<ChromTool>())
                tool.IsVisible = false;
        }

        /// <summary>
        /// Redraws the peaks of the chromatogram: a baseline under each and a label over its apex,
        /// in red when selected, bold when current and on the lineup's colour when lined up.
        /// </summary>
        public void UpdatePeaks()
        {
            GraphObjList.RemoveAll(o => o.Tag is Peak || o.Tag is QuantCompound || NoiseTag.Equals(o.Tag));
            var user = AppSettings.Instance.User;
            var peakList = Chromatogram.Sample.Batch.PeakList;
            foreach (var peak in Chromatogram.Peaks)
            {
                var color = peakList.Selection.Contains(peak) ? Color.Red : Chromatogram.Color;
                // The baseline under the peak with a drop line at each end up to the signal.
                var corners = new[] { (peak.StartX, peak.StartY), (peak.StartX, peak.StartBl), (peak.EndX, peak.EndBl), (peak.EndX, peak.EndY) };
                for (var k = 0; k < 3; k++)
                    GraphObjList.Add(new LineObj(color, ToX(corners[k].Item1), corners[k].Item2, ToX(corners[k + 1].Item1), corners[k + 1].Item2)
                    {
                        Tag = peak,
                        IsClippedToChartRect = true
                    });

                var text = LabelText(peak, user);
                if (text.Length == 0)
                    continue;
                var label = new TextObj(text, ToX(peak.Rt), ApexY(peak.Rt), CoordType.AxisXYScale,
                    user.PeakLabelRotation == 0 ? AlignH.Center : AlignH.Left, AlignV.Bottom)
                {
                    Tag = peak,
                    IsClippedToChartRect = true
                };
                label.FontSpec.Angle = user.PeakLabelRotation;
                label.FontSpec.Size = 8;
                // On the lineup's colour the text is black or white for contrast, and a red frame
                // marks the selection.
                var lineColor = peak.Lineup == null ? (Color?)null : peak.Color;
                label.FontSpec.FontColor = peak.ReportCalculation == ReportCalculation.Exclude ? Color.Gray
                                           : lineColor == null ? color
                                           : 0.299 * lineColor.Value.R + 0.587 * lineColor.Value.G + 0.114 * lineColor.Value.B < 140 ? Color.White : Color.Black;
                label.FontSpec.IsBold = peak == peakList.Current;
                label.FontSpec.IsUnderline = peak.ReportCalculation == ReportCalculation.Highlight;
                label.FontSpec.Border.IsVisible = lineColor != null && color == Color.Red;
                label.FontSpec.Border.Color = Color.Red;
                label.FontSpec.Fill = lineColor == null ? new Fill { IsVisible = false } : new Fill(lineColor.Value);
                GraphObjList.Add(label);
            }
            if (user.ChromatogramShowNoiseRegions)
                AddNoiseRegions(peakList.Selection.Where(p => p?.Chromatogram == Chromatogram));
            // Quant's retention times are MS times, so its names go on the TIC only.
            if (!user.ChromatogramQuantNotFoundPeaks || Chromatogram.ChromatogramType != ChromatogramType.TotalIonChromatogram)
                return;
            var top = GetScaleRect().Y2;
            foreach (var compound in Chromatogram.Sample.Batch.QuantCompoundsOf(Chromatogram.Sample))
            {
                // The upright name rises from the apex; over a peak in the upper half of the pane it
                // hangs down from the apex instead, so that it is not cut off at the top.
                var apex = ApexY(compound.Rt);
                var label = new TextObj(compound.Name, compound.Rt, apex, CoordType.AxisXYScale, apex > top / 2 ? AlignH.Right : AlignH.Left, AlignV.Center)
                {
                    Tag = compound,
                    IsClippedToChartRect = true
                };
                label.FontSpec.Angle = 90;
                label.FontSpec.Size = 8;
                label.FontSpec.IsItalic = true;
                label.FontSpec.FontColor = Color.DarkGreen;
                label.FontSpec.Border.IsVisible = false;
                label.FontSpec.Fill.IsVisible = false;
                GraphObjList.Add(label);
            }
        }

        /// <summary>
        /// The chosen value of the peak, its name instead when names are asked for and known, and
        /// with review marks its review status (? unknown, T tentative, A approved, AA fully).
        /// </summary>
        public static string LabelText(Peak peak, UserSettings user)
        {
            string value;
            switch (user.PeakLabel)
            {
                case PeakLabels.Rt: value = $"{peak.Rt:F3}"; break;
                case PeakLabels.Ri: value = $"{peak.Ri:F0}"; break;
                case PeakLabels.Area: value = $"{peak.Response:F0}"; break;
                case PeakLabels.Height: value = $"{peak.Height:F0}"; break;
                case PeakLabels.Amount: value = peak.Amount.HasValue ? $"{peak.Amount:G4}" : ""; break;
                case PeakLabels.Match: value = peak.Match > 0 ? $"{peak.Match}" : ""; break;
                default: value = ""; break;
            }
            var text = user.PeakLabelName && !string.IsNullOrWhiteSpace(peak.Name) ? peak.Name : value;
            if (!user.ChromatogramReviewState)
                return text;
            var mark = peak.ReviewStatus == ReviewStatus.Unknown ? "?"
                       : peak.ReviewStatus == ReviewStatus.Tentative ? "T"
                       : peak.ReviewStatus == ReviewStatus.Approved ? "A"
                       : peak.ReviewStatus == ReviewStatus.FullyApproved ? "AA" : "";
            return mark.Length == 0 ? text : $"{text} [{mark}]".TrimStart();
        }

        /// <summary>
        /// The stretches the peak noise is taken from: five peak widths before and after the peak.
        /// </summary>
        private void AddNoiseRegions(IEnumerable<Peak> peaks)
        {
            foreach (var peak in peaks)
            {
                var width = Math.Max(peak.EndX - peak.StartX, 0.01);
                foreach (var (from, to) in new[] { (peak.StartX - 5 * width, peak.StartX), (peak.EndX, peak.EndX + 5 * width) })
                {
                    var box = new BoxObj(ToX(from), 0, ToX(to) - ToX(from), 1, Color.Empty, Color.FromArgb(40, Color.Goldenrod))
                    {
                        Tag = NoiseTag,
                        IsClippedToChartRect = true,
                        ZOrder = ZOrder.F_BehindGrid
                    };
                    box.Location.CoordinateFrame = CoordType.XScaleYChartFraction;
                    box.Border.IsVisible = false;
                    GraphObjList.Add(box);
                }
            }
        }

        private double ApexY(double rt)
        {
            if (_x.Length == 0)
                return 0;
            var i = Array.BinarySearch(_x, rt);
            return _y[i >= 0 ? i : Math.Min(~i, _x.Length - 1)];
        }
    }
}
