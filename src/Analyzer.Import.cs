using System;
using System.IO;
using UnknownProcessor.Extensions;

namespace UnknownProcessor
{
    public partial class Analyzer
    {
        /// <summary>
        /// Fills a new sample of the batch from its data file: the sample information, the TIC and,
        /// where the file has one, the FID. The whole file is read before the sample is touched; if
        /// it cannot be read the sample is removed from the batch again and the error is thrown on.
        /// </summary>
        public static void ImportFileInfo(Sample sample, DataFileInfo dataFileInfo)
        {
            try
            {
                var file = dataFileInfo.DataFile;
                var info = file.ReadSampleInformation();
                var tic = file.ReadChromatogramPoints(ChromatogramType.TotalIonChromatogram);
                var fid = file.ReadChromatogramPoints(ChromatogramType.FlameIonizationDetector);

                sample.DataFile = file;
                sample.FullFileName = Path.GetFullPath(file.FullDotDFileName);
                var batchPath = sample.Batch?.BatchPath;
                if (!string.IsNullOrEmpty(batchPath))
                    sample.RelativePath = batchPath.MakeRelativePath(sample.DataPath);
                sample.SampleName = info.SampleName;
                sample.AcqDateTime = info.AcqDateTime;
                sample.Instrument = info.Instrument;
                sample.InstrumentSerialNumber = info.InstrumentSerialNumber;
                sample.ColumnPhase = info.ColumnPhase;
                sample.Dilution = info.Dilution ?? 1;
                sample.Comment = info.Comment;
                sample.SampleGroup = info.SampleGroup;

                sample.AddChromatogram(new Chromatogram(sample, ChromatogramType.TotalIonChromatogram) { ChromatogramPoints = tic });
                if (fid != null)
                    sample.AddChromatogram(new Chromatogram(sample, ChromatogramType.FlameIonizationDetector) { ChromatogramPoints = fid });
            }
            catch
            {
                sample.Delete();
                throw;
            }
        }
    }
}
