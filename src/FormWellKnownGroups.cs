using UnknownProcessor.Extensions;

namespace UnknownProcessor
{
    /// <summary>
    /// Edits the well known group list, which the peak table reads through the list's cache.
    /// </summary>
    public class FormWellKnownGroups : FormFileListEditor<WellKnownGroupList, WellKnownGroup>
    {
        private static FormWellKnownGroups _instance;

        public FormWellKnownGroups() : base("Well known groups")
        {
        }

        /// <summary>
        /// The batch is taken for the same call shape as the other method editors.
        /// </summary>
        public static void ShowInstance(Batch batch, bool dialog = false)
        {
            if (_instance == null || _instance.IsDisposed)
                _instance = new FormWellKnownGroups();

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
