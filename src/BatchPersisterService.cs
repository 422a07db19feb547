using System;
using System.IO;

namespace UnknownProcessor
{
    /// <summary>
    /// Reads and writes batch files (see <see cref="BatchInfo"/> for where they lie).
    /// </summary>
    public static partial class BatchPersisterService
    {
        private const string NotYet = "Batch files: open, save, save as, merge, recent batches, batch log, undo and the sample table's own jobs";

        /// <summary>
        /// Replaces the batch contents with the batch file; a batch name with no file yet gives an
        /// empty batch in that data folder.
        /// </summary>
        public static void ReadFromFile(Batch batch, string dataPath, string batchName)
        {
            batch.BatchPath = dataPath;
            batch.Name = batchName;
            if (File.Exists(BatchInfo.GetFullBatchFileName(dataPath, batchName)))
                throw new NotImplementedException(NotYet);
        }

        /// <summary>
        /// Reads a batch file into the batch; isFullBatch is false for the result batch of a
        /// single sample.
        /// </summary>
        public static void JustReadFromFile(Batch batch, string dataPath, string batchName, bool isFullBatch) =>
            throw new NotImplementedException(NotYet);

        public static void WriteToFile(Batch batch, string dataPath, string batchName) =>
            throw new NotImplementedException(NotYet);

        public static void WriteToFile(Sample sample) => throw new NotImplementedException(NotYet);
    }
}
