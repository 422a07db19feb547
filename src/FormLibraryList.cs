using UnknownProcessor.Extensions;

namespace UnknownProcessor
{
    /// <summary>
    /// Edits the library list: library files, their priority and whether hits may be added.
    /// </summary>
    public class FormLibraryList : FormFileListEditor<LibraryDefinitionList, LibraryDefinition>
    {
        private static FormLibraryList _instance;

        public FormLibraryList() : base("Library list")
        {
        }

        public static void ShowInstance(bool dialog = false)
        {
            if (_instance == null || _instance.IsDisposed)
                _instance = new FormLibraryList();

            if (dialog)
            {
                _instance.ShowDialog();
                _instance.Dispose();
            }
            else
            {
                _instance.Show();
                _instance.RestoreIfMinimized();
            }
        }
    }
}
