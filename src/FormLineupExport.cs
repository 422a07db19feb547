/*
 * Dialog that asks for a workbook path and an optional template, then writes the batch's lineups
 * to a new xlsx workbook. Export fills one sheet and defines workbook names over its columns and
 * over the whole table. If a template path is given, ExcelCopySheets then runs on the template and
 * the saved workbook. btOk runs Export under an hourglass and closes the dialog with OK only on
 * success; errors are logged and shown, and the dialog stays open.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Documents.Excel;
using UnknownProcessor.Excel;
using UnknownProcessor.Grid;
using UnknownProcessor.Utils;

namespace UnknownProcessor
{
    /// <summary>
    /// Exports the lineup table to a workbook and, when a template is chosen, merges the workbook
    /// into a copy of the template (LineupExport.ExcelCopySheets).
    /// </summary>
    public class FormLineupExport : Form
    {
        private const string SheetName = "Peaks";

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

        /// <summary>
        /// Writes the lineups and samples the lineup table shows to the sheet "Peaks": a row per
        /// lineup, its columns named "Lineup.&lt;column&gt;" over their data, then a column per sample
        /// with the peak's amount, or its area when it has no amount.
        /// </summary>
        private void Export(string fileName, string template)
        {
            // Takes samples that are displayed or selected, in display order, so the sample
            // columns follow the lineup table.
            var samples = _batch.SampleList.Where(s => s.Display || s.IsSelected).OrderBy(s => s.DisplayOrder).ToList();
            // Keeps only lineups with at least one peak in those samples; unnamed ones are dropped
            // below unless the method shows unidentified lineups.
            var lineups = _batch.LineupList.Where(l => l.Peaks.Any(p => samples.Contains(p.Chromatogram.Sample))).ToList();
            if (!AppSettings.Instance.CurrentMethod.LineupParameters.ShowUnidentified)
                lineups.RemoveAll(l => string.IsNullOrWhiteSpace(l.Name));

            var workbook = new Workbook(WorkbookFormat.Excel2007);
            var ws = workbook.Worksheets.Add(SheetName);
            // Exports every grid-column property of Lineup except CurveOfArea, in reflection
            // order.
            var properties = typeof(Lineup).GetProperties()
                                           .Where(p => p.Name != nameof(Lineup.CurveOfArea) && p.GetCustomAttribute<GridColumnAttribute>() != null)
                                           .ToList();
            var c = 0;
            foreach (var property in properties)
            {
                ExcelHelper.SetExcelHeaderAndFormat(ws.Rows[0].Cells[c], property);
                for (var r = 0; r < lineups.Count; r++)
                    ExcelHelper.SetExcelValueAndFormat(ws.Rows[r + 1].Cells[c], property, lineups[r]);
                var column = (c + 1).GetExcelColumnName();
                // Names the data cells of each column without the header. Example: three lineups
                // in column A give "=Peaks!$A$2:$A$4"; with no lineups the range still covers row
                // 2.
                workbook.NamedReferences.Add("Lineup." + property.Name, $"={SheetName}!${column}$2:${column}${Math.Max(lineups.Count + 1, 2)}", CellReferenceMode.A1);
                c++;
            }
            foreach (var sample in samples)
            {
                ExcelHelper.SetExcelValueAndFormat(ws.Rows[0].Cells[c], sample.FileNameWithoutExtension);
                for (var r = 0; r < lineups.Count; r++)
                {
                    // Among several peaks of one sample, prefers the highest ChromatogramType and
                    // then the largest MultipliedArea; a lineup with no peak in this sample leaves
                    // the cell empty.
                    var peak = lineups[r].Peaks.Where(p => p.Chromatogram.Sample == sample)
                                         .OrderByDescending(p => p.ChromatogramType)
                                         .ThenByDescending(p => p.MultipliedArea)
                                         .FirstOrDefault();
                    if (peak == null)
                        continue;
                    var cell = ws.Rows[r + 1].Cells[c];
                    ExcelHelper.SetExcelValueAndFormat(cell, peak.Amount ?? peak.MultipliedArea);
                    // Amounts get three decimals and areas none, so the two can be told apart in
                    // one column.
                    cell.CellFormat.FormatString = peak.Amount.HasValue ? "0.000" : "0";
                }
                c++;
            }
            // c is now the column count, which is also the last column's 1-based index. Example: 5
            // property columns and 2 samples with 3 lineups give $A$1:$G$4.
            workbook.NamedReferences.Add(SheetName, $"={SheetName}!$A$1:${Math.Max(c, 1).GetExcelColumnName()}${lineups.Count + 1}", CellReferenceMode.A1);
            workbook.Save(fileName);

            // Runs only after the save, since it reads the workbook just written.
            if (!string.IsNullOrWhiteSpace(template))
                new LineupExport.ExcelCopySheets(template, fileName).Execute();
            Logging.Logging.Info($"Exported {lineups.Count} lineups of {samples.Count} samples to {fileName}", nameof(FormLineupExport));
        }

        private void btBrowseFile_Click(object sender, EventArgs e)
        {
            // Starts from the typed path and the batch folder.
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
            // An empty path does nothing, and the dialog stays open.
            if (string.IsNullOrWhiteSpace(tbFileName.Text))
                return;
            try
            {
                using (new HourGlass())
                    Export(tbFileName.Text.Trim(), tbTemplate.Text.Trim());
            }
            catch (Exception ex)
            {
                Logging.Logging.Exception(ex, nameof(FormLineupExport));
                MessageBoxEx.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Reached only after a successful export; setting it closes the modal dialog.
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
