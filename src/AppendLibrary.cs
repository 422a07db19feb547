using System;
using System.Collections.Generic;

namespace UnknownProcessor
{
    /// <summary>
    /// Adds peak spectra to, and removes hit entries from, the library files the user may edit.
    /// </summary>
    public static class AppendLibrary
    {
        private const string NotYet = "Library search, hits and the hit review window";

        public static void Append(string libraryFileName, IEnumerable<Peak> peaks) => throw new NotImplementedException(NotYet);

        public static void Delete(IEnumerable<Hit> hits) => throw new NotImplementedException(NotYet);
    }
}
