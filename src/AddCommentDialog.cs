/*
 * Shows the batch's earlier comments, one per line, in a read-only box and takes a new one below
 * it. On OK the new text is trimmed and, only if anything is left, stamped with the local time and
 * user name, appended to the batch comments and the batch flagged as modified. Cancel leaves the
 * batch untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UnknownProcessor
{
    /// <summary>
    /// The batch log: the earlier comments above, a new comment below, added when OK is pressed
    /// (before each save, and from Batch > Batch log).
    /// </summary>
    public class AddCommentDialog : Form
    {
        private readonly Batch _batch;

        private SplitContainer split;
        private TextBox tbLog;
        private TextBox tbComment;
        private FlowLayoutPanel pnButtons;
        private Button btOk;
        private Button btCancel;

        public AddCommentDialog(Batch batch)
        {
            _batch = batch;
            InitializeComponent();
            Text = "Batch log - " + batch.Name;
            tbLog.Text = string.Join(Environment.NewLine, batch.Comments);
            ActiveControl = tbComment;
        }

        /// <summary>
        /// The comment is kept in the batch file, so the batch counts as changed.
        /// </summary>
        private void AddToBatchLog(string entry)
        {
            _batch.Comments.Add(entry);
            _batch.SetModified();
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            var comment = tbComment.Text.Trim();
            if (comment.Length > 0)
                AddToBatchLog($"{DateTime.Now:yyyy-MM-dd HH:mm} {Environment.UserName}: {comment}");
            // Setting DialogResult closes the modal form. btOk has no DialogResult of its own, so
            // the entry is stored before the dialog ends.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            split = new SplitContainer();
            tbLog = new TextBox();
            tbComment = new TextBox();
            pnButtons = new FlowLayoutPanel();
            btOk = new Button();
            btCancel = new Button();
            split.Panel1.SuspendLayout();
            split.Panel2.SuspendLayout();
            split.SuspendLayout();
            pnButtons.SuspendLayout();
            SuspendLayout();
            //
            // split
            //
            split.Dock = DockStyle.Fill;
            split.Name = "split";
            split.Orientation = Orientation.Horizontal;
            split.Panel1.Controls.Add(tbLog);
            split.Panel2.Controls.Add(tbComment);
            split.Size = new Size(460, 300);
            split.SplitterDistance = 200;
            //
            // tbLog
            //
            tbLog.Dock = DockStyle.Fill;
            tbLog.Multiline = true;
            tbLog.Name = "tbLog";
            tbLog.ReadOnly = true;
            tbLog.ScrollBars = ScrollBars.Vertical;
            tbLog.TabStop = false;
            //
            // tbComment
            //
            tbComment.AcceptsReturn = true;
            tbComment.Dock = DockStyle.Fill;
            tbComment.Multiline = true;
            tbComment.Name = "tbComment";
            tbComment.TabIndex = 0;
            //
            // btCancel
            //
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Name = "btCancel";
            btCancel.TabIndex = 2;
            btCancel.Text = "Cancel";
            btCancel.UseVisualStyleBackColor = true;
            //
            // btOk
            //
            btOk.Name = "btOk";
            btOk.TabIndex = 1;
            btOk.Text = "OK";
            btOk.UseVisualStyleBackColor = true;
            btOk.Click += btOk_Click;
            //
            // pnButtons
            //
            pnButtons.AutoSize = true;
            pnButtons.Controls.Add(btCancel);
            pnButtons.Controls.Add(btOk);
            pnButtons.Dock = DockStyle.Bottom;
            pnButtons.FlowDirection = FlowDirection.RightToLeft;
            pnButtons.Name = "pnButtons";
            //
            // AddCommentDialog
            //
            CancelButton = btCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(460, 340);
            Controls.Add(split);
            Controls.Add(pnButtons);
            MinimizeBox = false;
            Name = "AddCommentDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            split.Panel1.ResumeLayout(false);
            split.Panel1.PerformLayout();
            split.Panel2.ResumeLayout(false);
            split.Panel2.PerformLayout();
            split.ResumeLayout(false);
            pnButtons.ResumeLayout(false);
            pnButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
