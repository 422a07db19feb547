namespace UnknownProcessor
{
    partial class FormIntegratorParametersList
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormIntegratorParametersList));
            this.fbdMethod = new System.Windows.Forms.FolderBrowserDialog();
            this.btAddRow = new System.Windows.Forms.Button();
            this.btDeleteRow = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.btReload = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.pnButtons = new System.Windows.Forms.Panel();
            this.btSelectedIntegrateSelectedChromatograms = new System.Windows.Forms.Button();
            this.btApply = new System.Windows.Forms.Button();
            this.iGrid1DefaultCellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.iGrid1DefaultColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle();
            this.iGrid1RowTextColCellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.grid = new UnknownProcessor.Grid.Grid();
            this.grid1DefaultCellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.grid1DefaultColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle();
            this.grid1RowTextColCellStyle = new TenTec.Windows.iGridLib.iGCellStyle();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pnButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // fbdMethod
            // 
            this.fbdMethod.Description = "Select a MassHunter Qual method";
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
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(3, 378);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(97, 23);
            this.btOk.TabIndex = 2;
            this.btOk.Text = "OK";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btReload
            // 
            this.btReload.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btReload.Location = new System.Drawing.Point(3, 61);
            this.btReload.Name = "btReload";
            this.btReload.Size = new System.Drawing.Size(97, 23);
            this.btReload.TabIndex = 3;
            this.btReload.Text = "Reload";
            this.btReload.UseVisualStyleBackColor = true;
            this.btReload.Click += new System.EventHandler(this.btReload_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(3, 407);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(97, 23);
            this.btCancel.TabIndex = 4;
            this.btCancel.Text = "Close";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // pnButtons
            // 
            this.pnButtons.Controls.Add(this.btSelectedIntegrateSelectedChromatograms);
            this.pnButtons.Controls.Add(this.btApply);
            this.pnButtons.Controls.Add(this.btCancel);
            this.pnButtons.Controls.Add(this.btReload);
            this.pnButtons.Controls.Add(this.btOk);
            this.pnButtons.Controls.Add(this.btDeleteRow);
            this.pnButtons.Controls.Add(this.btAddRow);
            this.pnButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnButtons.Location = new System.Drawing.Point(1068, 0);
            this.pnButtons.Name = "pnButtons";
            this.pnButtons.Size = new System.Drawing.Size(103, 433);
            this.pnButtons.TabIndex = 0;
            // 
            // btSelectedIntegrateSelectedChromatograms
            // 
            this.btSelectedIntegrateSelectedChromatograms.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btSelectedIntegrateSelectedChromatograms.Location = new System.Drawing.Point(3, 108);
            this.btSelectedIntegrateSelectedChromatograms.Name = "btSelectedIntegrateSelectedChromatograms";
            this.btSelectedIntegrateSelectedChromatograms.Size = new System.Drawing.Size(97, 77);
            this.btSelectedIntegrateSelectedChromatograms.TabIndex = 10;
            this.btSelectedIntegrateSelectedChromatograms.Text = "Integrate selected chromatograms with selected parameter rows";
            this.btSelectedIntegrateSelectedChromatograms.UseVisualStyleBackColor = true;
            this.btSelectedIntegrateSelectedChromatograms.Click += new System.EventHandler(this.btSelectedIntegrateSelectedChromatograms_Click);
            // 
            // btApply
            // 
            this.btApply.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btApply.Location = new System.Drawing.Point(3, 349);
            this.btApply.Name = "btApply";
            this.btApply.Size = new System.Drawing.Size(97, 23);
            this.btApply.TabIndex = 9;
            this.btApply.Text = "Apply";
            this.btApply.UseVisualStyleBackColor = true;
            this.btApply.Click += new System.EventHandler(this.btApply_Click);
            // 
            // grid
            // 
            this.grid.BorderStyle = TenTec.Windows.iGridLib.iGBorderStyle.System;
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
            this.grid.Size = new System.Drawing.Size(1068, 433);
            this.grid.TabIndex = 1;
            // 
            // contextMenu
            // 
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // FormIntegratorParametersList
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(1171, 433);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.pnButtons);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(700, 306);
            this.Name = "FormIntegratorParametersList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Integration parameters";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormIntegratorParametersList_FormClosing);
            this.pnButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FolderBrowserDialog fbdMethod;
        private System.Windows.Forms.Button btAddRow;
        private System.Windows.Forms.Button btDeleteRow;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btReload;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Panel pnButtons;
        private TenTec.Windows.iGridLib.iGCellStyle iGrid1DefaultCellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle iGrid1DefaultColHdrStyle;
        private TenTec.Windows.iGridLib.iGCellStyle iGrid1RowTextColCellStyle;
        private UnknownProcessor.Grid.Grid grid;
        private TenTec.Windows.iGridLib.iGCellStyle grid1DefaultCellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle grid1DefaultColHdrStyle;
        private TenTec.Windows.iGridLib.iGCellStyle grid1RowTextColCellStyle;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.Button btApply;
        private System.Windows.Forms.Button btSelectedIntegrateSelectedChromatograms;
    }
}
