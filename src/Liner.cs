using System;
using System.Windows.Forms;

namespace UnknownProcessor
{
    /// <summary>
    /// Lines up the batch's peaks across samples.
    /// </summary>
    public static class Liner
    {
        private const string NotYet = "Lineups: peaks lined up across samples, the lineup table and its parameters";

        public static void Execute(Form owner, Batch batch) => throw new NotImplementedException(NotYet);

        public static void Reset(Form owner, Batch batch) => throw new NotImplementedException(NotYet);
    }
}
