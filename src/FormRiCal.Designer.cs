using TenTec.Windows.iGridLib;
using UnknownProcessor.Grid;

namespace UnknownProcessor
{
    public partial class FormRiCal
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRiCal));
            this.pnButtons = new System.Windows.Forms.Panel();
            this.btSaveToMethod = new System.Windows.Forms.Button();
            this.btReloadFromMethod = new System.Windows.Forms.Button();
            this.btSaveToSelectedSamples = new System.Windows.Forms.Button();
            this.nupRtWindow = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.btCalibrateWithSampleRt = new System.Windows.Forms.Button();
            this.btImportFromSample = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.btLoadFromCurrentSample = new System.Windows.Forms.Button();
            this.btDeleteRow = new System.Windows.Forms.Button();
            this.btAddRow = new System.Windows.Forms.Button();
            this.timerUpdatePlot = new System.Windows.Forms.Timer(this.components);
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.grid = new Grid.Grid();
            this.grid1DefaultCellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.grid1DefaultColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle();
            this.plot = new UnknownProcessor.RiCalPlot();
            this.grid1RowTextColCellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.pnButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupRtWindow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // pnButtons
            // 
            this.pnButtons.Controls.Add(this.btSaveToMethod);
            this.pnButtons.Controls.Add(this.btReloadFromMethod);
            this.pnButtons.Controls.Add(this.btSaveToSelectedSamples);
            this.pnButtons.Controls.Add(this.nupRtWindow);
            this.pnButtons.Controls.Add(this.label1);
            this.pnButtons.Controls.Add(this.btCalibrateWithSampleRt);
            this.pnButtons.Controls.Add(this.btImportFromSample);
            this.pnButtons.Controls.Add(this.btClose);
            this.pnButtons.Controls.Add(this.btLoadFromCurrentSample);
            this.pnButtons.Controls.Add(this.btDeleteRow);
            this.pnButtons.Controls.Add(this.btAddRow);
            this.pnButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnButtons.Location = new System.Drawing.Point(924, 0);
            this.pnButtons.Name = "pnButtons";
            this.pnButtons.Size = new System.Drawing.Size(103, 479);
            this.pnButtons.TabIndex = 2;
            // 
            // btSaveToMethod
            // 
            this.btSaveToMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btSaveToMethod.Location = new System.Drawing.Point(3, 101);
            this.btSaveToMethod.Name = "btSaveToMethod";
            this.btSaveToMethod.Size = new System.Drawing.Size(97, 38);
            this.btSaveToMethod.TabIndex = 12;
            this.btSaveToMethod.Text = "Save to current method";
            this.btSaveToMethod.UseVisualStyleBackColor = true;
            this.btSaveToMethod.Click += new System.EventHandler(this.btSaveToMethod_Click);
            // 
            // btReloadFromMethod
            // 
            this.btReloadFromMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btReloadFromMethod.Location = new System.Drawing.Point(3, 61);
            this.btReloadFromMethod.Name = "btReloadFromMethod";
            this.btReloadFromMethod.Size = new System.Drawing.Size(97, 38);
            this.btReloadFromMethod.TabIndex = 11;
            this.btReloadFromMethod.Text = "Reload from current method";
            this.btReloadFromMethod.UseVisualStyleBackColor = true;
            this.btReloadFromMethod.Click += new System.EventHandler(this.btReloadFromMethod_Click);
            // 
            // btSaveToSelectedSamples
            // 
            this.btSaveToSelectedSamples.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btSaveToSelectedSamples.Location = new System.Drawing.Point(3, 201);
            this.btSaveToSelectedSamples.Name = "btSaveToSelectedSamples";
            this.btSaveToSelectedSamples.Size = new System.Drawing.Size(97, 38);
            this.btSaveToSelectedSamples.TabIndex = 9;
            this.btSaveToSelectedSamples.Text = "Save to selected samples";
            this.btSaveToSelectedSamples.UseVisualStyleBackColor = true;
            this.btSaveToSelectedSamples.Click += new System.EventHandler(this.btSaveToSelectedSamples_Click);
            // 
            // nupRtWindow
            // 
            this.nupRtWindow.DecimalPlaces = 1;
            this.nupRtWindow.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nupRtWindow.Location = new System.Drawing.Point(3, 337);
            this.nupRtWindow.Name = "nupRtWindow";
            this.nupRtWindow.Size = new System.Drawing.Size(97, 20);
            this.nupRtWindow.TabIndex = 8;
            this.nupRtWindow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nupRtWindow.Value = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.nupRtWindow.ValueChanged += new System.EventHandler(this.nupRtWindow_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 321);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "RT window";
            // 
            // btCalibrateWithSampleRt
            // 
            this.btCalibrateWithSampleRt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btCalibrateWithSampleRt.Location = new System.Drawing.Point(3, 360);
            this.btCalibrateWithSampleRt.Name = "btCalibrateWithSampleRt";
            this.btCalibrateWithSampleRt.Size = new System.Drawing.Size(97, 50);
            this.btCalibrateWithSampleRt.TabIndex = 6;
            this.btCalibrateWithSampleRt.Text = "Calibrate with RTs from current sample";
            this.btCalibrateWithSampleRt.UseVisualStyleBackColor = true;
            this.btCalibrateWithSampleRt.Click += new System.EventHandler(this.btCalibrateWithSampleRt_Click);
            // 
            // btImportFromSample
            // 
            this.btImportFromSample.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btImportFromSample.Location = new System.Drawing.Point(3, 268);
            this.btImportFromSample.Name = "btImportFromSample";
            this.btImportFromSample.Size = new System.Drawing.Size(97, 50);
            this.btImportFromSample.TabIndex = 5;
            this.btImportFromSample.Text = "Import all peaks from current sample";
            this.btImportFromSample.UseVisualStyleBackColor = true;
            this.btImportFromSample.Click += new System.EventHandler(this.btImportFromSample_Click);
            // 
            // btClose
            // 
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btClose.Location = new System.Drawing.Point(3, 453);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(97, 23);
            this.btClose.TabIndex = 4;
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // btLoadFromCurrentSample
            // 
            this.btLoadFromCurrentSample.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btLoadFromCurrentSample.Location = new System.Drawing.Point(3, 161);
            this.btLoadFromCurrentSample.Name = "btLoadFromCurrentSample";
            this.btLoadFromCurrentSample.Size = new System.Drawing.Size(97, 38);
            this.btLoadFromCurrentSample.TabIndex = 3;
            this.btLoadFromCurrentSample.Text = "Load from current sample";
            this.btLoadFromCurrentSample.UseVisualStyleBackColor = true;
            this.btLoadFromCurrentSample.Click += new System.EventHandler(this.btLoadFromCurrentSample_Click);
            // 
            // btDeleteRow
            // 
            this.btDeleteRow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btDeleteRow.Location = new System.Drawing.Point(3, 32);
            this.btDeleteRow.Name = "btDeleteRow";
            this.btDeleteRow.Size = new System.Drawing.Size(97, 23);
            this.btDeleteRow.TabIndex = 1;
            this.btDeleteRow.Text = "Delete row";
            this.btDeleteRow.UseVisualStyleBackColor = true;
            this.btDeleteRow.Click += new System.EventHandler(this.btDeleteRow_Click);
            // 
            // btAddRow
            // 
            this.btAddRow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btAddRow.Location = new System.Drawing.Point(3, 3);
            this.btAddRow.Name = "btAddRow";
            this.btAddRow.Size = new System.Drawing.Size(97, 23);
            this.btAddRow.TabIndex = 0;
            this.btAddRow.Text = "Add row";
            this.btAddRow.UseVisualStyleBackColor = true;
            this.btAddRow.Click += new System.EventHandler(this.btAddRow_Click);
            // 
            // timerUpdatePlot
            // 
            this.timerUpdatePlot.Tick += new System.EventHandler(this.timerUpdatePlot_Tick);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.grid);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.plot);
            this.splitContainer.Size = new System.Drawing.Size(924, 479);
            this.splitContainer.SplitterDistance = 434;
            this.splitContainer.TabIndex = 5;
            // 
            // grid
            // 
            this.grid.BorderStyle = TenTec.Windows.iGridLib.iGBorderStyle.Thick;
            this.grid.DefaultCol.CellStyle = this.grid1DefaultCellStyle;
            this.grid.DefaultCol.ColHdrStyle = this.grid1DefaultColHdrStyle;
            this.grid.DisableOnSelectionChanged = false;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Header.Height = 16;
            this.grid.HighlightSelCells = false;
            this.grid.ImmediateRowResizing = false;
            this.grid.IsSingleRowHeader = false;
            this.grid.LayoutObject.Flags = ((TenTec.Windows.iGridLib.iGLayoutFlags)((((TenTec.Windows.iGridLib.iGLayoutFlags.HeaderAutoFit | TenTec.Windows.iGridLib.iGLayoutFlags.RowNoNewAutoFit) 
            | TenTec.Windows.iGridLib.iGLayoutFlags.RowAutoFit) 
            | TenTec.Windows.iGridLib.iGLayoutFlags.ColNoNewAutoFit)));
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.Name = "grid";
            this.grid.SelCellsBackColor = System.Drawing.Color.DodgerBlue;
            this.grid.SelCellsBackColorNoFocus = System.Drawing.Color.DodgerBlue;
            this.grid.SelCellsForeColor = System.Drawing.Color.Black;
            this.grid.SelCellsForeColorNoFocus = System.Drawing.Color.Black;
            this.grid.SelectionMode = TenTec.Windows.iGridLib.iGSelectionMode.MultiSelectFree;
            this.grid.Size = new System.Drawing.Size(434, 479);
            this.grid.TabIndex = 0;
            // 
            // grid1DefaultCellStyle
            // 
            this.grid1DefaultCellStyle.Trimming = System.Drawing.StringTrimming.None;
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
            this.plot.Size = new System.Drawing.Size(486, 479);
            this.plot.TabIndex = 4;
            this.plot.UseExtendedPrintDialog = true;
            this.plot.ZoomButtons = System.Windows.Forms.MouseButtons.Right;
            // 
            // FormRiCal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1027, 479);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.pnButtons);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormRiCal";
            this.Text = "RI calibration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormRiCal_FormClosing);
            this.pnButtons.ResumeLayout(false);
            this.pnButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupRtWindow)).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnButtons;
        private System.Windows.Forms.Button btClose;
        private System.Windows.Forms.Button btLoadFromCurrentSample;
        private System.Windows.Forms.Button btDeleteRow;
        private System.Windows.Forms.Button btAddRow;
        private System.Windows.Forms.NumericUpDown nupRtWindow;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btCalibrateWithSampleRt;
        private System.Windows.Forms.Button btImportFromSample;

        private RiCalPlot plot;

        private System.Windows.Forms.Timer timerUpdatePlot;
        private System.Windows.Forms.SplitContainer splitContainer;
        private UnknownProcessor.Grid.Grid grid;
        private TenTec.Windows.iGridLib.iGCellStyle grid1DefaultCellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle grid1DefaultColHdrStyle;
        private TenTec.Windows.iGridLib.iGCellStyle grid1RowTextColCellStyle;
        private System.Windows.Forms.Button btSaveToSelectedSamples;
        private System.Windows.Forms.Button btReloadFromMethod;
        private System.Windows.Forms.Button btSaveToMethod;
    }
}
