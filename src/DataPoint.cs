namespace UnknownProcessor
{
    /// <summary>
    /// One point of a signal: X is the retention time, Y the intensity. Settable for the XML
    /// serializer.
    /// </summary>
    public struct DataPoint
    {
        public DataPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }
}
