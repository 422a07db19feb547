using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace UnknownProcessor.Extensions
{
    public static class FormExtensions
    {
        public static void RestoreIfMinimized(this Form form)
        {
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// The bounds to store: the normal-state bounds also while the form is minimized or maximized.
        /// </summary>
        public static Rectangle SaveBounds(this Form form)
        {
            return form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
        }

        /// <summary>
        /// Moves a window of the given size, placed at location, so that it lies inside the working
        /// area of the screen holding that location.
        /// </summary>
        public static Point EnsureLocation(this Point location, Size size)
        {
            var area = Screen.FromPoint(location).WorkingArea;
            var x = Math.Max(area.Left, Math.Min(location.X, area.Right - size.Width));
            var y = Math.Max(area.Top, Math.Min(location.Y, area.Bottom - size.Height));
            return new Point(x, y);
        }

        /// <summary>
        /// DoubleBuffered is protected on Control; this sets it on controls that are not subclassed.
        /// </summary>
        public static void SetDoubleBuffered(this Control control)
        {
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(control, true, null);
        }
    }
}
