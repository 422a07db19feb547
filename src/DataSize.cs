namespace UnknownProcessor
{
    /// <summary>
    /// A width (X) and height (Y) in data units.
    /// </summary>
    public struct DataSize
    {
        public DataSize(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }
}
