using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace UnknownProcessor
{
    /// <summary>
    /// Base of the rows of a <see cref="FileList{TList,T}"/>: a property set through
    /// <see cref="Set{TValue}"/> marks the owning list modified, so an edit in the grid enables
    /// the editor's OK button.
    /// </summary>
    public abstract class FileListItem
    {
        internal Action Changed;

        protected void Set<TValue>(ref TValue field, TValue value)
        {
            if (EqualityComparer<TValue>.Default.Equals(field, value))
                return;
            field = value;
            Changed?.Invoke();
        }
    }

    /// <summary>
    /// A list kept as XML in one file of the current method, with a shared cached copy for
    /// readers that do not edit it.
    /// </summary>
    public abstract class FileList<TList, T> : List<T>
        where TList : FileList<TList, T>, new()
        where T : FileListItem, new()
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(List<T>));
        private static readonly object CacheLock = new object();
        private static TList _cache;
        private bool _modified;

        static FileList()
        {
            AppSettings.MethodLoaded += () =>
            {
                lock (CacheLock)
                {
                    _cache = null;
                }
            };
        }

        public event EventHandler OnModified;

        public bool Modified
        {
            get => _modified;
            set
            {
                _modified = value;
                OnModified?.Invoke(this, EventArgs.Empty);
            }
        }

        protected abstract string FileName { get; }

        public static TList FromFile()
        {
            var list = new TList();
            list.LoadFromFile();
            return list;
        }

        public static IEnumerable<T> FromCache()
        {
            lock (CacheLock)
            {
                return _cache ?? (_cache = FromFile());
            }
        }

        public static void RefreshCache()
        {
            lock (CacheLock)
            {
                _cache = FromFile();
            }
        }

        public void LoadFromFile()
        {
            Clear();
            // A missing file is an empty list; an unreadable one is logged and also read as empty.
            if (File.Exists(FileName))
            {
                try
                {
                    using (var stream = File.OpenRead(FileName))
                    {
                        AddRange((List<T>)Serializer.Deserialize(stream));
                    }
                }
                catch (Exception e)
                {
                    Logging.Logging.Error("Cannot read " + FileName, GetType().Name);
                    Logging.Logging.Exception(e, GetType().Name);
                }
            }
            ForEach(Watch);
            Modified = false;
        }

        public void WriteToFile()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            using (var stream = File.Create(FileName))
            {
                // The serializer is made for List<T>; a derived list type would be rejected.
                Serializer.Serialize(stream, new List<T>(this));
            }
            // Readers of the cache see the saved list next time (an editor's Deactivate, which
            // also refreshes it, does not come on closing under Mono without a window manager).
            lock (CacheLock)
            {
                _cache = null;
            }
            Modified = false;
        }

        public void AddDefaultItem()
        {
            AddWatched(new T());
            Modified = true;
        }

        protected void AddWatched(T item)
        {
            Watch(item);
            Add(item);
        }

        private void Watch(T item)
        {
            item.Changed = () => Modified = true;
        }
    }
}
