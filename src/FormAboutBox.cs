using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace UnknownProcessor
{
    /// <summary>
    /// Product, version and copyright as the assembly carries them.
    /// </summary>
    public class FormAboutBox : Form
    {
        private Label lbInfo;
        private Button btOk;

        public FormAboutBox()
        {
            InitializeComponent();

            var assembly = Assembly.GetExecutingAssembly();
            var copyright = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
            Text = "About " + Application.ProductName;
            lbInfo.Text = Application.ProductName + "\r\n\r\nVersion " + Application.ProductVersion + "\r\n\r\n" + copyright;
        }

        private void InitializeComponent()
        {
            lbInfo = new Label();
            btOk = new Button();
            SuspendLayout();
            //
            // lbInfo
            //
            lbInfo.Location = new Point(12, 12);
            lbInfo.Name = "lbInfo";
            lbInfo.Size = new Size(290, 90);
            //
            // btOk
            //
            btOk.DialogResult = DialogResult.OK;
            btOk.Location = new Point(227, 108);
            btOk.Name = "btOk";
            btOk.Size = new Size(75, 23);
            btOk.TabIndex = 0;
            btOk.Text = "OK";
            btOk.UseVisualStyleBackColor = true;
            //
            // FormAboutBox
            //
            AcceptButton = btOk;
            CancelButton = btOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(314, 143);
            Controls.Add(lbInfo);
            Controls.Add(btOk);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormAboutBox";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
