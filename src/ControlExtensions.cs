using System;
using System.Windows.Forms;

namespace AutoUTorrent
{
    public static class ControlExtensions
    {
        // runs the action on the control's UI thread, so that a background thread can update it; not once the control is gone
        public static void InvokeEx<T>(this T control, Action<T> action) where T : Control
        {
            if (control.IsDisposed)
            {
                return;
            }
            if (control.InvokeRequired)
            {
                control.Invoke(action, control);
            }
            else
            {
                action(control);
            }
        }
    }
}
