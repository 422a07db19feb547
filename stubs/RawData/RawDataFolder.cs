// Stands in for the instrument vendor's raw-data access library for .D data folders, which cannot
// be had: reads the plain text layout inside a .D folder that the README describes (sample.txt,
// ms.txt, fid.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace RawData
{
    /// <summary>
    /// One .D data folder. Each read goes to the files again; nothing is cached.
    /// </summary>
    public class RawDataFolder
    {
        public const string SampleInfoFileName = "sample.txt";
        public const string MsFileName = "ms.txt";
        public const string FidFileName = "fid.txt";

        private const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";

        public RawDataFolder(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public bool HasFid => File.Exists(FileName(FidFileName));

        /// <summary>
        /// A missing sample.txt or a missing key leaves the values empty.
        /// </summary>
        public SampleInformation ReadSampleInformation()
        {
            var info = new SampleInformation();
            var fileName = FileName(SampleInfoFileName);
            if (!File.Exists(fileName))
                return info;
            foreach (var (line, number) in ReadLines(fileName))
            {
                var at = line.IndexOf('=');
                if (at < 1)
                    throw new RawDataException(fileName, number, "expected Key=Value");
                var value = line.Substring(at + 1).Trim();
                switch (line.Substring(0, at).Trim())
                {
                    case "SampleName":
                        info.SampleName = value;
                        break;
                    case "AcqDateTime":
                        if (value.Length > 0)
                        {
                            if (!DateTime.TryParseExact(value, DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                                throw new RawDataException(fileName, number, $"AcqDateTime is not {DateTimeFormat}");
                            info.AcqDateTime = date;
                        }
                        break;
                    case "Instrument":
                        info.Instrument = value;
                        break;
                    case "InstrumentSerialNumber":
                        info.InstrumentSerialNumber = value;
                        break;
                    case "ColumnPhase":
                        info.ColumnPhase = value;
                        break;
                    case "Dilution":
                        if (value.Length > 0)
                            info.Dilution = ParseNumber(value, fileName, number);
                        break;
                    case "Comment":
                        info.Comment = value;
                        break;
                    case "SampleGroup":
                        info.SampleGroup = value;
                        break;
                }
            }
            return info;
        }

        /// <summary>
        /// The MS scans in time order; ms.txt must exist.
        /// </summary>
        public List<MsScan> ReadMsScans()
        {
            var fileName = FileName(MsFileName);
            var scans = new List<MsScan>();
            foreach (var (line, number) in ReadLines(fileName))
            {
                var fields = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                var scan = new MsScan(ParseNumber(fields[0], fileName, number), fields.Length - 1);
                if (scans.Count > 0 && scan.RetentionTime < scans[scans.Count - 1].RetentionTime)
                    throw new RawDataException(fileName, number, "scans are not in time order");
                for (var i = 1; i < fields.Length; i++)
                {
                    var pair = fields[i].Split(':');
                    if (pair.Length != 2)
                        throw new RawDataException(fileName, number, $"expected mz:abundance, found '{fields[i]}'");
                    scan.Mz[i - 1] = ParseNumber(pair[0], fileName, number);
                    scan.Abundance[i - 1] = ParseNumber(pair[1], fileName, number);
                }
                scans.Add(scan);
            }
            return scans;
        }

        /// <summary>
        /// The FID signal; empty when the folder has no fid.txt.
        /// </summary>
        public List<SignalPoint> ReadFid()
        {
            var fileName = FileName(FidFileName);
            var points = new List<SignalPoint>();
            if (!File.Exists(fileName))
                return points;
            foreach (var (line, number) in ReadLines(fileName))
            {
                var fields = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length != 2)
                    throw new RawDataException(fileName, number, "expected retention time and value");
                points.Add(new SignalPoint(ParseNumber(fields[0], fileName, number), ParseNumber(fields[1], fileName, number)));
            }
            return points;
        }

        private string FileName(string name) => System.IO.Path.Combine(Path, name);

        /// <summary>
        /// The non-blank lines with their 1-based line numbers.
        /// </summary>
        private static IEnumerable<(string Line, int Number)> ReadLines(string fileName) =>
            File.ReadLines(fileName).Select((l, i) => (l, i + 1)).Where(l => !string.IsNullOrWhiteSpace(l.Item1));

        private static double ParseNumber(string text, string fileName, int line)
        {
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                throw new RawDataException(fileName, line, $"'{text}' is not a number");
            return value;
        }
    }

    public class SampleInformation
    {
        public string SampleName { get; set; } = "";
        public DateTime AcqDateTime { get; set; }
        public string Instrument { get; set; } = "";
        public string InstrumentSerialNumber { get; set; } = "";
        public string ColumnPhase { get; set; } = "";
        public double? Dilution { get; set; }
        public string Comment { get; set; } = "";
        public string SampleGroup { get; set; } = "";
    }

    public class MsScan
    {
        public MsScan(double retentionTime, int count)
        {
            RetentionTime = retentionTime;
            Mz = new double[count];
            Abundance = new double[count];
        }

        /// <summary>
        /// Minutes.
        /// </summary>
        public double RetentionTime { get; }
        public double[] Mz { get; }
        public double[] Abundance { get; }
        public double TotalIon => Abundance.Sum();
    }

    public struct SignalPoint
    {
        public SignalPoint(double retentionTime, double value)
        {
            RetentionTime = retentionTime;
            Value = value;
        }

        public double RetentionTime { get; }
        public double Value { get; }
    }

    /// <summary>
    /// A data file that cannot be read, with the file and line at fault.
    /// </summary>
    public class RawDataException : IOException
    {
        public RawDataException(string fileName, int line, string reason)
            : base($"{fileName}, line {line}: {reason}")
        {
            FileName = fileName;
            Line = line;
        }

        public string FileName { get; }
        public int Line { get; }
    }
}
