namespace UnknownProcessor {
    partial class FormReport {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormReport));
            this.pnButtons = new System.Windows.Forms.Panel();
            this.btClose = new System.Windows.Forms.Button();
            this.btSelectTemplate = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbTemplate = new System.Windows.Forms.TextBox();
            this.btExploreTemplateFolder = new System.Windows.Forms.Button();
            this.btReport = new System.Windows.Forms.Button();
            this.ofdTemplate = new System.Windows.Forms.OpenFileDialog();
            this.btExploreReportFolder = new System.Windows.Forms.Button();
            this.cbIncludeSpectrumReport = new System.Windows.Forms.CheckBox();
            this.pnButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnButtons
            // 
            this.pnButtons.Controls.Add(this.btClose);
            this.pnButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnButtons.Location = new System.Drawing.Point(0, 92);
            this.pnButtons.Name = "pnButtons";
            this.pnButtons.Size = new System.Drawing.Size(596, 30);
            this.pnButtons.TabIndex = 1;
            // 
            // btClose
            // 
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btClose.Location = new System.Drawing.Point(518, 4);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(75, 23);
            this.btClose.TabIndex = 0;
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // btSelectTemplate
            // 
            this.btSelectTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSelectTemplate.Location = new System.Drawing.Point(504, 24);
            this.btSelectTemplate.Name = "btSelectTemplate";
            this.btSelectTemplate.Size = new System.Drawing.Size(25, 22);
            this.btSelectTemplate.TabIndex = 2;
            this.btSelectTemplate.Text = "...";
            this.btSelectTemplate.UseVisualStyleBackColor = true;
            this.btSelectTemplate.Click += new System.EventHandler(this.btSelectTemplate_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Template";
            // 
            // tbTemplate
            // 
            this.tbTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTemplate.Location = new System.Drawing.Point(12, 25);
            this.tbTemplate.Name = "tbTemplate";
            this.tbTemplate.ReadOnly = true;
            this.tbTemplate.Size = new System.Drawing.Size(492, 20);
            this.tbTemplate.TabIndex = 4;
            // 
            // btExploreTemplateFolder
            // 
            this.btExploreTemplateFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btExploreTemplateFolder.Location = new System.Drawing.Point(535, 24);
            this.btExploreTemplateFolder.Name = "btExploreTemplateFolder";
            this.btExploreTemplateFolder.Size = new System.Drawing.Size(51, 22);
            this.btExploreTemplateFolder.TabIndex = 5;
            this.btExploreTemplateFolder.Text = "Explore";
            this.btExploreTemplateFolder.UseVisualStyleBackColor = true;
            this.btExploreTemplateFolder.Click += new System.EventHandler(this.btExploreTemplateFolder_Click);
            // 
            // btReport
            // 
            this.btReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btReport.Location = new System.Drawing.Point(433, 52);
            this.btReport.Name = "btReport";
            this.btReport.Size = new System.Drawing.Size(153, 23);
            this.btReport.TabIndex = 7;
            this.btReport.Text = "Report selected samples";
            this.btReport.UseVisualStyleBackColor = true;
            this.btReport.Click += new System.EventHandler(this.btReport_Click);
            // 
            // ofdTemplate
            // 
            this.ofdTemplate.DefaultExt = "xlsm";
            this.ofdTemplate.Filter = "Excel files (*.xlsx,*.xlsm)|*.xls*";
            // 
            // btExploreReportFolder
            // 
            this.btExploreReportFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btExploreReportFolder.Location = new System.Drawing.Point(274, 52);
            this.btExploreReportFolder.Name = "btExploreReportFolder";
            this.btExploreReportFolder.Size = new System.Drawing.Size(153, 23);
            this.btExploreReportFolder.TabIndex = 8;
            this.btExploreReportFolder.Text = "Explore report folder";
            this.btExploreReportFolder.UseVisualStyleBackColor = true;
            this.btExploreReportFolder.Click += new System.EventHandler(this.btExploreReportFolder_Click);
            // 
            // cbIncludeSpectrumReport
            // 
            this.cbIncludeSpectrumReport.AutoSize = true;
            this.cbIncludeSpectrumReport.Location = new System.Drawing.Point(15, 56);
            this.cbIncludeSpectrumReport.Name = "cbIncludeSpectrumReport";
            this.cbIncludeSpectrumReport.Size = new System.Drawing.Size(155, 17);
            this.cbIncludeSpectrumReport.TabIndex = 1;
            this.cbIncludeSpectrumReport.Text = "Include spectrum pdf report";
            this.cbIncludeSpectrumReport.UseVisualStyleBackColor = true;
            // 
            // FormReport
            // 
            this.AcceptButton = this.btReport;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btClose;
            this.ClientSize = new System.Drawing.Size(596, 122);
            this.Controls.Add(this.cbIncludeSpectrumReport);
            this.Controls.Add(this.btExploreReportFolder);
            this.Controls.Add(this.btReport);
            this.Controls.Add(this.btExploreTemplateFolder);
            this.Controls.Add(this.tbTemplate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btSelectTemplate);
            this.Controls.Add(this.pnButtons);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(612, 161);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(612, 161);
            this.Name = "FormReport";
            this.Text = "Report";
            this.pnButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel pnButtons;
        private System.Windows.Forms.Button btClose;
        private System.Windows.Forms.Button btSelectTemplate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbTemplate;
        private System.Windows.Forms.Button btExploreTemplateFolder;
        private System.Windows.Forms.Button btReport;
        private System.Windows.Forms.OpenFileDialog ofdTemplate;
        private System.Windows.Forms.Button btExploreReportFolder;
        private System.Windows.Forms.CheckBox cbIncludeSpectrumReport;
    }
}
