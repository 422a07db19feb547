/*
 * Holds one chromatogram peak: its measured bounds and areas, the compound it is named as, and its
 * links to library hits, its correlate, its lineup and its neighbours in the chromatogram. Grid
 * and export columns such as amount, RI difference and reference differences are derived on each
 * read from the stored values and the sample's internal standard settings. Hits are kept in a
 * locked list that is mirrored into the batch's HitList. Accepting or copying a hit writes the
 * compound's name, CAS, match, RI and library into the peak. Delete unlinks the peak from the
 * hits, lineup, correlate, neighbour chain, chromatogram and batch peak list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using UnknownProcessor.Extensions;
using UnknownProcessor.Grid;

namespace UnknownProcessor
{
    /// <summary>
    /// A peak of a chromatogram, with its library hits, its correlate (the TIC and FID peaks of
    /// one compound) and its lineup (the same compound across the samples).
    /// </summary>
    public partial class Peak : Item
    {
        /// <summary>
        /// Property names as constants, so the keys follow a rename of the property.
        /// </summary>
        public const string CorrelationRelationField = nameof(CorrelationRelation);
        public const string RowNumberField = nameof(RowNumber);
        public const string RtField = nameof(Rt);
        public const string CorrelateIndexField = nameof(CorrelateIndex);
        public const string LineupIndexField = nameof(LineupIndex);
        public const string GroupField = nameof(Group);
        public const string ProposedGroupField = nameof(ProposedGroup);

        /// <summary>
        /// Locked by AddHit, ClearHits and RemoveHit; every hit added here is also added to the
        /// batch's HitList.
        /// </summary>
        private readonly List<Hit> _hits = new List<Hit>();
        private ReviewStatus _reviewStatus;
        private ReportCalculation _reportCalculation = ReportCalculation.Report;
        private string _group;

        public Peak(Chromatogram chromatogram)
        {
            Chromatogram = chromatogram;
        }

        [GridColumn("#"), GridToolTip("Row number")]
        public int RowNumber => DisplayOrder + 1;

        [GridColumn("Corr"), GridToolTip("Correlated TIC and FID peaks")]
        public int CorrelationRelation => CorrelateIndex;

        [GridColumn("RT"), GridToolTip("Retention time [min]"), GridReadOnly, GridFormat("0.000"), Export, Report("Rt")]
        public double Rt { get; set; }

        [GridColumn("RI"), GridToolTip("Retention index"), GridReadOnly, GridFormat("0"), Export, Report("Ri")]
        public double Ri { get; set; }

        [GridColumn("Lib RI"), GridToolTip("Library retention index"), GridReadOnly, GridFormat("0"), Export, Report("LibRi")]
        public double? LibRi { get; set; }

        [GridColumn("RI Δ"), GridToolTip("Retention index minus library retention index"), GridFormat("0"), Export]
        public double RiDelta => LibRi > 1.1 && Ri > 1.1 ? Ri - LibRi.Value : double.NaN;

        [GridColumn("|RI Δ|"), GridFormat("0"), Export]
        public double RiDeltaAbs => Math.Abs(RiDelta);

        [GridColumn("RI match"), GridToolTip("Match lowered by the retention index difference"), Export]
        public int RiMatch => Hit.CalculateRiMatch(Match, RiDelta);

        [GridColumn("Match"), GridReadOnly, Export, Report("Match")]
        public int Match { get; set; }

        [GridColumn("Name"), GridReadOnly, Export, Report("Name")]
        public string Name { get; set; }

        [GridColumn("CAS"), GridReadOnly, Export, Report("Cas")]
        public string Cas { get; set; }

        [GridColumn("Library"), Export, Report("Library")]
        public string LibraryWithoutExtension => Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(Library ?? ""));

        [GridColumn("Height"), GridReadOnly, GridFormat("0"), Export, Report("Height")]
        public double Height { get; set; }

        [GridColumn("Area"), GridReadOnly, GridFormat("0"), Export, Report("Area")]
        public double Response { get; set; }

        [GridColumn("Multiplier"), GridReadOnly, GridFormat("0.###"), Export, Report("Multiplier")]
        public double Multiplier { get; set; } = 1;

        [GridColumn("Amount"), GridFormat("0.000"), Export, Report("Amount")]
        public double? Amount
        {
            get
            {
                // Null without a sample, with an internal standard response that is null or not
                // above 0, or with no internal standard amount. E.g. area 2000 times multiplier
                // 1.5 is 3000; 3000 / 6000 * 10 * 2 (dilution) gives 10.
                var sample = Chromatogram?.Sample;
                if (sample?.IstdResponse > 0 && sample.IstdAmount.HasValue)
                    return MultipliedArea / sample.IstdResponse.Value * sample.IstdAmount.Value * sample.Dilution;
                return null;
            }
        }

        [GridColumn("S/N"), GridToolTip("Signal to noise"), GridReadOnly, GridFormat("0.0"), Export, Report("SignalToNoise")]
        public double SignalToNoise { get; set; }

        [GridColumn("Review"), GridReadOnly, Export, Report("ReviewStatus")]
        public ReviewStatus ReviewStatus
        {
            get => _reviewStatus;
            set
            {
                // Marks the peak modified on every set, even when the value is unchanged.
                _reviewStatus = value;
                SetModified();
            }
        }

        [GridColumn("Report"), GridReadOnly, Export, Report("ReportCalculation")]
        public ReportCalculation ReportCalculation
        {
            get => _reportCalculation;
            set
            {
                _reportCalculation = value;
                SetModified();
            }
        }

        [GridColumn("Group"), GridReadOnly, Export, Report("Group")]
        public string Group
        {
            get => _group;
            set
            {
                // Set before the proposal, which reads _group and clears ProposedGroup when the
                // two match.
                _group = value;
                ProposeGroupInLineup();
                SetModified();
            }
        }

        [GridColumn("Proposed group"), GridToolTip("Double-click to accept"), GridReadOnly, Export]
        public string ProposedGroup { get; set; }

        [GridColumn("Corr #"), GridToolTip("Correlate number")]
        public int CorrelateIndex => Correlate?.PrimaryIndex ?? 0;

        [GridColumn("Lineup"), GridToolTip("Lineup row number")]
        public int LineupIndex => Lineup?.RowNumber ?? 0;

        [GridColumn("Ref %"), GridToolTip("Area difference to the reference sample [%]"), GridFormat("0.0"), Export]
        public double ReferencePercentDifference
        {
            get
            {
                // NaN when there is no reference peak or its area is not above 0; e.g. area 120
                // against 100 gives 20.
                var reference = ReferenceSamplePeak?.MultipliedArea ?? 0;
                return reference > 0 ? (MultipliedArea - reference) / reference * 100 : double.NaN;
            }
        }

        [GridColumn("Ref amount %"), GridToolTip("Amount difference to the reference sample [%]"), GridFormat("0.0"), Export]
        public double ReferenceFactorDifference
        {
            get
            {
                // Same as the area difference but on Amount, so NaN also when either amount is
                // missing.
                var reference = ReferenceSamplePeak?.Amount ?? 0;
                return reference > 0 && Amount.HasValue ? (Amount.Value - reference) / reference * 100 : double.NaN;
            }
        }

        [Export, Report("MultipliedArea")]
        public double MultipliedArea => Response * Multiplier;

        [Report("ReportIndex")]
        public int ReportIndex { get; set; }

        public Chromatogram Chromatogram { get; }

        public ChromatogramType ChromatogramType => Chromatogram.ChromatogramType;

        public Lineup Lineup { get; set; }

        public Correlate Correlate { get; set; }

        /// <summary>
        /// 1 without a correlate, counting the peak alone.
        /// </summary>
        public int CorrelateSize => Correlate?.Peaks.Count ?? 1;

        /// <summary>
        /// The peak of the same lineup and detector in the reference sample (Batch.Calculate).
        /// </summary>
        public Peak ReferenceSamplePeak { get; set; }

        /// <summary>
        /// The peak that names this one: an FID peak has no spectrum and takes the name of its
        /// correlated MS peak.
        /// </summary>
        public Peak NamePeak => ChromatogramType == ChromatogramType.FlameIonizationDetector && string.IsNullOrWhiteSpace(Name) ? Correlate?.MainMsPeak ?? this : this;

        public string Library { get; set; }

        public int BatchMatch { get; set; }

        public double SampleGroupAverageAmount { get; set; } = double.NaN;

        public double SampleGroupAverageAmountRsdPercent { get; set; } = double.NaN;

        /// <summary>
        /// Batch-match colouring wins when the batch asks for it; otherwise the lineup colour, or
        /// white with no lineup.
        /// </summary>
        public Color Color => Batch?.UseBatchMatchColor == true ? GetBatchMatchColor(BatchMatch) : Lineup?.Color ?? Color.White;

        public int DisplayOrder { get; set; }

        /// <summary>
        /// Set only by Delete, which also uses it to return on a second call.
        /// </summary>
        public bool Deleted { get; private set; }

        /// <summary>
        /// Set when the peak has to be lined up again (read by Liner).
        /// </summary>
        public bool RequireLineup { get; set; }

        public IEnumerable<Hit> Hits => _hits;

        /// <summary>
        /// Written only by AcceptHit, CopyHitInfoFrom, ClearHits, RemoveHit and SetAcceptedHit.
        /// </summary>
        public Hit AcceptedHit { get; private set; }

        public PeakSpectrum Spectrum { get; set; }

        public bool HasSpectrum => Spectrum?.HasData() == true;

        public string SpectrumTitle => Spectrum?.Title;

        public bool Deconvoluted { get; set; }

        public double StartX { get; set; }
        public double EndX { get; set; }
        public double StartY { get; set; }
        public double EndY { get; set; }
        public double StartBl { get; set; }
        public double EndBl { get; set; }
        public double Noise { get; set; }

        /// <summary>
        /// Neighbour chain within the chromatogram; Delete links the two neighbours to each other.
        /// </summary>
        public Peak Previous { get; set; }
        public Peak Next { get; set; }

        /// <summary>
        /// White for no match, then from blue to red as the match grows.
        /// </summary>
        public static Color GetBatchMatchColor(int batchMatch)
        {
            if (batchMatch <= 0)
                return Color.White;
            // Matches above 999 are capped so f stays at most 1; e.g. 500 gives f of about 0.5,
            // used both for the blue-to-red mix and for its blend with white.
            var f = Math.Min(batchMatch, 999) / 999.0;
            return Color.White.Blend(Color.Blue.Blend(Color.Red, f), f);
        }

        public bool IsValid() => !Deleted && Chromatogram != null;

        public Color GetReferenceFactorDifferenceColor()
        {
            // Abs keeps NaN, so a missing difference gives white before the limits are read.
            var difference = Math.Abs(ReferenceFactorDifference);
            if (double.IsNaN(difference))
                return Color.White;
            var limits = AppSettings.Instance.CurrentMethod.LineupParameters;
            // The error limit is checked first, so a difference beyond both limits gives red, not
            // orange.
            if (difference > limits.ReferenceFactorDifferenceError)
                return Color.Red;
            return difference > limits.ReferenceFactorDifferenceWarning ? Color.Orange : Color.LimeGreen;
        }

        public void SetRequireLineup()
        {
            RequireLineup = true;
        }

        public void AddHit(Hit hit)
        {
            lock (_hits)
            {
                _hits.Add(hit);
            }
            // Skipped when the peak has no sample or batch; the peak's own list still gets the
            // hit.
            Chromatogram?.Sample?.Batch?.HitList.AddItem(hit);
        }

        public void ClearHits()
        {
            // Hits leave the batch list before the peak's own list is cleared; Name, Cas and the
            // other identity values are left as they are.
            var batch = Chromatogram?.Sample?.Batch;
            foreach (var hit in _hits.ToList())
                batch?.HitList.RemoveItem(hit);
            lock (_hits)
            {
                _hits.Clear();
            }
            AcceptedHit = null;
        }

        /// <summary>
        /// Takes the hit's compound as the peak's identity; null clears it. A search (auto) does
        /// not replace the hit of a peak the user has approved.
        /// </summary>
        public void AcceptHit(Hit hit, bool auto)
        {
            // Only an automatic call is refused, and only for a reviewed-as-approved-or-higher
            // peak that already has a hit; a manual call always replaces it. A null hit clears
            // name, CAS and library and sets match 0.
            if (auto && ReviewStatus >= ReviewStatus.Approved && AcceptedHit != null)
                return;
            AcceptedHit = hit;
            Name = hit?.Name;
            Cas = hit?.Cas;
            Match = hit?.Match ?? 0;
            LibRi = hit?.LibEntry?.Ri;
            Library = hit?.LibEntry?.Library;
            SetModified();
        }

        /// <summary>
        /// The hit of the first library by priority with the highest match.
        /// </summary>
        public Hit FindBestHit() => _hits.OrderByDescending(h => h.PriorityAndMatch).FirstOrDefault();

        /// <summary>
        /// Takes the compound and review status of another peak (of the same lineup); this peak's
        /// own hit for that compound, if any, becomes its accepted hit.
        /// </summary>
        public void CopyHitInfoFrom(Peak source)
        {
            if (source == null || source == this)
                return;
            // An unnamed FID source is read through its correlated MS peak, so the compound comes
            // from where it was identified.
            var namePeak = source.NamePeak;
            // The same library entry is tried first; a case-insensitive name match is the
            // fallback, and null remains when neither is found.
            AcceptedHit = _hits.FirstOrDefault(h => h.LibEntry != null && h.LibEntry == namePeak.AcceptedHit?.LibEntry)
                          ?? _hits.FirstOrDefault(h => !string.IsNullOrWhiteSpace(h.Name) && string.Equals(h.Name, namePeak.Name, StringComparison.OrdinalIgnoreCase));
            Name = namePeak.Name;
            Cas = namePeak.Cas;
            LibRi = namePeak.LibRi;
            Library = namePeak.Library;
            // The match is this peak's own hit's match, 0 without one, not the source's match.
            Match = AcceptedHit?.Match ?? 0;
            // Written to the field, not the property; the single SetModified below covers it.
            // Group is not copied.
            _reviewStatus = source.ReviewStatus;
            SetModified();
        }

        /// <summary>
        /// Batch match of every peak of the batch against this peak's spectrum (999 for itself).
        /// </summary>
        public void MatchWithBatch()
        {
            var batch = Batch;
            if (batch == null)
                return;
            foreach (var peak in batch.PeakList)
            {
                // 999 is the value given to the peak's own row.
                if (peak == this)
                    peak.BatchMatch = 999;
                else
                    peak.BatchMatch = HasSpectrum && peak.HasSpectrum ? Spectrum.SpectrumPoints.MatchFactor(peak.Spectrum.SpectrumPoints) : 0;
            }
            // One modified notice for the whole list after all matches are written.
            batch.PeakList.SetItemModified();
        }

        /// <summary>
        /// Removes the peak with its hits from the batch, its lineup and its correlate.
        /// </summary>
        public void Delete()
        {
            if (Deleted)
                return;
            // Set before anything else, so a call reached again during the removal returns at
            // once.
            Deleted = true;
            // Captured before the peak leaves its chromatogram.
            var sample = Chromatogram?.Sample;
            var batch = sample?.Batch;
            ClearHits();
            Lineup?.RemovePeak(this);
            if (Correlate != null)
            {
                Correlate.Peaks.Remove(this);
                // A correlate left without peaks is removed from the sample.
                if (Correlate.Peaks.Count == 0)
                    sample?.Correlates.Remove(Correlate);
            }
            if (Previous != null)
                Previous.Next = Next;
            if (Next != null)
                Next.Previous = Previous;
            // The peak's own Previous and Next are left pointing at its old neighbours.
            Chromatogram?.Peaks.Remove(this);
            batch?.PeakList.RemoveItem(this);
        }
    }

    /// <summary>
    /// The mass spectrum of a peak: the apex scan, or the deconvoluted spectrum.
    /// </summary>
    public class PeakSpectrum
    {
        public PeakSpectrum(SpectrumPoints spectrumPoints, string title)
        {
            SpectrumPoints = spectrumPoints;
            Title = title;
        }

        public SpectrumPoints SpectrumPoints { get; }

        public string Title { get; }

        /// <summary>
        /// False when there are no spectrum points at all, not only when they are empty.
        /// </summary>
        public bool HasData() => SpectrumPoints?.HasData() == true;
    }
}
