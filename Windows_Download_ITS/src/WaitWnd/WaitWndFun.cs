/*
 * Shows a small borderless, topmost Please wait window centred on screen and closes it again; each
 * instance owns at most one form.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WaitWnd
{
    /// <summary>
    /// 等待視窗: Show() 顯示 "Please wait...", Close() 關閉.
    /// </summary>
    public class WaitWndFun
    {
        private Form m_form = null;

        public void Show()
        {
            // Closing a modelessly shown form disposes it, so the next Show after Close builds a
            // fresh form here.
            if (m_form == null || m_form.IsDisposed)
            {
                m_form = new Form();
                m_form.FormBorderStyle = FormBorderStyle.None;
                m_form.StartPosition = FormStartPosition.CenterScreen;
                m_form.ShowInTaskbar = false;
                m_form.TopMost = true;
                m_form.Size = new Size(220, 60);
                Label lb_wait = new Label();
                lb_wait.Dock = DockStyle.Fill;
                lb_wait.TextAlign = ContentAlignment.MiddleCenter;
                lb_wait.Text = "Please wait...";
                m_form.Controls.Add(lb_wait);
            }
            // Show is modeless and returns at once; the window paints only while the calling
            // thread pumps messages.
            m_form.Show();
        }

        public void Close()
        {
            if (m_form != null && !m_form.IsDisposed)
                m_form.Close();
        }
    }
}
