using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace UnknownProcessor
{
    public partial class Analyzer
    {
        /// <summary>
        /// Sets the chromatogram's noise and, from it, the noise and signal to noise of each of its peaks.
        /// </summary>
        public static void CalculateNoiseForChromatogram(Chromatogram chromatogram)
        {
            if (chromatogram == null)
                return;
            chromatogram.Noise = Noise(chromatogram.ChromatogramPoints.DataPoints.Select(p => p.Y).ToList());
            foreach (var peak in chromatogram.Peaks.ToList())
                SetNoise(peak, chromatogram.Noise);
            chromatogram.Sample?.Batch?.PeakList.SetItemModified();
        }

        /// <summary>
        /// Chromatogram noise for the peaks' chromatograms, peak noise around each peak on its
        /// chromatogram, and for deconvoluted peaks the noise of their strongest ion's chromatogram.
        /// Never throws: the caller closes the progress window after awaiting this.
        /// </summary>
        public static async Task CalculateNoiseForChromatogramAsync(FormProgress progress, List<Peak> peaks, bool doChromatogram, bool doPeak, bool doDeconvolute)
        {
            // Yielding first lets the caller's ShowDialog run before the dialog can be closed.
            await Task.Yield();
            var chromatograms = peaks.Select(p => p.Chromatogram).Where(c => c != null).Distinct().ToList();
            var deconvoluted = peaks.Where(p => p.Deconvoluted && p.HasSpectrum && p.Chromatogram?.Sample?.DataFile != null).ToList();
            progress.Maximum = (doChromatogram ? chromatograms.Count : 0) + (doPeak ? peaks.Count : 0) + (doDeconvolute ? deconvoluted.Count : 0);
            try
            {
                await Task.Run(() =>
                               {
                                   if (doChromatogram)
                                   {
                                       progress.Description = "Chromatogram noise";
                                       foreach (var chromatogram in chromatograms.TakeWhile(c => !progress.Cancelled))
                                       {
                                           CalculateNoiseForChromatogram(chromatogram);
                                           progress.Value++;
                                       }
                                   }
                                   if (doPeak)
                                   {
                                       progress.Description = "Peak noise";
                                       foreach (var peak in peaks.TakeWhile(p => !progress.Cancelled))
                                       {
                                           SetNoise(peak, PeakNoise(peak));
                                           progress.Value++;
                                       }
                                   }
                                   if (doDeconvolute)
                                   {
                                       progress.Description = "Deconvoluted peak noise";
                                       foreach (var samplePeaks in deconvoluted.GroupBy(p => p.Chromatogram.Sample).TakeWhile(p => !progress.Cancelled))
                                       {
                                           var scans = new DataAccess(samplePeaks.Key.DataFile);
                                           var times = scans.GetTimePoints();
                                           foreach (var peak in samplePeaks)
                                           {
                                               SetNoise(peak, DeconvolutedPeakNoise(peak, scans, times));
                                               progress.Value++;
                                           }
                                       }
                                   }
                               });
            }
            catch (Exception e)
            {
                Logging.Logging.Exception(e, nameof(CalculateNoiseForChromatogramAsync));
            }
            peaks.FirstOrDefault()?.Batch?.PeakList.SetItemModified();
        }

        /// <summary>
        /// The RMS noise of a signal, from the median of its point-to-point differences (which the
        /// few points on peaks do not move): for white noise that median is 0.954 × RMS.
        /// </summary>
        internal static double Noise(IReadOnlyList<double> y)
        {
            if (y.Count < 3)
                return 0;
            var differences = new double[y.Count - 1];
            for (var i = 0; i + 1 < y.Count; i++)
                differences[i] = Math.Abs(y[i + 1] - y[i]);
            return Percentile(differences, 50) / 0.954;
        }

        private static void SetNoise(Peak peak, double noise)
        {
            peak.Noise = noise;
            peak.SignalToNoise = noise > 0 ? peak.Height / noise : 0;
        }

        /// <summary>
        /// Noise of the signal within five peak widths before and after the peak, outside any
        /// peak; the chromatogram's noise when there is too little of it.
        /// </summary>
        private static double PeakNoise(Peak peak)
        {
            var chromatogram = peak.Chromatogram;
            var points = chromatogram.ChromatogramPoints.DataPoints;
            var values = Surroundings(peak, points.Select(p => p.X).ToArray()).Select(i => points[i].Y).ToList();
            if (values.Count >= 10)
                return Noise(values);
            if (chromatogram.Noise <= 0)
                chromatogram.Noise = Noise(points.Select(p => p.Y).ToList());
            return chromatogram.Noise;
        }

        /// <summary>
        /// The noise of the peak's strongest ion around it, scaled from ion to peak height, so that
        /// the signal to noise is that of the ion.
        /// </summary>
        private static double DeconvolutedPeakNoise(Peak peak, DataAccess scans, double[] times)
        {
            var ion = peak.Spectrum.SpectrumPoints.Points.OrderByDescending(p => p.Y).First();
            var mz = Math.Round(ion.X);
            var values = Surroundings(peak, times).Select(i => scans.GetSpectrum(i).Points.Where(p => Math.Round(p.X) == mz).Sum(p => p.Y)).ToList();
            // An ion without measurable noise (e.g. hand-made data) would give no S/N: take the peak's noise.
            var noise = values.Count >= 10 ? Noise(values) : 0;
            return noise > 0 ? noise * peak.Height / ion.Y : PeakNoise(peak);
        }

        /// <summary>
        /// Indexes of the times within five peak widths of the peak that lie in no peak of its chromatogram.
        /// </summary>
        private static IEnumerable<int> Surroundings(Peak peak, double[] times)
        {
            var width = Math.Max(peak.EndX - peak.StartX, 0.01);
            var peaks = peak.Chromatogram.Peaks.ToList();
            return Enumerable.Range(0, times.Length)
                             .Where(i => times[i] >= peak.StartX - 5 * width && times[i] <= peak.EndX + 5 * width
                                         && !(times[i] >= peak.StartX && times[i] <= peak.EndX)
                                         && !peaks.Any(p => times[i] >= p.StartX && times[i] <= p.EndX));
        }
    }
}
