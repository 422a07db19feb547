/*
 * Builds a checkbox list of the subfolders of dataPath that end in .D, sorted by name ignoring
 * case, with one row per folder showing its sample information. After the dialog closes,
 * SelectedDataFiles returns the DataFileInfo objects of the ticked rows. Folders already in the
 * batch are matched by full path ignoring case and shown in grey. The ItemCheck handler keeps them
 * from being ticked, and this also holds when Tick all sets every row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace UnknownProcessor
{
    /// <summary>
    /// Lists the .D data folders in the data folder with their sample information, marks those
    /// already in the batch and those with a stored result, and lets the user tick the ones to add.
    /// </summary>
    public class AddSamplesDialog : Form
    {
        private ListView lvFiles;
        private FlowLayoutPanel pnButtons;
        private Button btOk;
        private Button btCancel;
        private Button btCheckAll;

        public AddSamplesDialog(string dataPath, string[] fullFileNamesAlreadyInBatch)
        {
            InitializeComponent();
            Text = "Add samples - " + dataPath;

            // A blank or missing folder leaves the list empty instead of throwing, and the title
            // is already set.
            if (string.IsNullOrWhiteSpace(dataPath) || !Directory.Exists(dataPath))
                return;
            // Blank entries are dropped before Path.GetFullPath, which throws on them. Comparing
            // full paths lets relative and absolute spellings of the same folder match.
            var inBatch = new HashSet<string>(fullFileNamesAlreadyInBatch.Where(f => !string.IsNullOrWhiteSpace(f)).Select(Path.GetFullPath), StringComparer.OrdinalIgnoreCase);
            var dataFiles = Directory.GetDirectories(dataPath)
                                     .Where(d => d.EndsWith(".D", StringComparison.OrdinalIgnoreCase))
                                     .OrderBy(d => d, StringComparer.OrdinalIgnoreCase)
                                     .Select(d => new DataFileInfo(d, inBatch.Contains(Path.GetFullPath(d))));
            foreach (var dataFile in dataFiles)
            {
                dataFile.ImportSampleInfo();
                var info = dataFile.SampleInfo;
                // A row whose sample information could not be read shows the import error in the
                // Sample column. A default acquisition time shows as blank.
                var item = new ListViewItem(new[]
                                            {
                                                dataFile.FileNameWithoutExtension,
                                                info?.SampleName ?? "unreadable: " + dataFile.ImportError,
                                                info == null || info.AcqDateTime == default ? "" : info.AcqDateTime.ToString("yyyy-MM-dd HH:mm"),
                                                info?.Instrument ?? "",
                                                dataFile.InBatch ? "yes" : "",
                                                dataFile.HasResult ? "yes" : ""
                                            })
                           {
                               Tag = dataFile,
                               ForeColor = dataFile.InBatch ? SystemColors.GrayText : SystemColors.WindowText
                           };
                lvFiles.Items.Add(item);
            }
        }

        /// <summary>
        /// ToList fixes the selection when the property is read, so later ticks do not change a
        /// list already taken.
        /// </summary>
        public IEnumerable<DataFileInfo> SelectedDataFiles => lvFiles.CheckedItems.Cast<ListViewItem>().Select(i => (DataFileInfo)i.Tag).ToList();

        private void lvFiles_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Files already in the batch can't be added again.
            if (((DataFileInfo)lvFiles.Items[e.Index].Tag).InBatch)
                e.NewValue = CheckState.Unchecked;
        }

        private void btCheckAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvFiles.Items)
                item.Checked = true;
        }

        private void InitializeComponent()
        {
            lvFiles = new ListView();
            pnButtons = new FlowLayoutPanel();
            btOk = new Button();
            btCancel = new Button();
            btCheckAll = new Button();
            pnButtons.SuspendLayout();
            SuspendLayout();
            //
            // lvFiles
            //
            lvFiles.CheckBoxes = true;
            lvFiles.Columns.Add("Data file", 160);
            lvFiles.Columns.Add("Sample", 160);
            lvFiles.Columns.Add("Acquired", 110);
            lvFiles.Columns.Add("Instrument", 110);
            lvFiles.Columns.Add("In batch", 70);
            lvFiles.Columns.Add("Result", 70);
            lvFiles.Dock = DockStyle.Fill;
            lvFiles.FullRowSelect = true;
            lvFiles.Name = "lvFiles";
            lvFiles.TabIndex = 0;
            lvFiles.View = View.Details;
            lvFiles.ItemCheck += lvFiles_ItemCheck;
            //
            // btCancel
            //
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Name = "btCancel";
            btCancel.TabIndex = 3;
            btCancel.Text = "Cancel";
            btCancel.UseVisualStyleBackColor = true;
            //
            // btOk
            //
            btOk.DialogResult = DialogResult.OK;
            btOk.Name = "btOk";
            btOk.TabIndex = 2;
            btOk.Text = "OK";
            btOk.UseVisualStyleBackColor = true;
            //
            // btCheckAll
            //
            btCheckAll.Name = "btCheckAll";
            btCheckAll.TabIndex = 1;
            btCheckAll.Text = "Tick all";
            btCheckAll.UseVisualStyleBackColor = true;
            btCheckAll.Click += btCheckAll_Click;
            //
            // pnButtons
            //
            pnButtons.AutoSize = true;
            pnButtons.Controls.Add(btCancel);
            pnButtons.Controls.Add(btOk);
            pnButtons.Controls.Add(btCheckAll);
            pnButtons.Dock = DockStyle.Bottom;
            pnButtons.FlowDirection = FlowDirection.RightToLeft;
            pnButtons.Name = "pnButtons";
            //
            // AddSamplesDialog
            //
            AcceptButton = btOk;
            CancelButton = btCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(700, 300);
            Controls.Add(lvFiles);
            Controls.Add(pnButtons);
            MinimizeBox = false;
            Name = "AddSamplesDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            pnButtons.ResumeLayout(false);
            pnButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
