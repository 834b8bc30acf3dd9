// Stand-in for Sunny.UI's UIPage (not to be had): its message dialogs as WinForms message boxes,
// its wait form and notifiers as small windows that the page closes (notifiers after their delay).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    /// <summary>
    /// Sunny.UI's page dialogs and notifiers are its own styled forms. In this stub each dialog is
    /// a WinForms MessageBox. The style, showMask and isDialog arguments are ignored. Each notifier
    /// is a small window closed by a timer after timeout milliseconds (at least 1).
    /// </summary>
    public class UIPage : UserControl
    {
        private Form waitForm;

        public void ShowInfoDialog(string title, string msg, UIStyle style = UIStyle.Blue, bool showMask = false)
        {
            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void ShowInfoDialog(string msg, bool showMask = false) { ShowInfoDialog("Info", msg); }

        public void ShowWarningDialog(string title, string msg, UIStyle style = UIStyle.Orange, bool showMask = false)
        {
            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void ShowWarningDialog(string msg, bool showMask = false) { ShowWarningDialog("Warning", msg); }

        public void ShowErrorDialog(string title, string msg, UIStyle style = UIStyle.Red, bool showMask = false)
        {
            MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ShowErrorDialog(string msg, bool showMask = false) { ShowErrorDialog("Error", msg); }

        public bool ShowAskDialog(string title, string msg, UIStyle style = UIStyle.Blue, bool showMask = false)
        {
            return MessageBox.Show(msg, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }

        public void ShowWaitForm(string desc = "Loading...")
        {
            HideWaitForm();
            waitForm = Popup("Wait", desc);
            waitForm.Show();
            Application.DoEvents();
        }

        public void HideWaitForm()
        {
            if (waitForm != null && !waitForm.IsDisposed)
                waitForm.Close();
            waitForm = null;
        }

        public void ShowSuccessNotifier(string desc, bool isDialog = false, int timeout = 2000) { Notify("Success", desc, timeout); }

        public void ShowWarningNotifier(string desc, bool isDialog = false, int timeout = 2000) { Notify("Warning", desc, timeout); }

        public void ShowErrorNotifier(string desc, bool isDialog = false, int timeout = 2000) { Notify("Error", desc, timeout); }

        public void ShowInfoNotifier(string desc, bool isDialog = false, int timeout = 2000) { Notify("Info", desc, timeout); }

        private static void Notify(string title, string desc, int timeout)
        {
            Form fm = Popup(title, desc);
            Timer t = new Timer { Interval = Math.Max(1, timeout) };
            t.Tick += (s, e) => { t.Stop(); t.Dispose(); fm.Close(); };
            fm.Show();
            t.Start();
        }

        private static Form Popup(string title, string desc)
        {
            Form fm = new Form { Text = title, Size = new Size(360, 120), ShowInTaskbar = false, FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.CenterScreen };
            fm.Controls.Add(new Label { Text = desc, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            return fm;
        }
    }
}
