using System;
using System.Collections.Generic;
using System.Linq;

namespace UnknownProcessor
{
    /// <summary>
    /// Library search of the peaks' spectra.
    /// </summary>
    public partial class Analyzer
    {
        /// <summary>
        /// Keeps one hit per library entry on each peak (the same name and CAS from the same
        /// library file, e.g. an entry appended twice): the accepted one, else the best.
        /// </summary>
        public static void ReduceDuplicateLibEntries(Batch batch)
        {
            foreach (var peak in batch.PeakList.Where(p => p.Hits.Skip(1).Any()).ToList())
            {
                var duplicates = peak.Hits
                                     .GroupBy(h => Tuple.Create(h.LibEntry?.Library, h.Name?.ToUpperInvariant(), h.Cas))
                                     .SelectMany(g => g.OrderByDescending(h => h == peak.AcceptedHit).ThenByDescending(h => h.Match).Skip(1))
                                     .ToList();
                duplicates.ForEach(peak.RemoveHit);
            }
        }

        /// <summary>
        /// Replaces the peak's hits by the search result of its spectrum. A peak approved by the
        /// user keeps its accepted hit, so that the automatic accept after a search leaves it.
        /// </summary>
        public static void FindHits(Peak peak)
        {
            var kept = peak.ReviewStatus >= ReviewStatus.Approved ? peak.AcceptedHit : null;
            peak.ClearHits();
            if (peak.HasSpectrum)
            {
                var search = SpectrumSearch ?? (SpectrumSearch = new SpectrumSearch());
                foreach (var result in search.DoSearch(peak.Chromatogram?.Sample?.ColumnPhase, peak.Spectrum.SpectrumPoints, peak.Ri))
                    peak.AddHit(new Hit(peak, result.LibEntry, result.Match));
            }

            if (kept == null)
                return;
            var same = peak.Hits.FirstOrDefault(h => h.LibEntry?.Library == kept.LibEntry?.Library && h.Name == kept.Name);
            if (same == null)
                peak.AddHit(same = kept);
            peak.AcceptHit(same, false);
        }

        /// <summary>
        /// Searches the spectra of the sample's MS peaks and accepts each peak's best hit.
        /// </summary>
        public void SearchLibraries()
        {
            foreach (var peak in Sample.Tic?.Peaks.ToList() ?? new List<Peak>())
            {
                FindHits(peak);
                peak.AcceptHit(peak.FindBestHit(), true);
            }
        }
    }
}
