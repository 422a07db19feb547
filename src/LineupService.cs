using System;
using System.Windows.Forms;

namespace UnknownProcessor
{
    /// <summary>
    /// Manual lineup jobs on the selected peaks.
    /// </summary>
    public static class LineupService
    {
        private const string NotYet = "Lineups: peaks lined up across samples, the lineup table and its parameters";

        public static void ManualLineup(Form owner, Batch batch) => throw new NotImplementedException(NotYet);

        public static void BreakLineup(Form owner, Batch batch) => throw new NotImplementedException(NotYet);

        public static void ResetManualLineup(Form owner, Batch batch) => throw new NotImplementedException(NotYet);
    }
}
