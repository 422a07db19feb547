using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnknownProcessor
{
    /// <summary>
    /// The compound names and retention times of the most recent quant batch results that
    /// MassHunter Quant (a host program that is not here) leaves in the batch folder, in a plain
    /// stand-in format: "&lt;name&gt;.quant.txt", UTF-8, one line per compound and sample with
    /// data file name, compound name and retention time in minutes, separated by tabs. Blank
    /// lines, lines starting with '#' and a header line (first field "Sample") are skipped; an
    /// empty retention time is a compound Quant did not find in that sample.
    /// </summary>
    public partial class Batch
    {
        private const string QuantResultsPattern = "*.quant.txt";

        private static readonly ILookup<string, QuantCompound> NoQuantCompounds = new QuantCompound[0].ToLookup(c => c.DataFile);

        /// <summary>
        /// Name and write time of the results last read, so the main window's polling reads a
        /// file again only when it changed.
        /// </summary>
        private string _quantResultsKey;

        private ILookup<string, QuantCompound> _quantCompounds = NoQuantCompounds;

        public event Action QuantResultsChanged;

        public IEnumerable<QuantCompound> QuantCompounds => _quantCompounds.SelectMany(g => g);

        public IEnumerable<QuantCompound> QuantCompoundsOf(Sample sample) => _quantCompounds[sample.FileNameWithoutExtension];

        public void QuantBatchImportMostRecent()
        {
            var file = string.IsNullOrWhiteSpace(BatchPath) || !Directory.Exists(BatchPath)
                           ? null
                           : new DirectoryInfo(BatchPath).GetFiles(QuantResultsPattern).OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault();
            var key = file == null ? null : file.FullName + "|" + file.LastWriteTimeUtc.Ticks;
            if (key == _quantResultsKey)
                return;
            var compounds = NoQuantCompounds;
            if (file != null)
            {
                try
                {
                    compounds = ReadQuantResults(file.FullName).ToLookup(c => c.DataFile, StringComparer.OrdinalIgnoreCase);
                }
                catch (IOException e)
                {
                    // Quant may still be writing the file; the next poll tries again.
                    Logging.Logging.Debug(e.Message, "QuantBatchImport");
                    return;
                }
                catch (FormatException e)
                {
                    Logging.Logging.Error(e.Message, "QuantBatchImport");
                }
            }
            _quantResultsKey = key;
            _quantCompounds = compounds;
            QuantResultsChanged?.Invoke();
        }

        /// <summary>
        /// Reads the most recent results even if they were read before, e.g. for samples just added.
        /// </summary>
        public void QuantBatchForceReload()
        {
            _quantResultsKey = null;
            QuantBatchImportMostRecent();
        }

        private static List<QuantCompound> ReadQuantResults(string fileName)
        {
            var compounds = new List<QuantCompound>();
            var lineNumber = 0;
            foreach (var line in File.ReadAllLines(fileName))
            {
                lineNumber++;
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                    continue;
                var fields = line.Split('\t').Select(f => f.Trim()).ToArray();
                if (fields[0].Equals("Sample", StringComparison.OrdinalIgnoreCase))
                    continue;
                if (fields.Length < 2 || fields[0].Length == 0 || fields[1].Length == 0)
                    throw new FormatException($"{fileName} line {lineNumber}: expected data file, compound and retention time separated by tabs");
                if (fields.Length < 3 || fields[2].Length == 0)
                    continue;
                if (!double.TryParse(fields[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var rt))
                    throw new FormatException($"{fileName} line {lineNumber}: retention time '{fields[2]}' is not a number");
                var dataFile = fields[0].EndsWith(".D", StringComparison.OrdinalIgnoreCase) ? fields[0].Substring(0, fields[0].Length - 2) : fields[0];
                compounds.Add(new QuantCompound(dataFile, fields[1], rt));
            }
            return compounds;
        }
    }

    public class QuantCompound
    {
        public QuantCompound(string dataFile, string name, double rt)
        {
            DataFile = dataFile;
            Name = name;
            Rt = rt;
        }

        /// <summary>
        /// The data file name without its ".D".
        /// </summary>
        public string DataFile { get; }

        public string Name { get; }

        public double Rt { get; }
    }
}
