using System;
using System.Collections.Generic;
using System.Linq;

namespace UnknownProcessor
{
    /// <summary>
    /// The jobs of the chromatogram view on one sample: a peak integrated by hand, a range
    /// integrated or deconvoluted again, spectra taken over a range.
    /// </summary>
    public partial class Analyzer
    {
        /// <summary>
        /// Adds a peak made by hand to its chromatogram: a TIC peak gets the spectrum of its apex
        /// scan and the peak its noise; it waits for the next lineup.
        /// </summary>
        public void AddManualPeak(Peak peak)
        {
            var chromatogram = peak.Chromatogram;
            if (chromatogram.ChromatogramType == ChromatogramType.TotalIonChromatogram && Sample.DataFile != null)
                SetApexSpectrum(peak);
            chromatogram.AddPeak(peak);
            chromatogram.RereferencePreviousAndNext();
            SetNoise(peak, PeakNoise(peak));
            peak.SetRequireLineup();
        }

        /// <summary>
        /// Integrates the range of the chromatogram again with the method's definition: the peaks
        /// with their apex in the range give way to those found there. The whole signal is
        /// integrated, so that its noise and highest point set the limits as in the first integration.
        /// </summary>
        public void IntegrateRange(Chromatogram chromatogram, DataRange range)
        {
            var definition = MethodDefinition(IntegratorDefinitionList.FromFile(), chromatogram.ChromatogramType);
            var points = chromatogram.ChromatogramPoints.DataPoints;
            var found = FindPeaks(chromatogram, points.Select(p => p.X).ToArray(), points.Select(p => p.Y).ToArray(), definition)
                        .Where(p => range.Contains(p.Rt)).ToList();
            chromatogram.Peaks.Where(p => range.Contains(p.Rt)).ToList().ForEach(p => p.Delete());
            foreach (var peak in found)
                AddManualPeak(peak);
        }

        /// <summary>
        /// Deconvolutes the TIC peaks with their apex in the range, as the sample's deconvolution does.
        /// </summary>
        public void DeconvoluteRange(DataRange range)
        {
            var tic = Sample.Tic;
            var peaks = tic?.Peaks.Where(p => range.Contains(p.Rt)).ToList();
            if (peaks == null || peaks.Count == 0 || Sample.DataFile == null)
                return;
            var times = Scans.GetTimePoints();
            if (times.Length < 3)
                return;
            var d = MethodDefinition(IntegratorDefinitionList.FromFile(), ChromatogramType.TotalIonChromatogram);
            d = d.Algorithm == IntegratorAlgorithm.Simple ? SimpleDefinition : d;
            var ions = IonTraces(times, d);
            var tolerance = Math.Max((times[times.Length - 1] - times[0]) / (times.Length - 1), d.PeakWidth / 5);
            foreach (var peak in peaks)
                DeconvolutePeak(tic, peak, times, ions, tolerance, d.Threshold);
            tic.RereferencePreviousAndNext();
        }

        /// <summary>
        /// The mean of the scans in the range, by whole m/z.
        /// </summary>
        public SpectrumPoints MeanSpectrum(DataRange range)
        {
            var times = Scans.GetTimePoints();
            var scans = Enumerable.Range(0, times.Length).Where(i => range.Contains(times[i])).ToList();
            if (scans.Count == 0)
                scans.Add(Math.Max(0, Scans.GetPreviousSpectrumIndex(range.Center).Item2));
            return new SpectrumPoints(scans.SelectMany(i => Scans.GetSpectrum(i).Points)
                                           .GroupBy(p => Math.Round(p.X))
                                           .OrderBy(g => g.Key)
                                           .Select(g => new DataPoint(g.Key, g.Sum(p => p.Y) / scans.Count)));
        }

        /// <summary>
        /// The spectrum less the background, by whole m/z; what falls to zero or below is left out.
        /// </summary>
        public static SpectrumPoints SubtractSpectrum(SpectrumPoints spectrum, SpectrumPoints background)
        {
            var back = background.Points.GroupBy(p => Math.Round(p.X)).ToDictionary(g => g.Key, g => g.Sum(p => p.Y));
            return new SpectrumPoints(spectrum.Points.GroupBy(p => Math.Round(p.X))
                                              .Select(g => new DataPoint(g.Key, g.Sum(p => p.Y) - (back.TryGetValue(g.Key, out var b) ? b : 0)))
                                              .Where(p => p.Y > 0));
        }
    }
}
