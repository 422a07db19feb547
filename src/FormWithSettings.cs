using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using UnknownProcessor.Extensions;

namespace UnknownProcessor
{
    /// <summary>
    /// Base of the program's windows: keeps each window's bounds (per screen setup) in the user
    /// settings and the layouts of its grids (per form type and grid Name) in the current method.
    /// Both are restored on load and stored when the window closes.
    /// </summary>
    public class FormWithSettings : Form
    {
        /// <summary>
        /// Identifies the screen setup: the same forms get other bounds on another monitor arrangement.
        /// </summary>
        public static long TotalScreenPixels => Screen.AllScreens.Sum(s => (long)s.Bounds.Width * s.Bounds.Height);

        private static List<FormWithSettings> OpenForms => Application.OpenForms.OfType<FormWithSettings>().ToList();

        public static void InvalidateAllOpenForms()
        {
            foreach (var form in OpenForms)
                form.Invalidate(true);
        }

        public static void SaveAllOpenFormsSettings()
        {
            foreach (var form in OpenForms)
                form.SaveFormWithSettings();
        }

        public static void LoadAllOpenFormsGridSettings()
        {
            foreach (var form in OpenForms)
                form.LoadGridSettings();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadFormWithSettings();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The other open windows are stored too: closing the main window ends the program
            // without closing them one by one.
            SaveAllOpenFormsSettings();
            SaveFormWithSettings();
            AppSettings.Instance.Save();
            base.OnFormClosed(e);
        }

        public virtual void SaveFormWithSettings()
        {
            AppSettings.Instance.User.FormRectangles.Set(TotalScreenPixels, GetType(), this.SaveBounds());
            foreach (var grid in Grids(this))
                SaveGridSettings(grid);
        }

        public void LoadFormWithSettings()
        {
            var bounds = AppSettings.Instance.User.FormRectangles.Get(TotalScreenPixels, GetType());
            // Bounds off every screen (a monitor since removed) are ignored, so no window opens out of reach.
            if (bounds.HasValue && Screen.AllScreens.Any(s => s.WorkingArea.IntersectsWith(bounds.Value)))
            {
                StartPosition = FormStartPosition.Manual;
                if (FormBorderStyle == FormBorderStyle.Sizable || FormBorderStyle == FormBorderStyle.SizableToolWindow)
                    Bounds = bounds.Value;
                else
                    Location = bounds.Value.Location;
            }
            LoadGridSettings();
        }

        public void SaveGridSettings(Grid.Grid grid)
        {
            AppSettings.Instance.CurrentMethod.GridLayouts.Set(GridKey(grid), grid.LayoutObject.Text);
        }

        /// <summary>
        /// Applies the stored layouts to the grids placed on the form; grids sharing a Name share one layout.
        /// </summary>
        public void LoadGridSettings()
        {
            foreach (var grid in Grids(this))
            {
                var text = AppSettings.Instance.CurrentMethod.GridLayouts.Get(GridKey(grid));
                if (string.IsNullOrEmpty(text) || text == grid.LayoutObject.Text)
                    continue;
                try
                {
                    grid.LayoutObject.Text = text;
                }
                catch (Exception ex)
                {
                    // A layout stored for other columns is dropped rather than stopping the window.
                    Logging.Logging.Debug($"Grid layout {GridKey(grid)} not applied: {ex.Message}", "LoadGridSettings");
                }
            }
        }

        private string GridKey(Grid.Grid grid) => GetType().Name + "." + grid.Name;

        private static IEnumerable<Grid.Grid> Grids(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is Grid.Grid grid)
                    yield return grid;
                foreach (var child in Grids(control))
                    yield return child;
            }
        }
    }
}
