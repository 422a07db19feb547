/*
 * Checks the spectrum library search against small MSP files written into a test folder.
 * ListLibraries writes the files, registers them in the library definition list and reloads the
 * search. NewPeak adds a peak with a chosen RI and spectrum to one shared TIC, and Analyzer or
 * FindHits then searches it. The tests cover matching and naming, RI as a tie breaker, appending
 * to and deleting from an editable library, refusing to edit other libraries, logging a broken
 * file, keeping an approved hit, and accepting a hit in the hit review window. Because every peak
 * goes into the same sample, a sample-wide search covers all the peaks added in a test.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace UnknownProcessor.Tests
{
    public class LibrarySearchTests
    {
        /// <summary>
        /// The three entries write their peak pairs in different ways: separated by semicolons, all
        /// on one line, or one per line. One pair carries a quoted note, and the CAS number appears
        /// both as CAS# and as CASNO. Toluene's fourth pair (39 40) sits on the annotated line, and
        /// the first test expects all four pairs to be read.
        /// </summary>
        private const string Library = @"Name: Toluene
Formula: C7H8
CAS#: 108-88-3
RI: 763
Num Peaks: 4
91 999; 92 620; 65 80
39 40 ""?""

Name: Ethylbenzene
Formula: C8H10
CASNO: 100-41-4
RI: 853
Num Peaks: 3
91 999 106 330 51 90

Name: p-Xylene
CAS#: 106-42-3
RI: 866
Num Peaks: 3
91 999
106 330
51 90
";

        /// <summary>
        /// A fresh folder for the MSP files, one per test instance.
        /// </summary>
        private readonly string _folder;
        /// <summary>
        /// A sample of a new batch, with one TIC that collects every test peak.
        /// </summary>
        private readonly Sample _sample;

        public LibrarySearchTests()
        {
            TestEnvironment.Init();
            _folder = TestEnvironment.NewFolder();
            _sample = new Batch().SampleList.NewSample();
            _sample.AddChromatogram(new Chromatogram(_sample, ChromatogramType.TotalIonChromatogram));
        }

        [Fact]
        public void SampleSearchReadsTheMspAndAcceptsTheRightCompound()
        {
            var main = ListLibraries(Library);
            // Near Toluene's spectrum, with slightly different abundances.
            var peak = NewPeak(0, (92, 600), (91, 1000), (65, 90), (39, 35));

            // Searches every peak of the sample and accepts the best hit, whose name, CAS, library
            // and RI then show on the peak.
            new Analyzer(peak.Chromatogram.Sample).SearchLibraries();

            Assert.Equal("Toluene", peak.Name);
            Assert.Equal("108-88-3", peak.Cas);
            Assert.Equal(main, peak.Library);
            Assert.Equal(763, peak.LibRi);
            // The match must exceed 950; the message shows the value if it does not.
            Assert.True(peak.Match > 950, peak.Match.ToString());
            Assert.Equal("C7H8", peak.AcceptedHit.Formula);
            Assert.Equal(4, peak.AcceptedHit.SpectrumPoints.Points.Count);
            // Hits are kept only at or above SpectrumSearch.MinMatch.
            Assert.All(peak.Hits, h => Assert.True(h.Match >= SpectrumSearch.MinMatch));
        }

        [Fact]
        public void RetentionIndexDecidesBetweenEqualSpectra()
        {
            ListLibraries(Library);
            // All three peaks share one spectrum equal to both Ethylbenzene and p-Xylene; only the
            // RI differs.
            var xylene = NewPeak(868, (91, 999), (106, 330), (51, 90));
            var ethylbenzene = NewPeak(850, (91, 999), (106, 330), (51, 90));
            var noRi = NewPeak(0, (91, 999), (106, 330), (51, 90));

            new Analyzer(xylene.Chromatogram.Sample).SearchLibraries();

            Assert.Equal("p-Xylene", xylene.Name);
            // RI 868 is 2 from p-Xylene's 866 and 15 from Ethylbenzene's 853, so p-Xylene wins;
            // 997 is the RI score the test expects for a gap of 2.
            Assert.Equal(997, xylene.AcceptedHit.RiMatch);
            Assert.Equal("Ethylbenzene", ethylbenzene.Name);
            Assert.Equal("100-41-4", ethylbenzene.Cas);
            // With RI 0 both equal spectra score 999 on match and on RI match, so neither is
            // preferred.
            Assert.Equal(2, noRi.Hits.Count(h => h.Match == 999 && h.RiMatch == 999));
        }

        [Fact]
        public void AppendedSpectrumIsFoundAndDeletedAgain()
        {
            // An empty, editable second library receives the unknown spectrum.
            var main = ListLibraries(Library, "");
            // ListLibraries names the second file main2.msp, next to the first.
            var own = main.Replace(".msp", "2.msp");
            var unknown = NewPeak(1200, (57, 999), (71, 500), (85, 300), (170, 20));
            Analyzer.FindHits(unknown);
            // None of the three library spectra matches the unknown.
            Assert.Empty(unknown.Hits);

            AppendLibrary.Append(own, new[] { unknown });
            // Appended twice, so the editable library holds two copies.
            AppendLibrary.Append(own, new[] { unknown });
            // Reloads so that the search sees the appended entries.
            SpectrumSearch.ReloadLibrariesIfNeeded();
            Analyzer.FindHits(unknown);
            // The two copies give two hits, and reducing duplicates leaves one.
            Analyzer.ReduceDuplicateLibEntries(unknown.Chromatogram.Sample.Batch);

            var hit = Assert.Single(unknown.Hits);
            Assert.Equal(own, hit.LibEntry.Library);
            Assert.Equal(999, hit.Match);
            // The appended entry takes the peak's RI, 1200, and a name beginning with "Unknown".
            Assert.Equal(1200, hit.LibRi);
            Assert.StartsWith("Unknown", hit.Name);

            AppendLibrary.Delete(new[] { hit });
            SpectrumSearch.ReloadLibrariesIfNeeded();
            Analyzer.FindHits(unknown);

            Assert.Empty(unknown.Hits);
            // After the delete the first library still has its three entries and the own library
            // is empty.
            Assert.Equal(3, SpectrumSearch.ReadMsp(main).Count());
            Assert.Empty(SpectrumSearch.ReadMsp(own));
        }

        [Fact]
        public void DeleteLeavesLibrariesThatAreNotEditable()
        {
            ListLibraries(Library);
            var peak = NewPeak(0, (91, 999), (92, 620), (65, 80), (39, 40));
            Analyzer.FindHits(peak);

            // All hits come from the first library, which ListLibraries does not mark editable.
            AppendLibrary.Delete(peak.Hits.ToList());

            // The file still holds three entries, and the refusal is logged.
            Assert.Equal(3, SpectrumSearch.ReadMsp(peak.Hits.First().LibEntry.Library).Count());
            Assert.Contains(Logging.Logging.Entries, e => e.Contains("is not editable"));
        }

        [Fact]
        public void BadLibraryIsLoggedAndTheOthersAreStillSearched()
        {
            // The second library breaks on its third line, where 'x' stands in place of an
            // abundance; the returned name is the first, readable library.
            var good = ListLibraries(Library, "Name: Broken\nNum Peaks: 2\n41 x\n");
            var peak = NewPeak(0, (91, 999), (92, 620), (65, 80), (39, 40));

            Analyzer.FindHits(peak);

            Assert.All(peak.Hits, h => Assert.Equal(good, h.LibEntry.Library));
            // The log message names the line and the bad token.
            Assert.Contains(Logging.Logging.Entries, e => e.Contains("line 3: 'x' is not a number"));
        }

        [Fact]
        public void SearchAgainKeepsTheHitOfAnApprovedPeak()
        {
            ListLibraries(Library);
            var peak = NewPeak(0, (91, 999), (106, 330), (51, 90));
            Analyzer.FindHits(peak);
            // Accepts p-Xylene by hand and approves the peak.
            peak.AcceptHit(peak.Hits.Single(h => h.Name == "p-Xylene"), false);
            peak.ReviewStatus = ReviewStatus.Approved;

            // A new search rebuilds Hits. After re-accepting, the accepted hit must be the
            // p-Xylene object from that new list, not Ethylbenzene, which has the same spectrum.
            Analyzer.FindHits(peak);
            peak.AcceptHit(peak.FindBestHit(), true);

            Assert.Equal("p-Xylene", peak.Name);
            Assert.Same(peak.AcceptedHit, peak.Hits.Single(h => h.Name == "p-Xylene"));
        }

        [Fact]
        public void AcceptingAnotherHitInTheHitReviewNamesThePeakAfterIt()
        {
            ListLibraries(Library);
            var peak = NewPeak(868, (91, 999), (106, 330), (51, 90));
            var batch = peak.Batch;
            // RI 868 makes p-Xylene the accepted hit.
            new Analyzer(_sample).SearchLibraries();
            // The first other hit, which the test expects to be Ethylbenzene.
            var other = peak.Hits.First(h => h != peak.AcceptedHit);
            using (var form = new FormHit(batch))
            {
                form.Show();
                // The window shows the hits of the current peak.
                batch.PeakList.Current = peak;
                form.Controls.Find("grid", true).OfType<Grid.Grid>().Single().SetCurrentItem(other);
                // Accept and Save takes the grid's current item as the peak's accepted hit.
                form.Controls.Find("btAcceptAndSave", true).OfType<Button>().Single().PerformClick();
            }

            Assert.Equal("Ethylbenzene", peak.Name);
            Assert.Same(other, peak.AcceptedHit);
        }

        /// <summary>
        /// Writes the libraries (the first with priority 1, the second editable with priority 2)
        /// into the library list and returns the first one's file name.
        /// </summary>
        private string ListLibraries(string first, string second = null)
        {
            // Clears the saved definitions so that only the test libraries are searched.
            var list = LibraryDefinitionList.FromFile();
            list.Clear();
            list.AddDefaultItem();
            list[0].FileName = Path.Combine(_folder, "main.msp");
            list[0].Priority = 1;
            File.WriteAllText(list[0].FileName, first);
            if (second != null)
            {
                list.AddDefaultItem();
                list[1].FileName = Path.Combine(_folder, "main2.msp");
                list[1].Priority = 2;
                list[1].AllowEdit = true;
                File.WriteAllText(list[1].FileName, second);
            }
            // Saves the list, refreshes the cached copy and reloads the search, so later calls see
            // the new files.
            list.WriteToFile();
            LibraryDefinitionList.RefreshCache();
            SpectrumSearch.ReloadLibrariesIfNeeded();
            return list[0].FileName;
        }

        private Peak NewPeak(double ri, params (double Mz, double Abundance)[] spectrum)
        {
            // Every test peak gets RT 5, and its spectrum is tagged "scan".
            var peak = new Peak(_sample.Tic)
                       {
                           Rt = 5,
                           Ri = ri,
                           Spectrum = new PeakSpectrum(new SpectrumPoints(spectrum.Select(p => new DataPoint(p.Mz, p.Abundance))), "scan")
                       };
            _sample.Tic.AddPeak(peak);
            return peak;
        }
    }
}
