/*
 * Exercises the chromatogram view and window against a batch built in memory. Each test adds
 * synthetic samples with NewSample and points the ChromControl at the batch with Init. It then
 * drives a tool, navigation or window action and checks the peaks, the batch's peak and sample
 * selections, or the panes. xUnit makes a fresh instance per test, so each test gets its own batch
 * folder and view, and Dispose frees the view afterwards. The window tests open the single
 * FormChromatogram instance, read it back through its private static field, and restore any shared
 * settings they change in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UnknownProcessor.ChromTools;
using Xunit;

namespace UnknownProcessor.Tests
{
    public class ChromatogramViewTests : IDisposable
    {
        /// <summary>
        /// Not readonly because the sample-table test swaps in the batch owned by a FormSample.
        /// </summary>
        private Batch _batch = new Batch { BatchPath = TestEnvironment.NewFolder(), Name = "B" };
        private readonly ChromControl _view = new ChromControl { Width = 800, Height = 600 };

        public ChromatogramViewTests() => TestEnvironment.Init();

        public void Dispose() => _view.Dispose();

        [Fact]
        public void ManualIntegrationAddsThePeakOverTheDraggedBaseline()
        {
            // A Gaussian of height 1000 and sigma 0.02 min on a flat signal of 50.
            var sample = NewSample("S1", 5.0);
            // The synthetic sample comes with a peak at 5.0; clearing it leaves the tool's peak as
            // the only one.
            sample.Tic.ClearPeaks();
            _view.Init(_batch);
            var pane = _view.Plot.Panes.Single();

            // The drag runs from right to left (5.12 to 4.88), yet the assertions expect StartX
            // 4.88 and EndX 5.12, so the tool orders the ends itself. Both ends sit on the flat
            // level of 50, so the area is the Gaussian's alone.
            _view.Plot.ApplyTool(pane, pane.ManualIntegrationTool, new DataPoint(5.12, 50), new DataPoint(4.88, 50));

            var peak = sample.Tic.Peaks.Single();
            Assert.Equal((4.88, 5.12, 50.0, 50.0), (peak.StartX, peak.EndX, peak.StartBl, peak.EndBl));
            Assert.Equal(5.0, peak.Rt, 3);
            Assert.Equal(1000, peak.Height, 0);
            // The area of a Gaussian is height × sigma × √(2π): 1000 × 0.02 × 2.5066 ≈ 50.13 with
            // time in minutes, and the factor 60 gives about 3008 with time in seconds.
            Assert.Equal(1000 * 0.02 * Math.Sqrt(2 * Math.PI) * 60, peak.Response, 0);
            // The new peak also enters the batch's peak list and becomes the only selected peak.
            Assert.Contains(peak, _batch.PeakList);
            Assert.Equal(new[] { peak }, _batch.PeakList.Selection);

            // A baseline above the signal makes no peak.
            _view.Plot.ApplyTool(pane, pane.ManualIntegrationTool, new DataPoint(5.5, 2000), new DataPoint(5.6, 2000));
            Assert.Single(sample.Tic.Peaks);
        }

        [Fact]
        public void NavigationGoesToTheNextAndPreviousPeak()
        {
            var tic = NewSample("S1", 3.0, 5.0, 7.0).Tic;
            _view.Init(_batch);
            var peaks = tic.Peaks.OrderBy(p => p.Rt).ToArray();
            // Starts at the middle of three peaks at 3, 5 and 7 min.
            _batch.PeakList.Current = peaks[1];

            // Stepping forward without extending replaces the selection with the new current peak.
            _view.NavigateToPeak(1, false);
            Assert.Same(peaks[2], _batch.PeakList.Current);
            Assert.Equal(new[] { peaks[2] }, _batch.PeakList.Selection);

            // With extend set, the previous peak is added after the one already selected, so the
            // selection keeps the order of visits.
            _view.NavigateToPeak(-1, true);
            Assert.Same(peaks[1], _batch.PeakList.Current);
            Assert.Equal(new[] { peaks[2], peaks[1] }, _batch.PeakList.Selection);

            // From the middle peak one step reaches the last peak; the next step has nowhere to go
            // and the last peak stays current.
            _view.NavigateToPeak(1, false);
            _view.NavigateToPeak(1, false);
            Assert.Same(peaks[2], _batch.PeakList.Current);
        }

        [Fact]
        public void StatusActionsSetTheSelectedPeaksOnly()
        {
            var peaks = NewSample("S1", 3.0, 5.0, 7.0).Tic.Peaks;
            _view.Init(_batch);
            // Only the first two of three peaks are selected; the third keeps its default None
            // status and Report calculation.
            _batch.PeakList.SetSelection(peaks.Take(2));

            // The two actions touch different properties: approval sets ReviewStatus, exclusion
            // sets ReportCalculation, and neither undoes the other.
            _view.StatusApproved();
            _view.StatusExclude();

            Assert.Equal(new[] { ReviewStatus.Approved, ReviewStatus.Approved, ReviewStatus.None }, peaks.Select(p => p.ReviewStatus).ToArray());
            Assert.Equal(new[] { ReportCalculation.Exclude, ReportCalculation.Exclude, ReportCalculation.Report }, peaks.Select(p => p.ReportCalculation).ToArray());
        }

        [Fact]
        public void HidingAndShowingSamplesChangesThePanes()
        {
            var s1 = NewSample("S1", 5.0);
            var s2 = NewSample("S2", 5.0);
            var s3 = NewSample("S3", 5.0);
            _view.Init(_batch);
            _batch.SampleList.SetSelection(new[] { s1, s2 });

            // Hiding the selected s1 and s2 leaves a pane only for s3.
            _view.Plot.HideSelectedSamples();
            Assert.Equal(new[] { s3 }, PaneSamples());

            _view.Plot.ShowAllSamples();
            // The inverse action keeps only the selected samples; ShowAllSamples runs first so the
            // result does not depend on the earlier hide.
            _view.Plot.HideNoneSelectedSamples();
            Assert.Equal(new[] { s1, s2 }, PaneSamples());

            _view.Plot.ShowAllSamples();
            // Showing all brings the panes back in the order the samples were added.
            Assert.Equal(new[] { s1, s2, s3 }, PaneSamples());
        }

        [Fact]
        public void HidingASampleInTheSampleTableRemovesItsPaneFromTheOpenView()
        {
            using (var form = new FormSample())
            {
                // Reading Handle forces the form's window to be created before its menu handler is
                // run.
                Assert.NotEqual(IntPtr.Zero, form.Handle);
                // The view must share the form's private batch so that a hide done through the
                // sample table reaches the panes under test.
                _batch = (Batch)typeof(FormSample).GetField("_batch", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                _batch.BatchPath = TestEnvironment.NewFolder();
                var samples = new[] { NewSample("S1", 5.0), NewSample("S2", 5.0), NewSample("S3", 5.0) };
                _view.Init(_batch);
                // S3 is the sample to hide.
                _batch.SampleList.SetSelection(new[] { samples[2] });
                // The main window's timer hands the batch's changes on to the windows.
                _batch.InvokeChangeHandlers();

                // The callback answers null to any dialog the handler opens.
                TestEnvironment.Click(form, "tsmiHideSelectedSamples_Click", dialog => null);
                // A second hand-over is needed for the hide itself to reach the view.
                _batch.InvokeChangeHandlers();

                Assert.Equal(samples.Take(2), PaneSamples());
            }
        }

        [Fact]
        public void LabelsShowTheChosenValueOrNameAndTheReviewMark()
        {
            var peak = NewSample("S1", 5.0).Tic.Peaks.Single();
            peak.Response = 1234;
            // Area label with names shown and review marks off.
            var user = new UserSettings { PeakLabel = PeakLabels.Area, PeakLabelName = true, ChromatogramReviewState = false };

            // With no name the area value, the Response, is shown as "1234".
            Assert.Equal("1234", ChromPane.LabelText(peak, user));
            peak.Name = "Limonene";
            peak.ReviewStatus = ReviewStatus.Tentative;
            // Once the peak has a name, PeakLabelName shows it in place of the value.
            Assert.Equal("Limonene", ChromPane.LabelText(peak, user));
            user.ChromatogramReviewState = true;
            user.PeakLabelName = false;
            // With names off and review state on, the value is followed by the review mark, T for
            // Tentative.
            Assert.Equal("1234 [T]", ChromPane.LabelText(peak, user));
            user.PeakLabel = PeakLabels.None;
            // With no value label only the mark remains.
            Assert.Equal("[T]", ChromPane.LabelText(peak, user));
        }

        [Fact]
        public void ClosedChromatogramWindowsNoLongerFollowTheCurrentRt()
        {
            // Opening and closing twice checks that a window opened again also leaves no handler
            // behind.
            for (var i = 0; i < 2; i++)
            {
                FormChromatogram.ShowInstance(_batch);
                ChromatogramWindow().Close();
            }

            // The private backing field of the CurrentRtChanged event is null only when no handler
            // is left subscribed.
            Assert.Null(typeof(Batch).GetField("CurrentRtChanged", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_batch));
        }

        [Fact]
        public void UntickingAutoSearchSearchesAndLinesUpNothing()
        {
            var peak = NewSample("S1", 5.0).Tic.Peaks.Single();
            // The extraction settings are shared through AppSettings, so the old value is kept
            // here and restored in finally.
            var extraction = AppSettings.Instance.CurrentMethod.SpectrumExtraction;
            var auto = extraction.AutomaticLibrarySearch;
            extraction.AutomaticLibrarySearch = true;
            FormChromatogram.ShowInstance(_batch);
            try
            {
                // Unticking the box writes through to the method setting, and the peak gets no
                // lineup.
                ChromatogramWindow().Controls.Find("cbAutoSearch", true).OfType<CheckBox>().Single().Checked = false;

                Assert.False(extraction.AutomaticLibrarySearch);
                Assert.Null(peak.Lineup);
            }
            finally
            {
                ChromatogramWindow().Close();
                extraction.AutomaticLibrarySearch = auto;
            }
        }

        [Fact]
        public void ScrollToRtMovesTheViewWhileItsPlotHasTheFocus()
        {
            NewSample("S1", 3.0, 7.0);
            var user = AppSettings.Instance.User;
            // The zoom settings are shared; they are saved here and restored in finally.
            var zoom = (user.ZoomXStart, user.ZoomXWidth);
            (user.ZoomXStart, user.ZoomXWidth) = (2, 2);
            // The window opens with a 2-min-wide x range starting at 2.
            FormChromatogram.ShowInstance(_batch);
            var form = ChromatogramWindow();
            try
            {
                var view = form.Controls.Find("plot", true).OfType<ChromControl>().Single();
                form.Activate();
                view.Plot.Focus();
                // Focus arrives through the message loop, so the test waits, with a limit of 1000
                // passed to WaitFor, until the form reports it.
                Assert.True(TestEnvironment.WaitFor(() => form.ContainsFocus, 1000));

                FormChromatogram.ScrollToRt(7);

                // The 2-min window is centred on 7: 7 − 1 = 6 to 7 + 1 = 8.
                Assert.Equal((6.0, 8.0), (view.Plot.Panes.First().GetScaleRect().X1, view.Plot.Panes.First().GetScaleRect().X2));
            }
            finally
            {
                form.Close();
                (user.ZoomXStart, user.ZoomXWidth) = zoom;
            }
        }

        /// <summary>
        /// FormChromatogram keeps its open window in a private static _instance field, which
        /// reflection reads here.
        /// </summary>
        private static FormChromatogram ChromatogramWindow() => (FormChromatogram)typeof(FormChromatogram).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        /// <summary>
        /// The samples of the panes, in pane order.
        /// </summary>
        private Sample[] PaneSamples() => _view.Plot.Panes.Select(p => p.Chromatogram.Sample).ToArray();

        /// <summary>
        /// A sample with a TIC (1..9 min, a point every 0.005 min) of Gaussians of height 1000 at
        /// the times on a flat 50, and a peak at each time.
        /// </summary>
        private Sample NewSample(string name, params double[] apexes)
        {
            var sample = _batch.SampleList.NewSample();
            // Names the sample's data file inside the batch folder.
            sample.FullFileName = Path.Combine(_batch.BatchPath, name + ".D");
            var tic = new Chromatogram(sample, ChromatogramType.TotalIonChromatogram);
            // Makes 1601 points: 1 + 1600 × 0.005 = 9 min. Each point is 50 plus one Gaussian per
            // apex with sigma 0.02, so the signal at an apex is 1050.
            tic.ChromatogramPoints = new ChromatogramPoints(Enumerable.Range(0, 1601).Select(i => 1 + i * 0.005)
                                                                      .Select(t => new DataPoint(t, 50 + apexes.Sum(a => 1000 * Math.Exp(-0.5 * Math.Pow((t - a) / 0.02, 2))))));
            sample.AddChromatogram(tic);
            foreach (var rt in apexes)
                tic.AddPeak(new Peak(tic) { Rt = rt, Height = 1000, StartX = rt - 0.1, EndX = rt + 0.1, StartBl = 50, EndBl = 50 });
            // Called once, after all the peaks are added.
            tic.RereferencePreviousAndNext();
            return sample;
        }
    }
}
