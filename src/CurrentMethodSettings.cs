using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace UnknownProcessor
{
    /// <summary>
    /// Settings of the current method; stored in the method folder, so saving and loading a method
    /// carries them (with the grid layouts of the windows).
    /// </summary>
    public class CurrentMethodSettings
    {
        public string MethodName { get; set; } = "Default";

        public string AcqMethodWithRiCal { get; set; } = string.Empty;

        public string ReportTemplateFileName { get; set; } = string.Empty;

        public bool IncludeSpectrumPdfReport { get; set; }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public LoadSampleActionsSettings LoadSampleActions { get; set; } = new LoadSampleActionsSettings();

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public SignalNoiseSettings SignalNoise { get; set; } = new SignalNoiseSettings();

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public SpectrumExtractionSettings SpectrumExtraction { get; set; } = new SpectrumExtractionSettings();

        /// <summary>
        /// How the lineup table shows its cells; not the lineup parameters list of the method.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public LineupDisplayParameters LineupParameters { get; set; } = new LineupDisplayParameters();

        [Browsable(false)]
        public GridLayouts GridLayouts { get; set; } = new GridLayouts();
    }

    /// <summary>
    /// How far the analysis of added samples goes; each step includes the ones before it.
    /// </summary>
    public enum LoadSampleActionsCalculationAction
    {
        None,
        Integrate,
        Deconvolute,
        SearchLibraries,
        Lineup
    }

    public class LoadSampleActionsSettings
    {
        /// <summary>
        /// Take the results stored with a data file instead of analysing it again.
        /// </summary>
        public bool LoadResult { get; set; } = true;

        /// <summary>
        /// Store the results with each data file.
        /// </summary>
        public bool SaveResult { get; set; } = true;

        public LoadSampleActionsCalculationAction AnalysisActions { get; set; } = LoadSampleActionsCalculationAction.SearchLibraries;
    }

    public class SignalNoiseSettings
    {
        /// <summary>
        /// Measure the chromatogram noise of each added sample.
        /// </summary>
        public bool ChromatogramAutomation { get; set; } = true;
    }

    public class SpectrumExtractionSettings
    {
        public bool AutomaticLibrarySearch { get; set; } = true;

        public bool AutomaticLineup { get; set; } = true;
    }

    public class LineupDisplayParameters
    {
        public bool ShowUnidentified { get; set; } = true;

        public bool ShowSampleGroupAmountAverage { get; set; }

        public bool ShowReferenceFactorDifference { get; set; }

        /// <summary>
        /// Limits of the difference to the reference sample's response factor, in percent.
        /// </summary>
        public int ReferenceFactorDifferenceWarning { get; set; } = 10;

        public int ReferenceFactorDifferenceError { get; set; } = 20;
    }

    /// <summary>
    /// Grid layouts (iGrid layout text) keyed by form type and grid name.
    /// </summary>
    public class GridLayouts : List<GridLayout>
    {
        public string Get(string key) => this.FirstOrDefault(l => l.Key == key)?.Text;

        public void Set(string key, string text)
        {
            var layout = this.FirstOrDefault(l => l.Key == key);
            if (layout == null)
                Add(new GridLayout { Key = key, Text = text });
            else
                layout.Text = text;
        }
    }

    public class GridLayout
    {
        public string Key { get; set; }

        public string Text { get; set; }
    }
}
