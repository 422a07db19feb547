using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace UnknownProcessor
{
    /// <summary>
    /// One detector signal of a sample (TIC or FID) with its peaks.
    /// </summary>
    public partial class Chromatogram : Item
    {
        private static int _pointCacheGeneration;
        private ChromatogramPoints _points;
        private int _pointsGeneration;

        public Chromatogram(Sample sample, ChromatogramType chromatogramType)
        {
            Sample = sample;
            ChromatogramType = chromatogramType;
        }

        public static IEnumerable<ChromatogramType> ChromatogramTypes => Enum.GetValues(typeof(ChromatogramType)).Cast<ChromatogramType>();

        /// <summary>
        /// Reads the signal of a chromatogram from its data file, when the signal is asked for
        /// after ClearPointCache or after the batch was read from file.
        /// </summary>
        public static Func<Chromatogram, ChromatogramPoints> PointLoader { get; set; }

        public Sample Sample { get; }

        public ChromatogramType ChromatogramType { get; }

        public List<Peak> Peaks { get; } = new List<Peak>();

        public Color Color => ChromatogramType == ChromatogramType.FlameIonizationDetector ? Color.Blue : Color.Black;

        /// <summary>
        /// Stays the same when the batch is read again (undo), unlike the object.
        /// </summary>
        public string Key => $"{Sample?.FullFileName}|{ChromatogramType}";

        public RiCalPoints RiCalPoints => ChromatogramType == ChromatogramType.FlameIonizationDetector ? Sample.RiCal.CalPointsFid : Sample.RiCal.CalPointsMs;

        public double Noise { get; set; }

        /// <summary>
        /// The signal, loaded again through PointLoader after the cache was cleared.
        /// </summary>
        public ChromatogramPoints ChromatogramPoints
        {
            get
            {
                if ((_points == null || _pointsGeneration != _pointCacheGeneration) && PointLoader != null)
                    ChromatogramPoints = PointLoader(this);
                return _points ?? (_points = new ChromatogramPoints(Enumerable.Empty<DataPoint>()));
            }
            set
            {
                _points = value;
                _pointsGeneration = _pointCacheGeneration;
            }
        }

        public static void ClearPointCache()
        {
            _pointCacheGeneration++;
        }

        public bool HasData() => ChromatogramPoints.DataPoints.Count > 0;

        /// <summary>
        /// Adds a new peak to the chromatogram and the batch, in a correlate of its own until the
        /// sample's peaks are correlated.
        /// </summary>
        public void AddPeak(Peak peak)
        {
            lock (Peaks)
            {
                Peaks.Add(peak);
            }
            if (peak.Correlate == null)
            {
                var correlate = new Correlate(new[] { peak });
                lock (Sample.Correlates)
                {
                    correlate.PrimaryIndex = Sample.Correlates.Select(c => c.PrimaryIndex).DefaultIfEmpty(0).Max() + 1;
                    Sample.Correlates.Add(correlate);
                }
            }
            Sample?.Batch?.PeakList.AddItem(peak);
        }

        public void ClearPeaks()
        {
            foreach (var peak in Peaks.ToList())
                peak.Delete();
        }

        /// <summary>
        /// Sorts the peaks by retention time and links each to its neighbours.
        /// </summary>
        public void RereferencePreviousAndNext()
        {
            Peaks.Sort((a, b) => a.Rt.CompareTo(b.Rt));
            for (var i = 0; i < Peaks.Count; i++)
            {
                Peaks[i].Previous = i > 0 ? Peaks[i - 1] : null;
                Peaks[i].Next = i < Peaks.Count - 1 ? Peaks[i + 1] : null;
            }
        }

        public void Delete()
        {
            ClearPeaks();
            if (Sample != null && Sample.GetChromatogram(ChromatogramType) == this)
                Sample.Chromatograms.Remove(ChromatogramType);
            Sample?.Batch?.ChromatogramList.RemoveItem(this);
        }
    }

    /// <summary>
    /// The signal of a chromatogram: X is the retention time in minutes, Y the intensity.
    /// </summary>
    public class ChromatogramPoints
    {
        public ChromatogramPoints(IEnumerable<DataPoint> dataPoints)
        {
            DataPoints = dataPoints.ToList();
        }

        public List<DataPoint> DataPoints { get; }
    }
}
