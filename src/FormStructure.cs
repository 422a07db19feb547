/*
 * Keeps one structure window per program that follows the batch's peak list. It subscribes to the
 * list's current-changed and list-modified events in the constructor and unsubscribes when the
 * window closes. Each event rebuilds the label text and parses the MOL file chosen by FindMolFile
 * into a MolStructure, which the double-buffered panel draws on every paint. Read and parse
 * failures are logged and reported in the label instead of being thrown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UnknownProcessor.Extensions;

namespace UnknownProcessor
{
    /// <summary>
    /// Follows the batch's current peak and shows the compound it was named after: name, formula,
    /// CAS number and the structure from a MOL file in the library's folder.
    /// </summary>
    public class FormStructure : FormWithSettings
    {
        /// <summary>
        /// The window stays tied to the batch it was created with: later calls that pass another
        /// batch reuse the open window.
        /// </summary>
        private static FormStructure _instance;
        private readonly Batch _batch;
        /// <summary>
        /// Null means the panel draws nothing. It is cleared first on every change, so a failed
        /// read shows an empty panel rather than the previous structure.
        /// </summary>
        private MolStructure _structure;

        private Label lbCompound;
        private StructurePanel panelStructure;

        /// <summary>
        /// A panel that paints again, without flicker, whenever its size changes.
        /// </summary>
        private class StructurePanel : Panel
        {
            public StructurePanel()
            {
                DoubleBuffered = true;
                ResizeRedraw = true;
            }
        }

        public FormStructure(Batch batch)
        {
            _batch = batch;
            InitializeComponent();
            _batch.PeakList.OnCurrentChanged += PeakCurrentChanged;
            // An undo or a deletion may drop the current peak without a current-changed event.
            _batch.PeakList.OnListModified += PeakCurrentChanged;
            // The label is filled before the window is first shown.
            PeakCurrentChanged();
        }

        public static void ShowInstance(Batch batch, bool dialog = false)
        {
            if (_instance == null || _instance.IsDisposed)
                _instance = new FormStructure(batch);

            if (dialog)
            {
                // After a modal showing the window is disposed, so the next call creates a new
                // one.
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
            _batch.PeakList.OnListModified -= PeakCurrentChanged;
            base.OnClosing(e);
        }

        /// <summary>
        /// The first of "CAS.mol" and "Name.mol" found in the folder of the peak's library, then in
        /// the folders of the method's libraries; null when there is none.
        /// </summary>
        public static string FindMolFile(Peak peak)
        {
            var invalid = Path.GetInvalidFileNameChars();
            // Characters not allowed in file names become '_': "x/y" gives "x_y.mol". With both
            // CAS and name blank the list is empty and the result is null.
            var names = new[] { peak.Cas, peak.Name }
                        .Where(n => !string.IsNullOrWhiteSpace(n))
                        .Select(n => new string(n.Trim().Select(c => invalid.Contains(c) ? '_' : c).ToArray()) + ".mol")
                        .ToList();
            // Folders are searched in this order: the accepted hit's library, the peak's library,
            // then each library definition's file. Duplicate folders keep their first place.
            // Within each folder the CAS name is tried before the compound name, and the first
            // file that exists is returned.
            return new[] { peak.AcceptedHit?.LibEntry?.Library, peak.Library }
                   .Concat(LibraryDefinitionList.FromCache().Select(d => d.FileName))
                   .Where(f => !string.IsNullOrWhiteSpace(f))
                   .Select(Path.GetDirectoryName)
                   .Where(d => !string.IsNullOrEmpty(d))
                   .Distinct()
                   .SelectMany(d => names.Select(n => Path.Combine(d, n)))
                   .FirstOrDefault(File.Exists);
        }

        private void PeakCurrentChanged()
        {
            _structure = null;
            var peak = _batch.PeakList.Current;
            if (peak == null)
                lbCompound.Text = "No current peak";
            else if (string.IsNullOrWhiteSpace(peak.Name))
                lbCompound.Text = $"Unidentified peak at RT {peak.Rt:0.000}";
            else
            {
                // Formula stays empty when the peak has no accepted hit with a library entry.
                var text = $"{peak.Name}\r\nFormula: {peak.AcceptedHit?.LibEntry?.Formula}\r\nCAS: {peak.Cas}\r\nRT: {peak.Rt:0.000}";
                var file = FindMolFile(peak);
                if (file == null)
                    text += "\r\nNo structure file (CAS.mol or Name.mol beside the library)";
                else
                {
                    try
                    {
                        // Only I/O, format and access errors are caught here; any other exception
                        // propagates to the caller.
                        _structure = MolStructure.Parse(File.ReadAllLines(file));
                    }
                    catch (Exception e) when (e is IOException || e is FormatException || e is UnauthorizedAccessException)
                    {
                        Logging.Logging.Error($"{file}: {e.Message}", nameof(FormStructure));
                        text += $"\r\nStructure file not readable: {Path.GetFileName(file)}";
                    }
                }
                lbCompound.Text = text;
            }
            // Invalidate runs in every case, so a cleared structure also erases the old drawing.
            panelStructure.Invalidate();
        }

        private void panelStructure_Paint(object sender, PaintEventArgs e)
        {
            // The structure is fitted to the panel's whole client area using the form's font.
            _structure?.Draw(e.Graphics, panelStructure.ClientRectangle, Font);
        }

        private void InitializeComponent()
        {
            lbCompound = new Label();
            panelStructure = new StructurePanel();
            SuspendLayout();
            //
            // lbCompound
            //
            lbCompound.Dock = DockStyle.Top;
            lbCompound.Font = new Font(Font.FontFamily, 11F);
            lbCompound.Name = "lbCompound";
            lbCompound.Padding = new Padding(8);
            lbCompound.Size = new Size(400, 110);
            //
            // panelStructure
            //
            panelStructure.BackColor = Color.White;
            panelStructure.Dock = DockStyle.Fill;
            panelStructure.Name = "panelStructure";
            panelStructure.Paint += panelStructure_Paint;
            //
            // FormStructure
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(420, 440);
            Controls.Add(panelStructure);
            Controls.Add(lbCompound);
            Name = "FormStructure";
            Text = "Structure";
            ResumeLayout(false);
        }
    }
}
