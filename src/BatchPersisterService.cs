/*
 * BatchPersisterService turns a batch, or a subset of its samples, into tab-separated text and
 * back. ToText writes sections in a fixed order: comments, samples, the reference, chromatograms,
 * peaks, library entries, hits, correlates and lineups. Each Id is the item's position in that
 * write, so a row may only refer to rows written above it. FromText reads the lines once, top to
 * bottom. It resolves these positions against lists filled by earlier rows, which is why the
 * section order matters. Plain property values go through reflection over the name lists, with
 * Format and Set as the matching writer and reader. WriteText puts the text in place through a
 * temporary file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnknownProcessor.Extensions;

namespace UnknownProcessor
{
    /// <summary>
    /// Reads and writes batch files (see <see cref="BatchInfo"/> for where they lie). A batch file
    /// is tab-separated text: a "#Kind" line names the columns of the rows of that kind that
    /// follow it; tabs, line breaks and backslashes in values are written as \t, \n, \r and \\.
    /// Rows refer to samples, peaks and library entries by their Id column. The signals of the
    /// chromatograms are not kept: Chromatogram.PointLoader reads them again from the data file.
    /// </summary>
    public static partial class BatchPersisterService
    {
        /// <summary>
        /// JustReadFromFile requires the first line to equal this exactly. In FromText that line is
        /// skipped, because no "#" header has named its first cell.
        /// </summary>
        private const string FileHeader = "UnknownProcessor batch\t1";

        /// <summary>
        /// All numbers and dates are written and read invariantly, so a file reads the same under
        /// any regional setting.
        /// </summary>
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        /// <summary>
        /// Property names serve both as column names when writing and as lookup keys when reading.
        /// A column missing from an older file is just skipped, but renaming a property loses that
        /// column's values in existing files.
        /// </summary>
        private static readonly string[] SampleFields =
        {
            nameof(Sample.FullFileName), nameof(Sample.SampleName), nameof(Sample.AcqDateTime), nameof(Sample.Instrument),
            nameof(Sample.InstrumentSerialNumber), nameof(Sample.ColumnPhase), nameof(Sample.Dilution), nameof(Sample.Comment),
            nameof(Sample.SampleGroup), nameof(Sample.IstdResponse), nameof(Sample.IstdAmount), nameof(Sample.ReportTime),
            nameof(Sample.Display), nameof(Sample.DisplayOrder), nameof(Sample.DisplayFrozen), nameof(Sample.PrimaryIndex)
        };

        private static readonly string[] ChromatogramFields = { nameof(Chromatogram.Noise) };

        private static readonly string[] PeakFields =
        {
            nameof(Peak.Rt), nameof(Peak.Ri), nameof(Peak.LibRi), nameof(Peak.Height), nameof(Peak.Response), nameof(Peak.Multiplier),
            nameof(Peak.SignalToNoise), nameof(Peak.ReviewStatus), nameof(Peak.ReportCalculation), nameof(Peak.Group),
            nameof(Peak.ProposedGroup), nameof(Peak.ReportIndex), nameof(Peak.Name), nameof(Peak.Cas), nameof(Peak.Match),
            nameof(Peak.Library), nameof(Peak.BatchMatch), nameof(Peak.DisplayOrder), nameof(Peak.RequireLineup), nameof(Peak.Deconvoluted),
            nameof(Peak.StartX), nameof(Peak.EndX), nameof(Peak.StartY), nameof(Peak.EndY), nameof(Peak.StartBl), nameof(Peak.EndBl),
            nameof(Peak.Noise)
        };

        private static readonly string[] LibEntryFields =
        {
            nameof(LibEntry.Name), nameof(LibEntry.Cas), nameof(LibEntry.Formula), nameof(LibEntry.Ri), nameof(LibEntry.Bp),
            nameof(LibEntry.Mp), nameof(LibEntry.Library), nameof(LibEntry.LibraryPriority), nameof(LibEntry.SpectrumBase64)
        };

        private static readonly string[] CorrelateFields = { nameof(Correlate.PrimaryIndex), nameof(Correlate.IsManual) };

        private static readonly string[] LineupFields =
        {
            nameof(Lineup.RowNumber), nameof(Lineup.IsManual), nameof(Lineup.RequireLineup), nameof(Lineup.Color)
        };

        /// <summary>
        /// Replaces the batch contents with the batch file; a batch name with no file yet gives an
        /// empty batch in that data folder. The batch as read is the first undo snapshot.
        /// </summary>
        public static void ReadFromFile(Batch batch, string dataPath, string batchName)
        {
            batch.BatchPath = dataPath;
            batch.Name = batchName;
            batch.Comments.Clear();
            if (File.Exists(BatchInfo.GetFullBatchFileName(dataPath, batchName)))
                JustReadFromFile(batch, dataPath, batchName, true);
            // The snapshot is written whether or not a file was found.
            BatchUndoService.WriteToUndo(batch);
        }

        /// <summary>
        /// Reads a batch file into the batch; isFullBatch is false for the result batch of a
        /// single sample, whose data file is then the .D folder it was read from (dataPath).
        /// </summary>
        public static void JustReadFromFile(Batch batch, string dataPath, string batchName, bool isFullBatch)
        {
            var fileName = BatchInfo.GetFullBatchFileName(dataPath, batchName);
            var lines = File.ReadAllLines(fileName, Encoding.UTF8);
            // An empty file or a different header is rejected before the batch is touched.
            if (lines.Length == 0 || lines[0] != FileHeader)
                throw new InvalidDataException("Not a batch file: " + fileName);
            FromText(batch, lines, dataPath, isFullBatch);
        }

        public static void WriteToFile(Batch batch, string dataPath, string batchName)
        {
            // Path and name are stored only after the write succeeds, so a failed save leaves the
            // batch pointing at its previous file.
            WriteText(BatchInfo.GetFullBatchFileName(dataPath, batchName), ToText(batch, batch.SampleList.ToList(), dataPath, true));
            batch.BatchPath = dataPath;
            batch.Name = batchName;
            batch.IsSavedToFile = true;
        }

        /// <summary>
        /// Writes the sample with its results as the result batch inside its .D folder.
        /// </summary>
        public static void WriteToFile(Sample sample)
        {
            // Falls back to the sample's own file name when it has no DataFile.
            var dotD = sample.DataFile?.FullDotDFileName ?? sample.FullFileName;
            // Not a full batch: comments and the reference are left out, and lineups keep only
            // this sample's peaks.
            WriteText(BatchInfo.GetFullBatchFileName(dotD, BatchInfo.SampleBatchName), ToText(sample.Batch, new List<Sample> { sample }, dotD, false));
        }

        /// <summary>
        /// The batch, or some of its samples with what belongs to them, as text (also the form
        /// of an undo snapshot). Only a full batch keeps the log and the reference sample.
        /// </summary>
        internal static string ToText(Batch batch, IList<Sample> samples, string dataPath, bool isFullBatch)
        {
            // Lines end in "\n" on every platform; File.ReadAllLines splits on it when reading.
            var text = new StringBuilder(FileHeader).Append('\n');
            void Header(string kind, IEnumerable<string> columns) => text.Append('#').Append(kind).Append('\t').Append(string.Join("\t", columns)).Append('\n');
            void Row(string kind, IEnumerable<object> values) => text.Append(kind).Append('\t').Append(string.Join("\t", values.Select(Format))).Append('\n');
            // Each name must be a public property of the item's runtime type, or GetProperty
            // returns null and the write fails.
            IEnumerable<object> Values(object item, IEnumerable<string> fields) => fields.Select(f => item.GetType().GetProperty(f).GetValue(item));

            if (isFullBatch)
            {
                Header("Comment", new[] { "Text" });
                batch.Comments.ForEach(c => Row("Comment", new object[] { c }));
            }
            Header("Sample", new[] { "Id", nameof(Sample.RelativePath) }.Concat(SampleFields));
            for (var i = 0; i < samples.Count; i++)
            {
                // A sample without a DataPath gets an empty relative path cell. The trailing
                // separator marks DataPath as a folder for the relative path.
                var relativePath = samples[i].DataPath == null ? null : dataPath.MakeRelativePath(samples[i].DataPath + Path.DirectorySeparatorChar);
                Row("Sample", new object[] { i, relativePath }.Concat(Values(samples[i], SampleFields)));
            }
            if (isFullBatch)
            {
                Header("Batch", new[] { nameof(Batch.ReferenceSample) });
                // IndexOf gives −1 when the reference is not among the written samples, which
                // writes an empty cell.
                var reference = samples.IndexOf(batch.ReferenceSample);
                Row("Batch", new object[] { reference < 0 ? null : (object)reference });
            }

            // Null chromatograms are skipped, and each sample's chromatograms are written in type
            // order.
            var chromatograms = samples.SelectMany(s => s.Chromatograms.Values.Where(c => c != null).OrderBy(c => c.ChromatogramType)).ToList();
            Header("Chromatogram", new[] { "Sample", "Type" }.Concat(ChromatogramFields));
            chromatograms.ForEach(c => Row("Chromatogram", new object[] { samples.IndexOf(c.Sample), c.ChromatogramType }.Concat(Values(c, ChromatogramFields))));

            var peaks = chromatograms.SelectMany(c => c.Peaks.ToList()).ToList();
            // Peak ids are positions across all written chromatograms; ToDictionary throws if the
            // same peak appears twice.
            var peakIds = peaks.Select((p, i) => (p, i)).ToDictionary(x => x.p, x => x.i);
            Header("Peak", new[] { "Id", "Sample", "Type" }.Concat(PeakFields).Concat(new[] { "SpectrumTitle", "SpectrumBase64" }));
            foreach (var peak in peaks)
            {
                Row("Peak", new object[] { peakIds[peak], samples.IndexOf(peak.Chromatogram.Sample), peak.ChromatogramType }
                            .Concat(Values(peak, PeakFields))
                            .Concat(new object[] { peak.Spectrum?.Title, peak.Spectrum?.SpectrumPoints?.ToBase64() }));
            }

            var hits = peaks.SelectMany(p => p.Hits.ToList()).ToList();
            var libEntryIds = new Dictionary<LibEntry, int>();
            Header("LibEntry", new[] { "Id" }.Concat(LibEntryFields));
            // Only library entries used by a hit are written, each once; the id is the dictionary
            // count before the entry is added, giving 0, 1, 2… in first-use order.
            foreach (var libEntry in hits.Select(h => h.LibEntry).Where(l => l != null))
            {
                if (libEntryIds.ContainsKey(libEntry))
                    continue;
                libEntryIds[libEntry] = libEntryIds.Count;
                Row("LibEntry", new object[] { libEntryIds[libEntry] }.Concat(Values(libEntry, LibEntryFields)));
            }
            Header("Hit", new[] { "Peak", "LibEntry", nameof(Hit.Match), "Accepted" });
            // A hit with no library entry writes an empty cell. "Accepted" is true only for the
            // hit that is its peak's AcceptedHit.
            hits.ForEach(h => Row("Hit", new object[] { peakIds[h.Peak], h.LibEntry == null ? null : (object)libEntryIds[h.LibEntry], h.Match, h.Peak.AcceptedHit == h }));

            // Peaks outside this write, such as other samples' peaks in a single-sample write, are
            // dropped from the comma list.
            string PeakList(IEnumerable<Peak> list) => string.Join(",", list.Where(peakIds.ContainsKey).Select(p => peakIds[p]));
            Header("Correlate", new[] { "Sample" }.Concat(CorrelateFields).Concat(new[] { "Peaks" }));
            foreach (var sample in samples)
            {
                // Correlates touching none of the written peaks are left out.
                foreach (var correlate in sample.Correlates.ToList().Where(c => c.Peaks.Any(peakIds.ContainsKey)))
                    Row("Correlate", new object[] { samples.IndexOf(sample) }.Concat(Values(correlate, CorrelateFields)).Concat(new object[] { PeakList(correlate.Peaks) }));
            }
            Header("Lineup", LineupFields.Concat(new[] { "Peaks" }));
            // With no batch, no lineups are written. Lineups without any written peak are skipped,
            // so a reader never sees an empty lineup from here.
            foreach (var lineup in batch?.LineupList.ToList() ?? new List<Lineup>())
            {
                if (lineup.Peaks.Any(peakIds.ContainsKey))
                    Row("Lineup", Values(lineup, LineupFields).Concat(new object[] { PeakList(lineup.Peaks) }));
            }
            return text.ToString();
        }

        /// <summary>
        /// Adds what the text holds to the batch.
        /// </summary>
        internal static void FromText(Batch batch, IEnumerable<string> lines, string dataPath, bool isFullBatch)
        {
            // Keyed by kind without the "#"; a second header of the same kind replaces the first
            // for the rows after it.
            var columns = new Dictionary<string, string[]>();
            var samples = new List<Sample>();
            var peaks = new List<Peak>();
            var libEntries = new List<LibEntry>();
            // Owners whose default correlates were already cleared, so the clearing happens once
            // per sample.
            var correlated = new HashSet<Sample>();
            foreach (var line in lines)
            {
                var cells = line.Split('\t');
                if (cells[0].StartsWith("#"))
                {
                    columns[cells[0].Substring(1)] = cells;
                    continue;
                }
                // Rows of a kind with no header yet are ignored, including the file header line
                // itself.
                if (!columns.TryGetValue(cells[0], out var names))
                    continue;
                var row = new Dictionary<string, string>();
                // names[0] is the "#Kind" cell, so pairing starts at 1. Cells beyond the header
                // are ignored, and columns missing from a short row are absent from the
                // dictionary.
                for (var i = 1; i < cells.Length && i < names.Length; i++)
                    row[names[i]] = cells[i];
                // An empty or missing cell makes this throw, so callers test for empty first where
                // a reference is optional.
                int Id(string column) => int.Parse(row[column], Invariant);
                // Ids index the peaks read so far, so correlate and lineup rows must come after
                // the peak rows.
                IEnumerable<Peak> Peaks() => row["Peaks"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(i => peaks[int.Parse(i, Invariant)]);
                switch (cells[0])
                {
                    case "Comment":
                        // Comments in a single-sample result batch are read past.
                        if (isFullBatch)
                            batch.Comments.Add(Unescape(row["Text"]));
                        break;
                    case "Sample":
                        var sample = batch.SampleList.NewSample();
                        // RelativePath is read too, since FindDataFile needs it.
                        Set(sample, row, SampleFields.Concat(new[] { nameof(Sample.RelativePath) }));
                        // A single-sample batch always belongs to the .D folder it was read from,
                        // whatever path it records.
                        sample.FullFileName = isFullBatch ? FindDataFile(sample, dataPath) : dataPath;
                        sample.DataFile = string.IsNullOrEmpty(sample.FullFileName) ? null : new DataFile(sample.FullFileName);
                        sample.RiCal.ReadFromDataFile(sample.DataFile);
                        samples.Add(sample);
                        break;
                    case "Batch":
                        // An empty cell means no reference sample.
                        if (isFullBatch && row[nameof(Batch.ReferenceSample)].Length > 0)
                            batch.ReferenceSample = samples[Id(nameof(Batch.ReferenceSample))];
                        break;
                    case "Chromatogram":
                        var chromatogram = new Chromatogram(samples[Id("Sample")], Parse<ChromatogramType>(row["Type"]));
                        Set(chromatogram, row, ChromatogramFields);
                        chromatogram.Sample.AddChromatogram(chromatogram);
                        break;
                    case "Peak":
                        // GetChromatogram relies on the matching chromatogram row coming earlier.
                        var peak = new Peak(samples[Id("Sample")].GetChromatogram(Parse<ChromatogramType>(row["Type"])));
                        Set(peak, row, PeakFields);
                        // An empty cell leaves the peak without a spectrum.
                        if (row["SpectrumBase64"].Length > 0)
                            peak.Spectrum = new PeakSpectrum(new SpectrumPoints(row["SpectrumBase64"]), Unescape(row["SpectrumTitle"]));
                        peak.Chromatogram.AddPeak(peak);
                        peaks.Add(peak);
                        break;
                    case "LibEntry":
                        var libEntry = new LibEntry();
                        Set(libEntry, row, LibEntryFields);
                        libEntries.Add(libEntry);
                        break;
                    case "Hit":
                        var hitPeak = peaks[Id("Peak")];
                        // Match is parsed as an integer through Id.
                        var hit = new Hit(hitPeak, row["LibEntry"].Length > 0 ? libEntries[Id("LibEntry")] : null, Id(nameof(Hit.Match)));
                        hitPeak.AddHit(hit);
                        // Format writes a bool as "True" or "False", which bool.Parse reads back.
                        if (bool.Parse(row["Accepted"]))
                            hitPeak.SetAcceptedHit(hit);
                        break;
                    case "Correlate":
                        var owner = samples[Id("Sample")];
                        // The peaks were given correlates of their own when added; the saved ones replace them.
                        if (correlated.Add(owner))
                            owner.Correlates.Clear();
                        var correlate = new Correlate(Peaks());
                        Set(correlate, row, CorrelateFields);
                        owner.Correlates.Add(correlate);
                        break;
                    case "Lineup":
                        var lineupPeaks = Peaks().ToList();
                        // A lineup whose peaks are all unknown is not created.
                        if (lineupPeaks.Count == 0)
                            break;
                        var lineup = new Lineup();
                        Set(lineup, row, LineupFields);
                        // Added to the list before its peaks, in the same order NewLineup uses.
                        batch.LineupList.AddItem(lineup);
                        lineupPeaks.ForEach(lineup.AddPeak);
                        break;
                }
            }
            // Runs only once every chromatogram and peak of the file exists.
            foreach (var chromatogram in samples.SelectMany(s => s.Chromatograms.Values))
                chromatogram.RereferencePreviousAndNext();
        }

        /// <summary>
        /// The data file where the batch file says, or, when the batch folder with its data was
        /// moved, at the same place relative to the batch folder.
        /// </summary>
        private static string FindDataFile(Sample sample, string dataPath)
        {
            // Kept as is when empty, when the folder still exists, or when there is no data path
            // to search from.
            if (string.IsNullOrEmpty(sample.FullFileName) || Directory.Exists(sample.FullFileName) || dataPath == null)
                return sample.FullFileName;
            // Example: data path "/new", RelativePath "run1", file "/old/run1/S1.D" gives
            // "/new/run1/S1.D", which is used only if that folder exists.
            var moved = Path.GetFullPath(Path.Combine(dataPath, sample.RelativePath ?? "", Path.GetFileName(sample.FullFileName)));
            return Directory.Exists(moved) ? moved : sample.FullFileName;
        }

        private static void WriteText(string fileName, string text)
        {
            // Creates the Batches folder, or the .D folder's subfolder, on first save.
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            // A failed write leaves the old file as it was.
            var temp = fileName + ".tmp";
            // UTF-8 without a byte order mark.
            File.WriteAllText(temp, text, new UTF8Encoding(false));
            // File.Move does not overwrite, so the old file is deleted first; between the two
            // calls no file exists under the name.
            if (File.Exists(fileName))
                File.Delete(fileName);
            File.Move(temp, fileName);
        }

        private static string Format(object value)
        {
            switch (value)
            {
                case null:
                    return "";
                case double d:
                    // "R" round-trips the double exactly.
                    return d.ToString("R", Invariant);
                case DateTime t:
                    // ISO 8601 round-trip form, read back by Set with RoundtripKind so the
                    // DateTime kind survives.
                    return t.ToString("o", Invariant);
                case Color c:
                    // Colour as its signed ARGB integer, which Set turns back through
                    // Color.FromArgb.
                    return c.ToArgb().ToString(Invariant);
                case IFormattable f:
                    // Covers integers and enums; an enum gives its name, which Enum.Parse reads
                    // back.
                    return f.ToString(null, Invariant);
                default:
                    // Strings and bools land here; only this branch escapes.
                    return value.ToString().Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
            }
        }

        /// <summary>
        /// A backslash plus any character becomes that character, except t, n and r. Example:
        /// "a\\tb" becomes a, tab, b, and "\\\\" becomes one backslash.
        /// </summary>
        private static string Unescape(string text) =>
            Regex.Replace(text, @"\\(.)", m => m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value);

        /// <summary>
        /// Accepts the enum name as written by Format, case-sensitive.
        /// </summary>
        private static T Parse<T>(string text) => (T)Enum.Parse(typeof(T), text);

        /// <summary>
        /// Sets the named properties from the row; an empty cell leaves a value type as it is.
        /// </summary>
        private static void Set(object item, Dictionary<string, string> row, IEnumerable<string> fields)
        {
            foreach (var field in fields)
            {
                // Columns absent from the file leave the property untouched.
                if (!row.TryGetValue(field, out var text))
                    continue;
                var property = item.GetType().GetProperty(field);
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (text.Length == 0)
                {
                    // An empty cell sets strings and nullable types to null.
                    if (type == typeof(string) || type != property.PropertyType)
                        property.SetValue(item, null);
                    continue;
                }
                object value;
                if (type == typeof(string))
                    value = Unescape(text);
                else if (type.IsEnum)
                    value = Enum.Parse(type, text);
                else if (type == typeof(DateTime))
                    value = DateTime.Parse(text, Invariant, DateTimeStyles.RoundtripKind);
                else if (type == typeof(Color))
                    value = Color.FromArgb(int.Parse(text, Invariant));
                else
                    value = Convert.ChangeType(text, type, Invariant);
                property.SetValue(item, value);
            }
        }
    }
}
