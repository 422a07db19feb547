using System.Collections.Generic;

namespace UnknownProcessor
{
    public partial class Batch
    {
        /// <summary>
        /// The batch log: one entry per comment, kept in the batch file.
        /// </summary>
        public List<string> Comments { get; } = new List<string>();
    }
}
