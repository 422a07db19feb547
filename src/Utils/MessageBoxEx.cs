using System.Windows.Forms;

namespace UnknownProcessor.Utils
{
    public static class MessageBoxEx
    {
        /// <summary>
        /// Like MessageBox.Show, but safe to call from a worker thread: the box is shown on the
        /// owner's thread.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (owner is Control control && control.InvokeRequired)
                return (DialogResult)control.Invoke(new System.Func<DialogResult>(() => MessageBox.Show(owner, text, caption, buttons, icon)));
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
