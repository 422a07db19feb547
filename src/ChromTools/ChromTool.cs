using System;
using System.Drawing;
using ZedGraph;

namespace UnknownProcessor.ChromTools
{
    /// <summary>
    /// A marker over a retention-time range of a chromatogram pane, drawn over the full height of
    /// the chart. A zero-width range draws a vertical line.
    /// </summary>
    public class ChromTool : BoxObj
    {
        private DataRect _dataRect;

        public ChromTool(Color color) : base(0, 0, 0, 1, color, Color.FromArgb(40, color))
        {
            Location.CoordinateFrame = CoordType.XScaleYChartFraction;
            IsVisible = false;
            IsClippedToChartRect = true;
            ZOrder = ZOrder.E_BehindCurves;
        }

        /// <summary>
        /// The X range of the rectangle is the tool's range; Y is kept for tools that use it. An
        /// empty rectangle (no drag yet) puts a zero-width tool at 0.
        /// </summary>
        public DataRect DataRect
        {
            get => _dataRect;
            set
            {
                _dataRect = value;
                var isEmpty = !(value.X1 <= value.X2) || double.IsInfinity(value.Width);
                Location.X = isEmpty ? 0 : value.X1;
                Location.Width = isEmpty ? 0 : value.Width;
            }
        }

        public void SetDataPoints(DataPoint a, DataPoint b)
        {
            DataRect = new DataRect(Math.Min(a.X, b.X), Math.Max(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.Y, b.Y));
        }
    }

    /// <summary>
    /// The spectrum marker at the batch's current retention time.
    /// </summary>
    public class XYBoxXLineXYLine : ChromTool
    {
        public XYBoxXLineXYLine() : base(Color.Green)
        {
        }
    }

    public class ManualIntegrationObj : ChromTool
    {
        public ManualIntegrationObj() : base(Color.Red)
        {
        }
    }

    public class SpectrumObj : ChromTool
    {
        public SpectrumObj() : base(Color.Green)
        {
        }
    }

    public class PeakSpectrumObj : ChromTool
    {
        public PeakSpectrumObj() : base(Color.Blue)
        {
        }
    }

    public class BackgroundSpectrumObj : ChromTool
    {
        public BackgroundSpectrumObj() : base(Color.DarkOrange)
        {
        }
    }
}
