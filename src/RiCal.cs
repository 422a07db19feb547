/*
 * Holds a retention-index calibration as a list of reference rows, read from and written to a text
 * file made of "Key=value" header lines followed by tab-separated rows. The two RiCalPoints sets,
 * one for the MS and one for the FID, are derived from the rows by UpdateCalPoints. ReadFromFile
 * calls it at its end, but any other change to the rows leaves the points stale until it is called
 * again. RiCalPoints sorts its points by retention time and turns a retention time into an index
 * by straight-line interpolation. The DataFile methods map a sample to RiCal.txt inside its .D
 * folder and do nothing when there is none.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnknownProcessor.Grid;

namespace UnknownProcessor
{
    /// <summary>
    /// A retention-index calibration: reference compounds with their index and their retention
    /// times on the MS (TIC) and the FID. Kept as a tab-separated text file, in the method and
    /// as RiCal.txt in a sample's .D folder.
    /// </summary>
    public partial class RiCal : List<RiCalRow>
    {
        public const string DataFileName = "RiCal.txt";

        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        public DateTime SourceAcqDateTime { get; set; }
        public string SourceColumnPhase { get; set; }
        public string SourceInstrument { get; set; }
        public string SourceDataFile { get; set; }

        public RiCalPoints CalPointsMs { get; private set; } = new RiCalPoints(Enumerable.Empty<(double, double)>());

        public RiCalPoints CalPointsFid { get; private set; } = new RiCalPoints(Enumerable.Empty<(double, double)>());

        public void UpdateCalPoints()
        {
            // Only rows with both a positive index and a positive time on that detector count, so
            // a compound with RtMs 0 is left out of the MS points but can still calibrate the FID.
            CalPointsMs = new RiCalPoints(this.Where(r => r.Ri > 0 && r.RtMs > 0).Select(r => (r.RtMs, r.Ri)));
            CalPointsFid = new RiCalPoints(this.Where(r => r.Ri > 0 && r.RtFid > 0).Select(r => (r.RtFid, r.Ri)));
        }

        /// <summary>
        /// A missing file gives an empty calibration.
        /// </summary>
        public void ReadFromFile(string fileName)
        {
            // Rows and header fields are reset first, so a missing file, or a file without some
            // keys, leaves nothing from an earlier read.
            Clear();
            SourceAcqDateTime = default;
            SourceColumnPhase = SourceInstrument = SourceDataFile = null;
            if (!string.IsNullOrWhiteSpace(fileName) && File.Exists(fileName))
            {
                foreach (var line in File.ReadAllLines(fileName))
                {
                    var fields = line.Split('\t');
                    // A row needs at least five fields and a numeric third field. The column
                    // header fails the parse on "Ri", falls through, and is then skipped below for
                    // having several fields. An unparsable time becomes 0 and is ignored by
                    // UpdateCalPoints.
                    if (fields.Length >= 5 && double.TryParse(fields[2], NumberStyles.Float, Invariant, out var ri))
                    {
                        Add(new RiCalRow(NullIfEmpty(fields[0]), NullIfEmpty(fields[1]), ri, ParseDouble(fields[3]), ParseDouble(fields[4])));
                        continue;
                    }
                    // A header line has no tab. Its value is everything after the first '=', so
                    // the value may itself contain '='. Unknown keys are ignored.
                    var i = line.IndexOf('=');
                    if (fields.Length > 1 || i < 0)
                        continue;
                    var value = line.Substring(i + 1);
                    switch (line.Substring(0, i).Trim())
                    {
                        case nameof(SourceAcqDateTime):
                            // An unparsable date leaves the default DateTime. RoundtripKind keeps
                            // the kind that the "o" format wrote.
                            DateTime.TryParse(value, Invariant, DateTimeStyles.RoundtripKind, out var date);
                            SourceAcqDateTime = date;
                            break;
                        case nameof(SourceColumnPhase):
                            SourceColumnPhase = NullIfEmpty(value);
                            break;
                        case nameof(SourceInstrument):
                            SourceInstrument = NullIfEmpty(value);
                            break;
                        case nameof(SourceDataFile):
                            SourceDataFile = NullIfEmpty(value);
                            break;
                    }
                }
            }
            UpdateCalPoints();
        }

        public void WriteToFile(string fileName)
        {
            var folder = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            // Header lines come first. A null field is written as nothing after "=", and
            // NullIfEmpty reads it back as null.
            var lines = new List<string>
                        {
                            $"{nameof(SourceAcqDateTime)}={SourceAcqDateTime.ToString("o", Invariant)}",
                            $"{nameof(SourceColumnPhase)}={SourceColumnPhase}",
                            $"{nameof(SourceInstrument)}={SourceInstrument}",
                            $"{nameof(SourceDataFile)}={SourceDataFile}",
                            "Name\tCas\tRi\tRtMs\tRtFid"
                        };
            // "R" writes each double so that it parses back to the same value. Clean keeps a tab
            // or line break in a name or CAS from splitting the row when it is read.
            lines.AddRange(this.Select(r => string.Join("\t", Clean(r.Name), Clean(r.Cas), r.Ri.ToString("R", Invariant), r.RtMs.ToString("R", Invariant), r.RtFid.ToString("R", Invariant))));
            File.WriteAllLines(fileName, lines);
        }

        public void ReadFromDataFile(DataFile dataFile)
        {
            ReadFromFile(GetDataFileName(dataFile));
        }

        public void WriteToDataFile(DataFile dataFile, bool overWrite)
        {
            var fileName = GetDataFileName(dataFile);
            // Without a .D folder nothing is written, and without overWrite an existing RiCal.txt
            // is kept.
            if (fileName == null || (!overWrite && File.Exists(fileName)))
                return;
            WriteToFile(fileName);
        }

        private static string GetDataFileName(DataFile dataFile) =>
            string.IsNullOrWhiteSpace(dataFile?.FullDotDFileName) ? null : Path.Combine(dataFile.FullDotDFileName, DataFileName);

        /// <summary>
        /// Unparsable text gives 0, which the calibration treats as "no time".
        /// </summary>
        private static double ParseDouble(string text) => double.TryParse(text, NumberStyles.Float, Invariant, out var value) ? value : 0;

        /// <summary>
        /// Blank text gives null, and other text is trimmed.
        /// </summary>
        private static string NullIfEmpty(string text) => string.IsNullOrWhiteSpace(text) ? null : text.Trim();

        private static string Clean(string text) => text?.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ') ?? "";
    }

    /// <summary>
    /// One reference compound of a calibration.
    /// </summary>
    public class RiCalRow
    {
        public RiCalRow(string name, string cas, double ri, double rtMs, double rtFid)
        {
            Name = name;
            Cas = cas;
            Ri = ri;
            RtMs = rtMs;
            RtFid = rtFid;
        }

        [GridColumn("Name")]
        public string Name { get; set; }

        [GridColumn("CAS")]
        public string Cas { get; set; }

        [GridColumn("RI"), GridToolTip("Retention index"), GridFormat("0.#")]
        public double Ri { get; set; }

        [GridColumn("RT MS"), GridToolTip("Retention time on the MS (TIC) [min]"), GridFormat("0.000")]
        public double RtMs { get; set; }

        [GridColumn("RT FID"), GridToolTip("Retention time on the FID [min]"), GridFormat("0.000")]
        public double RtFid { get; set; }

        /// <summary>
        /// Only the FID type reads RtFid, and every other chromatogram type reads RtMs. SetRt below
        /// uses the same split.
        /// </summary>
        public double GetRt(ChromatogramType type) => type == ChromatogramType.FlameIonizationDetector ? RtFid : RtMs;

        public void SetRt(ChromatogramType type, double rt)
        {
            if (type == ChromatogramType.FlameIonizationDetector)
                RtFid = rt;
            else
                RtMs = rt;
        }

        public override string ToString() => $"{Name}|{Cas}|{Ri}|{RtMs}|{RtFid}";
    }

    /// <summary>
    /// The calibration of one detector: (retention time, retention index) points.
    /// </summary>
    public class RiCalPoints
    {
        private readonly List<(double Rt, double Ri)> _points;

        public RiCalPoints(IEnumerable<(double Rt, double Ri)> points)
        {
            // Of points with the same retention time only the first in input order stays, so no
            // segment has zero width. Example: (5, 800), (5, 900), (3, 700) becomes [(3, 700), (5,
            // 800)].
            _points = points.GroupBy(p => p.Rt).Select(g => g.First()).OrderBy(p => p.Rt).ToList();
        }

        /// <summary>
        /// A line needs two distinct retention times.
        /// </summary>
        public bool IsValid => _points.Count >= 2;

        /// <summary>
        /// Linear between the two bracketing points, and beyond the ends along the first or last
        /// segment; 0 without a valid calibration.
        /// </summary>
        public double GetRiFromRt(double rt)
        {
            if (!IsValid)
                return 0;
            // i stops at the first point whose time is not below rt, but never past the last
            // point. An rt before the first point therefore uses the first segment, and an rt
            // after the last point uses the last segment.
            var i = 1;
            while (i < _points.Count - 1 && rt > _points[i].Rt)
                i++;
            var (rt0, ri0) = _points[i - 1];
            var (rt1, ri1) = _points[i];
            // Example with points (2, 800), (4, 900), (8, 1000): rt 5 ends with i = 2 and gives
            // 900 + 1 * 100 / 4 = 925. rt 10 also ends with i = 2 and gives 1050. rt 1 keeps i = 1
            // and gives 800 - 1 * 100 / 2 = 750.
            return ri0 + (rt - rt0) * (ri1 - ri0) / (rt1 - rt0);
        }
    }
}
