using System;
using System.Drawing;
using System.Windows.Forms;

namespace UnknownProcessor
{
    partial class FormLineup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLineup));
            this.panelButtons = new System.Windows.Forms.Panel();
            this.cbShowReferenceFactorDifference = new System.Windows.Forms.CheckBox();
            this.cbSampleGroupAverage = new System.Windows.Forms.CheckBox();
            this.cbShowUnidentified = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnHeatMap = new System.Windows.Forms.Panel();
            this.cbxHeatMapField = new System.Windows.Forms.ComboBox();
            this.labelHeatMap = new System.Windows.Forms.Label();
            this.btParameters = new System.Windows.Forms.Button();
            this.btReset = new System.Windows.Forms.Button();
            this.grid1DefaultCellStyle = new TenTec.Windows.iGridLib.iGCellStyle(true);
            this.grid1DefaultColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle(true);
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiSearchSpectra = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMatch = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiReviewHit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.peakToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteSelectedPeaks = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteAllNoneSelectedPeaks = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteSmallerThanSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteAllSmallerThan20PctOfSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteAllAfterSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.lineupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiManualLineup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBreakLineup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResetManualLineup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBreakAndResetLineup = new System.Windows.Forms.ToolStripMenuItem();
            this.sampleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetAsReferenceSample = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHideNonSelectedSamples = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHideSelectedSamples = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowAllSamples = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiStatusExclude = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiStatusReport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiStatusHighlight = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiStatusNone = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiStatusUnknown = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiStatusTentative = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiStatusApproved = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiStatusFullyApproved = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAcceptHitInfoForAllInLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiCalculateMultiplier = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResetMultiplier = new System.Windows.Forms.ToolStripMenuItem();
            this.grid = new UnknownProcessor.Grid.Grid();
            this.grid1RowTextColCellStyle = new TenTec.Windows.iGridLib.iGCellStyle(true);
            this.pnJumpBar = new System.Windows.Forms.Panel();
            this.pnJump = new System.Windows.Forms.Panel();
            this.pnJumpDown = new System.Windows.Forms.Panel();
            this.pnJumpUp = new System.Windows.Forms.Panel();
            this.pnJumpFiller = new System.Windows.Forms.Panel();
            this.tsmiCalculateSignalToNoise = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSignalToNoiseFindChromatogramNoise = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSignalToNoiseFindPeakNoise = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSignalToNoiseFindDeconvolutedPeakNoise = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSignalToNoiseFindAllNoise = new System.Windows.Forms.ToolStripMenuItem();
            this.panelButtons.SuspendLayout();
            this.panel1.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.pnJump.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.cbShowReferenceFactorDifference);
            this.panelButtons.Controls.Add(this.cbSampleGroupAverage);
            this.panelButtons.Controls.Add(this.cbShowUnidentified);
            this.panelButtons.Controls.Add(this.panel1);
            this.panelButtons.Controls.Add(this.btParameters);
            this.panelButtons.Controls.Add(this.btReset);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelButtons.Location = new System.Drawing.Point(784, 0);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(109, 551);
            this.panelButtons.TabIndex = 3;
            // 
            // cbShowReferenceFactorDifference
            // 
            this.cbShowReferenceFactorDifference.AutoSize = true;
            this.cbShowReferenceFactorDifference.Checked = true;
            this.cbShowReferenceFactorDifference.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowReferenceFactorDifference.Location = new System.Drawing.Point(6, 229);
            this.cbShowReferenceFactorDifference.Name = "cbShowReferenceFactorDifference";
            this.cbShowReferenceFactorDifference.Size = new System.Drawing.Size(90, 17);
            this.cbShowReferenceFactorDifference.TabIndex = 45;
            this.cbShowReferenceFactorDifference.Text = "Ref factor diff";
            this.cbShowReferenceFactorDifference.UseVisualStyleBackColor = true;
            this.cbShowReferenceFactorDifference.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbSampleGroupAverage
            // 
            this.cbSampleGroupAverage.AutoSize = true;
            this.cbSampleGroupAverage.Checked = true;
            this.cbSampleGroupAverage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSampleGroupAverage.Location = new System.Drawing.Point(6, 212);
            this.cbSampleGroupAverage.Name = "cbSampleGroupAverage";
            this.cbSampleGroupAverage.Size = new System.Drawing.Size(93, 17);
            this.cbSampleGroupAverage.TabIndex = 44;
            this.cbSampleGroupAverage.Text = "Group amount";
            this.cbSampleGroupAverage.UseVisualStyleBackColor = true;
            this.cbSampleGroupAverage.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // cbShowUnidentified
            // 
            this.cbShowUnidentified.AutoSize = true;
            this.cbShowUnidentified.Checked = true;
            this.cbShowUnidentified.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowUnidentified.Location = new System.Drawing.Point(6, 195);
            this.cbShowUnidentified.Name = "cbShowUnidentified";
            this.cbShowUnidentified.Size = new System.Drawing.Size(82, 17);
            this.cbShowUnidentified.TabIndex = 43;
            this.cbShowUnidentified.Text = "Unidentified";
            this.cbShowUnidentified.UseVisualStyleBackColor = true;
            this.cbShowUnidentified.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnHeatMap);
            this.panel1.Controls.Add(this.cbxHeatMapField);
            this.panel1.Controls.Add(this.labelHeatMap);
            this.panel1.Location = new System.Drawing.Point(0, 255);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(109, 72);
            this.panel1.TabIndex = 42;
            this.panel1.Visible = false;
            // 
            // pnHeatMap
            // 
            this.pnHeatMap.Location = new System.Drawing.Point(3, 45);
            this.pnHeatMap.Name = "pnHeatMap";
            this.pnHeatMap.Size = new System.Drawing.Size(103, 21);
            this.pnHeatMap.TabIndex = 18;
            this.pnHeatMap.Visible = false;
            this.pnHeatMap.Paint += new System.Windows.Forms.PaintEventHandler(this.pnHeatMap_Paint);
            // 
            // cbxHeatMapField
            // 
            this.cbxHeatMapField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxHeatMapField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxHeatMapField.FormattingEnabled = true;
            this.cbxHeatMapField.Location = new System.Drawing.Point(3, 19);
            this.cbxHeatMapField.Name = "cbxHeatMapField";
            this.cbxHeatMapField.Size = new System.Drawing.Size(103, 21);
            this.cbxHeatMapField.TabIndex = 41;
            this.cbxHeatMapField.SelectedIndexChanged += new System.EventHandler(this.cbxHeatMapField_SelectedIndexChanged);
            // 
            // labelHeatMap
            // 
            this.labelHeatMap.AutoSize = true;
            this.labelHeatMap.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeatMap.Location = new System.Drawing.Point(26, 3);
            this.labelHeatMap.Name = "labelHeatMap";
            this.labelHeatMap.Size = new System.Drawing.Size(57, 13);
            this.labelHeatMap.TabIndex = 40;
            this.labelHeatMap.Text = "Heatmap";
            // 
            // btParameters
            // 
            this.btParameters.Location = new System.Drawing.Point(3, 137);
            this.btParameters.Name = "btParameters";
            this.btParameters.Size = new System.Drawing.Size(103, 23);
            this.btParameters.TabIndex = 17;
            this.btParameters.Text = "Parameters";
            this.btParameters.UseVisualStyleBackColor = true;
            this.btParameters.Click += new System.EventHandler(this.btParameters_Click);
            // 
            // btReset
            // 
            this.btReset.Location = new System.Drawing.Point(3, 166);
            this.btReset.Name = "btReset";
            this.btReset.Size = new System.Drawing.Size(103, 23);
            this.btReset.TabIndex = 16;
            this.btReset.Text = "Reset and lineup";
            this.btReset.UseVisualStyleBackColor = true;
            this.btReset.Click += new System.EventHandler(this.btReset_Click);
            // 
            // contextMenu
            // 
            this.contextMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSearchSpectra,
            this.tsmiCalculateSignalToNoise,
            this.tsmiMatch,
            this.tsmiReviewHit,
            this.tsmiSep1,
            this.peakToolStripMenuItem,
            this.lineupToolStripMenuItem,
            this.sampleToolStripMenuItem,
            this.tsmiSep2,
            this.toolStripMenuItem7,
            this.toolStripMenuItem5,
            this.tsmiAcceptHitInfoForAllInLine,
            this.toolStripMenuItem1,
            this.tsmiCalculateMultiplier,
            this.tsmiResetMultiplier});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(282, 308);
            // 
            // tsmiSearchSpectra
            // 
            this.tsmiSearchSpectra.Name = "tsmiSearchSpectra";
            this.tsmiSearchSpectra.Size = new System.Drawing.Size(281, 22);
            this.tsmiSearchSpectra.Text = "Search spectra";
            this.tsmiSearchSpectra.Click += new System.EventHandler(this.tsmiSearchSpectra_Click);
            // 
            // tsmiMatch
            // 
            this.tsmiMatch.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.tsmiMatch.Name = "tsmiMatch";
            this.tsmiMatch.Size = new System.Drawing.Size(281, 22);
            this.tsmiMatch.Text = "Match";
            this.tsmiMatch.Click += new System.EventHandler(this.tsmiMatch_Click);
            // 
            // tsmiReviewHit
            // 
            this.tsmiReviewHit.Name = "tsmiReviewHit";
            this.tsmiReviewHit.Size = new System.Drawing.Size(281, 22);
            this.tsmiReviewHit.Text = "Review hit";
            this.tsmiReviewHit.Click += new System.EventHandler(this.tsmiReviewHit_Click);
            // 
            // tsmiSep1
            // 
            this.tsmiSep1.Name = "tsmiSep1";
            this.tsmiSep1.Size = new System.Drawing.Size(278, 6);
            // 
            // peakToolStripMenuItem
            // 
            this.peakToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDeleteSelectedPeaks,
            this.tsmiDeleteAllNoneSelectedPeaks,
            this.tsmiDeleteSmallerThanSelected,
            this.tsmiDeleteAllSmallerThan20PctOfSelected,
            this.tsmiDeleteAllAfterSelected});
            this.peakToolStripMenuItem.Name = "peakToolStripMenuItem";
            this.peakToolStripMenuItem.Size = new System.Drawing.Size(281, 22);
            this.peakToolStripMenuItem.Text = "Peak";
            // 
            // tsmiDeleteSelectedPeaks
            // 
            this.tsmiDeleteSelectedPeaks.Name = "tsmiDeleteSelectedPeaks";
            this.tsmiDeleteSelectedPeaks.ShortcutKeyDisplayString = "Ctrl+Del";
            this.tsmiDeleteSelectedPeaks.Size = new System.Drawing.Size(275, 22);
            this.tsmiDeleteSelectedPeaks.Text = "Delete selected peaks";
            this.tsmiDeleteSelectedPeaks.Click += new System.EventHandler(this.tsmiDeleteSelectedPeaks_Click);
            // 
            // tsmiDeleteAllNoneSelectedPeaks
            // 
            this.tsmiDeleteAllNoneSelectedPeaks.Name = "tsmiDeleteAllNoneSelectedPeaks";
            this.tsmiDeleteAllNoneSelectedPeaks.Size = new System.Drawing.Size(275, 22);
            this.tsmiDeleteAllNoneSelectedPeaks.Text = "Delete non selected peak";
            this.tsmiDeleteAllNoneSelectedPeaks.Click += new System.EventHandler(this.tsmiDeleteAllNoneSelectedPeaks_Click);
            // 
            // tsmiDeleteSmallerThanSelected
            // 
            this.tsmiDeleteSmallerThanSelected.Name = "tsmiDeleteSmallerThanSelected";
            this.tsmiDeleteSmallerThanSelected.Size = new System.Drawing.Size(275, 22);
            this.tsmiDeleteSmallerThanSelected.Text = "Delete all smaller than selected";
            this.tsmiDeleteSmallerThanSelected.Click += new System.EventHandler(this.tsmiDeleteSmallerThanSelected_Click);
            // 
            // tsmiDeleteAllSmallerThan20PctOfSelected
            // 
            this.tsmiDeleteAllSmallerThan20PctOfSelected.Name = "tsmiDeleteAllSmallerThan20PctOfSelected";
            this.tsmiDeleteAllSmallerThan20PctOfSelected.Size = new System.Drawing.Size(275, 22);
            this.tsmiDeleteAllSmallerThan20PctOfSelected.Text = "Delete all smaller than 20% of selected";
            this.tsmiDeleteAllSmallerThan20PctOfSelected.Click += new System.EventHandler(this.tsmiDeleteAllSmallerThan20PctOfSelected_Click);
            // 
            // tsmiDeleteAllAfterSelected
            // 
            this.tsmiDeleteAllAfterSelected.Name = "tsmiDeleteAllAfterSelected";
            this.tsmiDeleteAllAfterSelected.Size = new System.Drawing.Size(275, 22);
            this.tsmiDeleteAllAfterSelected.Text = "Delete all after selected";
            this.tsmiDeleteAllAfterSelected.Click += new System.EventHandler(this.tsmiDeleteAllAfterSelected_Click);
            // 
            // lineupToolStripMenuItem
            // 
            this.lineupToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiManualLineup,
            this.tsmiBreakLineup,
            this.tsmiResetManualLineup,
            this.tsmiBreakAndResetLineup});
            this.lineupToolStripMenuItem.Name = "lineupToolStripMenuItem";
            this.lineupToolStripMenuItem.Size = new System.Drawing.Size(281, 22);
            this.lineupToolStripMenuItem.Text = "Lineup";
            // 
            // tsmiManualLineup
            // 
            this.tsmiManualLineup.Name = "tsmiManualLineup";
            this.tsmiManualLineup.ShortcutKeyDisplayString = "L";
            this.tsmiManualLineup.Size = new System.Drawing.Size(262, 22);
            this.tsmiManualLineup.Text = "Manual lineup";
            this.tsmiManualLineup.Click += new System.EventHandler(this.tsmiManualLineup_Click);
            // 
            // tsmiBreakLineup
            // 
            this.tsmiBreakLineup.Name = "tsmiBreakLineup";
            this.tsmiBreakLineup.ShortcutKeyDisplayString = "Shift+L";
            this.tsmiBreakLineup.Size = new System.Drawing.Size(262, 22);
            this.tsmiBreakLineup.Text = "Break lineup";
            this.tsmiBreakLineup.Click += new System.EventHandler(this.tsmiBreakLineup_Click);
            // 
            // tsmiResetManualLineup
            // 
            this.tsmiResetManualLineup.Name = "tsmiResetManualLineup";
            this.tsmiResetManualLineup.ShortcutKeyDisplayString = "Ctrl+L";
            this.tsmiResetManualLineup.Size = new System.Drawing.Size(262, 22);
            this.tsmiResetManualLineup.Text = "Reset lineup";
            this.tsmiResetManualLineup.Click += new System.EventHandler(this.tsmiResetManualLineup_Click);
            // 
            // tsmiBreakAndResetLineup
            // 
            this.tsmiBreakAndResetLineup.Name = "tsmiBreakAndResetLineup";
            this.tsmiBreakAndResetLineup.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.L)));
            this.tsmiBreakAndResetLineup.Size = new System.Drawing.Size(262, 22);
            this.tsmiBreakAndResetLineup.Text = "Break and reset lineup";
            this.tsmiBreakAndResetLineup.Click += new System.EventHandler(this.tsmiBreakAndResetLineup_Click);
            // 
            // sampleToolStripMenuItem
            // 
            this.sampleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSetAsReferenceSample,
            this.tsmiHideNonSelectedSamples,
            this.tsmiHideSelectedSamples,
            this.tsmiShowAllSamples});
            this.sampleToolStripMenuItem.Name = "sampleToolStripMenuItem";
            this.sampleToolStripMenuItem.Size = new System.Drawing.Size(281, 22);
            this.sampleToolStripMenuItem.Text = "Sample";
            // 
            // tsmiSetAsReferenceSample
            // 
            this.tsmiSetAsReferenceSample.Name = "tsmiSetAsReferenceSample";
            this.tsmiSetAsReferenceSample.Size = new System.Drawing.Size(266, 22);
            this.tsmiSetAsReferenceSample.Text = "Set as reference sample";
            this.tsmiSetAsReferenceSample.Click += new System.EventHandler(this.tsmiSetAsReferenceSample_Click);
            // 
            // tsmiHideNonSelectedSamples
            // 
            this.tsmiHideNonSelectedSamples.Name = "tsmiHideNonSelectedSamples";
            this.tsmiHideNonSelectedSamples.ShortcutKeyDisplayString = "Crtl+G";
            this.tsmiHideNonSelectedSamples.Size = new System.Drawing.Size(266, 22);
            this.tsmiHideNonSelectedSamples.Text = "Hide non selected samples";
            this.tsmiHideNonSelectedSamples.Click += new System.EventHandler(this.tsmiHideNonSelectedSamples_Click);
            // 
            // tsmiHideSelectedSamples
            // 
            this.tsmiHideSelectedSamples.Name = "tsmiHideSelectedSamples";
            this.tsmiHideSelectedSamples.ShortcutKeyDisplayString = "Shift+Ctrl+H";
            this.tsmiHideSelectedSamples.Size = new System.Drawing.Size(266, 22);
            this.tsmiHideSelectedSamples.Text = "Hide selected samples";
            this.tsmiHideSelectedSamples.Click += new System.EventHandler(this.tsmiHideSelectedSamples_Click);
            // 
            // tsmiShowAllSamples
            // 
            this.tsmiShowAllSamples.Name = "tsmiShowAllSamples";
            this.tsmiShowAllSamples.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.G)));
            this.tsmiShowAllSamples.Size = new System.Drawing.Size(266, 22);
            this.tsmiShowAllSamples.Text = "Show all samples";
            this.tsmiShowAllSamples.Click += new System.EventHandler(this.tsmiShowAllSamples_Click);
            // 
            // tsmiSep2
            // 
            this.tsmiSep2.Name = "tsmiSep2";
            this.tsmiSep2.Size = new System.Drawing.Size(278, 6);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiStatusExclude,
            this.tsmiStatusReport,
            this.tsmiStatusHighlight});
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(281, 22);
            this.toolStripMenuItem7.Text = "Report status";
            // 
            // tsmiStatusExclude
            // 
            this.tsmiStatusExclude.Name = "tsmiStatusExclude";
            this.tsmiStatusExclude.ShortcutKeyDisplayString = "Ctrl+1";
            this.tsmiStatusExclude.Size = new System.Drawing.Size(164, 22);
            this.tsmiStatusExclude.Text = "Exclude";
            this.tsmiStatusExclude.Click += new System.EventHandler(this.tsmiStatusExclude_Click);
            // 
            // tsmiStatusReport
            // 
            this.tsmiStatusReport.Name = "tsmiStatusReport";
            this.tsmiStatusReport.ShortcutKeyDisplayString = "Ctrl+2";
            this.tsmiStatusReport.Size = new System.Drawing.Size(164, 22);
            this.tsmiStatusReport.Text = "Report";
            this.tsmiStatusReport.Click += new System.EventHandler(this.tsmiStatusReport_Click);
            // 
            // tsmiStatusHighlight
            // 
            this.tsmiStatusHighlight.Name = "tsmiStatusHighlight";
            this.tsmiStatusHighlight.ShortcutKeyDisplayString = "Ctrl+3";
            this.tsmiStatusHighlight.Size = new System.Drawing.Size(164, 22);
            this.tsmiStatusHighlight.Text = "Highlight";
            this.tsmiStatusHighlight.Click += new System.EventHandler(this.tsmiStatusHighlight_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiStatusNone,
            this.tsmiStatusUnknown,
            this.tsmiStatusTentative,
            this.tsmiStatusApproved,
            this.tsmiStatusFullyApproved});
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(281, 22);
            this.toolStripMenuItem5.Text = "Review status";
            // 
            // tsmiStatusNone
            // 
            this.tsmiStatusNone.Name = "tsmiStatusNone";
            this.tsmiStatusNone.ShortcutKeyDisplayString = "Ctrl+0";
            this.tsmiStatusNone.Size = new System.Drawing.Size(192, 22);
            this.tsmiStatusNone.Text = "None";
            this.tsmiStatusNone.Click += new System.EventHandler(this.tsmiStatusNone_Click);
            // 
            // tsmiStatusUnknown
            // 
            this.tsmiStatusUnknown.Name = "tsmiStatusUnknown";
            this.tsmiStatusUnknown.ShortcutKeyDisplayString = "Ctrl+4";
            this.tsmiStatusUnknown.Size = new System.Drawing.Size(192, 22);
            this.tsmiStatusUnknown.Text = "Unknown";
            this.tsmiStatusUnknown.Click += new System.EventHandler(this.tsmiStatusUnknown_Click);
            // 
            // tsmiStatusTentative
            // 
            this.tsmiStatusTentative.Name = "tsmiStatusTentative";
            this.tsmiStatusTentative.ShortcutKeyDisplayString = "Ctrl+5";
            this.tsmiStatusTentative.Size = new System.Drawing.Size(192, 22);
            this.tsmiStatusTentative.Text = "Tentative";
            this.tsmiStatusTentative.Click += new System.EventHandler(this.tsmiStatusTentative_Click);
            // 
            // tsmiStatusApproved
            // 
            this.tsmiStatusApproved.Name = "tsmiStatusApproved";
            this.tsmiStatusApproved.ShortcutKeyDisplayString = "Ctrl+6";
            this.tsmiStatusApproved.Size = new System.Drawing.Size(192, 22);
            this.tsmiStatusApproved.Text = "Approved";
            this.tsmiStatusApproved.Click += new System.EventHandler(this.tsmiStatusApproved_Click);
            // 
            // tsmiStatusFullyApproved
            // 
            this.tsmiStatusFullyApproved.Name = "tsmiStatusFullyApproved";
            this.tsmiStatusFullyApproved.ShortcutKeyDisplayString = "Ctrl+7";
            this.tsmiStatusFullyApproved.Size = new System.Drawing.Size(192, 22);
            this.tsmiStatusFullyApproved.Text = "Fully approved";
            this.tsmiStatusFullyApproved.Click += new System.EventHandler(this.tsmiStatusFullyApproved_Click);
            // 
            // tsmiAcceptHitInfoForAllInLine
            // 
            this.tsmiAcceptHitInfoForAllInLine.Name = "tsmiAcceptHitInfoForAllInLine";
            this.tsmiAcceptHitInfoForAllInLine.ShortcutKeyDisplayString = "Ctrl+Enter";
            this.tsmiAcceptHitInfoForAllInLine.Size = new System.Drawing.Size(281, 22);
            this.tsmiAcceptHitInfoForAllInLine.Text = "Accept hit info for all in line";
            this.tsmiAcceptHitInfoForAllInLine.Click += new System.EventHandler(this.tsmiAcceptHitInfoForAllInLine_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(278, 6);
            // 
            // tsmiCalculateMultiplier
            // 
            this.tsmiCalculateMultiplier.Name = "tsmiCalculateMultiplier";
            this.tsmiCalculateMultiplier.Size = new System.Drawing.Size(281, 22);
            this.tsmiCalculateMultiplier.Text = "Calculate multiplier";
            this.tsmiCalculateMultiplier.Click += new System.EventHandler(this.tsmiCalculateMultiplier_Click);
            // 
            // tsmiResetMultiplier
            // 
            this.tsmiResetMultiplier.Name = "tsmiResetMultiplier";
            this.tsmiResetMultiplier.Size = new System.Drawing.Size(281, 22);
            this.tsmiResetMultiplier.Text = "Reset multiplier";
            this.tsmiResetMultiplier.Click += new System.EventHandler(this.tsmiResetMultiplier_Click);
            // 
            // grid
            // 
            this.grid.AdjustScrollBarValuesRedrawOff = false;
            this.grid.BorderStyle = TenTec.Windows.iGridLib.iGBorderStyle.Flat;
            this.grid.DefaultCol.CellStyle = this.grid1DefaultCellStyle;
            this.grid.DefaultCol.ColHdrStyle = this.grid1DefaultColHdrStyle;
            this.grid.DisableOnSelectionChanged = false;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Header.Height = 16;
            this.grid.HighlightSelCells = false;
            this.grid.ImmediateRowResizing = false;
            this.grid.IsSingleRowHeader = false;
            this.grid.LayoutObject.Flags = ((TenTec.Windows.iGridLib.iGLayoutFlags)(((((((TenTec.Windows.iGridLib.iGLayoutFlags.Header | TenTec.Windows.iGridLib.iGLayoutFlags.TopFrozenArea) 
            | TenTec.Windows.iGridLib.iGLayoutFlags.BottomFrozenArea) 
            | TenTec.Windows.iGridLib.iGLayoutFlags.Body) 
            | TenTec.Windows.iGridLib.iGLayoutFlags.Footer) 
            | TenTec.Windows.iGridLib.iGLayoutFlags.HScrollBar) 
            | TenTec.Windows.iGridLib.iGLayoutFlags.SplitBox)));
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.Name = "grid";
            this.grid.SelCellsBackColor = System.Drawing.Color.DodgerBlue;
            this.grid.SelCellsBackColorNoFocus = System.Drawing.Color.DodgerBlue;
            this.grid.SelCellsForeColor = System.Drawing.Color.Black;
            this.grid.SelCellsForeColorNoFocus = System.Drawing.Color.Black;
            this.grid.SelectionMode = TenTec.Windows.iGridLib.iGSelectionMode.MultiExtended;
            this.grid.Size = new System.Drawing.Size(767, 551);
            this.grid.TabIndex = 4;
            this.grid.VScrollBar.Visibility = TenTec.Windows.iGridLib.iGScrollBarVisibility.Always;
            // 
            // pnJumpBar
            // 
            this.pnJumpBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnJumpBar.Location = new System.Drawing.Point(0, 22);
            this.pnJumpBar.Name = "pnJumpBar";
            this.pnJumpBar.Size = new System.Drawing.Size(17, 485);
            this.pnJumpBar.TabIndex = 6;
            this.pnJumpBar.Paint += new System.Windows.Forms.PaintEventHandler(this.pnJumpBar_Paint);
            this.pnJumpBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnJumpBar_MouseDown);
            this.pnJumpBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnJumpBar_MouseMove);
            this.pnJumpBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnJumpBar_MouseUp);
            // 
            // pnJump
            // 
            this.pnJump.Controls.Add(this.pnJumpBar);
            this.pnJump.Controls.Add(this.pnJumpDown);
            this.pnJump.Controls.Add(this.pnJumpUp);
            this.pnJump.Controls.Add(this.pnJumpFiller);
            this.pnJump.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnJump.Location = new System.Drawing.Point(767, 0);
            this.pnJump.Name = "pnJump";
            this.pnJump.Size = new System.Drawing.Size(17, 551);
            this.pnJump.TabIndex = 7;
            // 
            // pnJumpDown
            // 
            this.pnJumpDown.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnJumpDown.Enabled = false;
            this.pnJumpDown.Location = new System.Drawing.Point(0, 507);
            this.pnJumpDown.Name = "pnJumpDown";
            this.pnJumpDown.Size = new System.Drawing.Size(17, 22);
            this.pnJumpDown.TabIndex = 8;
            // 
            // pnJumpUp
            // 
            this.pnJumpUp.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnJumpUp.Enabled = false;
            this.pnJumpUp.Location = new System.Drawing.Point(0, 0);
            this.pnJumpUp.Name = "pnJumpUp";
            this.pnJumpUp.Size = new System.Drawing.Size(17, 22);
            this.pnJumpUp.TabIndex = 7;
            // 
            // pnJumpFiller
            // 
            this.pnJumpFiller.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnJumpFiller.Enabled = false;
            this.pnJumpFiller.Location = new System.Drawing.Point(0, 529);
            this.pnJumpFiller.Name = "pnJumpFiller";
            this.pnJumpFiller.Size = new System.Drawing.Size(17, 22);
            this.pnJumpFiller.TabIndex = 9;
            // 
            // tsmiCalculateSignalToNoise
            // 
            this.tsmiCalculateSignalToNoise.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSignalToNoiseFindChromatogramNoise,
            this.tsmiSignalToNoiseFindPeakNoise,
            this.tsmiSignalToNoiseFindDeconvolutedPeakNoise,
            this.toolStripMenuItem4,
            this.tsmiSignalToNoiseFindAllNoise});
            this.tsmiCalculateSignalToNoise.Name = "tsmiCalculateSignalToNoise";
            this.tsmiCalculateSignalToNoise.Size = new System.Drawing.Size(281, 22);
            this.tsmiCalculateSignalToNoise.Text = "Signal to noise";
            // 
            // tsmiSignalToNoiseFindChromatogramNoise
            // 
            this.tsmiSignalToNoiseFindChromatogramNoise.Name = "tsmiSignalToNoiseFindChromatogramNoise";
            this.tsmiSignalToNoiseFindChromatogramNoise.Size = new System.Drawing.Size(207, 22);
            this.tsmiSignalToNoiseFindChromatogramNoise.Text = "Chromatogram noise";
            this.tsmiSignalToNoiseFindChromatogramNoise.Click += new System.EventHandler(this.tsmiSignalToNoiseFindChromatogramNoise_Click);
            // 
            // tsmiSignalToNoiseFindPeakNoise
            // 
            this.tsmiSignalToNoiseFindPeakNoise.Name = "tsmiSignalToNoiseFindPeakNoise";
            this.tsmiSignalToNoiseFindPeakNoise.Size = new System.Drawing.Size(207, 22);
            this.tsmiSignalToNoiseFindPeakNoise.Text = "Peak noise";
            this.tsmiSignalToNoiseFindPeakNoise.Click += new System.EventHandler(this.tsmiSignalToNoiseFindPeakNoise_Click);
            // 
            // tsmiSignalToNoiseFindDeconvolutedPeakNoise
            // 
            this.tsmiSignalToNoiseFindDeconvolutedPeakNoise.Name = "tsmiSignalToNoiseFindDeconvolutedPeakNoise";
            this.tsmiSignalToNoiseFindDeconvolutedPeakNoise.Size = new System.Drawing.Size(207, 22);
            this.tsmiSignalToNoiseFindDeconvolutedPeakNoise.Text = "Deconvoluted peak noise";
            this.tsmiSignalToNoiseFindDeconvolutedPeakNoise.Click += new System.EventHandler(this.tsmiSignalToNoiseFindDeconvolutedPeakNoise_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(204, 6);
            // 
            // tsmiSignalToNoiseFindAllNoise
            // 
            this.tsmiSignalToNoiseFindAllNoise.Name = "tsmiSignalToNoiseFindAllNoise";
            this.tsmiSignalToNoiseFindAllNoise.Size = new System.Drawing.Size(207, 22);
            this.tsmiSignalToNoiseFindAllNoise.Text = "All";
            this.tsmiSignalToNoiseFindAllNoise.Click += new System.EventHandler(this.tsmiSignalToNoiseFindAllNoise_Click);
            // 
            // FormLineup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(893, 551);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.pnJump);
            this.Controls.Add(this.panelButtons);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormLineup";
            this.Text = "Lineup";
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.contextMenu.ResumeLayout(false);
            this.pnJump.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button btReset;
        private UnknownProcessor.Grid.Grid grid;
        private TenTec.Windows.iGridLib.iGCellStyle grid1DefaultCellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle grid1DefaultColHdrStyle;
        private TenTec.Windows.iGridLib.iGCellStyle grid1RowTextColCellStyle;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmiSearchSpectra;
        private ToolStripMenuItem tsmiReviewHit;
        private ToolStripSeparator tsmiSep1;
        private ToolStripMenuItem tsmiDeleteSelectedPeaks;
        private ToolStripMenuItem tsmiDeleteSmallerThanSelected;
        private ToolStripMenuItem tsmiDeleteAllSmallerThan20PctOfSelected;
        private ToolStripMenuItem tsmiDeleteAllAfterSelected;
        private ToolStripMenuItem tsmiMatch;
        private Panel pnJumpBar;
        private ToolStripMenuItem tsmiManualLineup;
        private ToolStripMenuItem tsmiBreakLineup;
        private ToolStripMenuItem tsmiResetManualLineup;
        private Panel pnJump;
        private Panel pnJumpDown;
        private Panel pnJumpUp;
        private Panel pnJumpFiller;
        private ToolStripSeparator tsmiSep2;
        private ToolStripMenuItem tsmiStatusExclude;
        private ToolStripMenuItem tsmiStatusReport;
        private ToolStripMenuItem tsmiStatusHighlight;
        private ToolStripMenuItem tsmiStatusUnknown;
        private ToolStripMenuItem tsmiStatusTentative;
        private ToolStripMenuItem tsmiAcceptHitInfoForAllInLine;
        private ToolStripMenuItem tsmiSetAsReferenceSample;
        private Button btParameters;
        private ToolStripMenuItem tsmiBreakAndResetLineup;
        private Panel panel1;
        private Panel pnHeatMap;
        private ComboBox cbxHeatMapField;
        private Label labelHeatMap;
        private ToolStripMenuItem tsmiStatusNone;
        private ToolStripMenuItem tsmiStatusApproved;
        private ToolStripMenuItem tsmiStatusFullyApproved;
        private ToolStripMenuItem tsmiDeleteAllNoneSelectedPeaks;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem tsmiShowAllSamples;
        private ToolStripMenuItem tsmiHideSelectedSamples;
        private ToolStripMenuItem tsmiHideNonSelectedSamples;
        private CheckBox cbShowUnidentified;
        private CheckBox cbSampleGroupAverage;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem tsmiCalculateMultiplier;
        private ToolStripMenuItem tsmiResetMultiplier;
        private ToolStripMenuItem peakToolStripMenuItem;
        private ToolStripMenuItem lineupToolStripMenuItem;
        private ToolStripMenuItem sampleToolStripMenuItem;
        private CheckBox cbShowReferenceFactorDifference;
        private ToolStripMenuItem tsmiCalculateSignalToNoise;
        private ToolStripMenuItem tsmiSignalToNoiseFindChromatogramNoise;
        private ToolStripMenuItem tsmiSignalToNoiseFindPeakNoise;
        private ToolStripMenuItem tsmiSignalToNoiseFindDeconvolutedPeakNoise;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem tsmiSignalToNoiseFindAllNoise;
    }
}
