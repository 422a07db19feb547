/*
 * Hosts the chromatogram plot for one batch as a single shared window and connects its side panel,
 * keyboard shortcuts and batch events to the plot control. On load, LoadSettings copies user and
 * method settings into the controls and only then opens the gate flag. From then on each control
 * handler writes every setting back through SaveSettings before asking the plot to redraw. The
 * left-mouse tool is kept in step in both directions: choosing an entry in cbxTool installs the
 * matching tool on every pane, and a tool change raised by the plot moves the combo box to the
 * matching index. Static members let other windows reach the shared instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MoreLinq;
using UnknownProcessor.ChromTools;
using UnknownProcessor.Extensions;
using UnknownProcessor.Utils;
using ZedGraph;


namespace UnknownProcessor
{
    public partial class FormChromatogram : FormWithSettings
    {
        /// <summary>
        /// Stays false until LoadSettings ends. Assigning Checked or SelectedIndex while loading
        /// raises the change handlers, and SaveSettings returns early while this is false, so those
        /// handlers cannot overwrite stored settings with designer defaults.
        /// </summary>
        private bool _settingsLoaded;
        /// <summary>
        /// The one shared window. The constructor sets it, and ShowInstance replaces it once it is
        /// null or disposed; ScrollToRt and IsActive read it.
        /// </summary>
        private static FormChromatogram _instance;
        private readonly Batch _batch;
        /// <summary>
        /// Windows message code for mouse movement, compared in PreFilterMessage.
        /// </summary>
        private const int WM_MOUSEMOVE = 0x0200;


        #region Form

        /// <summary>
        /// Private, so windows are only created through ShowInstance, which reuses the shared
        /// instance.
        /// </summary>
        private FormChromatogram(Batch batch)
        {
            _instance = this;

            _batch = batch;

            InitializeComponent();

            // Must run after InitializeComponent, because the plot control only exists once the
            // designer code has created it.
            plot.Init(batch);
            // Places the shared window buttons for this batch into panelButtons, then calls
            // HideExport on the result.
            WindowButtons.SetParent(panelButtons, batch).HideExport();
            // The items are the PeakLabels enum names, so SaveSettings can read the chosen text
            // back with Enum.TryParse and LoadSettings can select an item by assigning its name as
            // Text.
            cxPeakLabel.Items.AddRange(Enum.GetNames(typeof(PeakLabels)).Cast<object>().ToArray());

            // This subscription is made in the constructor, not in OnLoad; OnClosed removes it.
            _batch.CurrentRtChanged += CurrentRtChanged;
        }

        /// <summary>
        /// Moves the active tool of each pane to the batch's current retention time, but only on
        /// panes whose spectrum-selected marker is visible. The tool gets a zero-width range, with
        /// the same point at both ends and a Y of 0. Panes without an active tool are skipped by
        /// the null check. The whole plot is redrawn afterwards.
        /// </summary>
        private void CurrentRtChanged(object sender, EventArgs e)
        {          
            plot.Plot.Panes.ForEach(p =>
            {
                if (!p.SpectrumSelectedTool.IsVisible)
                    return;
                var dp = new DataPoint(_batch.CurrentRt, 0);
                p.ActiveTool?.SetDataPoints(dp, dp);
            });
            plot.Plot.Invalidate(true);
        }

        private void ShowSpectrumRequested(object sender, EventArgs e)
        {
            FormSpectrum.ShowInstance(_batch, false, false);
        }

        /// <summary>
        /// Does nothing unless this window or a control in it has focus. This stops other windows
        /// from scrolling the plot while the user works elsewhere.
        /// </summary>
        public static void ScrollToRt(double rt)
        {
            if (!(_instance?.ContainsFocus ?? false))
                return;

            if (_instance?.IsDisposed ?? true)
                return;
            _instance.plot.Plot.ScrollRtInCenter(rt);
        }

        /// <summary>
        /// The context menu handler is attached before base.OnLoad. Settings are loaded after it,
        /// so the controls are already created when their values are assigned.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            plot.tsmiSetWellKnownCompound.Click += TsmiSetWellKnownCompoundOnClick;

            base.OnLoad(e);

            LoadSettings();
            plot.ReviewHit += ReviewHit;
            plot.ShowSpectrumRequested += ShowSpectrumRequested;
            plot.Plot.ActiveToolChanged += ActiveToolChanged;
            _batch.SampleList.OnListModified += OnListChanged;
            _batch.OnUndoStackChanged += OnUndoStackChanged;
            HideSignalPanel();
            // The item order fixes the tool indexes that ActiveToolChanged,
            // cbxTool_SelectedIndexChanged and the key handler all depend on: 0 selection, 1
            // manual integration, 2 spectrum, 3 peak spectrum, 4 background spectrum.
            cbxTool.Items.AddRange("Selection (Esc),Manual int (m),Spectrum(s),Peak spectrum (p),Background spec (b)".Split(','));
            // Raises cbxTool_SelectedIndexChanged, which clears any pane tools and sets the
            // selection colour.
            cbxTool.SelectedIndex = 0;
            btUndo.Enabled = BatchUndoService.CanUndo();
            // The label shows the undo size minus one; a stack size of 3 shows "Undo 2".
            // OnUndoStackChanged uses the same rule.
            btUndo.Text = $"Undo {BatchUndoService.UndoSize() - 1}";

            // Pushes the current peak selection, current peak and current sample into the plot so
            // it starts in step with the batch.
            plot.PeakSelectionChanged();
            plot.PeakCurrentChanged();
            plot.SampleCurrentChanged();

            plot.MouseWheel += PlotOnMouseWheel;
        }

        /// <summary>
        /// The wheel scrolls the pane list by one page of unfrozen panes minus one. With 5 visible
        /// panes and 1 frozen pane, a positive Delta moves the value by -(5 - 1 - 1) = -3, so 10
        /// becomes 7. The result is then clamped between 0 and Maximum - VisiblePaneCount + 1; with
        /// Maximum 20 and 5 visible panes the upper limit is 16.
        /// </summary>
        private void PlotOnMouseWheel(object sender, MouseEventArgs e)
        {
            var newValue = plot.PanesScrollBar.Value;
            newValue += -Math.Sign(e.Delta) * (AppSettings.Instance.User.VisiblePaneCount - plot.Plot.GetFrozenPaneCount() - 1);
            newValue = Math.Max(newValue, 0);
            newValue = Math.Min(newValue, plot.PanesScrollBar.Maximum - AppSettings.Instance.User.VisiblePaneCount + 1);
            // Only true when the upper limit itself is negative, that is when Maximum is smaller
            // than VisiblePaneCount - 1. In that case the scroll bar is left unchanged.
            if (newValue < 0)
                return;

            plot.PanesScrollBar.Value = newValue;
            plot.ScrollToPane(newValue);
        }

        /// <summary>
        /// Opens the known-compound dialog next to the position where the plot's context menu was
        /// opened.
        /// </summary>
        private void TsmiSetWellKnownCompoundOnClick(object sender, EventArgs e)
        {
            var cursor = plot.MouseAtContextMenuOpening;
            var dlg = new FormSetKnownCompound(_batch);
            dlg.StartPosition = FormStartPosition.Manual;
            dlg.Show(this); // shown once first, to know its size and where it has to be placed
            // Now that the size is known, the dialog is placed from the remembered cursor
            // position.
            dlg.Location = cursor.EnsureLocation(dlg.Size);
            dlg.TopMost = true;
        }

        /// <summary>
        /// The handlers for list changes, undo changes and the current retention time are removed
        /// here, so a closed form no longer reacts to the batch.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            _batch.SampleList.OnListModified -= OnListChanged;
            _batch.OnUndoStackChanged -= OnUndoStackChanged;
            _batch.CurrentRtChanged -= CurrentRtChanged;
            base.OnClosed(e);
        }

        /// <summary>
        /// Settings are saved whenever the window loses activation, so they are stored even while
        /// the window stays open.
        /// </summary>
        protected override void OnDeactivate(EventArgs e)
        {
            SaveSettings();
            base.OnDeactivate(e);
        }

        private void OnUndoStackChanged()
        {
            btUndo.Enabled = BatchUndoService.CanUndo();
            btUndo.Text = $"Undo {BatchUndoService.UndoSize() - 1}";
        }

        private void OnListChanged()
        {
            HideSignalPanel();
        }

        /// <summary>
        /// Despite its name, this can show the panel as well as hide it. The signal panel is
        /// visible only when the batch has more than one distinct chromatogram type. TIC alone
        /// hides it; TIC together with FID shows it.
        /// </summary>
        private void HideSignalPanel()
        {
            panelSignalMain.Visible = _batch.ChromatogramList.Select(c => c.ChromatogramType).Distinct().Count() > 1;
        }

        private void ReviewHit(object sender, EventArgs e)
        {
            FormHit.ShowInstance(_batch, false);
        }

        /// <summary>
        /// Saves the control settings and the window bounds, keyed by the total screen pixels and
        /// this form type, then calls AppSettings.Instance.Save.
        /// </summary>
        public void FormChromatogram_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveSettings();
            AppSettings.Instance.User.FormRectangles.Set(TotalScreenPixels, GetType(), this.SaveBounds());
            AppSettings.Instance.Save();
        }

        private void LoadSettings()
        {
            cbAutoYZoom.Checked = AppSettings.Instance.User.ChromatogramAutoYZoom;
            cbPeakLabelName.Checked = AppSettings.Instance.User.PeakLabelName;
            cxPeakLabel.Text = $"{AppSettings.Instance.User.PeakLabel}";
            cxPeakLabelRotation.Text = $"{AppSettings.Instance.User.PeakLabelRotation}";
            cbQuantNotFoundPeaks.Checked = AppSettings.Instance.User.ChromatogramQuantNotFoundPeaks;
            cbReviewState.Checked = AppSettings.Instance.User.ChromatogramReviewState;
            cbSelectionForAll.Checked = AppSettings.Instance.User.ChromatogramSelectionBoxForAll;
            // Index equals count minus one, so a stored count of 4 selects "4" at index 3. The
            // handler this raises still sets plot.VisiblePaneCount; its save call is skipped
            // because loading is not finished.
            cbxVisiblePanesCount.SelectedIndex = AppSettings.Instance.User.VisiblePaneCount - 1;
            cbOverlayReferenceSignal.Checked = AppSettings.Instance.User.ChromatogramOverlayReferenceSampleSignal;
            cbFid.Checked = AppSettings.Instance.User.ChromatogramDisplayFid;
            cbFidAlign.Checked = AppSettings.Instance.User.ChromatogramDisplayFidAlign;
            // Sets TIC from the stored flag, or ticks it when neither TIC nor FID is ticked at
            // this point. This keeps at least one signal box ticked.
            cbTic.Checked = AppSettings.Instance.User.ChromatogramDisplayTic || !cbFid.Checked && !cbTic.Checked;
            // Auto search and auto lineup come from the current method, not from the user
            // settings. Assigning them raises their handlers, but those return at once because
            // _settingsLoaded is still false, so no search or lineup runs here.
            cbAutoSearch.Checked = AppSettings.Instance.CurrentMethod.SpectrumExtraction.AutomaticLibrarySearch;
            cbAutoLineup.Checked = AppSettings.Instance.CurrentMethod.SpectrumExtraction.AutomaticLineup;
            cbShowNoiseRegions.Checked = AppSettings.Instance.User.ChromatogramShowNoiseRegions;


            // Set last, so every handler raised by the assignments above found the flag false.
            _settingsLoaded = true;
        }

        private void SaveSettings()
        {
            // Without this guard, a handler fired during InitializeComponent or LoadSettings would
            // save half-loaded control values.
            if (!_settingsLoaded)
                return;

            AppSettings.Instance.User.ChromatogramAutoYZoom = cbAutoYZoom.Checked;
            AppSettings.Instance.User.PeakLabelName = cbPeakLabelName.Checked;
            // The label and rotation settings are replaced only when the combo box text parses; an
            // empty or unknown text keeps the stored value.
            if (Enum.TryParse(cxPeakLabel.Text, out PeakLabels label))
                AppSettings.Instance.User.PeakLabel = label;
            if (int.TryParse(cxPeakLabelRotation.Text, out int rotation))
                AppSettings.Instance.User.PeakLabelRotation = rotation;
            AppSettings.Instance.User.ChromatogramQuantNotFoundPeaks = cbQuantNotFoundPeaks.Checked;
            AppSettings.Instance.User.ChromatogramReviewState = cbReviewState.Checked;
            AppSettings.Instance.User.ChromatogramSelectionBoxForAll = cbSelectionForAll.Checked;
            AppSettings.Instance.User.ChromatogramOverlayReferenceSampleSignal = cbOverlayReferenceSignal.Checked;
            AppSettings.Instance.User.VisiblePaneCount = GetComboBoxVisiblePanesCount();
            AppSettings.Instance.User.ChromatogramDisplayFid = cbFid.Checked;
            AppSettings.Instance.User.ChromatogramDisplayFidAlign = cbFidAlign.Checked;
            AppSettings.Instance.User.ChromatogramDisplayTic = cbTic.Checked;

            // The saved X zoom is the scale rectangle of the first pane. When there are no panes,
            // both the start and the width are saved as 0.
            var pane = plot.Plot.Panes.FirstOrDefault();
            var dataRect = pane?.GetScaleRect();
            AppSettings.Instance.User.ZoomXStart = dataRect?.X1 ?? 0;
            AppSettings.Instance.User.ZoomXWidth = dataRect?.Width ?? 0;

            AppSettings.Instance.CurrentMethod.SpectrumExtraction.AutomaticLibrarySearch = cbAutoSearch.Checked;
            AppSettings.Instance.CurrentMethod.SpectrumExtraction.AutomaticLineup = cbAutoLineup.Checked;

            AppSettings.Instance.User.ChromatogramShowNoiseRegions = cbShowNoiseRegions.Checked;
        }

        /// <summary>
        /// Reuses the shared window when it is still alive. In dialog mode the window is disposed
        /// after it closes, so the next call creates a new one.
        /// </summary>
        public static void ShowInstance(Batch batch, bool dialog = false)
        {
            if (_instance == null || _instance.IsDisposed)
                _instance = new FormChromatogram(batch);
            if (dialog)
            {
                _instance.ShowDialog();
                _instance.Dispose(true);
            }
            else
            {
                _instance.Show();
                _instance.RestoreIfMinimized();
            }
        }

        /// <summary>
        /// Turns the selected index back into a count between 1 and 10; with no selection (index
        /// -1) it gives 1.
        /// </summary>
        private int GetComboBoxVisiblePanesCount()
        {
            return Math.Min(Math.Max(cbxVisiblePanesCount.SelectedIndex + 1, 1), 10);
        }

        private void cbxVisiblePanesCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveSettings();
            plot.VisiblePaneCount = GetComboBoxVisiblePanesCount();
        }

        private void btYZoom_Click(object sender, EventArgs e)
        {
            plot.ZoomOutY();
        }

        private void btZoomOutAll_Click(object sender, EventArgs e)
        {
            plot.ZoomOutAll();
        }

        /// <summary>
        /// Reads the value that SaveSettings has just stored, so the Y zoom only runs when the box
        /// has been ticked, not when it is cleared.
        /// </summary>
        private void cbAutoYZoom_CheckedChanged(object sender, EventArgs e)
        {
            SaveSettings();

            if (AppSettings.Instance.User.ChromatogramAutoYZoom)
                plot.ZoomOutY();
        }

        private void cbSelectionForAll_CheckedChanged(object sender, EventArgs e)
        {
            SaveSettings();
            plot.SelectionForAllPanes();
        }

        /// <summary>
        /// Each pane switches its reference sample overlay according to the new setting, and the
        /// plot is then redrawn once.
        /// </summary>
        private void cbOverlayReferenceSignal_CheckedChanged(object sender, EventArgs e)
        {
            SaveSettings();

            plot.Plot.Panes.ForEach(p => { p.OverlayReferenceSampleSignal(); });

            plot.Invalidate(true);
        }

        private void btScrollLeft_Click(object sender, EventArgs e)
        {
            plot.ScrollX(-1);
        }

        private void btScrollRight_Click(object sender, EventArgs e)
        {
            plot.ScrollX(1);
        }

        /// <summary>
        /// Uses the same step values as the plus and minus keys in FormChromatogram_KeyDown: -4 to
        /// zoom in and 2 to zoom out.
        /// </summary>
        private void btZoomInStep_Click(object sender, EventArgs e)
        {
            plot.ZoomStep(-4);
        }

        private void btZoomOutStep_Click(object sender, EventArgs e)
        {
            plot.ZoomStep(2);
        }

        private void cbReviewState_CheckedChanged(object sender, EventArgs e)
        {
            SaveSettings();
            plot.UpdatePeakLabels();
        }

        private void cbQuantNotFoundPeaks_CheckedChanged(object sender, EventArgs e)
        {
            SaveSettings();
            plot.UpdatePeakLabels();
        }

        /// <summary>
        /// Keeps at least one signal ticked. When a box is cleared, the code looks for another
        /// ticked box in panelSignal. If one is found, assigning true changes nothing. If none is
        /// found, the cleared box is ticked again, which raises this handler once more. Example:
        /// with FID already off, clearing TIC ticks TIC again.
        /// </summary>
        private void cbSignal_CheckedChanged(object sender, EventArgs e)
        {
            if (!_settingsLoaded)
                return;

            var cb = sender as CheckBox;
            if (cb != null && !cb.Checked)
            {
                var otherChecked = panelSignal.Controls.OfType<CheckBox>().Except(new[] {cb, cbFidAlign}).Where(c => c.Checked)
                    .ToArray().FirstOrDefault();
                if (otherChecked != null)
                    otherChecked.Checked = true;
                else
                    cb.Checked = true;
            }

            
            SaveSettings();
            plot.UpdateVisiblePanes();
        }

        /// <summary>
        /// Maps the plot's new active tool type to its combo index. Any other tool, or none, maps
        /// to 0. The index is only assigned when it differs, and the assignment raises
        /// cbxTool_SelectedIndexChanged, which rebuilds the pane tools.
        /// </summary>
        private void ActiveToolChanged(object sender, EventArgs e)
        {
            var tool = plot.Plot.ActiveTool;

            if (tool is ManualIntegrationObj)
            {
                if (cbxTool.SelectedIndex != 1)
                    cbxTool.SelectedIndex = 1;
                return;
            }

            if (tool is SpectrumObj)
            {
                if (cbxTool.SelectedIndex != 2)
                    cbxTool.SelectedIndex = 2;
                return;
            }

            if (tool is PeakSpectrumObj)
            {
                if (cbxTool.SelectedIndex != 3)
                    cbxTool.SelectedIndex = 3;
                return;
            }

            if (tool is BackgroundSpectrumObj)
            {
                if (cbxTool.SelectedIndex != 4)
                    cbxTool.SelectedIndex = 4;
                return;
            }

            if (cbxTool.SelectedIndex != 0)
                cbxTool.SelectedIndex = 0;
        }

        /// <summary>
        /// Colours the tool panel for the chosen tool, then installs the matching tool on every
        /// pane. The previous drag rectangle and selection state are carried over to the new tool.
        /// </summary>
        private void cbxTool_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cbxTool.SelectedIndex)
            {
                case 1:
                    panelToolColor.BackColor = System.Drawing.Color.Red;
                    break;
                case 2:
                    panelToolColor.BackColor = System.Drawing.Color.Green;
                    break;
                case 3:
                    panelToolColor.BackColor = System.Drawing.Color.Blue;
                    break;
                case 4:
                    panelToolColor.BackColor = System.Drawing.Color.DarkOrange;
                    break;
                default:
                    panelToolColor.BackColor = System.Drawing.SystemColors.ButtonFace;
                    break;
            }

            // The source pane is the current pane, or the first pane when there is none or when
            // the current pane is no longer in the list. With no panes at all, only the colour
            // changes.
            var srcPane = plot.Plot.GetCurrentPane() ?? plot.Plot.Panes.FirstOrDefault();
            if (!plot.Plot.Panes.Contains(srcPane))
                srcPane = plot.Plot.Panes.FirstOrDefault();
            if (srcPane == null)
                return;

            // Read before the loop below removes the point objects, so the new tools can take over
            // the old drag rectangle.
            var dragRect = plot.GetDragRectangle();
            var isInSelection = plot.IsMouseInSelection();
            plot.Plot.Panes.ForEach(p =>
            {
                p.RemoveGraphPointObjects();
                p.SpectrumSelectedTool.IsVisible = false;
            });

            switch (cbxTool.SelectedIndex)
            {
                case 1:
                    plot.Plot.Panes.ForEach(p => { p.ActiveTool = p.ManualIntegrationTool; });
                    break;
                case 2:
                    plot.Plot.Panes.ForEach(p =>
                    {
                        p.ActiveTool = p.SpectrumTool;
                        // Spectrum lines are added only to panes that show a total ion
                        // chromatogram.
                        if (p.Chromatogram.ChromatogramType == ChromatogramType.TotalIonChromatogram)
                            p.AddSpectrumLines();
                    });
                    FormSpectrum.ShowInstance(_batch, false, false);
                    break;
                case 3:
                    plot.Plot.Panes.ForEach(p => { p.ActiveTool = p.PeakSpectrumTool; });
                    break;
                case 4:
                    plot.Plot.Panes.ForEach(p => { p.ActiveTool = p.BackgroundSpectrumTool; });
                    break;
                default:
                    plot.Plot.Panes.ForEach(p => { p.ActiveTool = null; });
                    break;
            }

            // The plot's active tool is taken from the source pane. Index 0 leaves it null, which
            // the loop below uses to clear every pane.
            plot.Plot.ActiveTool = srcPane.ActiveTool;

            plot.Plot.Panes.ForEach(p =>
            {
                if (p.ActiveTool == null)
                    return;
                p.ActiveTool.DataRect = dragRect;
                // A pane's tool is visible only when its selection box is visible, the mouse was
                // inside the selection and the plot has an active tool.
                p.ActiveTool.IsVisible = p.SelectionTool.IsVisible && isInSelection && plot.Plot.ActiveTool != null;
                if (plot.Plot.ActiveTool == null)
                    p.ActiveTool = null;
            });
            if (plot.Plot.ActiveTool != null)
                plot.Plot.ActiveTool.IsVisible = true;

            Invalidate(true);
        }

        /// <summary>
        /// The form has KeyPreview on, so it sees keys before the focused control. SuppressKeyPress
        /// stops that control from also handling each key used here. Keys not listed pass through
        /// unchanged.
        /// </summary>
        private void FormChromatogram_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.PageUp:
                    // The assignment sets the scroll bar and passes the same value to the plot.
                    // From 7 with LargeChange 5, the new value is 2, clamped at Minimum.
                    plot.Plot.ScrollToPane(plot.PanesScrollBar.Value = Math.Max(plot.PanesScrollBar.Minimum, plot.PanesScrollBar.Value - plot.PanesScrollBar.LargeChange));
                    e.SuppressKeyPress = true;
                    break;
                case Keys.PageDown:
                    plot.Plot.ScrollToPane(plot.PanesScrollBar.Value = Math.Min(plot.PanesScrollBar.Maximum, plot.PanesScrollBar.Value + plot.PanesScrollBar.LargeChange));
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Home:
                case Keys.Up | Keys.Control:
                    plot.Plot.ScrollToPane(plot.PanesScrollBar.Value = plot.PanesScrollBar.Minimum);
                    e.SuppressKeyPress = true;
                    break;
                case Keys.End:
                case Keys.Down | Keys.Control:
                    plot.Plot.ScrollToPane(plot.PanesScrollBar.Value = plot.PanesScrollBar.Maximum);
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Up:
                    plot.Plot.ScrollToPane(plot.PanesScrollBar.Value = Math.Max(plot.PanesScrollBar.Minimum, plot.PanesScrollBar.Value - 1));
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Down:
                    plot.Plot.ScrollToPane(plot.PanesScrollBar.Value = Math.Min(plot.PanesScrollBar.Maximum, plot.PanesScrollBar.Value + 1));
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Left:
                    plot.ScrollX(-1);
                    // Update repaints at once, so holding the key scrolls visibly on each repeat.
                    plot.Update();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Right:
                    plot.ScrollX(1);
                    plot.Update();
                    e.SuppressKeyPress = true;
                    break;

                case Keys.Left | Keys.Control:
                    plot.ScrollX(-10000);
                    plot.Update();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Right | Keys.Control:
                    plot.ScrollX(10000);
                    plot.Update();
                    e.SuppressKeyPress = true;
                    break;

                case Keys.Oemplus:
                case Keys.Oemplus | Keys.Shift:
                case Keys.Add:
                case Keys.OemMinus:
                case Keys.Subtract:
                    // Minus keys zoom out with 2, plus keys zoom in with -4. These are the same
                    // values as the zoom step buttons.
                    plot.ZoomStep(e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemMinus ? 2 : -4);
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Z:
                    plot.ZoomOutY();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Y:
                    plot.YScaleForAll();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Z | Keys.Control:
                case Keys.Subtract | Keys.Control:
                case Keys.OemMinus | Keys.Control:
                    plot.ZoomOutAll();
                    e.SuppressKeyPress = true;
                    break;

                case Keys.Escape:
                    // Clears the tools on the plot and on every pane before setting the combo box
                    // back to the selection tool.
                    plot.Plot.ActiveTool = null;
                    plot.Plot.Panes.ForEach(p => { p.ActiveTool = null; });
                    cbxTool.SelectedIndex = 0;
                    e.SuppressKeyPress = true;
                    break;
                case Keys.M:
                    cbxTool.SelectedIndex = 1;
                    e.SuppressKeyPress = true;
                    break;
                case Keys.S:
                    cbxTool.SelectedIndex = 2;
                    e.SuppressKeyPress = true;
                    break;
                case Keys.P:
                    cbxTool.SelectedIndex = 3;
                    e.SuppressKeyPress = true;
                    break;
                case Keys.B:
                    cbxTool.SelectedIndex = 4;
                    e.SuppressKeyPress = true;
                    break;

                case Keys.K:
                    // Each correlation and lineup change is followed by a peak refresh and a
                    // redraw, so the plot shows the new links.
                    CorrelateService.ManualCorrelate(this, _batch);
                    plot.UpdatePeaks();
                    plot.Invalidate(true);
                    e.SuppressKeyPress = true;
                    break;
                case Keys.K | Keys.Shift:
                    CorrelateService.BreakCorrelation(this, _batch);
                    plot.UpdatePeaks();
                    plot.Invalidate(true);
                    e.SuppressKeyPress = true;
                    break;
                case Keys.K | Keys.Control:
                    CorrelateService.ResetManualCorrelation(this, _batch);
                    plot.UpdatePeaks();
                    plot.Invalidate(true);
                    e.SuppressKeyPress = true;
                    break;
                case Keys.S | Keys.Shift:
                    plot.SearchSpectra();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.D:
                    plot.Deconvolute();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.I:
                    plot.Integrate();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.L:
                    LineupService.ManualLineup(this, _batch);
                    plot.UpdatePeaks();
                    plot.Invalidate(true);
                    e.SuppressKeyPress = true;
                    break;
                case Keys.L | Keys.Shift:
                    LineupService.BreakLineup(this, _batch);
                    e.SuppressKeyPress = true;
                    break;
                case Keys.L | Keys.Control:
                    LineupService.ResetManualLineup(this, _batch);
                    plot.UpdatePeaks();
                    plot.Invalidate(true);
                    e.SuppressKeyPress = true;
                    break;
                case Keys.M | Keys.Control:
                    plot.MergeSelectedPeaks();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Delete | Keys.Control:
                    plot.DeleteSelectedPeaks();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Enter | Keys.Control:
                    plot.AcceptHitInfoForAllInLine();
                    e.SuppressKeyPress = true;
                    break;

                case Keys.G | Keys.Control:
                    plot.Plot.HideNoneSelectedSamples();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.H | Keys.Shift | Keys.Control:
                    plot.Plot.HideSelectedSamples();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.G | Keys.Shift | Keys.Control:
                    plot.Plot.ShowAllSamples();
                    e.SuppressKeyPress = true;
                    break;
                // Each status shortcut accepts both the top-row digit and the numpad digit.
                case Keys.D1 | Keys.Control:
                case Keys.NumPad1 | Keys.Control:
                    plot.StatusExclude();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.D2 | Keys.Control:
                case Keys.NumPad2 | Keys.Control:
                    plot.StatusReport();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.D3 | Keys.Control:
                case Keys.NumPad3 | Keys.Control:
                    plot.StatusHighlight();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.D4 | Keys.Control:
                case Keys.NumPad4 | Keys.Control:
                    plot.StatusUnknown();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.D5 | Keys.Control:
                case Keys.NumPad5 | Keys.Control:
                    plot.StatusTentative();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.D6 | Keys.Control:
                case Keys.NumPad6 | Keys.Control:
                    plot.StatusApproved();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.D7 | Keys.Control:
                case Keys.NumPad7 | Keys.Control:
                    plot.StatusFullyApproved();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.D0 | Keys.Control:
                case Keys.NumPad0 | Keys.Control:
                    plot.StatusNone();
                    e.SuppressKeyPress = true;
                    break;

                case Keys.Left | Keys.Alt:
                    // The second argument is false for Alt+arrow and true when Shift is also held;
                    // the first gives the direction.
                    plot.NavigateToPeak(-1, false);
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Right | Keys.Alt:
                    plot.NavigateToPeak(1, false);
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Left | Keys.Shift | Keys.Alt:
                    plot.NavigateToPeak(-1, true);
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Right | Keys.Shift | Keys.Alt:
                    plot.NavigateToPeak(1, true);
                    e.SuppressKeyPress = true;
                    break;
            }
        }

        /// <summary>
        /// Undo replaces batch data, so the code saves each pane's scale rectangle by chromatogram
        /// key beforehand. Afterwards it restores the zoom for the chromatograms that still exist.
        /// If no current sample is left, the first sample becomes current, or null when the list is
        /// empty.
        /// </summary>
        private void btUndo_Click(object sender, EventArgs e)
        {
            SaveSettings();
            using (new HourGlass())
            {
                var scales = plot.Plot.Panes.ToDictionary(p => p.Chromatogram.Key, p => p.GetScaleRect());
                BatchUndoService.ReadFromUndo(_batch);
                if (_batch.SampleList.Current == null)
                    _batch.SampleList.Current = _batch.SampleList.FirstOrDefault();
                plot.Plot.Panes.Where(p => scales.ContainsKey(p.Chromatogram.Key)).ForEach(p => { p.SetScaleRect(scales[p.Chromatogram.Key], AxisSelection.Both); });
            }
        }

        private void cxPeakLabel_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveSettings();
            plot.UpdatePeakLabels();
        }

        private void cxPeakLabelRotation_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveSettings();
            plot.UpdatePeakLabels();
        }

        private void cbPeakLabelName_CheckedChanged(object sender, EventArgs e)
        {
            SaveSettings();
            plot.UpdatePeakLabels();
        }

        /// <summary>
        /// The FID signals are reloaded before the visible panes are updated, so the panes show the
        /// new alignment.
        /// </summary>
        private void cbFidAlign_CheckedChanged(object sender, EventArgs e)
        {
            if (!_settingsLoaded)
                return;
            SaveSettings();
            plot.ReloadFidSignals();
            plot.UpdateVisiblePanes();
        }

        private void btIntegration_Click(object sender, EventArgs e)
        {
            FormIntegratorParametersList.ShowInstance(this._batch, false);
        }

        /// <summary>
        /// When ticked, runs a library search for every peak without hits. The progress dialog is
        /// modal, so the steps below run after the search finishes. The maximum is the count plus
        /// one, with the value starting at 1, so an empty list still gives a valid range.
        /// </summary>
        private void cbAutoSearch_CheckedChanged(object sender, EventArgs e)
        {
            if (!_settingsLoaded)
                return;
            SaveSettings();
            if (!cbAutoSearch.Checked)
                return;

            FormProgress form = new FormProgress();
            // Only peaks without any hit are searched; the same list later selects which
            // chromatograms and samples are reprocessed.
            var peakList = this._batch.PeakList.Where(p => !p.Hits.Any()).ToList();
            form.Maximum = peakList.Count + 1;
            form.Value = 1;
            form.Description = "Searching libraries";
            // Started before ShowDialog; the modal progress form holds this handler until it is
            // closed.
            Analyzer.SearchPeaksAsync(form, peakList.ToArray());
            form.ShowDialog(FindForm());
            form.Dispose();
            // Lineups that are marked as needing a lineup are dissolved. Their distinct peaks each
            // get a new lineup through NewLineup.
            var lineupPeaks = _batch.LineupList
                .Where(l => l.RequireLineup)
                .SelectMany(l => l.Peaks)
                .Distinct().ToArray();
            this._batch.LineupList.RemoveAll(l => l.RequireLineup);
            lineupPeaks.ForEach(p => _batch.NewLineup(p));

            // For the chromatograms of the searched peaks, the previous and next references are
            // rebuilt. The peaks of their distinct samples are then correlated before the batch is
            // recalculated.
            var chromatograms = peakList
                .Select(p => p.Chromatogram).Distinct().ToList();
            chromatograms           
                .ForEach(c => c.RereferencePreviousAndNext());
            chromatograms
                .Select(c => c.Sample).Distinct().ToList()
                .ForEach(s => s.CorrelatePeaks());
            this._batch.Calculate();

            // Marks the searched peaks as needing a lineup, then runs the lineup.
            peakList.ForEach(p => p.SetRequireLineup());
            Liner.Execute(FindForm(), this._batch);

            plot.Plot.Panes.ForEach(p => p.UpdatePeaks());
            // Lineup colours are recalculated from the new lineups; the panes are refreshed before
            // and after this.
            this._batch.RecalculateLineupColor();
            plot.Plot.Panes.ForEach(p => p.UpdatePeaks());
            Invalidate();
        }

        /// <summary>
        /// Uses two columns (width 240) when the two panels plus a 10-pixel margin do not fit the
        /// flow panel's height, and one column (width 120) when they do. Example: 390 + 313 + 10 =
        /// 713 is more than 614, so the width becomes 240. Bringing a panel to the front changes
        /// which panel the flow layout places first. The width checks stop the same change from
        /// repeating on every resize.
        /// </summary>
        private void FormChromatogram_Resize(object sender, EventArgs e)
        {
            if (panelButtons.Height + panelAdditionalButtons.Height + 10 > flowPanel.ClientRectangle.Height)
            {
                if (flowPanel.Width == 240)
                    return;

                flowPanel.Width = 240;
                panelAdditionalButtons.BringToFront();
            }
            else
            {
                if (flowPanel.Width == 120)
                    return;

                flowPanel.Width = 120;
                panelButtons.BringToFront();
            }
        }

        #endregion

        /// <summary>
        /// Runs a lineup whenever the box changes after loading, whether it is ticked or cleared.
        /// Lineup colours are then recalculated and every pane is refreshed.
        /// </summary>
        private void cbAutoLineup_CheckedChanged(object sender, EventArgs e)
        {
            if (!_settingsLoaded)
                return;
            SaveSettings();
            Liner.Execute(this, this._batch);
            this._batch.RecalculateLineupColor();
            plot.Plot.Panes.ForEach(p => p.UpdatePeaks());
        }

        /// <summary>
        /// True only when the shared window exists, is not disposed and is the application's active
        /// form.
        /// </summary>
        public static bool IsActive()
        {
            return _instance != null && !_instance.IsDisposed && _instance == Form.ActiveForm;
        }

        private void btCopyToClipboard_Click(object sender, EventArgs e)
        {
            plot.CopyToClipboard();
        }

        private void cbShowNoiseRegions_CheckedChanged(object sender, EventArgs e)
        {
            SaveSettings();
            plot.UpdatePeakLabels();
        }

        /// <summary>
        /// When the mouse moves over this window while another form is active, the window is
        /// activated. It returns false, so the message is still delivered normally.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_MOUSEMOVE)
            {
                if (Form.ActiveForm != this)
                {
                    if (this.Bounds.Contains(Cursor.Position))
                        this.Activate();
                }
            }
            return false; 
        }
    }
}
