using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TenTec.Windows.iGridLib;
using UnknownProcessor.Extensions;
using UnknownProcessor.Grid;
using ZedGraph;

namespace UnknownProcessor
{
    /// <summary>
    /// Task window for the ion chromatograms of the current peak's strongest masses, one
    /// IonChromatogramMass row per mass. The rows follow the current peak; extracting and drawing
    /// the chromatograms in the plot belongs to the issue "Spectrum, ion chromatogram and
    /// structure views".
    /// </summary>
    public class FormIonChromatogram : FormWithSettings
    {
        private const int MassCount = 10;

        private static FormIonChromatogram _instance;
        private readonly Batch _batch;

        private Panel panelButtons;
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

            var pane = plot.GraphPane;
            pane.Title.Text = "Ion chromatograms";
            pane.XAxis.Title.Text = "RT";
            pane.YAxis.Title.Text = "Abundance";

            _batch.PeakList.OnCurrentChanged += PeakCurrentChanged;
            PeakCurrentChanged();
        }

        public static void ShowInstance(Batch batch, bool dialog = false)
        {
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
        /// Lists the strongest masses of the current peak's spectrum, with the same masses in the
        /// reference sample's matching peak beside them.
        /// </summary>
        private void PeakCurrentChanged()
        {
            var peak = _batch.PeakList.Current;
            if (peak == null || !peak.HasSpectrum)
            {
                grid.SetItems(Enumerable.Empty<IonChromatogramMass>());
                return;
            }

            var reference = peak.ReferenceSamplePeak;
            var referencePoints = reference != null && reference.HasSpectrum ? reference.Spectrum.SpectrumPoints.NormPoints.ToList() : null;
            var rows = peak.Spectrum.SpectrumPoints.NormPoints
                           .OrderByDescending(p => p.Y)
                           .Take(MassCount)
                           .Select(p =>
                                   {
                                       var mass = (ushort)Math.Round(p.X);
                                       var referenceHeight = referencePoints?.Where(r => (ushort)Math.Round(r.X) == mass).Select(r => r.Y).FirstOrDefault() ?? 0;
                                       return new IonChromatogramMass
                                              {
                                                  Mass = mass,
                                                  Rt = peak.Rt,
                                                  NormHeight = (ushort)Math.Round(p.Y),
                                                  RRt = reference?.Rt ?? 0,
                                                  RNormHeight = (ushort)Math.Round(referenceHeight),
                                                  Sample = true,
                                                  Reference = reference != null
                                              };
                                   })
                           .ToList();
            grid.SetItems(rows);
        }

        private void InitializeComponent()
        {
            panelButtons = new Panel();
            grid = new Grid.Grid();
            splitter = new Splitter();
            panelPlot = new Panel();
            plot = new ZedGraphControl();
            ((ISupportInitialize)grid).BeginInit();
            panelPlot.SuspendLayout();
            SuspendLayout();
            //
            // panelButtons
            //
            panelButtons.Dock = DockStyle.Right;
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(108, 500);
            //
            // grid
            //
            grid.Dock = DockStyle.Left;
            grid.Name = "grid";
            grid.SelectionMode = iGSelectionMode.MultiExtended;
            grid.Size = new Size(420, 500);
            grid.TabIndex = 1;
            //
            // splitter
            //
            splitter.Location = new Point(420, 0);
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
            Controls.Add(grid);
            Controls.Add(panelButtons);
            Name = "FormIonChromatogram";
            Text = "Ion chromatogram";
            ((ISupportInitialize)grid).EndInit();
            panelPlot.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
