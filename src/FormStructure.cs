using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UnknownProcessor.Extensions;

namespace UnknownProcessor
{
    /// <summary>
    /// Follows the batch's current peak and shows the compound it was named after. Drawing the
    /// structure from a MOL file belongs to the issue "Spectrum, ion chromatogram and structure
    /// views".
    /// </summary>
    public class FormStructure : FormWithSettings
    {
        private static FormStructure _instance;
        private readonly Batch _batch;

        private Label lbCompound;

        public FormStructure(Batch batch)
        {
            _batch = batch;
            InitializeComponent();
            _batch.PeakList.OnCurrentChanged += PeakCurrentChanged;
            PeakCurrentChanged();
        }

        public static void ShowInstance(Batch batch, bool dialog = false)
        {
            if (_instance == null || _instance.IsDisposed)
                _instance = new FormStructure(batch);

            if (dialog)
            {
                _instance.ShowDialog();
                _instance.Dispose();
            }
            else
            {
                _instance.Show();
                _instance.RestoreIfMinimized();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            _batch.PeakList.OnCurrentChanged -= PeakCurrentChanged;
            base.OnClosing(e);
        }

        private void PeakCurrentChanged()
        {
            var peak = _batch.PeakList.Current;
            if (peak == null)
                lbCompound.Text = "No current peak";
            else if (string.IsNullOrWhiteSpace(peak.Name))
                lbCompound.Text = $"Unidentified peak at RT {peak.Rt:0.000}";
            else
                lbCompound.Text = $"{peak.Name}\r\nCAS: {peak.Cas}\r\nRT: {peak.Rt:0.000}";
        }

        private void InitializeComponent()
        {
            lbCompound = new Label();
            SuspendLayout();
            //
            // lbCompound
            //
            lbCompound.Dock = DockStyle.Fill;
            lbCompound.Font = new Font(Font.FontFamily, 11F);
            lbCompound.Name = "lbCompound";
            lbCompound.Padding = new Padding(8);
            //
            // FormStructure
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(400, 300);
            Controls.Add(lbCompound);
            Name = "FormStructure";
            Text = "Structure";
            ResumeLayout(false);
        }
    }
}
