using System;
using System.Drawing;
using System.Windows.Forms;

namespace UnknownProcessor
{
    public partial class FormMethodItems
    {
        private System.ComponentModel.IContainer components = null;

        private CheckBox cbIntegrationParameters;
        private CheckBox cbLibrarylist;
        private CheckBox cbLineupParameters;
        private CheckBox cbWellknownCompounds;
        private CheckBox cbWellknownGroups;
        private Button btCancel;
        private Button btOk;
        private CheckBox cbGeneralParameters;
        private Label lblMissing;
        private CheckBox cbRiCalibration;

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
            this.cbIntegrationParameters = new System.Windows.Forms.CheckBox();
            this.cbLibrarylist = new System.Windows.Forms.CheckBox();
            this.cbLineupParameters = new System.Windows.Forms.CheckBox();
            this.cbWellknownCompounds = new System.Windows.Forms.CheckBox();
            this.cbWellknownGroups = new System.Windows.Forms.CheckBox();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.cbGeneralParameters = new System.Windows.Forms.CheckBox();
            this.lblMissing = new System.Windows.Forms.Label();
            this.cbRiCalibration = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // cbIntegrationParameters
            // 
            this.cbIntegrationParameters.AutoSize = true;
            this.cbIntegrationParameters.Location = new System.Drawing.Point(21, 83);
            this.cbIntegrationParameters.Name = "cbIntegrationParameters";
            this.cbIntegrationParameters.Size = new System.Drawing.Size(131, 17);
            this.cbIntegrationParameters.TabIndex = 1;
            this.cbIntegrationParameters.Text = "Integration parameters";
            this.cbIntegrationParameters.UseVisualStyleBackColor = true;
            // 
            // cbLibrarylist
            // 
            this.cbLibrarylist.AutoSize = true;
            this.cbLibrarylist.Location = new System.Drawing.Point(21, 106);
            this.cbLibrarylist.Name = "cbLibrarylist";
            this.cbLibrarylist.Size = new System.Drawing.Size(69, 17);
            this.cbLibrarylist.TabIndex = 2;
            this.cbLibrarylist.Text = "Librarylist";
            this.cbLibrarylist.UseVisualStyleBackColor = true;
            // 
            // cbLineupParameters
            // 
            this.cbLineupParameters.AutoSize = true;
            this.cbLineupParameters.Location = new System.Drawing.Point(21, 129);
            this.cbLineupParameters.Name = "cbLineupParameters";
            this.cbLineupParameters.Size = new System.Drawing.Size(113, 17);
            this.cbLineupParameters.TabIndex = 3;
            this.cbLineupParameters.Text = "Lineup parameters";
            this.cbLineupParameters.UseVisualStyleBackColor = true;
            // 
            // cbWellknownCompounds
            // 
            this.cbWellknownCompounds.AutoSize = true;
            this.cbWellknownCompounds.Location = new System.Drawing.Point(21, 154);
            this.cbWellknownCompounds.Name = "cbWellknownCompounds";
            this.cbWellknownCompounds.Size = new System.Drawing.Size(137, 17);
            this.cbWellknownCompounds.TabIndex = 4;
            this.cbWellknownCompounds.Text = "Wellknown compounds";
            this.cbWellknownCompounds.UseVisualStyleBackColor = true;
            // 
            // cbWellknownGroups
            // 
            this.cbWellknownGroups.AutoSize = true;
            this.cbWellknownGroups.Location = new System.Drawing.Point(21, 177);
            this.cbWellknownGroups.Name = "cbWellknownGroups";
            this.cbWellknownGroups.Size = new System.Drawing.Size(114, 17);
            this.cbWellknownGroups.TabIndex = 5;
            this.cbWellknownGroups.Text = "Wellknown groups";
            this.cbWellknownGroups.UseVisualStyleBackColor = true;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(219, 256);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 7;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(129, 256);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 8;
            this.btOk.Text = "OK";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // cbGeneralParameters
            // 
            this.cbGeneralParameters.AutoSize = true;
            this.cbGeneralParameters.Location = new System.Drawing.Point(21, 12);
            this.cbGeneralParameters.Name = "cbGeneralParameters";
            this.cbGeneralParameters.Size = new System.Drawing.Size(204, 17);
            this.cbGeneralParameters.TabIndex = 9;
            this.cbGeneralParameters.Text = "General parameters and table settings";
            this.cbGeneralParameters.UseVisualStyleBackColor = true;
            // 
            // lblMissing
            // 
            this.lblMissing.AutoSize = true;
            this.lblMissing.Location = new System.Drawing.Point(18, 220);
            this.lblMissing.Name = "lblMissing";
            this.lblMissing.Size = new System.Drawing.Size(139, 13);
            this.lblMissing.TabIndex = 10;
            this.lblMissing.Text = "Missing items will be ignored";
            this.lblMissing.Visible = false;
            // 
            // cbRiCalibration
            // 
            this.cbRiCalibration.AutoSize = true;
            this.cbRiCalibration.Location = new System.Drawing.Point(21, 60);
            this.cbRiCalibration.Name = "cbRiCalibration";
            this.cbRiCalibration.Size = new System.Drawing.Size(89, 17);
            this.cbRiCalibration.TabIndex = 11;
            this.cbRiCalibration.Text = "RI Calibration";
            this.cbRiCalibration.UseVisualStyleBackColor = true;
            // 
            // FormMethodItems
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(306, 291);
            this.Controls.Add(this.cbRiCalibration);
            this.Controls.Add(this.lblMissing);
            this.Controls.Add(this.cbGeneralParameters);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.cbWellknownGroups);
            this.Controls.Add(this.cbWellknownCompounds);
            this.Controls.Add(this.cbLineupParameters);
            this.Controls.Add(this.cbLibrarylist);
            this.Controls.Add(this.cbIntegrationParameters);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(322, 330);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(322, 330);
            this.Name = "FormMethodItems";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Method items";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
