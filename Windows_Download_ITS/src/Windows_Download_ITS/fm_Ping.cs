/*
 * Pings the address from settings once per Ping click, shows the reply details and the round-trip
 * time, and lets the user pass that time to the caller with Set. A Ping click starts a worker
 * thread that runs PingAction. PingAction makes three blocking Invoke calls on the UI thread in
 * order: show the wait animation, send the ping and fill the fields, then hide the animation.
 * m_RoundtripTime carries the last result from PingAction to btn_set_Click, and -1 marks a failed
 * ping.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Net.NetworkInformation;
using System.Text;

namespace Windows_Download_ITS
{
    public class fm_Ping : Form
    {
        #region Variables
        public bool m_auto_detect = false;
        /// <summary>
        /// The designer also writes this address into rtb_ip, so change both together.
        /// </summary>
        private string m_ping_ip = Properties.Settings.Default.ping_ip;//待ping的IP
        /// <summary>
        /// Stays -1 unless Set is clicked, so callers can tell whether the dialog was cancelled.
        /// </summary>
        public int m_ret_timeout=-1;//检测出的TimeOut值
        /// <summary>
        /// This 2000 default never reaches m_ret_timeout, because Set is enabled only after a
        /// successful ping overwrites it.
        /// </summary>
        private int m_RoundtripTime = 2000;//网络延迟

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Label lb_ip;
        private System.Windows.Forms.RichTextBox rtb_ip;

         private System.Windows.Forms.Label lb_ret;
        private System.Windows.Forms.RichTextBox rtb_ret;
        private System.Windows.Forms.Label lb_time;
        private System.Windows.Forms.RichTextBox rtb_time;       
        private System.Windows.Forms.Button btn_set;
        private System.Windows.Forms.Button btn_ping;
        private System.Windows.Forms.Label lb_ms;
        private System.Windows.Forms.PictureBox pb_wait;
        private System.Windows.Forms.Label lb_ping;

        #endregion
        public fm_Ping()
        {
            InitializeComponent();

            this.StartPosition = FormStartPosition.CenterScreen;

            //获取程序的版本号
            Assembly asm = Assembly.GetExecutingAssembly();
            // The ProductVersion is read from the file at the executing assembly's path.
            System.Diagnostics.FileVersionInfo fileVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(asm.Location);
            string strVersionString = " V." + fileVersion.ProductVersion;
            // The product version is appended to the designer title, e.g. " V." plus the
            // ProductVersion.
            this.Text += strVersionString;

            // Overwrites the designer's default text with the address from settings.
            rtb_ip.Text = m_ping_ip;
            pb_wait.Visible = false;
            lb_ping.Visible = false;

            // Set stays disabled until a ping succeeds and a round-trip time has been stored.
            btn_set.Enabled = false;
        }
        /// <summary>
        /// Closes without writing m_ret_timeout, so it keeps its initial -1.
        /// </summary>
        private void btn_cancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        private void cb_update_CheckedChanged(object sender, System.EventArgs e)
        {
            CheckBox cb_box = sender as CheckBox;
            m_auto_detect = cb_box.Checked;
        }
        private void PingAction()
        {
            // Invoke blocks the worker until the wait animation is visible.
            this.Invoke(new MethodInvoker(() =>
            {
                //显示ping的动画提示
                pb_wait.Visible = true;
                lb_ping.Visible = true;
            }));
            System.Windows.Forms.Application.DoEvents();
            // The whole ping runs inside this Invoke, so Send executes on the UI thread and the
            // controls can be written directly here.
            this.Invoke(new MethodInvoker(() =>
            {

                try
                {
                    rtb_ret.Clear();
                    // 创建Ping对象
                    string sServer = m_ping_ip;
                    System.Net.NetworkInformation.Ping objPingSender = new System.Net.NetworkInformation.Ping();

                    // 可选：使用标志来设置数据包的一般设置
                    System.Net.NetworkInformation.PingOptions objOptions =
                     new System.Net.NetworkInformation.PingOptions();
                    objOptions.DontFragment = true;

                    // 创建一个发送到远程计算机的数据缓存
                    string data = "test data abcabc";
                    // The 16-character ASCII text gives a 16-byte payload, so a normal echo shows
                    // Buffer Size 16.
                    byte[] bytes = System.Text.Encoding.ASCII.GetBytes(data);

                    // 发送ping包
                    int nTimeout = 120;
                    // A reply that does not arrive within 120 ms ends in the non-Success branch,
                    // not in an exception.
                    System.Net.NetworkInformation.PingReply objPingReply =
                    objPingSender.Send(sServer, nTimeout, bytes, objOptions);
                    // 分析响应数据
                    if (objPingReply.Status == System.Net.NetworkInformation.IPStatus.Success)
                    {
                        this.rtb_ret.AppendText("Server Address：" + objPingReply.Address.ToString() + "\r\n");
                        this.rtb_ret.AppendText("Trip Time：" + objPingReply.RoundtripTime + "ms\r\n");
                        this.rtb_ret.AppendText("TTL Time：" + objPingReply.Options.Ttl + "\r\n");
                        this.rtb_ret.AppendText("Buffer Size：" + objPingReply.Buffer.Length + "\r\n");
                        // Shows the same round-trip value that is stored on the next line.
                        rtb_time.Text = objPingReply.RoundtripTime.ToString();
                        // RoundtripTime is a long in milliseconds; a 37 ms reply stores 37.
                        m_RoundtripTime = (int)objPingReply.RoundtripTime;
                        btn_set.Enabled = true;
                    }
                    else
                    {
                        this.rtb_ret.AppendText(objPingReply.Status.ToString());
                        btn_set.Enabled = false;
                        // -1 marks a failed ping, and Set is disabled so this value cannot be
                        // accepted.
                        m_RoundtripTime = -1;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions thrown by Send, such as for a host name that cannot be resolved,
                    // end here, and the message box opens on the UI thread because this block runs
                    // inside Invoke.
                    MessageBox.Show(ex.Message);
                    // Only m_RoundtripTime is reset here; btn_set keeps whatever state the
                    // previous ping left.
                    m_RoundtripTime = -1;
                }
            }));

            //执行完成则关闭提示
            this.Invoke(new MethodInvoker(() =>
            {
                // Invoke is synchronous, so this runs only after the ping block has finished.
                pb_wait.Visible = false;
                lb_ping.Visible = false;
            }));
        }   
        private void btn_ping_Click(object sender, EventArgs e)
        {
            //启动线程
            ThreadStart myThreadDelegate1 = new ThreadStart(PingAction);
            // Each click starts its own thread; overlapping clicks still send one ping at a time,
            // because each Send runs on the UI thread.
            Thread newThread = new Thread(myThreadDelegate1);
            // The worker thread is marked STA before Start, because the apartment cannot be
            // changed after the thread starts.
            newThread.SetApartmentState(ApartmentState.STA);
            newThread.Start();
        }
        private void btn_set_Click(object sender, EventArgs e)
        {
            // Hands the last measured round-trip time to the caller, e.g. 37 ms becomes 37.
            m_ret_timeout = m_RoundtripTime;
            // Closing right after the assignment leaves m_ret_timeout set to the last successful
            // round-trip time.
            this.Close();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.lb_ip = new System.Windows.Forms.Label();
            this.rtb_ip = new System.Windows.Forms.RichTextBox();
            this.lb_ret = new System.Windows.Forms.Label();
            this.rtb_ret = new System.Windows.Forms.RichTextBox();
            this.lb_time = new System.Windows.Forms.Label();
            this.rtb_time = new System.Windows.Forms.RichTextBox();
            this.btn_set = new System.Windows.Forms.Button();
            this.btn_ping = new System.Windows.Forms.Button();
            this.lb_ms = new System.Windows.Forms.Label();
            this.pb_wait = new System.Windows.Forms.PictureBox();
            this.lb_ping = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_wait)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Windows_Download_ITS.Properties.Resources.ping;
            this.pictureBox1.InitialImage = ((System.Drawing.Image)(Windows_Download_ITS.Properties.Resources.info));
            this.pictureBox1.Location = new System.Drawing.Point(12, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(80, 80);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // btn_cancel
            // 
            this.btn_cancel.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_cancel.Location = new System.Drawing.Point(441, 215);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 2;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // lb_ip
            // 
            this.lb_ip.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_ip.Location = new System.Drawing.Point(98, 10);
            this.lb_ip.Name = "lb_ip";
            this.lb_ip.Size = new System.Drawing.Size(151, 32);
            this.lb_ip.TabIndex = 1;
            this.lb_ip.Text = "Server IP Adderss:";
            this.lb_ip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rtb_ip
            // 
            this.rtb_ip.Font = new System.Drawing.Font("Century Gothic", 11.25F);
            this.rtb_ip.Location = new System.Drawing.Point(245, 14);
            this.rtb_ip.Name = "rtb_ip";
            this.rtb_ip.ReadOnly = true;
            this.rtb_ip.Size = new System.Drawing.Size(117, 28);
            this.rtb_ip.TabIndex = 4;
            this.rtb_ip.Text = "203.0.113.212";
            // 
            // lb_ret
            // 
            this.lb_ret.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_ret.Location = new System.Drawing.Point(149, 47);
            this.lb_ret.Name = "lb_ret";
            this.lb_ret.Size = new System.Drawing.Size(90, 32);
            this.lb_ret.TabIndex = 5;
            this.lb_ret.Text = "Test Result:";
            this.lb_ret.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rtb_ret
            // 
            this.rtb_ret.Font = new System.Drawing.Font("Century Gothic", 11.25F);
            this.rtb_ret.Location = new System.Drawing.Point(245, 47);
            this.rtb_ret.Name = "rtb_ret";
            this.rtb_ret.ReadOnly = true;
            this.rtb_ret.Size = new System.Drawing.Size(271, 128);
            this.rtb_ret.TabIndex = 6;
            this.rtb_ret.Text = "";
            // 
            // lb_time
            // 
            this.lb_time.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_time.Location = new System.Drawing.Point(165, 177);
            this.lb_time.Name = "lb_time";
            this.lb_time.Size = new System.Drawing.Size(76, 32);
            this.lb_time.TabIndex = 7;
            this.lb_time.Text = "Trip Time:";
            this.lb_time.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rtb_time
            // 
            this.rtb_time.Font = new System.Drawing.Font("Century Gothic", 11.25F);
            this.rtb_time.Location = new System.Drawing.Point(245, 181);
            this.rtb_time.Name = "rtb_time";
            this.rtb_time.ReadOnly = true;
            this.rtb_time.Size = new System.Drawing.Size(79, 28);
            this.rtb_time.TabIndex = 8;
            this.rtb_time.Text = "";
            // 
            // btn_set
            // 
            this.btn_set.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_set.Location = new System.Drawing.Point(360, 215);
            this.btn_set.Name = "btn_set";
            this.btn_set.Size = new System.Drawing.Size(75, 23);
            this.btn_set.TabIndex = 9;
            this.btn_set.Text = "Set";
            this.btn_set.UseVisualStyleBackColor = true;
            this.btn_set.Click += new System.EventHandler(this.btn_set_Click);
            // 
            // btn_ping
            // 
            this.btn_ping.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_ping.Location = new System.Drawing.Point(279, 215);
            this.btn_ping.Name = "btn_ping";
            this.btn_ping.Size = new System.Drawing.Size(75, 23);
            this.btn_ping.TabIndex = 10;
            this.btn_ping.Text = "Ping";
            this.btn_ping.UseVisualStyleBackColor = true;
            this.btn_ping.Click += new System.EventHandler(this.btn_ping_Click);
            // 
            // lb_ms
            // 
            this.lb_ms.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_ms.Location = new System.Drawing.Point(321, 180);
            this.lb_ms.Name = "lb_ms";
            this.lb_ms.Size = new System.Drawing.Size(33, 32);
            this.lb_ms.TabIndex = 11;
            this.lb_ms.Text = "ms";
            this.lb_ms.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pb_wait
            // 
            this.pb_wait.Image = global::Windows_Download_ITS.Properties.Resources.timg11;
            this.pb_wait.Location = new System.Drawing.Point(2, 168);
            this.pb_wait.Name = "pb_wait";
            this.pb_wait.Size = new System.Drawing.Size(74, 66);
            this.pb_wait.TabIndex = 13;
            this.pb_wait.TabStop = false;
            // 
            // lb_ping
            // 
            this.lb_ping.AutoSize = true;
            this.lb_ping.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_ping.Location = new System.Drawing.Point(82, 213);
            this.lb_ping.Name = "lb_ping";
            this.lb_ping.Size = new System.Drawing.Size(56, 21);
            this.lb_ping.TabIndex = 12;
            this.lb_ping.Text = "Ping...";
            // 
            // fm_Ping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(528, 247);
            this.Controls.Add(this.pb_wait);
            this.Controls.Add(this.lb_ping);
            this.Controls.Add(this.lb_ms);
            this.Controls.Add(this.btn_ping);
            this.Controls.Add(this.btn_set);
            this.Controls.Add(this.rtb_time);
            this.Controls.Add(this.lb_time);
            this.Controls.Add(this.rtb_ret);
            this.Controls.Add(this.lb_ret);
            this.Controls.Add(this.rtb_ip);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.lb_ip);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fm_Ping";
            this.Text = "Windows Download Tool";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_wait)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
