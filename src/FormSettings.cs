/*
 * Shows one shared settings window in which a tree of categories picks which object of
 * AppSettings.Instance.Common the property grid edits. Selecting a node swaps the grid's
 * SelectedObject, so edits go straight into the live settings objects. The tree's width is
 * restored from user settings on load, and on each loss of activation it is written back and
 * AppSettings is saved.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using UnknownProcessor.Extensions;

namespace UnknownProcessor
{
    public class FormSettings : FormWithSettings
    {
        private bool _settingsLoaded;

        private static FormSettings _instance;

        private IContainer components;
        private Panel pnButtons;
        private Button btClose;
        private PropertyGrid grid;
        private TreeView tree;
        private Splitter splitter1;

        public FormSettings()
        {
            InitializeComponent();
        }

        public static void ShowInstance(bool dialog = false)
        {
            // A modal showing disposes the window afterwards, so the next call builds a fresh one
            // here.
            if (_instance == null || _instance.IsDisposed)
                _instance = new FormSettings();

            // A window already open modelessly cannot be shown modally: it is brought up instead.
            if (dialog && !_instance.Visible)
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

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            LoadSettings();


            // The width read here is the one OnDeactivate stores.
            tree.Width = AppSettings.Instance.User.FormSettingsTreeWidth;
            tree.ExpandAll();
            // Setting the selected node raises AfterSelect, so the grid opens on the sample
            // settings.
            tree.SelectedNode = tree.Nodes["Sample"];
        }


        protected override void OnDeactivate(EventArgs e)
        {
            // This runs on every loss of activation, not only on close, so settings are saved
            // whenever the user switches away.
            AppSettings.Instance.User.FormSettingsTreeWidth = tree.Width;

            SaveSettings();
            AppSettings.Instance.Save();
            base.OnDeactivate(e);
        }

        private void LoadSettings()
        {
            _settingsLoaded = true;
        }

        private void SaveSettings()
        {
            // Nothing is saved before OnLoad has run LoadSettings.
            if (!_settingsLoaded) return;
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Matching is on the node Name, not its displayed Text, so "FID" is handled as "Fid";
            // a node with no case leaves the grid on its previous object.
            switch (e.Node.Name)
            {
                case "Zoom":
                    grid.SelectedObject = AppSettings.Instance.Common.ZoomSettings;
                    break;
                case "Fid":
                    grid.SelectedObject = AppSettings.Instance.Common.ZoomSettings.FidZoomRange;
                    break;
                case "Tic":
                    grid.SelectedObject = AppSettings.Instance.Common.ZoomSettings.TicZoomRange;
                    break;
                case "Sample":
                    grid.SelectedObject = AppSettings.Instance.Common.SampleSettings;
                    break;
                case "UserInterface":
                    grid.SelectedObject = AppSettings.Instance.Common.UserInterfaceSettings;
                    break;
                case "Computing":
                    grid.SelectedObject = AppSettings.Instance.Common.ComputingSettings;
                    break;
                case "PeakTableURLs":
                    grid.SelectedObject = AppSettings.Instance.Common.UrlTemplateSettings;
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking works from the last added control, so the bottom panel and the left tree take
        /// their space before the splitter and the filling grid.
        /// </summary>
        private void InitializeComponent()
        {
            TreeNode fidNode = new TreeNode("FID");
            TreeNode ticNode = new TreeNode("TIC");
            TreeNode zoomNode = new TreeNode("Zoom", new TreeNode[] { fidNode, ticNode });
            TreeNode sampleNode = new TreeNode("Sample");
            TreeNode peakTableUrlsNode = new TreeNode("Peak table URLs");
            TreeNode computingNode = new TreeNode("Computing");
            TreeNode userInterfaceNode = new TreeNode("User interface");
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSettings));
            pnButtons = new Panel();
            btClose = new Button();
            grid = new PropertyGrid();
            tree = new TreeView();
            splitter1 = new Splitter();
            pnButtons.SuspendLayout();
            SuspendLayout();
            //
            // pnButtons
            //
            pnButtons.Controls.Add(btClose);
            pnButtons.Dock = DockStyle.Bottom;
            pnButtons.Location = new Point(0, 418);
            pnButtons.Name = "pnButtons";
            pnButtons.Size = new Size(499, 30);
            pnButtons.TabIndex = 1;
            //
            // btClose
            //
            btClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btClose.DialogResult = DialogResult.Cancel;
            btClose.Location = new Point(421, 3);
            btClose.Name = "btClose";
            btClose.Size = new Size(75, 23);
            btClose.TabIndex = 0;
            btClose.Text = "Close";
            btClose.UseVisualStyleBackColor = true;
            btClose.Click += btClose_Click;
            //
            // grid
            //
            grid.Dock = DockStyle.Fill;
            grid.Location = new Point(194, 0);
            grid.Name = "grid";
            grid.Size = new Size(305, 418);
            grid.TabIndex = 4;
            //
            // tree
            //
            tree.Dock = DockStyle.Left;
            tree.HideSelection = false;
            tree.Location = new Point(0, 0);
            tree.MinimumSize = new Size(25, 4);
            tree.Name = "tree";
            fidNode.Name = "Fid";
            fidNode.Text = "FID";
            ticNode.Name = "Tic";
            ticNode.Text = "TIC";
            zoomNode.Name = "Zoom";
            zoomNode.Text = "Zoom";
            sampleNode.Name = "Sample";
            sampleNode.Text = "Sample";
            peakTableUrlsNode.Name = "PeakTableURLs";
            peakTableUrlsNode.Text = "Peak table URLs";
            computingNode.Name = "Computing";
            computingNode.Text = "Computing";
            userInterfaceNode.Name = "UserInterface";
            userInterfaceNode.Text = "User interface";
            tree.Nodes.AddRange(new TreeNode[] { zoomNode, sampleNode, peakTableUrlsNode, computingNode, userInterfaceNode });
            tree.Size = new Size(191, 418);
            tree.TabIndex = 5;
            tree.AfterSelect += tree_AfterSelect;
            //
            // splitter1
            //
            splitter1.Location = new Point(191, 0);
            splitter1.Name = "splitter1";
            splitter1.Size = new Size(3, 418);
            splitter1.TabIndex = 6;
            splitter1.TabStop = false;
            //
            // FormSettings
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(499, 448);
            Controls.Add(grid);
            Controls.Add(splitter1);
            Controls.Add(tree);
            Controls.Add(pnButtons);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormSettings";
            Text = "Settings";
            pnButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
