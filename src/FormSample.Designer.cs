using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TenTec.Windows.iGridLib;

namespace UnknownProcessor
{
    partial class FormSample
    {
        private IContainer components;
        private iGCellStyle grid1DefaultCellStyle1;
        private iGColHdrStyle grid1DefaultColHdrStyle1;
        private iGCellStyle grid1RowTextColCellStyle1;
        private MenuStrip menuStrip;
        private ToolStripMenuItem batchToolStripMenuItem;
        private ToolStripMenuItem tsmiBatchNew;
        private ToolStripMenuItem tsmiBatchOpen;
        private ToolStripMenuItem tsmiBatchSave;
        private ToolStripMenuItem tsmiBatchSaveAs;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem tsmiBatchAddSamples;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel tsslModified;
        private ToolStripMenuItem tsmiHelp;
        private ToolStripMenuItem tsmiLogbook;
        private Timer timerStartup;
        private Panel panelGrid;
        private Panel panelButtons;
        private ToolStripMenuItem tsmiRemoveSamples;
        private ToolStripMenuItem tsmiBatchLog;
        private ContextMenuStrip contextMenuSamples;
        private ToolStripMenuItem tsmiRemoveFromBatch;
        private ToolStripMenuItem tsmiExplore;
        private ToolStripSeparator tsmiSep1;
        private ToolStripMenuItem tsmiMethod;
        private ToolStripMenuItem tsmiMethodEditor;
        private ToolStripMenuItem tsmiLibraryList;
        private ToolStripMenuItem tsmiTools;
        private ToolStripMenuItem tsmiSettings;
        private ToolStripMenuItem tsmiIntegrateFid;
        private ToolStripMenuItem tsmiIntegrateTic;
        private ToolStripMenuItem tsmiDeconvolute;
        private ToolStripMenuItem tsmiLibrarySearch;
        private ToolStripMenuItem tsmiLineupParameters;
        private ToolStripMenuItem tsmiWellknownCompounds;
        private ToolStripSeparator tsmiSep2;
        private ToolStripMenuItem tsmiChromatogram;
        private ToolStripMenuItem tsmiAbout;
        private ToolStripMenuItem tsmiHideNonSelectedSamples;
        private ToolStripMenuItem tsmiShowAllSamples;
        private ToolStripMenuItem tsmiHideSelectedSamples;
        private ToolStripMenuItem tsmiAlkanes;
        private ToolStripMenuItem tsmiLicense;
        private Grid.Grid grid;
        private iGCellStyle grid1DefaultCellStyle;
        private iGColHdrStyle grid1DefaultColHdrStyle;
        private iGCellStyle grid1RowTextColCellStyle;
        private ToolStripMenuItem reportToolStripMenuItem;
        private ToolStripMenuItem tsmiReport;
        private ToolStripMenuItem tsmiStructureViewer;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem tsmiRecentBatch;
        private ToolStripMenuItem tsmiMergeBatch;
        private ToolStripMenuItem tsmiExploreBatch;
        private ToolStripMenuItem tsmiSetAsReferenceSample;
        private ToolStripMenuItem tsmiIntegratorParametersList;
        private ToolStripMenuItem tsmiWellknownGroups;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem tsmiLoadMethod;
        private ToolStripMenuItem tsmiSaveMethod;
        private ToolStripMenuItem tsmiExploreMethodFolder;
        private Timer timerWatchQuantBatch;
        private ToolStripMenuItem tsmiRiCalibration;
        private ToolStripMenuItem tsmiCalculateSignalToNoise;
        private ToolStripMenuItem tsmiSignalToNoiseFindChromatogramNoise;
        private ToolStripMenuItem tsmiSignalToNoiseFindPeakNoise;
        private ToolStripMenuItem tsmiSignalToNoiseFindDeconvolutedPeakNoise;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem tsmiSignalToNoiseFindAllNoise;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(FormSample));
            grid1DefaultCellStyle1 = new iGCellStyle(true);
            grid1DefaultColHdrStyle1 = new iGColHdrStyle(true);
            grid1RowTextColCellStyle1 = new iGCellStyle(true);
            menuStrip = new MenuStrip();
            batchToolStripMenuItem = new ToolStripMenuItem();
            tsmiBatchNew = new ToolStripMenuItem();
            tsmiBatchOpen = new ToolStripMenuItem();
            tsmiBatchSave = new ToolStripMenuItem();
            tsmiBatchSaveAs = new ToolStripMenuItem();
            toolStripMenuItem1 = new ToolStripSeparator();
            tsmiBatchAddSamples = new ToolStripMenuItem();
            tsmiRemoveSamples = new ToolStripMenuItem();
            tsmiMergeBatch = new ToolStripMenuItem();
            tsmiBatchLog = new ToolStripMenuItem();
            tsmiExploreBatch = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripSeparator();
            tsmiRecentBatch = new ToolStripMenuItem();
            reportToolStripMenuItem = new ToolStripMenuItem();
            tsmiReport = new ToolStripMenuItem();
            tsmiMethod = new ToolStripMenuItem();
            tsmiMethodEditor = new ToolStripMenuItem();
            tsmiRiCalibration = new ToolStripMenuItem();
            tsmiIntegratorParametersList = new ToolStripMenuItem();
            tsmiLibraryList = new ToolStripMenuItem();
            tsmiLineupParameters = new ToolStripMenuItem();
            tsmiWellknownCompounds = new ToolStripMenuItem();
            tsmiWellknownGroups = new ToolStripMenuItem();
            toolStripMenuItem3 = new ToolStripSeparator();
            tsmiLoadMethod = new ToolStripMenuItem();
            tsmiSaveMethod = new ToolStripMenuItem();
            tsmiExploreMethodFolder = new ToolStripMenuItem();
            tsmiTools = new ToolStripMenuItem();
            tsmiSettings = new ToolStripMenuItem();
            tsmiStructureViewer = new ToolStripMenuItem();
            tsmiAlkanes = new ToolStripMenuItem();
            tsmiHelp = new ToolStripMenuItem();
            tsmiLicense = new ToolStripMenuItem();
            tsmiLogbook = new ToolStripMenuItem();
            tsmiAbout = new ToolStripMenuItem();
            statusStrip = new StatusStrip();
            tsslModified = new ToolStripStatusLabel();
            timerStartup = new Timer(components);
            panelGrid = new Panel();
            grid = new Grid.Grid();
            grid1DefaultCellStyle = new iGCellStyle(true);
            grid1DefaultColHdrStyle = new iGColHdrStyle(true);
            panelButtons = new Panel();
            contextMenuSamples = new ContextMenuStrip(components);
            tsmiLibrarySearch = new ToolStripMenuItem();
            tsmiIntegrateFid = new ToolStripMenuItem();
            tsmiIntegrateTic = new ToolStripMenuItem();
            tsmiDeconvolute = new ToolStripMenuItem();
            tsmiCalculateSignalToNoise = new ToolStripMenuItem();
            tsmiSignalToNoiseFindChromatogramNoise = new ToolStripMenuItem();
            tsmiSignalToNoiseFindPeakNoise = new ToolStripMenuItem();
            tsmiSignalToNoiseFindDeconvolutedPeakNoise = new ToolStripMenuItem();
            toolStripMenuItem4 = new ToolStripSeparator();
            tsmiSignalToNoiseFindAllNoise = new ToolStripMenuItem();
            tsmiSep1 = new ToolStripSeparator();
            tsmiChromatogram = new ToolStripMenuItem();
            tsmiSetAsReferenceSample = new ToolStripMenuItem();
            tsmiHideNonSelectedSamples = new ToolStripMenuItem();
            tsmiHideSelectedSamples = new ToolStripMenuItem();
            tsmiShowAllSamples = new ToolStripMenuItem();
            tsmiSep2 = new ToolStripSeparator();
            tsmiRemoveFromBatch = new ToolStripMenuItem();
            tsmiExplore = new ToolStripMenuItem();
            grid1RowTextColCellStyle = new iGCellStyle(true);
            timerWatchQuantBatch = new Timer(components);
            menuStrip.SuspendLayout();
            statusStrip.SuspendLayout();
            panelGrid.SuspendLayout();
            ((ISupportInitialize)grid).BeginInit();
            contextMenuSamples.SuspendLayout();
            SuspendLayout();
            // 
            // menuStrip
            // 
            menuStrip.Items.AddRange(new ToolStripItem[] { batchToolStripMenuItem, reportToolStripMenuItem, tsmiMethod, tsmiTools, tsmiHelp });
            menuStrip.Location = new Point(0, 0);
            menuStrip.Name = "menuStrip";
            menuStrip.Size = new Size(865, 24);
            menuStrip.TabIndex = 1;
            menuStrip.Text = "menuStrip1";
            // 
            // batchToolStripMenuItem
            // 
            batchToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { tsmiBatchNew, tsmiBatchOpen, tsmiBatchSave, tsmiBatchSaveAs, toolStripMenuItem1, tsmiBatchAddSamples, tsmiRemoveSamples, tsmiMergeBatch, tsmiBatchLog, tsmiExploreBatch, toolStripMenuItem2, tsmiRecentBatch });
            batchToolStripMenuItem.Name = "batchToolStripMenuItem";
            batchToolStripMenuItem.Size = new Size(49, 20);
            batchToolStripMenuItem.Text = "Batch";
            batchToolStripMenuItem.DropDownOpening += batchToolStripMenuItem_DropDownOpening;
            // 
            // tsmiBatchNew
            // 
            tsmiBatchNew.Name = "tsmiBatchNew";
            tsmiBatchNew.Size = new Size(175, 22);
            tsmiBatchNew.Text = "New ...";
            tsmiBatchNew.Click += tsmiBatchNew_Click;
            // 
            // tsmiBatchOpen
            // 
            tsmiBatchOpen.Name = "tsmiBatchOpen";
            tsmiBatchOpen.Size = new Size(175, 22);
            tsmiBatchOpen.Text = "Open ...";
            tsmiBatchOpen.Click += tsmiBatchOpen_Click;
            // 
            // tsmiBatchSave
            // 
            tsmiBatchSave.Name = "tsmiBatchSave";
            tsmiBatchSave.Size = new Size(175, 22);
            tsmiBatchSave.Text = "Save";
            tsmiBatchSave.Click += tsmiBatchSave_Click;
            // 
            // tsmiBatchSaveAs
            // 
            tsmiBatchSaveAs.Name = "tsmiBatchSaveAs";
            tsmiBatchSaveAs.Size = new Size(175, 22);
            tsmiBatchSaveAs.Text = "Save as ...";
            tsmiBatchSaveAs.Click += tsmiBatchSaveAs_Click;
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size(172, 6);
            // 
            // tsmiBatchAddSamples
            // 
            tsmiBatchAddSamples.Name = "tsmiBatchAddSamples";
            tsmiBatchAddSamples.Size = new Size(175, 22);
            tsmiBatchAddSamples.Text = "Add samples ...";
            tsmiBatchAddSamples.Click += tsmiBatchAddSamples_Click;
            // 
            // tsmiRemoveSamples
            // 
            tsmiRemoveSamples.Name = "tsmiRemoveSamples";
            tsmiRemoveSamples.Size = new Size(175, 22);
            tsmiRemoveSamples.Text = "Remove samples ...";
            tsmiRemoveSamples.Click += tsmiRemoveSamples_Click;
            // 
            // tsmiMergeBatch
            // 
            tsmiMergeBatch.Name = "tsmiMergeBatch";
            tsmiMergeBatch.Size = new Size(175, 22);
            tsmiMergeBatch.Text = "Merge batch ...";
            tsmiMergeBatch.Click += tsmiMergeBatch_Click;
            // 
            // tsmiBatchLog
            // 
            tsmiBatchLog.Name = "tsmiBatchLog";
            tsmiBatchLog.Size = new Size(175, 22);
            tsmiBatchLog.Text = "Batch log ...";
            tsmiBatchLog.Click += tsmiBatchLog_Click;
            // 
            // tsmiExploreBatch
            // 
            tsmiExploreBatch.Name = "tsmiExploreBatch";
            tsmiExploreBatch.Size = new Size(175, 22);
            tsmiExploreBatch.Text = "Explore batch";
            tsmiExploreBatch.Click += tsmiExploreBatch_Click;
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new Size(172, 6);
            // 
            // tsmiRecentBatch
            // 
            tsmiRecentBatch.Enabled = false;
            tsmiRecentBatch.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            tsmiRecentBatch.Name = "tsmiRecentBatch";
            tsmiRecentBatch.Size = new Size(175, 22);
            tsmiRecentBatch.Text = "Recent batch";
            // 
            // reportToolStripMenuItem
            // 
            reportToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { tsmiReport });
            reportToolStripMenuItem.Name = "reportToolStripMenuItem";
            reportToolStripMenuItem.Size = new Size(54, 20);
            reportToolStripMenuItem.Text = "Report";
            // 
            // tsmiReport
            // 
            tsmiReport.Name = "tsmiReport";
            tsmiReport.Size = new Size(109, 22);
            tsmiReport.Text = "Report";
            tsmiReport.Click += tsmiReport_Click;
            // 
            // tsmiMethod
            // 
            tsmiMethod.DropDownItems.AddRange(new ToolStripItem[] { tsmiMethodEditor, tsmiRiCalibration, tsmiIntegratorParametersList, tsmiLibraryList, tsmiLineupParameters, tsmiWellknownCompounds, tsmiWellknownGroups, toolStripMenuItem3, tsmiLoadMethod, tsmiSaveMethod, tsmiExploreMethodFolder });
            tsmiMethod.Name = "tsmiMethod";
            tsmiMethod.Size = new Size(61, 20);
            tsmiMethod.Text = "Method";
            // 
            // tsmiMethodEditor
            // 
            tsmiMethodEditor.Name = "tsmiMethodEditor";
            tsmiMethodEditor.Size = new Size(203, 22);
            tsmiMethodEditor.Text = "Method editor";
            tsmiMethodEditor.Click += tsmiMethodEditor_Click;
            // 
            // tsmiRiCalibration
            // 
            tsmiRiCalibration.Name = "tsmiRiCalibration";
            tsmiRiCalibration.Size = new Size(203, 22);
            tsmiRiCalibration.Text = "RI calibration";
            tsmiRiCalibration.Click += tsmiRiCalibration_Click;
            // 
            // tsmiIntegratorParametersList
            // 
            tsmiIntegratorParametersList.Name = "tsmiIntegratorParametersList";
            tsmiIntegratorParametersList.Size = new Size(203, 22);
            tsmiIntegratorParametersList.Text = "Integrator parameters";
            tsmiIntegratorParametersList.Click += tsmiIntegratorParametersList_Click;
            // 
            // tsmiLibraryList
            // 
            tsmiLibraryList.Name = "tsmiLibraryList";
            tsmiLibraryList.Size = new Size(203, 22);
            tsmiLibraryList.Text = "Library list";
            tsmiLibraryList.Click += tsmiLibraryList_Click;
            // 
            // tsmiLineupParameters
            // 
            tsmiLineupParameters.Name = "tsmiLineupParameters";
            tsmiLineupParameters.Size = new Size(203, 22);
            tsmiLineupParameters.Text = "Lineup parameters";
            tsmiLineupParameters.Click += tsmiLineupParameters_Click;
            // 
            // tsmiWellknownCompounds
            // 
            tsmiWellknownCompounds.Name = "tsmiWellknownCompounds";
            tsmiWellknownCompounds.Size = new Size(203, 22);
            tsmiWellknownCompounds.Text = "Well known compounds";
            tsmiWellknownCompounds.Click += tsmiWellknownCompounds_Click;
            // 
            // tsmiWellknownGroups
            // 
            tsmiWellknownGroups.Name = "tsmiWellknownGroups";
            tsmiWellknownGroups.Size = new Size(203, 22);
            tsmiWellknownGroups.Text = "Well known groups";
            tsmiWellknownGroups.Click += tsmiWellknownGroups_Click;
            // 
            // toolStripMenuItem3
            // 
            toolStripMenuItem3.Name = "toolStripMenuItem3";
            toolStripMenuItem3.Size = new Size(200, 6);
            // 
            // tsmiLoadMethod
            // 
            tsmiLoadMethod.Name = "tsmiLoadMethod";
            tsmiLoadMethod.Size = new Size(203, 22);
            tsmiLoadMethod.Text = "Load method ...";
            tsmiLoadMethod.Click += tsmiLoadMethod_Click;
            // 
            // tsmiSaveMethod
            // 
            tsmiSaveMethod.Name = "tsmiSaveMethod";
            tsmiSaveMethod.Size = new Size(203, 22);
            tsmiSaveMethod.Text = "Save method ...";
            tsmiSaveMethod.Click += tsmiSaveMethod_Click;
            // 
            // tsmiExploreMethodFolder
            // 
            tsmiExploreMethodFolder.Name = "tsmiExploreMethodFolder";
            tsmiExploreMethodFolder.Size = new Size(203, 22);
            tsmiExploreMethodFolder.Text = "Explore method folder";
            tsmiExploreMethodFolder.Click += tsmiExploreMethodFolder_Click;
            // 
            // tsmiTools
            // 
            tsmiTools.DropDownItems.AddRange(new ToolStripItem[] { tsmiSettings, tsmiStructureViewer, tsmiAlkanes });
            tsmiTools.Name = "tsmiTools";
            tsmiTools.Size = new Size(47, 20);
            tsmiTools.Text = "Tools";
            // 
            // tsmiSettings
            // 
            tsmiSettings.Name = "tsmiSettings";
            tsmiSettings.Size = new Size(159, 22);
            tsmiSettings.Text = "Settings";
            tsmiSettings.Click += tsmiSettings_Click;
            // 
            // tsmiStructureViewer
            // 
            tsmiStructureViewer.Name = "tsmiStructureViewer";
            tsmiStructureViewer.Size = new Size(159, 22);
            tsmiStructureViewer.Text = "Structure viewer";
            tsmiStructureViewer.Click += tsmiStructureViewer_Click;
            // 
            // tsmiAlkanes
            // 
            tsmiAlkanes.Name = "tsmiAlkanes";
            tsmiAlkanes.Size = new Size(159, 22);
            tsmiAlkanes.Text = "Alkanes";
            tsmiAlkanes.Click += tsmiAlkanes_Click;
            // 
            // tsmiHelp
            // 
            tsmiHelp.DropDownItems.AddRange(new ToolStripItem[] { tsmiLicense, tsmiLogbook, tsmiAbout });
            tsmiHelp.Name = "tsmiHelp";
            tsmiHelp.Size = new Size(44, 20);
            tsmiHelp.Text = "Help";
            // 
            // tsmiLicense
            // 
            tsmiLicense.Name = "tsmiLicense";
            tsmiLicense.Size = new Size(121, 22);
            tsmiLicense.Text = "License";
            tsmiLicense.Click += tsmiLicense_Click;
            // 
            // tsmiLogbook
            // 
            tsmiLogbook.Name = "tsmiLogbook";
            tsmiLogbook.Size = new Size(121, 22);
            tsmiLogbook.Text = "Logbook";
            tsmiLogbook.Click += tsmiLogbook_Click;
            // 
            // tsmiAbout
            // 
            tsmiAbout.Name = "tsmiAbout";
            tsmiAbout.Size = new Size(121, 22);
            tsmiAbout.Text = "About";
            tsmiAbout.Click += tsmiAbout_Click;
            // 
            // statusStrip
            // 
            statusStrip.Items.AddRange(new ToolStripItem[] { tsslModified });
            statusStrip.Location = new Point(0, 283);
            statusStrip.Name = "statusStrip";
            statusStrip.Size = new Size(865, 22);
            statusStrip.TabIndex = 2;
            statusStrip.Text = "statusStrip1";
            // 
            // tsslModified
            // 
            tsslModified.Name = "tsslModified";
            tsslModified.Size = new Size(55, 17);
            tsslModified.Text = "Modified";
            // 
            // timerStartup
            // 
            timerStartup.Enabled = true;
            timerStartup.Tick += timerStartup_Tick;
            // 
            // panelGrid
            // 
            panelGrid.AutoScroll = true;
            panelGrid.Controls.Add(grid);
            panelGrid.Controls.Add(panelButtons);
            panelGrid.Dock = DockStyle.Fill;
            panelGrid.Location = new Point(0, 24);
            panelGrid.MinimumSize = new Size(10, 100);
            panelGrid.Name = "panelGrid";
            panelGrid.Size = new Size(865, 259);
            panelGrid.TabIndex = 7;
            // 
            // grid
            // 
            grid.BorderStyle = iGBorderStyle.System;
            grid.DefaultCol.CellStyle = grid1DefaultCellStyle;
            grid.DefaultCol.ColHdrStyle = grid1DefaultColHdrStyle;
            grid.DisableOnSelectionChanged = false;
            grid.Dock = DockStyle.Fill;
            grid.Header.Height = 16;
            grid.HighlightSelCells = false;
            grid.ImmediateRowResizing = false;
            grid.IsSingleRowHeader = false;
            grid.LayoutObject.Flags = (iGLayoutFlags)118;
            grid.Location = new Point(0, 0);
            grid.Name = "grid";
            grid.SelCellsBackColor = Color.DodgerBlue;
            grid.SelCellsBackColorNoFocus = Color.DodgerBlue;
            grid.SelCellsForeColor = Color.Black;
            grid.SelCellsForeColorNoFocus = Color.Black;
            grid.SelectionMode = iGSelectionMode.MultiExtended;
            grid.Size = new Size(757, 259);
            grid.TabIndex = 8;
            // 
            // panelButtons
            // 
            panelButtons.Dock = DockStyle.Right;
            panelButtons.Location = new Point(757, 0);
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(108, 259);
            panelButtons.TabIndex = 7;
            // 
            // contextMenuSamples
            // 
            contextMenuSamples.Items.AddRange(new ToolStripItem[] { tsmiLibrarySearch, tsmiIntegrateFid, tsmiIntegrateTic, tsmiDeconvolute, tsmiCalculateSignalToNoise, tsmiSep1, tsmiChromatogram, tsmiSetAsReferenceSample, tsmiHideNonSelectedSamples, tsmiHideSelectedSamples, tsmiShowAllSamples, tsmiSep2, tsmiRemoveFromBatch, tsmiExplore });
            contextMenuSamples.Name = "contextMenu";
            contextMenuSamples.Size = new Size(262, 302);
            // 
            // tsmiLibrarySearch
            // 
            tsmiLibrarySearch.Name = "tsmiLibrarySearch";
            tsmiLibrarySearch.Size = new Size(261, 22);
            tsmiLibrarySearch.Text = "Search spectra";
            tsmiLibrarySearch.Click += tsmiLibrarySearch_Click;
            // 
            // tsmiIntegrateFid
            // 
            tsmiIntegrateFid.Name = "tsmiIntegrateFid";
            tsmiIntegrateFid.Size = new Size(261, 22);
            tsmiIntegrateFid.Text = "Integrate FID";
            tsmiIntegrateFid.Click += tsmiIntegrateFid_Click;
            // 
            // tsmiIntegrateTic
            // 
            tsmiIntegrateTic.Name = "tsmiIntegrateTic";
            tsmiIntegrateTic.Size = new Size(261, 22);
            tsmiIntegrateTic.Text = "Integrate TIC";
            tsmiIntegrateTic.Click += tsmiIntegrateTic_Click;
            // 
            // tsmiDeconvolute
            // 
            tsmiDeconvolute.Name = "tsmiDeconvolute";
            tsmiDeconvolute.Size = new Size(261, 22);
            tsmiDeconvolute.Text = "Deconvolute";
            tsmiDeconvolute.Click += tsmiDeconvolute_Click;
            // 
            // tsmiCalculateSignalToNoise
            // 
            tsmiCalculateSignalToNoise.DropDownItems.AddRange(new ToolStripItem[] { tsmiSignalToNoiseFindChromatogramNoise, tsmiSignalToNoiseFindPeakNoise, tsmiSignalToNoiseFindDeconvolutedPeakNoise, toolStripMenuItem4, tsmiSignalToNoiseFindAllNoise });
            tsmiCalculateSignalToNoise.Name = "tsmiCalculateSignalToNoise";
            tsmiCalculateSignalToNoise.Size = new Size(261, 22);
            tsmiCalculateSignalToNoise.Text = "Signal to noise";
            // 
            // tsmiSignalToNoiseFindChromatogramNoise
            // 
            tsmiSignalToNoiseFindChromatogramNoise.Name = "tsmiSignalToNoiseFindChromatogramNoise";
            tsmiSignalToNoiseFindChromatogramNoise.Size = new Size(207, 22);
            tsmiSignalToNoiseFindChromatogramNoise.Text = "Chromatogram noise";
            tsmiSignalToNoiseFindChromatogramNoise.Click += tsmiSignalToNoiseFindChromatogramNoise_Click;
            // 
            // tsmiSignalToNoiseFindPeakNoise
            // 
            tsmiSignalToNoiseFindPeakNoise.Name = "tsmiSignalToNoiseFindPeakNoise";
            tsmiSignalToNoiseFindPeakNoise.Size = new Size(207, 22);
            tsmiSignalToNoiseFindPeakNoise.Text = "Peak noise";
            tsmiSignalToNoiseFindPeakNoise.Click += tsmiSignalToNoiseFindPeakNoise_Click;
            // 
            // tsmiSignalToNoiseFindDeconvolutedPeakNoise
            // 
            tsmiSignalToNoiseFindDeconvolutedPeakNoise.Name = "tsmiSignalToNoiseFindDeconvolutedPeakNoise";
            tsmiSignalToNoiseFindDeconvolutedPeakNoise.Size = new Size(207, 22);
            tsmiSignalToNoiseFindDeconvolutedPeakNoise.Text = "Deconvoluted peak noise";
            tsmiSignalToNoiseFindDeconvolutedPeakNoise.Click += tsmiSignalToNoiseFindDeconvolutedPeakNoise_Click;
            // 
            // toolStripMenuItem4
            // 
            toolStripMenuItem4.Name = "toolStripMenuItem4";
            toolStripMenuItem4.Size = new Size(204, 6);
            // 
            // tsmiSignalToNoiseFindAllNoise
            // 
            tsmiSignalToNoiseFindAllNoise.Name = "tsmiSignalToNoiseFindAllNoise";
            tsmiSignalToNoiseFindAllNoise.Size = new Size(207, 22);
            tsmiSignalToNoiseFindAllNoise.Text = "All";
            tsmiSignalToNoiseFindAllNoise.Click += tsmiSignalToNoiseFindAllNoise_Click;
            // 
            // tsmiSep1
            // 
            tsmiSep1.Name = "tsmiSep1";
            tsmiSep1.Size = new Size(258, 6);
            // 
            // tsmiChromatogram
            // 
            tsmiChromatogram.Enabled = false;
            tsmiChromatogram.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            tsmiChromatogram.Name = "tsmiChromatogram";
            tsmiChromatogram.Size = new Size(261, 22);
            tsmiChromatogram.Text = "Display chromatogram / lineup";
            // 
            // tsmiSetAsReferenceSample
            // 
            tsmiSetAsReferenceSample.Name = "tsmiSetAsReferenceSample";
            tsmiSetAsReferenceSample.Size = new Size(261, 22);
            tsmiSetAsReferenceSample.Text = "Set as reference sample";
            tsmiSetAsReferenceSample.Click += tsmiSetAsReferenceSample_Click;
            // 
            // tsmiHideNonSelectedSamples
            // 
            tsmiHideNonSelectedSamples.Name = "tsmiHideNonSelectedSamples";
            tsmiHideNonSelectedSamples.ShortcutKeyDisplayString = "Ctrl+G";
            tsmiHideNonSelectedSamples.Size = new Size(261, 22);
            tsmiHideNonSelectedSamples.Text = "Hide non selected samples";
            tsmiHideNonSelectedSamples.Click += tsmiHideNonSelectedSamples_Click;
            // 
            // tsmiHideSelectedSamples
            // 
            tsmiHideSelectedSamples.Name = "tsmiHideSelectedSamples";
            tsmiHideSelectedSamples.ShortcutKeyDisplayString = "Shift+Ctrl+H";
            tsmiHideSelectedSamples.Size = new Size(261, 22);
            tsmiHideSelectedSamples.Text = "Hide selected sample";
            tsmiHideSelectedSamples.Click += tsmiHideSelectedSamples_Click;
            // 
            // tsmiShowAllSamples
            // 
            tsmiShowAllSamples.Name = "tsmiShowAllSamples";
            tsmiShowAllSamples.ShortcutKeyDisplayString = "Shift+Ctrl+G";
            tsmiShowAllSamples.Size = new Size(261, 22);
            tsmiShowAllSamples.Text = "Show all samples";
            tsmiShowAllSamples.Click += tsmiShowAllSamples_Click;
            // 
            // tsmiSep2
            // 
            tsmiSep2.Name = "tsmiSep2";
            tsmiSep2.Size = new Size(258, 6);
            // 
            // tsmiRemoveFromBatch
            // 
            tsmiRemoveFromBatch.Name = "tsmiRemoveFromBatch";
            tsmiRemoveFromBatch.Size = new Size(261, 22);
            tsmiRemoveFromBatch.Text = "Remove from Batch";
            tsmiRemoveFromBatch.Click += tsmiRemoveSamples_Click;
            // 
            // tsmiExplore
            // 
            tsmiExplore.Name = "tsmiExplore";
            tsmiExplore.Size = new Size(261, 22);
            tsmiExplore.Text = "Explore";
            tsmiExplore.Click += tsmiExplore_Click;
            // 
            // timerWatchQuantBatch
            // 
            timerWatchQuantBatch.Enabled = true;
            timerWatchQuantBatch.Interval = 2000;
            timerWatchQuantBatch.Tick += timerWatchQuantBatch_Tick;
            // 
            // FormSample
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(865, 305);
            Controls.Add(panelGrid);
            Controls.Add(menuStrip);
            Controls.Add(statusStrip);
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            MainMenuStrip = menuStrip;
            Name = "FormSample";
            Text = "Emission Processor";
            FormClosing += FormSample_FormClosing;
            KeyDown += FormSample_KeyDown;
            menuStrip.ResumeLayout(false);
            menuStrip.PerformLayout();
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            panelGrid.ResumeLayout(false);
            ((ISupportInitialize)grid).EndInit();
            contextMenuSamples.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
