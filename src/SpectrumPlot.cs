using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZedGraph;

namespace UnknownProcessor
{
    /// <summary>
    /// Mass spectra as sticks in one or more panes, the highest sticks labelled with their m/z.
    /// </summary>
    public class SpectrumPlot : PlotBase
    {
        private readonly int _labelCount;
        private readonly Dictionary<GraphPane, int> _labelCounts = new Dictionary<GraphPane, int>();

        public SpectrumPlot() : this(10)
        {
        }

        /// <param name="labelCount">How many of the highest sticks of a curve get an m/z label.</param>
        public SpectrumPlot(int labelCount)
        {
            _labelCount = labelCount;
            InitPane(GraphPane, labelCount);
        }

        /// <summary>
        /// How close labels may come: two labels of one curve stay at least OverLapFactor times
        /// (m/z span / twice the label count) apart.
        /// </summary>
        public double OverLapFactor { get; set; } = 0.5;

        /// <summary>
        /// The scroll bar that the mouse wheel moves, one step per notch; its owner shows the
        /// panes for its value.
        /// </summary>
        public VScrollBar VScrollBar { get; set; }

        /// <summary>
        /// The pane under the last mouse press, or the first pane when the press missed them all.
        /// </summary>
        public GraphPane MouseDownPane { get; private set; }

        public void InitPane(GraphPane pane, int labelCount)
        {
            _labelCounts[pane] = labelCount;
            pane.Legend.IsVisible = false;
            pane.Border.IsVisible = false;
            pane.Title.IsVisible = false;
            pane.XAxis.Title.Text = "m/z";
            pane.XAxis.Title.IsVisible = false;
            pane.YAxis.Title.Text = "Abundance";
            pane.YAxis.MajorGrid.IsZeroLine = false;
            pane.XAxis.Scale.FontSpec.Size = 10;
            pane.YAxis.Scale.FontSpec.Size = 10;
            pane.XAxis.Title.FontSpec.Size = 10;
            pane.YAxis.Title.FontSpec.Size = 10;
        }

        public void AddPane(GraphPane pane)
        {
            MasterPane.Add(pane);
        }

        /// <summary>
        /// Removes the curves and their labels of every pane; panes and information texts stay.
        /// </summary>
        public void Clear()
        {
            foreach (var pane in MasterPane.PaneList)
            {
                pane.GraphObjList.RemoveAll(o => o.Tag is CurveItem);
                pane.CurveList.Clear();
            }
        }

        /// <summary>
        /// Labels the highest sticks of the curves from curveIndex on, replacing their earlier
        /// labels. Negative sticks (a mirrored spectrum) get their label below the stick.
        /// </summary>
        public void AddCurvePointLabels(GraphPane pane, int curveIndex)
        {
            ClearCurvePointLabels(pane, curveIndex);
            var count = _labelCounts.TryGetValue(pane, out var n) ? n : _labelCount;
            foreach (var curve in pane.CurveList.Skip(curveIndex))
            {
                var points = Enumerable.Range(0, curve.Points.Count).Select(i => curve.Points[i]).Where(p => !p.IsInvalid && p.Y != 0).ToList();
                if (points.Count == 0)
                    continue;
                var spacing = OverLapFactor * (points.Max(p => p.X) - points.Min(p => p.X)) / (2.0 * count);
                var placed = new List<double>();
                foreach (var point in points.OrderByDescending(p => Math.Abs(p.Y)))
                {
                    if (placed.Count >= count)
                        break;
                    if (placed.Any(x => Math.Abs(x - point.X) < spacing))
                        continue;
                    placed.Add(point.X);
                    var label = new TextObj($"{point.X:0.#}", point.X, point.Y, CoordType.AxisXYScale, AlignH.Center, point.Y < 0 ? AlignV.Top : AlignV.Bottom)
                    {
                        Tag = curve,
                        IsClippedToChartRect = true
                    };
                    label.FontSpec.Size = 9;
                    label.FontSpec.FontColor = curve.Color;
                    label.FontSpec.Border.IsVisible = false;
                    label.FontSpec.Fill.IsVisible = false;
                    pane.GraphObjList.Add(label);
                }
            }
        }

        public void ClearCurvePointLabels(GraphPane pane, int curveIndex)
        {
            var curves = pane.CurveList.Skip(curveIndex).ToList();
            pane.GraphObjList.RemoveAll(o => o.Tag is CurveItem c && (curves.Contains(c) || !pane.CurveList.Contains(c)));
        }

        /// <summary>
        /// The union of the data of all panes, intensities from zero up.
        /// </summary>
        public DataRect GetDataMinMax()
        {
            var rect = DataRect.Empty;
            foreach (var pane in MasterPane.PaneList)
            {
                var r = GetDataMinMax(pane, DataRange.Full, DataRange.ZeroAndEmpty);
                rect = new DataRect(Math.Min(rect.X1, r.X1), Math.Max(rect.X2, r.X2), Math.Min(rect.Y1, r.Y1), Math.Max(rect.Y2, r.Y2));
            }
            return rect;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            MouseDownPane = MasterPane.FindPane(e.Location) ?? GraphPane;
            base.OnMouseDown(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (VScrollBar != null)
            {
                var value = VScrollBar.Value - Math.Sign(e.Delta);
                VScrollBar.Value = Math.Max(VScrollBar.Minimum, Math.Min(VScrollBar.Maximum, value));
            }
            base.OnMouseWheel(e);
        }
    }
}
