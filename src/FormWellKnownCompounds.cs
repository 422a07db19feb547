/*
 * Edits the list of well-known compounds in a grid, backed by a WellKnownCompoundList loaded from
 * file when the window is built. Row buttons change the list and then rebind the grid to it; the
 * list's Modified flag is mirrored into the form, which enables OK only while there are unsaved
 * changes. Reload and closing both go through one save prompt that can write, discard or cancel.
 * The window is a single shared instance given the batch whose selected samples can be reset after
 * the list is saved.
 */
using MoreLinq;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TenTec.Windows.iGridLib;

using UnknownProcessor.Extensions;
using UnknownProcessor.Grid;
using UnknownProcessor.Utils;

namespace UnknownProcessor
{
    public class FormWellKnownCompounds : FormWithSettings
    {
        private static FormWellKnownCompounds _instance;
        private readonly WellKnownCompoundList _list;
        private bool _modified;
        private bool _settingsLoaded;
        private Batch _batch;

        private IContainer components;
        private Button btAddRow;
        private Button btDeleteRow;
        private Button btOk;
        private Button btReload;
        private Button btCancel;
        private Panel pnButtons;
        private Grid.Grid grid;
        private iGCellStyle grid1DefaultCellStyle;
        private iGColHdrStyle grid1DefaultColHdrStyle;
        private iGCellStyle grid1RowTextColCellStyle;
        private Button btApplyToSelectedSamples;

        public FormWellKnownCompounds()
        {
            InitializeComponent();

            // Columns are built from the WellKnownCompound type before any items are bound in
            // OnLoad.
            grid.SetupColumns<WellKnownCompound>(true);

            _list = WellKnownCompoundList.FromFile();
            Modified = _list.Modified;
            // Keeps the OK button in step with every change the list reports.
            _list.OnModified += (sender, args) => { Modified = _list.Modified; };
        }

