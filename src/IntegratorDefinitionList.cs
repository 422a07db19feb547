/*
 * Defines the editable integrator settings rows and the file-backed list that holds them. Each
 * property has a setter and no GridReadOnly, so every column is editable in a Grid, whose edits
 * reach these setters, and each setter passes its backing field to the base class's Set. The field
 * initialisers are the values a new row starts with.
 */
using AppSettingsCore;
using UnknownProcessor.Grid;

namespace UnknownProcessor
{
    /// <summary>
    /// Its values fill the Algorithm column, where Grid takes the cell type from the property type.
    /// </summary>
    public enum IntegratorAlgorithm
    {
        Mhql,
        Simple
    }

    public class IntegratorDefinition : FileListItem
    {
        /// <summary>
        /// New definitions start enabled, on the total ion chromatogram, with the Mhql algorithm.
        /// </summary>
        private bool _enabled = true;
        private string _name;
        private ChromatogramType _chromatogramType = ChromatogramType.TotalIonChromatogram;
        private IntegratorAlgorithm _algorithm = IntegratorAlgorithm.Mhql;
        /// <summary>
        /// Threshold 1 and peak width 0.05 are starting values; area reject starts at 0 because its
        /// field has no initialiser.
        /// </summary>
        private double _threshold = 1;
        private double _peakWidth = 0.05;
        private double _areaReject;
        /// <summary>
        /// Merging adjacent peaks starts off while its valley percent already holds 50, and
        /// following the baseline starts on.
        /// </summary>
        private bool _enableMergeAdjacentPeak;
        private double _mergeAdjacentPeakValleyPercent = 50;
        private bool _enableFollowBaseline = true;
        /// <summary>
        /// Both weights and the Gaussian shape start at 1.
        /// </summary>
        private double _negativeWeight = 1;
        private double _noiseWeight = 1;
        private double _gaussianShape = 1;
        /// <summary>
        /// Filter width 5 and one cycle are the starting values; these two properties are int, so
        /// Grid uses int as their cell type.
        /// </summary>
        private int _filterWidth = 5;
        private int _filterCycles = 1;

        [GridColumn("Enabled")]
        public bool Enabled
        {
            get => _enabled;
            set => Set(ref _enabled, value);
        }

        [GridColumn("Name")]
        public string Name
        {
            get => _name;
            set => Set(ref _name, value);
        }

        [GridColumn("Chromatogram")]
        public ChromatogramType ChromatogramType
        {
            get => _chromatogramType;
            set => Set(ref _chromatogramType, value);
        }

        [GridColumn("Algorithm")]
        public IntegratorAlgorithm Algorithm
        {
            get => _algorithm;
            set => Set(ref _algorithm, value);
        }

        [GridColumn("Threshold")]
        public double Threshold
        {
            get => _threshold;
            set => Set(ref _threshold, value);
        }

        [GridColumn("Peak width")]
        public double PeakWidth
        {
            get => _peakWidth;
            set => Set(ref _peakWidth, value);
        }

        [GridColumn("Area reject")]
        public double AreaReject
        {
            get => _areaReject;
            set => Set(ref _areaReject, value);
        }

        [GridColumn("Merge adjacent peaks")]
        public bool EnableMergeAdjacentPeak
        {
            get => _enableMergeAdjacentPeak;
            set => Set(ref _enableMergeAdjacentPeak, value);
        }

        [GridColumn("Merge valley %")]
        public double MergeAdjacentPeakValleyPercent
        {
            get => _mergeAdjacentPeakValleyPercent;
            set => Set(ref _mergeAdjacentPeakValleyPercent, value);
        }

        [GridColumn("Follow baseline")]
        public bool EnableFollowBaseline
        {
            get => _enableFollowBaseline;
            set => Set(ref _enableFollowBaseline, value);
        }

        [GridColumn("Negative weight")]
        public double NegativeWeight
        {
            get => _negativeWeight;
            set => Set(ref _negativeWeight, value);
        }

        [GridColumn("Noise weight")]
        public double NoiseWeight
        {
            get => _noiseWeight;
            set => Set(ref _noiseWeight, value);
        }

        [GridColumn("Gaussian shape")]
        public double GaussianShape
        {
            get => _gaussianShape;
            set => Set(ref _gaussianShape, value);
        }

        [GridColumn("Filter width")]
        public int FilterWidth
        {
            get => _filterWidth;
            set => Set(ref _filterWidth, value);
        }

        [GridColumn("Filter cycles")]
        public int FilterCycles
        {
            get => _filterCycles;
            set => Set(ref _filterCycles, value);
        }
    }

    /// <summary>
    /// All list behaviour comes from the FileList base; this class only names its file through
    /// AppPaths.
    /// </summary>
    public class IntegratorDefinitionList : FileList<IntegratorDefinitionList, IntegratorDefinition>
    {
        protected override string FileName => AppPaths.IntegratorParameterListFileName;
    }
}
