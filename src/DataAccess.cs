using System;
using System.Collections.Generic;
using System.Linq;
using RawData;

namespace UnknownProcessor
{
    /// <summary>
    /// Reads the scans of a data file.
    /// </summary>
    public partial class DataAccess
    {
        private readonly DataFile _dataFile;
        private readonly Lazy<List<MsScan>> _scans;

        public DataAccess(DataFile dataFile)
        {
            _dataFile = dataFile;
            // The scans are read once, on first use, by whichever thread asks first.
            _scans = new Lazy<List<MsScan>>(dataFile.ReadMsScans);
        }

        public int ScanCount => _scans.Value.Count;

        public double[] GetTimePoints() => _scans.Value.Select(s => s.RetentionTime).ToArray();

        /// <summary>
        /// Item1 is the scan's retention time, Item2 its index: the last scan at or before rt, the
        /// first scan when rt lies before it, and (0, -1) when there are no scans.
        /// </summary>
        public Tuple<double, int> GetPreviousSpectrumIndex(double rt)
        {
            var scans = _scans.Value;
            if (scans.Count == 0)
                return Tuple.Create(0.0, -1);
            int low = 0, high = scans.Count - 1;
            while (low < high)
            {
                var mid = (low + high + 1) / 2;
                if (scans[mid].RetentionTime <= rt)
                    low = mid;
                else
                    high = mid - 1;
            }
            return Tuple.Create(scans[low].RetentionTime, low);
        }

        public SpectrumPoints GetSpectrum(int scanIndex)
        {
            var scan = _scans.Value[scanIndex];
            return new SpectrumPoints(scan.Mz.Select((mz, i) => new DataPoint(mz, scan.Abundance[i])));
        }
    }
}
