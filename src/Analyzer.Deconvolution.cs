using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace UnknownProcessor
{
    public partial class Analyzer
    {
        /// <summary>
        /// Integrates the TIC of each sample again with the method's definition and deconvolutes
        /// its peaks. Adds an analyzer per sample to the progress window and never throws: the
        /// caller closes the window after awaiting this.
        /// </summary>
        public static async Task DeconvoluteSamplesAsync(FormAnalyzeProgress progress, Sample[] samples)
        {
            foreach (var sample in samples)
                progress.AddAnalyzer(sample);
            var definition = MethodDefinition(IntegratorDefinitionList.FromFile(), ChromatogramType.TotalIonChromatogram);
            await RunAnalyzersAsync(progress, a =>
                                              {
                                                  a.Integrate(ChromatogramType.TotalIonChromatogram, definition);
                                                  a.Deconvolute(definition);
                                              }, nameof(DeconvoluteSamplesAsync));
        }

        /// <summary>
        /// Separates co-eluting compounds under each TIC peak: the apexes of the ion chromatograms
        /// (whole m/z, smoothed like the TIC) inside the peak are grouped by apex time, each group
        /// of two or more ions is a compound whose spectrum is its ions' apex heights. Ions rising
        /// less than the definition's Threshold % of the strongest ion, or less than NoiseWeight ×
        /// 3 × their noise, are left out. A peak of one compound keeps its place and gets the
        /// spectrum; a peak of several is replaced by one peak per compound, sharing its area in
        /// proportion to their heights.
        /// </summary>
        private void Deconvolute(IntegratorDefinition definition)
        {
            var tic = Sample.Tic;
            if (tic == null || Sample.DataFile == null || tic.Peaks.Count == 0)
                return;
            var times = Scans.GetTimePoints();
            if (times.Length < 3)
                return;
            var d = definition.Algorithm == IntegratorAlgorithm.Simple ? SimpleDefinition : definition;
            var ions = IonTraces(times, d);
            var tolerance = Math.Max((times[times.Length - 1] - times[0]) / (times.Length - 1), d.PeakWidth / 5);
            foreach (var peak in tic.Peaks.ToList())
                DeconvolutePeak(tic, peak, times, ions, tolerance, d.Threshold);
            tic.RereferencePreviousAndNext();
        }

        /// <summary>
        /// The ion chromatogram of every whole m/z over the scans, smoothed as the definition says,
        /// with its detection limit (NoiseWeight × 3 × its noise).
        /// </summary>
        private List<(int Mz, double[] Signal, double Limit)> IonTraces(double[] times, IntegratorDefinition d)
        {
            var traces = new Dictionary<int, double[]>();
            for (var i = 0; i < times.Length; i++)
            {
                foreach (var point in Scans.GetSpectrum(i).Points)
                {
                    var mz = (int)Math.Round(point.X);
                    if (!traces.TryGetValue(mz, out var trace))
                        traces[mz] = trace = new double[times.Length];
                    trace[i] += point.Y;
                }
            }
            return traces.Select(t => (Mz: t.Key, Signal: Smooth(t.Value, d.FilterWidth, d.FilterCycles), Limit: d.NoiseWeight * 3 * Noise(t.Value))).ToList();
        }

        private void DeconvolutePeak(Chromatogram tic, Peak peak, double[] times, List<(int Mz, double[] Signal, double Limit)> ions, double tolerance, double threshold)
        {
            var first = Array.FindIndex(times, t => t >= peak.StartX);
            var last = Array.FindLastIndex(times, t => t <= peak.EndX);
            if (first < 0 || last - first < 2)
                return;
            var apexes = new List<(int Mz, double Rt, double Height)>();
            foreach (var (mz, s, limit) in ions)
            {
                var floor = Min(s, first, last);
                for (var k = first + 1; k < last; k++)
                {
                    if (s[k] > s[k - 1] && s[k] >= s[k + 1] && s[k] - floor > limit)
                        apexes.Add((mz, RefineApex(times, s, k), s[k] - floor));
                }
            }
            if (apexes.Count == 0)
                return;
            var strongest = apexes.Max(a => a.Height);
            var groups = new List<List<(int Mz, double Rt, double Height)>>();
            foreach (var apex in apexes.Where(a => a.Height >= threshold / 100 * strongest).OrderByDescending(a => a.Height))
            {
                var group = groups.FirstOrDefault(g => Math.Abs(g[0].Rt - apex.Rt) <= tolerance);
                if (group == null)
                    groups.Add(new List<(int, double, double)> { apex });
                else if (group.All(m => m.Mz != apex.Mz))
                    group.Add(apex);
            }
            // An ion shared by co-eluting compounds has its apex between theirs: it joins the nearest.
            var compounds = groups.Where(g => g.Count > 1).DefaultIfEmpty(groups[0]).ToList();
            foreach (var single in groups.Except(compounds).Select(g => g[0]))
            {
                var nearest = compounds.OrderBy(c => Math.Abs(c[0].Rt - single.Rt)).First();
                if (Math.Abs(nearest[0].Rt - single.Rt) <= 2 * tolerance && nearest.All(m => m.Mz != single.Mz))
                    nearest.Add(single);
            }

            var title = $"{Sample.FileNameWithoutExtension} deconvoluted";
            PeakSpectrum Spectrum(IEnumerable<(int Mz, double Rt, double Height)> members) =>
                new PeakSpectrum(new SpectrumPoints(members.Select(m => new DataPoint(m.Mz, m.Height))), title);
            if (compounds.Count == 1)
            {
                peak.Spectrum = Spectrum(compounds[0]);
                peak.Deconvoluted = true;
                return;
            }
            var found = compounds.Select(c => (Rt: c.Sum(m => m.Rt * m.Height) / c.Sum(m => m.Height), Height: c.Sum(m => m.Height), Members: c))
                                 .OrderBy(c => c.Rt).ToList();
            var total = found.Sum(c => c.Height);
            double Baseline(double t) => peak.EndX > peak.StartX ? peak.StartBl + (peak.EndBl - peak.StartBl) * (t - peak.StartX) / (peak.EndX - peak.StartX) : peak.StartBl;
            double Signal(double t) => tic.ChromatogramPoints.DataPoints.OrderBy(p => Math.Abs(p.X - t)).First().Y;
            peak.Delete();
            for (var k = 0; k < found.Count; k++)
            {
                var startX = k == 0 ? peak.StartX : (found[k - 1].Rt + found[k].Rt) / 2;
                var endX = k == found.Count - 1 ? peak.EndX : (found[k].Rt + found[k + 1].Rt) / 2;
                tic.AddPeak(new Peak(tic)
                            {
                                Rt = found[k].Rt,
                                Height = found[k].Height,
                                Response = peak.Response * found[k].Height / total,
                                StartX = startX,
                                EndX = endX,
                                StartY = Signal(startX),
                                EndY = Signal(endX),
                                StartBl = Baseline(startX),
                                EndBl = Baseline(endX),
                                Noise = peak.Noise,
                                SignalToNoise = peak.Noise > 0 ? found[k].Height / peak.Noise : 0,
                                Spectrum = Spectrum(found[k].Members),
                                Deconvoluted = true
                            });
            }
        }
    }
}
