/*
 * Builds a synthetic run of six compounds and checks what the analysis does with it: peak times
 * and areas, splitting of co-eluting peaks, effects of integrator parameters, signal-to-noise, and
 * skipping of missing chromatograms. Analyze sets the method's analysis actions in the shared
 * AppSettings, imports the run WriteRun wrote, analyses it and correlates MS with FID peaks.
 * Dispose puts back the analysis actions saved at construction, so one test's setting does not
 * leak into the next.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace UnknownProcessor.Tests
{
    public class AnalysisTests : IDisposable
    {
        // Retention time, TIC height and spectrum (m/z, share of the height). B and C co-elute
        // (1.7 sigma apart: one TIC peak), E and F are resolved with a valley, D is small.
        private static readonly (double Rt, double Height, (int Mz, double Share)[] Ions)[] Compounds =
        {
            (3.0, 10000, new[] { (57, 0.5), (71, 0.3), (85, 0.2) }),
            (4.0, 8000, new[] { (91, 0.6), (92, 0.3), (65, 0.1) }),
            (4.02, 6000, new[] { (105, 0.5), (77, 0.35), (51, 0.15) }),
            (5.0, 800, new[] { (43, 0.7), (58, 0.3) }),
            (5.5, 4000, new[] { (69, 0.6), (41, 0.4) }),
            (5.55, 4000, new[] { (55, 0.5), (83, 0.5) })
        };

        private readonly LoadSampleActionsCalculationAction _actions = AppSettings.Instance.CurrentMethod.LoadSampleActions.AnalysisActions;

        public AnalysisTests() => TestEnvironment.Init();

        public void Dispose() => AppSettings.Instance.CurrentMethod.LoadSampleActions.AnalysisActions = _actions;

        [Fact]
        public void AddedSampleHasItsPeaksAtTheirTimesWithAreasInProportion()
        {
            var sample = Analyze(LoadSampleActionsCalculationAction.Integrate, true);

            // B (4.0, 8000) and C (4.02, 6000) give a single TIC peak near 4.01; the FID times are
            // 0.01 later because WriteRun shifts every FID peak by 0.01.
            Assert.Equal(new[] { 3.0, 4.01, 5.0, 5.5, 5.55 }, sample.Tic.Peaks.Select(p => p.Rt), new Near(0.012));
            Assert.Equal(new[] { 3.01, 4.02, 5.01, 5.51, 5.56 }, sample.Fid.Peaks.Select(p => p.Rt), new Near(0.012));
            var tic = sample.Tic.Peaks;
            // All compounds share sigma 0.012 and their ion shares sum to 1, so area follows
            // height: A over D is 10000 / 800 = 12.5.
            Assert.InRange(tic[0].Response / tic[2].Response, 11.5, 13.5);
            Assert.InRange(tic[3].Response / tic[4].Response, 0.9, 1.1);
            Assert.All(tic, p => Assert.True(p.StartX < p.Rt && p.Rt < p.EndX && p.HasSpectrum));
            // Each of the five TIC peaks is expected to be paired with an FID peak.
            Assert.Equal(5, sample.Correlates.Count(c => c.MainMsPeak != null && c.MainFidPeak != null));
        }

        [Fact]
        public void DeconvolutionGivesEachCoElutingCompoundItsOwnSpectrum()
        {
            var sample = Analyze(LoadSampleActionsCalculationAction.Integrate, false);
            // Before deconvolution the B and C pair is still one TIC peak.
            Assert.Single(sample.Tic.Peaks, p => p.Rt > 3.9 && p.Rt < 4.1);

            var progress = new FormAnalyzeProgress();
            Run(Analyzer.DeconvoluteSamplesAsync(progress, new[] { sample }));

            var pair = sample.Tic.Peaks.Where(p => p.Rt > 3.9 && p.Rt < 4.1).ToList();
            Assert.Equal(new[] { 4.0, 4.02 }, pair.Select(p => p.Rt), new Near(0.004));
            Assert.All(pair, p => Assert.True(p.Deconvoluted));
            // Ions ordered by intensity should follow each compound's shares: B is 91 (0.6), 92
            // (0.3), 65 (0.1).
            Assert.Equal(new[] { 91, 92, 65 }, Ions(pair[0]).Take(3));
            Assert.Equal(new[] { 105, 77, 51 }, Ions(pair[1]).Take(3));
            Assert.DoesNotContain(105, Ions(pair[0]));
            Assert.True(pair[0].Spectrum.SpectrumPoints.MatchFactor(pair[1].Spectrum.SpectrumPoints) < 100);
            // Five peaks become six once the pair is split, and the list must stay ordered by
            // retention time.
            Assert.Equal(6, sample.Tic.Peaks.Count);
            Assert.Equal(sample.Tic.Peaks, sample.Tic.Peaks.OrderBy(p => p.Rt));
        }

        [Fact]
        public void IntegratorParametersChangeThePeaks()
        {
            var sample = Analyze(LoadSampleActionsCalculationAction.Integrate, true);
            var analyzer = new Analyzer(sample);
            var fidPeaks = sample.Fid.Peaks.ToList();

            analyzer.IntegrateTic(new[] { new IntegratorDefinition { Threshold = 20 } });
            // With threshold 20 the small compound D at 5.0 is expected to drop out, while the FID
            // peaks stay the same objects.
            Assert.Equal(new[] { 3.0, 4.01, 5.5, 5.55 }, sample.Tic.Peaks.Select(p => p.Rt), new Near(0.012));
            Assert.Equal(fidPeaks, sample.Fid.Peaks);

            // Merging adjacent peaks at a 90 percent valley is expected to join E and F, leaving
            // three peaks.
            analyzer.IntegrateTic(new[] { new IntegratorDefinition { Threshold = 20, EnableMergeAdjacentPeak = true, MergeAdjacentPeakValleyPercent = 90 } });
            Assert.Equal(3, sample.Tic.Peaks.Count);

            // An area reject of 1e9 is above every peak's area, so no peak is left.
            analyzer.IntegrateTic(new[] { new IntegratorDefinition { AreaReject = 1e9 } });
            Assert.Empty(sample.Tic.Peaks);

            analyzer.IntegrateTic(new[] { new IntegratorDefinition { Threshold = 20, Algorithm = IntegratorAlgorithm.Simple } });
            Assert.Equal(5, sample.Tic.Peaks.Count);

            // Disabled definitions and definitions of the other detector leave the chromatogram alone.
            analyzer.IntegrateTic(new[] { new IntegratorDefinition { Enabled = false }, new IntegratorDefinition { ChromatogramType = ChromatogramType.FlameIonizationDetector, Threshold = 90 } });
            Assert.Equal(5, sample.Tic.Peaks.Count);
        }

        [Fact]
        public void SignalToNoiseIsHeightOverTheMeasuredNoise()
        {
            var sample = Analyze(LoadSampleActionsCalculationAction.Integrate, true);
            var peaks = sample.Chromatograms.Values.SelectMany(c => c.Peaks).ToList();

            // The first call checks signal-to-noise against the chromatogram's noise, and the
            // second against each peak's own noise; the FID was written with noise sigma 2, hence
            // the range 1.5 to 2.5.
            Run(Analyzer.CalculateNoiseForChromatogramAsync(new FormProgress(), peaks, true, false, false));
            Assert.InRange(sample.Fid.Noise, 1.5, 2.5);
            Assert.All(peaks, p => Assert.Equal(p.Height / p.Chromatogram.Noise, p.SignalToNoise, 6));

            Run(Analyzer.CalculateNoiseForChromatogramAsync(new FormProgress(), peaks, false, true, false));
            Assert.All(sample.Fid.Peaks, p => Assert.InRange(p.Noise, 1.2, 3));
            Assert.All(peaks, p => Assert.Equal(p.Height / p.Noise, p.SignalToNoise, 6));
        }

        [Fact]
        public void SampleWithoutTheChromatogramIsSkipped()
        {
            var sample = Analyze(LoadSampleActionsCalculationAction.Integrate, false);
            var empty = sample.Batch.SampleList.NewSample();
            var progress = new FormAnalyzeProgress();

            // The run was written without fid.txt, and the second sample has no data at all; both
            // are expected to be skipped without an exception.
            Run(Analyzer.IntegrateChromatogramsAsync(progress, new[] { sample, empty }, ChromatogramType.FlameIonizationDetector));
            new Analyzer(empty).AnalyzeByMethod();
            new Analyzer(empty).IntegrateTic(new[] { new IntegratorDefinition() });

            Assert.Equal(2, progress.Analyzers.Count);
            Assert.Null(sample.Fid);
            Assert.Equal(5, sample.Tic.Peaks.Count);
            Assert.Empty(empty.Chromatograms);
        }

        [Fact]
        public void IntegrateAndDeconvoluteWithNoSampleSelectedOpenNoProgressDialog()
        {
            var shown = new List<string>();
            // No sample is selected in a fresh FormSample, so none of the three menu handlers
            // should open a dialog.
            using (var form = new FormSample())
            {
                foreach (var item in new[] { "tsmiIntegrateTic_Click", "tsmiIntegrateFid_Click", "tsmiDeconvolute_Click" })
                    TestEnvironment.Click(form, item, d =>
                                                      {
                                                          shown.Add(item);
                                                          return DialogResult.Cancel;
                                                      });
            }
            Assert.Empty(shown);
        }

        [Fact]
        public void IntegrationWithSelectedParameterRowsThatFailsIsLoggedAndClosesTheProgress()
        {
            var sample = Analyze(LoadSampleActionsCalculationAction.None, false);
            sample.Batch.SampleList.SetSelection(new[] { sample });
            // Deleting ms.txt makes reading the signal fail during the integration that follows.
            File.Delete(Path.Combine(sample.DataFile.FullDotDFileName, "ms.txt"));
            var start = DateTime.Now;
            var forced = false;
            using (var form = new FormIntegratorParametersList(sample.Batch))
            {
                form.Show();
                ((Button)form.Controls.Find("btAddRow", true).Single()).PerformClick();
                form.Controls.Find("grid", true).OfType<Grid.Grid>().Single().SelectRow(0);
                // A progress dialog still open after 10 s is closed by the test and counted as hanging.
                TestEnvironment.Click(form, "btSelectedIntegrateSelectedChromatograms_Click",
                                      d => (forced = DateTime.Now - start > TimeSpan.FromSeconds(10)) ? DialogResult.Cancel : (DialogResult?)null);
            }
            Assert.False(forced);
            Assert.Contains(Logging.Logging.Entries, e => e.Contains("\tException\tIntegrateChromatogramAsync"));
            Logging.Logging.HasNewError = false;
        }

        /// <summary>
        /// Gives a peak's m/z values, most intense first.
        /// </summary>
        private static IEnumerable<int> Ions(Peak peak) => peak.Spectrum.SpectrumPoints.Points.OrderByDescending(p => p.Y).Select(p => (int)p.X);

        /// <summary>
        /// Waits up to 30000 ms and fails the test if the task has not completed by then.
        /// </summary>
        private static void Run(Task task) => Assert.True(TestEnvironment.WaitFor(() => task.IsCompleted, 30000));

        /// <summary>
        /// Imports a hand-made .D folder as FormSample does and analyses it by the method.
        /// </summary>
        private static Sample Analyze(LoadSampleActionsCalculationAction actions, bool withFid)
        {
            AppSettings.Instance.CurrentMethod.LoadSampleActions.AnalysisActions = actions;
            var sample = new Batch().SampleList.NewSample();
            Analyzer.ImportFileInfo(sample, new DataFileInfo(WriteRun(withFid), false));
            new Analyzer(sample).AnalyzeByMethod();
            sample.CorrelatePeaks();
            return sample;
        }

        private static string WriteRun(bool withFid)
        {
            var path = Path.Combine(TestEnvironment.NewFolder(), "Run.D");
            Directory.CreateDirectory(path);
            File.WriteAllText(Path.Combine(path, "sample.txt"), "SampleName=Run\n");
            // The fixed seed makes the noise, and so the expected peaks, the same on every run.
            var random = new Random(1);
            // Box-Muller transform: sqrt(-2 ln(1 - u)) * cos(2 pi v) is normal with sigma 1; using
            // 1 - u keeps the log argument in (0, 1], since NextDouble is below 1.
            double Noise(double sigma) => sigma * Math.Sqrt(-2 * Math.Log(1 - random.NextDouble())) * Math.Cos(2 * Math.PI * random.NextDouble());
            // Peak shape of height 1 and sigma 0.012 min; B and C are 0.02 apart, about 1.7 sigma.
            double Gauss(double t, double rt) => Math.Exp(-(t - rt) * (t - rt) / (2 * 0.012 * 0.012));
            // Invariant culture writes "." as the decimal separator whatever the machine's
            // culture, with at most five decimals.
            string Number(double v) => v.ToString("0.#####", CultureInfo.InvariantCulture);

            var ms = new StringBuilder();
            // 1200 scans at 240 per minute cover times 2 to about 6.996.
            for (var i = 0; i < 1200; i++)
            {
                var t = 2 + i / 240.0;
                // Each ion is height * share * Gauss, plus a constant m/z 207 at 100 as
                // background; noise of sigma 3 is added, then the value is rounded and clipped at
                // 0.
                var ions = Compounds.SelectMany(c => c.Ions.Select(ion => (ion.Mz, Value: c.Height * ion.Share * Gauss(t, c.Rt))))
                                    .Append((Mz: 207, Value: 100.0))
                                    .Select(ion => $"{ion.Mz}:{Number(Math.Max(0, Math.Round(ion.Value + Noise(3))))}");
                ms.Append(Number(t)).Append('\t').AppendLine(string.Join(" ", ions));
            }
            File.WriteAllText(Path.Combine(path, "ms.txt"), ms.ToString());
            if (withFid)
            {
                // 1500 FID points at 300 per minute on a baseline of 50 with noise sigma 2; each
                // peak is half the compound's TIC height.
                var fid = Enumerable.Range(0, 1500).Select(i => 2 + i / 300.0)
                                    .Select(t => Number(t) + "\t" + Number(50 + Noise(2) + Compounds.Sum(c => c.Height / 2 * Gauss(t, c.Rt + 0.01))));
                File.WriteAllLines(Path.Combine(path, "fid.txt"), fid);
            }
            return path;
        }

        /// <summary>
        /// Compares times within a tolerance; GetHashCode returns 0 for all values so that Equals
        /// alone decides.
        /// </summary>
        private class Near : IEqualityComparer<double>
        {
            private readonly double _tolerance;

            public Near(double tolerance) => _tolerance = tolerance;

            public bool Equals(double x, double y) => Math.Abs(x - y) <= _tolerance;

            public int GetHashCode(double obj) => 0;
        }
    }
}
