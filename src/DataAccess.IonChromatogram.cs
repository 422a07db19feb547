using System;
using System.Linq;

namespace UnknownProcessor
{
    public partial class DataAccess
    {
        /// <summary>
        /// The extracted ion chromatogram of a whole mass: per scan, the sum of the abundances
        /// whose m/z rounds to it.
        /// </summary>
        public DataPoint[] GetIonChromatogram(int mass) =>
            _scans.Value.Select(s => new DataPoint(s.RetentionTime, s.Mz.Select((mz, i) => (int)Math.Round(mz) == mass ? s.Abundance[i] : 0).Sum()))
                  .ToArray();
    }
}
