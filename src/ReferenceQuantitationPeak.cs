namespace UnknownProcessor
{
    /// <summary>
    /// Column keys of the peak table's comparison with the reference sample.
    /// </summary>
    public static class ReferenceQuantitationPeak
    {
        public const string ReferencePercentDifferenceField = nameof(Peak.ReferencePercentDifference);
        public const string ReferenceFactorDifferenceField = nameof(Peak.ReferenceFactorDifference);
    }
}
