using System;
using System.Windows.Forms;

namespace UnknownProcessor
{
    /// <summary>
    /// A button that keeps clicking while it is held down. Pressing it raises Depressed at once;
    /// held past a short delay it raises Click every Interval. A press that was already answered
    /// (by a Depressed handler or by repeated clicks) raises no further Click on release, so a
    /// handler wired to both events runs once per step. Keyboard and PerformClick clicks are plain.
    /// </summary>
    public class RepeatButton : Button
    {
        private readonly Timer _timer = new Timer();
        private bool _suppressClick;

        public event EventHandler Depressed;

        public TimeSpan Interval { get; set; } = TimeSpan.FromMilliseconds(100);

        public RepeatButton()
        {
            _timer.Tick += TimerOnTick;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            _suppressClick = Depressed != null;
            Depressed?.Invoke(this, EventArgs.Empty);
            // The first repeat waits a few intervals, so a short click is not taken for a hold.
            _timer.Interval = Math.Max(1, (int)Interval.TotalMilliseconds * 4);
            _timer.Start();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _timer.Stop();
            base.OnMouseUp(e);
            _suppressClick = false;
        }

        protected override void OnClick(EventArgs e)
        {
            if (_suppressClick)
                return;
            base.OnClick(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            _timer.Stop();
            base.OnEnabledChanged(e);
        }

        private void TimerOnTick(object sender, EventArgs e)
        {
            if (!Enabled || MouseButtons != MouseButtons.Left)
            {
                _timer.Stop();
                return;
            }
            // Moved off the button while held: pause until the pointer is back on it.
            if (!ClientRectangle.Contains(PointToClient(MousePosition)))
                return;
            _timer.Interval = Math.Max(1, (int)Interval.TotalMilliseconds);
            _suppressClick = true;
            base.OnClick(EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
