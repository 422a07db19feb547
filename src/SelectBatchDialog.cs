/*
 * Lets the user type or browse a data folder, lists the batch files found in it, and takes a batch
 * name either typed or picked from the list. OK closes the dialog only when the name is not blank
 * and IsChoiceValid, which subclasses override, agrees. The list is rebuilt when the folder box
 * loses focus, or when its text changes while it is not focused, as after Browse, so typing a path
 * does not rescan the disk at each key.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AppSettingsCore;
using UnknownProcessor.Utils;

namespace UnknownProcessor
{
    /// <summary>
    /// Chooses a data folder and a batch in it: an existing batch from the list or a new name.
    /// SaveBatchDialog and MergeBatchDialog are the same dialog with other checks on OK.
    /// </summary>
    public class SelectBatchDialog : Form
    {
        private TableLayoutPanel layout;
        private TextBox tbDataPath;
        private Button btBrowse;
        private ListBox lbBatches;
        private TextBox tbBatchName;
        private FlowLayoutPanel pnButtons;
        private Button btOk;
        private Button btCancel;

        public SelectBatchDialog(string dataPath, string batchName)
        {
            InitializeComponent();
            Text = "Select batch";
            tbDataPath.Text = dataPath ?? "";
            tbBatchName.Text = batchName ?? "";
            UpdateBatchList();
        }

        /// <summary>
        /// Trimmed, as are BatchName and the values FileName is built from.
        /// </summary>
        public string DataPath => tbDataPath.Text.Trim();

        public string BatchName => tbBatchName.Text.Trim();

        /// <summary>
        /// The full batch file name, blank while the folder or the name is blank.
        /// </summary>
        public string FileName => string.IsNullOrWhiteSpace(DataPath) || string.IsNullOrWhiteSpace(BatchName) ? "" : BatchInfo.GetFullBatchFileName(DataPath, BatchName);

        public void FocusFileTextBox()
        {
            ActiveControl = tbBatchName;
        }

        protected void FocusBatchList()
        {
            ActiveControl = lbBatches;
        }

        /// <summary>
        /// Checked when OK is pressed; false keeps the dialog open. A new batch name is allowed
        /// here, so only the folder has to exist.
        /// </summary>
        protected virtual bool IsChoiceValid()
        {
            // Only the folder is checked, because a name that is not in the list stands for a new
            // batch.
            if (Directory.Exists(DataPath))
                return true;
            MessageBoxEx.Show(this, "The data folder does not exist:\n" + DataPath, ProductNameService.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return false;
        }

        private void UpdateBatchList()
        {
            lbBatches.Items.Clear();
            // A blank or missing folder leaves the list empty.
            if (string.IsNullOrWhiteSpace(DataPath) || !Directory.Exists(DataPath))
                return;
            // The batch files' folder is taken from BatchInfo, so the list follows its layout.
            var folder = Path.GetDirectoryName(BatchInfo.GetFullBatchFileName(DataPath, "_"));
            if (!Directory.Exists(folder))
                return;
            // Names are shown without extension and sorted with the default string comparer.
            lbBatches.Items.AddRange(Directory.GetFiles(folder, "*" + BatchInfo.BatchFileExtension)
                                              .Select(Path.GetFileNameWithoutExtension)
                                              .OrderBy(n => n)
                                              .Cast<object>()
                                              .ToArray());
        }

        private void btBrowse_Click(object sender, EventArgs e)
        {
            // The browser opens on the current folder. Cancel leaves the text unchanged.
            using (var dialog = new FolderBrowserDialog { SelectedPath = DataPath })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // The box is not focused here, so TextChanged rebuilds the list.
                tbDataPath.Text = dialog.SelectedPath;
            }
        }

        private void tbDataPath_Leave(object sender, EventArgs e)
        {
            UpdateBatchList();
        }

        private void tbDataPath_TextChanged(object sender, EventArgs e)
        {
            if (!tbDataPath.Focused)
                UpdateBatchList();
        }

        private void lbBatches_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a batch copies its name. Typing a name does not select anything in the list.
            if (lbBatches.SelectedItem != null)
                tbBatchName.Text = (string)lbBatches.SelectedItem;
        }

        private void lbBatches_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a batch goes through the same checks as OK.
            if (lbBatches.SelectedItem != null)
                btOk.PerformClick();
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // A blank name keeps the dialog open without a message, and IsChoiceValid runs only
            // for a non-blank name.
            if (string.IsNullOrWhiteSpace(BatchName) || !IsChoiceValid())
                return;
            // Setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }

        private static Label NewLabel(string text) => new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left };

        /// <summary>
        /// The layout has three columns: label, stretching field, Browse. The list row takes the
        /// spare height. The buttons flow right to left, so OK sits left of Cancel. Enter runs OK's
        /// checks, while Cancel closes without any.
        /// </summary>
        private void InitializeComponent()
        {
            layout = new TableLayoutPanel();
            tbDataPath = new TextBox();
            btBrowse = new Button();
            lbBatches = new ListBox();
            tbBatchName = new TextBox();
            pnButtons = new FlowLayoutPanel();
            btOk = new Button();
            btCancel = new Button();
            layout.SuspendLayout();
            pnButtons.SuspendLayout();
            SuspendLayout();
            //
            // layout
            //
            layout.ColumnCount = 3;
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.RowCount = 4;
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.Controls.Add(NewLabel("Data folder"), 0, 0);
            layout.Controls.Add(tbDataPath, 1, 0);
            layout.Controls.Add(btBrowse, 2, 0);
            layout.Controls.Add(NewLabel("Batches"), 0, 1);
            layout.Controls.Add(lbBatches, 1, 1);
            layout.Controls.Add(NewLabel("Batch name"), 0, 2);
            layout.Controls.Add(tbBatchName, 1, 2);
            layout.Controls.Add(pnButtons, 0, 3);
            layout.SetColumnSpan(lbBatches, 2);
            layout.SetColumnSpan(tbBatchName, 2);
            layout.SetColumnSpan(pnButtons, 3);
            layout.Dock = DockStyle.Fill;
            layout.Name = "layout";
            //
            // tbDataPath
            //
            tbDataPath.Dock = DockStyle.Fill;
            tbDataPath.Name = "tbDataPath";
            tbDataPath.TabIndex = 0;
            tbDataPath.Leave += tbDataPath_Leave;
            tbDataPath.TextChanged += tbDataPath_TextChanged;
            //
            // btBrowse
            //
            btBrowse.Name = "btBrowse";
            btBrowse.TabIndex = 1;
            btBrowse.Text = "Browse...";
            btBrowse.UseVisualStyleBackColor = true;
            btBrowse.Click += btBrowse_Click;
            //
            // lbBatches
            //
            lbBatches.Dock = DockStyle.Fill;
            lbBatches.IntegralHeight = false;
            lbBatches.Name = "lbBatches";
            lbBatches.TabIndex = 2;
            lbBatches.SelectedIndexChanged += lbBatches_SelectedIndexChanged;
            lbBatches.DoubleClick += lbBatches_DoubleClick;
            //
            // tbBatchName
            //
            tbBatchName.Dock = DockStyle.Fill;
            tbBatchName.Name = "tbBatchName";
            tbBatchName.TabIndex = 3;
            //
            // btCancel
            //
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Name = "btCancel";
            btCancel.TabIndex = 5;
            btCancel.Text = "Cancel";
            btCancel.UseVisualStyleBackColor = true;
            //
            // btOk
            //
            btOk.Name = "btOk";
            btOk.TabIndex = 4;
            btOk.Text = "OK";
            btOk.UseVisualStyleBackColor = true;
            btOk.Click += btOk_Click;
            //
            // pnButtons
            //
            pnButtons.AutoSize = true;
            pnButtons.Controls.Add(btCancel);
            pnButtons.Controls.Add(btOk);
            pnButtons.Dock = DockStyle.Fill;
            pnButtons.FlowDirection = FlowDirection.RightToLeft;
            pnButtons.Name = "pnButtons";
            //
            // SelectBatchDialog
            //
            AcceptButton = btOk;
            CancelButton = btCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(480, 320);
            Controls.Add(layout);
            MinimizeBox = false;
            Name = "SelectBatchDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            pnButtons.ResumeLayout(false);
            layout.ResumeLayout(false);
            layout.PerformLayout();
            ResumeLayout(false);
        }
    }
}
