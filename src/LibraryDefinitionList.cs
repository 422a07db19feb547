/*
 * Defines library file settings rows, each with a file name, priority and edit flag, all editable
 * in a Grid through setters that pass their fields to the base Set, and the list type that keeps
 * them under AppPaths.LibraryListFileName.
 */
using AppSettingsCore;
using UnknownProcessor.Grid;

namespace UnknownProcessor
{
    public class LibraryDefinition : FileListItem
    {
        private string _fileName;
        private int _priority;
        private bool _allowEdit;

        [GridColumn("Library file")]
        public string FileName
        {
            get => _fileName;
            set => Set(ref _fileName, value);
        }

        [GridColumn("Priority")]
        public int Priority
        {
            get => _priority;
            set => Set(ref _priority, value);
        }

        [GridColumn("Allow edit")]
        public bool AllowEdit
        {
            get => _allowEdit;
            set => Set(ref _allowEdit, value);
        }
    }

    public class LibraryDefinitionList : FileList<LibraryDefinitionList, LibraryDefinition>
    {
        protected override string FileName => AppPaths.LibraryListFileName;
    }
}
