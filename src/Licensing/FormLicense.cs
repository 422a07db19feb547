/*
 * Builds a read-only text report of the licence state from a LicenseChecker and the common
 * settings, and shows it in a modal dialog with a single OK button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace UnknownProcessor.Licensing
{
    /// <summary>
    /// Shows the licence state (always the trial, see LicenseChecker) and the message it is given.
    /// </summary>
    public class FormLicense : Form
    {
        private TextBox tbInfo;
        private Panel pnButtons;
        private Button btOk;

        /// <summary>
        /// Set by the check after a batch is opened when recent data comes from an unlicensed
        /// instrument outside the trial.
        /// </summary>
        public static bool MissingLicense { get; set; }

        public FormLicense()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The caller's message, when not blank, is followed by a blank line, and a blank company
        /// name reads as none (DEMO). The form is disposed once the dialog closes, and its result
        /// is returned.
        /// </summary>
        public static DialogResult ShowDialog(IWin32Window owner, string message, AppSettings settings)
        {
            var checker = new LicenseChecker(settings.Common.LicenseFolder, settings.Common.FirstUseDate);
            using (var form = new FormLicense())
            {
                var company = string.IsNullOrWhiteSpace(checker.LicensedCompany) ? "none (DEMO)" : checker.LicensedCompany;
                form.tbInfo.Text = (string.IsNullOrWhiteSpace(message) ? "" : message + "\r\n\r\n")
                                   + "Licensed company: " + company + "\r\n"
                                   + "Licensed instruments: none\r\n"
                                   + (MissingLicense ? "Missing license: the batch holds recent data of an instrument without a license.\r\n" : "")
                                   + $"DEMO days left: {checker.DemoDaysLeft} of {LicenseChecker.TrialDays}\r\n"
                                   + "First use: " + settings.Common.FirstUseDate.ToShortDateString() + "\r\n"
                                   + "Licence folder: " + settings.Common.LicenseFolder + "\r\n\r\n"
                                   + "Data acquired before the first use date can still be processed after the trial.";
                return form.ShowDialog(owner);
            }
        }

        /// <summary>
        /// tbInfo is added before pnButtons, so the bottom panel docks first and the text box fills
        /// the rest; btOk is both the accept and the cancel button, so Enter and Esc each close the
        /// dialog with OK.
        /// </summary>
        private void InitializeComponent()
        {
            tbInfo = new TextBox();
            pnButtons = new Panel();
            btOk = new Button();
            pnButtons.SuspendLayout();
            SuspendLayout();
            //
            // tbInfo
            //
            tbInfo.Dock = DockStyle.Fill;
            tbInfo.Multiline = true;
            tbInfo.ReadOnly = true;
            tbInfo.Name = "tbInfo";
            tbInfo.TabStop = false;
            //
            // btOk
            //
            btOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btOk.DialogResult = DialogResult.OK;
            btOk.Location = new Point(337, 3);
            btOk.Name = "btOk";
            btOk.Size = new Size(75, 23);
            btOk.TabIndex = 0;
            btOk.Text = "OK";
            btOk.UseVisualStyleBackColor = true;
            //
            // pnButtons
            //
            pnButtons.Controls.Add(btOk);
            pnButtons.Dock = DockStyle.Bottom;
            pnButtons.Name = "pnButtons";
            pnButtons.Size = new Size(415, 30);
            //
            // FormLicense
            //
            AcceptButton = btOk;
            CancelButton = btOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(415, 180);
            Controls.Add(tbInfo);
            Controls.Add(pnButtons);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormLicense";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "License";
            pnButtons.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
