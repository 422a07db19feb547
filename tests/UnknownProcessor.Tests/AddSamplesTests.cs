/*
 * Tests how a hand-made .D folder becomes a sample: sample.txt gives key=value sample information,
 * ms.txt gives one scan per line as a time, a tab and space-separated m/z:intensity pairs, and
 * fid.txt gives time and value pairs. The tests check that each scan's TIC point is the sum of its
 * intensities, that unreadable input names its file and line, and that spectrum lookup by time
 * picks the right scan.
 */
using System;
using System.IO;
using System.Linq;
using RawData;
using Xunit;

namespace UnknownProcessor.Tests
{
    public class AddSamplesTests
    {
        public AddSamplesTests() => TestEnvironment.Init();

        /// <summary>
        /// Writes sample.txt and fid.txt only when their text is given, while ms.txt is always
        /// written, and returns the folder path ending in .D.
        /// </summary>
        private static string MakeDataFile(string folder, string name, string sampleTxt, string msTxt, string fidTxt = null)
        {
            var path = Path.Combine(folder, name + ".D");
            Directory.CreateDirectory(path);
            if (sampleTxt != null)
                File.WriteAllText(Path.Combine(path, "sample.txt"), sampleTxt);
            File.WriteAllText(Path.Combine(path, "ms.txt"), msTxt);
            if (fidTxt != null)
                File.WriteAllText(Path.Combine(path, "fid.txt"), fidTxt);
            return path;
        }

        /// <summary>
        /// The broken-file test relies on a failed import here leaving no sample and no
        /// chromatogram in the batch.
        /// </summary>
        private static Sample Import(Batch batch, string path)
        {
            var sample = batch.SampleList.NewSample();
            Analyzer.ImportFileInfo(sample, new DataFileInfo(path, false));
            return sample;
        }

        [Fact]
        public void HandMadeDataFolderBecomesSampleWithInformationTicAndFid()
        {
            var folder = TestEnvironment.NewFolder();
            // Expected TIC: 100 + 50.5 = 150.5 at 1.0, the blank line gives no point, and the bare
            // "2.0" (a scan with no ions) gives 0.
            var path = MakeDataFile(folder, "Run1",
                                    "SampleName=Standard\nAcqDateTime=2026-03-14 09:30:00\nInstrument=GC-MS 1\nInstrumentSerialNumber=US1234\n" +
                                    "ColumnPhase=DB-5\nDilution=2.5\nComment=by hand\nSampleGroup=Std\n",
                                    "1.0\t43:100 57:50.5\n\n1.5\t43:10\n2.0\n",
                                    "1.0\t5\n1.1\t7.25\n");
            var batch = new Batch { BatchPath = folder };

            var sample = Import(batch, path);

            Assert.Equal(new object[] { "Standard", new DateTime(2026, 3, 14, 9, 30, 0), "GC-MS 1", "US1234", "DB-5", 2.5, "by hand", "Std" },
                         new object[] { sample.SampleName, sample.AcqDateTime, sample.Instrument, sample.InstrumentSerialNumber, sample.ColumnPhase, sample.Dilution, sample.Comment, sample.SampleGroup });
            Assert.Equal("Run1", sample.FileNameWithoutExtension);
            Assert.Equal(new[] { (1.0, 150.5), (1.5, 10.0), (2.0, 0.0) }, sample.Tic.ChromatogramPoints.DataPoints.Select(p => (p.X, p.Y)));
            Assert.Equal(new[] { (1.0, 5.0), (1.1, 7.25) }, sample.Fid.ChromatogramPoints.DataPoints.Select(p => (p.X, p.Y)));
            // Two chromatograms are expected: the TIC from ms.txt and the FID from fid.txt.
            Assert.Equal(2, batch.ChromatogramList.Count);

            // After the cache is cleared the signal is read again from the data file.
            Chromatogram.ClearPointCache();
            Assert.Equal(150.5, sample.Tic.ChromatogramPoints.DataPoints[0].Y);
        }

        [Fact]
        public void BrokenFileFailsWithItsNameAndLineAndLeavesNoSample()
        {
            var path = MakeDataFile(TestEnvironment.NewFolder(), "Broken", "SampleName=Broken\n", "1.0\t43:100\n1.1\t43:1x0\n", "1.0\t1\n");
            var batch = new Batch();

            var e = Assert.Throws<RawDataException>(() => Import(batch, path));

            Assert.Equal(Path.Combine(path, "ms.txt"), e.FileName);
            Assert.Equal(2, e.Line);
            Assert.Contains("ms.txt, line 2:", e.Message);
            Assert.Empty(batch.SampleList);
            Assert.Empty(batch.ChromatogramList);
        }

        [Fact]
        public void UnreadableSampleInformationIsKeptForTheListInsteadOfThrown()
        {
            var path = MakeDataFile(TestEnvironment.NewFolder(), "BadDate", "AcqDateTime=soon\n", "1.0\t43:1\n");
            var info = new DataFileInfo(path, false);

            info.ImportSampleInfo();

            Assert.Null(info.SampleInfo);
            Assert.Contains("sample.txt, line 1", info.ImportError);
        }

        [Fact]
        public void PreviousSpectrumIndexTakesTheLastScanAtOrBeforeTheTime()
        {
            // The scan at 2.0 lists m/z 51 before 50, yet the test expects GetSpectrum to return
            // the points ordered by m/z.
            var path = MakeDataFile(TestEnvironment.NewFolder(), "Scans", null, "1.0\t50:1\n2.0\t51:2 50:3\n3.0\t52:4\n");
            var access = new DataAccess(new DataFile(path));

            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, access.GetTimePoints());
            // A time before the first scan still gives the first scan, and a time past the last
            // scan gives the last one.
            Assert.Equal(Tuple.Create(1.0, 0), access.GetPreviousSpectrumIndex(0.5));
            Assert.Equal(Tuple.Create(1.0, 0), access.GetPreviousSpectrumIndex(1.0));
            Assert.Equal(Tuple.Create(2.0, 1), access.GetPreviousSpectrumIndex(2.999));
            Assert.Equal(Tuple.Create(3.0, 2), access.GetPreviousSpectrumIndex(3.0));
            Assert.Equal(Tuple.Create(3.0, 2), access.GetPreviousSpectrumIndex(99));
            Assert.Equal(new[] { (50.0, 3.0), (51.0, 2.0) }, access.GetSpectrum(1).Points.Select(p => (p.X, p.Y)));

            var empty = MakeDataFile(TestEnvironment.NewFolder(), "Empty", null, "");
            // An ms.txt with no scans gives time 0 and index -1.
            Assert.Equal(Tuple.Create(0.0, -1), new DataAccess(new DataFile(empty)).GetPreviousSpectrumIndex(1));
        }
    }
}
