using System.Collections;

namespace UnknownProcessor
{
    /// <summary>
    /// Base of everything a batch holds. An item knows the master list it is in, and through it
    /// its batch.
    /// </summary>
    public class Item
    {
        public IMasterList List { get; private set; }

        public Batch Batch => List?.Batch;

        /// <summary>
        /// Marks the item for the next write of the batch (see Batch.SetItemsSaveFlag).
        /// </summary>
        public bool SaveFlag { get; set; }

        public void SetList(IMasterList list)
        {
            List = list;
        }

        /// <summary>
        /// Tells the batch that this item changed: the open windows repaint it on the next tick,
        /// and the batch counts as unsaved.
        /// </summary>
        public void SetModified()
        {
            List?.SetItemModified();
        }
    }

    /// <summary>
    /// The non-generic face of the batch's master lists, used when items are moved from one
    /// batch to another.
    /// </summary>
    public interface IMasterList : IEnumerable
    {
        Batch Batch { get; }

        bool IsModified { get; }

        bool IsSelectionChanged { get; }

        void Add(Item item);

        void Clear();

        void SetItemModified();

        void SetListModified();
    }
}
