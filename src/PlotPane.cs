using ZedGraph;

namespace UnknownProcessor
{
    /// <summary>
    /// One spectrum pane of the spectrum window. The window keeps its own record of the pane in
    /// Tag.
    /// </summary>
    public class PlotPane : GraphPane
    {
        /// <param name="batch">The batch the spectrum comes from; drawing does not need it.</param>
        /// <param name="labelCount">How many sticks get an m/z label, as given to SpectrumPlot.InitPane.</param>
        public PlotPane(Batch batch, int labelCount)
        {
        }

        /// <summary>
        /// Sets the chosen axes of this pane; unlike SpectrumPlot.SetScaleRect no scale limits
        /// apply.
        /// </summary>
        public void SetScaleRect(DataRect rect, AxisSelection axes)
        {
            PlotBase.SetScaleRectOf(this, rect, axes, DataRect.Empty);
        }
    }
}
