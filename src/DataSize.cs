namespace UnknownProcessor
{
    /// <summary>
    /// A width (X) and height (Y) in data units.
    /// </summary>
    public struct DataSize
    {
        /// <summary>
        /// Height first: the callers give the RI plot (100, 0.5) for 100 index units by half a
        /// minute, and the spectrum plot (0.1, 10) for 10 m/z units.
        /// </summary>
        public DataSize(double y, double x)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }
}
