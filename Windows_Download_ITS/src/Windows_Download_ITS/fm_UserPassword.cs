/*
 * Asks for a user name and password in a fixed-size, always-on-top dialog and hands them back as a
 * Customer_CV. On open it refills both boxes from the application settings when the saved remember
 * flag is set. Sign in writes the flag back to settings; it stores the name and password only when
 * the box is ticked and blanks them otherwise, then closes the form with OK. After the dialog
 * closes, the caller checks m_signin and reads the typed values with Get_SignIn_Customer_Info.
 */
using System.Drawing;
using System.Windows.Forms;
using ThirdPartyTools;

namespace Windows_Download_ITS
{
    /// <summary>
    /// 登入視窗: 帳號/密碼, Remember 記在 Settings (username, password, remember).
    /// </summary>
    public class fm_UserPassword : Form
    {
        /// <summary>
        /// True only when the form closes with DialogResult OK, which only the Sign in handler
        /// sets; Cancel, Escape and the title-bar close all leave it false.
        /// </summary>
        public bool m_signin = false;

        private TextBox tb_name;
        private TextBox tb_password;
        private CheckBox cb_remember;
        private Button btn_signin;
        private Button btn_cancel;

        public fm_UserPassword(string title)
        {
            this.Text = title;
            this.Icon = Properties.Resources.TPLogo_Light;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.TopMost = true;
            this.ClientSize = new Size(320, 150);

            Label lb_name = new Label();
            lb_name.Text = "User name:";
            lb_name.Location = new Point(12, 15);
            lb_name.Size = new Size(90, 20);
            tb_name = new TextBox();
            tb_name.Name = "tb_name";
            tb_name.Location = new Point(105, 12);
            tb_name.Size = new Size(200, 22);

            Label lb_password = new Label();
            lb_password.Text = "Password:";
            lb_password.Location = new Point(12, 47);
            lb_password.Size = new Size(90, 20);
            tb_password = new TextBox();
            tb_password.Name = "tb_password";
            tb_password.Location = new Point(105, 44);
            tb_password.Size = new Size(200, 22);
            tb_password.PasswordChar = '*';

            cb_remember = new CheckBox();
            cb_remember.Name = "cb_remember";
            cb_remember.Text = "Remember me";
            cb_remember.Location = new Point(105, 74);
            cb_remember.Size = new Size(200, 22);

            btn_signin = new Button();
            btn_signin.Name = "btn_signin";
            btn_signin.Text = "Sign in";
            btn_signin.Location = new Point(144, 110);
            btn_signin.Size = new Size(80, 26);
            btn_signin.Click += btn_signin_Click;

            btn_cancel = new Button();
            btn_cancel.Name = "btn_cancel";
            btn_cancel.Text = "Cancel";
            btn_cancel.Location = new Point(228, 110);
            btn_cancel.Size = new Size(80, 26);
            btn_cancel.DialogResult = DialogResult.Cancel;

            this.Controls.AddRange(new Control[] { lb_name, tb_name, lb_password, tb_password, cb_remember, btn_signin, btn_cancel });
            // Enter runs the same Sign in click handler, so settings are saved exactly as with a
            // mouse click; Escape maps to the Cancel button.
            this.AcceptButton = btn_signin;
            this.CancelButton = btn_cancel;

            // Both boxes are filled only when remember was saved as true; otherwise they open
            // empty.
            if (Properties.Settings.Default.remember)
            {
                tb_name.Text = Properties.Settings.Default.username;
                tb_password.Text = Properties.Settings.Default.password;
                cb_remember.Checked = true;
            }
            this.FormClosing += (s, e) => { m_signin = DialogResult == DialogResult.OK; };
        }

        /// <summary>
        /// Settings are saved before the dialog result is set, so they are written on every
        /// sign-in, whatever the caller does next. Unticking remember stores empty name and
        /// password values, so the next open shows empty boxes.
        /// </summary>
        private void btn_signin_Click(object sender, System.EventArgs e)
        {
            Properties.Settings.Default.remember = cb_remember.Checked;
            Properties.Settings.Default.username = cb_remember.Checked ? tb_name.Text : "";
            Properties.Settings.Default.password = cb_remember.Checked ? tb_password.Text : "";
            Properties.Settings.Default.Save();
            // Setting DialogResult on a modally shown form closes it, which runs the FormClosing
            // handler that sets m_signin to true.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Builds the result from the text boxes as they stand. The name is trimmed, but the
        /// password is passed unchanged, so any leading or trailing spaces remain part of it.
        /// </summary>
        public Customer_CV Get_SignIn_Customer_Info()
        {
            Customer_CV customer = new Customer_CV();
            customer.Name = tb_name.Text.Trim();
            customer.Password = tb_password.Text;
            return customer;
        }
    }
}
