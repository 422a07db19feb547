/*
 * Holds one run of the batch: its descriptive fields, its RI calibration and at most one
 * chromatogram per detector type. The attributed properties are what the grid, the export and the
 * report read. The methods keep the sample's chromatograms and the batch lists in step. A new
 * chromatogram replaces the one of its type, and Delete removes the chromatograms before the
 * sample. CalculateRi writes each peak's index from its chromatogram's calibration points.
 * CorrelatePeaks compares those indexes when both detectors are calibrated, so it gives meaningful
 * pairs only after CalculateRi has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnknownProcessor.Grid;

namespace UnknownProcessor
{
    /// <summary>
    /// One GC-MS run of the batch (a .D data folder) with its chromatograms and correlates.
    /// </summary>
    public partial class Sample : Item
    {
        private bool _display = true;

        [GridColumn("Show"), GridToolTip("Shown in the lineup table and the chromatogram view")]
        public bool Display
        {
            get => _display;
            set
            {
                _display = value;
                // The chromatogram view and the lineup table rebuild their panes and columns on a list change.
                List?.SetListModified();
            }
        }

        [GridColumn("Ref"), GridToolTip("Reference sample"), Export, Report("IsReferenceSample")]
        public bool IsReferenceSample => Batch != null && Batch.ReferenceSample == this;

        [GridColumn("File"), Export, Report("FileName")]
        public string FileNameWithoutExtension => Path.GetFileNameWithoutExtension(FullFileName ?? "");

        [GridColumn("Sample"), GridReadOnly, Export, Report("SampleName")]
        public string SampleName { get; set; }

        [GridColumn("Acquired"), GridReadOnly, GridFormat("yyyy-MM-dd HH:mm"), Export, Report("AcqDateTime")]
        public DateTime AcqDateTime { get; set; }

        [GridColumn("Instrument"), GridReadOnly, Export, Report("Instrument")]
        public string Instrument { get; set; }

        [GridColumn("Serial"), GridToolTip("Instrument serial number"), GridReadOnly, Export, Report("InstrumentSerialNumber")]
        public string InstrumentSerialNumber { get; set; }

        [GridColumn("Column"), GridToolTip("Column phase"), GridReadOnly, Export, Report("ColumnPhase")]
        public string ColumnPhase { get; set; }

        [GridColumn("Dilution"), GridReadOnly, GridFormat("0.000"), Export, Report("Dilution")]
        public double Dilution { get; set; } = 1;

        [GridColumn("Comment"), GridReadOnly, Export, Report("Comment")]
        public string Comment { get; set; }

        [GridColumn("Group"), GridToolTip("Sample group"), GridReadOnly, Export, Report("SampleGroup")]
        public string SampleGroup { get; set; }

        [GridColumn("TIC RI"), GridToolTip("The TIC has a valid RI calibration"), Export, Report("TicRiCalValid")]
        public bool TicRiCalValid => RiCal.CalPointsMs.IsValid;

        [GridColumn("FID RI"), GridToolTip("The FID has a valid RI calibration"), Export, Report("FidRiCalValid")]
        public bool FidRiCalValid => RiCal.CalPointsFid.IsValid;

        [GridColumn("TIC peaks"), Export]
        public int TicPeakCount => Tic?.Peaks.Count ?? 0;

        [GridColumn("FID peaks"), Export]
        public int FidPeakCount => Fid?.Peaks.Count ?? 0;

        [GridColumn("ISTD response"), GridReadOnly, GridFormat("0"), Export, Report("IstdResponse")]
        public double? IstdResponse { get; set; }

        [GridColumn("ISTD amount"), GridReadOnly, GridFormat("0.000"), Export, Report("IstdAmount")]
        public double? IstdAmount { get; set; }

        [Report("ReportTime")]
        public DateTime ReportTime { get; set; }

        /// <summary>
        /// Full path of the .D data folder.
        /// </summary>
        public string FullFileName { get; set; }

        /// <summary>
        /// The folder that holds the .D data folder.
        /// </summary>
        public string DataPath => string.IsNullOrEmpty(FullFileName) ? null : Path.GetDirectoryName(FullFileName);

        /// <summary>
        /// DataPath relative to the batch folder, as the batch file keeps it.
        /// </summary>
        public string RelativePath { get; set; }

        public DataFile DataFile { get; set; }

        public bool InstrumentSerialNumberLicensed { get; set; }

        /// <summary>
        /// Created once and never replaced; a read fills this same object.
        /// </summary>
        public RiCal RiCal { get; } = new RiCal();

        public IDictionary<ChromatogramType, Chromatogram> Chromatograms { get; } = new Dictionary<ChromatogramType, Chromatogram>();

        public Chromatogram Tic => GetChromatogram(ChromatogramType.TotalIonChromatogram);

        public Chromatogram Fid => GetChromatogram(ChromatogramType.FlameIonizationDetector);

        public List<Correlate> Correlates { get; } = new List<Correlate>();

        public bool IsSelected => Batch?.SampleList.Selection.Contains(this) == true;

        public int DisplayOrder { get; set; }

        public bool DisplayFrozen { get; set; }

        public int PrimaryIndex { get; set; }

        /// <summary>
        /// Gives null when the sample has no chromatogram of that type.
        /// </summary>
        public Chromatogram GetChromatogram(ChromatogramType type) => Chromatograms.TryGetValue(type, out var c) ? c : null;

        /// <summary>
        /// Adds the chromatogram to the sample and the batch, replacing one of the same type.
        /// </summary>
        public void AddChromatogram(Chromatogram chromatogram)
        {
            // The chromatogram already held under this type has Delete called on it before the new
            // one takes its key.
            GetChromatogram(chromatogram.ChromatogramType)?.Delete();
            Chromatograms[chromatogram.ChromatogramType] = chromatogram;
            // Without a batch, the chromatogram is held only by the sample.
            Batch?.ChromatogramList.AddItem(chromatogram);
        }

        public void Delete()
        {
            var batch = Batch;
            // The values are copied to a list, so the loop does not run over the live dictionary
            // while chromatograms are deleted.
            foreach (var chromatogram in Chromatograms.Values.Where(c => c != null).ToList())
                chromatogram.Delete();
            if (batch == null)
                return;
            // The batch's reference is cleared before removal, so it never points at a sample that
            // is not in its list.
            if (batch.ReferenceSample == this)
                batch.ReferenceSample = null;
            batch.SampleList.RemoveItem(this);
        }

        /// <summary>
        /// Every peak's retention index from the calibration of its detector; 0 without a valid
        /// calibration.
        /// </summary>
        public void CalculateRi()
        {
            foreach (var chromatogram in Chromatograms.Values.Where(c => c != null))
            {
                var points = chromatogram.RiCalPoints;
                foreach (var peak in chromatogram.Peaks)
                    peak.Ri = points.IsValid ? points.GetRiFromRt(peak.Rt) : 0;
            }
            Batch?.PeakList.SetItemModified();
        }

        /// <summary>
        /// Pairs each FID peak with the nearest TIC peak of the same compound (by retention index
        /// when both detectors are calibrated, else by retention time); manual correlates stay.
        /// Every other peak gets a correlate of its own.
        /// </summary>
        public void CorrelatePeaks()
        {
            // Manual correlates that still have peaks are kept unchanged, and their peaks are
            // taken out of the automatic matching. Manual correlates without peaks are dropped.
            var manual = Correlates.Where(c => c.IsManual && c.Peaks.Count > 0).ToList();
            var taken = new HashSet<Peak>(manual.SelectMany(c => c.Peaks));
            var tic = Tic?.Peaks.Where(p => !taken.Contains(p)).ToList() ?? new List<Peak>();
            var fid = Fid?.Peaks.Where(p => !taken.Contains(p)).ToList() ?? new List<Peak>();
            // Indexes are compared only when both detectors are calibrated. Otherwise retention
            // times and the RT window are used, because one uncalibrated side would hold 0
            // indexes.
            var byRi = TicRiCalValid && FidRiCalValid;
            var sampleSettings = AppSettings.Instance.Common.SampleSettings;
            var window = byRi ? sampleSettings.CorrelateRiWindow : sampleSettings.CorrelateRtWindow;
            // Every TIC and FID pair within the window, window included, is sorted by distance,
            // and the loop below claims the closest pairs first. Example with window 0.1: TIC 5.00
            // against FID 5.02 and 5.05 pairs with 5.02, and 5.05 gets its own correlate. OrderBy
            // is stable, so equal distances keep TIC order.
            var pairs = (from t in tic
                         from f in fid
                         let d = byRi ? Math.Abs(t.Ri - f.Ri) : Math.Abs(t.Rt - f.Rt)
                         where d <= window
                         orderby d
                         select (t, f)).ToList();
            var correlates = new List<Correlate>(manual);
            foreach (var (t, f) in pairs)
            {
                if (taken.Contains(t) || taken.Contains(f))
                    continue;
                taken.Add(t);
                taken.Add(f);
                correlates.Add(new Correlate(new[] { t, f }));
            }
            // Peaks left unpaired become one-peak correlates.
            correlates.AddRange(tic.Concat(fid).Where(p => !taken.Contains(p)).Select(p => new Correlate(new[] { p })));
            Correlates.Clear();
            // Every correlate here has at least one peak, so Min has a value. The correlates are
            // ordered by their earliest retention time.
            Correlates.AddRange(correlates.OrderBy(c => c.Peaks.Min(p => p.Rt)));
            for (var i = 0; i < Correlates.Count; i++)
                Correlates[i].PrimaryIndex = i + 1;
            Batch?.PeakList.SetItemModified();
        }
    }
}
