/*
 * Puts a row of buttons at the top of a task window, each opening another task window for the same
 * batch. Each host form gets one instance. The constructor hooks the host's Activated and
 * FormClosed events and registers an application-wide message filter. Activation stores the host
 * in the shared CurrentTaskWindow, and PreFilterMessage uses that value to pick the one instance
 * that turns Alt+letter into a button click. Activation also moves focus to the host's main
 * control. FormClosed removes the filter and the event hooks.
 */
using System;
using System.Windows.Forms;
using UnknownProcessor.Utils;

namespace UnknownProcessor
{
    // Alt+Letter shortcuts for opening views.
    // Supported keys: S=Sample, P=Peak, H=Hit, L=Lineup, C=Chromatogram,
    // I=IonChromatogram, X=Spectrum, U=Structure, R=Report, E=Export.
    // PreFilterMessage handles the keys only for the tracked active task window.
    public partial class WindowButtons : UserControl, IMessageFilter
    {
        /// <summary>
        /// Win32 message codes. Alt+letter normally arrives as WM_SYSKEYDOWN, and plain keys arrive
        /// as WM_KEYDOWN, so both are checked.
        /// </summary>
        private const int WmKeyDown = 0x0100;
        private const int WmSysKeyDown = 0x0104;

        /// <summary>
        /// Raised by the export button. With no subscriber, the button shows a message box instead.
        /// </summary>
        public event EventHandler ClickExportButton;

        private readonly Batch _batch;
        private readonly Form _hostForm;

        /// <summary>
        /// Shared by all instances and set by FormOnActivated to the host that was activated last.
        /// Closing a window does not reset it here, which is why PreFilterMessage also tests
        /// IsDisposed.
        /// </summary>
        public static FormWithSettings CurrentTaskWindow { get; set; }

        /// <summary>
        /// Only forwards to the constructor, which already attaches the control to parent, so
        /// callers may ignore the return value.
        /// </summary>
        public static WindowButtons SetParent(Control parent, Batch batch)
        {
            return new WindowButtons(batch, parent);
        }

        public WindowButtons(Batch batch, Control parent)
        {
            _batch = batch;
            // The parent must already sit on a form: a null result from FindForm makes the event
            // subscription below throw a NullReferenceException.
            _hostForm = parent.FindForm();
            InitializeComponent();
            Parent = parent;
            _hostForm.Activated += FormOnActivated;
            _hostForm.FormClosed += HostFormOnFormClosed;
            // The filter receives messages for the whole process until HostFormOnFormClosed
            // removes it.
            Application.AddMessageFilter(this);

            // Disables the host's own button and shows its red image. The first matching case
            // wins. FormStructure, FormReport and any other host type match no case, so every
            // button stays enabled for them.
            switch (_hostForm)
            {
                case FormHit _:
                    btHit.Enabled = false;
                    btHit.BackgroundImage = Properties.Resources.HitRed;
                    break;
                case FormSample _:
                    btSample.Enabled = false;
                    btSample.BackgroundImage = Properties.Resources.SampleRed;
                    break;
                case FormPeak _:
                    btPeak.Enabled = false;
                    btPeak.BackgroundImage = Properties.Resources.PeakRed;
                    break;
                case FormIonChromatogram _:
                    btIonChromatogram.Enabled = false;
                    btIonChromatogram.BackgroundImage = Properties.Resources.IonChromatogramRed;
                    break;
                case FormSpectrum _:
                    btSpectrum.Enabled = false;
                    btSpectrum.BackgroundImage = Properties.Resources.SpectrumRed;
                    break;
                case FormLineup _:
                    btLineup.Enabled = false;
                    btLineup.BackgroundImage = Properties.Resources.LineupRed;
                    break;
                case FormChromatogram _:
                    btChromatogram.Enabled = false;
                    btChromatogram.BackgroundImage = Properties.Resources.ChromatgramRed;
                    break;
            }
            Dock = DockStyle.Top;
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != WmKeyDown && m.Msg != WmSysKeyDown)
            {
                return false;
            }
            // Every open task window installs its own filter and filters are application-wide, so
            // without this check one Alt+letter would fire on every panel; only the panel whose
            // host form was last activated reacts.
            // When the last activated window has closed and no other was activated since (no
            // window manager), the window holding the focus reacts.
            if (_hostForm == null || _hostForm.IsDisposed ||
                !(ReferenceEquals(CurrentTaskWindow, _hostForm) || ((CurrentTaskWindow == null || CurrentTaskWindow.IsDisposed) && _hostForm.ContainsFocus)))
            {
                return false;
            }
            // A key aimed at a window without these buttons (a dialog, the settings) is left to
            // that window, so its own Alt mnemonics work.
            var target = Control.FromChildHandle(m.HWnd)?.FindForm();
            // Controls.Find matches on Name, which InitializeComponent sets to "WindowButtons". If
            // the handle belongs to no managed control, target is null and handling continues.
            if (target != null && target.Controls.Find(Name, true).Length == 0)
            {
                return false;
            }

            // Requires Alt and rejects any Shift or Control, so Alt+Shift+S and Ctrl+Alt (AltGr)
            // combinations pass through untouched.
            const Keys modifiersToRequire = Keys.Alt;
            const Keys modifiersToDisallow = Keys.Shift | Keys.Control;
            if ((Control.ModifierKeys & modifiersToRequire) != modifiersToRequire ||
                (Control.ModifierKeys & modifiersToDisallow) != 0)
            {
                return false;
            }

