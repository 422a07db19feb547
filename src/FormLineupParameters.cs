/*
 * Edits the lineup parameters list in a grid window, one window per batch, and writes it to file
 * on OK, on a Yes to the save question, or briefly for Test. The edited list and a second copy are
 * both read from the same file by LineupParametersList.FromFile, and the copy is written back to
 * undo unsaved or test writes. The list's OnModified event keeps the Modified flag, and with it
 * the OK button, in step with the list. Reload and every close first go through
 * AskToSaveListIfDirty.
 */
using System;
using System.Windows.Forms;
using MoreLinq;
using UnknownProcessor.Extensions;
using UnknownProcessor.Grid;
using UnknownProcessor.Utils;

namespace UnknownProcessor
{
    public partial class FormLineupParameters : FormWithSettings
    {
        /// <summary>
        /// Last window opened by ShowInstance; it is reused while it is undisposed and belongs to
        /// the same batch.
        /// </summary>
        private static FormLineupParameters _instance;
        private readonly LineupParametersList _list;
        private bool _modified;
        private bool _settingsLoaded;
        private readonly LineupParametersList _original;
        private readonly Batch _batch;

        public FormLineupParameters(Batch batch)
        {
            _batch = batch;
            InitializeComponent();
            // Must follow InitializeComponent, which creates the grid.
            grid.SetupColumns<LineupParameters>(true);
            _list = LineupParametersList.FromFile();
            // Separate snapshot of the file, reloaded only when the list is saved on a question, and
            // written back to undo edits and test writes.
            _original = LineupParametersList.FromFile();
            // Copies the flag once before subscribing, so a list that loads already marked
            // modified starts with OK enabled.
            Modified = _list.Modified;
            _list.OnModified += (sender, args) => { Modified = _list.Modified; };
        }

        public static void ShowInstance(Batch batch, bool dialog = false)
        {
            // An open window of another batch would Test on that batch.
            if((_instance != null) && !_instance.IsDisposed && (_instance._batch != batch))
                _instance.Close();
            if((_instance == null) || _instance.IsDisposed)
                _instance = new FormLineupParameters(batch);

            if(dialog)
            {
                _instance.ShowDialog();
                // WinForms does not dispose a form closed after ShowDialog, so it is disposed
                // here; the next call then sees IsDisposed and builds a fresh window with a fresh
                // file read.
                _instance.Dispose(true);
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
                // OK is enabled only while there are unsaved edits.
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
            SaveSettings();
            base.OnDeactivate(e);
        }

        private void LoadSettings()
        {
            _settingsLoaded = true;
        }

        private void SaveSettings()
        {
            // Deactivation can come before OnLoad has run LoadSettings; until then nothing is
            // refreshed.
            if(!_settingsLoaded) return;
            LineupParametersList.RefreshCache();
        }

        private void btReload_Click(object sender, EventArgs e)
        {
            // Cancel keeps the current edits; Yes saves them, No restores the file from the
            // snapshot, and in both cases the list is then re-read.
            if(AskToSaveListIfDirty() == DialogResult.Cancel) return;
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
            grid.GetSelectedItems<LineupParameters>().ForEach(l => _list.Remove(l));
            grid.SetItems(_list);
            // Set explicitly after the removals so the deletion counts as an unsaved edit.
            _list.Modified = true;
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            _list.WriteToFile();
            Close();
        }

        private DialogResult AskToSaveListIfDirty()
        {
            // No prompt and no file write when nothing is unsaved; callers treat this like No.
            if(!Modified)
                return DialogResult.No;

            switch(MessageBoxEx.Show(this, "List was modified, save?", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    _list.WriteToFile();
                    // What is saved now is what Test and "No" put back later.
                    _original.LoadFromFile();
                    return DialogResult.Yes;
                case DialogResult.No:
                    // Discarding edits writes the snapshot back, undoing file changes left by
                    // Test.
                    _original.WriteToFile();
                        return DialogResult.No;
                default:
                        return DialogResult.Cancel;
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormLineupParameters_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs for every close, including OK and Cancel, so choosing Cancel in the prompt
            // keeps the window open.
            e.Cancel = (AskToSaveListIfDirty() == DialogResult.Cancel);
        }

        private void btTestEnabled_Click(object sender, EventArgs e)
        {
            // Writes the edited list so Liner.Reset works on it, then writes the snapshot back so
            // the file is unchanged afterwards; the flag captured here is restored at the end, so
            // the edits still count as unsaved whatever the writes did to it.
            var dirty = Modified;
            _list.WriteToFile();
            Liner.Reset(this, _batch);
            _original.WriteToFile();
            Modified = dirty;
        }
    }
}
