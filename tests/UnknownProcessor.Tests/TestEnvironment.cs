using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace UnknownProcessor.Tests
{
    /// <summary>
    /// Points the per-user folder (XDG_CONFIG_HOME, which Mono's ApplicationData follows), and so the program's data
    /// folder, at a fresh temporary folder before anything reads the settings.
    /// </summary>
    public static class TestEnvironment
    {
        public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "UnknownProcessorTests-" + Guid.NewGuid().ToString("N"));

        static TestEnvironment()
        {
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", DataPath);
            // Folders and URLs the program opens for the user go to xdg-open: a do-nothing one comes first on the PATH.
            var bin = Directory.CreateDirectory(Path.Combine(DataPath, "bin")).FullName;
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\nexit 0\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(bin, "xdg-open") + "\"")?.WaitForExit();
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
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
    
        /// <summary>
        /// Runs a form's private event handler as a click would, answering each modal dialog it opens:
        /// answer gets the dialog and returns the result to close it with, or null to leave it open.
        /// </summary>
        public static void Click(Form form, string handler, Func<Form, DialogResult?> answer)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, args) =>
                          {
                              foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                                  if (answer(dialog) is DialogResult result)
                                      dialog.DialogResult = result;
                          };
            timer.Start();
            try
            {
                form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
            }
            finally
            {
                timer.Dispose();
            }
        }
    }
}
