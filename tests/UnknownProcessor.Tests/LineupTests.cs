/*
 * Tests the grouping of peaks into lineups across the samples of one batch, and the windows built
 * on those lineups. Helpers add samples with one TIC and peaks that carry hexane or toluene
 * spectra. Liner.Execute builds the lineups, and Liner.Reset rebuilds them from the parameter rows
 * that WriteParameters saves. LineupService breaks and joins lineups by hand,
 * InlineMultiplierService scales responses to a reference peak, and the remaining tests drive the
 * export, parameter, lineup grid and heat map windows. The parameter and well-known compound files
 * are deleted before and after every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AppSettingsCore;
using Xunit;

namespace UnknownProcessor.Tests
{
    public class LineupTests : IDisposable
    {
        /// <summary>
        /// Spectra as (m/z, abundance) pairs; hexane and toluene share no m/z value.
        /// </summary>
        private static readonly (double Mz, double Abundance)[] Hexane = { (57, 999), (43, 700), (41, 400), (86, 150) };
        private static readonly (double Mz, double Abundance)[] Toluene = { (91, 999), (92, 620), (65, 80), (39, 40) };

        /// <summary>
        /// A new batch for each test instance.
        /// </summary>
        private readonly Batch _batch = new Batch();

        public LineupTests()
        {
            TestEnvironment.Init();
            // Starts each test without saved lineup parameters or well-known compounds.
            File.Delete(AppPaths.LineupParametersListFileName);
            File.Delete(AppPaths.WellKnownCompoundsFileName);
        }

        public void Dispose()
        {
            File.Delete(AppPaths.LineupParametersListFileName);
            File.Delete(AppPaths.WellKnownCompoundsFileName);
        }

        [Fact]
        public void ShiftedSamplesGiveOneLineupPerCompound()
        {
            // Hexane at 5.00, 5.01 and 5.04 and toluene at 6.000, 6.005 and 6.010, in samples S1
            // to S3.
            AddShiftedSamples();

            Liner.Execute(null, _batch);

            // With the default parameters each compound forms one lineup holding a peak of every
            // sample.
            Assert.Equal(2, _batch.LineupList.Count);
            Assert.All(_batch.LineupList, l => Assert.Equal(3, l.Peaks.Select(p => p.Chromatogram.Sample).Distinct().Count()));
            // Row numbers count from 1 in RT order.
            Assert.Equal(new[] { 1, 2 }, _batch.LineupList.Select(l => l.RowNumber));
            Assert.True(_batch.LineupList[0].Rt < _batch.LineupList[1].Rt);
        }

        [Fact]
        public void TighterRtWindowSplitsACompoundAndDisabledRowsAreNotUsed()
        {
            AddShiftedSamples();
            Liner.Execute(null, _batch);
            // The first row allows 0.015 min; the second, disabled, would allow 1 min if it were
            // used.
            WriteParameters(new LineupParameters { RtWindow = 0.015 }, new LineupParameters { RtWindow = 1, Enabled = false });

            // Reset rebuilds the lineups from the saved rows.
            Liner.Reset(null, _batch);

            Assert.Equal(3, _batch.LineupList.Count);
            // Hexane at 5.00 and 5.01 lie 0.01 apart and stay together, and 5.04 is 0.03 from 5.01
            // and stands alone. Toluene spans 0.01 and stays whole, giving counts 2, 1 and 3 in RT
            // order.
            Assert.Equal(new[] { 2, 1, 3 }, _batch.LineupList.Select(l => l.Peaks.Count));
        }

        [Fact]
        public void SpectrumBelowMinimumMatchAndRiOutsideWindowKeepPeaksApart()
        {
            // All three peaks are at RT 5.00; only spectrum and RI tell them apart.
            var first = AddSample(5.00, Hexane);
            var second = AddSample(5.00, Toluene);
            var third = AddSample(5.00, Hexane);
            first.Ri = 700;
            third.Ri = 730;

            Liner.Execute(null, _batch);

            // With the defaults the toluene spectrum differs, and the hexane peaks' RIs of 700 and
            // 730 lie 30 apart; every peak gets its own lineup.
            Assert.Equal(3, new[] { first, second, third }.Select(p => p.Lineup).Distinct().Count());

            // An RI window of 50 covers the gap of 30, and a minimum match of 999 is still met by
            // the identical hexane spectra but not by toluene.
            WriteParameters(new LineupParameters { RiWindow = 50, MinMatch = 999 });
            Liner.Reset(null, _batch);

            Assert.Same(first.Lineup, third.Lineup);
            Assert.NotSame(first.Lineup, second.Lineup);
        }

        [Fact]
        public void WellKnownCompoundNamesTheUnnamedLineupNearestItsRi()
        {
            // Two hexane peaks 0.01 min apart, with RI 598 and 602, form one lineup.
            var peaks = new[] { AddSample(5.00, Hexane), AddSample(5.01, Hexane) };
            peaks[0].Ri = 598;
            peaks[1].Ri = 602;
            var compounds = new WellKnownCompoundList();
            compounds.Add(new WellKnownCompound { Name = "Hexane", Cas = "110-54-3", Ri = 600 });
            compounds.Add(new WellKnownCompound { Name = "Far away", Ri = 900 });
            // Saves the compounds to the file the constructor deleted.
            compounds.WriteToFile();

            // The unnamed lineup takes the name and CAS of the compound nearest in RI (600); "Far
            // away" at 900 is not used.
            Liner.Execute(null, _batch);

            Assert.Equal("Hexane", _batch.LineupList.Single().Name);
            Assert.Equal("110-54-3", _batch.LineupList.Single().Cas);
        }

        [Fact]
        public void BreakJoinByHandAndResetManualLineup()
        {
            // The last hexane peak, at 5.04 in S3.
            var third = AddShiftedSamples().Last();
            Liner.Execute(null, _batch);
            var lineup = third.Lineup;

            _batch.PeakList.SetSelection(new[] { third });
            // Breaking moves the selected peak into a new manual lineup and leaves two peaks in
            // the old one.
            LineupService.BreakLineup(null, _batch);

            Assert.Equal(3, _batch.LineupList.Count);
            Assert.NotSame(lineup, third.Lineup);
            Assert.True(third.Lineup.IsManual);
            Assert.Equal(2, lineup.Peaks.Count);

            _batch.PeakList.SetSelection(new[] { third, lineup.Peaks[0] });
            // Joining the broken peak with a peak of the old lineup puts it back there, and the
            // old lineup becomes manual.
            LineupService.ManualLineup(null, _batch);

            Assert.Equal(2, _batch.LineupList.Count);
            Assert.Same(lineup, third.Lineup);
            Assert.Equal(3, lineup.Peaks.Count);
            Assert.True(lineup.IsManual);

            // After the reset the third peak is again in a non-manual lineup of three, with two
            // lineups in all.
            LineupService.ResetManualLineup(null, _batch);

            Assert.False(third.Lineup.IsManual);
            Assert.Equal(3, third.Lineup.Peaks.Count);
            Assert.Equal(2, _batch.LineupList.Count);
        }

        [Fact]
        public void ManualLineupMovesOutThePeakOfTheSameSample()
        {
            var peaks = AddShiftedSamples();
            Liner.Execute(null, _batch);
            // The toluene peaks in peak-list order; the test relies on that order following the
            // samples S1, S2, S3.
            var toluene = _batch.PeakList.Where(p => !peaks.Contains(p)).ToList();

            // toluene[0] is from S1, and peaks[1] is the hexane peak of S2.
            _batch.PeakList.SetSelection(new[] { toluene[0], peaks[1] });
            LineupService.ManualLineup(null, _batch);

            // peaks[1] joins the toluene lineup, and toluene[1], of the same sample S2, moves out
            // to a lineup of its own. Hexane keeps S1 and S3, so there are three lineups.
            Assert.Same(toluene[0].Lineup, peaks[1].Lineup);
            Assert.True(toluene[0].Lineup.IsManual);
            Assert.Single(toluene[1].Lineup.Peaks);
            Assert.Equal(2, peaks[0].Lineup.Peaks.Count);
            Assert.Equal(3, _batch.LineupList.Count);
        }

        [Fact]
        public void MultiplierScalesEachLineupToTheReferenceSample()
        {
            var peaks = AddShiftedSamples();
            peaks[0].Response = 1000;
            peaks[1].Response = 500;
            peaks[2].Response = 2000;
            Liner.Execute(null, _batch);
            var lineup = peaks[0].Lineup;

            // Each multiplier is the reference response over the peak's response: 1000/1000 = 1,
            // 1000/500 = 2 and 1000/2000 = 0.5, so every multiplied area comes to 1000.
            InlineMultiplierService.CalculateMultiplier(peaks[0], lineup.Peaks);

            Assert.Equal(new[] { 1, 2, 0.5 }, peaks.Select(p => p.Multiplier));
            Assert.All(peaks, p => Assert.Equal(1000, p.MultipliedArea));
            // Multiplied counts the scaled peaks apart from the reference: 3 − 1 = 2.
            Assert.Equal(lineup.Peaks.Count - 1, lineup.Multiplied);

            InlineMultiplierService.ResetMultiplier(lineup.Peaks);

            // Reset puts every multiplier back to 1.
            Assert.All(peaks, p => Assert.Equal(1, p.Multiplier));
        }

        [Fact]
        public void ExportWritesTheLineupTableAndMergesItIntoTheTemplate()
        {
            AddShiftedSamples();
            Liner.Execute(null, _batch);
            var folder = TestEnvironment.NewFolder();
            var template = Path.Combine(folder, "template.xlsx");
            // A template with a Report sheet whose A1 reads "Lineups"; the export must keep it.
            var templateBook = new Infragistics.Documents.Excel.Workbook(Infragistics.Documents.Excel.WorkbookFormat.Excel2007);
            templateBook.Worksheets.Add("Report").Rows[0].Cells[0].Value = "Lineups";
            templateBook.Save(template);
            var fileName = Path.Combine(folder, "lineups.xlsx");

            using (var form = new FormLineupExport(_batch))
            {
                form.Show();
                form.Controls.Find("tbFileName", true)[0].Text = fileName;
                form.Controls.Find("tbTemplate", true)[0].Text = template;
                ((Button)form.Controls.Find("btOk", true)[0]).PerformClick();
                // OK closes the form with DialogResult.OK.
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            using (var workbook = new ClosedXML.Excel.XLWorkbook(fileName))
            {
                // The lineup data go to a hidden Peaks sheet.
                var sheet = workbook.Worksheet("Peaks");
                var headers = sheet.Row(1).CellsUsed().Select(c => c.GetString()).ToList();
                Assert.Equal(ClosedXML.Excel.XLWorksheetVisibility.Hidden, sheet.Visibility);
                Assert.Equal("Lineups", workbook.Worksheet("Report").Cell(1, 1).GetString());
                // The last three headers are the sample names, in display order.
                Assert.Equal(new[] { "S1", "S2", "S3" }, headers.Skip(headers.Count - 3));
                Assert.Equal(new[] { "Name", "RT" }, new[] { "Name", "RT" }.Intersect(headers));
                // Row 2 is the first lineup and the last column is S3; every peak here has
                // response 1000.
                Assert.Equal(1000, sheet.Cell(2, headers.Count).GetDouble());
                // The export also defines workbook names such as Lineup.Rt.
                Assert.True(workbook.DefinedNames.Contains("Lineup.Rt"));
            }
        }

        [Fact]
        public void ParametersSavedOnReloadStayAfterTestAndCancel()
        {
            // The file starts with one row of 0.05 min.
            WriteParameters(new LineupParameters { RtWindow = 0.05 });
            using (var form = new FormLineupParameters(_batch))
            {
                form.Show();
                var grid = form.Controls.Find("grid", true).OfType<Grid.Grid>().Single();
                // The edit is made only in the grid.
                grid.GetItems<LineupParameters>().Single().RtWindow = 0.015;
                // Reload asks a question; answering Yes saves the edited 0.015 before reloading,
                // as the check below shows.
                TestEnvironment.Click(form, "btReload_Click", d => DialogResult.Yes);
                grid.GetItems<LineupParameters>().Single().Name = "edited";
                // The name is edited next, then a test run uses the enabled rows.
                TestEnvironment.Click(form, "btTestEnabled_Click", d => null);

                // The test run leaves the saved 0.015 in the file.
                Assert.Equal(0.015, LineupParametersList.FromFile().Single().RtWindow);
                // Cancelling with No discards the name edit, so the file keeps 0.015 and no name.
                TestEnvironment.Click(form, "btCancel_Click", d => DialogResult.No);
            }
            Assert.Equal(new[] { (0.015, (string)null) }, LineupParametersList.FromFile().Select(p => (p.RtWindow, p.Name)));
        }

        [Fact]
        public void ReferenceFactorBarGrowsToTheSideOfItsSign()
        {
            var peaks = AddShiftedSamples();
            // Every sample has the same internal standard, response 1000 and amount 1.
            _batch.SampleList.ForEach(s => { s.IstdResponse = 1000; s.IstdAmount = 1; s.CorrelatePeaks(); });
            // Against the reference sample S1 (1000), 850 is −15 % and 1150 is +15 %.
            peaks[1].Response = 850;
            peaks[2].Response = 1150;
            _batch.ReferenceSample = peaks[0].Chromatogram.Sample;
            Liner.Execute(null, _batch);
            _batch.Calculate();
            var display = AppSettings.Instance.CurrentMethod.LineupParameters;
            (display.ShowUnidentified, display.ShowSampleGroupAmountAverage, display.ShowReferenceFactorDifference) = (true, false, true);

            using (var form = new FormLineup(_batch))
            using (var bitmap = new System.Drawing.Bitmap(240, 80))
            {
                form.Show();
                form.UpdateGrid();
                // For −15 % the test probes x = 85, left of the cell's centre at 120; for +15 % it
                // probes x = 155, on the right. The mirrored point, 240 − x, must stay white.
                foreach (var (peak, side) in new[] { (peaks[1], 85), (peaks[2], 155) })
                {
                    var cell = form.GetCellFromPeak(peak);
                    using (var g = System.Drawing.Graphics.FromImage(bitmap))
                    {
                        g.Clear(System.Drawing.Color.White);
                        // Draws the cell into the bitmap by calling the window's private
                        // foreground handler directly.
                        var args = new TenTec.Windows.iGridLib.iGCustomDrawCellEventArgs(cell.RowIndex, cell.ColIndex, new System.Drawing.Rectangle(0, 0, 240, 80), g);
                        typeof(FormLineup).GetMethod("GridOnCustomDrawCellForeground", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, args });
                    }
                    // -15 % and +15 % lie between the warning (10) and error (20) limits: orange, left and right of the centre.
                    Assert.Equal(System.Drawing.Color.Orange.ToArgb(), bitmap.GetPixel(side, 68).ToArgb());
                    Assert.Equal(System.Drawing.Color.White.ToArgb(), bitmap.GetPixel(240 - side, 68).ToArgb());
                }
            }
        }

        [Fact]
        public void HeatMapByAmountTakesSamplesWithoutAmounts()
        {
            // A sample without internal standard values.
            var noAmount = AddSample(5.00, Hexane).Chromatogram;
            var amount = AddSample(5.00, Hexane).Chromatogram;
            amount.Sample.IstdResponse = 1000;
            amount.Sample.IstdAmount = 1;
            // For i from 1 to 9 the no-amount sample gets toluene peaks at RT 6 to 12 (i < 8), and
            // the amount sample gets them at RT 6 to 14 with responses 1001 to 1009.
            for (var i = 1; i < 10; i++)
            {
                if (i < 8)
                    AddPeak(noAmount, 5 + i, Toluene);
                AddPeak(amount, 5 + i, Toluene).Response = 1000 + i;
            }
            _batch.SampleList.ForEach(s => s.CorrelatePeaks());
            // Selects the hexane peaks of both samples.
            _batch.PeakList.SetSelection(new[] { noAmount.Peaks[0], amount.Peaks[0] });

            using (var form = new FormLineup(_batch))
            {
                form.Show();
                form.Controls.Find("cbxHeatMapField", true).OfType<ComboBox>().Single().SelectedItem = LineupHeatMapField.Amount;

                // Choosing Amount makes the base peak the amount sample's last peak (RT 14,
                // response 1009), even though the other sample is selected too.
                Assert.Same(amount.Peaks.Last(), typeof(FormLineup).GetField("_basePeak", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
            }
        }

        /// <summary>
        /// Two compounds in three samples, each sample a little later than the one before; gives
        /// the hexane peaks.
        /// </summary>
        private Peak[] AddShiftedSamples()
        {
            // One hexane peak per new sample, at 5.00, 5.01 and 5.04.
            var hexane = new[] { 5.00, 5.01, 5.04 }.Select(rt => AddSample(rt, Hexane)).ToArray();
            for (var i = 0; i < 3; i++)
                AddPeak(hexane[i].Chromatogram, 6.00 + i * 0.005, Toluene);
            return hexane;
        }

        private Peak AddSample(double rt, (double Mz, double Abundance)[] spectrum)
        {
            var sample = _batch.SampleList.NewSample();
            // Count already includes the new sample, so the first file is S1.
            sample.FullFileName = $"/data/S{_batch.SampleList.Count}.D";
            sample.Display = true;
            // DisplayOrder runs 1, 2, 3 in the order the samples are added.
            sample.DisplayOrder = _batch.SampleList.Count;
            var chromatogram = new Chromatogram(sample, ChromatogramType.TotalIonChromatogram);
            sample.AddChromatogram(chromatogram);
            return AddPeak(chromatogram, rt, spectrum);
        }

        private static Peak AddPeak(Chromatogram chromatogram, double rt, (double Mz, double Abundance)[] spectrum)
        {
            // Every peak gets height 100 and response 1000 unless a test changes them.
            var peak = new Peak(chromatogram) { Rt = rt, Height = 100, Response = 1000 };
            peak.Spectrum = new PeakSpectrum(new SpectrumPoints(spectrum.Select(s => new DataPoint(s.Mz, s.Abundance))), "apex");
            chromatogram.AddPeak(peak);
            return peak;
        }

        private static void WriteParameters(params LineupParameters[] rows)
        {
            // A new list holding only the given rows, written over the parameters file.
            var list = new LineupParametersList();
            list.AddRange(rows);
            list.WriteToFile();
        }
    }
}
