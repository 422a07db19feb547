using System;
using System.Drawing;
using System.Windows.Forms;

namespace UnknownProcessor
{
    /// <summary>
    /// Exports the lineup table to a workbook and, when a template is chosen, merges the workbook
    /// into a copy of the template (LineupExport.ExcelCopySheets).
    /// </summary>
    public class FormLineupExport : Form
    {
        private readonly Batch _batch;

        private TableLayoutPanel layout;
        private TextBox tbFileName;
        private Button btBrowseFile;
        private TextBox tbTemplate;
        private Button btBrowseTemplate;
        private FlowLayoutPanel pnButtons;
        private Button btOk;
        private Button btCancel;

        public FormLineupExport(Batch batch)
        {
            _batch = batch;
            InitializeComponent();
        }

        private void Export(string fileName, string template) =>
            throw new NotImplementedException("Lineups: peaks lined up across samples, the lineup table and its parameters");

        private void btBrowseFile_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "Excel workbook (*.xlsx)|*.xlsx", FileName = tbFileName.Text, InitialDirectory = _batch.BatchPath })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    tbFileName.Text = dialog.FileName;
            }
        }

        private void btBrowseTemplate_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Excel workbook (*.xlsx;*.xlsm)|*.xlsx;*.xlsm", FileName = tbTemplate.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    tbTemplate.Text = dialog.FileName;
            }
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(tbFileName.Text))
                return;
            Export(tbFileName.Text.Trim(), tbTemplate.Text.Trim());
            DialogResult = DialogResult.OK;
        }

        private static Label NewLabel(string text) => new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left };

        private void InitializeComponent()
        {
            layout = new TableLayoutPanel();
            tbFileName = new TextBox();
            btBrowseFile = new Button();
            tbTemplate = new TextBox();
            btBrowseTemplate = new Button();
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
            layout.Controls.Add(NewLabel("Workbook"), 0, 0);
            layout.Controls.Add(tbFileName, 1, 0);
            layout.Controls.Add(btBrowseFile, 2, 0);
            layout.Controls.Add(NewLabel("Template (optional)"), 0, 1);
            layout.Controls.Add(tbTemplate, 1, 1);
            layout.Controls.Add(btBrowseTemplate, 2, 1);
            layout.Controls.Add(pnButtons, 0, 2);
            layout.SetColumnSpan(pnButtons, 3);
            layout.Dock = DockStyle.Fill;
            layout.Name = "layout";
            //
            // tbFileName
            //
            tbFileName.Dock = DockStyle.Fill;
            tbFileName.Name = "tbFileName";
            tbFileName.TabIndex = 0;
            //
            // btBrowseFile
            //
            btBrowseFile.Name = "btBrowseFile";
            btBrowseFile.TabIndex = 1;
            btBrowseFile.Text = "Browse...";
            btBrowseFile.UseVisualStyleBackColor = true;
            btBrowseFile.Click += btBrowseFile_Click;
            //
            // tbTemplate
            //
            tbTemplate.Dock = DockStyle.Fill;
            tbTemplate.Name = "tbTemplate";
            tbTemplate.TabIndex = 2;
            //
            // btBrowseTemplate
            //
            btBrowseTemplate.Name = "btBrowseTemplate";
            btBrowseTemplate.TabIndex = 3;
            btBrowseTemplate.Text = "Browse...";
            btBrowseTemplate.UseVisualStyleBackColor = true;
            btBrowseTemplate.Click += btBrowseTemplate_Click;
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
            btOk.Text = "Export";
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
            // FormLineupExport
            //
            AcceptButton = btOk;
            CancelButton = btCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(520, 100);
            Controls.Add(layout);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormLineupExport";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Export lineups";
            pnButtons.ResumeLayout(false);
            pnButtons.PerformLayout();
            layout.ResumeLayout(false);
            layout.PerformLayout();
            ResumeLayout(false);
        }
    }
}
