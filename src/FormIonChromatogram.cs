/*
 * Plots extracted ion chromatograms for the peak that is current in the batch's peak list, with a
 * grid of one row per mass beside the plot. PeakCurrentChanged runs on every change of current
 * peak and after each add or remove of a user mass. It picks the masses, reads their traces from
 * the peak's sample and, when a different sample is the reference, from that one too, and rebuilds
 * the rows and lines, carrying ticks over from the rows it replaces. ApplyVisibility then shows or
 * hides lines from the ticks and rescales Y; it also runs after each committed grid edit. Scan
 * data is opened once per sample, and user masses are kept from one peak to the next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using TenTec.Windows.iGridLib;
using UnknownProcessor.Extensions;
using UnknownProcessor.Grid;
using ZedGraph;

namespace UnknownProcessor
{
    /// <summary>
    /// Task window for the extracted ion chromatograms of the current peak's strongest masses and
    /// of masses the user adds, in the peak's sample (solid) and in the reference sample (dashed).
    /// One IonChromatogramMass row per mass: D shows its lines, S the sample's, R the reference's.
    /// </summary>
    public class FormIonChromatogram : FormWithSettings
    {
        /// <summary>
        /// Number of strongest spectrum masses taken per peak; user masses are added on top of
        /// these.
        /// </summary>
        private const int MassCount = 10;

        /// <summary>
        /// Colours are handed out by row position, so the eleventh row and later reuse colours from
        /// the start.
        /// </summary>
        private static readonly Color[] Colors =
        {
            Color.Blue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Teal, Color.Brown,
            Color.Magenta, Color.Olive, Color.SteelBlue
        };

        /// <summary>
        /// The one window that ShowInstance reuses until it is disposed.
        /// </summary>
        private static FormIonChromatogram _instance;
        private readonly Batch _batch;
        /// <summary>
        /// Masses typed by the user; they stay in the list when the current peak changes and are
        /// added to every peak's rows.
        /// </summary>
        private readonly List<ushort> _userMasses = new List<ushort>();
        /// <summary>
        /// Data access per sample, opened through Analyzer on first use and kept for the form's
        /// life.
        /// </summary>
        private readonly Dictionary<Sample, DataAccess> _scans = new Dictionary<Sample, DataAccess>();
        /// <summary>
        /// Dashed reference line of each row; the solid sample line is kept on the row's own
        /// LineItem.
        /// </summary>
        private readonly Dictionary<IonChromatogramMass, LineItem> _referenceLines = new Dictionary<IonChromatogramMass, LineItem>();

        private Panel panelButtons;
        private Panel panelLeft;
        private Panel panelMass;
        private TextBox tbMass;
        private Button btAddMass;
        private Button btRemoveMass;
        private Grid.Grid grid;
        private Splitter splitter;
        private Panel panelPlot;
        private ZedGraphControl plot;

        public FormIonChromatogram(Batch batch)
        {
            _batch = batch;
            InitializeComponent();

            WindowButtons.SetParent(panelButtons, batch).HideExport();
            grid.SetupColumns<IonChromatogramMass>(true);
            grid.AfterCommitEdit += (s, e) => ApplyVisibility();
            grid.CellDynamicFormatting += Grid_CellDynamicFormatting;

            var pane = plot.GraphPane;
            pane.Title.Text = "Ion chromatograms";
            pane.XAxis.Title.Text = "RT";
            pane.YAxis.Title.Text = "Abundance";
            pane.Legend.IsVisible = false;

            // Removed again in OnClosing; the call right after fills the window for the peak that
            // is already current.
            _batch.PeakList.OnCurrentChanged += PeakCurrentChanged;
            PeakCurrentChanged();
        }

        public static void ShowInstance(Batch batch, bool dialog = false)
        {
            // A window shown modally is not disposed on closing, so Dispose is called after
            // ShowDialog; the next call then builds a new window, just as it does for a closed
            // modeless one.
            if (_instance == null || _instance.IsDisposed)
                _instance = new FormIonChromatogram(batch);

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

        /// <summary>
        /// The row of one mass: RT and height at the maximum of its ion chromatogram within the
        /// peak's range, and the same within the reference range when there is a reference trace.
        /// </summary>
        public static IonChromatogramMass MassRow(ushort mass, DataPoint[] trace, DataRange range, DataPoint[] referenceTrace, DataRange referenceRange)
        {
            var max = MaxIn(trace, range);
            // With no reference trace, RRt and RHeight stay 0 and R is unticked; S always starts
            // ticked.
            var referenceMax = referenceTrace == null ? (DataPoint?)null : MaxIn(referenceTrace, referenceRange);
            return new IonChromatogramMass
                   {
                       Mass = mass,
                       Rt = max.X,
                       Height = max.Y,
                       RRt = referenceMax?.X ?? 0,
                       RHeight = referenceMax?.Y ?? 0,
                       Sample = true,
                       Reference = referenceTrace != null
                   };
        }

        /// <summary>
        /// Heights as parts of the highest of the rows, 999 for the highest.
        /// </summary>
        public static void Normalize(IList<IonChromatogramMass> rows)
        {
            // DefaultIfEmpty gives 0 for an empty list, and a top of 0 makes every normalised
            // height 0. Example: heights 400 and 100 give 999 and 250 (999·100/400 = 249.75).
            var top = rows.Select(r => r.Height).DefaultIfEmpty(0).Max();
            var referenceTop = rows.Select(r => r.RHeight).DefaultIfEmpty(0).Max();
            foreach (var row in rows)
            {
                row.NormHeight = top > 0 ? (ushort)Math.Round(999 * row.Height / top) : (ushort)0;
                row.RNormHeight = referenceTop > 0 ? (ushort)Math.Round(999 * row.RHeight / referenceTop) : (ushort)0;
            }
        }

        private static DataPoint MaxIn(DataPoint[] trace, DataRange range)
        {
            var inside = trace.Where(p => range.Contains(p.X)).ToList();
            // Keeps the first of equally high points, since only a strictly higher Y replaces it;
            // with no point in range the result is (0, 0), shown as RT 0 and height 0.
            return inside.Count == 0 ? new DataPoint(0, 0) : inside.Aggregate((a, b) => b.Y > a.Y ? b : a);
        }

        /// <summary>
        /// The peak's own range; a peak without one counts 0.05 min either side of its RT.
        /// </summary>
        private static DataRange PeakRange(Peak peak) =>
            peak.EndX > peak.StartX ? new DataRange(peak.StartX, peak.EndX) : new DataRange(peak.Rt - 0.05, peak.Rt + 0.05);

        private DataAccess Scans(Sample sample)
        {
            // Null stands for "no trace"; each new sample costs one Analyzer, after which the
            // dictionary answers.
            if (sample?.DataFile == null)
                return null;
            if (!_scans.TryGetValue(sample, out var scans))
                _scans[sample] = scans = new Analyzer(sample).GetDataAccess();
            return scans;
        }

        private void PeakCurrentChanged()
        {
            var pane = plot.GraphPane;
            // Rows of the peak being replaced, keyed by mass and read before the grid is refilled;
            // masses are distinct, so the keys cannot clash.
            var previous = grid.GetItems<IonChromatogramMass>().ToDictionary(r => r.Mass);
            // Masses that had a dashed line before the clear below; only these carry their R tick
            // over.
            var hadReference = new HashSet<ushort>(_referenceLines.Keys.Select(r => r.Mass));
            pane.CurveList.Clear();
            _referenceLines.Clear();

            var peak = _batch.PeakList.Current;
            var sample = peak?.Chromatogram?.Sample;
            // With no peak, no spectrum or no scan data, the grid and plot are emptied and the
            // title reset.
            var scans = peak != null && peak.HasSpectrum ? Scans(sample) : null;
            if (scans == null)
            {
                grid.SetItems(Enumerable.Empty<IonChromatogramMass>());
                pane.Title.Text = "Ion chromatograms";
                plot.AxisChange();
                plot.Invalidate();
                return;
            }

            // A peak from the reference sample itself gets no reference lines.
            var referenceSample = _batch.ReferenceSample == sample ? null : _batch.ReferenceSample;
            var referenceScans = Scans(referenceSample);
            var range = PeakRange(peak);
            // Falls back to the peak's own range when the reference sample has no matching peak.
            var referenceRange = peak.ReferenceSamplePeak != null && referenceSample != null ? PeakRange(peak.ReferenceSamplePeak) : range;
            // Spectrum points are grouped by rounded m/z, so 90.9 and 91.2 both count toward 91
            // with their Y summed. The ten largest sums come first, then user masses; Distinct
            // keeps the first place, so a user mass already in the top ten is not listed twice.
            var masses = peak.Spectrum.SpectrumPoints.Points
                             .GroupBy(p => (ushort)Math.Round(p.X))
                             .OrderByDescending(g => g.Sum(p => p.Y))
                             .Take(MassCount)
                             .Select(g => g.Key)
                             .Concat(_userMasses)
                             .Distinct()
                             .ToList();

            var rows = new List<IonChromatogramMass>();
            foreach (var mass in masses)
            {
                var trace = scans.GetIonChromatogram(mass);
                var referenceTrace = referenceScans?.GetIonChromatogram(mass);
                var row = MassRow(mass, trace, range, referenceTrace, referenceRange);
                row.UserAdded = _userMasses.Contains(mass);
                // Colour follows the row's position, so the solid and dashed lines of a mass share
                // one colour.
                var color = Colors[rows.Count % Colors.Length];
                row.LineItem = AddLine(pane, $"{mass}", trace, color);
                if (referenceTrace != null)
                {
                    var line = AddLine(pane, $"{mass} reference", referenceTrace, color);
                    line.Line.Style = System.Drawing.Drawing2D.DashStyle.Dash;
                    _referenceLines[row] = line;
                }
                // A mass that stays from the previous peak keeps its ticks; R only where that peak
                // had a reference line to untick.
                if (previous.TryGetValue(mass, out var old))
                {
                    row.Display = old.Display;
                    row.Sample = old.Sample;
                    if (hadReference.Contains(mass))
                        row.Reference = old.Reference && referenceTrace != null;
                }
                rows.Add(row);
            }
            // Normalised heights are filled in before the rows reach the grid.
            Normalize(rows);
            grid.SetItems(rows);

            pane.Title.Text = $"{sample.SampleName} RT {peak.Rt:0.000}" + (referenceScans != null ? $" / reference {referenceSample.SampleName}" : "");
            // The X axis shows two peak widths either side. Example: a range of 5.00–5.10 gives
            // width 0.10 and an axis from 4.80 to 5.30; a zero-width range counts as 0.05.
            var width = Math.Max(range.Size, 0.05);
            pane.XAxis.Scale.Min = range.Min - 2 * width;
            pane.XAxis.Scale.Max = range.Max + 2 * width;
            ApplyVisibility();
        }

        private static LineItem AddLine(GraphPane pane, string label, DataPoint[] trace, Color color)
        {
            var line = pane.AddCurve(label, trace.Select(p => p.X).ToArray(), trace.Select(p => p.Y).ToArray(), color, SymbolType.None);
            line.Line.IsAntiAlias = true;
            return line;
        }

        /// <summary>
        /// D hides or shows both lines of a row, S and R the sample's and the reference's; the Y
        /// scale follows the lines shown.
        /// </summary>
        private void ApplyVisibility()
        {
            foreach (var row in grid.GetItems<IonChromatogramMass>())
            {
                if (row.LineItem != null)
                    row.LineItem.Line.IsVisible = row.Sample;
                // A reference line is shown only when both D and R are ticked.
                if (_referenceLines.TryGetValue(row, out var line))
                    line.IsVisible = row.Display && row.Reference;
            }

            var pane = plot.GraphPane;
            var xRange = new DataRange(pane.XAxis.Scale.Min, pane.XAxis.Scale.Max);
            // Only points inside the current X axis are used. Example: the highest visible point
            // is 2000, so Y runs 0–2200; with nothing visible the top is 0 and the axis becomes
            // 0–1.
            var top = pane.CurveList.Where(c => c.IsVisible && ((LineItem)c).Line.IsVisible)
                          .SelectMany(c => Enumerable.Range(0, c.Points.Count).Select(i => c.Points[i]))
                          .Where(p => xRange.Contains(p.X))
                          .Select(p => p.Y)
                          .DefaultIfEmpty(0)
                          .Max();
            pane.YAxis.Scale.Min = 0;
            pane.YAxis.Scale.Max = Math.Max(top * 1.1, 1);
            plot.AxisChange();
            plot.Invalidate();
            grid.Invalidate();
        }

        private void Grid_CellDynamicFormatting(object sender, iGCellDynamicFormattingEventArgs e)
        {
            var row = grid.GetItem<IonChromatogramMass>(e.RowIndex);
            // Only the Mass cell is coloured: its background is the row's colour, with a
            // contrasting text colour.
            if (row != null && grid.Cols[e.ColIndex].Key == nameof(IonChromatogramMass.Mass))
            {
                e.BackColor = row.Color;
                e.ForeColor = row.Color.ContrastColor();
            }
        }

        private void btAddMass_Click(object sender, EventArgs e)
        {
            // Only a whole number from 1 to 65535 is accepted; anything else shows the hint and
            // leaves the list unchanged.
            if (!ushort.TryParse(tbMass.Text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var mass) || mass == 0)
            {
                MessageBox.Show(this, "Type a whole mass (m/z), e.g. 91.", Text);
                return;
            }
            // Typing a mass already in the list adds nothing, but the view is still rebuilt.
            if (!_userMasses.Contains(mass))
                _userMasses.Add(mass);
            tbMass.Clear();
            PeakCurrentChanged();
        }

        private void btRemoveMass_Click(object sender, EventArgs e)
        {
            // Takes the selected rows plus the current row; List.Remove ignores masses the user
            // did not add, and a removed mass still shows if it is among the peak's top ten.
            foreach (var row in grid.GetSelectedItems<IonChromatogramMass>().Concat(new[] { grid.GetCurrentItem<IonChromatogramMass>() }).Where(r => r != null))
                _userMasses.Remove(row.Mass);
            PeakCurrentChanged();
        }

        private void tbMass_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;
            // Keeps the Enter keypress from reaching the text box, so only the add runs.
            e.SuppressKeyPress = true;
            btAddMass.PerformClick();
        }

        private void InitializeComponent()
        {
            panelButtons = new Panel();
            panelLeft = new Panel();
            panelMass = new Panel();
            tbMass = new TextBox();
            btAddMass = new Button();
            btRemoveMass = new Button();
            grid = new Grid.Grid();
            splitter = new Splitter();
            panelPlot = new Panel();
            plot = new ZedGraphControl();
            ((ISupportInitialize)grid).BeginInit();
            panelLeft.SuspendLayout();
            panelMass.SuspendLayout();
            panelPlot.SuspendLayout();
            SuspendLayout();
            //
            // panelButtons
            //
            panelButtons.Dock = DockStyle.Right;
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(108, 500);
            //
            // tbMass
            //
            tbMass.Location = new Point(4, 5);
            tbMass.Name = "tbMass";
            tbMass.Size = new Size(70, 20);
            tbMass.TabIndex = 0;
            tbMass.KeyDown += tbMass_KeyDown;
            //
            // btAddMass
            //
            btAddMass.Location = new Point(80, 3);
            btAddMass.Name = "btAddMass";
            btAddMass.Size = new Size(90, 24);
            btAddMass.TabIndex = 1;
            btAddMass.Text = "Add mass";
            btAddMass.Click += btAddMass_Click;
            //
            // btRemoveMass
            //
            btRemoveMass.Location = new Point(176, 3);
            btRemoveMass.Name = "btRemoveMass";
            btRemoveMass.Size = new Size(110, 24);
            btRemoveMass.TabIndex = 2;
            btRemoveMass.Text = "Remove added";
            btRemoveMass.Click += btRemoveMass_Click;
            //
            // panelMass
            //
            panelMass.Controls.Add(tbMass);
            panelMass.Controls.Add(btAddMass);
            panelMass.Controls.Add(btRemoveMass);
            panelMass.Dock = DockStyle.Top;
            panelMass.Name = "panelMass";
            panelMass.Size = new Size(420, 30);
            //
            // grid
            //
            grid.Dock = DockStyle.Fill;
            grid.Name = "grid";
            grid.SelectionMode = iGSelectionMode.MultiExtended;
            grid.TabIndex = 1;
            //
            // panelLeft
            //
            panelLeft.Controls.Add(grid);
            panelLeft.Controls.Add(panelMass);
            panelLeft.Dock = DockStyle.Left;
            panelLeft.Name = "panelLeft";
            panelLeft.Size = new Size(540, 500);
            //
            // splitter
            //
            splitter.Location = new Point(540, 0);
            splitter.Name = "splitter";
            splitter.Size = new Size(3, 500);
            //
            // plot
            //
            plot.Dock = DockStyle.Fill;
            plot.Name = "plot";
            plot.TabIndex = 0;
            //
            // panelPlot
            //
            panelPlot.Controls.Add(plot);
            panelPlot.Dock = DockStyle.Fill;
            panelPlot.Name = "panelPlot";
            //
            // FormIonChromatogram
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1100, 500);
            Controls.Add(panelPlot);
            Controls.Add(splitter);
            Controls.Add(panelLeft);
            Controls.Add(panelButtons);
            Name = "FormIonChromatogram";
            Text = "Ion chromatogram";
            ((ISupportInitialize)grid).EndInit();
            panelMass.ResumeLayout(false);
            panelMass.PerformLayout();
            panelLeft.ResumeLayout(false);
            panelPlot.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
