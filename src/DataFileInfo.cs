/*
 * Wraps one .D folder path in a DataFile and records whether it is already in the batch; the
 * Import part of the class reads its sample information.
 */
using System;
using System.IO;

namespace UnknownProcessor
{
    /// <summary>
    /// A data file offered for adding to the batch.
    /// </summary>
    public partial class DataFileInfo
    {
        public DataFileInfo(string fullDotDFileName, bool inBatch)
        {
            DataFile = new DataFile(fullDotDFileName);
            InBatch = inBatch;
        }

        public DataFile DataFile { get; }

        public bool InBatch { get; }

        public string FileNameWithoutExtension => Path.GetFileNameWithoutExtension(DataFile.FullDotDFileName);

        /// <summary>
        /// File.Exists runs on every read, so the value follows the disk.
        /// </summary>
        public bool HasResult => File.Exists(BatchInfo.GetFullBatchFileName(DataFile.FullDotDFileName, BatchInfo.SampleBatchName));
    }
}
