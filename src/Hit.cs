/*
 * Pairs a peak with a library entry and its match score, exposing as grid columns values read
 * through both on each access; a null peak or entry gives null text, 0, or Missing for Bp and Mp
 * instead of throwing. RiDelta feeds RiDeltaAbs and RiMatch, which in turn feeds PriorityAndMatch.
 */
using System;
using System.Drawing;
using System.IO;
using UnknownProcessor.Grid;

namespace UnknownProcessor
{
    /// <summary>
    /// A library entry found for a peak's spectrum, with its match.
    /// </summary>
    public partial class Hit : Item
    {
        public const string RiField = "Ri";
        /// <summary>
        /// nameof keeps these equal to the property names, which Grid.SetupColumns uses as column
        /// keys.
        /// </summary>
        public const string RiDeltaField = nameof(RiDelta);
        public const string RiDeltaAbsField = nameof(RiDeltaAbs);
        public const string RiMatchField = nameof(RiMatch);
        public const string MatchField = nameof(Match);
        public const string CasField = nameof(Cas);

        /// <summary>
        /// Bp and Mp of an entry that has none.
        /// </summary>
        public const double Missing = -300;

        /// <summary>
        /// Match is fixed at creation; the peak and entry may be null, since every getter reaches
        /// them with null-conditional access.
        /// </summary>
        public Hit(Peak peak, LibEntry libEntry, int match)
        {
            Peak = peak;
            LibEntry = libEntry;
            Match = match;
        }

        [GridColumn("Name")]
        public string Name => LibEntry?.Name;

        [GridColumn("CAS")]
        public string Cas => LibEntry?.Cas;

        [GridColumn("Match")]
        public int Match { get; }

        /// <summary>
        /// Recomputed from RiDelta on each read: match 900 with RiDelta -12.4 rounds to 12 and
        /// gives 888, and the result never drops below 0.
        /// </summary>
        [GridColumn("RI match"), GridToolTip("Match lowered by the retention index difference")]
        public int RiMatch => CalculateRiMatch(Match, RiDelta);

        [GridColumn("Lib RI"), GridToolTip("Library retention index"), GridFormat("0")]
        public double LibRi => LibEntry?.Ri ?? 0;

        [GridColumn("Peak RI"), GridFormat("0")]
        public double PeakRi => Peak?.Ri ?? 0;

        [GridColumn("Peak RT"), GridFormat("0.000")]
        public double PeakRt => Peak?.Rt ?? 0;

        /// <summary>
        /// An RI of 1.1 or less, such as the 0 a library gives when it has none, counts as absent
        /// and yields NaN, which carries into RiDeltaAbs and leaves RiMatch equal to Match; peak
        /// 1210 against library 1198 gives 12.
        /// </summary>
        [GridColumn("RI Δ"), GridFormat("0")]
        public double RiDelta => LibRi > 1.1 && PeakRi > 1.1 ? PeakRi - LibRi : double.NaN;

        [GridColumn("|RI Δ|"), GridFormat("0")]
        public double RiDeltaAbs => Math.Abs(RiDelta);

        [GridColumn("Bp"), GridToolTip("Boiling point"), GridFormat("0")]
        public double Bp => LibEntry?.Bp ?? Missing;

        [GridColumn("Mp"), GridToolTip("Melting point"), GridFormat("0")]
        public double Mp => LibEntry?.Mp ?? Missing;

        [GridColumn("Formula")]
        public string Formula => LibEntry?.Formula;

        /// <summary>
        /// Stripping the extension twice drops two suffixes, so main.lib.gz becomes main; a null
        /// library gives an empty string.
        /// </summary>
        [GridColumn("Library")]
        public string Library => Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(LibEntry?.Library ?? ""));

        [GridColumn("Corr"), GridToolTip("Correlate of the peak")]
        public int CorrelationRelation => Peak?.CorrelateIndex ?? 0;

        public Peak Peak { get; }

        public LibEntry LibEntry { get; }

        public SpectrumPoints SpectrumPoints => LibEntry?.SpectrumPoints;

        /// <summary>
        /// Orders by library priority (a lower number first), then by the match lowered by the
        /// retention index difference.
        /// </summary>
        public int PriorityAndMatch => -(LibEntry?.LibraryPriority ?? 0) * 10000 + RiMatch;

        /// <summary>
        /// The match less one point per retention index unit of difference; the match itself
        /// when there is no difference to take.
        /// </summary>
        public static int CalculateRiMatch(int match, double riDelta) =>
            double.IsNaN(riDelta) ? match : Math.Max(0, match - (int)Math.Round(Math.Abs(riDelta)));

        /// <summary>
        /// Bands the absolute difference, so -12 and 12 both give yellow: up to 5 is lime, up to 15
        /// yellow, up to 30 orange, anything beyond red.
        /// </summary>
        public static Color GetRiDeltaColor(int riDelta)
        {
            var d = Math.Abs(riDelta);
            if (d <= 5)
                return Color.Lime;
            if (d <= 15)
                return Color.Yellow;
            return d <= 30 ? Color.Orange : Color.Red;
        }

        /// <summary>
        /// Bands by lower bounds: 900 and up is lime, 800 to 899 yellow, 700 to 799 orange, below
        /// that red.
        /// </summary>
        public static Color GetMatchColor(int match)
        {
            if (match >= 900)
                return Color.Lime;
            if (match >= 800)
                return Color.Yellow;
            return match >= 700 ? Color.Orange : Color.Red;
        }
    }
}
