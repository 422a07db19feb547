using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace UnknownProcessor
{
    /// <summary>
    /// Runs the analysis of the samples: the static members work on several samples or peaks, an
    /// instance works on one sample.
    /// </summary>
    public partial class Analyzer
    {
        private const string AddSamples = "Add samples: data files are found, imported and shown as samples";
        private const string Analysis = "Analysis: integration of TIC and FID, deconvolution, signal to noise, integrator parameters";
        private const string LibrarySearch = "Library search, hits and the hit review window";

        public Analyzer(Sample sample)
        {
            Sample = sample;
        }

        /// <summary>
        /// The search used for the library searches; set to null to have it made again from the
        /// current library list.
        /// </summary>
        public static SpectrumSearch SpectrumSearch { get; set; }

        public Sample Sample { get; }

        public static void ReduceDuplicateLibEntries(Batch batch)
        {
            if (!batch.PeakList.Any(p => p.Hits.Any()))
                return;
            throw new NotImplementedException(LibrarySearch);
        }

        public static void ImportFileInfo(Sample sample, DataFileInfo dataFile) => throw new NotImplementedException(AddSamples);

        public static void CalculateNoiseForChromatogram(Chromatogram chromatogram) => throw new NotImplementedException(Analysis);

        public static Task DeconvoluteSamplesAsync(FormAnalyzeProgress progress, Sample[] samples) => NotYet(progress, Analysis);

        public static Task IntegrateChromatogramsAsync(FormAnalyzeProgress progress, Sample[] samples, ChromatogramType type) =>
            NotYet(progress, Analysis);

        public static Task CalculateNoiseForChromatogramAsync(FormProgress progress, List<Peak> peaks, bool doChromatogram, bool doPeak, bool doDeconvolute) =>
            NotYet(progress, Analysis);

        /// <summary>
        /// Searches the libraries for each peak and accepts its best hit. The callers do not await
        /// this: they show the progress dialog modally right after, and this closes it when done.
        /// </summary>
        public static async Task SearchPeaksAsync(FormProgress progress, Peak[] peaks)
        {
            // Yielding first lets the caller's ShowDialog run before the dialog can be closed.
            await Task.Yield();
            try
            {
                await Task.Run(() =>
                               {
                                   foreach (var peak in peaks)
                                   {
                                       if (progress.Cancelled)
                                           break;
                                       FindHits(peak);
                                       peak.AcceptHit(peak.FindBestHit(), true);
                                       progress.Value++;
                                   }
                               });
            }
            catch (Exception e)
            {
                Logging.Logging.Exception(e, nameof(SearchPeaksAsync));
            }
            finally
            {
                CloseProgress(progress);
            }
        }

        public static void FindHits(Peak peak) => throw new NotImplementedException(LibrarySearch);

        public DataAccess GetDataAccess() => new DataAccess(Sample.DataFile);

        public void AnalyzeByMethod() => throw new NotImplementedException(Analysis);

        public void SearchLibraries() => throw new NotImplementedException(LibrarySearch);

        public void IntegrateFid(IntegratorDefinition[] definitions) => throw new NotImplementedException(Analysis);

        public void IntegrateTic(IntegratorDefinition[] definitions) => throw new NotImplementedException(Analysis);

        /// <summary>
        /// Stands in for work a later issue writes. The callers show the progress dialog after this
        /// returns unless it is closed, and nothing awaits their tasks, so the dialog is closed here
        /// and the missing work is logged.
        /// </summary>
        private static Task NotYet(Form progress, string issue)
        {
            var e = new NotImplementedException(issue);
            Logging.Logging.Exception(e, nameof(Analyzer));
            CloseProgress(progress);
            return Task.FromException(e);
        }

        private static void CloseProgress(Form progress)
        {
            if (progress.InvokeRequired)
                progress.Invoke((Action)progress.Close);
            else
                progress.Close();
        }
    }
}
