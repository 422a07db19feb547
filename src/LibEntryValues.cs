/*
 * Wraps a library entry and match from a scan search in the same column captions and formats as
 * Hit, so both fill a Grid alike, but an absent RI here is null rather than NaN. Peak RT and RI
 * stay 0 until CalculateMatch sets them, so until then RiDelta is null and RiMatch equals Match.
 */
using System;
using UnknownProcessor.Grid;

namespace UnknownProcessor
{
    /// <summary>
    /// One library search result for a scan (FormSpectrum), with the same columns as a hit.
    /// </summary>
    public class LibEntryValues
    {
        /// <summary>
        /// Every column getter reads this directly, so the constructor needs a non-null entry.
        /// </summary>
        private readonly LibEntry _libEntry;

        public LibEntryValues(LibEntry libEntry, int match)
        {
            _libEntry = libEntry;
            Match = match;
        }

        [GridColumn("Name")]
        public string CompoundName => _libEntry.Name;

        [GridColumn("CAS")]
        public string Cas => _libEntry.Cas;

        [GridColumn("Match")]
        public int Match { get; }

        /// <summary>
        /// A null delta becomes NaN, which CalculateRiMatch treats as no difference, so Match comes
        /// back unchanged.
        /// </summary>
        [GridColumn("RI match"), GridToolTip("Match lowered by the retention index difference")]
        public int RiMatch => Hit.CalculateRiMatch(Match, RiDelta ?? double.NaN);

        [GridColumn("Lib RI"), GridToolTip("Library retention index"), GridFormat("0")]
        public double LibRi => _libEntry.Ri;

        [GridColumn("Peak RI"), GridFormat("0")]
        public double PeakRi { get; private set; }

        [GridColumn("Peak RT"), GridFormat("0.000")]
        public double PeakRt { get; private set; }

        [GridColumn("RI Δ"), GridFormat("0")]
        public double? RiDelta => LibRi > 1.1 && PeakRi > 1.1 ? PeakRi - LibRi : (double?)null;

        [GridColumn("|RI Δ|"), GridFormat("0")]
        public double? RiDeltaAbs => RiDelta.HasValue ? Math.Abs(RiDelta.Value) : (double?)null;

        [GridColumn("Bp"), GridToolTip("Boiling point"), GridFormat("0")]
        public double Bp => _libEntry.Bp;

        [GridColumn("Mp"), GridToolTip("Melting point"), GridFormat("0")]
        public double Mp => _libEntry.Mp;

        [GridColumn("Formula")]
        public string Formula => _libEntry.Formula;

        /// <summary>
        /// Always 0, which keeps the column set aligned with Hit's.
        /// </summary>
        [GridColumn("Corr")]
        public int CorrelationRelation => 0;

        public string SpectrumBase64 => _libEntry.SpectrumBase64;

        public LibEntry LibEntry => _libEntry;

        /// <summary>
        /// Takes the scan's retention time and index, from which the RI columns follow.
        /// </summary>
        public void CalculateMatch(double rt, double ri)
        {
            PeakRt = rt;
            PeakRi = ri;
        }
    }
}
