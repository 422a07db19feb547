using System;
using System.Collections.Generic;

namespace UnknownProcessor
{
    /// <summary>
    /// Snapshots of the batch taken after changes; the newest is the batch as it is now, so an
    /// undo goes back to the one before it.
    /// </summary>
    public static partial class BatchUndoService
    {
        private const string NotYet = "Batch files: open, save, save as, merge, recent batches, batch log, undo and the sample table's own jobs";
        private static readonly object UndoLock = new object();
        private static readonly Stack<string> Snapshots = new Stack<string>();

        public static void WriteToUndo(Batch batch) => throw new NotImplementedException(NotYet);

        public static void ReadFromUndo(Batch batch) => throw new NotImplementedException(NotYet);

        public static void ClearUndo()
        {
            lock (UndoLock)
            {
                Snapshots.Clear();
            }
        }

        public static bool CanUndo()
        {
            lock (UndoLock)
            {
                return Snapshots.Count > 1;
            }
        }

        public static int UndoSize()
        {
            lock (UndoLock)
            {
                return Snapshots.Count;
            }
        }
    }
}
