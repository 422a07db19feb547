/*
 * Holds each kind of batch item in a List<T> and tracks a current item, a selection and three
 * change flags. Calls that change data set a flag and call Batch.RaiseChanged: true for item or
 * list changes, false for selection changes. Later, the batch calls InvokeChangeHandlers and
 * InvokeSelectionHandlers, which read and clear the flags and raise the matching events. Add and
 * remove take SyncRoot, so that threads adding items do not corrupt the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnknownProcessor
{
    /// <summary>
    /// A master list of the batch with a current item, a selection and change events. Changes
    /// are flagged here and the events are raised by Batch.InvokeChangeHandlers and
    /// Batch.InvokeSelectionHandlers; only a new Current is announced at once.
    /// </summary>
    public class ItemList<T> : List<T>, IMasterList where T : Item
    {
        private T _current;
        /// <summary>
        /// Volatile because AddItem may run on analysis threads while other code reads and clears
        /// these flags.
        /// </summary>
        private volatile bool _itemModified;
        private volatile bool _listModified;
        private volatile bool _selectionChanged;

        public ItemList(Batch batch)
        {
            Batch = batch;
        }

        public Batch Batch { get; }

        /// <summary>
        /// Other code that reads or reorders the list, such as Liner.SortLineups, locks this same
        /// object.
        /// </summary>
        public object SyncRoot { get; } = new object();

        public event Action OnCurrentChanged;
        public event Action OnSelectionChanged;
        public event Action OnListModified;
        public event Action OnItemModified;

        /// <summary>
        /// Setting raises OnCurrentChanged even when the value does not change, so the other
        /// windows can be brought to the current item.
        /// </summary>
        public T Current
        {
            get => _current;
            set
            {
                _current = value;
                OnCurrentChanged?.Invoke();
            }
        }

        public List<T> Selection { get; private set; } = new List<T>();

        /// <summary>
        /// Stays true until ClearFlags or InvokeChangeHandlers resets both flags.
        /// </summary>
        public bool IsModified => _itemModified || _listModified;

        public bool IsSelectionChanged => _selectionChanged;

        public void SetSelection(IEnumerable<T> items)
        {
            // A null argument gives an empty selection, and nulls and duplicates are dropped: [a,
            // null, a] becomes [a].
            Selection = items?.Where(i => i != null).Distinct().ToList() ?? new List<T>();
            _selectionChanged = true;
            Batch?.RaiseChanged(false);
        }

        public void SetItemModified()
        {
            _itemModified = true;
            Batch?.RaiseChanged(true);
        }

        public void SetListModified()
        {
            _listModified = true;
            Batch?.RaiseChanged(true);
        }

        /// <summary>
        /// Adds an item to the batch; safe to call from the analysis threads.
        /// </summary>
        public void AddItem(T item)
        {
            lock (SyncRoot)
            {
                Add(item);
            }
            // Runs after the lock is released, so Batch.RaiseChanged is never called while
            // SyncRoot is held.
            item.SetList(this);
            SetListModified();
        }

        public void RemoveItem(T item)
        {
            lock (SyncRoot)
            {
                if (!Remove(item))
                    return;
                // A removed item also leaves the selection and Current, but neither
                // OnCurrentChanged nor the selection flag is raised for it.
                Selection.Remove(item);
                if (_current == item)
                    _current = null;
            }
            SetListModified();
        }

        public new int RemoveAll(Predicate<T> match)
        {
            int removed;
            lock (SyncRoot)
            {
                removed = base.RemoveAll(match);
                // Example: list [a, b, c] with b removed; selection [b, c] becomes [c], and a
                // Current of b becomes null. The list is flagged only when something was removed.
                Selection.RemoveAll(i => !Contains(i));
                if (_current != null && !Contains(_current))
                    _current = null;
            }
            if (removed > 0)
                SetListModified();
            return removed;
        }

        public new void Clear()
        {
            lock (SyncRoot)
            {
                base.Clear();
                // The windows that follow the selection (spectrum view) must drop the old items,
                // e.g. after an undo.
                Selection = new List<T>();
                _selectionChanged = true;
                _current = null;
            }
            SetListModified();
        }

        /// <summary>
        /// Unlike AddItem, this takes no lock, does not call SetList and sets no flag; an item of
        /// another type throws InvalidCastException.
        /// </summary>
        void IMasterList.Add(Item item) => Add((T)item);

        internal void ClearFlags()
        {
            _itemModified = false;
            _listModified = false;
            _selectionChanged = false;
        }

        internal void InvokeChangeHandlers()
        {
            // The flags are cleared before the handlers run, so a change a handler makes is kept
            // for the next call instead of being wiped.
            var listModified = _listModified;
            var itemModified = _itemModified;
            _listModified = false;
            _itemModified = false;
            if (listModified)
                OnListModified?.Invoke();
            if (itemModified)
                OnItemModified?.Invoke();
        }

        internal void InvokeSelectionHandlers()
        {
            if (!_selectionChanged)
                return;
            _selectionChanged = false;
            OnSelectionChanged?.Invoke();
        }
    }

    public class SampleList : ItemList<Sample>
    {
        public SampleList(Batch batch) : base(batch)
        {
        }

        /// <summary>
        /// Going through AddItem gives the sample its list and flags the list as modified.
        /// </summary>
        public Sample NewSample()
        {
            var sample = new Sample();
            AddItem(sample);
            return sample;
        }
    }

    public class ChromatogramList : ItemList<Chromatogram>
    {
        public ChromatogramList(Batch batch) : base(batch)
        {
        }
    }

    public class PeakList : ItemList<Peak>
    {
        public PeakList(Batch batch) : base(batch)
        {
        }
    }

    public class HitList : ItemList<Hit>
    {
        public HitList(Batch batch) : base(batch)
        {
        }
    }

    public class LineupList : ItemList<Lineup>
    {
        public LineupList(Batch batch) : base(batch)
        {
        }
    }
}
