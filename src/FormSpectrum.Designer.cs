namespace UnknownProcessor
{
    partial class FormSpectrum
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSpectrum));
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panelButtons = new System.Windows.Forms.Panel();
            this.cbShowLibrarySpectrum = new System.Windows.Forms.CheckBox();
            this.cbAutoSearch = new System.Windows.Forms.CheckBox();
            this.btSearch = new System.Windows.Forms.Button();
            this.labelDisplay = new System.Windows.Forms.Label();
            this.labelDisplayCount = new System.Windows.Forms.Label();
            this.cbxVisiblePanesCount = new System.Windows.Forms.ComboBox();
            this.cbShowReference = new System.Windows.Forms.CheckBox();
            this.cbAutoSynchronize = new System.Windows.Forms.CheckBox();
            this.btSynchronize = new System.Windows.Forms.Button();
            this.panelMain = new System.Windows.Forms.Panel();
            this.pnZoomButton = new System.Windows.Forms.Panel();
            this.btScrollLeft = new RepeatButton();
            this.btScrollRight = new RepeatButton();
            this.btZoomInStep = new RepeatButton();
            this.btZoomOutStep = new RepeatButton();
            this.btYZoom = new System.Windows.Forms.Button();
            this.cbAutoYZoom = new System.Windows.Forms.CheckBox();
            this.btZoomOutAll = new System.Windows.Forms.Button();
            this.labelZoomSection = new System.Windows.Forms.Label();
            this.panelPlot = new System.Windows.Forms.Panel();
            this.spectrumPlot = new SpectrumPlot();
            this.scrollBar = new System.Windows.Forms.VScrollBar();
            this.timerUpdate = new System.Windows.Forms.Timer(this.components);
            this.timerSaveGrid = new System.Windows.Forms.Timer(this.components);
            this.timerResumeLayout = new System.Windows.Forms.Timer(this.components);
            this.pnLibraryResult = new System.Windows.Forms.Panel();
            this.tlLibraryResult = new System.Windows.Forms.TableLayoutPanel();
            this.splitterSampleSpectra = new System.Windows.Forms.Splitter();
            this.panelLibrary = new System.Windows.Forms.Panel();
            this.splitterLibrarySpectrum = new System.Windows.Forms.Splitter();
            this.panelButtons.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.pnZoomButton.SuspendLayout();
            this.panelPlot.SuspendLayout();
            this.pnLibraryResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenu
            // 
            this.contextMenu.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.cbShowLibrarySpectrum);
            this.panelButtons.Controls.Add(this.cbAutoSearch);
            this.panelButtons.Controls.Add(this.btSearch);
            this.panelButtons.Controls.Add(this.labelDisplay);
            this.panelButtons.Controls.Add(this.labelDisplayCount);
            this.panelButtons.Controls.Add(this.cbxVisiblePanesCount);
            this.panelButtons.Controls.Add(this.cbShowReference);
            this.panelButtons.Controls.Add(this.cbAutoSynchronize);
            this.panelButtons.Controls.Add(this.btSynchronize);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelButtons.Location = new System.Drawing.Point(0, 0);
            this.panelButtons.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(376, 712);
            this.panelButtons.TabIndex = 1;
            // 
            // cbShowLibrarySpectrum
            // 
            this.cbShowLibrarySpectrum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbShowLibrarySpectrum.AutoSize = true;
            this.cbShowLibrarySpectrum.Checked = true;
            this.cbShowLibrarySpectrum.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowLibrarySpectrum.Location = new System.Drawing.Point(16, 420);
            this.cbShowLibrarySpectrum.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.cbShowLibrarySpectrum.Name = "cbShowLibrarySpectrum";
            this.cbShowLibrarySpectrum.Size = new System.Drawing.Size(246, 35);
            this.cbShowLibrarySpectrum.TabIndex = 44;
            this.cbShowLibrarySpectrum.Text = "Library Spectrum";
            this.cbShowLibrarySpectrum.UseVisualStyleBackColor = true;
            this.cbShowLibrarySpectrum.CheckedChanged += new System.EventHandler(this.cbShowLibrarySpectrum_CheckedChanged);
            // 
            // cbAutoSearch
            // 
            this.cbAutoSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbAutoSearch.AutoSize = true;
            this.cbAutoSearch.Location = new System.Drawing.Point(237, 645);
            this.cbAutoSearch.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.cbAutoSearch.Name = "cbAutoSearch";
            this.cbAutoSearch.Size = new System.Drawing.Size(96, 35);
            this.cbAutoSearch.TabIndex = 43;
            this.cbAutoSearch.Text = "Auto";
            this.cbAutoSearch.UseVisualStyleBackColor = true;
            // 
            // btSearch
            // 
            this.btSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btSearch.Location = new System.Drawing.Point(8, 633);
            this.btSearch.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btSearch.Name = "btSearch";
            this.btSearch.Size = new System.Drawing.Size(213, 55);
            this.btSearch.TabIndex = 42;
            this.btSearch.Text = "Search";
            this.btSearch.UseVisualStyleBackColor = true;
            this.btSearch.Click += new System.EventHandler(this.btSearch_Click);
            // 
            // labelDisplay
            // 
            this.labelDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDisplay.Location = new System.Drawing.Point(39, 370);
            this.labelDisplay.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.labelDisplay.Name = "labelDisplay";
            this.labelDisplay.Size = new System.Drawing.Size(287, 41);
            this.labelDisplay.TabIndex = 41;
            this.labelDisplay.Text = "Display";
            this.labelDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDisplayCount
            // 
            this.labelDisplayCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelDisplayCount.AutoSize = true;
            this.labelDisplayCount.Location = new System.Drawing.Point(8, 516);
            this.labelDisplayCount.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.labelDisplayCount.Name = "labelDisplayCount";
            this.labelDisplayCount.Size = new System.Drawing.Size(87, 31);
            this.labelDisplayCount.TabIndex = 40;
            this.labelDisplayCount.Text = "Count";
            // 
            // cbxVisiblePanesCount
            // 
            this.cbxVisiblePanesCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbxVisiblePanesCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxVisiblePanesCount.FormattingEnabled = true;
            this.cbxVisiblePanesCount.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.cbxVisiblePanesCount.Location = new System.Drawing.Point(117, 504);
            this.cbxVisiblePanesCount.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.cbxVisiblePanesCount.Name = "cbxVisiblePanesCount";
            this.cbxVisiblePanesCount.Size = new System.Drawing.Size(137, 39);
            this.cbxVisiblePanesCount.TabIndex = 39;
            this.cbxVisiblePanesCount.SelectedIndexChanged += new System.EventHandler(this.cbxVisiblePanesCount_SelectedIndexChanged);
            // 
            // cbShowReference
            // 
            this.cbShowReference.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbShowReference.AutoSize = true;
            this.cbShowReference.Location = new System.Drawing.Point(16, 457);
            this.cbShowReference.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.cbShowReference.Name = "cbShowReference";
            this.cbShowReference.Size = new System.Drawing.Size(230, 35);
            this.cbShowReference.TabIndex = 38;
            this.cbShowReference.Text = "Show reference";
            this.cbShowReference.UseVisualStyleBackColor = true;
            this.cbShowReference.CheckedChanged += new System.EventHandler(this.cbShowReference_CheckedChanged);
            // 
            // cbAutoSynchronize
            // 
            this.cbAutoSynchronize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbAutoSynchronize.AutoSize = true;
            this.cbAutoSynchronize.Location = new System.Drawing.Point(237, 587);
            this.cbAutoSynchronize.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.cbAutoSynchronize.Name = "cbAutoSynchronize";
            this.cbAutoSynchronize.Size = new System.Drawing.Size(96, 35);
            this.cbAutoSynchronize.TabIndex = 37;
            this.cbAutoSynchronize.Text = "Auto";
            this.cbAutoSynchronize.UseVisualStyleBackColor = true;
            this.cbAutoSynchronize.CheckedChanged += new System.EventHandler(this.cbAutoSynchronize_CheckedChanged);
            // 
            // btSynchronize
            // 
            this.btSynchronize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btSynchronize.Location = new System.Drawing.Point(8, 576);
            this.btSynchronize.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btSynchronize.Name = "btSynchronize";
            this.btSynchronize.Size = new System.Drawing.Size(213, 55);
            this.btSynchronize.TabIndex = 36;
            this.btSynchronize.Text = "Synchronize";
            this.btSynchronize.UseVisualStyleBackColor = true;
            this.btSynchronize.Click += new System.EventHandler(this.btSynchronize_Click);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.pnZoomButton);
            this.panelMain.Controls.Add(this.panelButtons);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelMain.Location = new System.Drawing.Point(2120, 0);
            this.panelMain.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.panelMain.MinimumSize = new System.Drawing.Size(267, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(376, 1106);
            this.panelMain.TabIndex = 2;
            // 
            // pnZoomButton
            // 
            this.pnZoomButton.Controls.Add(this.btScrollLeft);
            this.pnZoomButton.Controls.Add(this.btScrollRight);
            this.pnZoomButton.Controls.Add(this.btZoomInStep);
            this.pnZoomButton.Controls.Add(this.btZoomOutStep);
            this.pnZoomButton.Controls.Add(this.btYZoom);
            this.pnZoomButton.Controls.Add(this.cbAutoYZoom);
            this.pnZoomButton.Controls.Add(this.btZoomOutAll);
            this.pnZoomButton.Controls.Add(this.labelZoomSection);
            this.pnZoomButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnZoomButton.Location = new System.Drawing.Point(0, 918);
            this.pnZoomButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.pnZoomButton.Name = "pnZoomButton";
            this.pnZoomButton.Size = new System.Drawing.Size(376, 188);
            this.pnZoomButton.TabIndex = 4;
            // 
            // btScrollLeft
            // 
            this.btScrollLeft.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btScrollLeft.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btScrollLeft.Location = new System.Drawing.Point(37, 122);
            this.btScrollLeft.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btScrollLeft.Name = "btScrollLeft";
            this.btScrollLeft.Size = new System.Drawing.Size(61, 55);
            this.btScrollLeft.TabIndex = 25;
            this.btScrollLeft.Text = "<";
            this.btScrollLeft.UseVisualStyleBackColor = true;
            this.btScrollLeft.Click += new System.EventHandler(this.btScrollLeft_Click);
            // 
            // btScrollRight
            // 
            this.btScrollRight.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btScrollRight.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btScrollRight.Location = new System.Drawing.Point(101, 122);
            this.btScrollRight.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btScrollRight.Name = "btScrollRight";
            this.btScrollRight.Size = new System.Drawing.Size(61, 55);
            this.btScrollRight.TabIndex = 26;
            this.btScrollRight.Text = ">";
            this.btScrollRight.UseVisualStyleBackColor = true;
            this.btScrollRight.Click += new System.EventHandler(this.btScrollRight_Click);
            // 
            // btZoomInStep
            // 
            this.btZoomInStep.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btZoomInStep.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btZoomInStep.Location = new System.Drawing.Point(165, 122);
            this.btZoomInStep.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btZoomInStep.Name = "btZoomInStep";
            this.btZoomInStep.Size = new System.Drawing.Size(80, 55);
            this.btZoomInStep.TabIndex = 27;
            this.btZoomInStep.Text = "><";
            this.btZoomInStep.UseVisualStyleBackColor = true;
            this.btZoomInStep.Click += new System.EventHandler(this.btZoomInStep_Click);
            // 
            // btZoomOutStep
            // 
            this.btZoomOutStep.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btZoomOutStep.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btZoomOutStep.Location = new System.Drawing.Point(248, 122);
            this.btZoomOutStep.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btZoomOutStep.Name = "btZoomOutStep";
            this.btZoomOutStep.Size = new System.Drawing.Size(80, 55);
            this.btZoomOutStep.TabIndex = 28;
            this.btZoomOutStep.Text = "<>";
            this.btZoomOutStep.UseVisualStyleBackColor = true;
            this.btZoomOutStep.Click += new System.EventHandler(this.btZoomOutStep_Click);
            // 
            // btYZoom
            // 
            this.btYZoom.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btYZoom.Location = new System.Drawing.Point(37, 64);
            this.btYZoom.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btYZoom.Name = "btYZoom";
            this.btYZoom.Size = new System.Drawing.Size(61, 55);
            this.btYZoom.TabIndex = 29;
            this.btYZoom.Text = "^";
            this.btYZoom.UseVisualStyleBackColor = true;
            this.btYZoom.Click += new System.EventHandler(this.btYZoom_Click);
            // 
            // cbAutoYZoom
            // 
            this.cbAutoYZoom.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cbAutoYZoom.AutoSize = true;
            this.cbAutoYZoom.Checked = true;
            this.cbAutoYZoom.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAutoYZoom.Location = new System.Drawing.Point(107, 74);
            this.cbAutoYZoom.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.cbAutoYZoom.Name = "cbAutoYZoom";
            this.cbAutoYZoom.Size = new System.Drawing.Size(121, 35);
            this.cbAutoYZoom.TabIndex = 30;
            this.cbAutoYZoom.Text = "Auto Y";
            this.cbAutoYZoom.UseVisualStyleBackColor = true;
            this.cbAutoYZoom.CheckedChanged += new System.EventHandler(this.cbAutoYZoom_CheckedChanged);
            // 
            // btZoomOutAll
            // 
            this.btZoomOutAll.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btZoomOutAll.Location = new System.Drawing.Point(267, 64);
            this.btZoomOutAll.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.btZoomOutAll.Name = "btZoomOutAll";
            this.btZoomOutAll.Size = new System.Drawing.Size(61, 55);
            this.btZoomOutAll.TabIndex = 31;
            this.btZoomOutAll.Text = "Δ";
            this.btZoomOutAll.UseVisualStyleBackColor = true;
            this.btZoomOutAll.Click += new System.EventHandler(this.btZoomOutAll_Click);
            // 
            // labelZoomSection
            // 
            this.labelZoomSection.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelZoomSection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelZoomSection.Location = new System.Drawing.Point(35, 16);
            this.labelZoomSection.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.labelZoomSection.Name = "labelZoomSection";
            this.labelZoomSection.Size = new System.Drawing.Size(291, 41);
            this.labelZoomSection.TabIndex = 32;
            this.labelZoomSection.Text = "Zoom";
            this.labelZoomSection.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelPlot
            // 
            this.panelPlot.Controls.Add(this.spectrumPlot);
            this.panelPlot.Controls.Add(this.scrollBar);
            this.panelPlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPlot.Location = new System.Drawing.Point(0, 110);
            this.panelPlot.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.panelPlot.Name = "panelPlot";
            this.panelPlot.Size = new System.Drawing.Size(1445, 996);
            this.panelPlot.TabIndex = 6;
            this.panelPlot.Resize += new System.EventHandler(this.panelPlot_Resize);
            // 
            // spectrumPlot
            // 
            this.spectrumPlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spectrumPlot.IsEnableHPan = false;
            this.spectrumPlot.IsEnableHZoom = false;
            this.spectrumPlot.IsEnableVPan = false;
            this.spectrumPlot.IsEnableVZoom = false;
            this.spectrumPlot.IsEnableWheelZoom = false;
            this.spectrumPlot.IsShowContextMenu = false;
            this.spectrumPlot.Location = new System.Drawing.Point(0, 0);
            this.spectrumPlot.Margin = new System.Windows.Forms.Padding(64, 55, 64, 55);
            this.spectrumPlot.Name = "spectrumPlot";
            this.spectrumPlot.ScrollGrace = 0D;
            this.spectrumPlot.ScrollMaxX = 0D;
            this.spectrumPlot.ScrollMaxY = 0D;
            this.spectrumPlot.ScrollMaxY2 = 0D;
            this.spectrumPlot.ScrollMinX = 0D;
            this.spectrumPlot.ScrollMinY = 0D;
            this.spectrumPlot.ScrollMinY2 = 0D;
            this.spectrumPlot.Size = new System.Drawing.Size(1428, 996);
            this.spectrumPlot.TabIndex = 6;
            this.spectrumPlot.UseExtendedPrintDialog = true;
            this.spectrumPlot.VScrollBar = null;
            this.spectrumPlot.ZoomButtons = System.Windows.Forms.MouseButtons.Right;
            // 
            // scrollBar
            // 
            this.scrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.scrollBar.Location = new System.Drawing.Point(1428, 0);
            this.scrollBar.Name = "scrollBar";
            this.scrollBar.Size = new System.Drawing.Size(17, 996);
            this.scrollBar.TabIndex = 7;
            this.scrollBar.ValueChanged += new System.EventHandler(this.scrollBar_ValueChanged);
            // 
            // timerUpdate
            // 
            this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
            // 
            // timerSaveGrid
            // 
            this.timerSaveGrid.Enabled = true;
            this.timerSaveGrid.Interval = 500;
            this.timerSaveGrid.Tick += new System.EventHandler(this.timerSaveGrid_Tick);
            // 
            // timerResumeLayout
            // 
            this.timerResumeLayout.Enabled = true;
            this.timerResumeLayout.Interval = 500;
            this.timerResumeLayout.Tick += new System.EventHandler(this.timerResumeLayout_Tick);
            // 
            // pnLibraryResult
            // 
            this.pnLibraryResult.Controls.Add(this.tlLibraryResult);
            this.pnLibraryResult.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnLibraryResult.Location = new System.Drawing.Point(1445, 110);
            this.pnLibraryResult.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.pnLibraryResult.MinimumSize = new System.Drawing.Size(67, 0);
            this.pnLibraryResult.Name = "pnLibraryResult";
            this.pnLibraryResult.Size = new System.Drawing.Size(675, 996);
            this.pnLibraryResult.TabIndex = 7;
            // 
            // tlLibraryResult
            // 
            this.tlLibraryResult.ColumnCount = 1;
            this.tlLibraryResult.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlLibraryResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlLibraryResult.Location = new System.Drawing.Point(0, 0);
            this.tlLibraryResult.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.tlLibraryResult.Name = "tlLibraryResult";
            this.tlLibraryResult.RowCount = 2;
            this.tlLibraryResult.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlLibraryResult.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlLibraryResult.Size = new System.Drawing.Size(675, 996);
            this.tlLibraryResult.TabIndex = 3;
            // 
            // splitterSampleSpectra
            // 
            this.splitterSampleSpectra.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitterSampleSpectra.Location = new System.Drawing.Point(1437, 110);
            this.splitterSampleSpectra.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.splitterSampleSpectra.Name = "splitterSampleSpectra";
            this.splitterSampleSpectra.Size = new System.Drawing.Size(8, 996);
            this.splitterSampleSpectra.TabIndex = 8;
            this.splitterSampleSpectra.TabStop = false;
            // 
            // panelLibrary
            // 
            this.panelLibrary.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLibrary.Location = new System.Drawing.Point(0, 0);
            this.panelLibrary.Name = "panelLibrary";
            this.panelLibrary.Size = new System.Drawing.Size(2120, 100);
            this.panelLibrary.TabIndex = 9;
            // 
            // splitterLibrarySpectrum
            // 
            this.splitterLibrarySpectrum.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.splitterLibrarySpectrum.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterLibrarySpectrum.Location = new System.Drawing.Point(0, 100);
            this.splitterLibrarySpectrum.Name = "splitterLibrarySpectrum";
            this.splitterLibrarySpectrum.Size = new System.Drawing.Size(2120, 10);
            this.splitterLibrarySpectrum.TabIndex = 0;
            this.splitterLibrarySpectrum.TabStop = false;
            this.splitterLibrarySpectrum.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitterLibrarySpectrum_SplitterMoved);
            // 
            // FormSpectrum
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 31F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(2496, 1106);
            this.Controls.Add(this.splitterSampleSpectra);
            this.Controls.Add(this.panelPlot);
            this.Controls.Add(this.pnLibraryResult);
            this.Controls.Add(this.splitterLibrarySpectrum);
            this.Controls.Add(this.panelLibrary);
            this.Controls.Add(this.panelMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.Name = "FormSpectrum";
            this.Text = "Spectrum";
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.pnZoomButton.ResumeLayout(false);
            this.pnZoomButton.PerformLayout();
            this.panelPlot.ResumeLayout(false);
            this.pnLibraryResult.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel pnZoomButton;
        private RepeatButton btScrollLeft;
        private RepeatButton btScrollRight;
        private RepeatButton btZoomInStep;
        private RepeatButton btZoomOutStep;
        private System.Windows.Forms.Button btYZoom;
        private System.Windows.Forms.CheckBox cbAutoYZoom;
        private System.Windows.Forms.Button btZoomOutAll;
        private System.Windows.Forms.Label labelZoomSection;
        private System.Windows.Forms.Panel panelPlot;
        private System.Windows.Forms.CheckBox cbAutoSynchronize;
        private System.Windows.Forms.Button btSynchronize;
        private System.Windows.Forms.Timer timerUpdate;
        private System.Windows.Forms.CheckBox cbShowReference;
        private System.Windows.Forms.Label labelDisplay;
        private System.Windows.Forms.Label labelDisplayCount;
        private System.Windows.Forms.ComboBox cbxVisiblePanesCount;
        private System.Windows.Forms.CheckBox cbAutoSearch;
        private System.Windows.Forms.Button btSearch;
        private System.Windows.Forms.Timer timerSaveGrid;
        private System.Windows.Forms.Timer timerResumeLayout;
        private System.Windows.Forms.Panel pnLibraryResult;
        private System.Windows.Forms.Splitter splitterSampleSpectra;
        private System.Windows.Forms.CheckBox cbShowLibrarySpectrum;
        private System.Windows.Forms.TableLayoutPanel tlLibraryResult;
        private System.Windows.Forms.Panel panelLibrary;
        private SpectrumPlot spectrumPlot;
        private System.Windows.Forms.VScrollBar scrollBar;
        private System.Windows.Forms.Splitter splitterLibrarySpectrum;
    }
}
