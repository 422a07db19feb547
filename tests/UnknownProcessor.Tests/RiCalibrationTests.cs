using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace UnknownProcessor.Tests
{
    public class RiCalibrationTests
    {
        public RiCalibrationTests() => TestEnvironment.Init();

        /// <summary>
        /// A sample with the n-alkanes C10..C20 at 2 + 0.5 (n - 10) minutes, each accepted as a
        /// library hit with index 100 n, and an unknown peak halfway between C12 and C13.
        /// </summary>
        private static Sample NewAlkaneSample(Batch batch, out Peak unknown)
        {
            var sample = batch.SampleList.NewSample();
            sample.ColumnPhase = "DB-5";
            sample.DataFile = new DataFile(Path.Combine(TestEnvironment.NewFolder(), "Alkanes.D"));
            Directory.CreateDirectory(sample.DataFile.FullDotDFileName);
            var tic = new Chromatogram(sample, ChromatogramType.TotalIonChromatogram);
            sample.AddChromatogram(tic);
            for (var n = 10; n <= 20; n++)
            {
                var peak = new Peak(tic) { Rt = 2 + 0.5 * (n - 10), Response = 100 };
                tic.AddPeak(peak);
                var hit = new Hit(peak, new LibEntry { Name = "C" + n, Cas = "cas" + n, Ri = 100 * n }, 900);
                peak.AddHit(hit);
                peak.AcceptHit(hit, false);
            }
            unknown = new Peak(tic) { Rt = 3.25, Response = 10 };
            tic.AddPeak(unknown);
            return sample;
        }

        private static void Click(Form form, string button) => ((Button)form.Controls.Find(button, true).Single()).PerformClick();

        /// <summary>Answers the message boxes the form shows with the given button, counting them.</summary>
        private static int AnswerMessageBoxes(string answer, Action action)
        {
            var count = 0;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                    {
                        count++;
                        var buttons = box.Controls.OfType<Button>().ToList();
                        (buttons.FirstOrDefault(b => b.Text.Replace("&", "") == answer) ?? buttons.First()).PerformClick();
                    }
                };
                timer.Start();
                action();
            }
            return count;
        }

        [Fact]
        public void ImportFromSampleAndSaveToSelectedSamplesGivesIndicesHalfwayBetweenAlkanes()
        {
            var batch = new Batch();
            var sample = NewAlkaneSample(batch, out var unknown);
            var other = NewAlkaneSample(batch, out var otherUnknown);
            batch.SampleList.Current = sample;
            batch.SampleList.SetSelection(new[] { sample, other });
            using (var form = new FormRiCal(batch))
            {
                form.Show();
                Click(form, "btImportFromSample");
                Assert.Equal(11, form.Controls.Find("grid", true).OfType<Grid.Grid>().Single().GetItems<RiCalRow>().Count(r => r.Ri > 0));

                Assert.Equal(1, AnswerMessageBoxes("OK", () => Click(form, "btSaveToSelectedSamples")));
                // Both samples now hold a calibration: the overwrite question comes, and Cancel stops there.
                Assert.Equal(1, AnswerMessageBoxes("Cancel", () => Click(form, "btSaveToSelectedSamples")));
                form.Close();
            }

            Assert.Equal(1250, unknown.Ri, 6);
            Assert.Equal(1250, otherUnknown.Ri, 6);
            Assert.True(sample.TicRiCalValid);
            Assert.False(sample.FidRiCalValid);
            Assert.True(File.Exists(Path.Combine(other.DataFile.FullDotDFileName, RiCal.DataFileName)));
        }

        [Fact]
        public void CalibrateWithSampleTakesTheLargestPeakWithinHalfTheWindowOrNone()
        {
            var batch = new Batch();
            var sample = NewAlkaneSample(batch, out var unknown);
            unknown.Response = 1000;
            batch.SampleList.Current = sample;
            var riCal = new RiCal
                        {
                            new RiCalRow("C12", null, 1200, 3.2, 0),
                            new RiCalRow("C13", null, 1300, 3.31, 0),
                            new RiCalRow("C30", null, 3000, 20, 0)
                        };
            riCal.WriteToFile(AppSettingsCore.AppPaths.RiCalFileName);
            AppSettings.Instance.User.RiCalibrationRtWindow = 0.2;
            using (var form = new FormRiCal(batch))
            {
                form.Show();
                Click(form, "btCalibrateWithSampleRt");
                Click(form, "btSaveToMethod");
            }

            riCal.ReadFromFile(AppSettingsCore.AppPaths.RiCalFileName);
            // Within 0.1 min of 3.2 and of 3.31 lies only the unknown at 3.25 (C12 at 3.0, C13 at 3.5); nothing near 20.
            Assert.Equal(new[] { 3.25, 3.25, 0 }, riCal.Select(r => r.RtMs));
            Assert.Equal(sample.DataFile.FullDotDFileName, riCal.SourceDataFile);
        }

        [Fact]
        public void DeletedRowsAreOfferedForSavingOnClose()
        {
            new RiCal { new RiCalRow("C10", null, 1000, 2, 0), new RiCalRow("C11", null, 1100, 2.5, 0) }.WriteToFile(AppSettingsCore.AppPaths.RiCalFileName);
            using (var form = new FormRiCal(new Batch()))
            {
                form.Show();
                form.Controls.Find("grid", true).OfType<Grid.Grid>().Single().SelectRow(0);
                Click(form, "btDeleteRow");
                Assert.Equal(1, AnswerMessageBoxes("Yes", form.Close));
            }

            var riCal = new RiCal();
            riCal.ReadFromFile(AppSettingsCore.AppPaths.RiCalFileName);
            Assert.Equal(new[] { "C11" }, riCal.Select(r => r.Name));
        }

        [Fact]
        public void RiCalToMethodStaysOpenForAMethodFolderThatDoesNotExist()
        {
            AppSettings.Instance.CurrentMethod.AcqMethodWithRiCal = Path.Combine(TestEnvironment.NewFolder(), "missing.M");
            var boxes = 0;
            var afterClick = DialogResult.Abort;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                              {
                                  timer.Stop();
                                  var form = Application.OpenForms.OfType<FormRiCalMethod>().Single();
                                  boxes = AnswerMessageBoxes("OK", () => Click(form, "btCopyRiCalToMethod"));
                                  afterClick = form.DialogResult;
                                  form.DialogResult = DialogResult.Cancel;
                              };
                timer.Start();
                FormRiCalMethod.ShowInstance(true);
            }

            Assert.Equal(1, boxes);
            Assert.Equal(DialogResult.None, afterClick);
        }

        [Fact]
        public void FileRoundTripKeepsRowsAndSourceFields()
        {
            var fileName = Path.Combine(TestEnvironment.NewFolder(), "RiCalibration.xml");
            var riCal = new RiCal
                        {
                            SourceAcqDateTime = new DateTime(2024, 5, 6, 7, 8, 9),
                            SourceColumnPhase = "DB-5",
                            SourceInstrument = "GC 1",
                            SourceDataFile = @"C:\data\Alkanes.D"
                        };
            riCal.Add(new RiCalRow("n-Decane", "124-18-5", 1000, 2.125, 2.25));
            riCal.Add(new RiCalRow("tab\tname", null, 1100, 2.5, 0));
            riCal.WriteToFile(fileName);

            var read = new RiCal();
            read.ReadFromFile(fileName);

            Assert.Equal(new[] { "n-Decane|124-18-5|1000|2.125|2.25", "tab name||1100|2.5|0" }, read.Select(r => r.ToString()));
            Assert.Equal(riCal.SourceAcqDateTime, read.SourceAcqDateTime);
            Assert.Equal("DB-5", read.SourceColumnPhase);
            Assert.Equal("GC 1", read.SourceInstrument);
            Assert.Equal(@"C:\data\Alkanes.D", read.SourceDataFile);
            Assert.True(read.CalPointsMs.IsValid);
            Assert.False(read.CalPointsFid.IsValid);

            read.ReadFromFile(fileName + ".missing");
            Assert.Empty(read);
            Assert.Null(read.SourceInstrument);
        }

        [Fact]
        public void CalibrationNeedsTwoPointsWithIndexAndTimeAndExtendsBeyondTheEnds()
        {
            var batch = new Batch();
            var sample = NewAlkaneSample(batch, out var unknown);
            unknown.Ri = 999;
            sample.RiCal.Add(new RiCalRow("C12", null, 1200, 3, 0));
            sample.RiCal.Add(new RiCalRow("no index", null, 0, 3.5, 0));
            sample.RiCal.Add(new RiCalRow("no time", null, 1300, 0, 3.5));
            sample.RiCal.UpdateCalPoints();

            sample.CalculateRi();

            Assert.False(sample.TicRiCalValid);
            Assert.False(sample.FidRiCalValid);
            Assert.Equal(0, unknown.Ri);

            sample.RiCal.Add(new RiCalRow("C13", null, 1300, 3.5, 0));
            sample.RiCal.UpdateCalPoints();
            sample.CalculateRi();
            var points = sample.Tic.RiCalPoints;

            Assert.Equal(1250, unknown.Ri, 6);
            Assert.Equal(1100, points.GetRiFromRt(2.5), 6);
            Assert.Equal(1400, points.GetRiFromRt(4), 6);
        }

        [Fact]
        public void AlkanesListAddsTheNAlkanesAndReadsBackWhatWasWritten()
        {
            var list = AlkanesList.FromFile();
            list.Clear();
            list.AddDefaultItem();
            list[0].Name = "Squalane";
            list[0].Ri = 2823;
            list.AddNAlkanes();

            Assert.True(list.Modified);
            Assert.Equal(35, list.Count);
            Assert.Equal(1200, list.Single(a => a.Name == "C12").Ri);
            Assert.Equal(new[] { "C7", "C40" }, new[] { list[1].Name, list.Last().Name });

            list.WriteToFile();
            list[0].Ri = 1;
            Assert.True(list.Modified);
            list.LoadFromFile();

            Assert.False(list.Modified);
            Assert.Equal(2823, list[0].Ri);
            Assert.Equal(35, AlkanesList.FromFile().Count);
        }
    }
}
