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
        private const string NotYet = "Library search, hits and the hit review window";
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
            var fileNames = LibraryDefinitionList.FromCache().Select(d => d.FileName).ToList();
            lock (LibrariesLock)
            {
                foreach (var fileName in Libraries.Keys.Except(fileNames).ToList())
                    Libraries.Remove(fileName);
                foreach (var fileName in fileNames.Where(f => !Libraries.ContainsKey(f)))
                    Libraries[fileName] = LoadLibrary(fileName);
            }
        }

        private static List<LibEntry> LoadLibrary(string fileName) => throw new NotImplementedException(NotYet);

        public List<LibEntryValues> DoSearch(string columnPhase, SpectrumPoints spectrum, double ri) =>
            throw new NotImplementedException(NotYet);
    }
}