            // WParam carries the virtual-key code, which matches the Keys letter values. Returning
            // true consumes the key. PerformClick does nothing on a disabled or hidden button, yet
            // the key is still consumed, for example Alt+H inside FormHit. Letters with no case
            // return false and reach the form as usual.
            switch ((Keys)m.WParam.ToInt32())
            {
                case Keys.S:
                    btSample.PerformClick();
                    return true;
                case Keys.P:
                    btPeak.PerformClick();
                    return true;
                case Keys.H:
                    btHit.PerformClick();
                    return true;
                case Keys.L:
                    btLineup.PerformClick();
                    return true;
                case Keys.C:
                    btChromatogram.PerformClick();
                    return true;
                case Keys.I:
                    btIonChromatogram.PerformClick();
                    return true;
                case Keys.X:
                    btSpectrum.PerformClick();
                    return true;
                case Keys.U:
                    btStructure.PerformClick();
                    return true;
                case Keys.R:
                    btReport.PerformClick();
                    return true;
                case Keys.E:
                    btExport.PerformClick();
                    return true;
            }

            return false;
        }

        private void FormOnActivated(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if the host form does not derive from
            // FormWithSettings.
            CurrentTaskWindow = (FormWithSettings)sender;
            ActivateMainControl();
        }

        /// <summary>
        /// Maps the host type to the name of the control that should get focus. Host types without
        /// a case keep their current focus.
        /// </summary>
        private void ActivateMainControl()
        {
            if (_hostForm == null || _hostForm.IsDisposed)
            {
                return;
            }
            switch (_hostForm)
            {
                case FormSample _:
                case FormPeak _:
                case FormHit _:
                case FormLineup _:
                    FocusControlByName("grid");
                    break;
                case FormChromatogram _:
                    FocusControlByName("plot");
                    break;
                case FormSpectrum _:
                    FocusControlByName("spectrumPlot");
                    break;
                case FormIonChromatogram _:
                    FocusFirstChildControlByName("panelPlot");
                    break;
            }
        }

        private void FocusControlByName(string controlName)
        {
            // The search is recursive. The first match is used, and a missing name is silently
            // ignored.
            var controls = _hostForm.Controls.Find(controlName, true);
            if (controls.Length == 0)
            {
                return;
            }
            FocusControl(controls[0]);
        }

        /// <summary>
        /// Focuses the child at index 0 of the named container rather than the container itself.
        /// Nothing happens if the container is missing or empty.
        /// </summary>
        private void FocusFirstChildControlByName(string controlName)
        {
            var controls = _hostForm.Controls.Find(controlName, true);
            if (controls.Length == 0 || controls[0].Controls.Count == 0)
            {
                return;
            }
            FocusControl(controls[0].Controls[0]);
        }

        private void FocusControl(Control control)
        {
            if (control == null || control.IsDisposed)
            {
                return;
            }

            // BeginInvoke defers Select and Focus until the current message, here the Activated
            // event, has finished processing. The control is not rechecked for disposal when the
            // delegate runs.
            _hostForm.BeginInvoke(new Action(() =>
            {
                control.Select();
                control.Focus();
            }));
        }

        /// <summary>
        /// Undoes each registration made in the constructor. Removing the filter stops a closed
        /// window's instance from receiving every later key message.
        /// </summary>
        private void HostFormOnFormClosed(object sender, FormClosedEventArgs e)
        {
            Application.RemoveMessageFilter(this);
            _hostForm.FormClosed -= HostFormOnFormClosed;
            _hostForm.Activated -= FormOnActivated;
        }

        private void btSample_Click(object sender, EventArgs e)
        {
            // The using block disposes the HourGlass when ShowInstance returns or throws.
            using (new HourGlass())
            {
                FormSample.ShowInstance();
            }
        }

        private void btPeak_Click(object sender, EventArgs e)
        {
            using (new HourGlass())
            {
                FormPeak.ShowInstance(_batch, false);
            }
        }

        private void btHit_Click(object sender, EventArgs e)
        {
            using (new HourGlass())
            {
                FormHit.ShowInstance(_batch, false);
            }
        }

        private void btLineup_Click(object sender, EventArgs e)
        {
            using (new HourGlass())
            {
                FormLineup.ShowInstance(_batch, false);
            }
        }

        private void btChromatogram_Click(object sender, EventArgs e)
        {
            using (new HourGlass())
            {
                FormChromatogram.ShowInstance(_batch, false);
            }
        }

        private void btStructure_Click(object sender, EventArgs e)
        {
            using (new HourGlass())
            {
                FormStructure.ShowInstance(_batch, false);
            }
        }

        /// <summary>
        /// The sender passed on is the export button, including when the click comes from Alt+E.
        /// </summary>
        private void btExport_Click(object sender, EventArgs e)
        {
            if (ClickExportButton != null)
            {
                ClickExportButton(sender, e);
            }
            else
            {
                // The box is owned by the form that holds this control.
                MessageBoxEx.Show(this.FindForm(), "Not yet implemented", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Hiding the button also disables Alt+E in effect, because PerformClick on an invisible
        /// button does nothing while the key is still consumed.
        /// </summary>
        public void HideExport()
        {
            btExport.Visible = false;
        }

        private void btReport_Click(object sender, EventArgs e)
        {
            // The only launcher here that does not use an HourGlass.
            FormReport.ShowInstance(_batch, false);
        }

        private void btIonChromatogram_Click(object sender, EventArgs e)
        {
            using (new HourGlass())
            {
                FormIonChromatogram.ShowInstance(_batch, false);
            }
        }

        private void btSpectrum_Click(object sender, EventArgs e)
        {
            using (new HourGlass())
            {
                // The only launcher that passes a third argument.
                FormSpectrum.ShowInstance(_batch, false, true);
            }
        }
    }
}
