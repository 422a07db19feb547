using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace UnknownProcessor
{
    /// <summary>
    /// Manual correlation of the selected TIC and FID peaks. Correlates made here are marked
    /// manual, so Sample.CorrelatePeaks keeps them until they are reset.
    /// </summary>
    public static class CorrelateService
    {
        /// <summary>
        /// The selected peaks of each sample become one correlate.
        /// </summary>
        public static void ManualCorrelate(Form owner, Batch batch)
        {
            var bySample = SelectedPeaksBySample(batch).Where(g => g.Count() > 1).ToList();
            if (bySample.Count == 0)
            {
                Logging.Logging.Error("Select at least two peaks of one sample to correlate", nameof(ManualCorrelate));
                return;
            }

            foreach (var group in bySample)
            {
                var sample = group.Key;
                lock (sample.Correlates)
                {
                    var peaks = group.ToList();
                    peaks.ForEach(p => Detach(sample, p));
                    sample.Correlates.Add(new Correlate(peaks) { IsManual = true });
                    Renumber(sample);
                }
            }

            batch.PeakList.SetListModified();
        }

        /// <summary>
        /// The correlates of the selected peaks are broken up: each of their peaks stands alone
        /// and, being manual, is not paired again by the next automatic correlation.
        /// </summary>
        public static void BreakCorrelation(Form owner, Batch batch)
        {
            var bySample = SelectedPeaksBySample(batch).ToList();
            foreach (var group in bySample)
            {
                var sample = group.Key;
                lock (sample.Correlates)
                {
                    foreach (var peak in group.SelectMany(p => p.Correlate?.Peaks ?? new List<Peak> { p }).Distinct().ToList())
                    {
                        Detach(sample, peak);
                        sample.Correlates.Add(new Correlate(new[] { peak }) { IsManual = true });
                    }

                    Renumber(sample);
                }
            }

            if (bySample.Count > 0) batch.PeakList.SetListModified();
        }

        /// <summary>
        /// The correlates of the selected peaks are no longer manual, and their samples are
        /// correlated automatically again.
        /// </summary>
        public static void ResetManualCorrelation(Form owner, Batch batch)
        {
            var bySample = SelectedPeaksBySample(batch).ToList();
            foreach (var group in bySample)
            {
                foreach (var correlate in group.Select(p => p.Correlate).Where(c => c != null).Distinct())
                {
                    correlate.IsManual = false;
                }

                group.Key.CorrelatePeaks();
            }

            if (bySample.Count > 0) batch.PeakList.SetListModified();
        }

        private static IEnumerable<IGrouping<Sample, Peak>> SelectedPeaksBySample(Batch batch) =>
            batch.PeakList.Selection.Where(p => p != null && p.IsValid() && p.Chromatogram.Sample != null).Distinct().GroupBy(p => p.Chromatogram.Sample);

        private static void Detach(Sample sample, Peak peak)
        {
            var correlate = peak.Correlate;
            if (correlate == null) return;

            correlate.Peaks.Remove(peak);
            peak.Correlate = null;
            if (correlate.Peaks.Count == 0) sample.Correlates.Remove(correlate);
        }

        /// <summary>
        /// Correlates are numbered in retention order, as Sample.CorrelatePeaks does.
        /// </summary>
        private static void Renumber(Sample sample)
        {
            var ordered = sample.Correlates.OrderBy(c => c.Peaks.Min(p => p.Rt)).ToList();
            sample.Correlates.Clear();
            sample.Correlates.AddRange(ordered);
            for (var i = 0; i < ordered.Count; i++)
            {
                ordered[i].PrimaryIndex = i + 1;
            }
        }
    }
}
