/*
 * Plain settings objects with their defaults. CommonSettings builds each sub-object when it is
 * made, so a new instance already holds a full set of values. The Description texts are the help
 * lines a property grid shows. ExpandableObjectConverter lets a nested object open in place, and
 * its ToString gives the one-line summary shown while it is closed. ChromPlot reads ZoomSettings
 * when it fits the intensity axis to the signal.
 */
using System;
using System.ComponentModel;
using System.IO;
using AppSettingsCore;

namespace UnknownProcessor
{
    /// <summary>
    /// Settings of the whole installation. The sub-objects are the pages of Tools > Settings, where a
    /// property grid edits them in place.
    /// </summary>
    public class CommonSettings
    {
        /// <summary>
        /// AppPaths.DataPath is read when the settings object is made, so the default folder
        /// follows the data path in effect at that moment.
        /// </summary>
        public string LicenseFolder { get; set; } = Path.Combine(AppPaths.DataPath, "License");

        /// <summary>
        /// Start of the trial period; set on the first start.
        /// </summary>
        public DateTime FirstUseDate { get; set; }

        /// <summary>
        /// Each sub-object starts as a new instance, so readers such as ChromPlot can go through
        /// the chain without null checks, as long as no setter is given null.
        /// </summary>
        public ComputingSettings ComputingSettings { get; set; } = new ComputingSettings();

        public UserInterfaceSettings UserInterfaceSettings { get; set; } = new UserInterfaceSettings();

        public LoadMethodItemsSettings LoadMethodItems { get; set; } = new LoadMethodItemsSettings();

        public ZoomSettings ZoomSettings { get; set; } = new ZoomSettings();

        public SampleSettings SampleSettings { get; set; } = new SampleSettings();

        public UrlTemplateSettings UrlTemplateSettings { get; set; } = new UrlTemplateSettings();
    }

    public class ComputingSettings
    {
        /// <summary>
        /// The default of 3000 means writing to the undo store waits three seconds after a change.
        /// </summary>
        [Description("Milliseconds after a change of the batch before it is written to the undo store.")]
        public int UndoDelayTime { get; set; } = 3000;

        [Description("Write changes of the table values to the undo store.")]
        public bool UndoTableValues { get; set; } = true;

        [Description("Write changes made in the chromatogram window to the undo store.")]
        public bool UndoChromatogramWindow { get; set; } = true;

        [Description("Load the spectral libraries when the program starts.")]
        public bool PreloadLibraries { get; set; }

        [Description("The NIST MS Search program (nistms$.exe) that the hit review's NIST Search button hands the peak's spectrum to; empty when there is none.")]
        public string NistSearchProgram { get; set; } = "";

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ParallelSettings ParallelOptions { get; set; } = new ParallelSettings();
    }

    public class ParallelSettings
    {
        /// <summary>
        /// Environment.ProcessorCount is read when the object is made, so the default equals the
        /// core count of the machine that creates it.
        /// </summary>
        [Description("Samples analysed at the same time.")]
        public int MaxDegreeOfParallelism { get; set; } = Environment.ProcessorCount;

        /// <summary>
        /// ExpandableObjectConverter shows this text on the closed grid row, so the row reads as
        /// the number itself.
        /// </summary>
        public override string ToString() => MaxDegreeOfParallelism.ToString();
    }

    public class UserInterfaceSettings
    {
        [Description("Show the batch selection dialog when the program starts.")]
        public bool ShowSelectBatchDialogAtLaunch { get; set; }

        [Description("Show peaks without a name in the peak table.")]
        public bool PeakShowUnidentified { get; set; } = true;
    }

    /// <summary>
    /// The items taken over when a stored method is loaded.
    /// </summary>
    public class LoadMethodItemsSettings
    {
        public bool GeneralParameters { get; set; } = true;

        public bool RiCalibration { get; set; } = true;

        public bool IntegrationParameters { get; set; } = true;

        public bool Librarylist { get; set; } = true;

        public bool LineupParameters { get; set; } = true;

        public bool WellknownCompounds { get; set; } = true;

        public bool WellknownGroups { get; set; } = true;
    }

    public class ZoomSettings
    {
        /// <summary>
        /// ChromPlot uses this range for FID panes and TicZoomRange for every other chromatogram
        /// type.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ZoomRangeSettings FidZoomRange { get; set; } = new ZoomRangeSettings();

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ZoomRangeSettings TicZoomRange { get; set; } = new ZoomRangeSettings();
    }

    public class ZoomRangeSettings
    {
        /// <summary>
        /// ChromPlot takes the larger of the highest point in the shown range and MinimumY, then
        /// multiplies it by 1.1. For example, a flat stretch peaking at 0.2 gets an axis top of
        /// max(0.2, 1) × 1.1 = 1.1. A stretch peaking at 500 gets 550.
        /// </summary>
        [Description("The smallest top of the intensity axis when it is fitted to the signal, so the noise of a flat stretch is not blown up to full height.")]
        public double MinimumY { get; set; } = 1;

        /// <summary>
        /// This is the summary shown while the nested object is closed in the grid.
        /// </summary>
        public override string ToString() => $"Minimum Y {MinimumY}";
    }

    public class SampleSettings
    {
        [Description("Retention-index distance within which a TIC and an FID peak of a sample are taken for one compound, when both signals are calibrated.")]
        public double CorrelateRiWindow { get; set; } = 10;

        [Description("Retention-time distance in minutes within which a TIC and an FID peak of a sample are taken for one compound, without calibration.")]
        public double CorrelateRtWindow { get; set; } = 0.1;
    }

    public class UrlTemplateSettings
    {
        [Description("Web address opened for a CAS number; {0} is replaced by the number.")]
        public string Cas { get; set; } = "https://webbook.nist.gov/cgi/cbook.cgi?ID={0}";
    }
}
