/*
 * Edits a FileList of type TList in a grid: the list is read from its file when the form is built
 * and written back only by OK or by a Yes in the save prompt. The list's OnModified event keeps
 * Modified, and with it the OK button, in step with the list. After each add, delete or reload the
 * grid is refilled from the list. Reload and closing both go through AskToSaveListIfDirty, and its
 * Cancel stops either one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MoreLinq;
using TenTec.Windows.iGridLib;
using UnknownProcessor.Extensions;
using UnknownProcessor.Grid;
using UnknownProcessor.Utils;

namespace UnknownProcessor
{
    /// <summary>
    /// Edits a list kept in a file of the current method in memory, like FormWellKnownCompounds.
    /// It reaches the file only through OK or a Yes in the save prompt.
    /// </summary>
    public class FormFileListEditor<TList, T> : FormWithSettings
        where TList : FileList<TList, T>, new()
        where T : FileListItem, new()
    {
        private readonly TList _list;
        private bool _modified;
        /// <summary>
        /// Becomes true in OnLoad; before that, deactivating the form does not refresh the shared
        /// cache.
        /// </summary>
        private bool _settingsLoaded;

        private Button btAddRow;
        private Button btDeleteRow;
        private Button btReload;
        private Button btOk;
        private Button btCancel;
        private Panel pnButtons;
        private Grid.Grid grid;

        protected FormFileListEditor(string text)
        {
            InitializeComponent();
            Name = GetType().Name;
            Text = text;

            grid.SetupColumns<T>(true);

            _list = FileList<TList, T>.FromFile();
            // Copies the flag once here, because the handler below only reacts to changes made
            // after it is attached.
            Modified = _list.Modified;
            _list.OnModified += (sender, args) => { Modified = _list.Modified; };
        }

        public bool Modified
        {
            get => _modified;
            set
            {
                _modified = value;
                // OK is enabled only while the list has changes to write.
                btOk.Enabled = _modified;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _settingsLoaded = true;
            grid.SetItems(_list);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            if (_settingsLoaded)
                FileList<TList, T>.RefreshCache();
            base.OnDeactivate(e);
        }

        private void btReload_Click(object sender, EventArgs e)
        {
            // Cancel keeps the edits on screen; Yes writes them first; No lets the file be read
            // back over them, discarding them.
            if (AskToSaveListIfDirty() == DialogResult.Cancel)
                return;

            _list.LoadFromFile();
            grid.SetItems(_list);
        }

        private void btAddRow_Click(object sender, EventArgs e)
        {
            _list.AddDefaultItem();
            grid.SetItems(_list);
        }

        private void btDeleteRow_Click(object sender, EventArgs e)
        {
            // Every selected row is removed from the list before the grid is refilled from it.
            grid.GetSelectedItems<T>().ForEach(item => _list.Remove(item));
            grid.SetItems(_list);
            // Marks the list modified even when nothing was selected and nothing was removed.
            _list.Modified = true;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            _list.WriteToFile();
            Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private DialogResult AskToSaveListIfDirty()
        {
            // An unmodified list closes or reloads without a prompt; No here means there is
            // nothing to save.
            if (!Modified)
                return DialogResult.No;

            switch (MessageBoxEx.Show(this, "List was modified, save?", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    _list.WriteToFile();
                    return DialogResult.Yes;
                case DialogResult.No:
                    return DialogResult.No;
                // Any answer other than Yes or No counts as Cancel.
                default:
                    return DialogResult.Cancel;
            }
        }

        private void FormFileListEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs for OK, Cancel, Escape and the window's close box alike, so every way out
            // offers to save unsaved edits.
            e.Cancel = AskToSaveListIfDirty() == DialogResult.Cancel;
        }

        private static Button NewButton(string text, int top, EventHandler click)
        {
            // Buttons are 23 px high and stacked 29 px apart (tops 3, 32, 61, 90, 119), and they
            // stretch with the panel's width.
            var button = new Button
                         {
                             Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                             Location = new Point(3, top),
                             Size = new Size(97, 23),
                             Text = text,
                             UseVisualStyleBackColor = true
                         };
            button.Click += click;
            return button;
        }

        private void InitializeComponent()
        {
            btAddRow = NewButton("Add row", 3, btAddRow_Click);
            btDeleteRow = NewButton("Delete row", 32, btDeleteRow_Click);
            btReload = NewButton("Reload", 61, btReload_Click);
            btOk = NewButton("OK", 90, btOk_Click);
            btCancel = NewButton("Cancel", 119, btCancel_Click);
            pnButtons = new Panel();
            grid = new Grid.Grid();
            pnButtons.SuspendLayout();
            ((ISupportInitialize)grid).BeginInit();
            SuspendLayout();
            //
            // pnButtons
            //
            pnButtons.Controls.AddRange(new Control[] { btAddRow, btDeleteRow, btReload, btOk, btCancel });
            pnButtons.Dock = DockStyle.Right;
            pnButtons.Name = "pnButtons";
            pnButtons.Size = new Size(103, 267);
            //
            // grid
            //
            grid.Dock = DockStyle.Fill;
            grid.Name = "grid";
            grid.SelectionMode = iGSelectionMode.MultiExtended;
            grid.TabIndex = 0;
            //
            // FormFileListEditor
            //
            AcceptButton = btOk;
            CancelButton = btCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(600, 267);
            Controls.Add(grid);
            Controls.Add(pnButtons);
            StartPosition = FormStartPosition.CenterParent;
            FormClosing += FormFileListEditor_FormClosing;
            pnButtons.ResumeLayout(false);
            ((ISupportInitialize)grid).EndInit();
            ResumeLayout(false);
        }
    }
}
