/*
 * Holds one compound's peaks across the batch's samples and the values of its grid row. Membership
 * changes go through AddPeak and RemovePeak, which keep the Peaks list and each peak's Lineup
 * reference in step and take an emptied lineup out of the batch. Name, CAS, review, report and
 * multiplier columns are worked out from the peaks on each read. RT, RI, peak count and max area
 * are stored and change only when CalculatePeakTotals runs.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using UnknownProcessor.Grid;

namespace UnknownProcessor
{
    /// <summary>
    /// One compound across the samples of the batch: a row of the lineup table.
    /// </summary>
    public partial class Lineup : Item
    {
        /// <summary>
        /// Drawn by FormLineup as bars of the samples' areas.
        /// </summary>
        [GridColumn("Area curve")]
        public string CurveOfArea => string.Empty;

        [GridColumn("#"), GridToolTip("Row number"), GridReadOnly]
        public int RowNumber { get; set; }

        [GridColumn("Name")]
        public string Name => NamedPeak?.Name;

        [GridColumn("CAS")]
        public string Cas => NamedPeak?.Cas;

        [GridColumn("RI"), GridToolTip("Average retention index"), GridFormat("0")]
        public double Ri { get; private set; }

        [GridColumn("RT"), GridToolTip("Average retention time [min]"), GridFormat("0.000")]
        public double Rt { get; private set; }

        [GridColumn("Peaks")]
        public int PeakCount { get; private set; }

        [GridColumn("Max area"), GridFormat("0")]
        public double MaxArea { get; private set; }

        [GridColumn("Names"), GridToolTip("Number of different names of the peaks"), GridReadOnly]
        public int NameCount { get; set; }

        [GridColumn("Dup"), GridToolTip("Row of the first lineup with the same name or CAS"), GridReadOnly]
        public int FirstDuplicateNameOrCas { get; set; }

        /// <summary>
        /// The status of all peaks when they agree, else empty.
        /// </summary>
        [GridColumn("Review")]
        public ReviewStatus? ReviewStatus
        {
            get
            {
                var statuses = Peaks.Select(p => p.ReviewStatus).Distinct().ToList();
                // An empty lineup gets null too, since zero distinct values is not one.
                return statuses.Count == 1 ? statuses[0] : (ReviewStatus?)null;
            }
        }

        [GridColumn("Report")]
        public ReportCalculation? ReportCalculation
        {
            get
            {
                var calculations = Peaks.Select(p => p.ReportCalculation).Distinct().ToList();
                return calculations.Count == 1 ? calculations[0] : (ReportCalculation?)null;
            }
        }

        [GridColumn("Mult"), GridToolTip("Number of peaks with a multiplier")]
        public int Multiplied => Peaks.Count(p => p.Multiplier != 1);

        public List<Peak> Peaks { get; } = new List<Peak>();

        public Color Color { get; set; } = Color.White;

        public bool IsManual { get; set; }

        public bool RequireLineup { get; set; }

        /// <summary>
        /// Takes the NamePeak of each peak, keeps those with a non-blank name and picks the highest
        /// review status, then the best match. When none has a name, Name and CAS are null.
        /// </summary>
        private Peak NamedPeak => Peaks.Select(p => p.NamePeak)
                                       .Where(p => !string.IsNullOrWhiteSpace(p.Name))
                                       .OrderByDescending(p => p.ReviewStatus)
                                       .ThenByDescending(p => p.Match)
                                       .FirstOrDefault();

        public void SetRequireLineup()
        {
            RequireLineup = true;
        }

        /// <summary>
        /// Moves the peak into this lineup; a lineup left empty leaves the batch.
        /// </summary>
        public void AddPeak(Peak peak)
        {
            // Without this, adding a peak that is already here would put it in Peaks twice.
            if (peak.Lineup == this)
                return;
            // Leaving the old lineup first can take that lineup out of the batch when this was its
            // last peak.
            peak.Lineup?.RemovePeak(peak);
            Peaks.Add(peak);
            peak.Lineup = this;
            List?.SetListModified();
        }

        public void RemovePeak(Peak peak)
        {
            if (!Peaks.Remove(peak))
                return;
            // A peak that already points to another lineup keeps that reference.
            if (peak.Lineup == this)
                peak.Lineup = null;
            if (Peaks.Count == 0)
                Batch?.LineupList.RemoveItem(this);
            else
                List?.SetListModified();
        }

        public void CalculatePeakTotals()
        {
            PeakCount = Peaks.Count;
            // AddPeak and RemovePeak leave these totals alone, so they hold the values of the last
            // call until this runs again.
            Rt = PeakCount > 0 ? Peaks.Average(p => p.Rt) : 0;
            // An RI of 1.1 or below counts as missing: RIs of 0, 1012 and 1016 average to 1014,
            // and a lineup with none gets 0.
            var ris = Peaks.Where(p => p.Ri > 1.1).Select(p => p.Ri).ToList();
            Ri = ris.Count > 0 ? ris.Average() : 0;
            MaxArea = PeakCount > 0 ? Peaks.Max(p => p.MultipliedArea) : 0;
        }
    }
}
