/*
 * A window that holds one batch of samples, lists them in a grid, and drives the batch work from
 * its menus: opening, creating, saving and merging batches, adding samples, integrating,
 * deconvoluting, searching libraries, signal to noise, and loading or saving methods. Long jobs
 * run in async methods that the click handler starts without awaiting. The handler then shows a
 * progress dialog modally until the job closes it. Batch events and grid events flow both ways,
 * and ContainsFocus checks decide the direction so each side does not echo the other. Two polling
 * timers coalesce batch changes into one recalculation, and they push undo snapshots after a quiet
 * delay.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using AppSettingsCore;
using Infragistics.Documents.Excel;
using Microsoft.VisualBasic.FileIO;
using MoreLinq.Extensions;
using TenTec.Windows.iGridLib;
using UnknownProcessor.Extensions;
using UnknownProcessor.Grid;
using UnknownProcessor.Logging;
using UnknownProcessor.Report;
using UnknownProcessor.Utils;
using PathExtensions = UnknownProcessor.Extensions.PathExtensions;

namespace UnknownProcessor
{
    public partial class FormSample : FormWithSettings
    {
        /// <summary>
        /// Set by the constructor to the FormSample built last. ShowInstance dereferences it
        /// without a check, so a FormSample must have been constructed first.
        /// </summary>
        public static FormSample Instance;
        private readonly Licensing.LicenseChecker _licenseChecker;
        /// <summary>
        /// Ticks every 50 ms while enabled. OnBatchChanged restarts it, so a burst of changes is
        /// handled once, on the first tick after the burst, rather than once per change.
        /// </summary>
        private readonly Timer _eventTimer;

        /// <summary>
        /// Time after which the polling timer may write an undo snapshot. A value ten days ahead
        /// means nothing is pending. OnBatchChanged pulls it to three seconds out whenever the
        /// batch is modified.
        /// </summary>
        private DateTime _pushUndoTime;
        /// <summary>
        /// The one batch this form shows. It is cleared and refilled in place and never replaced,
        /// so the subscriptions made in the constructor stay attached for the form's lifetime.
        /// </summary>
        private readonly Batch _batch;
        /// <summary>
        /// Raised by OnBatchChanged and lowered by the next event-timer tick that is not held back
        /// by InProgress.
        /// </summary>
        public bool EventStarted;
        private bool _startup;

        /// <summary>
        /// Creates the batch and the license checker before InitializeComponent, then wires the
        /// grid events, the side button panel, the two timers and the batch events. The undo
        /// deadline is parked so that no snapshot is taken before the first change.
        /// </summary>
        public FormSample()
        {
            GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.Default;
            _batch = new Batch();
            _licenseChecker = new Licensing.LicenseChecker(AppSettings.Instance.Common.LicenseFolder, AppSettings.Instance.Common.FirstUseDate);
            Instance = this;
            InitializeComponent();
            grid.SelectionChanged += GridOnSelectionChanged;
            grid.CurCellChanged += GridOnCurCellChanged;
            grid.CellDoubleClick += GridOnDoubleClick;
            grid.CellDynamicFormatting += GridOnCellDynamicFormatting;
            // Builds the grid columns from the Sample type and sizes the grid for them.
            grid.SetupColumns<Sample>(initGridSize: true);
            grid.RowOrderChanged += RowOrderChanged;
            grid.AfterCommitEdit += GridOnAfterCommitEdit;
            // Places the shared button panel inside panelButtons for this batch. Only its export
            // button is handled here.
            var buttons = WindowButtons.SetParent(panelButtons, _batch);
            buttons.ClickExportButton += ButtonsOnClickExportButton;
            Text = ProductName + " - " + ProductVersion.Replace(".0.0", "");

            grid.MergeContextMenu(contextMenuSamples);
            grid.ContextMenuOpening += ContextMenuOpening;

            // The order matters. Name counts, duplicate lineups and totals are recomputed before
            // the change and selection handlers fire, so the handlers see fresh values. Every open
            // form is then repainted. A change that only touches the selection skips the
            // recalculation.
            _eventTimer = new Timer { Interval = 50, Enabled = true };
            _eventTimer.Tick += (sender, args) =>
                                    {
                                        // Nothing runs while a progress dialog is visible, so work
                                        // running under the dialog is not disturbed. IsModified is
                                        // still set afterwards, so the first free tick catches up.
                                        if (InProgress)
                                            return;
                                        EventStarted = false;
                                        ShowBatchIsSavedToFile();
                                        if (_batch.IsModified)
                                        {
                                            _batch.CalculateNameCount();
                                            _batch.FindDuplicateLineups();
                                            _batch.Calculate();
                                            _batch.InvokeChangeHandlers();
                                            _batch.InvokeSelectionHandlers();
                                            InvalidateAllOpenForms();
                                            return;
                                        }
                                        if (_batch.IsSelectionChanged)
                                        {
                                            _batch.InvokeSelectionHandlers();
                                            InvalidateAllOpenForms();
                                        }
                                    };

            // Polls every 10 ms. It raises the logbook when a new error has been logged. Once
            // _pushUndoTime has passed, it writes an undo snapshot of the batch.
            var loggingErrorTimer = new Timer { Interval = 10, Enabled = true};
            loggingErrorTimer.Tick += (sender, args) =>
                                          {
                                              if (Logging.Logging.HasNewError)
                                              {
                                                  FormLogbook.ShowInstance(true);
                                                  Logging.Logging.HasNewError = false;
                                              }
                                              // While a progress dialog is up, the snapshot is put
                                              // off by the configured UndoDelayTime instead of
                                              // being skipped. The check then repeats after that
                                              // delay.
                                              if (DateTime.Now > _pushUndoTime)
                                              {
                                                  if (InProgress)
                                                  {
                                                      _pushUndoTime = DateTime.Now + TimeSpan.FromMilliseconds(AppSettings.Instance.Common.ComputingSettings.UndoDelayTime);
                                                      return;
                                                  }
                                                  if (_batch != null && !_batch.IsSavedToUndo)
                                                  {
                                                      // Peak totals are refreshed first, so the snapshot
                                                      // holds current totals.
                                                      _batch.LineupList.ForEach(l => l.CalculatePeakTotals());
                                                      // A snapshot is written when table values are
                                                      // undoable, or when chromatogram-window undo is on
                                                      // and FormChromatogram is the current task window.
                                                      // In both cases the deadline is parked again until
                                                      // the next modification.
                                                      if (AppSettings.Instance.Common.ComputingSettings.UndoTableValues)
                                                      {
                                                          BatchUndoService.WriteToUndo(_batch);
                                                          _pushUndoTime = DateTime.Now + TimeSpan.FromDays(10);
                                                      }
                                                      else if (AppSettings.Instance.Common.ComputingSettings.UndoChromatogramWindow && WindowButtons.CurrentTaskWindow is FormChromatogram)
                                                      {
                                                          BatchUndoService.WriteToUndo(_batch);
                                                          _pushUndoTime = DateTime.Now + TimeSpan.FromDays(10);
                                                      }
                                                  }
                                              }
                                          };
            // These seven subscriptions are removed one for one in OnFormClosed.
            _batch.OnChanged += OnBatchChanged;
            _batch.SampleList.OnItemModified += SampleItemModified;
            _batch.SampleList.OnListModified += ListChanged;
            _batch.SampleList.OnSelectionChanged += SampleSelectionChanged;
            _batch.SampleList.OnCurrentChanged += SampleCurrentChanged;
            _batch.PeakList.OnListModified += PeakListChanged;
            _batch.PeakList.OnItemModified += PeakItemModified;
            _pushUndoTime = DateTime.Now + TimeSpan.FromDays(10);

            // Sets the status label for the empty batch. From then on the event timer keeps it in
            // step.
            ShowBatchIsSavedToFile();
            ShowInTaskbar = true;
        }

        private void GridOnAfterCommitEdit(object sender, iGAfterCommitEditEventArgs e)
        {
            SelectPeak();
        }

        private void GridOnDoubleClick(object sender, EventArgs e)
        {
            OpenPeakList();
        }

        /// <summary>
        /// Acts only on moves the user makes in this form. Programmatic moves come from
        /// SampleCurrentChanged, which runs only while focus is elsewhere, so the two handlers
        /// never trigger each other. The new current sample's peaks become the peak selection, and
        /// the first selected peak becomes current.
        /// </summary>
        private void GridOnCurCellChanged(object sender, EventArgs e)
        {
            if (!ContainsFocus)
                return;
            var sample = grid.GetCurrentItem<Sample>();
            _batch.SampleList.Current = sample;
            var currentPeak = _batch.PeakList.Current;
            // With a current peak in lineup L, only L's peaks from this sample are chosen. The ??=
            // fallback applies when there is no current peak or its lineup has no peak list. It
            // then takes this sample's peaks from all selected lineups.
            var peaks = currentPeak?.Lineup.Peaks?.Where(p => p.Chromatogram.Sample == sample);
            peaks ??= _batch.LineupList.Selection.SelectMany(l => l.Peaks).Where(p => p.Chromatogram.Sample == sample);
            _batch.PeakList.SetSelection(peaks);
            _batch.PeakList.Current = _batch.PeakList.Selection.FirstOrDefault();
            SelectPeak();
        }

        private void SelectPeak()
        {
            var sample = _batch.SampleList.Current;
        }

        /// <summary>
        /// Pushes the grid selection into the batch only when the user changed it here. The reverse
        /// path is SampleSelectionChanged.
        /// </summary>
        private void GridOnSelectionChanged(object sender, EventArgs e)
        {
            if (!ContainsFocus)
                return;
            var selection = grid.GetSelectedItems<Sample>();
            _batch.SampleList.SetSelection(selection);
        }

        /// <summary>
        /// HourGlass shows the wait cursor only until Export returns.
        /// </summary>
        private void ButtonsOnClickExportButton(object sender, EventArgs e)
        {
            using (new HourGlass())
            {
                Export();
            }
        }

        /// <summary>
        /// Writes the grid's samples, in grid order, to one sheet. The columns are the Sample
        /// properties marked with ExportAttribute. With no samples an empty sheet is still saved.
        /// The batch folder is then opened so the file can be found.
        /// </summary>
        private void Export()
        {
            var workbook = new Workbook(WorkbookFormat.Excel2007);
            var sheet = workbook.Worksheets.Add("Sample");

            var r = 0;
            foreach (var sample in grid.GetItems<Sample>())
            {
                var row = sheet.Rows[r++];

                var c = 0;
                // The same property array fills both the header and the values, so each value
                // lands under its own header.
                var cols = typeof(Sample).GetProperties().Where(p => Attribute.IsDefined(p, typeof(ExportAttribute))).ToArray();
                // The header is written into row 0 while the first sample is handled, which moves
                // the data down by one. The first sample goes in row 1 and the second in row 2.
                if (r == 1)
                {
                    foreach (var p in cols)
                    {
                        var cell = row.Cells[c++];
                        ExcelHelper.SetExcelHeaderAndFormat(cell, p);
                    }
                    row = sheet.Rows[r++];
                }
                c = 0;
                foreach (var p in cols)
                {
                    var cell = row.Cells[c++];
                    ExcelHelper.SetExcelValueAndFormat(cell, p, sample);
                }
            }
            // The file name is the batch folder plus the batch name, "_Samples_" and a timestamp.
            // Repeated exports therefore do not overwrite each other.
            var fileName = Path.Combine(_batch.BatchPath, _batch.Name) + "_Samples_" + DateTime.Now.ToNumbers() + ".xlsx";
            workbook.Save(fileName);
            Explorer.Open(_batch.BatchPath);
        }

        /// <summary>
        /// Ignored while a progress dialog is up; the event timer checks IsModified itself, so
        /// nothing is lost. A modification moves the undo deadline 3 s ahead, so a run of edits
        /// yields one snapshot after the edits stop. Invoke runs the timer restart on the form's
        /// thread, whichever thread raised the event.
        /// </summary>
        private void OnBatchChanged()
        {
            if (InProgress) return;
            if (_batch.IsModified)
                _pushUndoTime = DateTime.Now + TimeSpan.FromMilliseconds(3000);
            EventStarted = true;
            Invoke((Action)(() =>
                            {
                                _eventTimer.Stop();
                                _eventTimer.Start();
                            }));
            
        }

        /// <summary>
        /// True while FormProgress or FormAnalyzeProgress is visible and not disposing. Both timers
        /// and OnBatchChanged use it to hold back their work.
        /// </summary>
        private bool InProgress
        {
            get
            {
                if (FormProgress.Instance != null && !FormProgress.Instance.IsDisposing && FormProgress.Instance.Visible)
                    return true;
                if (FormAnalyzeProgress.Instance != null && !FormAnalyzeProgress.Instance.IsDisposing && FormAnalyzeProgress.Instance.Visible)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Repaints the grid and its child controls so changed cell values show.
        /// </summary>
        private void SampleItemModified()
        {
            grid.Invalidate(true);
        }

        /// <summary>
        /// Detaches the batch handlers so that later batch events do not reach a closed form.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _batch.OnChanged -= OnBatchChanged;
            _batch.SampleList.OnItemModified -= SampleItemModified;
            _batch.SampleList.OnListModified -= ListChanged;
            _batch.SampleList.OnSelectionChanged -= SampleSelectionChanged;
            _batch.SampleList.OnCurrentChanged -= SampleCurrentChanged;
            _batch.PeakList.OnListModified -= PeakListChanged;
            _batch.PeakList.OnItemModified -= PeakItemModified;
            base.OnFormClosed(e);
        }

        private void PeakItemModified()
        {
            grid.Invalidate(true);
        }

        /// <summary>
        /// Recomputed each time the menu opens. Integrate FID appears only when the batch has at
        /// least one FlameIonizationDetector chromatogram. The bold chromatogram entry stays
        /// disabled and acts as a heading.
        /// </summary>
        private void ContextMenuOpening(object sender, EventArgs e)
        {
            if (!(sender is ContextMenuStrip contextMenuStrip))
                return;
            foreach (ToolStripItem item in contextMenuStrip.Items)
            {
                switch (item.Name)
                {
                    case "tsmiIntegrateFid":
                        item.Visible = _batch.ChromatogramList.Any(c => c.ChromatogramType == ChromatogramType.FlameIonizationDetector);
                        break;
                    case "tsmiChromatogram":
                        item.Enabled = false;
                        break;
                }
            }
        }

        /// <summary>
        /// The reverse path of GridOnCurCellChanged. A current sample set from the batch side
        /// reaches the grid only while focus is in another form.
        /// </summary>
        private void SampleCurrentChanged()
        {
            if (ContainsFocus)
                return;
            grid.SetCurrentItem(_batch.SampleList.Current);
        }

        /// <summary>
        /// Same direction rule as SampleCurrentChanged, applied to the selection.
        /// </summary>
        private void SampleSelectionChanged()
        {
            if (ContainsFocus)
                return;
            grid.SetSelectedItems(_batch.SampleList.Selection);
        }

        private void PeakListChanged()
        {
            if (ContainsFocus)
                return;
            grid.Invalidate(true);
        }

        /// <summary>
        /// Rebinds the grid when samples are added or removed elsewhere. The display order is
        /// renumbered from the new rows before the selection is restored.
        /// </summary>
        private void ListChanged()
        {
            if (ContainsFocus)
                return;
            grid.SetItems(_batch.SampleList);
            SetDisplayOrder();
            grid.SetSelectedItems(_batch.SampleList.Selection);
        }

        /// <summary>
        /// After a batch is opened or samples are added, this makes the first grid row the current
        /// sample and the only selected one, unless a current sample already exists.
        /// </summary>
        private void SelectFirstIfNoSelectedRow()
        {
            if (_batch.SampleList.Current != null)
                return;
            _batch.SampleList.Current = grid.GetItem<Sample>(0);
            _batch.SampleList.SetSelection(new[] {_batch.SampleList.Current});
        }

        /// <summary>
        /// The Tag caches the last state shown, so the label is rewritten only when IsSavedToFile
        /// changes. PreLoadLibraries clears the Tag to force a rewrite over its own text.
        /// </summary>
        private void ShowBatchIsSavedToFile()
        {
            if (tsslModified.Tag is bool saved && saved == _batch.IsSavedToFile)
                return;
            tsslModified.Tag = _batch.IsSavedToFile;
            tsslModified.Text = _batch.IsSavedToFile ? "Saved" : "Modified";
        }

        private void BatchChanged()
        {
            if (ContainsFocus)
                return;
            grid.Invalidate(true);
        }

        /// <summary>
        /// Closing is cancelled when the user picks Cancel in the save prompt, or when a chosen
        /// save does not complete.
        /// </summary>
        public void FormSample_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = (AskToSaveBatchIfDirty() == DialogResult.Cancel);
        }

        /// <summary>
        /// Example: a batch named B1 in folder Proj with method M gives "Proj\B1 - M.m - product -
        /// version". A demo suffix with the days left follows when no company is licensed. A
        /// licensed company gets a missing-license suffix if any sample's serial number is
        /// unlicensed.
        /// </summary>
        private void UpdateTitle()
        {
            Text = Path.GetFileName(_batch.BatchPath) + "\\" + _batch.Name + " - " + AppSettings.Instance.CurrentMethod.MethodName + ".m - " + ProductName + " - " + Program.Version;
            if (string.IsNullOrWhiteSpace(_licenseChecker.LicensedCompany))
                Text += string.Format(" - DEMO days left: {0}", _licenseChecker.DemoDaysLeft);
            else
            {
                Text += " - " + _licenseChecker.LicensedCompany;
                if (!_batch.SampleList.All(s => s.InstrumentSerialNumberLicensed))
                    Text += string.Format(" - Missing license - DEMO days left: {0}", _licenseChecker.DemoDaysLeft);
            }
            Logging.Logging.Info(Text, "UpdateTitle");
        }

        /// <summary>
        /// Serves both New and Open, because one dialog picks or names the batch. An unsaved batch
        /// is offered for saving first, and Cancel there stops everything.
        /// </summary>
        private void OpenOrCreateBatch()
        {
            if (AskToSaveBatchIfDirty() == DialogResult.Cancel)
                return;

            // The stored DataPath is blanked and saved while the dialog is open. It is restored on
            // cancel or an empty file name. OpenBatch stores the new path on success.
            var savedDataPath = AppSettings.Instance.User.DataPath;
            AppSettings.Instance.User.DataPath = null;
            AppSettings.Instance.Save();

            using (var dialog = new SelectBatchDialog(savedDataPath, AppSettings.Instance.User.BatchName))
            {
                dialog.FocusFileTextBox();
                if (dialog.ShowDialog(this) != DialogResult.OK || string.IsNullOrWhiteSpace(dialog.FileName))
                {
                    AppSettings.Instance.User.DataPath = savedDataPath;
                    AppSettings.Instance.Save();
                    return;
                }
                using (new HourGlass())
                {
                    OpenBatch(dialog.DataPath, dialog.BatchName);
                }
            }
        }

        /// <summary>
        /// Moves the batch file to the front of the recent list. Removing it first keeps each path
        /// in the list only once.
        /// </summary>
        private void UpdateMostRecentBatch(string dataPath, string batchName)
        {
            var fullBatchFileName = BatchInfo.GetFullBatchFileName(dataPath, batchName);
            AppSettings.Instance.User.MostRecentBatch.Remove(fullBatchFileName);
            AppSettings.Instance.User.MostRecentBatch.Insert(0, fullBatchFileName);
        }

        /// <summary>
        /// Loads a batch into the existing _batch. It releases library memory, records the batch in
        /// user settings and the recent list, and clears the batch, undo history and point cache
        /// before reading. An empty batch prompts for data files at once. Afterwards the lineups
        /// are rebuilt, the grid is rebound and licensing is checked.
        /// </summary>
        private void OpenBatch(string dataPath, string batchName)
        {
            SpectrumSearch.UnloadLibraries();
            GC.Collect(); //clear out memory before we load everything again

            AppSettings.Instance.User.DataPath = dataPath;
            AppSettings.Instance.User.BatchName = batchName;
            UpdateMostRecentBatch(dataPath, batchName);
            // License lists are reread here so that CheckLicense at the end uses what is on disk
            // now.
            _licenseChecker.UpdateLicenseListsFromDisk();
            AppSettings.Instance.Save();

            bool autoAdded;
            using (new HourGlass())
            {
                _batch.Clear();
                BatchUndoService.ClearUndo();
                Chromatogram.ClearPointCache();
                BatchPersisterService.ReadFromFile(_batch, dataPath, batchName);
                Analyzer.ReduceDuplicateLibEntries(_batch);

                // Each sample's RiCal is reread from its data file before CalculateRi uses it, so
                // the two ForEach passes must stay in this order.
                _batch.SampleList.ForEach(s => s.RiCal.ReadFromDataFile(s.DataFile));
                _batch.SampleList.ForEach(s => s.CalculateRi());
            }

            autoAdded = false;
            if (!_batch.SampleList.Any())
            {
                // Only offered when the batch on disk has no samples, for example a newly created
                // batch. A cancelled dialog returns null and skips the import.
                var dataFiles = SelectDataFilesDialog(dataPath);
                if (dataFiles?.Count > 0)
                {
                    dataFiles.ForEach(d => d.ImportSampleInfo());
                    autoAdded = true;

                    using (new HourGlass())
                    {
                        // Files that already have results are merged as stored batches instead of
                        // being analyzed again. For example, 5 files with 2 results give 2 merges
                        // and 3 analyses.
                        if (AppSettings.Instance.CurrentMethod.LoadSampleActions.LoadResult)
                        {
                            var resultFiles = dataFiles.Where(d => d.HasResult).ToList();
                            dataFiles = dataFiles.Where(d => !d.HasResult).ToList();
                            MergeSampleBatches(resultFiles);
                        }
                        if (dataFiles.Count > 0)
                        {
                            // AddSamplesAsync runs synchronously up to its first await, then
                            // returns. ShowDialog blocks here until the task closes the form. If
                            // the task closed the form before awaiting, the form is already
                            // disposed and the dialog is skipped.
                            var progressForm = new FormAnalyzeProgress();
                            AddSamplesAsync(dataFiles, progressForm);
                            if (!progressForm.IsDisposed)
                                progressForm.ShowDialog(this);
                        }
            
                        Analyzer.ReduceDuplicateLibEntries(_batch);

                        _batch.SampleList.ForEach(s => s.RiCal.ReadFromDataFile(s.DataFile));
                        _batch.SampleList.ForEach(s => s.CalculateRi());
                    }
                }
                // Cleared after the load and any import, so undo history starts from the state
                // just opened.
                BatchUndoService.ClearUndo();
            }

            // Manual lineups are kept. All other lineups are flagged, so UpdateBatch dissolves
            // them and lines up their peaks again.
            _batch.LineupList.Where(l => !l.IsManual).ForEach(l => l.SetRequireLineup());
            UpdateBatch(_batch.PeakList);
           
            _batch.Calculate();
            _batch.InvokeChangeHandlers();

            grid.SetItems(_batch.SampleList);
            SetDisplayOrder();
            SelectFirstIfNoSelectedRow();
            grid.SetSelectedItems(_batch.SampleList.Selection);

            // A batch read straight from disk matches its files, so it is marked saved and
            // unmodified. Auto-added samples leave it modified, so closing asks to save.
            if (!autoAdded)
            {
                _batch.IsSavedToFile = true;
                _batch.IsSavedToUndo = true;
                _batch.ClearModified();
            }
            CheckLicense();
            PreLoadLibraries();
        }

        /// <summary>
        /// Flags each sample's instrument serial number as licensed or not. The license dialog
        /// appears only outside the installation grace time and when some unlicensed sample is too
        /// recent for AllowedOlderData. The title is refreshed in every case, including an empty
        /// batch.
        /// </summary>
        private void CheckLicense()
        {
            Licensing.FormLicense.MissingLicense = false;
            if (_batch.SampleList.Count > 0)
            {
                _batch.SampleList.ForEach(s => s.InstrumentSerialNumberLicensed = _licenseChecker.IsSerialNumberLicensed(s.InstrumentSerialNumber));
                if (!_licenseChecker.IsInInstallationGraceTime && RecentDataMissingLicense())
                {
                    Licensing.FormLicense.MissingLicense = true;
                    Licensing.FormLicense.ShowDialog(this, "Missing license, disabled new datafiles", AppSettings.Instance);
                }
            }
            UpdateTitle();
        }

        /// <summary>
        /// True if at least one sample is unlicensed and its acquisition date is not accepted as
        /// older data. An empty batch gives false.
        /// </summary>
        private bool RecentDataMissingLicense()
        {
            return _batch.SampleList.Any(s => !s.InstrumentSerialNumberLicensed && !_licenseChecker.AllowedOlderData(s.AcqDateTime));
        }

        /// <summary>
        /// Removes the selected grid rows from the batch after confirmation. Nothing happens
        /// without a selection. The grid is then rebound and the display order renumbered.
        /// </summary>
        private void RemoveSelectedSamples()
        {
            var selectedSamples = grid.GetSelectedItems<Sample>();
            if (selectedSamples.Length == 0)
                return;
            if (MessageBoxEx.Show(this, "Remove selected samples from this Batch?", ProductNameService.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;
            using (new HourGlass())
            {
                selectedSamples.ForEach(s => s.Delete());
            }
            grid.SetItems(_batch.SampleList);
            SetDisplayOrder();
            grid.SetSelectedItems(_batch.SampleList.Selection);
        }

        /// <summary>
        /// Returns Cancel when the user cancels, here or in the save. Yes saves first, and No and
        /// an already saved batch both let the caller continue.
        /// </summary>
        private DialogResult AskToSaveBatchIfDirty()
        {
            if (_batch == null)
                return DialogResult.No;
            if (_batch.IsSavedToFile)
                return DialogResult.No;
            var result = MessageBoxEx.Show(this, "Batch was modified, save?", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            switch (result)
            {
                case DialogResult.Yes:
                    BatchSave();
                    // Reached only when the batch was unsaved. If BatchSave stopped at its comment
                    // dialog, the flag is still false and the caller gets Cancel.
                    return _batch.IsSavedToFile ? DialogResult.Yes : DialogResult.Cancel;
                case DialogResult.No:
                    return DialogResult.No;
                default:
                    return DialogResult.Cancel;
            }
        }

        /// <summary>
        /// The comment dialog must end with OK before anything is written. Cancelling there leaves
        /// the batch unsaved.
        /// </summary>
        private void BatchSave()
        {
            if (_batch == null)
                return;
            var form = new AddCommentDialog(_batch);
            if (form.ShowDialog(this) != DialogResult.OK)
                return;

            using (new HourGlass())
            {
                UpdateMostRecentBatch(_batch.BatchPath, _batch.Name);
                WriteFullAndSingleSampleBatches(_batch);
            }
            UpdateTitle();
        }

        /// <summary>
        /// Asks for the comment first and the new location second; cancelling either one changes
        /// nothing. The batch and the user settings take the new name and path before writing, so
        /// the recent list records the new file.
        /// </summary>
        private void BatchSaveAs()
        {
            if (_batch == null)
                return;
            
            var addComment = new AddCommentDialog(_batch);
            if (addComment.ShowDialog(this) != DialogResult.OK)
                return;

            var dialog = new SaveBatchDialog(_batch.BatchPath, _batch.Name);
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;
            _batch.Name = dialog.BatchName;
            _batch.BatchPath = dialog.DataPath;
            AppSettings.Instance.User.DataPath = dialog.DataPath;
            AppSettings.Instance.User.BatchName = dialog.BatchName;
            AppSettings.Instance.Save();

            using (new HourGlass())
            {
                UpdateMostRecentBatch(_batch.BatchPath, _batch.Name);
                WriteFullAndSingleSampleBatches(_batch);
            }
            UpdateTitle();
        }

        /// <summary>
        /// For 3 samples, Maximum is 5 and Value starts at 1. The batch file raises it to 2 and the
        /// three samples bring it to 5. ShowDialog returns once the async writer closes the form.
        /// </summary>
        private void WriteFullAndSingleSampleBatches(Batch batch)
        {
            var progressForm = new FormProgress
                               {
                                   Maximum = batch.SampleList.Count + 2, Value = 1, Description = "Saving batch"
                               };
            WriteFullAndSingleSampleBatchesAsync(progressForm, batch);
            if (!progressForm.IsDisposed)
                progressForm.ShowDialog(this);
        }

        /// <summary>
        /// Writes the batch file and then, if SaveResult is set, each sample's own result. Every
        /// action checks Cancelled first, so a cancel skips the writes not yet started. The undo
        /// snapshot is taken after the progress form closes.
        /// </summary>
        private async Task WriteFullAndSingleSampleBatchesAsync(FormProgress progress, Batch batch)
        {
            var actions = new List<Action>
                          {
                              () =>
                              {
                                  if (progress.Cancelled)
                                      return;
                                  progress.Value++;
                                  BatchPersisterService.WriteToFile(batch, batch.BatchPath, batch.Name);
                              }
                          };
            if (AppSettings.Instance.CurrentMethod.LoadSampleActions.SaveResult)
            {
                actions.AddRange(batch.SampleList.Select(sample => new Action(() =>
                                                                               {
                                                                                   if (progress.Cancelled)
                                                                                       return;
                                                                                   progress.Description = "Saving results for each sample";
                                                                                   progress.Value++;
                                                                                   BatchPersisterService.WriteToFile(sample);
                                                                               })));
            }
            var po = new ParallelOptions
                     {
                         MaxDegreeOfParallelism = 1
                     };
            // With MaxDegreeOfParallelism at 1, Parallel.Invoke runs the writes one at a time, but
            // on a worker thread so the UI stays responsive.
            await Task.Run(() => Parallel.Invoke(po, actions.ToArray()));
            progress.Close();
            BatchUndoService.WriteToUndo(batch);
        }

        /// <summary>
        /// Returns null when the dialog is cancelled, which callers must check. Files already in
        /// the batch are passed to the dialog and then dropped from its result, so a file cannot be
        /// added twice.
        /// </summary>
        private List<DataFileInfo> SelectDataFilesDialog(string dataPath)
        {
            var fullFileNamesInBatch = _batch.SampleList.Select(s => s.FullFileName).ToArray();
            var dialog = new AddSamplesDialog(dataPath, fullFileNamesInBatch);
            Analyzer.SpectrumSearch = null;
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return null;
            return dialog.SelectedDataFiles.Where(s => !s.InBatch).ToList();
        }

        /// <summary>
        /// Everything before the first await runs inside the caller, before its progress dialog is
        /// shown. Each file becomes a new sample with an analyzer, and a bad file is counted and
        /// logged instead of stopping the loop. Analysis then runs in parallel, followed by
        /// optional noise and library search, and the new peaks are lined up. The finally block
        /// always closes the progress form, so the caller's ShowDialog returns.
        /// </summary>
        private async Task AddSamplesAsync(List<DataFileInfo> dataFiles, FormAnalyzeProgress progressForm)
        {
            if (_batch == null)
                return;
            var sw = Stopwatch.StartNew();
            var sampleList = new List<Sample>();
            try
            {
                // An empty list returns here. The finally block still closes the form, so the
                // caller never shows it.
                if (dataFiles.Count < 1)
                    return;

                var failed = 0;
                foreach (var dataFile in dataFiles)
                {
                    try
                    {
                        var sample = _batch.SampleList.NewSample();
                        Analyzer.ImportFileInfo(sample, dataFile);
                        progressForm.AddAnalyzer(sample);
                        sampleList.Add(sample);
                    }
                    catch (Exception e)
                    {
                        failed++;
                        Logging.Logging.Error("Error in data file " + dataFile.FileNameWithoutExtension, "AddSamplesAsync");
                        Logging.Logging.Exception(e, "AddSamplesAsync");
                    }
                }
                // With 10 files and 2 failures the prompt reports 2. Answering No returns before
                // any analysis, and the finally block closes the progress form.
                if (failed > 0 && MessageBoxEx.Show(this, $"Continue?\r\nInvalid samples: {failed}. See Help-Logbook", ProductNameService.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Stop) != DialogResult.Yes)
                    return;
                try
                {
                    // The token is the progress form's, so cancelling there makes Parallel.Invoke
                    // throw OperationCanceledException. The inner catch logs it and skips the
                    // remaining steps.
                    var po = new ParallelOptions
                             {
                                 CancellationToken = progressForm.CancellationTokenSource.Token,
                                 MaxDegreeOfParallelism = AppSettings.Instance.Common.ComputingSettings.ParallelOptions.MaxDegreeOfParallelism
                             };
                    var actions = progressForm.Analyzers.Select(a => new Action(a.AnalyzeByMethod)).ToArray();
                    await Task.Run(() => Parallel.Invoke(po, actions));
                    // When chromatogram automation is on, noise is calculated for each new
                    // sample's Fid and Tic chromatograms, where present, after all analyzers
                    // finish.
                    if (AppSettings.Instance.CurrentMethod.SignalNoise.ChromatogramAutomation)
                    {
                        foreach (var analyzer in progressForm.Analyzers)
                        {
                            var sample = analyzer.Sample;
                            if (sample.Fid != null)
                                Analyzer.CalculateNoiseForChromatogram(sample.Fid);
                            if (sample.Tic != null)
                                Analyzer.CalculateNoiseForChromatogram(sample.Tic);
                        }
                    }
                    progressForm.Analyzers.ForEach(a => a.Sample.CorrelatePeaks());

                    // Library search runs only if the user did not cancel and the configured
                    // analysis level reaches SearchLibraries. The searches run one after another
                    // on a worker thread.
                    if (!progressForm.Cancelled && AppSettings.Instance.CurrentMethod.LoadSampleActions.AnalysisActions >= LoadSampleActionsCalculationAction.SearchLibraries)
                    {
                        SpectrumSearch.ReloadLibrariesIfNeeded();
                        actions = progressForm.Analyzers.Select(a => new Action(a.SearchLibraries)).ToArray();
                        await Task.Run(() => actions.ForEach(a => a.Invoke()));
                    }
                    UpdateBatch(_batch.PeakList);
                    // The new items are flagged saved and the batch is reindexed before duplicate
                    // library entries are reduced and the peaks are lined up.
                    _batch.SetItemsSaveFlag(true);
                    _batch.ReIndexPrimary();
                    Analyzer.ReduceDuplicateLibEntries(_batch);
                    Liner.Execute(this, _batch);
                    _batch.RecalculateLineupColor();
                    Logging.Logging.Debug($"Added {dataFiles.Count - failed} samples ({failed} failed), from file {sw.ElapsedMilliseconds}ms", "AddSamplesAsync");
                }
                catch (Exception e)
                {
                    Logging.Logging.Debug("Adding samples failed, " + e.Message, "AddSamplesAsync");
                    Logging.Logging.Exception(e, "AddSamplesAsync");
                }
            }
            catch (Exception e)
            {
                Logging.Logging.Debug("Adding samples failed", "AddSamplesAsync");
                Logging.Logging.Exception(e, "AddSamplesAsync");
            }
            finally
            {
                if (!progressForm.IsDisposed)
                    progressForm.Close();
                grid.Invalidate(true);
            }
            Logging.Logging.Debug($"Adding samples total {sw.ElapsedMilliseconds}ms", "AddSamplesAsync");
            // The form can be closed while the awaits run. The final rebind is skipped if it is
            // gone.
            if (IsDisposed)
                return;
            _batch.QuantBatchForceReload();
            grid.SetItems(_batch.SampleList);
            SetDisplayOrder();
        }

        private void tsmiBatchNew_Click(object sender, EventArgs e)
        {
            OpenOrCreateBatch();
        }

        private void tsmiBatchOpen_Click(object sender, EventArgs e)
        {
            OpenOrCreateBatch();
        }

        private void tsmiBatchSave_Click(object sender, EventArgs e)
        {
            BatchSave();
        }

        private void tsmiBatchSaveAs_Click(object sender, EventArgs e)
        {
            BatchSaveAs();
        }

        /// <summary>
        /// Needs a batch with a path, since the data-file dialog starts there. Files with results
        /// are merged, and the others are analyzed under the progress dialog. All samples then get
        /// RiCal reread and every lineup is flagged for rebuilding. The quant batch is imported and
        /// licensing rechecked.
        /// </summary>
        private void tsmiBatchAddSamples_Click(object sender, EventArgs e)
        {
            if (_batch == null || string.IsNullOrWhiteSpace(_batch.BatchPath))
                return;

            // Created before the file dialog. If that dialog is cancelled, the form is never
            // shown.
            var progressForm = new FormAnalyzeProgress();
            var dataFiles = SelectDataFilesDialog(_batch.BatchPath);
            if (dataFiles == null || dataFiles.Count < 1)
                return;

            _licenseChecker.UpdateLicenseListsFromDisk();
            using (new HourGlass())
            {
                if (AppSettings.Instance.CurrentMethod.LoadSampleActions.LoadResult)
                {
                    var resultFiles = dataFiles.Where(d => d.HasResult).ToList();
                    var noResultFiles = dataFiles.Where(d => !d.HasResult).ToList();
                    MergeSampleBatches(resultFiles);
                    // If every file had a result, noResultFiles is empty. AddSamplesAsync then
                    // closes the form at once and ShowDialog is skipped.
                    AddSamplesAsync(noResultFiles, progressForm);
                }
                else
                    AddSamplesAsync(dataFiles, progressForm);
                if (!progressForm.IsDisposed)
                    progressForm.ShowDialog(this);

                Analyzer.ReduceDuplicateLibEntries(_batch);
                _batch.SampleList.ForEach(s => s.RiCal.ReadFromDataFile(s.DataFile));
                _batch.SampleList.ForEach(s => s.CalculateRi());
                // Every lineup is flagged here, manual ones included, unlike OpenBatch, which
                // spares manual lineups.
                _batch.LineupList.ForEach(l => l.SetRequireLineup());
                UpdateBatch(_batch.PeakList);
               
                _batch.Calculate();
                _batch.InvokeChangeHandlers();

                grid.SetItems(_batch.SampleList);
                SetDisplayOrder();
                SelectFirstIfNoSelectedRow();
                grid.SetSelectedItems(_batch.SampleList.Selection);

                _batch.QuantBatchImportMostRecent();
            }
            CheckLicense();
        }

        private void tsmiLogbook_Click(object sender, EventArgs e)
        {
            FormLogbook.ShowInstance(false);
        }

        /// <summary>
        /// One-shot. It stops on its first tick, at the default 100 ms interval, so the startup
        /// steps run once the message loop is running. Library preloading is awaited before the
        /// batch dialog opens.
        /// </summary>
        private async void timerStartup_Tick(object sender, EventArgs e)
        {
            timerStartup.Stop();
            UpdateTitle();
            if (AppSettings.Instance.Common.ComputingSettings.PreloadLibraries)
                await PreLoadLibraries();
            if (AppSettings.Instance.Common.UserInterfaceSettings.ShowSelectBatchDialogAtLaunch)
                OpenOrCreateBatch();
        }

        /// <summary>
        /// Shows the preload time in the status label. Clearing the Tag makes the next
        /// ShowBatchIsSavedToFile call overwrite that text with the saved state.
        /// </summary>
        private async Task PreLoadLibraries()
        {
            var sw = Stopwatch.StartNew();
            tsslModified.Text = @"Preloading libraries";
            await Task.Run(SpectrumSearch.PreloadLibraries);
            tsslModified.Text = $@"Preloaded libraries {sw.ElapsedMilliseconds}ms";
            tsslModified.Tag = null;
        }

        private void tsmiRemoveSamples_Click(object sender, EventArgs e)
        {
            RemoveSelectedSamples();
        }

        /// <summary>
        /// Opens the same comment dialog that saving uses, without writing the batch.
        /// </summary>
        private void tsmiBatchLog_Click(object sender, EventArgs e)
        {
            var addComment = new AddCommentDialog(_batch);
            addComment.ShowDialog(this);
        }

        private void OpenPeakList()
        {
            FormPeak.ShowInstance(_batch, false);
        }

        private void OpenSettings()
        {
            FormSettings.ShowInstance(false);
        }

        private void OpenRiCal()
        {
            FormRiCal.ShowInstance(_batch, false);
        }

        /// <summary>
        /// Opens the current sample's data file location. Nothing happens when there is no current
        /// sample.
        /// </summary>
        private void tsmiExplore_Click(object sender, EventArgs e)
        {
            if (_batch.SampleList.Current == null)
                return;
            Explorer.Open(_batch.SampleList.Current.DataFile.FullPath);
        }

        private void OpenMethodEditor()
        {
            FormMethodEditor.ShowInstance(false);
        }

        private void tsmiMethodEditor_Click(object sender, EventArgs e)
        {
            OpenMethodEditor();
        }

        private void OpenLibraryList()
        {
            FormLibraryList.ShowInstance(false);
            Analyzer.SpectrumSearch = null;
        }

        private void tsmiLibraryList_Click(object sender, EventArgs e)
        {
            OpenLibraryList();
        }

        private void tsmiSettings_Click(object sender, EventArgs e)
        {
            OpenSettings();
        }

        /// <summary>
        /// Same pattern as the other analysis clicks. The async method returns at its first await,
        /// and ShowDialog blocks until it closes the progress form.
        /// </summary>
        private void tsmiLibrarySearch_Click(object sender, EventArgs e)
        {
            var progress = new FormAnalyzeProgress();
            LibrarySearchAsync(progress, ChromatogramType.TotalIonChromatogram);
            if (!progress.IsDisposed)
                progress.ShowDialog(this);
        }

        private void tsmiDeconvolute_Click(object sender, EventArgs e)
        {
            var progress = new FormAnalyzeProgress();
            DeconvoluteAsync(progress, ChromatogramType.TotalIonChromatogram);
            if (!progress.IsDisposed)
                progress.ShowDialog(this);
        }

        /// <summary>
        /// For the selected samples it deconvolutes, correlates peaks, reloads libraries if needed,
        /// searches them and re-lines the Tic peaks. Liner.Reset runs before Liner.Execute. With no
        /// selection the progress form is closed at once and the caller skips the dialog.
        /// </summary>
        private async Task DeconvoluteAsync(FormAnalyzeProgress progress, ChromatogramType chromatogramType)
        {
            var samples = _batch.SampleList.Selection;
            if (samples.Count > 0)
            {
                await Analyzer.DeconvoluteSamplesAsync(progress, samples.ToArray());
                grid.Invalidate(true);
                progress.Analyzers.ForEach(a => a.Sample.CorrelatePeaks());
                SpectrumSearch.ReloadLibrariesIfNeeded();
                var actions = progress.Analyzers.Select(a => new Action(a.SearchLibraries)).ToArray();
                await Task.Run(() => actions.ForEach(a => a.Invoke()));
                UpdateBatch(samples.SelectMany(s => s.Tic.Peaks).ToList());
                grid.Invalidate(true);
                progress.Close();
                Analyzer.ReduceDuplicateLibEntries(_batch);
                Liner.Reset(this, _batch);
                Liner.Execute(this, _batch);
            }
            else
                progress.Close();
        }

        /// <summary>
        /// Searches the libraries again for the selected samples' peaks, then re-lines them. The
        /// search works on the MS peaks, so only the TIC peaks are re-lined. With no selection
        /// there is nothing to wait for and the progress dialog is closed at once.
        /// </summary>
        private async Task LibrarySearchAsync(FormAnalyzeProgress progress, ChromatogramType chromatogramType)
        {
            var samples = _batch.SampleList.Selection;
            if (samples.Count == 0)
            {
                progress.Close();
                return;
            }
            // One analyzer per selected sample. Their SearchLibraries actions run one after
            // another on a worker thread.
            samples.ForEach(progress.AddAnalyzer);
            SpectrumSearch.ReloadLibrariesIfNeeded();
            var actions = progress.Analyzers.Select(a => new Action(a.SearchLibraries)).ToArray();
            await Task.Run(() => actions.ForEach(a => a.Invoke()));
            UpdateBatch(samples.Where(s => s.Tic != null).SelectMany(s => s.Tic.Peaks).ToList());
            progress.Close();
            Analyzer.ReduceDuplicateLibEntries(_batch);
            Liner.Execute(this, _batch);
            grid.Invalidate(true);
            _batch.RecalculateLineupColor();
        }

        /// <summary>
        /// Rebuilds lineups around the given peaks. Peaks of lineups flagged RequireLineup are
        /// first given a fresh lineup each. The affected chromatograms then relink their
        /// neighbouring peaks, their samples correlate again, and the given peaks are flagged
        /// before Liner runs. Callers pass whole peak lists or just the peaks of one chromatogram
        /// type.
        /// </summary>
        public void UpdateBatch(List<Peak> peaks)
        {
            // An empty list returns before anything else, so even flagged lineups stay as they
            // are. For example, selected samples without the requested chromatogram give an empty
            // list.
            if (peaks.Count == 0)
                return;

            _batch.LineupList.ForEach(l => l.CalculatePeakTotals());

            // Distinct means a peak held by two flagged lineups gets only one new lineup.
            var relinePeaks = _batch.LineupList.Where(l => l.RequireLineup).SelectMany(l => l.Peaks).Distinct().ToArray();
            _batch.LineupList.RemoveAll(l => l.RequireLineup);
            relinePeaks.ForEach(p => _batch.NewLineup(p));
            
            // Work is done once per distinct chromatogram, and then once per distinct sample,
            // however many peaks each one has.
            var chromatograms = peaks.Select(p => p.Chromatogram).Distinct().ToList();
            chromatograms.ForEach(c => c.RereferencePreviousAndNext());
            chromatograms.Select(c => c.Sample).Distinct().ToList().ForEach(s => s.CorrelatePeaks());
            peaks.ForEach(p => p.SetRequireLineup());
            Liner.Execute(FindForm(), _batch);
            _batch.RecalculateLineupColor();
        }

        private void tsmiIntegrateTic_Click(object sender, EventArgs e)
        {
            var progress = new FormAnalyzeProgress();
            IntegrateChromatogramAsync(progress, ChromatogramType.TotalIonChromatogram);
            if (!progress.IsDisposed)
                progress.ShowDialog(this);
        }

        /// <summary>
        /// Same flow as the TIC item, with the FlameIonizationDetector type. That item is shown
        /// only when such chromatograms exist.
        /// </summary>
        private void tsmiIntegrateFid_Click(object sender, EventArgs e)
        {
            var progress = new FormAnalyzeProgress();
            IntegrateChromatogramAsync(progress, ChromatogramType.FlameIonizationDetector);
            if (!progress.IsDisposed)
                progress.ShowDialog(this);
        }

        /// <summary>
        /// Integrates the chosen chromatogram type for the selected samples and re-lines its
        /// peaks. Library search runs only for TIC.
        /// </summary>
        private async Task IntegrateChromatogramAsync(FormAnalyzeProgress progress, ChromatogramType chromatogramType)
        {
            var samples = _batch.SampleList.Selection;
            if (samples.Count > 0)
            {
                await Analyzer.IntegrateChromatogramsAsync(progress, samples.ToArray(), chromatogramType);
                progress.Analyzers.ForEach(a => a.Sample.CorrelatePeaks());
                SpectrumSearch.ReloadLibrariesIfNeeded();
                if (chromatogramType == ChromatogramType.TotalIonChromatogram)
                {
                    var actions = progress.Analyzers.Select(a => new Action(a.SearchLibraries)).ToArray();
                    await Task.Run(() => actions.ForEach(a => a.Invoke()));
                }
                // Samples without a chromatogram of this type add nothing. If none have one,
                // UpdateBatch returns at once.
                UpdateBatch(samples.Select(s => s.GetChromatogram(chromatogramType)).Where(c => c != null).SelectMany(c => c.Peaks).ToList());
                progress.Close();
                Analyzer.ReduceDuplicateLibEntries(_batch);
                Liner.Execute(this, _batch);
                grid.Invalidate(true);
                _batch.RecalculateLineupColor();
            }
            else
                progress.Close();
        }

        private void tsmiLineupParameters_Click(object sender, EventArgs e)
        {
            FormLineupParameters.ShowInstance(_batch, false);
        }

        /// <summary>
        /// Moves the row and then renumbers every sample from its row position. For example, moving
        /// row 3 to 0 shifts the old rows 0 to 2 down, giving them DisplayOrder values 1 to 3.
        /// </summary>
        public void MoveRow(int sampleRow, int newOrder)
        {
            grid.Rows[sampleRow].Move(newOrder);
            grid.Rows.Cast<iGRow>().ForEach((r, i) => ((Sample)r.Tag).DisplayOrder = i);
        }

        /// <summary>
        /// Hides every sample and then shows only the selected ones, so the order of the two steps
        /// matters.
        /// </summary>
        private void tsmiHideNonSelectedSamples_Click(object sender, EventArgs e)
        {
            _batch.SampleList.ForEach(s => s.Display = false);
            grid.GetSelectedItems<Sample>().ForEach(s => s.Display = true);
            grid.Invalidate(true);
        }

        private void tsmiHideSelectedSamples_Click(object sender, EventArgs e)
        {
            grid.GetSelectedItems<Sample>().ForEach(s => s.Display = false);
            grid.Invalidate(true);
        }

        private void tsmiShowAllSamples_Click(object sender, EventArgs e)
        {
            _batch.SampleList.ForEach(s => s.Display = true);
            grid.Invalidate(true);
        }

        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            new FormAboutBox().ShowDialog(this);
        }

        /// <summary>
        /// KeyPreview lets the form see these keys before the grid does. They are ignored while a
        /// cell is being edited or when there is no current cell. The keys match the shortcut texts
        /// shown in the context menu, and a handled key is suppressed.
        /// </summary>
        private void FormSample_KeyDown(object sender, KeyEventArgs e)
        {
            if (grid.IsEditing)
                return;
            if (grid.CurCell == null)
                return;

            switch (e.KeyData)
            {
                case Keys.G | Keys.Control:
                    tsmiHideNonSelectedSamples.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.H | Keys.Shift | Keys.Control:
                    tsmiHideSelectedSamples.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.G | Keys.Shift | Keys.Control:
                    tsmiShowAllSamples.PerformClick();
                    e.SuppressKeyPress = true;
                    break;
            }
        }

        private void tsmiAlkanes_Click(object sender, EventArgs e)
        {
            FormAlkanes.ShowInstance(false);
        }

        private void tsmiLicense_Click(object sender, EventArgs e)
        {
            Licensing.FormLicense.ShowDialog(this, "", AppSettings.Instance);
        }

        /// <summary>
        /// Tints status columns by blending 30 % toward a colour. A valid calibration blends toward
        /// lime and an invalid one toward red. Cells are left untinted when the sample lacks that
        /// chromatogram.
        /// </summary>
        private void GridOnCellDynamicFormatting(object sender, iGCellDynamicFormattingEventArgs e)
        {
            var col = grid.Cols[e.ColIndex];
            var sample = grid.GetItem<Sample>(e.RowIndex);
            if (sample == null)
                return;
            switch (col.Key)
            {
                case "FidRiCalValid":
                    if (sample.Fid != null)
                        e.BackColor = e.BackColor.Blend(sample.FidRiCalValid ? Color.Lime : Color.Red, 0.3);
                    break;
                case "TicRiCalValid":
                    if (sample.Tic != null)
                        e.BackColor = e.BackColor.Blend(sample.TicRiCalValid ? Color.Lime : Color.Red, 0.3);
                    break;
                case "IsReferenceSample":
                    if (sample.IsReferenceSample)
                        e.BackColor = e.BackColor.Blend(Color.Red, 0.3);
                    break;
                case "Display":
                    if (sample.Display)
                        e.BackColor = e.BackColor.Blend(Color.Lime, 0.3);
                    break;
            }
        }

        /// <summary>
        /// DisplayOrder becomes the grid row index. DisplayFrozen marks the rows inside the frozen
        /// area, so with 2 frozen rows only rows 0 and 1 are frozen.
        /// </summary>
        private void SetDisplayOrder()
        {
            for (var r = 0; r < grid.Rows.Count; r++)
            {
                grid.GetItem<Sample>(r).DisplayOrder = r;
                grid.GetItem<Sample>(r).DisplayFrozen = r < grid.FrozenArea.RowCount;
            }
        }

        private void RowOrderChanged(object sender, EventArgs e)
        {
            SetDisplayOrder();
        }

        private void tsmiReport_Click(object sender, EventArgs e)
        {
            FormReport.ShowInstance(_batch, true);
        }

        /// <summary>
        /// Stopped during the import so a slow import cannot overlap the next tick. The finally
        /// block restarts it at 2 s even when the import throws.
        /// </summary>
        private void timerWatchQuantBatch_Tick(object sender, EventArgs e)
        {
            timerWatchQuantBatch.Stop();
            try
            {
                _batch.QuantBatchImportMostRecent();
            }
            finally
            {
                timerWatchQuantBatch.Interval = 2000;
                timerWatchQuantBatch.Start();
            }
        }

        private void tsmiStructureViewer_Click(object sender, EventArgs e)
        {
            FormStructure.ShowInstance(_batch, false);
        }

        /// <summary>
        /// Rebuilds the recent-batch entries each time the menu opens. Entries added earlier carry
        /// their path, ending in the batch extension, in Tag and are removed first. Paths that no
        /// longer exist are pruned and the list is capped at five. The remaining paths are inserted
        /// in order below the Recent batch heading.
        /// </summary>
        private void batchToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            foreach (var item in batchToolStripMenuItem.DropDownItems.Cast<ToolStripItem>().ToList())
            {
                if (!(item.Tag is string tag)) continue;
                if (string.IsNullOrWhiteSpace(tag)) continue;
                if (!tag.EndsWith(BatchInfo.BatchFileExtension)) continue;
                batchToolStripMenuItem.DropDownItems.Remove(item);
            }

            var index = batchToolStripMenuItem.DropDownItems.IndexOf(tsmiRecentBatch);

            AppSettings.Instance.User.MostRecentBatch.RemoveAll(p => !File.Exists(p));
            if (AppSettings.Instance.User.MostRecentBatch.Count > 5)
                AppSettings.Instance.User.MostRecentBatch.RemoveRange(5, AppSettings.Instance.User.MostRecentBatch.Count - 5);
            foreach (var path in AppSettings.Instance.User.MostRecentBatch)
            {
                if (!File.Exists(path)) continue;
                // The label is the name two folders above the file, plus the file name. A file in
                // Proj\Sub\B1 with the batch extension is shown as "Proj\B1".
                var item = new ToolStripMenuItem(Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(path))) + "\\" + Path.GetFileNameWithoutExtension(path), null, OnRecentBatchClick)
                           {
                               ImageKey = "RecentBatch", Tag = path
                           };
                batchToolStripMenuItem.DropDownItems.Insert(++index, item);
            }
        }

        /// <summary>
        /// Offers to save first. The data path is taken as two directories above the batch file,
        /// the same layout the menu label assumes.
        /// </summary>
        private void OnRecentBatchClick(object sender, EventArgs e)
        {
            if (AskToSaveBatchIfDirty() == DialogResult.Cancel)
                return;
            var senderItem = sender as ToolStripMenuItem;
            if (senderItem == null)
                return;
            var fullBatchFileName = senderItem.Tag as string;
            if (fullBatchFileName == null)
                return;
            var dataPath = Path.GetDirectoryName(Path.GetDirectoryName(fullBatchFileName));
            var batchName = Path.GetFileNameWithoutExtension(fullBatchFileName);
            OpenBatch(dataPath, batchName);
        }

        /// <summary>
        /// Reads each file's stored sample batch in parallel into its own Batch. The ConcurrentBag
        /// takes adds from several threads. After the dialog returns, every read has finished, and
        /// the bag is merged on the form's thread in no set order.
        /// </summary>
        private void MergeSampleBatches(List<DataFileInfo> dataFiles)
        {
            var progressForm = new FormProgress
                               {
                                   Maximum = dataFiles.Count + 1,
                                   Value = 1,
                                   Description = "Merging batches"
                               };
            var bag = new ConcurrentBag<Batch>();
            ReadBatchesAsync(progressForm, dataFiles, bag);
            if (!progressForm.IsDisposed)
                progressForm.ShowDialog(this);
            bag.ForEach(MergeBatch);
        }

        /// <summary>
        /// Each action checks Cancelled and bumps the progress. The form is closed once all reads
        /// finish.
        /// </summary>
        private async Task ReadBatchesAsync(FormProgress progress, List<DataFileInfo> dataFiles, ConcurrentBag<Batch> bag)
        {
            var actions = dataFiles.Select(dataFile => new Action(() =>
                                                                  {
                                                                      if (progress.Cancelled)
                                                                          return;
                                                                      progress.Value++;
                                                                      var batch = new Batch();
                                                                      BatchPersisterService.JustReadFromFile(batch, dataFile.DataFile.FullDotDFileName, BatchInfo.SampleBatchName, false);
                                                                      bag.Add(batch);
                                                                  })).ToArray();
            var po = new ParallelOptions
                     {
                         MaxDegreeOfParallelism = AppSettings.Instance.Common.ComputingSettings.ParallelOptions.MaxDegreeOfParallelism
                     };
            await Task.Run(() => Parallel.Invoke(po, actions));
            progress.Close();
        }

        /// <summary>
        /// Moves every item of the source batch into this batch. Source samples whose FullFileName
        /// already exists here are deleted first, compared without case, so "a.d" and "A.D" count
        /// as the same file. Paths are made relative to this batch's folder.
        /// </summary>
        private void MergeBatch(Batch source)
        {
            var existingFileNames = _batch.SampleList.Select(s => s.FullFileName);
            source.SampleList.Where(s => existingFileNames.Contains(s.FullFileName, StringComparer.OrdinalIgnoreCase)).ToList().ForEach(s => s.Delete());
            foreach (var sample in source.SampleList)
                sample.RelativePath = _batch.BatchPath.MakeRelativePath(sample.DataPath);
            _batch.MasterLists.ForEach(dstList =>
                                       {
                                           // First throws if the source batch has no master list
                                           // of the same type as a destination list.
                                           var srcList = source.MasterLists.First(l => l.GetType() == dstList.GetType());
                                           foreach (Item item in srcList)
                                           {
                                               dstList.Add(item);
                                               // Each item is re-pointed to its new list. The
                                               // source list is then cleared, so no item stays in
                                               // both batches.
                                               item.SetList(dstList);
                                           }

                                           srcList.Clear();
                                           dstList.SetItemModified();
                                           dstList.SetListModified();
                                       });
        }

        /// <summary>
        /// Merges samples picked from another stored batch. The dialog starts at the last merge
        /// folder, or at the data folder if that is missing. Samples already in this batch are
        /// removed before the selection dialog, so the user chooses only among new ones. The batch
        /// is then recalculated and the grid rebound.
        /// </summary>
        private void tsmiMergeBatch_Click(object sender, EventArgs e)
        {
            var dataPath = AppSettings.Instance.User.DataPath;
            var mergePath = AppSettings.Instance.User.MergePath;
            if (mergePath == null || !Directory.Exists(mergePath))
                mergePath = AppSettings.Instance.User.DataPath;
            using (var dialog = new MergeBatchDialog(dataPath, _batch.Name, mergePath))
            {
                dialog.FocusBatchFileList();
                if (dialog.ShowDialog(this, _batch.Name) != DialogResult.OK)
                    return;
                if (string.IsNullOrWhiteSpace(dialog.FileName)) return;
                AppSettings.Instance.User.MergePath = dialog.DataPath;
                var src = new Batch();

                BatchPersisterService.JustReadFromFile(src, dialog.DataPath, dialog.BatchName, true);
                var existingFileNames = _batch.SampleList.Select(s => s.FullFileName);
                src.SampleList.Where(s => existingFileNames.Contains(s.FullFileName, StringComparer.OrdinalIgnoreCase)).ToList().ForEach(s => s.Delete());

                var mergeDialog = new MergeSelectSamples(src);
                if (mergeDialog.ShowDialog(this) != DialogResult.OK)
                    return;

                var selectedSamples = mergeDialog.GetSelectedSamples();
                // A ToList snapshot is enumerated, so the loop is unaffected by Delete changing
                // SampleList.
                foreach (var sample in src.SampleList.ToList().Where(sample => !selectedSamples.Contains(sample)))
                    sample.Delete();

                foreach (var sample in src.SampleList)
                    sample.RelativePath = _batch.BatchPath.MakeRelativePath(sample.DataPath);

                // Same list transfer as MergeBatch: items move per matching list type, and each
                // source list is emptied.
                _batch.MasterLists.ForEach(dstList =>
                {
                    var srcList = src.MasterLists.First(l => l.GetType() == dstList.GetType());
                    foreach (Item item in srcList)
                    {
                        dstList.Add(item);
                        item.SetList(dstList);
                    }

                    srcList.Clear();
                    dstList.SetItemModified();
                    dstList.SetListModified();
                });

                Analyzer.ReduceDuplicateLibEntries(_batch);

                _batch.SampleList.ForEach(s => s.RiCal.ReadFromDataFile(s.DataFile));
                _batch.SampleList.ForEach(s => s.CalculateRi());
                _batch.LineupList.ForEach(l => l.SetRequireLineup());
                UpdateBatch(_batch.PeakList);

                _batch.Calculate();
                _batch.InvokeChangeHandlers();

                grid.SetItems(_batch.SampleList);
                SetDisplayOrder();
                grid.SetSelectedItems(_batch.SampleList.Selection);
            }
        }

        private void tsmiExploreBatch_Click(object sender, EventArgs e)
        {
            Explorer.Open(AppSettings.Instance.User.DataPath);
        }

        /// <summary>
        /// Makes the current sample the reference. The grid tints its IsReferenceSample cell.
        /// </summary>
        private void tsmiSetAsReferenceSample_Click(object sender, EventArgs e)
        {
            _batch.ReferenceSample = _batch.SampleList.Current;
        }

        /// <summary>
        /// SetDisplayOrder reads this count the next time it runs to set each sample's
        /// DisplayFrozen.
        /// </summary>
        public void SetFrozenSampleCount(int frozenSampleCount)
        {
            grid.FrozenArea.RowCount = frozenSampleCount;
        }

        private void OpenIntegratorParametersListEditor()
        {
            FormIntegratorParametersList.ShowInstance(_batch, false);
        }

        private void tsmiIntegratorParametersList_Click(object sender, EventArgs e)
        {
            OpenIntegratorParametersListEditor();
        }

        private void tsmiWellknownCompounds_Click(object sender, EventArgs e)
        {
            FormWellKnownCompounds.ShowInstance(_batch, false);
        }

        private void tsmiWellknownGroups_Click(object sender, EventArgs e)
        {
            FormWellKnownGroups.ShowInstance(_batch, false);
        }

        private void tsmiExploreMethodFolder_Click(object sender, EventArgs e)
        {
            Explorer.Open(AppPaths.MethodPath);
        }

        /// <summary>
        /// Saves the current method under a chosen name as a folder "&lt;name&gt;.m" in the method
        /// path. Form and application settings are saved before the current method folder is
        /// copied, so the copy holds them. Existing files in the target are overwritten.
        /// </summary>
        private void tsmiSaveMethod_Click(object sender, EventArgs e)
        {
            var form = new FormSelectMethod { SelectedMethod = AppSettings.Instance.CurrentMethod.MethodName };
            if (form.ShowDialog(this) != DialogResult.OK || string.IsNullOrWhiteSpace(form.SelectedMethod))
                return;
            var method = form.SelectedMethod.Trim();
            var fullPath = Path.Combine(AppPaths.MethodPath, method + ".m");
            // The check ignores case, so "Current" is refused as well.
            if (method.Equals("current", StringComparison.OrdinalIgnoreCase)) //reserved name
            {
                MessageBoxEx.Show(this, "Can not save to this reserved method name:\n" + method, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            // Overwriting is confirmed only when the folder already exists.
            if (Directory.Exists(fullPath))
            {
                if (MessageBoxEx.Show(this, "Overwrite method?\n" + method, Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    return;
            }
            try
            {
                // Succeeds silently for an existing folder. An exception is taken to mean the name
                // cannot form a folder.
                Directory.CreateDirectory(fullPath);
            }
            catch
            {
                MessageBoxEx.Show(this, "Invalid method: " + method, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            AppSettings.Instance.CurrentMethod.MethodName = method;
            UpdateTitle();
            SaveAllOpenFormsSettings();
            AppSettings.Instance.Save();
            FileSystem.CopyDirectory(AppPaths.CurrentMethodPath, fullPath, true);
            MessageBoxEx.Show(this, "Method saved: " + method, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Loads chosen parts of a saved method. The method folder must exist, and FormMethodItems
        /// picks which parts to take. Those files are copied over the current method's files, and
        /// the settings are then reloaded and open forms refreshed.
        /// </summary>
        private void tsmiLoadMethod_Click(object sender, EventArgs e)
        {
            var form = new FormSelectMethod { SelectedMethod = AppSettings.Instance.CurrentMethod.MethodName };
            if (form.ShowDialog(this) != DialogResult.OK || string.IsNullOrWhiteSpace(form.SelectedMethod))
                return;
            var method = form.SelectedMethod.Trim();
            var fullPath = Path.Combine(AppPaths.MethodPath, method + ".m");
            if (!Directory.Exists(fullPath))
            {
                MessageBoxEx.Show(this, "The method does not exist\n" + method, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            var itemForm = new FormMethodItems { Method = fullPath };
            if (itemForm.ShowDialog(this) != DialogResult.OK || string.IsNullOrWhiteSpace(form.SelectedMethod))
                return;
            // Saved method files are looked up in a subfolder named after the product inside the
            // method folder.
            var itemFolder = Path.Combine(fullPath, ProductNameService.ProductName);
            // Copies one saved file over its current counterpart. The copy is skipped when that
            // part was not chosen or the saved method lacks the file.
            void CopyToDefault(bool include, string settingsFile)
            {
                if (!include)
                    return;
                var fileName = Path.Combine(itemFolder, Path.GetFileName(settingsFile));
                if (!File.Exists(fileName))
                    return;
                File.Copy(fileName, settingsFile, true);
            }
            CopyToDefault(AppSettings.Instance.Common.LoadMethodItems.GeneralParameters, AppPaths.CurrentMethodFileName);
            CopyToDefault(AppSettings.Instance.Common.LoadMethodItems.RiCalibration, AppPaths.RiCalFileName);
            CopyToDefault(AppSettings.Instance.Common.LoadMethodItems.IntegrationParameters, AppPaths.IntegratorParameterListFileName);
            CopyToDefault(AppSettings.Instance.Common.LoadMethodItems.Librarylist, AppPaths.LibraryListFileName);
            CopyToDefault(AppSettings.Instance.Common.LoadMethodItems.LineupParameters, AppPaths.LineupParametersListFileName);
            CopyToDefault(AppSettings.Instance.Common.LoadMethodItems.WellknownCompounds, AppPaths.WellKnownCompoundsFileName);
            CopyToDefault(AppSettings.Instance.Common.LoadMethodItems.WellknownGroups, AppPaths.WellKnownGroupsFileName);

            // Reloads the method only after all copies, so it reads the new files.
            AppSettings.Instance.LoadMethod();
            AppSettings.Instance.CurrentMethod.MethodName = method;
            FormMethodEditor.Instance?.UpdateData();
            UpdateTitle();
            LoadAllOpenFormsGridSettings();
            AppSettings.Instance.Save();
            MessageBoxEx.Show(this, "Method loaded: " + method, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void tsmiRiCalibration_Click(object sender, EventArgs e)
        {
            OpenRiCal();
        }

        /// <summary>
        /// The logged time includes the whole modal dialog, from start to close.
        /// </summary>
        private void CalculateSignalNoise(bool doChromatogram, bool doPeak, bool doDeconvolute)
        {
            var sw = Stopwatch.StartNew();
            var progress = new FormProgress();
            CalculateSignalNoiseAsync(progress, doChromatogram, doPeak, doDeconvolute);
            if (!progress.IsDisposed)
                progress.ShowDialog(this);
            Logging.Logging.Info(string.Format("Calculate signal to noise {0}ms", sw.ElapsedMilliseconds), "CalculateSignalNoise");
        }

        private async Task CalculateSignalNoiseAsync(FormProgress progress, bool doChromatogram, bool doPeak, bool doDeconvolute)
        {
            // Collects the peaks of every non-null chromatogram of the selected samples. With no
            // selection the list is empty.
            var peaks = _batch.SampleList.Selection.SelectMany(s => s.Chromatograms.Values).Where(c => c != null).SelectMany(c => c.Peaks).ToList();
            await Analyzer.CalculateNoiseForChromatogramAsync(progress, peaks, doChromatogram, doPeak, doDeconvolute);
            progress.Close();
            grid.Invalidate(true);
        }

        /// <summary>
        /// Each menu item passes a different mix of the three flags, and All sets all three.
        /// </summary>
        private void tsmiSignalToNoiseFindChromatogramNoise_Click(object sender, EventArgs e)
        {
            CalculateSignalNoise(true, false, false);
        }

        private void tsmiSignalToNoiseFindPeakNoise_Click(object sender, EventArgs e)
        {
            CalculateSignalNoise(false, true, false);
        }

        private void tsmiSignalToNoiseFindDeconvolutedPeakNoise_Click(object sender, EventArgs e)
        {
            CalculateSignalNoise(false, false, true);
        }

        private void tsmiSignalToNoiseFindAllNoise_Click(object sender, EventArgs e)
        {
            CalculateSignalNoise(true, true, true);
        }

        /// <summary>
        /// Shows the window and restores it if minimized. Requires Instance to be set by an earlier
        /// constructor.
        /// </summary>
        public static void ShowInstance()
        {
            Instance.Show();
            Instance.RestoreIfMinimized();
        }
    }
}
