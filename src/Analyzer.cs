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

        public DataAccess GetDataAccess() => new DataAccess(Sample.DataFile);

        private static void CloseProgress(Form progress)
        {
            if (progress.InvokeRequired)
                progress.Invoke((Action)progress.Close);
            else
                progress.Close();
        }
    }
}
