using System;

namespace UnknownProcessor
{
    /// <summary>
    /// A rectangle in data units: X1..X2 along the X axis and Y1..Y2 along the Y axis.
    /// </summary>
    public struct DataRect
    {
        public DataRect(double x1, double x2, double y1, double y2)
        {
            X1 = x1;
            X2 = x2;
            Y1 = y1;
            Y2 = y2;
        }

        /// <summary>
        /// Starts at +infinity and ends at -infinity, so a Math.Min/Math.Max union with any
        /// rectangle gives that rectangle.
        /// </summary>
        public static DataRect Empty => new DataRect(double.PositiveInfinity, double.NegativeInfinity, double.PositiveInfinity, double.NegativeInfinity);

        public double X1 { get; set; }
        public double X2 { get; set; }
        public double Y1 { get; set; }
        public double Y2 { get; set; }

        public double Left => X1;
        public double Right => X2;
        public double Bottom => Y1;
        public double Top => Y2;
        public double Width => X2 - X1;
        public double Height => Y2 - Y1;

        public DataRange XRange => new DataRange(X1, X2);

        public void Offset(double dx, double dy)
        {
            X1 += dx;
            X2 += dx;
            Y1 += dy;
            Y2 += dy;
        }
    }
}
