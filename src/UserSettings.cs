using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;

namespace UnknownProcessor
{
    /// <summary>
    /// The user's choices in the windows, kept between runs.
    /// </summary>
    public class UserSettings
    {
        public string DataPath { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        public string BatchName { get; set; } = string.Empty;

        /// <summary>
        /// Full names of the most recently opened batch files, newest first.
        /// </summary>
        public List<string> MostRecentBatch { get; set; } = new List<string>();

        public string MergePath { get; set; }

        public int FormSettingsTreeWidth { get; set; } = 191;

        public int FormHitGridHeight { get; set; } = 335;

        public int SpectrumFixedScaleMin { get; set; } = 40;

        public int SpectrumFixedScaleMax { get; set; } = 500;

        public bool SpectrumFixedScale { get; set; }

        public bool HitReviewSkipExcluded { get; set; }

        public int FormRiCalGridWidth { get; set; } = 434;

        public double RiCalibrationRtWindow { get; set; } = 0.2;

        public LineupHeatMapField LineupHeatMapField { get; set; } = LineupHeatMapField.None;

        public int FormLineupGridSampleColumnWidth { get; set; } = 80;

        public bool PeakDetailAutoYZoom { get; set; } = true;

        public bool PeakDetailAutoSynchronize { get; set; } = true;

        public bool PeakDetailShowReference { get; set; }

        public bool PeakDetailAutoSearch { get; set; }

        public bool PeakDetailShowLibrarySpectrum { get; set; } = true;

        public int PeakDetailLibraryResultPanelWidth { get; set; } = 330;

        public int PeakDetailVisiblePaneCount { get; set; } = 3;

        public int PeakDetailLibrarySpectrumHeight { get; set; } = 100;

        public bool ChromatogramAutoYZoom { get; set; } = true;

        public bool PeakLabelName { get; set; } = true;

        public PeakLabels PeakLabel { get; set; } = PeakLabels.Rt;

        public int PeakLabelRotation { get; set; }

        public bool ChromatogramQuantNotFoundPeaks { get; set; }

        public bool ChromatogramReviewState { get; set; }

        public bool ChromatogramSelectionBoxForAll { get; set; }

        public bool ChromatogramOverlayReferenceSampleSignal { get; set; }

        public bool ChromatogramDisplayFid { get; set; } = true;

        public bool ChromatogramDisplayFidAlign { get; set; }

        public bool ChromatogramDisplayTic { get; set; } = true;

        public bool ChromatogramShowNoiseRegions { get; set; }

        /// <summary>
        /// Panes shown at a time in the chromatogram window, 1 to 10.
        /// </summary>
        public int VisiblePaneCount { get; set; } = 3;

        public double ZoomXStart { get; set; }

        public double ZoomXWidth { get; set; }

        public FormRectangles FormRectangles { get; set; } = new FormRectangles();
    }

    /// <summary>
    /// The value shown beside each peak of the chromatogram, besides its name.
    /// </summary>
    public enum PeakLabels
    {
        None,
        Rt,
        Ri,
        Area,
        Height,
        Amount,
        Match
    }

    /// <summary>
    /// The value the lineup table's heat map colours by; the order is that of its combo box.
    /// </summary>
    public enum LineupHeatMapField
    {
        None,
        MaxArea,
        FidArea,
        Amount,
        Match,
        BatchMatch
    }

    /// <summary>
    /// Window bounds per screen setup (total screen pixels) and form type, so each monitor
    /// arrangement keeps its own window layout.
    /// </summary>
    public class FormRectangles : List<FormRectangle>
    {
        public Rectangle? Get(long totalScreenPixels, Type formType)
        {
            return this.FirstOrDefault(r => r.Key == Key(totalScreenPixels, formType))?.Bounds;
        }

        public void Set(long totalScreenPixels, Type formType, Rectangle bounds)
        {
            var key = Key(totalScreenPixels, formType);
            var rectangle = this.FirstOrDefault(r => r.Key == key);
            if (rectangle == null)
                Add(new FormRectangle { Key = key, Bounds = bounds });
            else
                rectangle.Bounds = bounds;
        }

        private static string Key(long totalScreenPixels, Type formType) => totalScreenPixels + " " + formType.FullName;
    }

    public class FormRectangle
    {
        public string Key { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        [XmlIgnore]
        public Rectangle Bounds
        {
            get => new Rectangle(X, Y, Width, Height);
            set
            {
                X = value.X;
                Y = value.Y;
                Width = value.Width;
                Height = value.Height;
            }
        }
    }
}
