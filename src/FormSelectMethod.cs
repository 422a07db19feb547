/*
 * Fills an editable combo box with the names of the method folders under the method path, and
 * hands back whatever text the box holds as the chosen method. OK and Cancel set the dialog
 * result, so a caller reads SelectedMethod once ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AppSettingsCore;

namespace UnknownProcessor
{
    /// <summary>
    /// Chooses a stored method (a "&lt;name&gt;.m" folder under the method path) or takes a new
    /// name typed in. The reserved "current" method is not offered.
    /// </summary>
    public class FormSelectMethod : Form
    {
        private Label lbMethod;
        private ComboBox cbMethod;
        private Button btOk;
        private Button btCancel;

        public FormSelectMethod()
        {
            InitializeComponent();

            // With no method folder the list stays empty, and only a typed name can be given.
            if (Directory.Exists(AppPaths.MethodPath))
            {
                // Folders "b.m", "Current.m" and "a.m" give the items "a" and "b": the compare
                // ignores case, so "Current" is dropped too.
                cbMethod.Items.AddRange(Directory.GetDirectories(AppPaths.MethodPath, "*.m")
                                                 .Select(Path.GetFileNameWithoutExtension)
                                                 .Where(m => !m.Equals("current", StringComparison.OrdinalIgnoreCase))
                                                 .OrderBy(m => m)
                                                 .Cast<object>()
                                                 .ToArray());
            }
        }

        public string SelectedMethod
        {
            // A typed name that is not in the list is returned as typed.
            get => cbMethod.Text;
            set => cbMethod.Text = value;
        }

        private void InitializeComponent()
        {
            lbMethod = new Label();
            cbMethod = new ComboBox();
            btOk = new Button();
            btCancel = new Button();
            SuspendLayout();
            //
            // lbMethod
            //
            lbMethod.AutoSize = true;
            lbMethod.Location = new Point(12, 15);
            lbMethod.Name = "lbMethod";
            lbMethod.Text = "Method";
            //
            // cbMethod
            //
            cbMethod.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbMethod.Location = new Point(70, 12);
            cbMethod.Name = "cbMethod";
            cbMethod.Size = new Size(232, 21);
            cbMethod.TabIndex = 0;
            //
            // btOk
            //
            btOk.DialogResult = DialogResult.OK;
            btOk.Location = new Point(146, 45);
            btOk.Name = "btOk";
            btOk.Size = new Size(75, 23);
            btOk.TabIndex = 1;
            btOk.Text = "OK";
            btOk.UseVisualStyleBackColor = true;
            //
            // btCancel
            //
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Location = new Point(227, 45);
            btCancel.Name = "btCancel";
            btCancel.Size = new Size(75, 23);
            btCancel.TabIndex = 2;
            btCancel.Text = "Cancel";
            btCancel.UseVisualStyleBackColor = true;
            //
            // FormSelectMethod
            //
            AcceptButton = btOk;
            CancelButton = btCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(314, 80);
            Controls.Add(lbMethod);
            Controls.Add(cbMethod);
            Controls.Add(btOk);
            Controls.Add(btCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormSelectMethod";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select method";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
