/*
 * Builds, in code, a fixed-size dialog that stays on top and shows a message with an icon chosen
 * by status, then reports the user's choice through m_continue and DialogResult. Check_OK and
 * Warning get a single OK button in the right-hand slot. Every other status shows Continue beside
 * a Cancel button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Windows_Download_ITS
{
    /// <summary>
    /// 訊息視窗: Check_OK / Warning 只有 OK, Info 有 Continue / Cancel (m_continue).
    /// </summary>
    public class fm_CustomMessageBox : Form
    {
        /// <summary>
        /// Becomes true only when btn_ok is clicked, so closing the window with the title-bar X
        /// leaves it false.
        /// </summary>
        public bool m_continue = false;

        private PictureBox pb_icon;
        private Label lb_msg;
        private Button btn_ok;
        private Button btn_cancel;

        public fm_CustomMessageBox(string msg, MessageBox_Status status)
        {
            this.Text = "Windows_Download_ITS";
            this.Icon = Properties.Resources.TPLogo_Light;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ClientSize = new Size(420, 150);

            pb_icon = new PictureBox();
            pb_icon.Location = new Point(12, 12);
            pb_icon.Size = new Size(48, 48);
            pb_icon.SizeMode = PictureBoxSizeMode.Zoom;
            // Any status other than Check_OK or Warning falls through to the info icon.
            if (status == MessageBox_Status.Check_OK)
                pb_icon.Image = Properties.Resources.check_ok;
            else if (status == MessageBox_Status.Warning)
                pb_icon.Image = Properties.Resources.warning;
            else
                pb_icon.Image = Properties.Resources.info;

            lb_msg = new Label();
            lb_msg.Name = "lb_msg";
            lb_msg.Location = new Point(70, 12);
            lb_msg.Size = new Size(338, 90);
            lb_msg.Text = msg;

            btn_ok = new Button();
            btn_ok.Name = "btn_ok";
            btn_ok.Size = new Size(80, 26);
            // For Info, OK moves to x 242 so that its right edge (322) leaves a 6-pixel gap before
            // Cancel at 328; otherwise it takes the 328 slot, ending 12 pixels before the right
            // edge of the 420-wide client area.
            btn_ok.Location = new Point(status == MessageBox_Status.Info ? 242 : 328, 112);
            btn_ok.Text = status == MessageBox_Status.Info ? "Continue" : "OK";
            btn_ok.Click += (s, e) => { m_continue = true; DialogResult = DialogResult.OK; Close(); };

            btn_cancel = new Button();
            btn_cancel.Name = "btn_cancel";
            btn_cancel.Size = new Size(80, 26);
            btn_cancel.Location = new Point(328, 112);
            btn_cancel.Text = "Cancel";
            // Cancel is created for every status but is visible only for Info.
            btn_cancel.Visible = status == MessageBox_Status.Info;
            btn_cancel.Click += (s, e) => { m_continue = false; DialogResult = DialogResult.Cancel; Close(); };

            this.Controls.Add(pb_icon);
            this.Controls.Add(lb_msg);
            this.Controls.Add(btn_ok);
            this.Controls.Add(btn_cancel);
            // Enter triggers btn_ok, so pressing it sets m_continue to true just as a click does.
            this.AcceptButton = btn_ok;
        }
    }
}
