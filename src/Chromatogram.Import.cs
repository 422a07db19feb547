using System;

namespace UnknownProcessor
{
    public partial class Chromatogram
    {
        static Chromatogram()
        {
            PointLoader = LoadPointsFromDataFile;
        }

        /// <summary>
        /// A data file that can no longer be read is logged and gives an empty signal, so that the
        /// views drawing the chromatogram go on.
        /// </summary>
        private static ChromatogramPoints LoadPointsFromDataFile(Chromatogram chromatogram)
        {
            var dataFile = chromatogram.Sample?.DataFile;
            if (dataFile == null)
                return null;
            try
            {
                return dataFile.ReadChromatogramPoints(chromatogram.ChromatogramType);
            }
            catch (Exception e)
            {
                Logging.Logging.Exception(e, nameof(LoadPointsFromDataFile));
                return null;
            }
        }
    }
}
