using System.Collections.Generic;
using System.Linq;
using RawData;

namespace UnknownProcessor
{
    public partial class DataFile
    {
        public SampleInformation ReadSampleInformation() => new RawDataFolder(FullDotDFileName).ReadSampleInformation();

        public List<MsScan> ReadMsScans() => new RawDataFolder(FullDotDFileName).ReadMsScans();

        /// <summary>
        /// The TIC (sum of each scan's abundances) or the FID signal; null when the data file has
        /// no signal of that type.
        /// </summary>
        public ChromatogramPoints ReadChromatogramPoints(ChromatogramType type)
        {
            var folder = new RawDataFolder(FullDotDFileName);
            if (type == ChromatogramType.TotalIonChromatogram)
                return new ChromatogramPoints(folder.ReadMsScans().Select(s => new DataPoint(s.RetentionTime, s.TotalIon)));
            if (type == ChromatogramType.FlameIonizationDetector && folder.HasFid)
                return new ChromatogramPoints(folder.ReadFid().Select(p => new DataPoint(p.RetentionTime, p.Value)));
            return null;
        }
    }
}
