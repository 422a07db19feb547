namespace UnknownProcessor
{
    /// <summary>
    /// The retention-index calibration plot: retention time against retention index.
    /// </summary>
    public class RiCalPlot : PlotBase
    {
        public RiCalPlot()
        {
            GraphPane.Title.IsVisible = false;
        }
    }
}
