using System.Collections.Generic;
using System.Linq;

namespace UnknownProcessor
{
    /// <summary>
    /// Scales the areas within each lineup to its peak in the reference peak's sample: every other
    /// peak of that detector gets the multiplier that makes its area equal to that peak's area.
    /// </summary>
    public static class InlineMultiplierService
    {
        public static void CalculateMultiplier(Peak reference, List<Peak> peaks)
        {
            var sample = reference?.Chromatogram?.Sample;
            if (sample == null)
                return;
            foreach (var group in peaks.Where(p => p.Lineup != null).GroupBy(p => (p.Lineup, p.ChromatogramType)))
            {
                var basePeak = group.Key.Lineup.Peaks.Where(p => p.Chromatogram.Sample == sample && p.ChromatogramType == group.Key.ChromatogramType)
                                    .OrderByDescending(p => p.Response)
                                    .FirstOrDefault();
                if (basePeak == null)
                    continue;
                foreach (var peak in group.Where(p => p != basePeak && p.Response > 0))
                {
                    peak.Multiplier = basePeak.MultipliedArea / peak.Response;
                    peak.SetModified();
                }
            }
        }

        public static void ResetMultiplier(List<Peak> peaks)
        {
            foreach (var peak in peaks)
            {
                peak.Multiplier = 1;
                peak.SetModified();
            }
        }
    }
}
