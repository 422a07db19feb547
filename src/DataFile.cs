using System.IO;

namespace UnknownProcessor
{
    /// <summary>
    /// A .D data folder of one GC-MS run.
    /// </summary>
    public partial class DataFile
    {
        public DataFile(string fullDotDFileName)
        {
            FullDotDFileName = fullDotDFileName;
        }

        public string FullDotDFileName { get; }

        public string FullPath => FullDotDFileName;

        public string FileName => Path.GetFileName(FullDotDFileName);
    }
}
