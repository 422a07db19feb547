using System;
using System.Collections.Generic;
using System.IO;
using AppSettingsCore;

namespace UnknownProcessor.Logging
{
    /// <summary>
    /// Appends each entry to Logbook.log in the data folder and keeps the entries of this run for
    /// the logbook window. Callers log from worker threads too, hence the lock.
    /// </summary>
    public static class Logging
    {
        private static readonly object Lock = new object();
        private static readonly List<string> EntryList = new List<string>();
        private static bool _hasNewError;

        /// <summary>
        /// Set by Error and Exception; the main window polls it to open the logbook.
        /// </summary>
        public static bool HasNewError
        {
            get { lock (Lock) return _hasNewError; }
            set { lock (Lock) _hasNewError = value; }
        }

        /// <summary>
        /// A copy of this run's entries, oldest first.
        /// </summary>
        public static IReadOnlyList<string> Entries
        {
            get { lock (Lock) return EntryList.ToArray(); }
        }

        private static string LogFileName => Path.Combine(AppPaths.DataPath, "Logbook.log");

        public static void Info(string message, string source) => Write("Info", message, source, false);

        public static void Debug(string message, string source) => Write("Debug", message, source, false);

        public static void Error(string message, string source) => Write("Error", message, source, true);

        public static void Exception(Exception ex, string source) => Write("Exception", ex?.ToString(), source, true);

        private static void Write(string level, string message, string source, bool isError)
        {
            var entry = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}\t{level}\t{source}\t{message}";
            lock (Lock)
            {
                EntryList.Add(entry);
                if (isError)
                    _hasNewError = true;
                try
                {
                    File.AppendAllText(LogFileName, entry + Environment.NewLine);
                }
                catch (IOException)
                {
                    // The entry stays in memory; a log that can't be written must not stop the program.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
