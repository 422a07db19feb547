using System;
using System.IO;

namespace AppSettingsCore
{
    /// <summary>
    /// The per-user data folder holds the common and user settings, the log, and the method folders
    /// "&lt;name&gt;.m"; the current method is "current.m". A method keeps its settings files in its
    /// "&lt;ProductName&gt;" subfolder, so a stored method can be copied over the current one.
    /// </summary>
    public static class AppPaths
    {
        public static string DataPath => CreatedFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ProductNameService.ProductName));

        public static string MethodPath => DataPath;

        public static string CurrentMethodPath => CreatedFolder(Path.Combine(MethodPath, "current.m"));

        public static string DefaultReportTemplatePath => CreatedFolder(Path.Combine(DataPath, "Report templates"));

        public static string CurrentMethodFileName => MethodFile("CurrentMethod.xml");

        public static string IntegratorParameterListFileName => MethodFile("IntegratorParameters.xml");

        public static string LibraryListFileName => MethodFile("LibraryList.xml");

        public static string LineupParametersListFileName => MethodFile("LineupParameters.xml");

        public static string WellKnownCompoundsFileName => MethodFile("WellKnownCompounds.xml");

        public static string WellKnownGroupsFileName => MethodFile("WellKnownGroups.xml");

        public static string RiCalFileName => MethodFile("RiCalibration.xml");

        private static string MethodFile(string fileName) => Path.Combine(CreatedFolder(Path.Combine(CurrentMethodPath, ProductNameService.ProductName)), fileName);

        private static string CreatedFolder(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
