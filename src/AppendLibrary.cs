using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnknownProcessor
{
    /// <summary>
    /// Adds peak spectra to, and removes hit entries from, the library files the user may edit.
    /// The next search loads a changed file again (SpectrumSearch.ReloadLibrariesIfNeeded).
    /// </summary>
    public static class AppendLibrary
    {
        /// <summary>
        /// Appends one MSP entry per peak: its name (or, without one, sample and retention time),
        /// CAS number, retention index and the spectrum scaled to 999.
        /// </summary>
        public static void Append(string libraryFileName, IEnumerable<Peak> peaks)
        {
            var text = new StringBuilder();
            foreach (var peak in peaks.Where(p => p.HasSpectrum))
            {
                var sample = peak.Chromatogram?.Sample;
                var name = string.IsNullOrWhiteSpace(peak.Name) ? $"Unknown {sample?.SampleName} RT {peak.Rt.ToString("F3", CultureInfo.InvariantCulture)}" : peak.Name;
                text.AppendLine($"Name: {name}");
                if (!string.IsNullOrWhiteSpace(peak.Cas))
                    text.AppendLine($"CAS#: {peak.Cas}");
                if (peak.Ri > 1.1)
                    text.AppendLine(FormattableString.Invariant($"RI: {peak.Ri:F0}"));
                text.AppendLine(FormattableString.Invariant($"Comments: from {sample?.FileNameWithoutExtension} RT {peak.Rt:F3}"));
                var points = peak.Spectrum.SpectrumPoints.NormPoints.Where(p => p.Y >= 0.5).ToList();
                text.AppendLine($"Num Peaks: {points.Count}");
                points.ForEach(p => text.AppendLine(FormattableString.Invariant($"{p.X:0.##} {p.Y:F0}")));
                text.AppendLine();
            }

            if (text.Length == 0)
                return;
            // An entry must follow a blank line; the file may end without one.
            if (File.Exists(libraryFileName) && File.ReadAllLines(libraryFileName).LastOrDefault()?.Trim().Length > 0)
                text.Insert(0, Environment.NewLine);
            File.AppendAllText(libraryFileName, text.ToString());
            Logging.Logging.Info($"Added {peaks.Count(p => p.HasSpectrum)} spectra to library {libraryFileName}", nameof(AppendLibrary));
        }

        /// <summary>
        /// Removes the hits' entries (the same name, CAS number and spectrum) from their library
        /// files, which must be listed as editable, and drops those hits from their peaks.
        /// </summary>
        public static void Delete(IEnumerable<Hit> hits)
        {
            var editable = LibraryDefinitionList.FromCache().Where(d => d.AllowEdit).Select(d => d.FileName).ToList();
            foreach (var group in hits.Where(h => h.LibEntry?.Library != null).GroupBy(h => h.LibEntry.Library).ToList())
            {
                if (!editable.Contains(group.Key))
                {
                    Logging.Logging.Error($"Library {group.Key} is not editable; nothing deleted", nameof(AppendLibrary));
                    continue;
                }

                var entries = SpectrumSearch.ReadMsp(group.Key).ToList();
                var kept = entries.Where(e => !group.Any(h => IsSameEntry(h.LibEntry, e.Item2))).Select(e => e.Item1 + Environment.NewLine).ToList();
                File.WriteAllText(group.Key, string.Join(Environment.NewLine, kept));
                Logging.Logging.Info($"Deleted {entries.Count - kept.Count} entries from library {group.Key}", nameof(AppendLibrary));
                foreach (var hit in group)
                {
                    hit.Peak?.RemoveHit(hit);
                    hit.Peak?.SetModified();
                }
            }
        }

        private static bool IsSameEntry(LibEntry a, LibEntry b) =>
            a.Name == b.Name && a.Cas == b.Cas && a.SpectrumPoints.ToBase64() == b.SpectrumPoints.ToBase64();
    }
}
