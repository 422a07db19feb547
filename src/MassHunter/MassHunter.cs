using System.IO;
using AppSettingsCore;

namespace UnknownProcessor.MassHunter
{
    public static class MassHunter
    {
        /// <summary>
        /// Stands for the MassHunter installation's home folder, which is not on this machine: a
        /// folder in the program's data folder.
        /// </summary>
        public static string CustomerHomeDirectoryName => Path.Combine(AppPaths.DataPath, "MassHunter");
    }
}
