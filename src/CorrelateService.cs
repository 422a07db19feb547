using System;
using System.Windows.Forms;

namespace UnknownProcessor
{
    /// <summary>
    /// Manual correlation of the selected TIC and FID peaks.
    /// </summary>
    public static class CorrelateService
    {
        private const string NotYet = "Peak table: every job of the peak window";

        public static void ManualCorrelate(Form owner, Batch batch) => throw new NotImplementedException(NotYet);

        public static void BreakCorrelation(Form owner, Batch batch) => throw new NotImplementedException(NotYet);

        public static void ResetManualCorrelation(Form owner, Batch batch) => throw new NotImplementedException(NotYet);
    }
}
