using System;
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
        private readonly double[] _x;
        private readonly double[] _y;
        private readonly LineItem _trace;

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

            var points = chromatogram.ChromatogramPoints.DataPoints.ToList();
            _x = points.Select(p => p.X).ToArray();
            _y = points.Select(p => p.Y).ToArray();
            _trace = AddCurve(null, _x, _y, chromatogram.Color, SymbolType.None);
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
        internal DataRange DataXRange => _x.Length == 0 ? new DataRange(0, 1) : new DataRange(_x[0], _x[_x.Length - 1]);

        /// <summary>
        /// The highest intensity of the trace between min and max retention time.
        /// </summary>
        internal double MaxY(DataRange xRange)
        {
            var max = 0.0;
            for (var i = 0; i < _x.Length; i++)
            {
                if (xRange.Contains(_x[i]))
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
            GraphObjList.RemoveAll(o => o.Tag is Peak || o.Tag is QuantCompound);
            var user = AppSettings.Instance.User;
            var peakList = Chromatogram.Sample.Batch.PeakList;
            foreach (var peak in Chromatogram.Peaks)
            {
                var color = peakList.Selection.Contains(peak) ? Color.Red : Chromatogram.Color;
                GraphObjList.Add(new LineObj(color, peak.StartX, peak.StartY, peak.EndX, peak.EndY)
                {
                    Tag = peak,
                    IsClippedToChartRect = true
                });

                var text = user.PeakLabelName && !string.IsNullOrWhiteSpace(peak.Name) ? peak.Name : $"{peak.Rt:F3}";
                var label = new TextObj(text, peak.Rt, ApexY(peak.Rt), CoordType.AxisXYScale,
                    user.PeakLabelRotation == 0 ? AlignH.Center : AlignH.Left, AlignV.Bottom)
                {
                    Tag = peak,
                    IsClippedToChartRect = true
                };
                label.FontSpec.Angle = user.PeakLabelRotation;
                label.FontSpec.Size = 8;
                label.FontSpec.FontColor = color;
                label.FontSpec.IsBold = peak == peakList.Current;
                label.FontSpec.Border.IsVisible = false;
                label.FontSpec.Fill = peak.Lineup == null ? new Fill { IsVisible = false } : new Fill(peak.Color);
                GraphObjList.Add(label);
            }
            // Quant's retention times are MS times, so its names go on the TIC only.
            if (!user.ChromatogramQuantNotFoundPeaks || Chromatogram.ChromatogramType != ChromatogramType.TotalIonChromatogram)
                return;
            foreach (var compound in Chromatogram.Sample.Batch.QuantCompoundsOf(Chromatogram.Sample))
            {
                var label = new TextObj(compound.Name, compound.Rt, ApexY(compound.Rt), CoordType.AxisXYScale, AlignH.Left, AlignV.Center)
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

        private double ApexY(double rt)
        {
            if (_x.Length == 0)
                return 0;
            var i = Array.BinarySearch(_x, rt);
            return _y[i >= 0 ? i : Math.Min(~i, _x.Length - 1)];
        }
    }
}
