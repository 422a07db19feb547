/*
 * Edits a file-backed list of integrator definitions in a grid, and integrates the batch's
 * selected samples with the selected rows. The constructor loads the list from file and mirrors
 * its Modified flag into the form, which enables or disables OK and Apply. OnLoad binds the list
 * to the grid, and EnableDisable re-runs after each edit or list change to lock cells that do not
 * apply to a row's algorithm. OK and Apply save the list, and closing or reloading asks before
 * unsaved edits are lost. Integration runs on a pool thread behind a progress dialog, then
 * UpdateBatch rebuilds the affected lineups.
 */
using Infragistics.Documents.Excel;
using MoreLinq.Extensions;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using TenTec.Windows.iGridLib;
using UnknownProcessor.Extensions;
using UnknownProcessor.Grid;
using UnknownProcessor.Properties;
using UnknownProcessor.Utils;

namespace UnknownProcessor
{
    public partial class FormIntegratorParametersList : FormWithSettings
    {
        /// <summary>
        /// Shared instance that ShowInstance reuses until it is disposed.
        /// </summary>
        private static FormIntegratorParametersList _instance;
        private readonly IntegratorDefinitionList _list;
        private bool _modified;
        private bool _settingsLoaded;
        private string _massHunterMethodPath;
        private readonly Batch _batch;

        public FormIntegratorParametersList(Batch batch)
        {
            _batch = batch;

            InitializeComponent();

            grid.SetupColumns<IntegratorDefinition>(true);

            grid.AfterCommitEdit += GridOnAfterCommitEdit;
            grid.CellDynamicFormatting += GridOnCellDynamicFormatting;

            _list = IntegratorDefinitionList.FromFile();
            Modified = _list.Modified;
            // Each list change refreshes the dirty flag and the cell locks, so the OK and Apply
            // buttons follow the list's state.
            _list.OnModified += (sender, args) =>
            {
                Modified = _list.Modified;
                EnableDisable();
            };
        }

        private void GridOnCellDynamicFormatting(object sender, iGCellDynamicFormattingEventArgs e)
        {
            if (grid.Rows[e.RowIndex].Cells[e.ColIndex].Enabled == iGBool.False)
            { 
                // Disabled cells are shaded halfway toward ButtonFace, and the text color is
                // picked to contrast with that shaded background.
                e.BackColor = e.BackColor.Blend(SystemColors.ButtonFace, 0.50);
                e.ForeColor = e.BackColor.ContrastColor();
            }
        }

        public static void ShowInstance(Batch batch, bool dialog = false)
        {
            // A modeless form is disposed when it closes, so the next call builds a fresh one.
            if (_instance == null || _instance.IsDisposed)
            {
                _instance = new FormIntegratorParametersList(batch);
            }

            if (dialog)
            {
                _instance.ShowDialog();
                // ShowDialog does not dispose the form on close, so it is disposed here and the
                // next call creates a new instance.
                _instance.Dispose(true);
            }
            else
            {
                _instance.Show();
                _instance.RestoreIfMinimized();
            }
        }

        private void GridOnAfterCommitEdit(object sender, iGAfterCommitEditEventArgs e)
        {
            EnableDisable();
        }

        private void EnableDisable()
        {
            // These parameters stay editable only in rows whose Algorithm is Mhql. For any other
            // algorithm they are disabled and grayed by GridOnCellDynamicFormatting.
            string[] disableNames =
            {
                "Threshold", "PeakWidth", "AreaReject", "EnableMergeAdjacentPeak", 
                "MergeAdjacentPeakValleyPercent", "EnableFollowBaseline", "NegativeWeight", 
                "NoiseWeight", "GaussianShape", "FilterWidth", "FilterCycles"
            };
            foreach (iGRow row in grid.Rows)
            {
                var item = grid.GetItem<IntegratorDefinition>(row.Index);
                foreach (var disableName in disableNames)
                {
                    row.Cells[disableName].Enabled = item.Algorithm == IntegratorAlgorithm.Mhql
                        ? iGBool.True
                        : iGBool.False;
                }
            }
        }

