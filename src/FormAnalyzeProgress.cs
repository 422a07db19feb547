/*
 * A modal window with a marquee bar and a Cancel button. AddAnalyzer puts one Analyzer per sample
 * into Analyzers. The work runs elsewhere with the shared CancellationTokenSource, which both
 * Cancel and closing the window signal. A 200 ms timer refreshes the label with the analyzer
 * count, and shows "Cancelling" once cancellation has been requested.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace UnknownProcessor
{
    /// <summary>
    /// Modal progress of the per-sample analyzers. The job that fills Analyzers runs them on
    /// worker threads and closes the window when done; Cancel signals the token they run with.
    /// </summary>
    public class FormAnalyzeProgress : Form
    {
        /// <summary>
        /// Volatile, so a read of IsDisposing on another thread sees the flag that Dispose sets.
        /// </summary>
        private volatile bool _isDisposing;

        private Label lbDescription;
        private ProgressBar progressBar;
        private Button btCancel;
        private System.Windows.Forms.Timer timerUpdate;

        /// <summary>
        /// The most recently created window, read by the main window to hold back its own updates
        /// while analyzers run.
        /// </summary>
        public static FormAnalyzeProgress Instance { get; private set; }

        public FormAnalyzeProgress()
        {
            InitializeComponent();
            // Instance is not cleared on dispose, so IsDisposing is what tells its readers that
            // the window it points to is going away.
            Instance = this;
        }

        public bool IsDisposing => _isDisposing;

        public List<Analyzer> Analyzers { get; } = new List<Analyzer>();

        public CancellationTokenSource CancellationTokenSource { get; } = new CancellationTokenSource();

        public bool Cancelled => CancellationTokenSource.IsCancellationRequested;

        public void AddAnalyzer(Sample sample)
        {
            Analyzers.Add(new Analyzer(sample));
        }

        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            lbDescription.Text = Cancelled ? "Cancelling" : $"Analyzing {Analyzers.Count} sample(s)";
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            CancellationTokenSource.Cancel();
            // Disabling the button blocks a second click, and the label shows Cancelling from the
            // next timer tick.
            btCancel.Enabled = false;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing the window by hand cancels the analyzers as well.
            if (e.CloseReason == CloseReason.UserClosing)
                CancellationTokenSource.Cancel();
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            // Set before the base dispose, so the flag is true from the start of disposal.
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
            timerUpdate = new System.Windows.Forms.Timer();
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
            progressBar.MarqueeAnimationSpeed = 30;
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(360, 23);
            progressBar.Style = ProgressBarStyle.Marquee;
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
            timerUpdate.Interval = 200;
            timerUpdate.Tick += timerUpdate_Tick;
            //
            // FormAnalyzeProgress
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
            Name = "FormAnalyzeProgress";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Analyzing";
            ResumeLayout(false);
        }
    }
}
