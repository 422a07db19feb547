using System;
using System.Collections.Generic;
using System.Linq;

namespace UnknownProcessor
{
    /// <summary>
    /// A mass spectrum: X is m/z, Y the abundance. As text it is base64 of (m/z, abundance)
    /// pairs of little-endian 32-bit floats.
    /// </summary>
    public class SpectrumPoints
    {
        /// <summary>
        /// Abundance of the base peak in NormPoints.
        /// </summary>
        public const double NormMax = 999;

        private List<DataPoint> _normPoints;

        public SpectrumPoints(IEnumerable<DataPoint> points)
        {
            Points = points.OrderBy(p => p.X).ToList();
        }

        public SpectrumPoints(string base64)
        {
            Points = new List<DataPoint>();
            if (string.IsNullOrEmpty(base64))
                return;
            var bytes = Convert.FromBase64String(base64);
            for (var i = 0; i + 8 <= bytes.Length; i += 8)
                Points.Add(new DataPoint(BitConverter.ToSingle(bytes, i), BitConverter.ToSingle(bytes, i + 4)));
        }

        public List<DataPoint> Points { get; }

        public IEnumerable<DataPoint> NormPoints
        {
            get
            {
                if (_normPoints != null)
                    return _normPoints;
                var max = Points.Count > 0 ? Points.Max(p => p.Y) : 0;
                _normPoints = max > 0 ? Points.Select(p => new DataPoint(p.X, p.Y / max * NormMax)).ToList() : new List<DataPoint>();
                return _normPoints;
            }
        }

        public bool HasData() => Points.Any(p => p.Y > 0);

        public string ToBase64()
        {
            var bytes = new byte[Points.Count * 8];
            for (var i = 0; i < Points.Count; i++)
            {
                BitConverter.GetBytes((float)Points[i].X).CopyTo(bytes, i * 8);
                BitConverter.GetBytes((float)Points[i].Y).CopyTo(bytes, i * 8 + 4);
            }
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Similarity of two spectra from 0 to 999: the squared cosine of the square roots of the
        /// abundances, taken at whole m/z.
        /// </summary>
        public int MatchFactor(SpectrumPoints other)
        {
            if (other == null)
                return 0;
            Dictionary<int, double> Weights(SpectrumPoints s) =>
                s.Points.Where(p => p.Y > 0).GroupBy(p => (int)Math.Round(p.X)).ToDictionary(g => g.Key, g => Math.Sqrt(g.Sum(p => p.Y)));
            var a = Weights(this);
            var b = Weights(other);
            var aa = a.Values.Sum(w => w * w);
            var bb = b.Values.Sum(w => w * w);
            if (aa <= 0 || bb <= 0)
                return 0;
            var ab = a.Sum(kv => b.TryGetValue(kv.Key, out var w) ? kv.Value * w : 0);
            return (int)Math.Round(999 * ab * ab / (aa * bb));
        }
    }
}
