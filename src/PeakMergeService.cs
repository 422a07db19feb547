using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace UnknownProcessor
{
    public static class PeakMergeService
    {
        /// <summary>
        /// The selected peaks of each chromatogram become one peak: the highest of them, keeping
        /// its apex, spectrum, hits, correlate and lineup, widened to span them all, with their
        /// areas summed. The others are deleted.
        /// </summary>
        public static void MergeSelectedPeaks(Form owner, List<Peak> peaks)
        {
            var groups = peaks.Where(p => p != null && p.IsValid()).Distinct().GroupBy(p => p.Chromatogram).Where(g => g.Count() > 1).ToList();
            if (groups.Count == 0)
            {
                Logging.Logging.Error("Select at least two peaks of one chromatogram to merge", nameof(MergeSelectedPeaks));
                return;
            }

            var merged = new List<Peak>();
            foreach (var group in groups)
            {
                var keep = group.OrderByDescending(p => p.Height).First();
                var first = group.OrderBy(p => p.StartX).First();
                var last = group.OrderByDescending(p => p.EndX).First();

                keep.StartX = first.StartX;
                keep.StartY = first.StartY;
                keep.StartBl = first.StartBl;
                keep.EndX = last.EndX;
                keep.EndY = last.EndY;
                keep.EndBl = last.EndBl;
                // Adjacent peaks split by a drop line share the baseline, so their areas add up
                // to the area of the merged peak.
                keep.Response = group.Sum(p => p.Response);

                foreach (var peak in group.Where(p => p != keep).ToList())
                {
                    peak.Delete();
                }

                group.Key.RereferencePreviousAndNext();
                keep.SetRequireLineup();
                keep.SetModified();
                merged.Add(keep);
            }

            var batch = merged[0].Batch;
            batch?.PeakList.SetSelection(merged);
            batch?.PeakList.SetListModified();
        }
    }
}
