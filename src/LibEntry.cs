namespace UnknownProcessor
{
    /// <summary>
    /// A compound of a spectral library.
    /// </summary>
    public class LibEntry
    {
        private SpectrumPoints _spectrumPoints;

        public string Name { get; set; }

        public string Cas { get; set; }

        public string Formula { get; set; }

        /// <summary>
        /// Retention index; 0 when the library gives none.
        /// </summary>
        public double Ri { get; set; }

        public double Bp { get; set; } = Hit.Missing;

        public double Mp { get; set; } = Hit.Missing;

        /// <summary>
        /// The library file the entry comes from, and that library's priority (lower first).
        /// </summary>
        public string Library { get; set; }

        public int LibraryPriority { get; set; }

        /// <summary>
        /// The spectrum as kept by the library (see SpectrumPoints for the encoding); decoded on
        /// first use.
        /// </summary>
        public string SpectrumBase64 { get; set; }

        public SpectrumPoints SpectrumPoints
        {
            get => _spectrumPoints ?? (_spectrumPoints = new SpectrumPoints(SpectrumBase64));
            set
            {
                _spectrumPoints = value;
                SpectrumBase64 = value?.ToBase64();
            }
        }
    }
}
