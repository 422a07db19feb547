/*
 * Tests saving a batch to its file and reading it back, saving one sample's result into its .D
 * folder, finding data folders that moved, undo snapshots, and merging and exporting through
 * FormSample. NewBatch builds a batch that holds every kind of item the file stores. The tests
 * that use FormSample reach into its private fields and methods by reflection through Private,
 * because the behaviour under test is not public.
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
    public class BatchFileTests
    {
        public BatchFileTests() => TestEnvironment.Init();

        /// <summary>
        /// Two samples with a TIC and an FID, a hit per TIC peak (one library entry shared), a
        /// manual correlate, a lineup across the samples and a manual one, a reference sample and
        /// a log with a line break.
        /// </summary>
        private static Batch NewBatch(string dataPath)
        {
            var batch = new Batch { BatchPath = dataPath, Name = "b1" };
            var entry = new LibEntry { Name = "Decane", Cas = "124-18-5", Ri = 1000, Library = "main.msp", SpectrumPoints = new SpectrumPoints(new[] { new DataPoint(57, 999), new DataPoint(142, 80) }) };
            for (var s = 0; s < 2; s++)
            {
                var sample = batch.SampleList.NewSample();
                // The data folders sit under dataPath, which lets a moved batch folder find them
                // again.
                sample.FullFileName = Path.Combine(dataPath, $"run{s}.D");
                // A tab in the name tests that a tab-separated file escapes it.
                sample.SampleName = "Sample\t" + s;
                sample.AcqDateTime = new DateTime(2024, 5, 6, 7, 8, 9);
                sample.IstdAmount = 2.5;
                foreach (var type in new[] { ChromatogramType.TotalIonChromatogram, ChromatogramType.FlameIonizationDetector })
                {
                    var chromatogram = new Chromatogram(sample, type) { Noise = 3.5 };
                    sample.AddChromatogram(chromatogram);
                    for (var p = 0; p < 2; p++)
                    {
                        // Retention times 5 and 6, shifted by 0.01 in the second sample; only the
                        // second peak gets a library RI.
                        var peak = new Peak(chromatogram) { Rt = 5 + p + s * 0.01, Response = 1000 * (p + 1), LibRi = p == 0 ? (double?)null : 1000 };
                        if (type == ChromatogramType.TotalIonChromatogram)
                            peak.Spectrum = new PeakSpectrum(entry.SpectrumPoints, "apex");
                        chromatogram.AddPeak(peak);
                        if (type == ChromatogramType.TotalIonChromatogram)
                        {
                            peak.AddHit(new Hit(peak, entry, 900));
                            peak.AcceptHit(peak.Hits.First(), false);
                            peak.Name = "renamed";
                        }
                    }
                }
                // Any correlates already present are cleared first, so each sample holds exactly
                // these two, the first one manual.
                sample.Correlates.Clear();
                sample.Correlates.Add(new Correlate(new[] { sample.Tic.Peaks[0], sample.Fid.Peaks[0] }) { PrimaryIndex = 1, IsManual = true });
                sample.Correlates.Add(new Correlate(new[] { sample.Tic.Peaks[1], sample.Fid.Peaks[1] }) { PrimaryIndex = 2 });
            }
            batch.Comments.Add("first\nsecond line");
            batch.ReferenceSample = batch.SampleList[1];
            // One lineup joins the first TIC peak of both samples; the manual lineup holds a
            // single peak.
            var lineup = batch.NewLineup(batch.SampleList[0].Tic.Peaks[0]);
            lineup.AddPeak(batch.SampleList[1].Tic.Peaks[0]);
            var manual = batch.NewLineup(batch.SampleList[0].Tic.Peaks[1]);
            manual.IsManual = true;
            batch.SampleList[0].Tic.Peaks[1].ReviewStatus = ReviewStatus.Approved;
            return batch;
        }

        private static string FileText(string dataPath, string name) => File.ReadAllText(BatchInfo.GetFullBatchFileName(dataPath, name));

        [Fact]
        public void WrittenBatchReadsBackWithEverythingItHolds()
        {
            var dataPath = TestEnvironment.NewFolder();
            var batch = NewBatch(dataPath);
            BatchPersisterService.WriteToFile(batch, dataPath, "b1");
            Assert.True(batch.IsSavedToFile);

            var read = new Batch();
            BatchPersisterService.ReadFromFile(read, dataPath, "b1");
            // Writing the read batch under another name must give the same text as the original
            // file: nothing is lost or changed on the round trip.
            BatchPersisterService.WriteToFile(read, dataPath, "b2");

            Assert.Equal(FileText(dataPath, "b1"), FileText(dataPath, "b2"));
            // 2 samples * 2 chromatograms * 2 peaks = 8.
            Assert.Equal(8, read.PeakList.Count);
            Assert.Equal("Sample\t0", read.SampleList[0].SampleName);
            Assert.Same(read.SampleList[1], read.ReferenceSample);
            Assert.Equal(new[] { "first\nsecond line" }, read.Comments);
            var peak = read.SampleList[0].Tic.Peaks[0];
            Assert.Equal("renamed", peak.Name);
            Assert.Equal(900, peak.AcceptedHit.Match);
            // The library entry shared by all hits must come back as one object, not as a copy per
            // hit.
            Assert.Same(peak.AcceptedHit.LibEntry, read.SampleList[1].Tic.Peaks[1].Hits.Single().LibEntry);
            Assert.Equal(new[] { 57.0, 142.0 }, peak.Spectrum.SpectrumPoints.Points.Select(p => p.X));
            Assert.True(peak.Correlate.IsManual);
            Assert.Same(read.SampleList[0].Fid.Peaks[0], peak.Correlate.MainFidPeak);
            Assert.Equal(2, peak.Lineup.Peaks.Count);
            Assert.True(read.SampleList[0].Tic.Peaks[1].Lineup.IsManual);
            Assert.Equal(ReviewStatus.Approved, read.SampleList[0].Tic.Peaks[1].ReviewStatus);
            // Next links the first TIC peak to the second peak of the same chromatogram.
            Assert.Same(read.SampleList[0].Tic.Peaks[1], peak.Next);
        }

        [Fact]
        public void SampleResultBatchIsWrittenIntoItsDataFolderAndReadBackAsThatSample()
        {
            var dataPath = TestEnvironment.NewFolder();
            var batch = NewBatch(dataPath);
            var sample = batch.SampleList[0];
            // WriteToFile(sample) writes into the sample's data folder, which it takes from
            // DataFile.
            sample.DataFile = new DataFile(sample.FullFileName);
            BatchPersisterService.WriteToFile(sample);

            var movedDotD = Path.Combine(TestEnvironment.NewFolder(), "run0.D");
            // The .D folder is moved after writing, so the result must travel with the folder and
            // be read from its new path.
            Directory.Move(sample.FullFileName, movedDotD);
            Assert.True(new DataFileInfo(movedDotD, false).HasResult);
            var read = new Batch();
            BatchPersisterService.JustReadFromFile(read, movedDotD, BatchInfo.SampleBatchName, false);

            Assert.Equal(movedDotD, read.SampleList.Single().FullFileName);
            // Only this sample's own items come back: its 4 peaks and the 2 lineups, but no batch
            // comments and no reference sample.
            Assert.Equal(4, read.PeakList.Count);
            Assert.Empty(read.Comments);
            Assert.Null(read.ReferenceSample);
            Assert.Equal(2, read.LineupList.Count);
        }

        [Fact]
        public void BatchFolderMovedWithItsDataFindsTheDataFiles()
        {
            var dataPath = TestEnvironment.NewFolder();
            var batch = NewBatch(dataPath);
            // The data folders must exist on disk so that, after the move, reading can find them
            // under the new path.
            batch.SampleList.ForEach(s => Directory.CreateDirectory(s.FullFileName));
            BatchPersisterService.WriteToFile(batch, dataPath, "b1");
            var moved = dataPath + "moved";
            Directory.Move(dataPath, moved);

            var read = new Batch();
            BatchPersisterService.ReadFromFile(read, moved, "b1");

            Assert.Equal(Path.Combine(moved, "run1.D"), read.SampleList[1].FullFileName);
        }

        [Fact]
        public void NewBatchNameGivesAnEmptyBatchAndAnotherFileIsRefused()
        {
            var dataPath = TestEnvironment.NewFolder();
            var batch = NewBatch(dataPath);
            batch.Clear();
            // No file exists for "new", and reading it is expected to leave the batch empty.
            BatchPersisterService.ReadFromFile(batch, dataPath, "new");
            Assert.Empty(batch.SampleList);
            Assert.Empty(batch.Comments);

            var fileName = BatchInfo.GetFullBatchFileName(dataPath, "other");
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            // A file holding only a header line is refused with InvalidDataException.
            File.WriteAllText(fileName, "Name\tValue\n");
            Assert.Throws<InvalidDataException>(() => BatchPersisterService.JustReadFromFile(new Batch(), dataPath, "other", true));
        }

        [Fact]
        public void UndoGoesBackToTheSnapshotBeforeAndKeepsTheSignals()
        {
            var batch = NewBatch(TestEnvironment.NewFolder());
            batch.SampleList[0].Tic.ChromatogramPoints = new ChromatogramPoints(new[] { new DataPoint(1, 2), new DataPoint(2, 3) });
            BatchUndoService.ClearUndo();
            // A single snapshot after ClearUndo gives nothing to undo yet.
            BatchUndoService.WriteToUndo(batch);
            Assert.False(BatchUndoService.CanUndo());

            batch.SampleList[0].Tic.Peaks[0].Delete();
            BatchUndoService.WriteToUndo(batch);
            BatchUndoService.WriteToUndo(batch);
            Assert.Equal(2, BatchUndoService.UndoSize());

            var stackChanged = 0;
            batch.OnUndoStackChanged += () => stackChanged++;
            // Going back must restore the deleted peak and its lineup while keeping the
            // chromatogram points set at the start.
            BatchUndoService.ReadFromUndo(batch);

            Assert.Equal(8, batch.PeakList.Count);
            Assert.Equal(2, batch.SampleList[0].Tic.Peaks[0].Lineup.Peaks.Count);
            Assert.Equal(2, batch.SampleList[0].Tic.ChromatogramPoints.DataPoints.Count);
            Assert.False(BatchUndoService.CanUndo());
            Assert.True(batch.IsSavedToUndo);
            Assert.Equal(1, stackChanged);
            // With nothing left to undo, a further call leaves the batch unchanged.
            BatchUndoService.ReadFromUndo(batch);
            Assert.Equal(8, batch.PeakList.Count);
        }

        /// <summary>
        /// Calls the non-public instance method of that name if there is one, and otherwise returns
        /// the value of the non-public field of that name.
        /// </summary>
        private static T Private<T>(object form, string name, params object[] args)
        {
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            var method = form.GetType().GetMethod(name, flags);
            return (T)(method != null ? method.Invoke(form, args) : form.GetType().GetField(name, flags).GetValue(form));
        }

        [Fact]
        public void MergedBatchAddsOnlySamplesNotInTheOpenBatch()
        {
            var dataPath = TestEnvironment.NewFolder();
            BatchPersisterService.WriteToFile(NewBatch(dataPath), dataPath, "b1");
            var source = new Batch();
            BatchPersisterService.JustReadFromFile(source, dataPath, "b1", true);
            using (var form = new FormSample())
            {
                // Reading Handle forces the form's window to be created before the test drives it.
                Assert.NotEqual(IntPtr.Zero, form.Handle);
                var open = Private<Batch>(form, "_batch");
                open.BatchPath = dataPath;
                var existing = open.SampleList.NewSample();
                // The upper-cased path is expected to match the source's first sample regardless
                // of case, so only the second sample is merged.
                existing.FullFileName = source.SampleList[0].FullFileName.ToUpperInvariant();

                Private<object>(form, "MergeBatch", source);

                Assert.Equal(new[] { existing, open.SampleList[1] }, open.SampleList);
                // Only the merged sample's 4 peaks count as belonging to the open batch.
                Assert.Equal(4, open.PeakList.Count(p => p.Batch == open));
                Assert.All(open.LineupList, l => Assert.All(l.Peaks, p => Assert.Same(open.SampleList[1], p.Chromatogram.Sample)));
                // Merging moves the samples out of the source batch.
                Assert.Empty(source.SampleList);
            }
        }

        [Fact]
        public void SaveAnsweredYesThenCommentCancelledStopsOpeningAnotherBatch()
        {
            using (var form = new FormSample())
            {
                Assert.NotEqual(IntPtr.Zero, form.Handle);
                var batch = Private<Batch>(form, "_batch");
                batch.BatchPath = TestEnvironment.NewFolder();
                batch.Name = "b1";
                batch.SetModified();
                var shown = new List<Form>();
                // Yes answers the save question, while the comment dialog is cancelled; the open
                // is then expected to stop before SelectBatchDialog, with the batch still unsaved.
                TestEnvironment.Click(form, "tsmiBatchOpen_Click", d =>
                                                                   {
                                                                       shown.Add(d);
                                                                       return d is AddCommentDialog || d is SelectBatchDialog ? DialogResult.Cancel : DialogResult.Yes;
                                                                   });

                Assert.Contains(shown, d => d is AddCommentDialog);
                Assert.DoesNotContain(shown, d => d is SelectBatchDialog);
                Assert.False(batch.IsSavedToFile);
            }
        }

        [Fact]
        public void SampleTableExportHasAHeaderRowFromTheGridCaptions()
        {
            var dataPath = TestEnvironment.NewFolder();
            using (var form = new FormSample())
            {
                Assert.NotEqual(IntPtr.Zero, form.Handle);
                var batch = Private<Batch>(form, "_batch");
                BatchPersisterService.WriteToFile(NewBatch(dataPath), dataPath, "b1");
                BatchPersisterService.ReadFromFile(batch, dataPath, "b1");
                Private<Grid.Grid>(form, "grid").SetItems(batch.SampleList);
                Private<object>(form, "Export");
            }

            // Export writes a file named after the batch, "_Samples_" and a suffix, into the data
            // folder.
            var fileName = Directory.GetFiles(dataPath, "b1_Samples_*.xlsx").Single();
            using (var workbook = new XLWorkbook(fileName))
            {
                var sheet = workbook.Worksheet("Sample");
                Assert.Equal("Ref", sheet.Cell(1, 1).GetString());
                Assert.Equal("File", sheet.Cell(1, 2).GetString());
                Assert.Equal("Sample", sheet.Cell(1, 3).GetString());
                // The File column holds the file name without .D, and Ref is true in row 3 because
                // the second sample is the reference.
                Assert.Equal("run0", sheet.Cell(2, 2).GetString());
                Assert.Equal("Sample\t1", sheet.Cell(3, 3).GetString());
                Assert.True(sheet.Cell(3, 1).GetBoolean());
            }
        }
    }
}
