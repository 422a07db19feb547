namespace UnknownProcessor
{
    /// <summary>
    /// An interval Min..Max of data values; as an argument of GetDataMinMax it selects the points
    /// that count.
    /// </summary>
    public struct DataRange
    {
        public DataRange(double min, double max)
        {
            Min = min;
            Max = max;
        }

        /// <summary>
        /// Every value.
        /// </summary>
        public static DataRange Full => new DataRange(double.NegativeInfinity, double.PositiveInfinity);

        /// <summary>
        /// Zero and up, with no upper end: intensities and indexes, leaving out negative values
        /// such as a mirrored library spectrum.
        /// </summary>
        public static DataRange ZeroAndEmpty => new DataRange(0, double.PositiveInfinity);

        public double Min { get; set; }
        public double Max { get; set; }
        public double Size => Max - Min;
        public double Center => (Min + Max) / 2;

        public bool Contains(double value) => value >= Min && value <= Max;
    }
}
