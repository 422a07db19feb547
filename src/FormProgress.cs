using System;
using System.Drawing;
using System.Windows.Forms;

namespace UnknownProcessor
{
    /// <summary>
    /// Modal progress of a job run on worker threads. Workers set Value and Description; a timer
    /// on the UI thread copies them to the controls, so no control is touched from a worker.
    /// </summary>
    public class FormProgress : Form
    {
        private readonly object _lock = new object();
        private int _maximum = 100;
        private int _value;
        private string _description = "";
        private volatile bool _cancelled;
        private volatile bool _isDisposing;

        private Label lbDescription;
        private ProgressBar progressBar;
        private Button btCancel;
        private Timer timerUpdate;

        /// <summary>
        /// The most recently created progress window, read by the main window to hold back its
        /// own updates while a job runs.
        /// </summary>
        public static FormProgress Instance { get; private set; }

        public FormProgress()
        {
            InitializeComponent();
            Instance = this;
        }

        public bool IsDisposing => _isDisposing;

        public bool Cancelled => _cancelled;

        public int Maximum
        {
            get { lock (_lock) return _maximum; }
            set { lock (_lock) _maximum = value; }
        }

        /// <summary>
        /// Workers write `Value++`; the lock keeps each read and write whole, and the display is
        /// only a progress indication, so two increments landing together may count once.
        /// </summary>
        public int Value
        {
            get { lock (_lock) return _value; }
            set { lock (_lock) _value = value; }
        }

        public string Description
        {
            get { lock (_lock) return _description; }
            set { lock (_lock) _description = value ?? ""; }
        }

        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            lock (_lock)
            {
                progressBar.Maximum = Math.Max(1, _maximum);
                progressBar.Value = Math.Max(0, Math.Min(_value, progressBar.Maximum));
                lbDescription.Text = _description;
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            _cancelled = true;
            btCancel.Enabled = false;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing the window by hand cancels the job as well; the job closes it when done.
            if (e.CloseReason == CloseReason.UserClosing)
                _cancelled = true;
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            _isDisposing = true;
            if (disposing)
                timerUpdate.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lbDescription = new Label();
            progressBar = new ProgressBar();
            btCancel = new Button();
            timerUpdate = new Timer();
            SuspendLayout();
            //
            // lbDescription
            //
            lbDescription.AutoEllipsis = true;
            lbDescription.Location = new Point(12, 9);
            lbDescription.Name = "lbDescription";
            lbDescription.Size = new Size(360, 20);
            //
            // progressBar
            //
            progressBar.Location = new Point(12, 32);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(360, 23);
            //
            // btCancel
            //
            btCancel.Location = new Point(297, 64);
            btCancel.Name = "btCancel";
            btCancel.Size = new Size(75, 23);
            btCancel.TabIndex = 0;
            btCancel.Text = "Cancel";
            btCancel.UseVisualStyleBackColor = true;
            btCancel.Click += btCancel_Click;
            //
            // timerUpdate
            //
            timerUpdate.Enabled = true;
            timerUpdate.Interval = 100;
            timerUpdate.Tick += timerUpdate_Tick;
            //
            // FormProgress
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(384, 96);
            Controls.Add(lbDescription);
            Controls.Add(progressBar);
            Controls.Add(btCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormProgress";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Progress";
            ResumeLayout(false);
        }
    }
}
