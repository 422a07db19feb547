using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace UnknownProcessor
{
    public partial class Analyzer
    {
        /// <summary>
        /// The Simple algorithm has no parameters of its own (the editor disables them): it runs
        /// the peak finder with these, and takes the area as the sum under the signal.
        /// </summary>
        private static readonly IntegratorDefinition SimpleDefinition = new IntegratorDefinition { GaussianShape = 0 };

        private DataAccess _dataAccess;

        /// <summary>
        /// The scans are read once per analysis of the sample and let go when it is done.
        /// </summary>
        private DataAccess Scans => _dataAccess ?? (_dataAccess = GetDataAccess());

        /// <summary>
        /// The analysis of an added sample, as far as the method's load-sample actions go:
        /// integration of each chromatogram, then deconvolution of the TIC peaks.
        /// </summary>
        public void AnalyzeByMethod()
        {
            var actions = AppSettings.Instance.CurrentMethod.LoadSampleActions.AnalysisActions;
            if (actions < LoadSampleActionsCalculationAction.Integrate)
                return;
            try
            {
                var definitions = IntegratorDefinitionList.FromFile();
                foreach (var type in Chromatogram.ChromatogramTypes)
                    Integrate(type, MethodDefinition(definitions, type));
                if (actions >= LoadSampleActionsCalculationAction.Deconvolute)
                    Deconvolute(MethodDefinition(definitions, ChromatogramType.TotalIonChromatogram));
            }
            catch (Exception e)
            {
                // One unreadable sample does not stop the analysis of the others.
                Logging.Logging.Error("Analysis failed: " + Sample.FileNameWithoutExtension, nameof(AnalyzeByMethod));
                Logging.Logging.Exception(e, nameof(AnalyzeByMethod));
            }
            finally
            {
                _dataAccess = null;
            }
        }

        public void IntegrateFid(IntegratorDefinition[] definitions) => Integrate(ChromatogramType.FlameIonizationDetector, ChosenDefinition(definitions, ChromatogramType.FlameIonizationDetector));

        public void IntegrateTic(IntegratorDefinition[] definitions) => Integrate(ChromatogramType.TotalIonChromatogram, ChosenDefinition(definitions, ChromatogramType.TotalIonChromatogram));

        /// <summary>
        /// Integrates one chromatogram type of each sample with the method's definition for it.
        /// Adds an analyzer per sample to the progress window and never throws: the caller closes
        /// the window after awaiting this.
        /// </summary>
        public static async Task IntegrateChromatogramsAsync(FormAnalyzeProgress progress, Sample[] samples, ChromatogramType type)
        {
            foreach (var sample in samples)
                progress.AddAnalyzer(sample);
            var definition = MethodDefinition(IntegratorDefinitionList.FromFile(), type);
            await RunAnalyzersAsync(progress, a => a.Integrate(type, definition), nameof(IntegrateChromatogramsAsync));
        }

        /// <summary>
        /// Runs the job on every analyzer of the progress window in parallel, logging instead of
        /// throwing. Yields first so that the caller's ShowDialog runs before the job can end.
        /// </summary>
        private static async Task RunAnalyzersAsync(FormAnalyzeProgress progress, Action<Analyzer> job, string caller)
        {
            await Task.Yield();
            var options = new ParallelOptions
                          {
                              CancellationToken = progress.CancellationTokenSource.Token,
                              MaxDegreeOfParallelism = AppSettings.Instance.Common.ComputingSettings.ParallelOptions.MaxDegreeOfParallelism
                          };
            try
            {
                await Task.Run(() => Parallel.ForEach(progress.Analyzers, options, a =>
                                                                                  {
                                                                                      try
                                                                                      {
                                                                                          job(a);
                                                                                      }
                                                                                      finally
                                                                                      {
                                                                                          a._dataAccess = null;
                                                                                      }
                                                                                  }));
            }
            catch (OperationCanceledException)
            {
                Logging.Logging.Info("Cancelled", caller);
            }
            catch (Exception e)
            {
                Logging.Logging.Exception(e, caller);
            }
        }

        /// <summary>
        /// The first enabled definition of the type in the method's list, else the defaults.
        /// </summary>
        private static IntegratorDefinition MethodDefinition(IEnumerable<IntegratorDefinition> definitions, ChromatogramType type) =>
            ChosenDefinition(definitions, type) ?? new IntegratorDefinition { ChromatogramType = type };

        private static IntegratorDefinition ChosenDefinition(IEnumerable<IntegratorDefinition> definitions, ChromatogramType type) =>
            definitions?.FirstOrDefault(d => d != null && d.Enabled && d.ChromatogramType == type);

        /// <summary>
        /// Replaces the peaks of the sample's chromatogram of the type by those the definition
        /// finds; TIC peaks get the spectrum of their apex scan. A missing chromatogram or
        /// definition leaves the sample as it is.
        /// </summary>
        private void Integrate(ChromatogramType type, IntegratorDefinition definition)
        {
            var chromatogram = Sample.GetChromatogram(type);
            if (chromatogram == null || definition == null)
                return;
            var points = chromatogram.ChromatogramPoints.DataPoints;
            var peaks = FindPeaks(chromatogram, points.Select(p => p.X).ToArray(), points.Select(p => p.Y).ToArray(), definition);
            chromatogram.ClearPeaks();
            if (type == ChromatogramType.TotalIonChromatogram && Sample.DataFile != null)
                peaks.ForEach(SetApexSpectrum);
            peaks.ForEach(chromatogram.AddPeak);
            chromatogram.RereferencePreviousAndNext();
            if (AppSettings.Instance.CurrentMethod.SignalNoise.ChromatogramAutomation)
                CalculateNoiseForChromatogram(chromatogram);
        }

        private void SetApexSpectrum(Peak peak)
        {
            var index = NearestScan(peak.Rt);
            if (index >= 0)
                peak.Spectrum = new PeakSpectrum(Scans.GetSpectrum(index), $"{Sample.FileNameWithoutExtension} scan {index + 1}");
        }

        private int NearestScan(double rt)
        {
            var index = Scans.GetPreviousSpectrumIndex(rt).Item2;
            var times = Scans.GetTimePoints();
            if (index >= 0 && index + 1 < times.Length && times[index + 1] - rt < rt - times[index])
                index++;
            return index;
        }

        /// <summary>
        /// The peak finder. The signal is smoothed (moving average of FilterWidth points, FilterCycles
        /// times); points rising above the baseline by more than the detection limit (Threshold % of
        /// the highest point, or NoiseWeight × 3 × noise if higher) form peak clusters, widened to
        /// the nearest minima; a cluster is split at each valley with more than the limit on both
        /// sides. Adjacent peaks with a valley less deep than MergeAdjacentPeakValleyPercent % are
        /// merged again when merging is on. The baseline follows the signal (a straight line under
        /// each cluster) or is one flat level. Peaks narrower at half height than a quarter of
        /// PeakWidth or with an area below AreaReject are dropped.
        /// </summary>
        internal static List<Peak> FindPeaks(Chromatogram chromatogram, double[] x, double[] y, IntegratorDefinition definition)
        {
            var d = definition.Algorithm == IntegratorAlgorithm.Simple ? SimpleDefinition : definition;
            var peaks = new List<Peak>();
            var n = x.Length;
            if (n < 3)
                return peaks;
            var s = Smooth(y, d.FilterWidth, d.FilterCycles);
            var step = (x[n - 1] - x[0]) / (n - 1);
            var flat = Percentile(s, 10);
            var level = d.EnableFollowBaseline ? RunningMinimum(s, (int)(10 * d.PeakWidth / step)) : s.Select(v => flat).ToArray();
            var above = s.Select((v, i) => v - level[i]).ToArray();
            var limit = Math.Max(d.Threshold / 100 * above.Max(), d.NoiseWeight * 3 * Noise(y));
            if (limit <= 0)
                limit = double.Epsilon;

            // Runs above the limit, widened to the nearest minima; runs that meet share one cluster.
            var clusters = new List<(int Start, int End)>();
            for (var i = 0; i < n;)
            {
                if (above[i] <= limit)
                {
                    i++;
                    continue;
                }
                var j = i;
                while (j < n && above[j] > limit)
                    j++;
                var start = i;
                while (start > 0 && s[start - 1] < s[start])
                    start--;
                var end = j - 1;
                while (end < n - 1 && s[end + 1] < s[end])
                    end++;
                if (clusters.Count > 0 && start <= clusters[clusters.Count - 1].End)
                    clusters[clusters.Count - 1] = (clusters[clusters.Count - 1].Start, end);
                else
                    clusters.Add((start, end));
                i = Math.Max(j, end);
            }
            foreach (var (start, end) in clusters)
            {
                var parts = new List<(int Start, int End)>();
                Split(s, start, end, limit, parts);
                if (d.EnableMergeAdjacentPeak)
                    MergeShallowValleys(s, parts, d.MergeAdjacentPeakValleyPercent);
                foreach (var (a, e) in parts)
                {
                    var peak = d.EnableFollowBaseline
                        ? MeasurePeak(chromatogram, x, y, s, a, e, x[start], s[start], x[end], s[end], d)
                        : MeasurePeak(chromatogram, x, y, s, a, e, x[start], flat, x[end], flat, d);
                    if (peak != null)
                        peaks.Add(peak);
                }
            }
            return peaks;
        }

        /// <summary>
        /// Splits the cluster at its deepest valley that has more than the limit on both sides,
        /// and so on in each half.
        /// </summary>
        private static void Split(double[] s, int start, int end, double limit, List<(int, int)> parts)
        {
            var best = -1;
            for (var k = start + 1; k < end; k++)
            {
                if (s[k] < s[k - 1] && s[k] <= s[k + 1] && (best < 0 || s[k] < s[best])
                    && Max(s, start, k) - s[k] > limit && Max(s, k, end) - s[k] > limit)
                    best = k;
            }
            if (best < 0)
            {
                parts.Add((start, end));
                return;
            }
            Split(s, start, best, limit, parts);
            Split(s, best, end, limit, parts);
        }

        /// <summary>
        /// The valley depth is taken from the lower of the two apexes, in percent of it.
        /// </summary>
        private static void MergeShallowValleys(double[] s, List<(int Start, int End)> parts, double percent)
        {
            for (var k = 0; k + 1 < parts.Count;)
            {
                var lower = Math.Min(Max(s, parts[k].Start, parts[k].End), Max(s, parts[k + 1].Start, parts[k + 1].End));
                var floor = Math.Min(s[parts[k].Start], s[parts[k + 1].End]);
                var depth = lower > floor ? (lower - s[parts[k].End]) / (lower - floor) * 100 : 0;
                if (depth < percent)
                {
                    parts[k] = (parts[k].Start, parts[k + 1].End);
                    parts.RemoveAt(k + 1);
                }
                else
                    k++;
            }
        }

        /// <summary>
        /// The peak from point a to point e over the baseline line (x1, b1)-(x2, b2). The area
        /// (intensity × seconds) is the sum under the signal, with the parts below the baseline
        /// weighted by NegativeWeight, moved by GaussianShape (0..1) toward the area of a Gaussian
        /// of the same height and width at half height. Null when the peak is rejected.
        /// </summary>
        private static Peak MeasurePeak(Chromatogram chromatogram, double[] x, double[] y, double[] s, int a, int e,
                                        double x1, double b1, double x2, double b2, IntegratorDefinition d)
        {
            double Baseline(double t) => x2 > x1 ? b1 + (b2 - b1) * (t - x1) / (x2 - x1) : b1;
            double Net(int i)
            {
                var v = y[i] - Baseline(x[i]);
                return v < 0 ? v * d.NegativeWeight : v;
            }

            var apex = a;
            for (var i = a; i <= e; i++)
            {
                if (s[i] - Baseline(x[i]) > s[apex] - Baseline(x[apex]))
                    apex = i;
            }
            var height = s[apex] - Baseline(x[apex]);
            if (height <= 0)
                return null;
            var area = 0.0;
            for (var i = a; i < e; i++)
                area += (Net(i) + Net(i + 1)) / 2 * (x[i + 1] - x[i]) * 60;

            var halfWidths = new[] { HalfWidth(x, s, apex, a, -1, height / 2, Baseline), HalfWidth(x, s, apex, e, 1, height / 2, Baseline) }
                             .Where(w => !double.IsNaN(w)).ToList();
            if (halfWidths.Count > 0)
            {
                var fwhm = halfWidths.Count == 2 ? halfWidths.Sum() : 2 * halfWidths[0];
                if (fwhm < d.PeakWidth / 4)
                    return null;
                var gaussian = 1.0645 * height * fwhm * 60;
                area += Math.Max(0, Math.Min(1, d.GaussianShape)) * (gaussian - area);
            }
            if (area < d.AreaReject)
                return null;
            return new Peak(chromatogram)
                   {
                       Rt = RefineApex(x, s, apex),
                       Height = height,
                       Response = area,
                       StartX = x[a],
                       EndX = x[e],
                       StartY = s[a],
                       EndY = s[e],
                       StartBl = Baseline(x[a]),
                       EndBl = Baseline(x[e])
                   };
        }

        /// <summary>
        /// Distance from the apex to where the signal falls to half its height, walking toward the
        /// limit point; NaN when it does not fall that far before the limit.
        /// </summary>
        private static double HalfWidth(double[] x, double[] s, int apex, int limit, int direction, double half, Func<double, double> baseline)
        {
            for (var i = apex; i != limit; i += direction)
            {
                var v1 = s[i] - baseline(x[i]);
                var v2 = s[i + direction] - baseline(x[i + direction]);
                if (v2 <= half)
                    return Math.Abs(x[i] + (x[i + direction] - x[i]) * (v1 - half) / (v1 - v2) - x[apex]);
            }
            return double.NaN;
        }

        /// <summary>
        /// The apex time from a parabola through the highest point and its neighbours.
        /// </summary>
        internal static double RefineApex(double[] x, double[] s, int i)
        {
            if (i <= 0 || i >= s.Length - 1)
                return x[i];
            var curvature = s[i - 1] - 2 * s[i] + s[i + 1];
            var offset = curvature < 0 ? 0.5 * (s[i - 1] - s[i + 1]) / curvature : 0;
            return x[i] + offset * (offset < 0 ? x[i] - x[i - 1] : x[i + 1] - x[i]);
        }

        internal static double[] Smooth(IReadOnlyList<double> y, int width, int cycles)
        {
            var s = y.ToArray();
            var half = Math.Max(0, width) / 2;
            for (var c = 0; c < cycles && half > 0; c++)
            {
                var t = new double[s.Length];
                for (var i = 0; i < s.Length; i++)
                {
                    var from = Math.Max(0, i - half);
                    var to = Math.Min(s.Length - 1, i + half);
                    var sum = 0.0;
                    for (var k = from; k <= to; k++)
                        sum += s[k];
                    t[i] = sum / (to - from + 1);
                }
                s = t;
            }
            return s;
        }

        private static double[] RunningMinimum(double[] s, int window)
        {
            var half = Math.Max(1, window / 2);
            return s.Select((v, i) => Min(s, Math.Max(0, i - half), Math.Min(s.Length - 1, i + half))).ToArray();
        }

        private static double Percentile(IEnumerable<double> values, double percent)
        {
            var sorted = values.OrderBy(v => v).ToList();
            return sorted.Count == 0 ? 0 : sorted[(int)((sorted.Count - 1) * percent / 100)];
        }

        private static double Max(double[] s, int from, int to)
        {
            var max = double.MinValue;
            for (var i = from; i <= to; i++)
                max = Math.Max(max, s[i]);
            return max;
        }

        private static double Min(double[] s, int from, int to)
        {
            var min = double.MaxValue;
            for (var i = from; i <= to; i++)
                min = Math.Min(min, s[i]);
            return min;
        }
    }
}
