using System;
using System.IO;
using System.Windows.Forms;

namespace UnknownProcessor.Tests
{
    /// <summary>
    /// Points the program's data folder at a fresh temporary folder before anything reads the settings.
    /// </summary>
    public static class TestEnvironment
    {
        public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "UnknownProcessorTests-" + Guid.NewGuid().ToString("N"));

        static TestEnvironment()
        {
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("UNKNOWNPROCESSOR_DATA", DataPath);
        }

        public static void Init()
        {
        }

        public static string NewFolder()
        {
            var path = Path.Combine(DataPath, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Pumps the message loop until the condition holds or the time is up.</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }
    }
}
