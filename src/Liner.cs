using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using UnknownProcessor.Utils;

namespace UnknownProcessor
{
    /// <summary>
    /// Lines up the batch's peaks across samples. The peaks of one correlate go together, led by
    /// its main MS peak (its FID peak when it has no MS peak). A lead joins the lineup nearest in
    /// retention index (in retention time when either side has no index) whose spectrum matches
    /// and that has no peak of its sample yet; the enabled rows of the lineup parameters are tried
    /// one after another, and a lead that fits none starts a lineup of its own.
    /// </summary>
    public static class Liner
    {
        /// <summary>
        /// Lines up every peak that requires it or has no lineup; peaks of manual lineups stay.
        /// </summary>
        public static void Execute(Form owner, Batch batch)
        {
            using (new HourGlass())
            {
                var passes = LineupParametersList.FromFile().Where(p => p.Enabled).ToList();
                if (passes.Count == 0)
                    passes.Add(new LineupParameters());

                var pending = batch.PeakList.Where(p => p.RequireLineup || p.Lineup == null).ToList();
                pending.ForEach(p => p.RequireLineup = false);
                var leads = pending.Where(p => p.IsValid()).Select(Lead).Distinct().OrderByDescending(p => p.Height).ToList();

                foreach (var peak in leads.SelectMany(Members).Where(p => p.Lineup?.IsManual == false))
                    peak.Lineup.RemovePeak(peak);

                var references = batch.LineupList.ToDictionary(l => l, l => new Reference(l));
                foreach (var lead in leads)
                {
                    var lineup = lead.Lineup ?? FindLineup(lead, references.Values, passes) ?? batch.NewLineup(lead);
                    foreach (var member in Members(lead).Where(p => p.Lineup == null))
                        lineup.AddPeak(member);
                    references[lineup] = new Reference(lineup);
                }

                NameFromWellKnownCompounds(batch, passes[0].RiWindow);
                SortLineups(batch);
                batch.CalculateNameCount();
                batch.LineupList.ForEach(l => l.CalculatePeakTotals());
                batch.LineupList.SetListModified();
            }
        }

        /// <summary>
        /// Dissolves every lineup that is not manual and lines all their peaks up again with the
        /// lineup parameters as the file holds them now.
        /// </summary>
        public static void Reset(Form owner, Batch batch)
        {
            foreach (var lineup in batch.LineupList.Where(l => !l.IsManual).ToList())
            {
                foreach (var peak in lineup.Peaks.ToList())
                    lineup.RemovePeak(peak);
            }
            Execute(owner, batch);
            batch.RecalculateLineupColor();
        }

        /// <summary>
        /// Lineups in retention order, so that neighbouring rows hold neighbouring compounds.
        /// </summary>
        internal static void SortLineups(Batch batch)
        {
            lock (batch.LineupList.SyncRoot)
            {
                batch.LineupList.Sort((a, b) => Reference.LeadRt(a).CompareTo(Reference.LeadRt(b)));
            }
        }

        /// <summary>
        /// The peak that places its correlate in a lineup.
        /// </summary>
        internal static Peak Lead(Peak peak) => peak.Correlate?.MainMsPeak ?? peak.Correlate?.MainFidPeak ?? peak;

        private static IEnumerable<Peak> Members(Peak lead) => (lead.Correlate?.Peaks ?? new List<Peak> { lead }).Where(p => p.IsValid()).ToList();

        private static Lineup FindLineup(Peak lead, IEnumerable<Reference> references, List<LineupParameters> passes)
        {
            var sample = lead.Chromatogram.Sample;
            // A manual lineup is kept as the user made it: no other peak joins it.
            var candidates = references.Where(r => r != null && !r.Lineup.IsManual && !r.Samples.Contains(sample)).ToList();
            foreach (var pass in passes)
            {
                var best = candidates.Select(r => new { r.Lineup, Score = r.Score(lead, pass) })
                                     .Where(s => s.Score.HasValue)
                                     .OrderBy(s => s.Score.Value)
                                     .FirstOrDefault();
                if (best != null)
                    return best.Lineup;
            }
            return null;
        }

