using System;
using System.Diagnostics;

namespace UnknownProcessor.Utils
{
    /// <summary>
    /// Opens a folder in the desktop's file manager. Mono's shell execute does not hand folders to
    /// the desktop, so outside Windows the folder goes to xdg-open. A folder that can't be opened is
    /// logged, not thrown, since it comes from a menu click.
    /// </summary>
    public static class Explorer
    {
        public static void OpenFolder(string path)
        {
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    Process.Start(path);
                else
                    Process.Start(new ProcessStartInfo("xdg-open", "\"" + path.Replace("\"", "\\\"") + "\"") { UseShellExecute = false })?.Dispose();
            }
            catch (Exception e)
            {
                Logging.Logging.Error($"Cannot open {path}: {e.Message}", nameof(Explorer));
            }
        }
    }
}
