using System.ComponentModel;
using System.Windows.Forms;
using TenTec.Windows.iGridLib;

namespace UnknownProcessor
{
    partial class FormAlkanes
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAlkanes));
            this.btAddRow = new System.Windows.Forms.Button();
            this.btDeleteRow = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.btReload = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.pnButtons = new Panel();
            this.btAddAlkanes = new System.Windows.Forms.Button();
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
            this.btAddRow.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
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
            this.btDeleteRow.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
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
            this.btOk.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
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
            this.btReload.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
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
            this.btCancel.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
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
            this.pnButtons.Controls.Add(this.btAddAlkanes);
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
            // btAddAlkanes
            // 
            this.btAddAlkanes.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.btAddAlkanes.Location = new System.Drawing.Point(3, 90);
            this.btAddAlkanes.Name = "btAddAlkanes";
            this.btAddAlkanes.Size = new System.Drawing.Size(97, 23);
            this.btAddAlkanes.TabIndex = 5;
            this.btAddAlkanes.Text = "Add n-Alkanes";
            this.btAddAlkanes.UseVisualStyleBackColor = true;
            this.btAddAlkanes.Click += new System.EventHandler(this.btAddAlkanes_Click);
            // 
            // grid
            // 
            this.grid.BorderStyle = TenTec.Windows.iGridLib.iGBorderStyle.System;
            this.grid.DefaultCol.CellStyle = this.grid1DefaultCellStyle;
            this.grid.DefaultCol.ColHdrStyle = this.grid1DefaultColHdrStyle;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.HighlightSelCells = false;
            this.grid.ImmediateRowResizing = false;
            this.grid.IsSingleRowHeader = false;
            this.grid.LayoutObject.Flags = TenTec.Windows.iGridLib.iGLayoutFlags.EnterInRightCol | TenTec.Windows.iGridLib.iGLayoutFlags.TabToNext | TenTec.Windows.iGridLib.iGLayoutFlags.AllowSortRow | TenTec.Windows.iGridLib.iGLayoutFlags.AllowFilterRow;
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
            // FormAlkanes
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(1171, 267);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.pnButtons);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormAlkanes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Alkanes";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAlkanes_FormClosing);
            this.pnButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btAddRow;
        private System.Windows.Forms.Button btDeleteRow;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btReload;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Panel pnButtons;
        private System.Windows.Forms.Button btAddAlkanes;
        private UnknownProcessor.Grid.Grid grid;
        private iGCellStyle grid1DefaultCellStyle;
        private iGColHdrStyle grid1DefaultColHdrStyle;
        private iGCellStyle grid1RowTextColCellStyle;
    }
}
