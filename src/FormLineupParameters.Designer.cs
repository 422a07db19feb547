using System.Windows.Forms;
using UnknownProcessor.Grid;

namespace UnknownProcessor
{
    public partial class FormLineupParameters
    {
        private System.ComponentModel.IContainer components = null;
        private Button btAddRow;
        private Button btDeleteRow;
        private Button btOk;
        private Button btReload;
        private Button btCancel;
        private Panel pnButtons;
        private UnknownProcessor.Grid.Grid grid;
        private TenTec.Windows.iGridLib.iGCellStyle grid1DefaultCellStyle;
        private TenTec.Windows.iGridLib.iGColHdrStyle grid1DefaultColHdrStyle;
        private TenTec.Windows.iGridLib.iGCellStyle grid1RowTextColCellStyle;
        private Button btTestEnabled;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLineupParameters));
            this.btAddRow = new System.Windows.Forms.Button();
            this.btDeleteRow = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.btReload = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.pnButtons = new System.Windows.Forms.Panel();
            this.btTestEnabled = new System.Windows.Forms.Button();
            this.grid = new UnknownProcessor.Grid.Grid();
            this.grid1DefaultCellStyle = new TenTec.Windows.iGridLib.iGCellStyle(true);
            this.grid1DefaultColHdrStyle = new TenTec.Windows.iGridLib.iGColHdrStyle(true);
            this.grid1RowTextColCellStyle = new TenTec.Windows.iGridLib.iGCellStyle(true);
            this.pnButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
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
            this.btOk.Location = new System.Drawing.Point(3, 212);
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
            this.btCancel.Location = new System.Drawing.Point(3, 241);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(97, 23);
            this.btCancel.TabIndex = 4;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // pnButtons
            // 
            this.pnButtons.Controls.Add(this.btTestEnabled);
            this.pnButtons.Controls.Add(this.btCancel);
            this.pnButtons.Controls.Add(this.btReload);
            this.pnButtons.Controls.Add(this.btOk);
            this.pnButtons.Controls.Add(this.btDeleteRow);
            this.pnButtons.Controls.Add(this.btAddRow);
            this.pnButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnButtons.Location = new System.Drawing.Point(1068, 0);
            this.pnButtons.Name = "pnButtons";
            this.pnButtons.Size = new System.Drawing.Size(103, 267);
            this.pnButtons.TabIndex = 0;
            // 
            // btTestEnabled
            // 
            this.btTestEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btTestEnabled.Location = new System.Drawing.Point(3, 109);
            this.btTestEnabled.Name = "btTestEnabled";
            this.btTestEnabled.Size = new System.Drawing.Size(97, 23);
            this.btTestEnabled.TabIndex = 6;
            this.btTestEnabled.Text = "Test";
            this.btTestEnabled.UseVisualStyleBackColor = true;
            this.btTestEnabled.Click += new System.EventHandler(this.btTestEnabled_Click);
            // 
            // grid
            // 
            this.grid.BorderStyle = TenTec.Windows.iGridLib.iGBorderStyle.Etched;
            this.grid.DefaultCol.CellStyle = this.grid1DefaultCellStyle;
            this.grid.DefaultCol.ColHdrStyle = this.grid1DefaultColHdrStyle;
            this.grid.DisableOnSelectionChanged = false;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.HighlightSelCells = false;
            this.grid.ImmediateRowResizing = false;
            this.grid.IsSingleRowHeader = false;
            this.grid.LayoutObject.Flags = ((TenTec.Windows.iGridLib.iGLayoutFlags)(((((TenTec.Windows.iGridLib.iGLayoutFlags.AutoWidthCol 
            | TenTec.Windows.iGridLib.iGLayoutFlags.ColHdrHotTrackCell) 
            | TenTec.Windows.iGridLib.iGLayoutFlags.ColHdrHotTrackColHdrPicture) 
            | TenTec.Windows.iGridLib.iGLayoutFlags.AutoGroupRows) 
            | TenTec.Windows.iGridLib.iGLayoutFlags.AutoGroupCols)));
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.Name = "grid";
            this.grid.SelCellsBackColor = System.Drawing.Color.DodgerBlue;
            this.grid.SelCellsBackColorNoFocus = System.Drawing.Color.DodgerBlue;
            this.grid.SelCellsForeColor = System.Drawing.Color.Black;
            this.grid.SelCellsForeColorNoFocus = System.Drawing.Color.Black;
            this.grid.SelectionMode = TenTec.Windows.iGridLib.iGSelectionMode.MultiExtended;
            this.grid.Size = new System.Drawing.Size(1068, 267);
            this.grid.TabIndex = 1;
            // 
            // FormLineupParameters
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(1171, 267);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.pnButtons);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormLineupParameters";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lineup parameters";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormLineupParameters_FormClosing);
            this.pnButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