        public static void ShowInstance(Batch batch, bool dialog = false)
        {
            if (_instance == null || _instance.IsDisposed)
                _instance = new FormWellKnownCompounds();

            // The batch is replaced on every call, even when the existing window is reused.
            _instance._batch = batch;
            
            if (dialog)
            {
                _instance.ShowDialog();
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
                // OK stays disabled until something changes.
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
            if (!_settingsLoaded) return;

            // Runs on each loss of activation once loaded, refreshing the shared compound cache.
            WellKnownCompoundList.RefreshCache();
        }

        private void btReload_Click(object sender, EventArgs e)
        {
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
            // Removes the item of every selected row, as the grid allows multi-row selection;
            // Modified is then set directly so the deletion counts as unsaved.
            grid.GetSelectedItems<WellKnownCompound>().ForEach(l => _list.Remove(l));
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
            if (!Modified)
                return DialogResult.No;

            // Yes saves before returning; any result other than Yes or No, such as closing the
            // box, is treated as Cancel, which callers use to abort.
            switch (MessageBoxEx.Show(
                        owner: this,
                        text: "List was modified, save?",
                        caption: Text,
                        buttons: MessageBoxButtons.YesNoCancel,
                        icon: MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    _list.WriteToFile();
                    return DialogResult.Yes;
                case DialogResult.No:
                    return DialogResult.No;
                default:
                    return DialogResult.Cancel;
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormWellKnownCompounds_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel keeps the window open; Yes or No lets it close.
            e.Cancel = AskToSaveListIfDirty() == DialogResult.Cancel;
        }

        private void btApplyToSelectedSamples_Click(object sender, EventArgs e)
        {
            _list.WriteToFile();
            // Clears IstdResponse and IstdAmount on each selected sample, then flags the batch as
            // changed. Because the button's DialogResult is OK, a modal window also closes after
            // this click.
            _batch.SampleList.Selection.ForEach(s => { s.IstdResponse = null; s.IstdAmount = null; });
            _batch.SetModified();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormWellKnownCompounds));
            btAddRow = new Button();
            btDeleteRow = new Button();
            btOk = new Button();
            btReload = new Button();
            btCancel = new Button();
            pnButtons = new Panel();
            btApplyToSelectedSamples = new Button();
            grid = new Grid.Grid();
            grid1DefaultCellStyle = new iGCellStyle();
            grid1DefaultColHdrStyle = new iGColHdrStyle();
            grid1RowTextColCellStyle = new iGCellStyle();
            pnButtons.SuspendLayout();
            ((ISupportInitialize)grid).BeginInit();
            SuspendLayout();
            //
            // btAddRow
            //
            btAddRow.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btAddRow.Location = new Point(3, 3);
            btAddRow.Name = "btAddRow";
            btAddRow.Size = new Size(97, 23);
            btAddRow.TabIndex = 0;
            btAddRow.Text = "Add row";
            btAddRow.UseVisualStyleBackColor = true;
            btAddRow.Click += btAddRow_Click;
            //
            // btDeleteRow
            //
            btDeleteRow.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btDeleteRow.Location = new Point(3, 32);
            btDeleteRow.Name = "btDeleteRow";
            btDeleteRow.Size = new Size(97, 23);
            btDeleteRow.TabIndex = 1;
            btDeleteRow.Text = "Delete row";
            btDeleteRow.UseVisualStyleBackColor = true;
            btDeleteRow.Click += btDeleteRow_Click;
            //
            // btOk
            //
            btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            btOk.DialogResult = DialogResult.OK;
            btOk.Location = new Point(3, 212);
            btOk.Name = "btOk";
            btOk.Size = new Size(97, 23);
            btOk.TabIndex = 2;
            btOk.Text = "OK";
            btOk.UseVisualStyleBackColor = true;
            btOk.Click += btOk_Click;
            //
            // btReload
            //
            btReload.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btReload.Location = new Point(3, 61);
            btReload.Name = "btReload";
            btReload.Size = new Size(97, 23);
            btReload.TabIndex = 3;
            btReload.Text = "Reload";
            btReload.UseVisualStyleBackColor = true;
            btReload.Click += btReload_Click;
            //
            // btCancel
            //
            btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Location = new Point(3, 241);
            btCancel.Name = "btCancel";
            btCancel.Size = new Size(97, 23);
            btCancel.TabIndex = 4;
            btCancel.Text = "Cancel";
            btCancel.UseVisualStyleBackColor = true;
            btCancel.Click += btCancel_Click;
            //
            // pnButtons
            //
            pnButtons.Controls.Add(btApplyToSelectedSamples);
            pnButtons.Controls.Add(btCancel);
            pnButtons.Controls.Add(btReload);
            pnButtons.Controls.Add(btOk);
            pnButtons.Controls.Add(btDeleteRow);
            pnButtons.Controls.Add(btAddRow);
            pnButtons.Dock = DockStyle.Right;
            pnButtons.Location = new Point(743, 0);
            pnButtons.Name = "pnButtons";
            pnButtons.Size = new Size(103, 267);
            pnButtons.TabIndex = 0;
            //
            // btApplyToSelectedSamples
            //
            btApplyToSelectedSamples.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            btApplyToSelectedSamples.DialogResult = DialogResult.OK;
            btApplyToSelectedSamples.Location = new Point(3, 168);
            btApplyToSelectedSamples.Name = "btApplyToSelectedSamples";
            btApplyToSelectedSamples.Size = new Size(97, 38);
            btApplyToSelectedSamples.TabIndex = 5;
            btApplyToSelectedSamples.Text = "Apply to selected samples";
            btApplyToSelectedSamples.UseVisualStyleBackColor = true;
            btApplyToSelectedSamples.Click += btApplyToSelectedSamples_Click;
            //
            // grid
            //
            grid.DefaultCol.CellStyle = grid1DefaultCellStyle;
            grid.DefaultCol.ColHdrStyle = grid1DefaultColHdrStyle;
            grid.DisableOnSelectionChanged = false;
            grid.Dock = DockStyle.Fill;
            grid.Header.Height = 16;
            grid.HighlightSelCells = false;
            grid.ImmediateRowResizing = false;
            grid.IsSingleRowHeader = false;
            grid.Location = new Point(0, 0);
            grid.Name = "grid";
            grid.SelCellsBackColor = Color.DodgerBlue;
            grid.SelCellsBackColorNoFocus = Color.DodgerBlue;
            grid.SelCellsForeColor = Color.Black;
            grid.SelCellsForeColorNoFocus = Color.Black;
            grid.SelectionMode = iGSelectionMode.MultiExtended;
            grid.Size = new Size(743, 267);
            grid.TabIndex = 1;
            //
            // FormWellKnownCompounds
            //
            AcceptButton = btOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btCancel;
            ClientSize = new Size(846, 267);
            Controls.Add(grid);
            Controls.Add(pnButtons);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "FormWellKnownCompounds";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Well known compounds";
            FormClosing += FormWellKnownCompounds_FormClosing;
            pnButtons.ResumeLayout(false);
            ((ISupportInitialize)grid).EndInit();
            ResumeLayout(false);
        }
    }
}