        public bool Modified
        {
            get => _modified;
            // OK and Apply are enabled only while there are unsaved changes.
            set
            {
                _modified = value;
                btOk.Enabled = _modified;
                btApply.Enabled = _modified;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadSettings();
            grid.SetItems(_list);
            EnableDisable();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            SaveSettings();
            base.OnDeactivate(e);
        }

        private void LoadSettings()
        {
            fbdMethod.SelectedPath = _massHunterMethodPath;
            _settingsLoaded = true;
        }

        private void SaveSettings()
        {
            // If the form deactivates before OnLoad has run, the saved path is left as it is.
            if (!_settingsLoaded)
            {
                return;
            }

            _massHunterMethodPath = fbdMethod.SelectedPath;
            IntegratorDefinitionList.RefreshCache();
        }

        #region Form event handlers

        private void btReload_Click(object sender, EventArgs e)
        {
            // Cancel aborts the reload. Yes saves first, and No drops the edits by reading the
            // file back.
            if (AskToSaveListIfDirty() == DialogResult.Cancel)
            {
                return;
            }

            _list.LoadFromFile();
            grid.SetItems(_list);
            EnableDisable();
        }

        private void btAddRow_Click(object sender, EventArgs e)
        {
            _list.AddDefaultItem();
            grid.SetItems(_list);
            // Marks the list dirty so the save buttons and the closing prompt react to the new
            // row.
            _list.Modified = true;
            EnableDisable();
        }

        private void btDeleteRow_Click(object sender, EventArgs e)
        {
            // Removes the item of every selected row. With nothing selected, no item is removed,
            // but the list is still marked modified.
            grid.GetSelectedItems<IntegratorDefinition>().ForEach(i => _list.Remove(i));
            grid.SetItems(_list);
            _list.Modified = true;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            _list.WriteToFile();
            Close();
        }

        private DialogResult AskToSaveListIfDirty()
        {
            // With nothing to save, the method returns No so callers go on without a prompt. Any
            // answer other than Yes or No, such as closing the message box, becomes Cancel.
            if (!Modified)
            {
                return DialogResult.No;
            }

            switch (MessageBoxEx.Show(this, "List was modified, save?", Text, MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    _list.WriteToFile();
                    return DialogResult.Yes;

                case DialogResult.No:
                    return DialogResult.No;

                default:
                    return DialogResult.Cancel;
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        private void FormIntegratorParametersList_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Answering Cancel in the save prompt keeps the form open.
            e.Cancel = AskToSaveListIfDirty() == DialogResult.Cancel;
        }

        private void btApply_Click(object sender, EventArgs e)
        {
            _list.WriteToFile();
        }

        private void btSelectedIntegrateSelectedChromatograms_Click(object sender, EventArgs e)
        {
            var progress = new FormAnalyzeProgress();
            _batch.SampleList.Selection.ForEach(progress.AddAnalyzer);
            // The task is not awaited. ShowDialog then runs a modal loop while the work proceeds,
            // and the task closes the dialog when it finishes.
            _ = SelectedIntegrateChromatogramAsync(progress);
            // Covers the case where the task has already closed the progress form.
            if (!progress.IsDisposed)
            {
                progress.ShowDialog(this);
            }
        }

        private async Task SelectedIntegrateChromatogramAsync(FormAnalyzeProgress progress)
        {
            // Only enabled rows among the selection are used. An empty array is still passed on.
            var intDefs = grid
                .GetSelectedItems<IntegratorDefinition>()
                .Where(i => i.Enabled)
                .ToArray();

            await IntegrateChromatogramAsync(progress, intDefs);
        }

        private async Task IntegrateChromatogramAsync(FormAnalyzeProgress progress, IntegratorDefinition[] intDefs)
        {
            // The samples are captured before integrating so that their resulting peaks can be
            // collected afterwards.
            var samples = progress.Analyzers.Select(a => a.Sample).ToList();

            try
            {
                await Task.Run(() =>
                {
                    // All FID integrations finish before any TIC integration starts, one analyzer
                    // after another on a single pool thread.
                    progress.Analyzers.ForEach(a => a.IntegrateFid(intDefs));
                    progress.Analyzers.ForEach(a => a.IntegrateTic(intDefs));
                });
            }
            catch (Exception e)
            {
                // The caller does not await this task: the error is logged (the logbook opens) and
                // the progress dialog is closed all the same.
                Logging.Logging.Exception(e, nameof(IntegrateChromatogramAsync));
            }
            // Runs on the UI thread, because the await resumes on the captured WinForms context.
            progress.Close();
            UpdateBatch(samples.SelectMany(s => s.Chromatograms.Values).SelectMany(c => c.Peaks).ToList());
        }

        public void UpdateBatch(List<Peak> peaks)
        {
            // When there are no peaks, the batch is left untouched.
            if (peaks.Count == 0)
                return;

            _batch.LineupList.ForEach(l => l.CalculatePeakTotals());

            // Collects each peak of the lineups that require lineup once, even if it appears in
            // several lineups.
            var lineupPeaks = _batch.LineupList
                .Where(l => l.RequireLineup).SelectMany(l => l.Peaks)
                .Distinct()
                .ToArray();

            // Force clear lineup
            _batch.LineupList.RemoveAll(l => l.RequireLineup);
            // Each collected peak seeds its own new lineup.
            lineupPeaks.ForEach(p => _batch.NewLineup(p));

            var chromatograms = peaks.Select(p => p.Chromatogram).Distinct().ToList();
            // Neighbour links and peak correlation are refreshed once per affected chromatogram
            // and once per affected sample, not once per peak.
            chromatograms.ForEach(c => c.RereferencePreviousAndNext());
            chromatograms.Select(c => c.Sample).Distinct().ToList().ForEach(s => s.CorrelatePeaks());

            peaks.ForEach(p => p.SetRequireLineup());

            // Runs after every peak is flagged, and the lineup colors are recalculated from its
            // result.
            Liner.Execute(FindForm(), _batch);
            _batch.RecalculateLineupColor();
        }
    }

}
