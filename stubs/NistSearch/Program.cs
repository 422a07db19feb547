// Stands in for the NIST MS Search program (nistms$.exe), which is not here. UnknownProcessor's
// NistSearch starts it with the path of an MSP file holding one spectrum; this reads that file
// and writes "<file>.result.txt" beside it: the entry's name, its number of peaks and its base
// peak. Point Tools > Settings > NistSearchProgram at the built nistms.exe to use it.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace NistSearch
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1 || !File.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: nistms <spectrum.msp>");
                return 1;
            }

            var lines = File.ReadAllLines(args[0]);
            var name = lines.FirstOrDefault(l => l.StartsWith("Name:"))?.Substring(5).Trim();
            var peaks = lines.SkipWhile(l => !l.StartsWith("Num Peaks:")).Skip(1)
                             .Select(l => l.Split(new[] { ' ', '\t', ';' }, StringSplitOptions.RemoveEmptyEntries))
                             .Where(p => p.Length == 2)
                             .Select(p => new { Mz = double.Parse(p[0], CultureInfo.InvariantCulture), Abundance = double.Parse(p[1], CultureInfo.InvariantCulture) })
                             .ToList();
            var basePeak = peaks.OrderByDescending(p => p.Abundance).FirstOrDefault();
            File.WriteAllText(args[0] + ".result.txt",
                              $"Name: {name}{Environment.NewLine}Peaks: {peaks.Count}{Environment.NewLine}Base peak: {basePeak?.Mz.ToString(CultureInfo.InvariantCulture)}{Environment.NewLine}");
            return 0;
        }
    }
}
