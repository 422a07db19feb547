using System;
using RawData;

namespace UnknownProcessor
{
    public partial class DataFileInfo
    {
        /// <summary>
        /// Null until ImportSampleInfo has read the data file's sample information.
        /// </summary>
        public SampleInformation SampleInfo { get; private set; }

        /// <summary>
        /// Why the sample information could not be read; the import of the file fails with it.
        /// </summary>
        public string ImportError { get; private set; }

        /// <summary>
        /// Reads the sample information for the list of data files. An unreadable file does not
        /// throw here: it is kept in ImportError and fails later, when it is imported.
        /// </summary>
        public void ImportSampleInfo()
        {
            try
            {
                SampleInfo = DataFile.ReadSampleInformation();
                ImportError = null;
            }
            catch (Exception e)
            {
                SampleInfo = null;
                ImportError = e.Message;
            }
        }
    }
}