        /// <summary>
        /// An enabled well-known compound names the lineup nearest to its retention index, within
        /// the window, when that lineup is unnamed or already names the same compound. Peaks the
        /// user approved keep their names.
        /// </summary>
        private static void NameFromWellKnownCompounds(Batch batch, double riWindow)
        {
            foreach (var compound in WellKnownCompoundList.FromFile().Where(c => c.Enabled && c.Ri > 1.1 && !string.IsNullOrWhiteSpace(c.Name)))
            {
                var lineup = batch.LineupList.Where(l => l.Peaks.Count > 0)
                                  .Select(l => new { Lineup = l, Ri = Reference.LeadRi(l) })
                                  .Where(l => l.Ri > 1.1 && Math.Abs(l.Ri - compound.Ri) <= riWindow)
                                  .OrderBy(l => Math.Abs(l.Ri - compound.Ri))
                                  .Select(l => l.Lineup)
                                  .FirstOrDefault();
                if (lineup == null)
                    continue;
                var nameable = string.IsNullOrWhiteSpace(lineup.Name)
                               || string.Equals(lineup.Name, compound.Name, StringComparison.OrdinalIgnoreCase)
                               || !string.IsNullOrWhiteSpace(compound.Cas) && string.Equals(lineup.Cas, compound.Cas, StringComparison.OrdinalIgnoreCase);
                if (!nameable)
                    continue;
                foreach (var peak in lineup.Peaks.Where(p => p.ReviewStatus < ReviewStatus.Approved))
                {
                    peak.Name = compound.Name;
                    peak.Cas = compound.Cas;
                    peak.SetModified();
                }
            }
        }

        /// <summary>
        /// What a lead is compared with: the averages of the lineup's leads and the spectrum of its
        /// tallest MS peak.
        /// </summary>
        private class Reference
        {
            public Reference(Lineup lineup)
            {
                Lineup = lineup;
                Samples = new HashSet<Sample>(lineup.Peaks.Select(p => p.Chromatogram.Sample));
                Rt = LeadRt(lineup);
                Ri = LeadRi(lineup);
                Spectrum = lineup.Peaks.Where(p => p.HasSpectrum).OrderByDescending(p => p.Height).FirstOrDefault()?.Spectrum.SpectrumPoints;
            }

            public Lineup Lineup { get; }

            public HashSet<Sample> Samples { get; }

            private double Rt { get; }

            private double Ri { get; }

            private SpectrumPoints Spectrum { get; }

            public static double LeadRt(Lineup lineup) => Leads(lineup).Select(p => p.Rt).DefaultIfEmpty(0).Average();

            public static double LeadRi(Lineup lineup) => Leads(lineup).Where(p => p.Ri > 1.1).Select(p => p.Ri).DefaultIfEmpty(0).Average();

            /// <summary>
            /// A lineup holding only peaks led from elsewhere (after a manual change) counts all of
            /// them.
            /// </summary>
            private static IEnumerable<Peak> Leads(Lineup lineup)
            {
                var leads = lineup.Peaks.Where(p => Lead(p) == p).ToList();
                return leads.Count > 0 ? leads : lineup.Peaks;
            }

            /// <summary>
            /// Lower is nearer: the distance as a part of the window plus the spectral mismatch;
            /// null when the lead does not fit this lineup in this pass.
            /// </summary>
            public double? Score(Peak lead, LineupParameters pass)
            {
                double distance;
                if (lead.Ri > 1.1 && Ri > 1.1 && pass.RiWindow > 0)
                    distance = Math.Abs(lead.Ri - Ri) / pass.RiWindow;
                else if (pass.RtWindow > 0)
                    distance = Math.Abs(lead.Rt - Rt) / pass.RtWindow;
                else
                    return null;
                if (distance > 1)
                    return null;
                var match = SpectrumPoints.NormMax;
                if (lead.HasSpectrum && Spectrum != null)
                {
                    match = Spectrum.MatchFactor(lead.Spectrum.SpectrumPoints);
                    if (match < pass.MinMatch)
                        return null;
                }
                return distance + (SpectrumPoints.NormMax - match) / SpectrumPoints.NormMax;
            }
        }
    }
}
