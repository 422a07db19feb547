/*
 * Batch holds five master lists (samples, chromatograms, peaks, hits, lineups), each built with a
 * reference back to this batch, plus shared view state: the current retention time and X range,
 * each broadcast through its own event. A change is signalled through RaiseChanged, which clears
 * both saved flags and fires OnChanged. Pending modifications live in _modified and in each list's
 * flags until InvokeChangeHandlers or ClearModified resets them. The calculation methods work over
 * LineupList in list order. CalculateNameCount and FindDuplicateLineups renumber the rows first,
 * so row numbers match positions before they are used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace UnknownProcessor
{
    /// <summary>
    /// The samples of one batch with their chromatograms, peaks, hits and lineups. Changes are
    /// collected as flags and handed to the windows by the main window's timer
    /// (InvokeChangeHandlers, InvokeSelectionHandlers).
    /// </summary>
    public partial class Batch
    {
        /// <summary>
        /// Ten colours. RecalculateLineupColor cycles through them by index modulo the length, so
        /// the 11th lineup in retention order gets Red again.
        /// </summary>
        private static readonly Color[] LineupColors =
        {
            Color.Red, Color.Green, Color.Blue, Color.Orange, Color.Purple, Color.Teal, Color.Brown, Color.Magenta, Color.Olive, Color.SteelBlue
        };

        private Sample _referenceSample;
        /// <summary>
        /// Set by SetModified for changes that belong to no list. It is cleared by ClearModified
        /// and InvokeChangeHandlers. It is volatile, so reads of IsModified on another thread see
        /// the latest write.
        /// </summary>
        private volatile bool _modified;

        /// <summary>
        /// Each list receives this batch, so list-level changes can reach RaiseChanged and the
        /// other lists.
        /// </summary>
        public Batch()
        {
            SampleList = new SampleList(this);
            ChromatogramList = new ChromatogramList(this);
            PeakList = new PeakList(this);
            HitList = new HitList(this);
            LineupList = new LineupList(this);
        }

        public event Action OnChanged;
        public event Action OnUndoStackChanged;
        public event EventHandler CurrentRtChanged;
        public event Action CurrentXRangeChanged;

        public SampleList SampleList { get; }
        public ChromatogramList ChromatogramList { get; }
        public PeakList PeakList { get; }
        public HitList HitList { get; }
        public LineupList LineupList { get; }

        /// <summary>
        /// Builds a new array on each access, always in sample, chromatogram, peak, hit, lineup
        /// order.
        /// </summary>
        public IEnumerable<IMasterList> MasterLists => new IMasterList[] { SampleList, ChromatogramList, PeakList, HitList, LineupList };

        /// <summary>
        /// The data folder the batch file lies in.
        /// </summary>
        public string BatchPath { get; set; }

        public string Name { get; set; }

        public Sample ReferenceSample
        {
            get => _referenceSample;
            // The setter does not check that the sample belongs to SampleList; Calculate and
            // ToText treat a sample outside the list as no reference. Marking SampleList modified
            // makes the change travel with the sample list's handlers.
            set
            {
                _referenceSample = value;
                SampleList.SetItemModified();
            }
        }

        /// <summary>
        /// Starts true for an empty batch. RaiseChanged(true) clears it, and
        /// BatchPersisterService.WriteToFile sets it again after a successful write.
        /// </summary>
        public bool IsSavedToFile { get; set; } = true;

        public bool IsSavedToUndo { get; set; } = true;

        /// <summary>
        /// True while either the batch-level flag or any list's flag is set.
        /// </summary>
        public bool IsModified => _modified || MasterLists.Any(l => l.IsModified);

        public bool IsSelectionChanged => MasterLists.Any(l => l.IsSelectionChanged);

        public bool UseBatchMatchColor { get; set; }

        public double CurrentRt { get; private set; }

        public DataRange XRange { get; private set; } = new DataRange(0, 0);

        /// <summary>
        /// OnChanged fires even when modified is false, e.g. for a change that need not be saved,
        /// and the saved flags are then left alone.
        /// </summary>
        internal void RaiseChanged(bool modified)
        {
            if (modified)
            {
                IsSavedToFile = false;
                IsSavedToUndo = false;
            }
            OnChanged?.Invoke();
        }

        public void SetModified()
        {
            _modified = true;
            RaiseChanged(true);
        }

        /// <summary>
        /// Only resets flags: it raises no event and leaves IsSavedToFile and IsSavedToUndo
        /// untouched.
        /// </summary>
        public void ClearModified()
        {
            _modified = false;
            SampleList.ClearFlags();
            ChromatogramList.ClearFlags();
            PeakList.ClearFlags();
            HitList.ClearFlags();
            LineupList.ClearFlags();
        }

        /// <summary>
        /// Clears from lineups down to samples, so each list is emptied before the items its
        /// entries point to. Comments, BatchPath, Name and the quant results are kept.
        /// </summary>
        public void Clear()
        {
            LineupList.Clear();
            HitList.Clear();
            PeakList.Clear();
            ChromatogramList.Clear();
            SampleList.Clear();
            _referenceSample = null;
            UseBatchMatchColor = false;
        }

        public void InvokeChangeHandlers()
        {
            // Reset before dispatch, so a handler that calls SetModified leaves the flag set for
            // the next timer tick.
            _modified = false;
            SampleList.InvokeChangeHandlers();
            ChromatogramList.InvokeChangeHandlers();
            PeakList.InvokeChangeHandlers();
            HitList.InvokeChangeHandlers();
            LineupList.InvokeChangeHandlers();
        }

        public void InvokeSelectionHandlers()
        {
            SampleList.InvokeSelectionHandlers();
            ChromatogramList.InvokeSelectionHandlers();
            PeakList.InvokeSelectionHandlers();
            HitList.InvokeSelectionHandlers();
            LineupList.InvokeSelectionHandlers();
        }

        public void InvokeUndoStackChanged() => OnUndoStackChanged?.Invoke();

        /// <summary>
        /// Marks every item for the next write; FormLineup calls it on each rebuild, so it raises
        /// no change.
        /// </summary>
        public void SetItemsSaveFlag(bool saveFlag = true)
        {
            // Each item of every list is cast to Item; the lists must enumerate Item instances
            // only.
            foreach (var list in MasterLists)
            {
                foreach (Item item in list)
                    item.SaveFlag = saveFlag;
            }
        }

        /// <summary>
        /// Gives every sample a unique PrimaryIndex, keeping the ones already unique.
        /// </summary>
        public void ReIndexPrimary()
        {
            var used = new HashSet<int>();
            // Fresh numbers start above the current maximum, so they never collide with a value
            // held by a later sample. Example: indexes 3, 3, 0 give next = 4; the first 3 stays,
            // the second becomes 4 and the 0 becomes 5.
            var next = SampleList.Select(s => s.PrimaryIndex).DefaultIfEmpty(0).Max() + 1;
            foreach (var sample in SampleList)
            {
                // HashSet.Add returns false for a value already seen, so the second and later
                // holders of a number are renumbered; zero and negative indexes always are.
                if (sample.PrimaryIndex <= 0 || !used.Add(sample.PrimaryIndex))
                {
                    sample.PrimaryIndex = next++;
                    used.Add(sample.PrimaryIndex);
                }
            }
        }

        public Lineup NewLineup(Peak peak)
        {
            // RowNumber is set to the row the lineup will take as the last item, which assumes
            // rows are still numbered 1..Count.
            var lineup = new Lineup { RowNumber = LineupList.Count + 1 };
            LineupList.AddItem(lineup);
            // The lineup is in the list before it gets its first peak.
            lineup.AddPeak(peak);
            return lineup;
        }

        public void CalculateNameCount()
        {
            RenumberLineups();
            foreach (var lineup in LineupList)
            {
                // Counts distinct non-blank names among the lineup's peaks, ignoring case.
                // Example: "Benzene", "benzene" and "" count as 1.
                lineup.NameCount = lineup.Peaks.Select(p => p.NamePeak.Name).Where(n => !string.IsNullOrWhiteSpace(n)).Distinct(StringComparer.OrdinalIgnoreCase).Count();
            }
        }

        /// <summary>
        /// A lineup whose name or CAS an earlier lineup already has gets that lineup's row number.
        /// </summary>
        public void FindDuplicateLineups()
        {
            RenumberLineups();
            var first = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            foreach (var lineup in LineupList)
            {
                // Reset first, so a lineup that is no longer a duplicate reads 0.
                lineup.FirstDuplicateNameOrCas = 0;
                // The "N" and "C" prefixes keep a name from matching an identical CAS; the filter
                // drops keys whose remainder is empty or blank.
                foreach (var key in new[] { "N" + lineup.Name, "C" + lineup.Cas }.Where(k => k.Length > 1 && !string.IsNullOrWhiteSpace(k.Substring(1))))
                {
                    // Only the first match is kept, with the name tried before the CAS. Example:
                    // row 1 named A, row 2 with CAS X, row 3 named A with CAS X gives row 3 the
                    // value 1.
                    if (first.TryGetValue(key, out var row))
                    {
                        if (lineup.FirstDuplicateNameOrCas == 0)
                            lineup.FirstDuplicateNameOrCas = row;
                    }
                    else
                        first[key] = lineup.RowNumber;
                }
            }
        }

        /// <summary>
        /// Lineup totals, the reference sample's peaks and the sample group averages.
        /// </summary>
        public void Calculate()
        {
            var reference = ReferenceSample != null && SampleList.Contains(ReferenceSample) ? ReferenceSample : null;
            foreach (var lineup in LineupList)
            {
                lineup.CalculatePeakTotals();
                // Sorted by response, largest first, so the FirstOrDefault below picks the largest
                // reference peak of each chromatogram type; with no reference the list is empty
                // and every peak gets null.
                var referencePeaks = lineup.Peaks.Where(p => reference != null && p.Chromatogram?.Sample == reference).OrderByDescending(p => p.Response).ToList();
                foreach (var peak in lineup.Peaks)
                {
                    // Peaks of the reference sample itself get no reference peak.
                    peak.ReferenceSamplePeak = peak.Chromatogram?.Sample == reference
                        ? null
                        : referencePeaks.FirstOrDefault(p => p.ChromatogramType == peak.ChromatogramType);
                }
                // Groups by sample group (blank when none) and chromatogram type, so amounts of
                // different types are never averaged together.
                var groups = lineup.Peaks.GroupBy(p => (p.Chromatogram?.Sample?.SampleGroup ?? "", p.ChromatogramType));
                foreach (var group in groups)
                {
                    // Peaks without an amount are left out of the statistics but still receive the
                    // group's values below.
                    var amounts = group.Select(p => p.Amount).Where(a => a.HasValue).Select(a => a.Value).ToList();
                    var average = amounts.Count > 0 ? amounts.Average() : double.NaN;
                    // Relative standard deviation using n−1. It is NaN for fewer than two amounts
                    // or a zero mean. Example: amounts 2 and 4 give mean 3 and squared deviations
                    // summing to 2; the deviation is √2 ≈ 1.414, and 1.414 / 3 × 100 ≈ 47.1%.
                    var rsd = amounts.Count > 1 && average != 0
                        ? Math.Sqrt(amounts.Sum(a => (a - average) * (a - average)) / (amounts.Count - 1)) / Math.Abs(average) * 100
                        : double.NaN;
                    foreach (var peak in group)
                    {
                        peak.SampleGroupAverageAmount = average;
                        peak.SampleGroupAverageAmountRsdPercent = rsd;
                    }
                }
            }
        }

        /// <summary>
        /// Colours the lineups in retention order from a short palette, so neighbours differ.
        /// </summary>
        public void RecalculateLineupColor()
        {
            var i = 0;
            // Lineups are ordered by the mean retention time of their peaks; a lineup with no
            // peaks counts as 0 and comes first. ToList fixes the order before the colours are
            // assigned.
            foreach (var lineup in LineupList.OrderBy(l => l.Peaks.Select(p => p.Rt).DefaultIfEmpty(0).Average()).ToList())
                lineup.Color = LineupColors[i++ % LineupColors.Length];
            // One modified mark covers all recoloured lineups.
            LineupList.SetItemModified();
        }

        public void SetCurrentRt(object sender, double rt)
        {
            CurrentRt = rt;
            // Raised on every call, with no equality check; the caller becomes the event sender.
            CurrentRtChanged?.Invoke(sender, EventArgs.Empty);
        }

        public void SetCurrentXRange(DataRange range)
        {
            XRange = range;
            // Raised on every call, even for an unchanged range.
            CurrentXRangeChanged?.Invoke();
        }

        private void RenumberLineups()
        {
            // Rows are 1-based and follow list order.
            var row = 1;
            foreach (var lineup in LineupList)
                lineup.RowNumber = row++;
        }
    }
}
