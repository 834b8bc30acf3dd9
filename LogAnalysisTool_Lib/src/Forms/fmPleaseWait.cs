/*
 * Shows a borderless busy window with an animated image at the left and centred text. The default
 * constructor floats it top-most at screen centre. The handle constructor turns it into a child
 * that fills the control behind that handle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LogAnalysisTool_Lib.Forms
{
    /// <summary>
    /// Small "Please wait" window shown while a long job runs. Given a window handle, it sits
    /// inside that control and fills it; otherwise it floats on top, centred on the screen.
    /// </summary>
    public class fmPleaseWait : Form
    {
        private PictureBox pic_loading;
        private Label lb_wait;

        public fmPleaseWait()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
        }

        public fmPleaseWait(IntPtr parent)
            : this()
        {
            Control host = Control.FromHandle(parent);
            // A handle that maps to no managed control leaves the window floating top-most.
            if (host != null)
            {
                this.TopLevel = false;
                this.TopMost = false;
                this.Dock = DockStyle.Fill;
                host.Controls.Add(this);
            }
        }

        private void InitializeComponent()
        {
            this.pic_loading = new PictureBox();
            this.lb_wait = new Label();
            this.SuspendLayout();
            // 
            // pic_loading
            // 
            this.pic_loading.Dock = DockStyle.Left;
            this.pic_loading.Image = global::LogAnalysisTool_Lib.Properties.Resources.loading;
            this.pic_loading.Name = "pic_loading";
            this.pic_loading.Size = new Size(60, 60);
            this.pic_loading.SizeMode = PictureBoxSizeMode.CenterImage;
            // 
            // lb_wait
            // 
            this.lb_wait.Dock = DockStyle.Fill;
            this.lb_wait.Font = new Font("Century Gothic", 12F);
            this.lb_wait.Name = "lb_wait";
            this.lb_wait.Text = "Please wait...";
            this.lb_wait.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // fmPleaseWait
            // 
            this.ClientSize = new Size(260, 60);
            this.Controls.Add(this.lb_wait);
            this.Controls.Add(this.pic_loading);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "fmPleaseWait";
            this.ShowInTaskbar = false;
            this.Text = "Please wait";
            this.ResumeLayout(false);
        }
    }
}
