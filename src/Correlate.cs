using System.Collections.Generic;
using System.Linq;

namespace UnknownProcessor
{
    /// <summary>
    /// The peaks of one compound in one sample: its TIC peak(s) and its FID peak(s).
    /// </summary>
    public partial class Correlate
    {
        public Correlate(IEnumerable<Peak> peaks)
        {
            Peaks = peaks.ToList();
            foreach (var peak in Peaks)
                peak.Correlate = this;
        }

        public List<Peak> Peaks { get; }

        public int PrimaryIndex { get; set; }

        /// <summary>
        /// Made by the user; Sample.CorrelatePeaks keeps it.
        /// </summary>
        public bool IsManual { get; set; }

        public Peak MainMsPeak => MainPeak(ChromatogramType.TotalIonChromatogram);

        public Peak MainFidPeak => MainPeak(ChromatogramType.FlameIonizationDetector);

        private Peak MainPeak(ChromatogramType type) => Peaks.Where(p => p.ChromatogramType == type).OrderByDescending(p => p.Response).FirstOrDefault();
    }
}
