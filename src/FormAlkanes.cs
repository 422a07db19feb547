/*
 * Shows an editable grid over an alkanes list read from file, and only one window of it is kept
 * open at a time. The list's modified flag is mirrored into Modified, which enables the OK button.
 * OK writes the list back to file. Reload and closing the window ask to save first when the list
 * has unsaved changes, and either can be cancelled.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MoreLinq;
using UnknownProcessor.Extensions;
using UnknownProcessor.Grid;
using UnknownProcessor.Utils;

namespace UnknownProcessor
{
    public partial class FormAlkanes : FormWithSettings
    {
        private static FormAlkanes _instance;
        private readonly AlkanesList _list;
        /// <summary>
        /// Mirrors the list's modified state; the setter also drives the OK button.
        /// </summary>
        private bool _modified;
        private bool _settingsLoaded;

        public FormAlkanes()
        {
            InitializeComponent();

            grid.SetupColumns<Alkane>(true);

            _list = AlkanesList.FromFile();
            Modified = _list.Modified;
            // Keeps Modified in step when the list itself reports a change.
            _list.OnModified += (sender, args) => { Modified = _list.Modified; };
        }

        public static void ShowInstance(bool dialog = false)
        {
            // A disposed window can't be shown again, so a closed one is replaced with a new
            // window.
            if (_instance == null || _instance.IsDisposed)
            {
                _instance = new FormAlkanes();
            }

            if (dialog)
            {
                _instance.ShowDialog();
                // After a modal run the window is disposed, so the next call builds a fresh one.
                _instance.Dispose();
            }
            else
            {
                _instance.Show();
                _instance.RestoreIfMinimized();
            }
        }

        public bool Modified
        {
            get => _modified;
            set
            {
                _modified = value;
                btOk.Enabled = _modified;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadSettings();
            grid.SetItems(_list);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            // Runs on every loss of focus, not only on close.
            SaveSettings();
            base.OnDeactivate(e);
        }

        private void LoadSettings()
        {
            _settingsLoaded = true;
        }

        private void SaveSettings()
        {
            // Does nothing until OnLoad has run.
            if (!_settingsLoaded) return;
            AlkanesList.RefreshCache();
        }

        private void btReload_Click(object sender, EventArgs e)
        {
            if (AskToSaveListIfDirty() == DialogResult.Cancel) return;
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
            grid.GetSelectedItems<Alkane>().ForEach(l => _list.Remove(l));

            grid.SetItems(_list);
            _list.Modified = true;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            _list.WriteToFile();
            Close();
        }

        private DialogResult AskToSaveListIfDirty()
        {
            // With no unsaved changes it answers No, so callers go on without prompting.
            if (!Modified) return DialogResult.No;

            switch (MessageBoxEx.Show(this, "List was modified, save?", Text, MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    _list.WriteToFile();
                    return DialogResult.Yes;
                case DialogResult.No:
                    return DialogResult.No;
                // Cancel or any other answer from the box stops the caller's reload or close.
                default:
                    return DialogResult.Cancel;
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormAlkanes_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = AskToSaveListIfDirty() == DialogResult.Cancel;
        }

        private void btAddAlkanes_Click(object sender, EventArgs e)
        {
            _list.AddNAlkanes();
            // MoreLinq's DistinctBy keeps the first row for each name in list order, so a
            // duplicated name such as two "C10" rows leaves one. ToList copies the rows before
            // Clear; a lazy sequence would read the emptied list.
            var distinct = _list.DistinctBy(w => w.Name).ToList();
            _list.Clear();
            _list.AddRange(distinct);
            Modified = true;
            grid.SetItems(_list);
        }
    }
}
