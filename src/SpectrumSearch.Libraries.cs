using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnknownProcessor
{
    /// <summary>
    /// Reading the library files (NIST MSP text) and ranking their entries against a spectrum.
    /// </summary>
    public partial class SpectrumSearch
    {
        /// <summary>
        /// Entries below this match are not hits; at most MaxHits are kept per spectrum.
        /// </summary>
        public const int MinMatch = 500;

        public const int MaxHits = 10;

        private static readonly Dictionary<string, Tuple<DateTime, long>> LoadedStamps = new Dictionary<string, Tuple<DateTime, long>>();

        /// <summary>
        /// The entries with a match of at least MinMatch, best first by the match lowered by the
        /// retention index difference (see Hit.CalculateRiMatch). The library's retention index
        /// is taken whatever the column phase: an MSP entry has one.
        /// </summary>
        public List<LibEntryValues> DoSearch(string columnPhase, SpectrumPoints spectrum, double ri)
        {
            List<LibEntry> entries;
            lock (LibrariesLock)
            {
                entries = Libraries.Values.SelectMany(l => l).ToList();
            }

            return entries.Select(e => new LibEntryValues(e, spectrum.MatchFactor(e.SpectrumPoints)))
                          .Where(v => v.Match >= MinMatch)
                          .OrderByDescending(v => Hit.CalculateRiMatch(v.Match, v.LibRi > 1.1 && ri > 1.1 ? ri - v.LibRi : double.NaN))
                          .ThenBy(v => v.LibEntry.LibraryPriority)
                          .Take(MaxHits)
                          .ToList();
        }

        /// <summary>
        /// Reads the entries of an MSP file. A file that is missing or cannot be read is logged and
        /// searched as empty, so one bad library does not stop the search in the others.
        /// </summary>
        private static List<LibEntry> LoadLibrary(string fileName)
        {
            LoadedStamps[fileName] = Stamp(fileName);
            try
            {
                var entries = ReadMsp(fileName).Select(b => b.Item2).ToList();
                Logging.Logging.Info($"Loaded {entries.Count} entries of library {fileName}", nameof(SpectrumSearch));
                return entries;
            }
            catch (Exception e)
            {
                Logging.Logging.Error($"Cannot read library {fileName}: {e.Message}", nameof(SpectrumSearch));
                return new List<LibEntry>();
            }
        }

        private static bool IsChanged(string fileName) =>
            !LoadedStamps.TryGetValue(fileName, out var stamp) || !Equals(stamp, Stamp(fileName));

        private static Tuple<DateTime, long> Stamp(string fileName) =>
            File.Exists(fileName) ? Tuple.Create(File.GetLastWriteTimeUtc(fileName), new FileInfo(fileName).Length) : null;

        /// <summary>
        /// The entries of an MSP file, each with its text as written (AppendLibrary.Delete writes
        /// back the others unchanged). Entries are separated by blank lines; a bad line throws a
        /// FormatException naming the file and line.
        /// </summary>
        public static IEnumerable<Tuple<string, LibEntry>> ReadMsp(string fileName)
        {
            var lines = File.ReadAllLines(fileName);
            var start = 0;
            for (var i = 0; i <= lines.Length; i++)
            {
                if (i < lines.Length && !string.IsNullOrWhiteSpace(lines[i]))
                    continue;
                if (i > start)
                {
                    var entry = ParseEntry(fileName, lines, start, i);
                    if (entry != null)
                        yield return Tuple.Create(string.Join(Environment.NewLine, lines, start, i - start), entry);
                }
                start = i + 1;
            }
        }

        private static LibEntry ParseEntry(string fileName, string[] lines, int start, int end)
        {
            var entry = new LibEntry { Library = fileName, Bp = Hit.Missing, Mp = Hit.Missing };
            var values = new List<double>();
            var inPeaks = false;
            for (var i = start; i < end; i++)
            {
                var line = lines[i].Trim();
                var colon = line.IndexOf(':');
                if (!inPeaks && colon > 0)
                {
                    var key = line.Substring(0, colon).Trim().ToUpperInvariant();
                    var value = line.Substring(colon + 1).Trim();
                    switch (key)
                    {
                        case "NAME":
                            entry.Name = value;
                            break;
                        case "FORMULA":
                            entry.Formula = value;
                            break;
                        case "CAS#":
                        case "CASNO":
                            entry.Cas = value;
                            break;
                        case "RI":
                            entry.Ri = Number(value, fileName, i);
                            break;
                        case "NUM PEAKS":
                            inPeaks = true;
                            break;
                    }
                    continue;
                }

                if (!inPeaks)
                    throw new FormatException($"{fileName} line {i + 1}: expected 'Key: value'");
                // Peak lines may carry a quoted annotation after each pair.
                var quote = line.IndexOf('"');
                var text = quote >= 0 ? line.Substring(0, quote) : line;
                values.AddRange(text.Split(new[] { ' ', '\t', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(t => Number(t, fileName, i)));
            }

            if (string.IsNullOrWhiteSpace(entry.Name))
                return null;
            if (values.Count % 2 != 0)
                throw new FormatException($"{fileName} line {end}: m/z without abundance in '{entry.Name}'");
            entry.SpectrumPoints = new SpectrumPoints(Enumerable.Range(0, values.Count / 2).Select(k => new DataPoint(values[2 * k], values[2 * k + 1])));
            return entry;
        }

        private static double Number(string text, string fileName, int lineIndex)
        {
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                return value;
            throw new FormatException($"{fileName} line {lineIndex + 1}: '{text}' is not a number");
        }
    }
}
