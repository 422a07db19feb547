namespace UnknownProcessor {
    partial class FormRiCalMethod {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRiCalMethod));
            this.btCcancel = new System.Windows.Forms.Button();
            this.btSelectMethodFolder = new System.Windows.Forms.Button();
            this.labelMethod = new System.Windows.Forms.Label();
            this.tbMethodFolder = new System.Windows.Forms.TextBox();
            this.btExploreMethodFolder = new System.Windows.Forms.Button();
            this.btCopyRiCalToMethod = new System.Windows.Forms.Button();
            this.fbdMethod = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // btCcancel
            // 
            this.btCcancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btCcancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCcancel.Location = new System.Drawing.Point(352, 56);
            this.btCcancel.Name = "btCcancel";
            this.btCcancel.Size = new System.Drawing.Size(75, 23);
            this.btCcancel.TabIndex = 0;
            this.btCcancel.Text = "Close";
            this.btCcancel.UseVisualStyleBackColor = true;
            this.btCcancel.Click += new System.EventHandler(this.btClose_Click);
            // 
            // btSelectMethodFolder
            // 
            this.btSelectMethodFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSelectMethodFolder.Location = new System.Drawing.Point(504, 24);
            this.btSelectMethodFolder.Name = "btSelectMethodFolder";
            this.btSelectMethodFolder.Size = new System.Drawing.Size(25, 22);
            this.btSelectMethodFolder.TabIndex = 2;
            this.btSelectMethodFolder.Text = "...";
            this.btSelectMethodFolder.UseVisualStyleBackColor = true;
            this.btSelectMethodFolder.Click += new System.EventHandler(this.btSelectMethodFolder_Click);
            // 
            // labelMethod
            // 
            this.labelMethod.AutoSize = true;
            this.labelMethod.Location = new System.Drawing.Point(12, 9);
            this.labelMethod.Name = "labelMethod";
            this.labelMethod.Size = new System.Drawing.Size(43, 13);
            this.labelMethod.TabIndex = 3;
            this.labelMethod.Text = "Method";
            // 
            // tbMethodFolder
            // 
            this.tbMethodFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMethodFolder.Location = new System.Drawing.Point(12, 25);
            this.tbMethodFolder.Name = "tbMethodFolder";
            this.tbMethodFolder.ReadOnly = true;
            this.tbMethodFolder.Size = new System.Drawing.Size(492, 20);
            this.tbMethodFolder.TabIndex = 4;
            // 
            // btExploreMethodFolder
            // 
            this.btExploreMethodFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btExploreMethodFolder.Location = new System.Drawing.Point(535, 24);
            this.btExploreMethodFolder.Name = "btExploreMethodFolder";
            this.btExploreMethodFolder.Size = new System.Drawing.Size(51, 22);
            this.btExploreMethodFolder.TabIndex = 5;
            this.btExploreMethodFolder.Text = "Explore";
            this.btExploreMethodFolder.UseVisualStyleBackColor = true;
            this.btExploreMethodFolder.Click += new System.EventHandler(this.btExploreMethodFolder_Click);
            // 
            // btCopyRiCalToMethod
            // 
            this.btCopyRiCalToMethod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btCopyRiCalToMethod.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btCopyRiCalToMethod.Location = new System.Drawing.Point(433, 56);
            this.btCopyRiCalToMethod.Name = "btCopyRiCalToMethod";
            this.btCopyRiCalToMethod.Size = new System.Drawing.Size(153, 23);
            this.btCopyRiCalToMethod.TabIndex = 7;
            this.btCopyRiCalToMethod.Text = "Save RICal files in Method";
            this.btCopyRiCalToMethod.UseVisualStyleBackColor = true;
            this.btCopyRiCalToMethod.Click += new System.EventHandler(this.btCopyRiCalToMethod_Click);
            // 
            // FormRiCalMethod
            // 
            this.AcceptButton = this.btCopyRiCalToMethod;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCcancel;
            this.ClientSize = new System.Drawing.Size(596, 91);
            this.Controls.Add(this.btCcancel);
            this.Controls.Add(this.btCopyRiCalToMethod);
            this.Controls.Add(this.btExploreMethodFolder);
            this.Controls.Add(this.tbMethodFolder);
            this.Controls.Add(this.labelMethod);
            this.Controls.Add(this.btSelectMethodFolder);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(612, 130);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(612, 130);
            this.Name = "FormRiCalMethod";
            this.Text = "RICal to Method";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btCcancel;
        private System.Windows.Forms.Button btSelectMethodFolder;
        private System.Windows.Forms.Label labelMethod;
        private System.Windows.Forms.TextBox tbMethodFolder;
        private System.Windows.Forms.Button btExploreMethodFolder;
        private System.Windows.Forms.Button btCopyRiCalToMethod;
        private System.Windows.Forms.FolderBrowserDialog fbdMethod;
    }
}
