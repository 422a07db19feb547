/*
 * Lets the user choose a method folder, stored as the current method's AcqMethodWithRiCal setting,
 * and confirm it with the save button. One shared window is reused until it is disposed, and a
 * modal call disposes it afterwards. The setting is loaded into the text box on load and written
 * back on deactivation, after a folder pick and on save, guarded by a loaded flag.
 */
using System;
using System.Windows.Forms;
using AppSettingsCore;
using UnknownProcessor.Extensions;
using UnknownProcessor.MassHunter;
using UnknownProcessor.Utils;

namespace UnknownProcessor {
    public partial class FormRiCalMethod : FormWithSettings {
        private static FormRiCalMethod _instance;
        private bool _settingsLoaded;

        public static DialogResult ShowInstance(bool dialog = false) {
            if (_instance == null || _instance.IsDisposed) {
                _instance = new FormRiCalMethod();
            }
            if (dialog) {
                _instance.ShowDialog();
                _instance.Dispose(true);
            }
            else {
                _instance.Show();
                _instance.RestoreIfMinimized();
            }
            // For a modal call this is OK only when the save button closed the form with an
            // existing folder; the Close button or the close box give Cancel.
            return _instance.DialogResult;
        }

        public FormRiCalMethod() {
            InitializeComponent();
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
            tbMethodFolder.Text = AppSettings.Instance.CurrentMethod.AcqMethodWithRiCal;
            _settingsLoaded = true;
        }

        private void SaveSettings() {
            // Same guard as in the report form: a form that has not loaded must not blank the
            // stored folder.
            if (!_settingsLoaded) {
                return;
            }

            AppSettings.Instance.CurrentMethod.AcqMethodWithRiCal = tbMethodFolder.Text;
        }

        private void btClose_Click(object sender, EventArgs e) {
            Close();
        }

        private void btSelectMethodFolder_Click(object sender, EventArgs e) {
            if (System.IO.Directory.Exists(tbMethodFolder.Text)) {
                fbdMethod.SelectedPath = tbMethodFolder.Text;
            }

            // SelectedPath survives between clicks, so this default under the MassHunter customer
            // home is used only when neither the text box nor an earlier pick gave a path.
            if (string.IsNullOrWhiteSpace(fbdMethod.SelectedPath)) {
                fbdMethod.SelectedPath = System.IO.Path.Combine(MassHunter.MassHunter.CustomerHomeDirectoryName, "GCMS", "1", "Methods");
            }

            if (fbdMethod.ShowDialog(this) != DialogResult.OK) {
                return;
            }

            tbMethodFolder.Text = fbdMethod.SelectedPath;

            SaveSettings();
        }

        private void btExploreMethodFolder_Click(object sender, EventArgs e) {
            if (string.IsNullOrWhiteSpace(tbMethodFolder.Text)) {
                return;
            }

            // Opens the folder that contains the method folder, e.g. D:\Methods\M1 opens
            // D:\Methods.
            var path = System.IO.Path.GetDirectoryName(tbMethodFolder.Text);
            if (string.IsNullOrWhiteSpace(path)) {
                return;
            }

            System.Diagnostics.Process.Start(path);
        }

        private void btCopyRiCalToMethod_Click(object sender, EventArgs e) {
            if (!System.IO.Directory.Exists(tbMethodFolder.Text)) {
                MessageBoxEx.Show(this, "Invalid Acq Method", ProductNameService.ProductName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // The button's DialogResult would otherwise close the dialog as if saved.
                DialogResult = DialogResult.None;
                return;
            }

            // With an existing folder the setting is stored and the form closes; in a modal call
            // the button's OK result becomes the value ShowInstance returns.
            SaveSettings();

            Close();
        }
    }
}
