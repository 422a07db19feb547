using System;
using System.IO;

namespace UnknownProcessor.Extensions
{
    public static class PathExtensions
    {
        /// <summary>
        /// toPath relative to the folder fromPath, e.g. "C:\Data\Batch" and "C:\Data\Run1\S1.D" give
        /// "..\Run1\S1.D". Paths on different drives can't be made relative and come back unchanged.
        /// </summary>
        public static string MakeRelativePath(this string fromPath, string toPath)
        {
            if (string.IsNullOrEmpty(fromPath) || string.IsNullOrEmpty(toPath))
                return toPath;

            var separator = Path.DirectorySeparatorChar.ToString();
            var fromUri = new Uri(Path.GetFullPath(fromPath).TrimEnd(Path.DirectorySeparatorChar) + separator);
            var toUri = new Uri(Path.GetFullPath(toPath));
            if (fromUri.Scheme != toUri.Scheme)
                return toPath;

            var relative = Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString());
            return relative.Replace('/', Path.DirectorySeparatorChar);
        }
    }
}
