using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZedGraph;

namespace UnknownProcessor
{
    /// <summary>
    /// What SpectrumPlot and RiCalPlot share: scales set from data rectangles, per-pane scale
    /// limits and an information text per pane.
    /// </summary>
    public class PlotBase : ZedGraphControl
    {
        /// <summary>
        /// Scale limits per pane; a pane without limits reads DataRect.Empty, which limits
        /// nothing.
        /// </summary>
        public class PaneRects : Dictionary<GraphPane, DataRect>
        {
            public new DataRect this[GraphPane pane]
            {
                get => TryGetValue(pane, out var rect) ? rect : DataRect.Empty;
                set => base[pane] = value;
            }
        }

        public PaneRects ScaleLimits { get; } = new PaneRects();

        public Dictionary<GraphPane, TextObj> InfoObjs { get; } = new Dictionary<GraphPane, TextObj>();

        /// <summary>
        /// The smallest width (X) and height (Y) that GetDataMinMax returns, so a single point or
        /// equal values do not give a zero-size scale.
        /// </summary>
        public DataSize MinDataSize { get; set; }

        /// <summary>
        /// Gives every pane in the master pane its information text (hidden until a caller fills
        /// it), and drops those of panes that are gone.
        /// </summary>
        public void InitPaneObjects()
        {
            foreach (var pane in InfoObjs.Keys.Except(MasterPane.PaneList).ToList())
                InfoObjs.Remove(pane);

            foreach (var pane in MasterPane.PaneList.Where(p => !InfoObjs.ContainsKey(p)))
            {
                var info = new TextObj("", 0.01, 0.02, CoordType.ChartFraction, AlignH.Left, AlignV.Top)
                {
                    IsVisible = false,
                    ZOrder = ZOrder.A_InFront
                };
                info.FontSpec.Size = 10;
                info.FontSpec.Fill.Color = Color.White;
                info.FontSpec.Fill.Type = FillType.Solid;
                pane.GraphObjList.Add(info);
                InfoObjs[pane] = info;
            }
        }

        /// <summary>
        /// The bounds of the curve points of the pane whose X lies in xRange and whose Y lies in
        /// yRange, widened to MinDataSize; DataRect.Empty when no point counts.
        /// </summary>
        public DataRect GetDataMinMax(GraphPane pane, DataRange xRange, DataRange yRange)
        {
            var rect = DataRect.Empty;
            foreach (var curve in pane.CurveList)
            {
                for (var i = 0; i < curve.Points.Count; i++)
                {
                    var point = curve.Points[i];
                    if (point.IsInvalid || !xRange.Contains(point.X) || !yRange.Contains(point.Y))
                        continue;
                    rect.X1 = Math.Min(rect.X1, point.X);
                    rect.X2 = Math.Max(rect.X2, point.X);
                    rect.Y1 = Math.Min(rect.Y1, point.Y);
                    rect.Y2 = Math.Max(rect.Y2, point.Y);
                }
            }

            if (rect.X1 > rect.X2)
                return rect;
            if (rect.Width < MinDataSize.X)
            {
                var center = (rect.X1 + rect.X2) / 2;
                rect.X1 = center - MinDataSize.X / 2;
                rect.X2 = center + MinDataSize.X / 2;
            }
            if (rect.Height < MinDataSize.Y)
            {
                var center = (rect.Y1 + rect.Y2) / 2;
                rect.Y1 = center - MinDataSize.Y / 2;
                rect.Y2 = center + MinDataSize.Y / 2;
            }
            return rect;
        }

        public DataRect GetScaleRect(GraphPane pane) => GetScaleRectOf(pane);

        public void SetScaleLimits(GraphPane pane, DataRect limits)
        {
            ScaleLimits[pane] = limits;
        }

        /// <summary>
        /// Sets the chosen axes of the pane to the rectangle, moved (or cut, when wider) into the
        /// pane's scale limits.
        /// </summary>
        public void SetScaleRect(GraphPane pane, DataRect rect, AxisSelection axes)
        {
            SetScaleRectOf(pane, rect, axes, ScaleLimits[pane]);
        }

        public void SetScaleRect(DataRect rect, AxisSelection axes)
        {
            foreach (var pane in MasterPane.PaneList)
                SetScaleRect(pane, rect, axes);
        }

        internal static DataRect GetScaleRectOf(GraphPane pane) =>
            new DataRect(pane.XAxis.Scale.Min, pane.XAxis.Scale.Max, pane.YAxis.Scale.Min, pane.YAxis.Scale.Max);

        /// <summary>
        /// A rectangle that is not finite (DataRect.Empty or arithmetic on it) leaves the axis as
        /// it is.
        /// </summary>
        internal static void SetScaleRectOf(GraphPane pane, DataRect rect, AxisSelection axes, DataRect limits)
        {
            if (axes.HasFlag(AxisSelection.X))
                SetScale(pane.XAxis.Scale, rect.X1, rect.X2, limits.X1, limits.X2);
            if (axes.HasFlag(AxisSelection.Y))
                SetScale(pane.YAxis.Scale, rect.Y1, rect.Y2, limits.Y1, limits.Y2);
        }

        private static void SetScale(Scale scale, double min, double max, double limitMin, double limitMax)
        {
            if (!IsFinite(min) || !IsFinite(max) || max <= min)
                return;
            if (IsFinite(limitMin) && IsFinite(limitMax) && limitMax > limitMin)
            {
                if (max - min >= limitMax - limitMin)
                {
                    min = limitMin;
                    max = limitMax;
                }
                else if (min < limitMin)
                {
                    max += limitMin - min;
                    min = limitMin;
                }
                else if (max > limitMax)
                {
                    min -= max - limitMax;
                    max = limitMax;
                }
            }
            scale.Min = min;
            scale.Max = max;
        }

        private static bool IsFinite(double value) => !double.IsNaN(value) && !double.IsInfinity(value);
    }
}
