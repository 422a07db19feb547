using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UnknownProcessor.Extensions;

namespace UnknownProcessor
{
    /// <summary>
    /// This run's log entries, newest last. The main window opens it by itself when an error is
    /// logged.
    /// </summary>
    public class FormLogbook : FormWithSettings
    {
        private static FormLogbook _instance;

        private TextBox tbEntries;
        private Panel pnButtons;
        private Button btClose;

        public FormLogbook()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Always modeless: the error timer calls this again while the window is open, so a modal
        /// window would be shown twice. After an error the title says so.
        /// </summary>
        public static void ShowInstance(bool newError)
        {
            if (_instance == null || _instance.IsDisposed)
                _instance = new FormLogbook();

            _instance.Text = newError ? "Logbook - new error" : "Logbook";
            _instance.UpdateEntries();
            _instance.Show();
            _instance.RestoreIfMinimized();
            _instance.Activate();
        }

        private void UpdateEntries()
        {
            var entries = Logging.Logging.Entries.ToArray();
            tbEntries.Lines = entries;
            // The caret goes to the start of the newest entry, so the view shows its time, not its end.
            tbEntries.SelectionStart = Math.Max(0, tbEntries.TextLength - (entries.LastOrDefault()?.Length ?? 0));
            tbEntries.ScrollToCaret();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            UpdateEntries();
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            tbEntries = new TextBox();
            pnButtons = new Panel();
            btClose = new Button();
            pnButtons.SuspendLayout();
            SuspendLayout();
            //
            // tbEntries
            //
            tbEntries.Dock = DockStyle.Fill;
            tbEntries.Font = new Font(FontFamily.GenericMonospace, 9F);
            tbEntries.Multiline = true;
            tbEntries.Name = "tbEntries";
            tbEntries.ReadOnly = true;
            tbEntries.ScrollBars = ScrollBars.Both;
            tbEntries.WordWrap = false;
            //
            // btClose
            //
            btClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btClose.DialogResult = DialogResult.Cancel;
            btClose.Location = new Point(622, 3);
            btClose.Name = "btClose";
            btClose.Size = new Size(75, 23);
            btClose.TabIndex = 0;
            btClose.Text = "Close";
            btClose.UseVisualStyleBackColor = true;
            btClose.Click += btClose_Click;
            //
            // pnButtons
            //
            pnButtons.Controls.Add(btClose);
            pnButtons.Dock = DockStyle.Bottom;
            pnButtons.Name = "pnButtons";
            pnButtons.Size = new Size(700, 30);
            //
            // FormLogbook
            //
            CancelButton = btClose;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(700, 400);
            Controls.Add(tbEntries);
            Controls.Add(pnButtons);
            Name = "FormLogbook";
            Text = "Logbook";
            pnButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
