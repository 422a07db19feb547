using System;
using System.Collections.Generic;
using System.Linq;

namespace UnknownProcessor
{
    /// <summary>
    /// Searches a spectrum in the libraries of the library list, which are loaded once and kept
    /// until the list changes or they are unloaded.
    /// </summary>
    public partial class SpectrumSearch
    {
        private static readonly object LibrariesLock = new object();
        private static readonly Dictionary<string, List<LibEntry>> Libraries = new Dictionary<string, List<LibEntry>>();

        public static void UnloadLibraries()
        {
            lock (LibrariesLock)
            {
                Libraries.Clear();
            }
        }

        public static void PreloadLibraries() => ReloadLibrariesIfNeeded();

        /// <summary>
        /// Drops the loaded libraries that are no longer listed and loads the listed ones that are
        /// not loaded yet.
        /// </summary>
        public static void ReloadLibrariesIfNeeded()
        {
            var definitions = LibraryDefinitionList.FromCache().Where(d => !string.IsNullOrWhiteSpace(d.FileName)).ToList();
            var fileNames = definitions.Select(d => d.FileName).ToList();
            lock (LibrariesLock)
            {
                // A library whose file was written since it was loaded (e.g. by AppendLibrary) is
                // loaded again.
                foreach (var fileName in Libraries.Keys.Where(f => !fileNames.Contains(f) || IsChanged(f)).ToList())
                    Libraries.Remove(fileName);
                foreach (var fileName in fileNames.Where(f => !Libraries.ContainsKey(f)))
                    Libraries[fileName] = LoadLibrary(fileName);
                foreach (var definition in definitions)
                    Libraries[definition.FileName].ForEach(e => e.LibraryPriority = definition.Priority);
            }
        }
    }
}
