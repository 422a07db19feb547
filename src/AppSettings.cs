using System;
using System.IO;
using System.Xml.Serialization;
using AppSettingsCore;

namespace UnknownProcessor
{
    /// <summary>
    /// The program's settings in three XML files: Common (all users of the machine's data folder,
    /// shown in Tools > Settings), User (window and view choices) and CurrentMethod (kept inside the
    /// current method folder, so it travels with a saved method). A missing or unreadable file gives
    /// the defaults.
    /// </summary>
    public class AppSettings
    {
        private static readonly Lazy<AppSettings> LazyInstance = new Lazy<AppSettings>(() => new AppSettings());

        public static AppSettings Instance => LazyInstance.Value;

        public CommonSettings Common { get; private set; }

        public CurrentMethodSettings CurrentMethod { get; private set; }

        public UserSettings User { get; private set; }

        private static string CommonFileName => Path.Combine(AppPaths.DataPath, "Common.xml");

        private static string UserFileName => Path.Combine(AppPaths.DataPath, "User.xml");

        private AppSettings()
        {
            var firstStart = !File.Exists(CommonFileName);
            Common = Read<CommonSettings>(CommonFileName);
            User = Read<UserSettings>(UserFileName);
            LoadMethod();
            // The trial runs from the first start, when there is no settings file yet. A file without a valid date
            // keeps it empty, and an empty date or one set ahead counts as an expired trial (LicenseChecker).
            if (firstStart)
            {
                Common.FirstUseDate = DateTime.Today;
                Save();
            }
        }

        public void Save()
        {
            Write(CommonFileName, Common);
            Write(UserFileName, User);
            Write(AppPaths.CurrentMethodFileName, CurrentMethod);
        }

        /// <summary>
        /// Raised when the current method's files may have changed, so cached copies are read again.
        /// </summary>
        public static event Action MethodLoaded;

        /// <summary>
        /// Reads the current method's settings again, e.g. after a stored method was copied over them.
        /// </summary>
        public void LoadMethod()
        {
            CurrentMethod = Read<CurrentMethodSettings>(AppPaths.CurrentMethodFileName);
            MethodLoaded?.Invoke();
        }

        private static T Read<T>(string fileName) where T : new()
        {
            if (!File.Exists(fileName))
                return new T();
            try
            {
                using (var stream = File.OpenRead(fileName))
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
            catch (Exception e)
            {
                Logging.Logging.Error($"Settings file {fileName} could not be read, defaults are used: {e.Message}", "AppSettings");
                return new T();
            }
        }

        private static void Write<T>(string fileName, T settings)
        {
            try
            {
                // Serialized in memory first, so a failure can't leave a half-written file.
                using (var memory = new MemoryStream())
                {
                    new XmlSerializer(typeof(T)).Serialize(memory, settings);
                    File.WriteAllBytes(fileName, memory.ToArray());
                }
            }
            catch (Exception e)
            {
                Logging.Logging.Exception(e, "AppSettings.Save");
            }
        }
    }
}
