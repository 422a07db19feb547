using UnknownProcessor.Grid;

namespace UnknownProcessor
{
    /// <summary>
    /// The detector of a chromatogram. The FID ranks above the TIC: where a lineup has both for
    /// one sample, the FID peak is shown (FormLineup.GetPeak).
    /// </summary>
    public enum ChromatogramType
    {
        TotalIonChromatogram,
        FlameIonizationDetector
    }

    public enum ReviewStatus
    {
        [GridEnumColor("White")]
        None,

        [GridEnumColor("Red")]
        Unknown,

        [GridEnumColor("Yellow")]
        Tentative,

        [GridEnumColor("LightGreen")]
        Approved,

        [GridEnumColor("Green")]
        FullyApproved
    }

    public enum ReportCalculation
    {
        [GridEnumColor("LightGray")]
        Exclude = 0,

        [GridEnumColor("White")]
        Report,

        [GridEnumColor("Orange")]
        Highlight
    }
}
