using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace UnknownProcessor
{
    public static class PeakMergeService
    {
        public static void MergeSelectedPeaks(Form owner, List<Peak> peaks) =>
            throw new NotImplementedException("Peak table: every job of the peak window");
    }
}
