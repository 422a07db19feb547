namespace UnknownProcessor
{
    partial class FormChromatogram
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormChromatogram));
            this.labelZoomSection = new System.Windows.Forms.Label();
            this.btZoomOutAll = new System.Windows.Forms.Button();
            this.cbAutoYZoom = new System.Windows.Forms.CheckBox();
            this.btYZoom = new System.Windows.Forms.Button();
            this.btZoomOutStep = new UnknownProcessor.RepeatButton();
            this.btZoomInStep = new UnknownProcessor.RepeatButton();
            this.btScrollRight = new UnknownProcessor.RepeatButton();
            this.btScrollLeft = new UnknownProcessor.RepeatButton();
            this.cbxVisiblePanesCount = new System.Windows.Forms.ComboBox();
            this.labelDisplay = new System.Windows.Forms.Label();
            this.labelDisplayCount = new System.Windows.Forms.Label();
            this.labelSelection = new System.Windows.Forms.Label();
            this.cbSelectionForAll = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelSignal = new System.Windows.Forms.Panel();
            this.cbTic = new System.Windows.Forms.CheckBox();
            this.cbFid = new System.Windows.Forms.CheckBox();
            this.labelLeftMouse = new System.Windows.Forms.Label();
            this.cbxTool = new System.Windows.Forms.ComboBox();
            this.panelToolColor = new System.Windows.Forms.Panel();
            this.panelSignalMain = new System.Windows.Forms.Panel();
            this.btUndo = new System.Windows.Forms.Button();
            this.cbOverlayReferenceSignal = new System.Windows.Forms.CheckBox();
            this.labelSignal = new System.Windows.Forms.Label();
            this.plot = new UnknownProcessor.ChromControl();
            this.labelLabel = new System.Windows.Forms.Label();
            this.cxPeakLabel = new System.Windows.Forms.ComboBox();
            this.labelLabelRotation = new System.Windows.Forms.Label();
            this.cxPeakLabelRotation = new System.Windows.Forms.ComboBox();
            this.cbPeakLabelName = new System.Windows.Forms.CheckBox();
            this.btIntegration = new System.Windows.Forms.Button();
            this.cbFidAlign = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbAutoSearch = new System.Windows.Forms.CheckBox();
            this.cbQuantNotFoundPeaks = new System.Windows.Forms.CheckBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.panelAdditionalButtons = new System.Windows.Forms.Panel();
            this.flowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.cbAutoLineup = new System.Windows.Forms.CheckBox();
            this.btCopyToClipboard = new System.Windows.Forms.Button();
            this.cbReviewState = new System.Windows.Forms.CheckBox();
            this.cbShowNoiseRegions = new System.Windows.Forms.CheckBox();
            this.panelSignal.SuspendLayout();
            this.panelToolColor.SuspendLayout();
            this.panelSignalMain.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.panelAdditionalButtons.SuspendLayout();
            this.flowPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelZoomSection
            // 
            this.labelZoomSection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelZoomSection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelZoomSection.Location = new System.Drawing.Point(2, 244);
            this.labelZoomSection.Name = "labelZoomSection";
            this.labelZoomSection.Size = new System.Drawing.Size(109, 17);
            this.labelZoomSection.TabIndex = 24;
            this.labelZoomSection.Text = "Zoom all";
            this.labelZoomSection.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btZoomOutAll
            // 
            this.btZoomOutAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btZoomOutAll.Location = new System.Drawing.Point(89, 265);
            this.btZoomOutAll.Name = "btZoomOutAll";
            this.btZoomOutAll.Size = new System.Drawing.Size(23, 23);
            this.btZoomOutAll.TabIndex = 20;
            this.btZoomOutAll.Text = "Δ";
            this.toolTip1.SetToolTip(this.btZoomOutAll, "Zoom out all (Shortcut Ctrl Mius or Ctrl Z)");
            this.btZoomOutAll.UseVisualStyleBackColor = true;
            this.btZoomOutAll.Click += new System.EventHandler(this.btZoomOutAll_Click);
            // 
            // cbAutoYZoom
            // 
            this.cbAutoYZoom.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cbAutoYZoom.AutoSize = true;
            this.cbAutoYZoom.Checked = true;
            this.cbAutoYZoom.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAutoYZoom.Location = new System.Drawing.Point(29, 269);
            this.cbAutoYZoom.Name = "cbAutoYZoom";
            this.cbAutoYZoom.Size = new System.Drawing.Size(58, 17);
            this.cbAutoYZoom.TabIndex = 19;
            this.cbAutoYZoom.Text = "Auto Y";
            this.cbAutoYZoom.UseVisualStyleBackColor = true;
            this.cbAutoYZoom.CheckedChanged += new System.EventHandler(this.cbAutoYZoom_CheckedChanged);
            // 
            // btYZoom
            // 
            this.btYZoom.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btYZoom.Location = new System.Drawing.Point(3, 265);
            this.btYZoom.Name = "btYZoom";
            this.btYZoom.Size = new System.Drawing.Size(23, 23);
            this.btYZoom.TabIndex = 18;
            this.btYZoom.Text = "^";
            this.toolTip1.SetToolTip(this.btYZoom, "Zoom Y in display or selection (Shortcut Z)");
            this.btYZoom.UseVisualStyleBackColor = true;
            this.btYZoom.Click += new System.EventHandler(this.btYZoom_Click);
            // 
            // btZoomOutStep
            // 
            this.btZoomOutStep.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btZoomOutStep.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btZoomOutStep.Location = new System.Drawing.Point(82, 288);
            this.btZoomOutStep.Name = "btZoomOutStep";
            this.btZoomOutStep.Size = new System.Drawing.Size(30, 23);
            this.btZoomOutStep.TabIndex = 17;
            this.btZoomOutStep.Text = "<>";
            this.toolTip1.SetToolTip(this.btZoomOutStep, "Zoom step out (Shortcut Minus)");
            this.btZoomOutStep.UseVisualStyleBackColor = true;
            this.btZoomOutStep.Depressed += new System.EventHandler(this.btZoomOutStep_Click);
            this.btZoomOutStep.Click += new System.EventHandler(this.btZoomOutStep_Click);
            // 
            // btZoomInStep
            // 
            this.btZoomInStep.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btZoomInStep.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btZoomInStep.Location = new System.Drawing.Point(51, 288);
            this.btZoomInStep.Name = "btZoomInStep";
            this.btZoomInStep.Size = new System.Drawing.Size(30, 23);
            this.btZoomInStep.TabIndex = 16;
            this.btZoomInStep.Text = "><";
            this.toolTip1.SetToolTip(this.btZoomInStep, "Zoom step in (Shortcut Plus)");
            this.btZoomInStep.UseVisualStyleBackColor = true;
            this.btZoomInStep.Depressed += new System.EventHandler(this.btZoomInStep_Click);
            this.btZoomInStep.Click += new System.EventHandler(this.btZoomInStep_Click);
            // 
            // btScrollRight
            // 
            this.btScrollRight.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btScrollRight.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btScrollRight.Location = new System.Drawing.Point(27, 288);
            this.btScrollRight.Name = "btScrollRight";
            this.btScrollRight.Size = new System.Drawing.Size(23, 23);
            this.btScrollRight.TabIndex = 15;
            this.btScrollRight.Text = ">";
            this.toolTip1.SetToolTip(this.btScrollRight, "Scroll right (Shortcut Right)");
            this.btScrollRight.UseVisualStyleBackColor = true;
            this.btScrollRight.Depressed += new System.EventHandler(this.btScrollRight_Click);
            this.btScrollRight.Click += new System.EventHandler(this.btScrollRight_Click);
            // 
            // btScrollLeft
            // 
            this.btScrollLeft.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btScrollLeft.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btScrollLeft.Location = new System.Drawing.Point(3, 288);
            this.btScrollLeft.Name = "btScrollLeft";
            this.btScrollLeft.Size = new System.Drawing.Size(23, 23);
            this.btScrollLeft.TabIndex = 14;
            this.btScrollLeft.Text = "<";
            this.toolTip1.SetToolTip(this.btScrollLeft, "Scroll left (Shortcut Left)");
            this.btScrollLeft.UseVisualStyleBackColor = true;
            this.btScrollLeft.Depressed += new System.EventHandler(this.btScrollLeft_Click);
            this.btScrollLeft.Click += new System.EventHandler(this.btScrollLeft_Click);
            // 
            // cbxVisiblePanesCount
            // 
            this.cbxVisiblePanesCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
            this.cbxVisiblePanesCount.Location = new System.Drawing.Point(59, 57);
            this.cbxVisiblePanesCount.Name = "cbxVisiblePanesCount";
            this.cbxVisiblePanesCount.Size = new System.Drawing.Size(54, 21);
            this.cbxVisiblePanesCount.TabIndex = 27;
            this.cbxVisiblePanesCount.SelectedIndexChanged += new System.EventHandler(this.cbxVisiblePanesCount_SelectedIndexChanged);
            // 
            // labelDisplay
            // 
            this.labelDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDisplay.Location = new System.Drawing.Point(2, 37);
            this.labelDisplay.Name = "labelDisplay";
            this.labelDisplay.Size = new System.Drawing.Size(110, 17);
            this.labelDisplay.TabIndex = 29;
            this.labelDisplay.Text = "Display";
            this.labelDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDisplayCount
            // 
            this.labelDisplayCount.AutoSize = true;
            this.labelDisplayCount.Location = new System.Drawing.Point(3, 60);
            this.labelDisplayCount.Name = "labelDisplayCount";
            this.labelDisplayCount.Size = new System.Drawing.Size(35, 13);
            this.labelDisplayCount.TabIndex = 28;
            this.labelDisplayCount.Text = "Count";
            // 
            // labelSelection
            // 
            this.labelSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSelection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSelection.Location = new System.Drawing.Point(2, 2);
            this.labelSelection.Name = "labelSelection";
            this.labelSelection.Size = new System.Drawing.Size(110, 17);
            this.labelSelection.TabIndex = 31;
            this.labelSelection.Text = "Selection";
            this.labelSelection.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbSelectionForAll
            // 
            this.cbSelectionForAll.AutoSize = true;
            this.cbSelectionForAll.Checked = true;
            this.cbSelectionForAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSelectionForAll.Location = new System.Drawing.Point(3, 21);
            this.cbSelectionForAll.Name = "cbSelectionForAll";
            this.cbSelectionForAll.Size = new System.Drawing.Size(54, 17);
            this.cbSelectionForAll.TabIndex = 30;
            this.cbSelectionForAll.Text = "For all";
            this.cbSelectionForAll.UseVisualStyleBackColor = true;
            this.cbSelectionForAll.CheckedChanged += new System.EventHandler(this.cbSelectionForAll_CheckedChanged);
            // 
            // panelSignal
            // 
            this.panelSignal.Controls.Add(this.panel1);
            this.panelSignal.Controls.Add(this.cbTic);
            this.panelSignal.Controls.Add(this.cbFid);
            this.panelSignal.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSignal.Location = new System.Drawing.Point(0, 4);
            this.panelSignal.Name = "panelSignal";
            this.panelSignal.Size = new System.Drawing.Size(114, 40);
            this.panelSignal.TabIndex = 35;
            // 
            // cbTic
            // 
            this.cbTic.AutoSize = true;
            this.cbTic.Checked = true;
            this.cbTic.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTic.Location = new System.Drawing.Point(3, 1);
            this.cbTic.Name = "cbTic";
            this.cbTic.Size = new System.Drawing.Size(43, 17);
            this.cbTic.TabIndex = 35;
            this.cbTic.Text = "TIC";
            this.cbTic.UseVisualStyleBackColor = true;
            this.cbTic.CheckedChanged += new System.EventHandler(this.cbSignal_CheckedChanged);
            // 
            // cbFid
            // 
            this.cbFid.AutoSize = true;
            this.cbFid.Checked = true;
            this.cbFid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFid.Location = new System.Drawing.Point(3, 21);
            this.cbFid.Name = "cbFid";
            this.cbFid.Size = new System.Drawing.Size(43, 17);
            this.cbFid.TabIndex = 33;
            this.cbFid.Text = "FID";
            this.cbFid.UseVisualStyleBackColor = true;
            this.cbFid.CheckedChanged += new System.EventHandler(this.cbSignal_CheckedChanged);
            // 
            // labelLeftMouse
            // 
            this.labelLeftMouse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLeftMouse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLeftMouse.Location = new System.Drawing.Point(2, 235);
            this.labelLeftMouse.Name = "labelLeftMouse";
            this.labelLeftMouse.Size = new System.Drawing.Size(110, 17);
            this.labelLeftMouse.TabIndex = 34;
            this.labelLeftMouse.Text = "Left mouse";
            this.labelLeftMouse.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbxTool
            // 
            this.cbxTool.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxTool.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTool.FormattingEnabled = true;
            this.cbxTool.Location = new System.Drawing.Point(3, 11);
            this.cbxTool.Name = "cbxTool";
            this.cbxTool.Size = new System.Drawing.Size(111, 21);
            this.cbxTool.TabIndex = 38;
            this.cbxTool.SelectedIndexChanged += new System.EventHandler(this.cbxTool_SelectedIndexChanged);
            // 
            // panelToolColor
            // 
            this.panelToolColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelToolColor.Controls.Add(this.cbxTool);
            this.panelToolColor.Location = new System.Drawing.Point(0, 252);
            this.panelToolColor.Name = "panelToolColor";
            this.panelToolColor.Size = new System.Drawing.Size(114, 42);
            this.panelToolColor.TabIndex = 37;
            // 
            // panelSignalMain
            // 
            this.panelSignalMain.Controls.Add(this.panelSignal);
            this.panelSignalMain.Location = new System.Drawing.Point(0, 179);
            this.panelSignalMain.Name = "panelSignalMain";
            this.panelSignalMain.Size = new System.Drawing.Size(114, 44);
            this.panelSignalMain.TabIndex = 39;
            // 
            // btUndo
            // 
            this.btUndo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btUndo.Location = new System.Drawing.Point(3, 333);
            this.btUndo.Name = "btUndo";
            this.btUndo.Size = new System.Drawing.Size(111, 23);
            this.btUndo.TabIndex = 40;
            this.btUndo.Text = "Undo";
            this.btUndo.UseVisualStyleBackColor = true;
            this.btUndo.Click += new System.EventHandler(this.btUndo_Click);
            // 
            // cbOverlayReferenceSignal
            // 
            this.cbOverlayReferenceSignal.AutoSize = true;
            this.cbOverlayReferenceSignal.Checked = true;
            this.cbOverlayReferenceSignal.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOverlayReferenceSignal.Location = new System.Drawing.Point(3, 164);
            this.cbOverlayReferenceSignal.Name = "cbOverlayReferenceSignal";
            this.cbOverlayReferenceSignal.Size = new System.Drawing.Size(110, 17);
            this.cbOverlayReferenceSignal.TabIndex = 42;
            this.cbOverlayReferenceSignal.Text = "Overlay reference";
            this.cbOverlayReferenceSignal.UseVisualStyleBackColor = true;
            this.cbOverlayReferenceSignal.CheckedChanged += new System.EventHandler(this.cbOverlayReferenceSignal_CheckedChanged);
            // 
            // labelSignal
            // 
            this.labelSignal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSignal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSignal.Location = new System.Drawing.Point(1, 143);
            this.labelSignal.Name = "labelSignal";
            this.labelSignal.Size = new System.Drawing.Size(110, 17);
            this.labelSignal.TabIndex = 41;
            this.labelSignal.Text = "Signal";
            this.labelSignal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // plot
            // 
            this.plot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plot.Location = new System.Drawing.Point(0, 0);
            this.plot.Margin = new System.Windows.Forms.Padding(4);
            this.plot.Name = "plot";
            this.plot.Size = new System.Drawing.Size(294, 614);
            this.plot.TabIndex = 10;
            this.plot.VisiblePaneCount = 10;
            // 
            // labelLabel
            // 
            this.labelLabel.AutoSize = true;
            this.labelLabel.Location = new System.Drawing.Point(3, 76);
            this.labelLabel.Name = "labelLabel";
            this.labelLabel.Size = new System.Drawing.Size(57, 13);
            this.labelLabel.TabIndex = 46;
            this.labelLabel.Text = "Peak label";
            // 
            // cxPeakLabel
            // 
            this.cxPeakLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cxPeakLabel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cxPeakLabel.FormattingEnabled = true;
            this.cxPeakLabel.Location = new System.Drawing.Point(3, 111);
            this.cxPeakLabel.Name = "cxPeakLabel";
            this.cxPeakLabel.Size = new System.Drawing.Size(110, 21);
            this.cxPeakLabel.TabIndex = 45;
            this.cxPeakLabel.SelectedIndexChanged += new System.EventHandler(this.cxPeakLabel_SelectedIndexChanged);
            // 
            // labelLabelRotation
            // 
            this.labelLabelRotation.AutoSize = true;
            this.labelLabelRotation.Location = new System.Drawing.Point(3, 136);
            this.labelLabelRotation.Name = "labelLabelRotation";
            this.labelLabelRotation.Size = new System.Drawing.Size(47, 13);
            this.labelLabelRotation.TabIndex = 48;
            this.labelLabelRotation.Text = "Rotation";
            // 
            // cxPeakLabelRotation
            // 
            this.cxPeakLabelRotation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cxPeakLabelRotation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cxPeakLabelRotation.FormattingEnabled = true;
            this.cxPeakLabelRotation.Items.AddRange(new object[] {
            "0",
            "45",
            "90"});
            this.cxPeakLabelRotation.Location = new System.Drawing.Point(60, 133);
            this.cxPeakLabelRotation.Name = "cxPeakLabelRotation";
            this.cxPeakLabelRotation.Size = new System.Drawing.Size(54, 21);
            this.cxPeakLabelRotation.TabIndex = 47;
            this.cxPeakLabelRotation.SelectedIndexChanged += new System.EventHandler(this.cxPeakLabelRotation_SelectedIndexChanged);
            // 
            // cbPeakLabelName
            // 
            this.cbPeakLabelName.AutoSize = true;
            this.cbPeakLabelName.Checked = true;
            this.cbPeakLabelName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPeakLabelName.Location = new System.Drawing.Point(3, 93);
            this.cbPeakLabelName.Name = "cbPeakLabelName";
            this.cbPeakLabelName.Size = new System.Drawing.Size(54, 17);
            this.cbPeakLabelName.TabIndex = 49;
            this.cbPeakLabelName.Text = "Name";
            this.cbPeakLabelName.UseVisualStyleBackColor = true;
            this.cbPeakLabelName.CheckedChanged += new System.EventHandler(this.cbPeakLabelName_CheckedChanged);
            // 
            // btIntegration
            // 
            this.btIntegration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btIntegration.Location = new System.Drawing.Point(4, 360);
            this.btIntegration.Name = "btIntegration";
            this.btIntegration.Size = new System.Drawing.Size(110, 23);
            this.btIntegration.TabIndex = 50;
            this.btIntegration.Text = "Integration ...";
            this.btIntegration.UseVisualStyleBackColor = true;
            this.btIntegration.Click += new System.EventHandler(this.btIntegration_Click);
            // 
            // cbFidAlign
            // 
            this.cbFidAlign.AutoSize = true;
            this.cbFidAlign.Checked = true;
            this.cbFidAlign.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFidAlign.Location = new System.Drawing.Point(2, 3);
            this.cbFidAlign.Name = "cbFidAlign";
            this.cbFidAlign.Size = new System.Drawing.Size(49, 17);
            this.cbFidAlign.TabIndex = 38;
            this.cbFidAlign.Text = "Align";
            this.cbFidAlign.UseVisualStyleBackColor = true;
            this.cbFidAlign.CheckedChanged += new System.EventHandler(this.cbFidAlign_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.cbFidAlign);
            this.panel1.Location = new System.Drawing.Point(42, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(54, 19);
            this.panel1.TabIndex = 38;
            // 
            // cbAutoSearch
            // 
            this.cbAutoSearch.AutoSize = true;
            this.cbAutoSearch.Checked = true;
            this.cbAutoSearch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAutoSearch.Location = new System.Drawing.Point(3, 296);
            this.cbAutoSearch.Name = "cbAutoSearch";
            this.cbAutoSearch.Size = new System.Drawing.Size(83, 17);
            this.cbAutoSearch.TabIndex = 51;
            this.cbAutoSearch.Text = "Auto search";
            this.cbAutoSearch.UseVisualStyleBackColor = true;
            this.cbAutoSearch.CheckedChanged += new System.EventHandler(this.cbAutoSearch_CheckedChanged);
            // 
            // cbQuantNotFoundPeaks
            // 
            this.cbQuantNotFoundPeaks.AutoSize = true;
            this.cbQuantNotFoundPeaks.Checked = true;
            this.cbQuantNotFoundPeaks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbQuantNotFoundPeaks.Location = new System.Drawing.Point(3, 155);
            this.cbQuantNotFoundPeaks.Name = "cbQuantNotFoundPeaks";
            this.cbQuantNotFoundPeaks.Size = new System.Drawing.Size(109, 17);
            this.cbQuantNotFoundPeaks.TabIndex = 44;
            this.cbQuantNotFoundPeaks.Text = "MH Quant names";
            this.toolTip1.SetToolTip(this.cbQuantNotFoundPeaks, "MassHunter Quant Names from last save Quant Batch");
            this.cbQuantNotFoundPeaks.UseVisualStyleBackColor = true;
            this.cbQuantNotFoundPeaks.CheckedChanged += new System.EventHandler(this.cbQuantNotFoundPeaks_CheckedChanged);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.cbAutoLineup);
            this.panelButtons.Controls.Add(this.cbAutoSearch);
            this.panelButtons.Controls.Add(this.labelSignal);
            this.panelButtons.Controls.Add(this.btIntegration);
            this.panelButtons.Controls.Add(this.labelLeftMouse);
            this.panelButtons.Controls.Add(this.panelToolColor);
            this.panelButtons.Controls.Add(this.panelSignalMain);
            this.panelButtons.Controls.Add(this.btUndo);
            this.panelButtons.Controls.Add(this.cbOverlayReferenceSignal);
            this.panelButtons.Location = new System.Drawing.Point(123, 3);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(114, 390);
            this.panelButtons.TabIndex = 52;
            // 
            // panelAdditionalButtons
            // 
            this.panelAdditionalButtons.Controls.Add(this.cbShowNoiseRegions);
            this.panelAdditionalButtons.Controls.Add(this.cbReviewState);
            this.panelAdditionalButtons.Controls.Add(this.btCopyToClipboard);
            this.panelAdditionalButtons.Controls.Add(this.cbPeakLabelName);
            this.panelAdditionalButtons.Controls.Add(this.cbSelectionForAll);
            this.panelAdditionalButtons.Controls.Add(this.labelLabelRotation);
            this.panelAdditionalButtons.Controls.Add(this.btScrollLeft);
            this.panelAdditionalButtons.Controls.Add(this.cxPeakLabelRotation);
            this.panelAdditionalButtons.Controls.Add(this.btScrollRight);
            this.panelAdditionalButtons.Controls.Add(this.labelLabel);
            this.panelAdditionalButtons.Controls.Add(this.btZoomInStep);
            this.panelAdditionalButtons.Controls.Add(this.cxPeakLabel);
            this.panelAdditionalButtons.Controls.Add(this.btZoomOutStep);
            this.panelAdditionalButtons.Controls.Add(this.cbQuantNotFoundPeaks);
            this.panelAdditionalButtons.Controls.Add(this.btYZoom);
            this.panelAdditionalButtons.Controls.Add(this.labelSelection);
            this.panelAdditionalButtons.Controls.Add(this.cbAutoYZoom);
            this.panelAdditionalButtons.Controls.Add(this.btZoomOutAll);
            this.panelAdditionalButtons.Controls.Add(this.labelDisplay);
            this.panelAdditionalButtons.Controls.Add(this.labelZoomSection);
            this.panelAdditionalButtons.Controls.Add(this.labelDisplayCount);
            this.panelAdditionalButtons.Controls.Add(this.cbxVisiblePanesCount);
            this.panelAdditionalButtons.Location = new System.Drawing.Point(3, 3);
            this.panelAdditionalButtons.Name = "panelAdditionalButtons";
            this.panelAdditionalButtons.Size = new System.Drawing.Size(114, 313);
            this.panelAdditionalButtons.TabIndex = 53;
            // 
            // flowPanel
            // 
            this.flowPanel.Controls.Add(this.panelAdditionalButtons);
            this.flowPanel.Controls.Add(this.panelButtons);
            this.flowPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowPanel.Location = new System.Drawing.Point(294, 0);
            this.flowPanel.Name = "flowPanel";
            this.flowPanel.Size = new System.Drawing.Size(240, 614);
            this.flowPanel.TabIndex = 0;
            // 
            // cbAutoLineup
            // 
            this.cbAutoLineup.AutoSize = true;
            this.cbAutoLineup.Checked = true;
            this.cbAutoLineup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAutoLineup.Location = new System.Drawing.Point(3, 316);
            this.cbAutoLineup.Name = "cbAutoLineup";
            this.cbAutoLineup.Size = new System.Drawing.Size(79, 17);
            this.cbAutoLineup.TabIndex = 52;
            this.cbAutoLineup.Text = "Auto lineup";
            this.cbAutoLineup.UseVisualStyleBackColor = true;
            this.cbAutoLineup.CheckedChanged += new System.EventHandler(this.cbAutoLineup_CheckedChanged);
            // 
            // btCopyToClipboard
            // 
            this.btCopyToClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btCopyToClipboard.Location = new System.Drawing.Point(2, 211);
            this.btCopyToClipboard.Name = "btCopyToClipboard";
            this.btCopyToClipboard.Size = new System.Drawing.Size(109, 23);
            this.btCopyToClipboard.TabIndex = 50;
            this.btCopyToClipboard.Text = "Copy to clipboard";
            this.btCopyToClipboard.UseVisualStyleBackColor = true;
            this.btCopyToClipboard.Click += new System.EventHandler(this.btCopyToClipboard_Click);
            // 
            // cbReviewState
            // 
            this.cbReviewState.AutoSize = true;
            this.cbReviewState.Checked = true;
            this.cbReviewState.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbReviewState.Location = new System.Drawing.Point(3, 173);
            this.cbReviewState.Name = "cbReviewState";
            this.cbReviewState.Size = new System.Drawing.Size(88, 17);
            this.cbReviewState.TabIndex = 51;
            this.cbReviewState.Text = "Review state";
            this.cbReviewState.UseVisualStyleBackColor = true;
            this.cbReviewState.CheckedChanged += new System.EventHandler(this.cbReviewState_CheckedChanged);
            // 
            // cbShowNoiseRegions
            // 
            this.cbShowNoiseRegions.AutoSize = true;
            this.cbShowNoiseRegions.Location = new System.Drawing.Point(3, 190);
            this.cbShowNoiseRegions.Name = "cbShowNoiseRegions";
            this.cbShowNoiseRegions.Size = new System.Drawing.Size(90, 17);
            this.cbShowNoiseRegions.TabIndex = 52;
            this.cbShowNoiseRegions.Text = "Noise regions";
            this.cbShowNoiseRegions.UseVisualStyleBackColor = true;
            this.cbShowNoiseRegions.CheckedChanged += new System.EventHandler(this.cbShowNoiseRegions_CheckedChanged);
            // 
            // FormChromatogram
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 614);
            this.Controls.Add(this.plot);
            this.Controls.Add(this.flowPanel);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormChromatogram";
            this.Text = "Chromatogram";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormChromatogram_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormChromatogram_KeyDown);
            this.Resize += new System.EventHandler(this.FormChromatogram_Resize);
            this.panelSignal.ResumeLayout(false);
            this.panelSignal.PerformLayout();
            this.panelToolColor.ResumeLayout(false);
            this.panelSignalMain.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.panelAdditionalButtons.ResumeLayout(false);
            this.panelAdditionalButtons.PerformLayout();
            this.flowPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelZoomSection;
        private System.Windows.Forms.Button btZoomOutAll;
        private System.Windows.Forms.CheckBox cbAutoYZoom;
        private System.Windows.Forms.Button btYZoom;
        private RepeatButton btZoomOutStep;
        private RepeatButton btZoomInStep;
        private RepeatButton btScrollRight;
        private RepeatButton btScrollLeft;
        private System.Windows.Forms.ComboBox cbxVisiblePanesCount;
        private System.Windows.Forms.Label labelDisplay;
        private System.Windows.Forms.Label labelDisplayCount;
        private System.Windows.Forms.Label labelSelection;
        private System.Windows.Forms.CheckBox cbSelectionForAll;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panelSignal;
        private System.Windows.Forms.CheckBox cbTic;
        private System.Windows.Forms.CheckBox cbFid;
        private System.Windows.Forms.Label labelLeftMouse;
        private System.Windows.Forms.ComboBox cbxTool;
        private System.Windows.Forms.Panel panelToolColor;
        private System.Windows.Forms.Panel panelSignalMain;
        private System.Windows.Forms.Button btUndo;
        private System.Windows.Forms.CheckBox cbOverlayReferenceSignal;
        private System.Windows.Forms.Label labelSignal;
        private ChromControl plot;
        private System.Windows.Forms.Label labelLabel;
        private System.Windows.Forms.ComboBox cxPeakLabel;
        private System.Windows.Forms.Label labelLabelRotation;
        private System.Windows.Forms.ComboBox cxPeakLabelRotation;
        private System.Windows.Forms.CheckBox cbPeakLabelName;
        private System.Windows.Forms.Button btIntegration;
        private System.Windows.Forms.CheckBox cbFidAlign;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox cbAutoSearch;
        private System.Windows.Forms.CheckBox cbQuantNotFoundPeaks;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Panel panelAdditionalButtons;
        private System.Windows.Forms.FlowLayoutPanel flowPanel;
        private System.Windows.Forms.CheckBox cbAutoLineup;
        private System.Windows.Forms.Button btCopyToClipboard;
        private System.Windows.Forms.CheckBox cbReviewState;
        private System.Windows.Forms.CheckBox cbShowNoiseRegions;
    }
}
