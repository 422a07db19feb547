using System;

namespace UnknownProcessor
{
    /// <summary>
    /// Reads the scans of a data file.
    /// </summary>
    public partial class DataAccess
    {
        private const string NotYet = "Add samples: data files are found, imported and shown as samples";

        private readonly DataFile _dataFile;

        public DataAccess(DataFile dataFile)
        {
            _dataFile = dataFile;
        }

        public double[] GetTimePoints() => throw new NotImplementedException(NotYet);

        /// <summary>
        /// Item1 is the scan's retention time, Item2 its index.
        /// </summary>
        public Tuple<double, int> GetPreviousSpectrumIndex(double rt) => throw new NotImplementedException(NotYet);

        public SpectrumPoints GetSpectrum(int scanIndex) => throw new NotImplementedException(NotYet);
    }
}
