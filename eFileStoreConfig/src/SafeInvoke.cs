/*
 * Runs actions on the thread that owns a Windows Forms control; the static helpers wrap a control
 * for each call so label text or button state can be set from any thread.
 */
using System;
using System.Windows.Forms;

namespace eFileStoreConfig
{
    public delegate void SafeInvokeDelegate(Action action);
    public class SafeInvoke
    {
        private readonly Control _threadControl;


        public SafeInvoke(Control control)
        {
            _threadControl = control;
        }

        public void Invoke(Action action)
        {
            if (_threadControl.InvokeRequired)
            {
                // Re-enters this method on the owning thread, where InvokeRequired is false, and
                // blocks until the action finishes.
                _threadControl.Invoke((SafeInvokeDelegate)Invoke, new object[] { action });
            }
            else
            {
                // A null action is skipped.
                if (action != null) action();
            }
        }

        public static void Invoke(Control control, Action action)
        {
            SafeInvoke threadControl = new SafeInvoke(control);
            threadControl.Invoke(action);
        }


        // Specific control methods
        public static void SetLabelText(Label label, string text)
        {
            Invoke(label, () => { label.Text = text; });
        }

        public static void SetButtonEnabled(Button button, bool enabled)
        {
            Invoke(button, () => { button.Enabled = enabled; });
        }

    }
}
