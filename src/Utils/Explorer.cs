using System;
using System.Diagnostics;

namespace UnknownProcessor.Utils
{
    /// <summary>
    /// Opens a folder in the desktop's file manager, or a URL in the browser. Mono's shell execute
    /// hands neither to the desktop, so outside Windows they go to xdg-open. What can't be opened is
    /// logged, not thrown, since it comes from a menu click.
    /// </summary>
    public static class Explorer
    {
        public static void Open(string path)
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
