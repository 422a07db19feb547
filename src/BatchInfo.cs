using System.IO;

namespace UnknownProcessor
{
    public static class BatchInfo
    {
        public const string BatchFileExtension = ".upbatch";

        /// <summary>
        /// Name of the result batch kept inside each .D data folder.
        /// </summary>
        public const string SampleBatchName = "SampleResult";

        private const string BatchFolderName = "Batches";

        /// <summary>
        /// The batch file lies exactly two folder levels below the data path; the recent-batch
        /// menu recovers the data path from it that way.
        /// </summary>
        public static string GetFullBatchFileName(string dataPath, string batchName) =>
            Path.Combine(dataPath, BatchFolderName, batchName + BatchFileExtension);
    }
}
