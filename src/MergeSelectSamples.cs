/*
 * Lists the source batch's samples, each one ticked, and hands back the ticked ones after the
 * dialog closes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace UnknownProcessor
{
    /// <summary>
    /// Chooses which samples of the batch being merged join the open batch; all are ticked at
    /// first.
    /// </summary>
    public class MergeSelectSamples : Form
    {
        private readonly List<Sample> _samples;

        private CheckedListBox clbSamples;
        private FlowLayoutPanel pnButtons;
        private Button btOk;
        private Button btCancel;

        public MergeSelectSamples(Batch source)
        {
            InitializeComponent();
            _samples = source.SampleList.ToList();
            foreach (var sample in _samples)
                clbSamples.Items.Add(sample.FileNameWithoutExtension + "  " + sample.SampleName, true);
        }

        /// <summary>
        /// Checked indices map straight into _samples because the items were added in the same
        /// order and the list isn't sorted.
        /// </summary>
        public List<Sample> GetSelectedSamples() => clbSamples.CheckedIndices.Cast<int>().Select(i => _samples[i]).ToList();

        private void InitializeComponent()
        {
            clbSamples = new CheckedListBox();
            pnButtons = new FlowLayoutPanel();
            btOk = new Button();
            btCancel = new Button();
            pnButtons.SuspendLayout();
            SuspendLayout();
            //
            // clbSamples
            //
            clbSamples.CheckOnClick = true;
            clbSamples.Dock = DockStyle.Fill;
            clbSamples.IntegralHeight = false;
            clbSamples.Name = "clbSamples";
            clbSamples.TabIndex = 0;
            //
            // btCancel
            //
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Name = "btCancel";
            btCancel.TabIndex = 2;
            btCancel.Text = "Cancel";
            btCancel.UseVisualStyleBackColor = true;
            //
            // btOk
            //
            btOk.DialogResult = DialogResult.OK;
            btOk.Name = "btOk";
            btOk.TabIndex = 1;
            btOk.Text = "OK";
            btOk.UseVisualStyleBackColor = true;
            //
            // pnButtons
            //
            pnButtons.AutoSize = true;
            pnButtons.Controls.Add(btCancel);
            pnButtons.Controls.Add(btOk);
            pnButtons.Dock = DockStyle.Bottom;
            pnButtons.FlowDirection = FlowDirection.RightToLeft;
            pnButtons.Name = "pnButtons";
            //
            // MergeSelectSamples
            //
            AcceptButton = btOk;
            CancelButton = btCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(400, 360);
            Controls.Add(clbSamples);
            Controls.Add(pnButtons);
            MinimizeBox = false;
            Name = "MergeSelectSamples";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Samples to merge";
            pnButtons.ResumeLayout(false);
            pnButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
