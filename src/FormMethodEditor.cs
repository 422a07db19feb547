/*
 * Keeps a single editor window in the static Instance property and shows it either modeless or as
 * a modal dialog. The property grid is bound to the current method held by the application
 * settings: OnLoad binds it the first time, and UpdateData binds it again when called from
 * outside. OnDeactivate saves all application settings, so grid edits are written whenever focus
 * leaves the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using UnknownProcessor.Extensions;

namespace UnknownProcessor
{
    /// <summary>
    /// Edits the current method's settings in place in a property grid; they are written each
    /// time the window loses focus.
    /// </summary>
    public class FormMethodEditor : FormWithSettings
    {
        private PropertyGrid grid;
        private Panel pnButtons;
        private Button btClose;

        public static FormMethodEditor Instance { get; private set; }

        public FormMethodEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// In dialog mode ShowDialog blocks until the window closes, and the window is then
        /// disposed, so the next call builds a new one. In modeless mode a window that is still
        /// open is reused.
        /// </summary>
        public static void ShowInstance(bool dialog = false)
        {
            if (Instance == null || Instance.IsDisposed)
                Instance = new FormMethodEditor();

            if (dialog)
            {
                Instance.ShowDialog();
                Instance.Dispose();
            }
            else
            {
                Instance.Show();
                Instance.RestoreIfMinimized();
            }
        }

        /// <summary>
        /// Loading a method replaces the settings object, so the grid is pointed at the new one.
        /// Instance outlives a closed window, which then has nothing to update.
        /// </summary>
        public void UpdateData()
        {
            if (IsDisposed)
                return;
            // The title is built from the bound method's MethodName.
            grid.SelectedObject = AppSettings.Instance.CurrentMethod;
            Text = "Method editor - " + AppSettings.Instance.CurrentMethod.MethodName;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdateData();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            // This saves every setting held by AppSettings, not only the method, and it runs
            // before the base handler.
            AppSettings.Instance.Save();
            base.OnDeactivate(e);
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            grid = new PropertyGrid();
            pnButtons = new Panel();
            btClose = new Button();
            pnButtons.SuspendLayout();
            SuspendLayout();
            //
            // grid
            //
            grid.Dock = DockStyle.Fill;
            grid.Name = "grid";
            grid.TabIndex = 0;
            //
            // btClose
            //
            btClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btClose.DialogResult = DialogResult.Cancel;
            btClose.Location = new Point(321, 3);
            btClose.Name = "btClose";
            btClose.Size = new Size(75, 23);
            btClose.TabIndex = 1;
            btClose.Text = "Close";
            btClose.UseVisualStyleBackColor = true;
            btClose.Click += btClose_Click;
            //
            // pnButtons
            //
            pnButtons.Controls.Add(btClose);
            pnButtons.Dock = DockStyle.Bottom;
            pnButtons.Name = "pnButtons";
            pnButtons.Size = new Size(399, 30);
            //
            // FormMethodEditor
            //
            CancelButton = btClose;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(399, 448);
            Controls.Add(grid);
            Controls.Add(pnButtons);
            MinimizeBox = false;
            Name = "FormMethodEditor";
            Text = "Method editor";
            pnButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
