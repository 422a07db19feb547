using System.Collections.Generic;
using System.Linq;

namespace UnknownProcessor
{
    /// <summary>
    /// Snapshots of the batch (its text form, in memory) taken after changes; the newest is the
    /// batch as it is now, so an undo goes back to the one before it.
    /// </summary>
    public static partial class BatchUndoService
    {
        /// <summary>
        /// The oldest snapshots are dropped beyond this many, to bound the memory they take.
        /// </summary>
        private const int MaxSnapshots = 50;

        private static readonly object UndoLock = new object();
        private static readonly List<string> Snapshots = new List<string>();

        public static void WriteToUndo(Batch batch)
        {
            var text = BatchPersisterService.ToText(batch, batch.SampleList.ToList(), batch.BatchPath, true);
            lock (UndoLock)
            {
                // A snapshot equal to the newest (nothing changed since) is not taken twice.
                if (Snapshots.Count == 0 || Snapshots[Snapshots.Count - 1] != text)
                    Snapshots.Add(text);
                if (Snapshots.Count > MaxSnapshots)
                    Snapshots.RemoveAt(0);
            }
            batch.IsSavedToUndo = true;
            batch.InvokeUndoStackChanged();
        }

        /// <summary>
        /// Drops the newest snapshot and gives the batch the one before it. The chromatograms keep
        /// the signals they had, so nothing is read from the data files again.
        /// </summary>
        public static void ReadFromUndo(Batch batch)
        {
            string text;
            lock (UndoLock)
            {
                if (Snapshots.Count < 2)
                    return;
                Snapshots.RemoveAt(Snapshots.Count - 1);
                text = Snapshots[Snapshots.Count - 1];
            }
            var points = batch.ChromatogramList.GroupBy(c => c.Key).ToDictionary(g => g.Key, g => g.First().ChromatogramPoints);
            batch.Clear();
            batch.Comments.Clear();
            BatchPersisterService.FromText(batch, text.Split('\n'), batch.BatchPath, true);
            foreach (var chromatogram in batch.ChromatogramList)
            {
                if (points.TryGetValue(chromatogram.Key, out var p))
                    chromatogram.ChromatogramPoints = p;
            }
            batch.IsSavedToUndo = true;
            batch.InvokeUndoStackChanged();
        }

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
