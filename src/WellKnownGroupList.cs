/*
 * Defines a list of groups, each with an enabled flag and a name, kept in the file named by
 * AppPaths.WellKnownGroupsFileName through FileList. Setters go through the inherited Set, and a
 * new group starts enabled.
 */
using AppSettingsCore;
using UnknownProcessor.Grid;

namespace UnknownProcessor
{
    public class WellKnownGroup : FileListItem
    {
        private bool _enabled = true;
        private string _name;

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
    }

    public class WellKnownGroupList : FileList<WellKnownGroupList, WellKnownGroup>
    {
        protected override string FileName => AppPaths.WellKnownGroupsFileName;
    }
}
