using System;
using System.Windows.Forms;

namespace UnknownProcessor.Utils
{
    /// <summary>
    /// Shows the wait cursor for the lifetime of a using block and then puts the previous cursor back,
    /// so nested blocks keep the wait cursor until the outermost one ends.
    /// </summary>
    public class HourGlass : IDisposable
    {
        private readonly Cursor _previous;

        public HourGlass()
        {
            _previous = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = _previous;
        }
    }
}
