/*
 * Tests for peak correlation, merging, exclusion, group assignment, export and hit handling,
 * driven through the correlation and merge services and the FormPeak peak table. Each test gets
 * its own batch "B" in a new folder. NewSample adds a TIC and an FID chromatogram, and AddPeak
 * places peaks spanning RT ±0.1 and relinks their neighbours. Menu actions work on the batch
 * PeakList selection, set either with Select or through the grid. The form's private menu items,
 * grid and handlers are reached by reflection using their field and method names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;

namespace UnknownProcessor.Tests
{
    public class PeakTableTests
    {
        /// <summary>
        /// xUnit creates the class anew for each test, so every test gets a fresh batch and folder.
        /// </summary>
        private readonly Batch _batch = new Batch { BatchPath = TestEnvironment.NewFolder(), Name = "B" };

        public PeakTableTests() => TestEnvironment.Init();

        [Fact]
        public void ManualCorrelationHoldsUntilItIsBrokenOrReset()
        {
            var sample = NewSample("S1");
            var t5 = AddPeak(sample.Tic, 5.0, 100);
            var t8 = AddPeak(sample.Tic, 8.0, 100);
            var f5 = AddPeak(sample.Fid, 5.02, 50);
            var f8 = AddPeak(sample.Fid, 8.02, 50);
            // Automatic correlation pairs each TIC peak with the FID peak 0.02 later, t5 with f5
            // and t8 with f8, as the reset step below confirms.
            sample.CorrelatePeaks();

            Select(t5, f8);
            // A manual pair of t5 and f8 overrides the automatic pairing and survives
            // re-correlation. The pair gets index 1; f5 and t8, now unpaired, get 2 and 3.
            CorrelateService.ManualCorrelate(null, _batch);
            sample.CorrelatePeaks();
            Assert.Same(t5.Correlate, f8.Correlate);
            Assert.True(t5.Correlate.IsManual);
            Assert.Equal(new[] { 1, 1, 2, 3 }, new[] { t5, f8, f5, t8 }.Select(p => p.CorrelateIndex));

            Select(t5);
            // Breaking the correlation of t5 leaves every peak alone, with size 1, and
            // re-correlation does not rejoin them.
            CorrelateService.BreakCorrelation(null, _batch);
            sample.CorrelatePeaks();
            Assert.All(new[] { t5, f8, f5, t8 }, p => Assert.Equal(1, p.CorrelateSize));

            Select(t5, f8);
            // Reset drops the manual state and brings back the automatic pairs without another
            // CorrelatePeaks call.
            CorrelateService.ResetManualCorrelation(null, _batch);
            Assert.Same(t5.Correlate, f5.Correlate);
            Assert.Same(t8.Correlate, f8.Correlate);
            Assert.False(t5.Correlate.IsManual || t8.Correlate.IsManual);
        }

        [Fact]
        public void CorrelatingNeedsTwoPeaksOfOneSample()
        {
            var t1 = AddPeak(NewSample("S1").Tic, 5.0, 100);
            var t2 = AddPeak(NewSample("S2").Tic, 5.0, 100);
            var correlates = new[] { t1.Correlate, t2.Correlate };

            Select(t1, t2);
            // The two peaks belong to different samples, so both keep their correlate objects and
            // a message is logged.
            CorrelateService.ManualCorrelate(null, _batch);

            Assert.Equal(correlates, new[] { t1.Correlate, t2.Correlate });
            Assert.Contains(Logging.Logging.Entries, e => e.Contains("two peaks of one sample"));
        }

        [Fact]
        public void MergeMakesOnePeakOfTheSelectedPeaks()
        {
            var sample = NewSample("S1");
            // a has the larger area (100 against 60) but b is taller (1500 against 1000). The
            // merge keeps b.
            var a = AddPeak(sample.Tic, 5.0, 100, 1000);
            var b = AddPeak(sample.Tic, 5.1, 60, 1500);
            var c = AddPeak(sample.Tic, 8.0, 10);
            var lineupOfA = _batch.NewLineup(a);
            var span = (a.StartX, b.EndX);

            // b keeps its Rt of 5.1 and takes the summed response 100 + 60 = 160, spanning
            // a.StartX 4.9 to b.EndX 5.2. a is deleted and leaves the chromatogram, the peak list
            // and its lineup, c is relinked as b.Next, and the selection becomes b.
            PeakMergeService.MergeSelectedPeaks(null, new List<Peak> { a, b });

            Assert.Equal(new[] { b, c }, sample.Tic.Peaks);
            Assert.Equal((5.1, 160.0, span.StartX, span.EndX), (b.Rt, b.Response, b.StartX, b.EndX));
            Assert.Same(c, b.Next);
            Assert.True(a.Deleted);
            Assert.DoesNotContain(a, _batch.PeakList);
            Assert.DoesNotContain(lineupOfA, _batch.LineupList);
            Assert.Equal(new[] { b }, _batch.PeakList.Selection);
        }

        [Fact]
        public void PeaksOfDifferentChromatogramsAreNotMerged()
        {
            var sample = NewSample("S1");
            var t = AddPeak(sample.Tic, 5.0, 100);
            // Peaks at the same RT in the TIC and the FID are left untouched, and a message is
            // logged.
            var f = AddPeak(sample.Fid, 5.0, 100);

            PeakMergeService.MergeSelectedPeaks(null, new List<Peak> { t, f });

            Assert.False(t.Deleted || f.Deleted);
            Assert.Contains(Logging.Logging.Entries, e => e.Contains("two peaks of one chromatogram"));
        }

        [Fact]
        public void PeaksBelowTheSelectedAreaAreExcludedThenDeletedFromChromatogramAndLineups()
        {
            var sample = NewSample("S1");
            // The areas are 10, 100 and 1000. small's lineup also holds a peak of sample S2, which
            // must outlive the deletion.
            var small = AddPeak(sample.Tic, 3.0, 10);
            var threshold = AddPeak(sample.Tic, 5.0, 100);
            var big = AddPeak(sample.Tic, 8.0, 1000);
            var lineupOfSmall = _batch.NewLineup(small);
            lineupOfSmall.AddPeak(AddPeak(NewSample("S2").Tic, 3.0, 10));

            using (var form = ShowPeakTable(sample))
            {
                Grid(form).SetSelectedItems(new[] { threshold });
                // Only peaks strictly smaller than the selected one are excluded; the selected
                // peak stays Report.
                Click(form, "tsmiExcludeSmallerThanSelected");
                Assert.Equal(ReportCalculation.Exclude, small.ReportCalculation);
                Assert.Equal(ReportCalculation.Report, threshold.ReportCalculation);

                // Deleting removes small from the chromatogram, the grid, its lineup and the batch
                // peak list, and leaves the lineup with just the S2 peak.
                Click(form, "tsmiDeleteExcludedPeaks");

                Assert.Equal(new[] { threshold, big }, sample.Tic.Peaks);
                Assert.Equal(new[] { threshold, big }, Grid(form).GetItems<Peak>());
                Assert.Single(lineupOfSmall.Peaks);
                Assert.DoesNotContain(small, _batch.PeakList);
            }
        }

        [Fact]
        public void GroupMenuListsTheEnabledGroupsAndSetsThemOnTheSelectedPeaks()
        {
            // Two enabled groups and one disabled group. The menu must list only the enabled ones,
            // sorted, so "Alkanes" comes before "terpenes".
            new WellKnownGroupList
            {
                new WellKnownGroup { Name = "terpenes" }, new WellKnownGroup { Name = "Alkanes" }, new WellKnownGroup { Name = "off", Enabled = false }
            }.WriteToFile();
            WellKnownGroupList.RefreshCache();
            var sample = NewSample("S1");
            var a = AddPeak(sample.Tic, 3.0, 10);
            var b = AddPeak(sample.Tic, 5.0, 10);
            var other = AddPeak(NewSample("S2").Tic, 3.0, 10);
            _batch.NewLineup(a).AddPeak(other);

            using (var form = ShowPeakTable(sample))
            {
                var grid = Grid(form);
                // Puts the current cell in the Group column of the first row before the group menu
                // is read.
                grid.SetCurCell(0, grid.Cols[Peak.GroupField].Index);
                var menu = (ContextMenuStrip)Field(form, "contextMenuGroups");
                Assert.Equal(new[] { "Alkanes", "terpenes" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));

                grid.SetSelectedItems(new[] { a, b });
                // Item 1 is "terpenes". It is set on both selected peaks, while the S2 peak
                // sharing a's lineup gets it only as ProposedGroup.
                menu.Items[1].PerformClick();
            }

            Assert.Equal(new[] { "terpenes", "terpenes", null }, new[] { a.Group, b.Group, other.Group });
            Assert.Equal("terpenes", other.ProposedGroup);
        }

        [Fact]
        public void ExportWritesAHeaderAndOneRowPerPeak()
        {
            var sample = NewSample("S1");
            AddPeak(sample.Tic, 3.0, 10).Name = "Hexane";
            AddPeak(sample.Fid, 3.02, 20);

            using (var form = ShowPeakTable(sample))
            {
                // Export is private, so it is invoked by reflection on the open form.
                typeof(FormPeak).GetMethod("Export", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            }

            // The file goes to the batch folder, named from batch "B", sample "S1" and "Peaks",
            // followed by a varying part.
            var file = Directory.GetFiles(_batch.BatchPath, "B_S1_Peaks_*.xlsx").Single();
            using (var workbook = new XLWorkbook(file))
            {
                var sheet = workbook.Worksheet("Peaks");
                Assert.Equal(new[] { "RT", "RI", "Lib RI" }, sheet.Row(1).Cells(1, 3).Select(c => c.GetString()));
                // One header row plus one row per peak gives row 3 as the last row. The TIC Hexane
                // peak lands on row 2 and the FID peak at 3.02 on row 3.
                Assert.Equal(3, sheet.LastRowUsed().RowNumber());
                var nameColumn = sheet.Row(1).CellsUsed().First(c => c.GetString() == "Name").Address.ColumnNumber;
                Assert.Equal("Hexane", sheet.Cell(2, nameColumn).GetString());
                Assert.Equal(3.02, sheet.Cell(3, 1).GetDouble());
            }
        }

        [Fact]
        public void HidingUnidentifiedPeaksWithoutACurrentSampleShowsAnEmptyTable()
        {
            // The setting lives on the shared AppSettings instance, so the finally block restores
            // it for the other tests.
            var settings = AppSettings.Instance.Common.UserInterfaceSettings;
            settings.PeakShowUnidentified = false;
            try
            {
                using (var form = ShowPeakTable(NewSample("S1")))
                {
                    _batch.SampleList.Current = null;
                    // Marks the peak list modified and runs the change handlers so the table
                    // reloads with no current sample.
                    _batch.PeakList.SetListModified();
                    _batch.InvokeChangeHandlers();
                    Assert.Empty(Grid(form).GetItems<Peak>());
                }
            }
            finally
            {
                settings.PeakShowUnidentified = true;
            }
        }

        [Fact]
        public void AcceptHitInfoForAllInLineCopiesFromTheSelectedPeak()
        {
            var sample = NewSample("S1");
            var named = AddPeak(sample.Tic, 5.0, 100);
            named.Name = "Hexane";
            AddPeak(sample.Tic, 8.0, 100);
            var other = AddPeak(NewSample("S2").Tic, 5.0, 100);
            _batch.NewLineup(named).AddPeak(other);

            using (var form = ShowPeakTable(sample))
            {
                Grid(form).SetSelectedItems(new[] { named });
                // Copies the hit information of the selected peak to the other peaks in its
                // lineup, so the S2 peak becomes "Hexane".
                Click(form, "tsmiAcceptHitInfoForAllInLine");
            }

            Assert.Equal("Hexane", other.Name);
        }

        [Fact]
        public void AddSelectedTentativeToLibraryAppendsTentativePeaks()
        {
            var peak = AddPeak(NewSample("S1").Tic, 5.0, 100);
            peak.Name = "Hexane";
            peak.ReviewStatus = ReviewStatus.Tentative;
            // The peak is Tentative, named and has a two-point spectrum.
            peak.Spectrum = new PeakSpectrum(new SpectrumPoints(new[] { new DataPoint(57, 999), new DataPoint(86, 200) }), "scan");
            var library = Path.Combine(_batch.BatchPath, "own.msp");
            Select(peak);

            using (var form = ShowPeakTable(peak.Chromatogram.Sample))
            {
                // The handler takes the target library from the Tag of the menu item it receives
                // as sender, so a bare item carrying the file is passed in.
                var item = new ToolStripMenuItem { Tag = new LibraryDefinition { FileName = library } };
                typeof(FormPeak).GetMethod("tsmiAppendTentativeToSelectedLibrary_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { item, EventArgs.Empty });
            }

            // The single entry read back from own.msp must carry the peak's name.
            Assert.Equal("Hexane", SpectrumSearch.ReadMsp(library).Single().Item2.Name);
        }

        private Sample NewSample(string name)
        {
            var sample = _batch.SampleList.NewSample();
            sample.FullFileName = Path.Combine(_batch.BatchPath, name + ".D");
            sample.AddChromatogram(new Chromatogram(sample, ChromatogramType.TotalIonChromatogram));
            sample.AddChromatogram(new Chromatogram(sample, ChromatogramType.FlameIonizationDetector));
            return sample;
        }

        /// <summary>
        /// area sets Response. RereferencePreviousAndNext relinks Previous and Next after each add,
        /// which the merge test relies on when it checks b.Next.
        /// </summary>
        private static Peak AddPeak(Chromatogram chromatogram, double rt, double area, double height = 100)
        {
            var peak = new Peak(chromatogram) { Rt = rt, Response = area, Height = height, StartX = rt - 0.1, EndX = rt + 0.1 };
            chromatogram.AddPeak(peak);
            chromatogram.RereferencePreviousAndNext();
            return peak;
        }

        private void Select(params Peak[] peaks) => _batch.PeakList.SetSelection(peaks);

        /// <summary>
        /// The current sample is set before the form is built. DoEvents then handles the messages
        /// queued by Show before the test touches the grid.
        /// </summary>
        private FormPeak ShowPeakTable(Sample sample)
        {
            _batch.SampleList.Current = sample;
            var form = new FormPeak(_batch);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// GetField returns null for a renamed or missing field, and GetValue then throws.
        /// </summary>
        private static object Field(FormPeak form, string name) => typeof(FormPeak).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        private static Grid.Grid Grid(FormPeak form) => (Grid.Grid)Field(form, "grid");

        private static void Click(FormPeak form, string menuItem) => ((ToolStripMenuItem)Field(form, menuItem)).PerformClick();
    }
}
