/*
 * Lets the user pick a report template workbook and writes one report per selected sample of a
 * batch into a reports folder under the batch path, optionally with a PDF spectrum report next to
 * each. ShowInstance keeps one shared window and rebuilds it when called modally or for a
 * different batch. The template path and the PDF option live in the current method's settings.
 * They are copied into the controls on load and written back on deactivation, after a template
 * pick and before reporting, with a flag that blocks writes until the first load.
 */
using System;
using System.Windows.Forms;
using AppSettingsCore;
using UnknownProcessor.Extensions;
using UnknownProcessor.Report;
using UnknownProcessor.Utils;

namespace UnknownProcessor {
    public partial class FormReport : FormWithSettings {
        /// <summary>
        /// Single shared instance. A modal call disposes it afterwards, so the next call builds a
        /// new form for the batch it is given; an open window is closed first when the call is
        /// modal or for another batch.
        /// </summary>
        private static FormReport _instance;
        /// <summary>
        /// Batch whose selected samples are reported and whose path and name set the output folder
        /// and file names; it is fixed for the life of the form, which is why ShowInstance replaces
        /// the window when another batch is passed.
        /// </summary>
        private readonly Batch _batch;
        private bool _settingsLoaded;

        public FormReport(Batch batch) {
            _batch = batch;
            InitializeComponent();
        }

        public static void ShowInstance(Batch batch, bool dialog = false) {
            // Closing a modeless form disposes it, so the check below then builds a fresh form for
            // the given batch.
            if (_instance != null && !_instance.IsDisposed && (dialog || _instance._batch != batch)) {
                _instance.Close();
            }
            if (_instance == null || _instance.IsDisposed) {
                _instance = new FormReport(batch);
            }
            if (dialog) {
                _instance.ShowDialog();
                _instance.Dispose(true);
            } else {
                _instance.Show();
                _instance.RestoreIfMinimized();
            }
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            LoadSettings();
        }

        protected override void OnDeactivate(EventArgs e) {
            SaveSettings();
            base.OnDeactivate(e);
        }

        private void LoadSettings() {
            tbTemplate.Text = AppSettings.Instance.CurrentMethod.ReportTemplateFileName;
            cbIncludeSpectrumReport.Checked = AppSettings.Instance.CurrentMethod.IncludeSpectrumPdfReport;
            _settingsLoaded = true;
        }

        private void SaveSettings() {
            // Until LoadSettings has run the controls are empty, so a deactivation before load
            // would otherwise write an empty template path over the stored one.
            if (!_settingsLoaded) {
                return;
            }

            AppSettings.Instance.CurrentMethod.ReportTemplateFileName = tbTemplate.Text;
            AppSettings.Instance.CurrentMethod.IncludeSpectrumPdfReport = cbIncludeSpectrumReport.Checked;
        }

        private void btClose_Click(object sender, EventArgs e) {
            Close();
        }

        private void btSelectTemplate_Click(object sender, EventArgs e) {
            try {
                if (System.IO.File.Exists(tbTemplate.Text)) {
                    ofdTemplate.FileName = tbTemplate.Text;
                }

                // FileName keeps the last pick between clicks on this form. When no file is known
                // the dialog starts in the default template folder; otherwise it starts in the
                // file's own folder with only the name left, e.g. C:\T\a.xlsm gives folder C:\T
                // and name a.xlsm. Path errors are swallowed so the dialog still opens.
                if (string.IsNullOrWhiteSpace(ofdTemplate.FileName)) {
                    ofdTemplate.InitialDirectory = AppPaths.DefaultReportTemplatePath;
                }
                else {
                    ofdTemplate.InitialDirectory = System.IO.Path.GetDirectoryName(ofdTemplate.FileName);
                    if (ofdTemplate.FileName.StartsWith(ofdTemplate.InitialDirectory)) {
                        ofdTemplate.FileName = System.IO.Path.GetFileName(ofdTemplate.FileName);
                    }
                }
            }
            catch {
                // ignored
            }

            if (ofdTemplate.ShowDialog(this) != DialogResult.OK) {
                return;
            }

            tbTemplate.Text = ofdTemplate.FileName;

            SaveSettings();
        }

        private void btExploreTemplateFolder_Click(object sender, EventArgs e) {
            if (string.IsNullOrWhiteSpace(tbTemplate.Text)) {
                return;
            }

            var path = System.IO.Path.GetDirectoryName(tbTemplate.Text);
            // A bare file name such as a.xlsm has no directory part, so nothing is opened.
            if (string.IsNullOrWhiteSpace(path)) {
                return;
            }

            Explorer.Open(path);
        }

        private void btReport_Click(object sender, EventArgs e) {
            // Saving first makes the settings value read next match the text box.
            SaveSettings();

            var template = AppSettings.Instance.CurrentMethod.ReportTemplateFileName;
            if (!System.IO.File.Exists(template)) {
                MessageBoxEx.Show(this, "Invalid template file", ProductNameService.ProductName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (_batch.SampleList.Selection.Count <= 0) {
                return;
            }

            var dir = System.IO.Path.Combine(_batch.BatchPath, ProductNameService.ProductName + " Reports");
            System.IO.Directory.CreateDirectory(dir);

            using (new HourGlass()) {
                // One report per selected sample; an exception from any report leaves the loop
                // before the folder is opened.
                _batch.SampleList.Selection.ForEach(s => {
                    // E.g. batch B1, sample S1 and a .xlsm template give B1_S1_<timestamp>.xlsm in
                    // the reports folder; the timestamp is taken per sample, and the PDF uses the
                    // same name with a .pdf extension.
                    var reportFileName = System.IO.Path.Combine(dir, _batch.Name) + "_" + s.FileNameWithoutExtension + "_" + DateTime.Now.ToNumbers() + System.IO.Path.GetExtension(AppSettings.Instance.CurrentMethod.ReportTemplateFileName);
                    ReporterGraph.Report(s, template, reportFileName);
                    // also create a pdf spectrum report
                    if (cbIncludeSpectrumReport.Checked) {
                        SpectrumReporter.Report(s, System.IO.Path.ChangeExtension(reportFileName, ".pdf"));
                    }
                });
            }

            Explorer.Open(dir);
        }

        private void btExploreReportFolder_Click(object sender, EventArgs e) {
            var dir = System.IO.Path.Combine(_batch.BatchPath, ProductNameService.ProductName + " Reports");
            // Creating the folder does nothing if it exists and lets it be opened before any
            // report was made.
            System.IO.Directory.CreateDirectory(dir);
            Explorer.Open(dir);
        }
    }
}
