using System;
using System.Reflection;
using System.Windows.Forms;

namespace UnknownProcessor
{
    public static class Program
    {
        /// <summary>
        /// Major.minor.build of the assembly, shown in the main window title.
        /// </summary>
        public static string Version => Assembly.GetExecutingAssembly().GetName().Version.ToString(3);

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An error in a window's handler goes to the logbook, which the main window then opens.
            Application.ThreadException += (sender, e) => Logging.Logging.Exception(e.Exception, "Program");
            Application.Run(new FormSample());
        }
    }
}
