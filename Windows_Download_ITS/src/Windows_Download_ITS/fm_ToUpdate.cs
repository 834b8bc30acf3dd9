/*
 * Tells the user that a newer ITS version exists and records the choice. Update sets m_update and
 * closes without saving anything. Later saves the current version, the chosen reminder interval
 * and the current time to user settings, then closes. LatestVersion has to be set before the form
 * is shown, because the message text is built only in its setter. Closing the window with the X
 * saves nothing and leaves m_update false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Windows_Download_ITS
{
    /// <summary>
    /// 詢問是否更新 ITS: Update 設 m_update; Later 把提醒寫入 Settings (its_ver, remider, local_date).
    /// remider: 0 = 每次提醒, N = N 天後提醒, -1 = 不再提醒.
    /// </summary>
    public class fm_ToUpdate : Form
    {
        public bool m_update = false;

        private string m_cur_ver;
        private Label lb_msg;
        private ComboBox cbb_remind;
        private Button btn_update;
        private Button btn_later;
        /// <summary>
        /// Entries line up by index with the five combo items; for example, "Remind me in 3 days"
        /// at index 2 maps to 3, and "Don't remind me" at index 4 maps to -1. Adding an item needs
        /// a matching entry here.
        /// </summary>
        private static readonly int[] m_remind_days = { 0, 1, 3, 7, -1 };

        public fm_ToUpdate(string curVer)
        {
            m_cur_ver = curVer;
            this.Text = "Windows_Download_ITS";
            this.Icon = Properties.Resources.TPLogo_Light;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.TopMost = true;
            this.ClientSize = new Size(380, 150);

            PictureBox pb_icon = new PictureBox();
            pb_icon.Image = Properties.Resources.reminder;
            pb_icon.Location = new Point(12, 12);
            pb_icon.Size = new Size(48, 48);
            pb_icon.SizeMode = PictureBoxSizeMode.Zoom;

            lb_msg = new Label();
            lb_msg.Name = "lb_msg";
            lb_msg.Location = new Point(70, 12);
            lb_msg.Size = new Size(298, 50);

            cbb_remind = new ComboBox();
            cbb_remind.Name = "cbb_remind";
            cbb_remind.DropDownStyle = ComboBoxStyle.DropDownList;
            cbb_remind.Items.AddRange(new object[] { "Remind me every time", "Remind me in 1 day", "Remind me in 3 days", "Remind me in 7 days", "Don't remind me" });
            // With DropDownList style and index 0 preselected, SelectedIndex is never -1, so
            // btn_later_Click always finds an entry in m_remind_days.
            cbb_remind.SelectedIndex = 0;
            cbb_remind.Location = new Point(70, 70);
            cbb_remind.Size = new Size(298, 22);

            btn_update = new Button();
            btn_update.Name = "btn_update";
            btn_update.Text = "Update";
            btn_update.Location = new Point(204, 112);
            btn_update.Size = new Size(80, 26);
            // Update writes no settings.
            btn_update.Click += (s, e) => { m_update = true; Close(); };

            btn_later = new Button();
            btn_later.Name = "btn_later";
            btn_later.Text = "Later";
            btn_later.Location = new Point(288, 112);
            btn_later.Size = new Size(80, 26);
            btn_later.Click += btn_later_Click;

            this.Controls.AddRange(new Control[] { pb_icon, lb_msg, cbb_remind, btn_update, btn_later });
        }

        public string LatestVersion
        {
            // The setter is write-only and combines the value with the constructor's version; for
            // example, a current version of 1.2 and a value of 1.3 display "Current: V1.2
            // Latest: V1.3".
            set { lb_msg.Text = "A new version of ITS is available.\r\nCurrent: V" + m_cur_ver + "    Latest: V" + value; }
        }

        private void btn_later_Click(object sender, EventArgs e)
        {
            m_update = false;
            // Stores the installed version, not the latest one.
            Properties.Settings.Default.its_ver = m_cur_ver;
            Properties.Settings.Default.remider = m_remind_days[cbb_remind.SelectedIndex];
            // Records when the reminder choice was made.
            Properties.Settings.Default.local_date = DateTime.Now;
            // Without Save, the three values would last only until the application exits.
            Properties.Settings.Default.Save();
            Close();
        }
    }
}
