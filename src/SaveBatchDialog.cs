using System.IO;
using System.Windows.Forms;
using AppSettingsCore;
using UnknownProcessor.Utils;

namespace UnknownProcessor
{
    /// <summary>
    /// Chooses the folder and name a batch is saved under; an existing batch is overwritten only
    /// after a question.
    /// </summary>
    public class SaveBatchDialog : SelectBatchDialog
    {
        public SaveBatchDialog(string dataPath, string batchName) : base(dataPath, batchName)
        {
            Text = "Save batch as";
            FocusFileTextBox();
        }

        protected override bool IsChoiceValid()
        {
            if (!base.IsChoiceValid())
                return false;
            return !File.Exists(FileName)
                   || MessageBoxEx.Show(this, "Overwrite batch?\n" + BatchName, ProductNameService.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }
    }
}
