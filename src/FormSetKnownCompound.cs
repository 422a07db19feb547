/*
 * Builds its controls in code and lists the enabled entries of the cached well-known compound
 * list. A double-click, the Set button or Enter applies the selection. SetCompound finds the peak
 * that covers the batch's current RT, copies the compound's name, CAS and RI onto it, marks both
 * the peak and the peak list as modified, and closes the window.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace UnknownProcessor
{
    /// <summary>
    /// Picks a well-known compound for the retention time clicked in the chromatogram view.
    /// </summary>
    public class FormSetKnownCompound : Form
    {
        private readonly Batch _batch;
        private readonly ListBox lbCompounds;

        public FormSetKnownCompound(Batch batch)
        {
            _batch = batch;
            Text = $"Set well-known compound at RT {batch.CurrentRt:F3}";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Size = new System.Drawing.Size(300, 400);

            lbCompounds = new ListBox
            {
                Dock = DockStyle.Fill,
                DisplayMember = nameof(WellKnownCompound.Name),
                IntegralHeight = false
            };
            lbCompounds.Items.AddRange(WellKnownCompoundList.FromCache().Where(c => c.Enabled).Cast<object>().ToArray());
            lbCompounds.DoubleClick += (sender, e) => SetCompound();

            var btSet = new Button { Text = "Set", Dock = DockStyle.Right };
            btSet.Click += (sender, e) => SetCompound();
            var btClose = new Button { Text = "Close", Dock = DockStyle.Right };
            btClose.Click += (sender, e) => Close();
            var pnButtons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            pnButtons.Controls.Add(btSet);
            pnButtons.Controls.Add(btClose);

            Controls.Add(lbCompounds);
            Controls.Add(pnButtons);
            AcceptButton = btSet;
            CancelButton = btClose;
        }

        private void SetCompound()
        {
            // With nothing selected, the window stays open and nothing changes.
            if (!(lbCompounds.SelectedItem is WellKnownCompound compound))
                return;
            // The RT is read again when the compound is applied, so it may differ from the one
            // shown in the title.
            var rt = _batch.CurrentRt;
            // Both bounds count: a peak from 4.200 to 4.350 holds RT 4.350.
            bool Holds(Peak p) => p != null && p.StartX <= rt && rt <= p.EndX;
            // The peak list's current peak wins when it covers the RT. Otherwise the first
            // covering peak of the current sample's chromatograms is used; null chromatograms are
            // skipped, and with no current sample the result is null.
            var peak = Holds(_batch.PeakList.Current)
                           ? _batch.PeakList.Current
                           : _batch.SampleList.Current?.Chromatograms.Values.Where(c => c != null).SelectMany(c => c.Peaks).FirstOrDefault(Holds);
            if (peak == null)
            {
                MessageBox.Show(this, $"No peak of the current sample at RT {rt:F3}.", Text);
                return;
            }
            peak.Name = compound.Name;
            peak.Cas = compound.Cas;
            peak.LibRi = compound.Ri;
            peak.SetModified();
            _batch.PeakList.SetItemModified();
            Close();
        }
    }
}
