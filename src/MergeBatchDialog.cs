/*
 * Lets the user pick a batch file from the merge folder. A choice is refused, with a message box
 * saying why, when its file doesn't exist on disk or is the open batch's own file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AppSettingsCore;
using UnknownProcessor.Utils;

namespace UnknownProcessor
{
    /// <summary>
    /// Chooses an existing batch, in the merge folder, to merge into the open batch; the open
    /// batch itself can't be chosen.
    /// </summary>
    public class MergeBatchDialog : SelectBatchDialog
    {
        private readonly string _openBatchFileName;

        public MergeBatchDialog(string dataPath, string batchName, string mergePath) : base(mergePath, "")
        {
            // Stored as a full path so that IsChoiceValid can compare paths written differently.
            // It is left empty when the data path or batch name is blank, and then no choice
            // matches it.
            _openBatchFileName = string.IsNullOrWhiteSpace(dataPath) || string.IsNullOrWhiteSpace(batchName) ? "" : Path.GetFullPath(BatchInfo.GetFullBatchFileName(dataPath, batchName));
        }

        public void FocusBatchFileList()
        {
            FocusBatchList();
        }

        public DialogResult ShowDialog(IWin32Window owner, string batchName)
        {
            Text = "Merge a batch into " + batchName;
            return ShowDialog(owner);
        }

        protected override bool IsChoiceValid()
        {
            if (!base.IsChoiceValid())
                return false;
            string message = null;
            // The existence check comes first, so a missing file reports that it is missing rather
            // than comparing paths.
            if (!File.Exists(FileName))
                message = "The batch does not exist:\n" + BatchName;
            else if (string.Equals(Path.GetFullPath(FileName), _openBatchFileName, StringComparison.OrdinalIgnoreCase))
                message = "The open batch can not be merged into itself.";
            if (message == null)
                return true;
            // Returning false refuses a choice that passed the base check.
            MessageBoxEx.Show(this, message, ProductNameService.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return false;
        }
    }
}
