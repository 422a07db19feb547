using UnknownProcessor.Grid;

namespace UnknownProcessor
{
    partial class FormHit
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TenTec.Windows.iGridLib.iGCellStyle headerCol0CellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle headerCol0ColHdrStyle;
        private TenTec.Windows.iGridLib.iGCellStyle headerCol1CellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle headerCol1ColHdrStyle;
        private TenTec.Windows.iGridLib.iGCellStyle headerCol2CellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle headerCol2ColHdrStyle;
        private TenTec.Windows.iGridLib.iGCellStyle iGrid1DefaultCellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle iGrid1DefaultColHdrStyle;
        private TenTec.Windows.iGridLib.iGCellStyle headerCol3CellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle headerCol3ColHdrStyle;
        private TenTec.Windows.iGridLib.iGCellStyle headerCol4CellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle headerCol4ColHdrStyle;
        private TenTec.Windows.iGridLib.iGCellStyle headerCol5CellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle headerCol5ColHdrStyle;
        private TenTec.Windows.iGridLib.iGCellStyle headerCol6CellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle headerCol6ColHdrStyle;
        private TenTec.Windows.iGridLib.iGCellStyle headerCol7CellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle headerCol7ColHdrStyle;
        private TenTec.Windows.iGridLib.iGCellStyle headerCol8CellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle headerCol8ColHdrStyle;
        private TenTec.Windows.iGridLib.iGCellStyle headerCol9CellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle headerCol9ColHdrStyle;
        private System.Windows.Forms.Timer timerSearch;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormHit));
            this.headerCol0CellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.headerCol0ColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle();
            this.headerCol1CellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.headerCol1ColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle();
            this.headerCol2CellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.headerCol2ColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle();
            this.headerCol3CellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.headerCol3ColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle();
            this.headerCol4CellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.headerCol4ColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle();
            this.headerCol5CellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.headerCol5ColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle();
            this.headerCol6CellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.headerCol6ColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle();
            this.headerCol7CellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.headerCol7ColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle();
            this.headerCol8CellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.headerCol8ColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle();
            this.headerCol9CellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.headerCol9ColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle();
            this.grid = new UnknownProcessor.Grid.Grid();
            this.grid1DefaultCellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.grid1DefaultColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle();
            this.iGrid1DefaultCellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.iGrid1DefaultColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle();
            this.timerSearch = new System.Windows.Forms.Timer(this.components);
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.plot = new UnknownProcessor.SpectrumPlot();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAcceptHit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteFromLibrary = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAddToLibrary = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.grid1RowTextColCellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btAddToLibrary = new System.Windows.Forms.Button();
            this.tbPeakColor = new System.Windows.Forms.TextBox();
            this.btSearch = new System.Windows.Forms.Button();
            this.cbFixedXScale = new System.Windows.Forms.CheckBox();
            this.btZoomout = new System.Windows.Forms.Button();
            this.nupXMax = new System.Windows.Forms.NumericUpDown();
            this.nupXMin = new System.Windows.Forms.NumericUpDown();
            this.btPrevPeak = new UnknownProcessor.RepeatButton();
            this.btNextPeak = new UnknownProcessor.RepeatButton();
            this.btAcceptAndSave = new System.Windows.Forms.Button();
            this.btAcceptAndNextPeak = new UnknownProcessor.RepeatButton();
            this.btApproveAndAcceptForLineupAndNextPeak = new UnknownProcessor.RepeatButton();
            this.labelReportStatus = new System.Windows.Forms.Label();
            this.btDeletePeak = new System.Windows.Forms.Button();
            this.pnReportStatus = new System.Windows.Forms.Panel();
            this.rbStatusHighlight = new System.Windows.Forms.RadioButton();
            this.rbStatusReport = new System.Windows.Forms.RadioButton();
            this.rbStatusExclude = new System.Windows.Forms.RadioButton();
            this.pnReviewStatus = new System.Windows.Forms.Panel();
            this.rbNone = new System.Windows.Forms.RadioButton();
            this.rbApproved = new System.Windows.Forms.RadioButton();
            this.rbFullyApproved = new System.Windows.Forms.RadioButton();
            this.rbTentative = new System.Windows.Forms.RadioButton();
            this.rbUnknown = new System.Windows.Forms.RadioButton();
            this.btUnknownAndNextPeak = new UnknownProcessor.RepeatButton();
            this.labelReviewStatus = new System.Windows.Forms.Label();
            this.btUnknownAndAcceptForLineupAndNextPeak = new UnknownProcessor.RepeatButton();
            this.btAcceptForLineup = new System.Windows.Forms.Button();
            this.btFullAndAcceptForLineupAndNextPeak = new UnknownProcessor.RepeatButton();
            this.btFullAndNextPeak = new UnknownProcessor.RepeatButton();
            this.cbSkipExcluded = new System.Windows.Forms.CheckBox();
            this.panelAdditionalButtons = new System.Windows.Forms.Panel();
            this.btTentativeAndAcceptForLineupAndNextPeak = new UnknownProcessor.RepeatButton();
            this.btTentativeAndNextPeak = new UnknownProcessor.RepeatButton();
            this.flowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.btNistSearch = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupXMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupXMin)).BeginInit();
            this.pnReportStatus.SuspendLayout();
            this.pnReviewStatus.SuspendLayout();
            this.panelAdditionalButtons.SuspendLayout();
            this.flowPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.BorderStyle = TenTec.Windows.iGridLib.iGBorderStyle.Flat;
            this.grid.DefaultCol.CellStyle = this.grid1DefaultCellStyle;
            this.grid.DefaultCol.ColHdrStyle = this.grid1DefaultColHdrStyle;
            this.grid.DisableOnSelectionChanged = false;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Header.Height = 16;
            this.grid.HighlightSelCells = false;
            this.grid.ImmediateRowResizing = false;
            this.grid.IsSingleRowHeader = false;
            this.grid.LayoutObject.Flags = ((TenTec.Windows.iGridLib.iGLayoutFlags)(118));
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.Name = "grid";
            this.grid.SelCellsBackColor = System.Drawing.Color.DodgerBlue;
            this.grid.SelCellsBackColorNoFocus = System.Drawing.Color.DodgerBlue;
            this.grid.SelCellsForeColor = System.Drawing.Color.Black;
            this.grid.SelCellsForeColorNoFocus = System.Drawing.Color.Black;
            this.grid.SelectionMode = TenTec.Windows.iGridLib.iGSelectionMode.MultiExtended;
            this.grid.Size = new System.Drawing.Size(659, 335);
            this.grid.TabIndex = 2;
            // 
            // timerSearch
            // 
            this.timerSearch.Tick += new System.EventHandler(this.timerSearch_Tick);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.plot);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.grid);
            this.splitContainer.Size = new System.Drawing.Size(659, 674);
            this.splitContainer.SplitterDistance = 335;
            this.splitContainer.TabIndex = 2;
            // 
            // plot
            // 
            this.plot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plot.IsEnableHPan = false;
            this.plot.IsEnableHZoom = false;
            this.plot.IsEnableVPan = false;
            this.plot.IsEnableVZoom = false;
            this.plot.IsEnableWheelZoom = false;
            this.plot.IsShowContextMenu = false;
            this.plot.Location = new System.Drawing.Point(0, 0);
            this.plot.Name = "plot";
            this.plot.ScrollGrace = 0;
            this.plot.ScrollMaxX = 0;
            this.plot.ScrollMaxY = 0;
            this.plot.ScrollMaxY2 = 0;
            this.plot.ScrollMinX = 0;
            this.plot.ScrollMinY = 0;
            this.plot.ScrollMinY2 = 0;
            this.plot.Size = new System.Drawing.Size(660, 335);
            this.plot.TabIndex = 2;
            this.plot.UseExtendedPrintDialog = true;
            this.plot.ZoomButtons = System.Windows.Forms.MouseButtons.Right;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAcceptHit,
            this.tsmiDeleteFromLibrary});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(173, 48);
            // 
            // tsmiAcceptHit
            // 
            this.tsmiAcceptHit.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.tsmiAcceptHit.Name = "tsmiAcceptHit";
            this.tsmiAcceptHit.Size = new System.Drawing.Size(172, 22);
            this.tsmiAcceptHit.Text = "Accept hit";
            this.tsmiAcceptHit.Click += new System.EventHandler(this.tsmiAcceptHit_Click);
            // 
            // tsmiDeleteFromLibrary
            // 
            this.tsmiDeleteFromLibrary.Name = "tsmiDeleteFromLibrary";
            this.tsmiDeleteFromLibrary.Size = new System.Drawing.Size(172, 22);
            this.tsmiDeleteFromLibrary.Text = "Delete from library";
            this.tsmiDeleteFromLibrary.Click += new System.EventHandler(this.tsmiDeleteFromLibrary_Click);
            // 
            // contextMenuAddToLibrary
            // 
            this.contextMenuAddToLibrary.Name = "contextMenu";
            this.contextMenuAddToLibrary.Size = new System.Drawing.Size(61, 4);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btNistSearch);
            this.panelButtons.Controls.Add(this.btAddToLibrary);
            this.panelButtons.Controls.Add(this.tbPeakColor);
            this.panelButtons.Controls.Add(this.btSearch);
            this.panelButtons.Controls.Add(this.cbFixedXScale);
            this.panelButtons.Controls.Add(this.btZoomout);
            this.panelButtons.Controls.Add(this.nupXMax);
            this.panelButtons.Controls.Add(this.nupXMin);
            this.panelButtons.Location = new System.Drawing.Point(117, 3);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(108, 302);
            this.panelButtons.TabIndex = 4;
            // 
            // btAddToLibrary
            // 
            this.btAddToLibrary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btAddToLibrary.Location = new System.Drawing.Point(2, 251);
            this.btAddToLibrary.Name = "btAddToLibrary";
            this.btAddToLibrary.Size = new System.Drawing.Size(104, 23);
            this.btAddToLibrary.TabIndex = 12;
            this.btAddToLibrary.Text = "Add to library";
            this.btAddToLibrary.UseVisualStyleBackColor = true;
            this.btAddToLibrary.Click += new System.EventHandler(this.btAddToLibrary_Click);
            // 
            // tbPeakColor
            // 
            this.tbPeakColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPeakColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbPeakColor.Location = new System.Drawing.Point(0, 143);
            this.tbPeakColor.Multiline = true;
            this.tbPeakColor.Name = "tbPeakColor";
            this.tbPeakColor.ReadOnly = true;
            this.tbPeakColor.Size = new System.Drawing.Size(108, 18);
            this.tbPeakColor.TabIndex = 11;
            this.tbPeakColor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbPeakColor.WordWrap = false;
            // 
            // btSearch
            // 
            this.btSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btSearch.Location = new System.Drawing.Point(2, 228);
            this.btSearch.Name = "btSearch";
            this.btSearch.Size = new System.Drawing.Size(104, 23);
            this.btSearch.TabIndex = 10;
            this.btSearch.Text = "Search";
            this.btSearch.UseVisualStyleBackColor = true;
            this.btSearch.Click += new System.EventHandler(this.btSearch_Click);
            // 
            // cbFixedXScale
            // 
            this.cbFixedXScale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbFixedXScale.Location = new System.Drawing.Point(3, 164);
            this.cbFixedXScale.Name = "cbFixedXScale";
            this.cbFixedXScale.Size = new System.Drawing.Size(102, 17);
            this.cbFixedXScale.TabIndex = 9;
            this.cbFixedXScale.Text = "Fixed X scale";
            this.cbFixedXScale.UseVisualStyleBackColor = true;
            this.cbFixedXScale.CheckedChanged += new System.EventHandler(this.cbFixedXScale_CheckedChanged);
            // 
            // btZoomout
            // 
            this.btZoomout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btZoomout.Location = new System.Drawing.Point(2, 205);
            this.btZoomout.Name = "btZoomout";
            this.btZoomout.Size = new System.Drawing.Size(104, 23);
            this.btZoomout.TabIndex = 8;
            this.btZoomout.Text = "Zoom out";
            this.btZoomout.UseVisualStyleBackColor = true;
            this.btZoomout.Click += new System.EventHandler(this.btZoomout_Click);
            // 
            // nupXMax
            // 
            this.nupXMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nupXMax.Location = new System.Drawing.Point(55, 183);
            this.nupXMax.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nupXMax.Name = "nupXMax";
            this.nupXMax.Size = new System.Drawing.Size(50, 20);
            this.nupXMax.TabIndex = 7;
            this.nupXMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // nupXMin
            // 
            this.nupXMin.Location = new System.Drawing.Point(3, 183);
            this.nupXMin.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nupXMin.Name = "nupXMin";
            this.nupXMin.Size = new System.Drawing.Size(50, 20);
            this.nupXMin.TabIndex = 6;
            this.nupXMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btPrevPeak
            // 
            this.btPrevPeak.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btPrevPeak.Location = new System.Drawing.Point(3, 244);
            this.btPrevPeak.Name = "btPrevPeak";
            this.btPrevPeak.Size = new System.Drawing.Size(52, 23);
            this.btPrevPeak.TabIndex = 0;
            this.btPrevPeak.Text = "Prev";
            this.btPrevPeak.UseVisualStyleBackColor = true;
            this.btPrevPeak.Click += new System.EventHandler(this.btPrevPeak_Click);
            // 
            // btNextPeak
            // 
            this.btNextPeak.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btNextPeak.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btNextPeak.Location = new System.Drawing.Point(54, 244);
            this.btNextPeak.Name = "btNextPeak";
            this.btNextPeak.Size = new System.Drawing.Size(52, 23);
            this.btNextPeak.TabIndex = 1;
            this.btNextPeak.Text = "Next peak";
            this.btNextPeak.UseVisualStyleBackColor = true;
            this.btNextPeak.Click += new System.EventHandler(this.btNextPeak_Click);
            // 
            // btAcceptAndSave
            // 
            this.btAcceptAndSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btAcceptAndSave.Location = new System.Drawing.Point(3, 175);
            this.btAcceptAndSave.Name = "btAcceptAndSave";
            this.btAcceptAndSave.Size = new System.Drawing.Size(103, 23);
            this.btAcceptAndSave.TabIndex = 6;
            this.btAcceptAndSave.Text = "Accept";
            this.btAcceptAndSave.UseVisualStyleBackColor = true;
            this.btAcceptAndSave.Click += new System.EventHandler(this.btAcceptHitAndSave_Click);
            // 
            // btAcceptAndNextPeak
            // 
            this.btAcceptAndNextPeak.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btAcceptAndNextPeak.Location = new System.Drawing.Point(3, 267);
            this.btAcceptAndNextPeak.Name = "btAcceptAndNextPeak";
            this.btAcceptAndNextPeak.Size = new System.Drawing.Size(52, 35);
            this.btAcceptAndNextPeak.TabIndex = 8;
            this.btAcceptAndNextPeak.Text = "Appr >";
            this.btAcceptAndNextPeak.UseVisualStyleBackColor = true;
            this.btAcceptAndNextPeak.Click += new System.EventHandler(this.btApproveAndNextPeak_Click);
            // 
            // btApproveAndAcceptForLineupAndNextPeak
            // 
            this.btApproveAndAcceptForLineupAndNextPeak.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btApproveAndAcceptForLineupAndNextPeak.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btApproveAndAcceptForLineupAndNextPeak.Location = new System.Drawing.Point(54, 267);
            this.btApproveAndAcceptForLineupAndNextPeak.Name = "btApproveAndAcceptForLineupAndNextPeak";
            this.btApproveAndAcceptForLineupAndNextPeak.Size = new System.Drawing.Size(52, 35);
            this.btApproveAndAcceptForLineupAndNextPeak.TabIndex = 7;
            this.btApproveAndAcceptForLineupAndNextPeak.Text = "Appr > Lineup";
            this.btApproveAndAcceptForLineupAndNextPeak.UseVisualStyleBackColor = true;
            this.btApproveAndAcceptForLineupAndNextPeak.Click += new System.EventHandler(this.btApproveAndAcceptForLineupAndNextPeak_Click);
            // 
            // labelReportStatus
            // 
            this.labelReportStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelReportStatus.Location = new System.Drawing.Point(4, 4);
            this.labelReportStatus.Name = "labelReportStatus";
            this.labelReportStatus.Size = new System.Drawing.Size(100, 13);
            this.labelReportStatus.TabIndex = 10;
            this.labelReportStatus.Text = "Report Status";
            // 
            // btDeletePeak
            // 
            this.btDeletePeak.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btDeletePeak.Location = new System.Drawing.Point(3, 221);
            this.btDeletePeak.Name = "btDeletePeak";
            this.btDeletePeak.Size = new System.Drawing.Size(103, 23);
            this.btDeletePeak.TabIndex = 15;
            this.btDeletePeak.Text = "Delete peak";
            this.btDeletePeak.UseVisualStyleBackColor = true;
            this.btDeletePeak.Click += new System.EventHandler(this.btDeletePeak_Click);
            // 
            // pnReportStatus
            // 
            this.pnReportStatus.Controls.Add(this.rbStatusHighlight);
            this.pnReportStatus.Controls.Add(this.rbStatusReport);
            this.pnReportStatus.Controls.Add(this.rbStatusExclude);
            this.pnReportStatus.Location = new System.Drawing.Point(2, 20);
            this.pnReportStatus.Name = "pnReportStatus";
            this.pnReportStatus.Size = new System.Drawing.Size(106, 68);
            this.pnReportStatus.TabIndex = 16;
            // 
            // rbStatusHighlight
            // 
            this.rbStatusHighlight.Location = new System.Drawing.Point(3, 43);
            this.rbStatusHighlight.Name = "rbStatusHighlight";
            this.rbStatusHighlight.Size = new System.Drawing.Size(100, 17);
            this.rbStatusHighlight.TabIndex = 16;
            this.rbStatusHighlight.TabStop = true;
            this.rbStatusHighlight.Text = "Highlight";
            this.rbStatusHighlight.UseVisualStyleBackColor = true;
            // 
            // rbStatusReport
            // 
            this.rbStatusReport.Location = new System.Drawing.Point(3, 23);
            this.rbStatusReport.Name = "rbStatusReport";
            this.rbStatusReport.Size = new System.Drawing.Size(100, 17);
            this.rbStatusReport.TabIndex = 15;
            this.rbStatusReport.TabStop = true;
            this.rbStatusReport.Text = "Report";
            this.rbStatusReport.UseVisualStyleBackColor = true;
            // 
            // rbStatusExclude
            // 
            this.rbStatusExclude.Location = new System.Drawing.Point(3, 3);
            this.rbStatusExclude.Name = "rbStatusExclude";
            this.rbStatusExclude.Size = new System.Drawing.Size(100, 17);
            this.rbStatusExclude.TabIndex = 14;
            this.rbStatusExclude.TabStop = true;
            this.rbStatusExclude.Text = "Exclude";
            this.rbStatusExclude.UseVisualStyleBackColor = true;
            // 
            // pnReviewStatus
            // 
            this.pnReviewStatus.Controls.Add(this.rbNone);
            this.pnReviewStatus.Controls.Add(this.rbApproved);
            this.pnReviewStatus.Controls.Add(this.rbFullyApproved);
            this.pnReviewStatus.Controls.Add(this.rbTentative);
            this.pnReviewStatus.Controls.Add(this.rbUnknown);
            this.pnReviewStatus.Location = new System.Drawing.Point(2, 107);
            this.pnReviewStatus.Name = "pnReviewStatus";
            this.pnReviewStatus.Size = new System.Drawing.Size(106, 68);
            this.pnReviewStatus.TabIndex = 17;
            // 
            // rbNone
            // 
            this.rbNone.AutoSize = true;
            this.rbNone.Location = new System.Drawing.Point(3, 3);
            this.rbNone.Name = "rbNone";
            this.rbNone.Size = new System.Drawing.Size(51, 17);
            this.rbNone.TabIndex = 0;
            this.rbNone.TabStop = true;
            this.rbNone.Text = "None";
            this.rbNone.UseVisualStyleBackColor = true;
            // 
            // rbApproved
            // 
            this.rbApproved.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbApproved.AutoSize = true;
            this.rbApproved.Location = new System.Drawing.Point(58, 23);
            this.rbApproved.Name = "rbApproved";
            this.rbApproved.Size = new System.Drawing.Size(47, 17);
            this.rbApproved.TabIndex = 3;
            this.rbApproved.TabStop = true;
            this.rbApproved.Text = "Appr";
            this.rbApproved.UseVisualStyleBackColor = true;
            // 
            // rbFullyApproved
            // 
            this.rbFullyApproved.AutoSize = true;
            this.rbFullyApproved.Location = new System.Drawing.Point(3, 45);
            this.rbFullyApproved.Name = "rbFullyApproved";
            this.rbFullyApproved.Size = new System.Drawing.Size(41, 17);
            this.rbFullyApproved.TabIndex = 4;
            this.rbFullyApproved.TabStop = true;
            this.rbFullyApproved.Text = "Full";
            this.rbFullyApproved.UseVisualStyleBackColor = true;
            // 
            // rbTentative
            // 
            this.rbTentative.AutoSize = true;
            this.rbTentative.Location = new System.Drawing.Point(3, 23);
            this.rbTentative.Name = "rbTentative";
            this.rbTentative.Size = new System.Drawing.Size(47, 17);
            this.rbTentative.TabIndex = 2;
            this.rbTentative.TabStop = true;
            this.rbTentative.Text = "Tent";
            this.rbTentative.UseVisualStyleBackColor = true;
            // 
            // rbUnknown
            // 
            this.rbUnknown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbUnknown.AutoSize = true;
            this.rbUnknown.Location = new System.Drawing.Point(58, 3);
            this.rbUnknown.Name = "rbUnknown";
            this.rbUnknown.Size = new System.Drawing.Size(45, 17);
            this.rbUnknown.TabIndex = 1;
            this.rbUnknown.TabStop = true;
            this.rbUnknown.Text = "Unk";
            this.rbUnknown.UseVisualStyleBackColor = true;
            // 
            // btUnknownAndNextPeak
            // 
            this.btUnknownAndNextPeak.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btUnknownAndNextPeak.Location = new System.Drawing.Point(3, 337);
            this.btUnknownAndNextPeak.Name = "btUnknownAndNextPeak";
            this.btUnknownAndNextPeak.Size = new System.Drawing.Size(52, 35);
            this.btUnknownAndNextPeak.TabIndex = 20;
            this.btUnknownAndNextPeak.Text = "Unk >";
            this.btUnknownAndNextPeak.UseVisualStyleBackColor = true;
            this.btUnknownAndNextPeak.Click += new System.EventHandler(this.btUnknownAndNextPeak_Click);
            // 
            // labelReviewStatus
            // 
            this.labelReviewStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelReviewStatus.Location = new System.Drawing.Point(4, 91);
            this.labelReviewStatus.Name = "labelReviewStatus";
            this.labelReviewStatus.Size = new System.Drawing.Size(100, 13);
            this.labelReviewStatus.TabIndex = 18;
            this.labelReviewStatus.Text = "Review status";
            // 
            // btUnknownAndAcceptForLineupAndNextPeak
            // 
            this.btUnknownAndAcceptForLineupAndNextPeak.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btUnknownAndAcceptForLineupAndNextPeak.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btUnknownAndAcceptForLineupAndNextPeak.Location = new System.Drawing.Point(54, 337);
            this.btUnknownAndAcceptForLineupAndNextPeak.Name = "btUnknownAndAcceptForLineupAndNextPeak";
            this.btUnknownAndAcceptForLineupAndNextPeak.Size = new System.Drawing.Size(52, 35);
            this.btUnknownAndAcceptForLineupAndNextPeak.TabIndex = 19;
            this.btUnknownAndAcceptForLineupAndNextPeak.Text = "Unk > Lineup";
            this.btUnknownAndAcceptForLineupAndNextPeak.UseVisualStyleBackColor = true;
            this.btUnknownAndAcceptForLineupAndNextPeak.Click += new System.EventHandler(this.btUnknownAndAcceptForLineupAndNextPeak_Click);
            // 
            // btAcceptForLineup
            // 
            this.btAcceptForLineup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btAcceptForLineup.Location = new System.Drawing.Point(3, 198);
            this.btAcceptForLineup.Name = "btAcceptForLineup";
            this.btAcceptForLineup.Size = new System.Drawing.Size(103, 23);
            this.btAcceptForLineup.TabIndex = 21;
            this.btAcceptForLineup.Text = "Accept for lineup";
            this.btAcceptForLineup.UseVisualStyleBackColor = true;
            this.btAcceptForLineup.Click += new System.EventHandler(this.btAcceptForLineup_Click);
            // 
            // btFullAndAcceptForLineupAndNextPeak
            // 
            this.btFullAndAcceptForLineupAndNextPeak.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btFullAndAcceptForLineupAndNextPeak.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btFullAndAcceptForLineupAndNextPeak.Location = new System.Drawing.Point(54, 302);
            this.btFullAndAcceptForLineupAndNextPeak.Name = "btFullAndAcceptForLineupAndNextPeak";
            this.btFullAndAcceptForLineupAndNextPeak.Size = new System.Drawing.Size(52, 35);
            this.btFullAndAcceptForLineupAndNextPeak.TabIndex = 22;
            this.btFullAndAcceptForLineupAndNextPeak.Text = "Full > Lineup";
            this.btFullAndAcceptForLineupAndNextPeak.UseVisualStyleBackColor = true;
            this.btFullAndAcceptForLineupAndNextPeak.Click += new System.EventHandler(this.btFullAndAcceptForLineupAndNextPeak_Click);
            // 
            // btFullAndNextPeak
            // 
            this.btFullAndNextPeak.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btFullAndNextPeak.Location = new System.Drawing.Point(3, 302);
            this.btFullAndNextPeak.Name = "btFullAndNextPeak";
            this.btFullAndNextPeak.Size = new System.Drawing.Size(52, 35);
            this.btFullAndNextPeak.TabIndex = 23;
            this.btFullAndNextPeak.Text = "Full >";
            this.btFullAndNextPeak.UseVisualStyleBackColor = true;
            this.btFullAndNextPeak.Click += new System.EventHandler(this.btFullAndNextPeak_Click);
            // 
            // cbSkipExcluded
            // 
            this.cbSkipExcluded.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSkipExcluded.Location = new System.Drawing.Point(5, 410);
            this.cbSkipExcluded.Name = "cbSkipExcluded";
            this.cbSkipExcluded.Size = new System.Drawing.Size(102, 17);
            this.cbSkipExcluded.TabIndex = 24;
            this.cbSkipExcluded.Text = "Skip excluded";
            this.cbSkipExcluded.UseVisualStyleBackColor = true;
            // 
            // panelAdditionalButtons
            // 
            this.panelAdditionalButtons.Controls.Add(this.btTentativeAndAcceptForLineupAndNextPeak);
            this.panelAdditionalButtons.Controls.Add(this.btTentativeAndNextPeak);
            this.panelAdditionalButtons.Controls.Add(this.cbSkipExcluded);
            this.panelAdditionalButtons.Controls.Add(this.btFullAndNextPeak);
            this.panelAdditionalButtons.Controls.Add(this.btFullAndAcceptForLineupAndNextPeak);
            this.panelAdditionalButtons.Controls.Add(this.btAcceptForLineup);
            this.panelAdditionalButtons.Controls.Add(this.btUnknownAndAcceptForLineupAndNextPeak);
            this.panelAdditionalButtons.Controls.Add(this.labelReviewStatus);
            this.panelAdditionalButtons.Controls.Add(this.btUnknownAndNextPeak);
            this.panelAdditionalButtons.Controls.Add(this.pnReviewStatus);
            this.panelAdditionalButtons.Controls.Add(this.pnReportStatus);
            this.panelAdditionalButtons.Controls.Add(this.btDeletePeak);
            this.panelAdditionalButtons.Controls.Add(this.labelReportStatus);
            this.panelAdditionalButtons.Controls.Add(this.btApproveAndAcceptForLineupAndNextPeak);
            this.panelAdditionalButtons.Controls.Add(this.btAcceptAndNextPeak);
            this.panelAdditionalButtons.Controls.Add(this.btAcceptAndSave);
            this.panelAdditionalButtons.Controls.Add(this.btNextPeak);
            this.panelAdditionalButtons.Controls.Add(this.btPrevPeak);
            this.panelAdditionalButtons.Location = new System.Drawing.Point(3, 3);
            this.panelAdditionalButtons.Name = "panelAdditionalButtons";
            this.panelAdditionalButtons.Size = new System.Drawing.Size(108, 430);
            this.panelAdditionalButtons.TabIndex = 2;
            // 
            // btTentativeAndAcceptForLineupAndNextPeak
            // 
            this.btTentativeAndAcceptForLineupAndNextPeak.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btTentativeAndAcceptForLineupAndNextPeak.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btTentativeAndAcceptForLineupAndNextPeak.Location = new System.Drawing.Point(54, 372);
            this.btTentativeAndAcceptForLineupAndNextPeak.Name = "btTentativeAndAcceptForLineupAndNextPeak";
            this.btTentativeAndAcceptForLineupAndNextPeak.Size = new System.Drawing.Size(52, 35);
            this.btTentativeAndAcceptForLineupAndNextPeak.TabIndex = 25;
            this.btTentativeAndAcceptForLineupAndNextPeak.Text = "Tent > Lineup";
            this.btTentativeAndAcceptForLineupAndNextPeak.UseVisualStyleBackColor = true;
            this.btTentativeAndAcceptForLineupAndNextPeak.Click += new System.EventHandler(this.btTentativeAndAcceptForLineupAndNextPeak_Click);
            // 
            // btTentativeAndNextPeak
            // 
            this.btTentativeAndNextPeak.Interval = System.TimeSpan.Parse("00:00:00.1000000");
            this.btTentativeAndNextPeak.Location = new System.Drawing.Point(3, 372);
            this.btTentativeAndNextPeak.Name = "btTentativeAndNextPeak";
            this.btTentativeAndNextPeak.Size = new System.Drawing.Size(52, 35);
            this.btTentativeAndNextPeak.TabIndex = 26;
            this.btTentativeAndNextPeak.Text = "Tent >";
            this.btTentativeAndNextPeak.UseVisualStyleBackColor = true;
            this.btTentativeAndNextPeak.Click += new System.EventHandler(this.btTentativeAndNextPeak_Click);
            // 
            // flowPanel
            // 
            this.flowPanel.Controls.Add(this.panelAdditionalButtons);
            this.flowPanel.Controls.Add(this.panelButtons);
            this.flowPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowPanel.Location = new System.Drawing.Point(659, 0);
            this.flowPanel.Name = "flowPanel";
            this.flowPanel.Size = new System.Drawing.Size(229, 674);
            this.flowPanel.TabIndex = 8;
            // 
            // btNistSearch
            // 
            this.btNistSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btNistSearch.Location = new System.Drawing.Point(2, 274);
            this.btNistSearch.Name = "btNistSearch";
            this.btNistSearch.Size = new System.Drawing.Size(104, 23);
            this.btNistSearch.TabIndex = 13;
            this.btNistSearch.Text = "NIST Search";
            this.btNistSearch.UseVisualStyleBackColor = true;
            this.btNistSearch.Click += new System.EventHandler(this.btNistSearch_Click);
            // 
            // FormHit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(888, 674);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.flowPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormHit";
            this.Text = "Peak review";
            this.ResizeEnd += new System.EventHandler(this.FormHit_ResizeEnd);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.contextMenu.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupXMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupXMin)).EndInit();
            this.pnReportStatus.ResumeLayout(false);
            this.pnReviewStatus.ResumeLayout(false);
            this.pnReviewStatus.PerformLayout();
            this.panelAdditionalButtons.ResumeLayout(false);
            this.flowPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private TenTec.Windows.iGridLib.iGCellStyle grid1DefaultCellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle grid1DefaultColHdrStyle;
        private TenTec.Windows.iGridLib.iGCellStyle grid1RowTextColCellStyle;
        private Grid.Grid grid;
        private SpectrumPlot plot;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button btAddToLibrary;
        private System.Windows.Forms.TextBox tbPeakColor;
        private System.Windows.Forms.Button btSearch;
        private System.Windows.Forms.CheckBox cbFixedXScale;
        private System.Windows.Forms.Button btZoomout;
        private System.Windows.Forms.NumericUpDown nupXMax;
        private System.Windows.Forms.NumericUpDown nupXMin;
        private System.Windows.Forms.Panel panelAdditionalButtons;
        private System.Windows.Forms.CheckBox cbSkipExcluded;
        private RepeatButton btFullAndNextPeak;
        private RepeatButton btFullAndAcceptForLineupAndNextPeak;
        private System.Windows.Forms.Button btAcceptForLineup;
        private RepeatButton btUnknownAndAcceptForLineupAndNextPeak;
        private System.Windows.Forms.Label labelReviewStatus;
        private RepeatButton btUnknownAndNextPeak;
        private System.Windows.Forms.Panel pnReviewStatus;
        private System.Windows.Forms.RadioButton rbNone;
        private System.Windows.Forms.RadioButton rbApproved;
        private System.Windows.Forms.RadioButton rbFullyApproved;
        private System.Windows.Forms.RadioButton rbTentative;
        private System.Windows.Forms.RadioButton rbUnknown;
        private System.Windows.Forms.Panel pnReportStatus;
        private System.Windows.Forms.RadioButton rbStatusHighlight;
        private System.Windows.Forms.RadioButton rbStatusReport;
        private System.Windows.Forms.RadioButton rbStatusExclude;
        private System.Windows.Forms.Button btDeletePeak;
        private System.Windows.Forms.Label labelReportStatus;
        private RepeatButton btApproveAndAcceptForLineupAndNextPeak;
        private RepeatButton btAcceptAndNextPeak;
        private System.Windows.Forms.Button btAcceptAndSave;
        private RepeatButton btNextPeak;
        private RepeatButton btPrevPeak;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.FlowLayoutPanel flowPanel;
        private RepeatButton btTentativeAndAcceptForLineupAndNextPeak;
        private RepeatButton btTentativeAndNextPeak;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmiAcceptHit;
        private System.Windows.Forms.ContextMenuStrip contextMenuAddToLibrary;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeleteFromLibrary;
        private System.Windows.Forms.Button btNistSearch;
    }
}
