/*
 * Defines one row of lineup settings and the file-backed list that holds the rows. The Liner takes
 * the enabled rows in list order as successive passes, and uses the first row's RI window when
 * naming lineups from well-known compounds.
 */
using AppSettingsCore;
using UnknownProcessor.Grid;

namespace UnknownProcessor
{
    /// <summary>
    /// One row of the lineup parameters list (the method's lineup display settings are another
    /// type).
    /// </summary>
    public class LineupParameters : FileListItem
    {
        private bool _enabled = true;
        private string _name;
        /// <summary>
        /// A lead fits a lineup when their RIs differ by at most this. At zero or below, the RT
        /// window is used instead.
        /// </summary>
        private double _riWindow = 10;
        /// <summary>
        /// When both windows are zero or below, this row places no peak at all.
        /// </summary>
        private double _rtWindow = 0.05;
        /// <summary>
        /// This is compared with the spectral match factor only when both the lead and the lineup
        /// have a spectrum.
        /// </summary>
        private int _minMatch = 700;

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

        [GridColumn("RI window")]
        public double RiWindow
        {
            get => _riWindow;
            set => Set(ref _riWindow, value);
        }

        [GridColumn("RT window")]
        public double RtWindow
        {
            get => _rtWindow;
            set => Set(ref _rtWindow, value);
        }

        [GridColumn("Min. match")]
        public int MinMatch
        {
            get => _minMatch;
            set => Set(ref _minMatch, value);
        }
    }

    public class LineupParametersList : FileList<LineupParametersList, LineupParameters>
    {
        protected override string FileName => AppPaths.LineupParametersListFileName;
    }
}
