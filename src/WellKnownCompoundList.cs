/*
 * Defines a list of compounds, each with an enabled flag, a name, a CAS number and a retention
 * index, kept in the file named by AppPaths.WellKnownCompoundsFileName through the generic
 * FileList base. Every setter hands its backing field to the inherited Set instead of assigning
 * it.
 */
using AppSettingsCore;
using UnknownProcessor.Grid;

namespace UnknownProcessor
{
    public class WellKnownCompound : FileListItem
    {
        /// <summary>
        /// A new compound starts enabled, with name and CAS null and RI zero.
        /// </summary>
        private bool _enabled = true;
        private string _name;
        private string _cas;
        private double _ri;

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

        [GridColumn("CAS")]
        public string Cas
        {
            get => _cas;
            set => Set(ref _cas, value);
        }

        [GridColumn("RI")]
        public double Ri
        {
            get => _ri;
            set => Set(ref _ri, value);
        }
    }

    public class WellKnownCompoundList : FileList<WellKnownCompoundList, WellKnownCompound>
    {
        protected override string FileName => AppPaths.WellKnownCompoundsFileName;
    }
}
