namespace Windows_Download_ITS
{
    partial class MainFrom
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrom));
            this.tabControl_Main = new System.Windows.Forms.TabControl();
            this.tabPage_Updater = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lb_Name = new System.Windows.Forms.Label();
            this.lb_NowVersionTitle = new System.Windows.Forms.Label();
            this.lb_TargetVersionTitle = new System.Windows.Forms.Label();
            this.lb_TargetVersion = new System.Windows.Forms.Label();
            this.lb_NowVersion = new System.Windows.Forms.Label();
            this.lb_Count = new System.Windows.Forms.Label();
            this.richBox_Log = new System.Windows.Forms.RichTextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.progressBar_Download = new System.Windows.Forms.ProgressBar();
            this.btn_Confirm = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.tabPage_Download = new System.Windows.Forms.TabPage();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.lb_title = new System.Windows.Forms.Label();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.splitContainer5 = new System.Windows.Forms.SplitContainer();
            this.rtb_dbg = new System.Windows.Forms.RichTextBox();
            this.splitContainer6 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_download = new System.Windows.Forms.Button();
            this.btn_download_cancel = new System.Windows.Forms.Button();
            this.tabControl_Main.SuspendLayout();
            this.tabPage_Updater.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tabPage_Download.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).BeginInit();
            this.splitContainer5.Panel2.SuspendLayout();
            this.splitContainer5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer6)).BeginInit();
            this.splitContainer6.Panel1.SuspendLayout();
            this.splitContainer6.Panel2.SuspendLayout();
            this.splitContainer6.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl_Main
            // 
            this.tabControl_Main.Controls.Add(this.tabPage_Updater);
            this.tabControl_Main.Controls.Add(this.tabPage_Download);
            this.tabControl_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_Main.Font = new System.Drawing.Font("Century Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl_Main.Location = new System.Drawing.Point(0, 0);
            this.tabControl_Main.Name = "tabControl_Main";
            this.tabControl_Main.SelectedIndex = 0;
            this.tabControl_Main.Size = new System.Drawing.Size(504, 611);
            this.tabControl_Main.TabIndex = 0;
            // 
            // tabPage_Updater
            // 
            this.tabPage_Updater.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage_Updater.Controls.Add(this.splitContainer1);
            this.tabPage_Updater.Location = new System.Drawing.Point(4, 26);
            this.tabPage_Updater.Name = "tabPage_Updater";
            this.tabPage_Updater.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Updater.Size = new System.Drawing.Size(496, 581);
            this.tabPage_Updater.TabIndex = 0;
            this.tabPage_Updater.Text = "Update";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.flowLayoutPanel1);
            this.splitContainer1.Size = new System.Drawing.Size(490, 575);
            this.splitContainer1.SplitterDistance = 538;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.richBox_Log);
            this.splitContainer2.Size = new System.Drawing.Size(490, 538);
            this.splitContainer2.SplitterDistance = 60;
            this.splitContainer2.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Controls.Add(this.lb_Name, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_NowVersionTitle, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_TargetVersionTitle, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_TargetVersion, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_NowVersion, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_Count, 2, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(490, 60);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lb_Name
            // 
            this.lb_Name.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lb_Name, 2);
            this.lb_Name.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.lb_Name.Location = new System.Drawing.Point(3, 0);
            this.lb_Name.Name = "lb_Name";
            this.lb_Name.Size = new System.Drawing.Size(67, 17);
            this.lb_Name.TabIndex = 0;
            this.lb_Name.Text = "lb_Name";
            // 
            // lb_NowVersionTitle
            // 
            this.lb_NowVersionTitle.AutoSize = true;
            this.lb_NowVersionTitle.Location = new System.Drawing.Point(3, 19);
            this.lb_NowVersionTitle.Name = "lb_NowVersionTitle";
            this.lb_NowVersionTitle.Size = new System.Drawing.Size(110, 17);
            this.lb_NowVersionTitle.TabIndex = 1;
            this.lb_NowVersionTitle.Text = "Current Version:";
            // 
            // lb_TargetVersionTitle
            // 
            this.lb_TargetVersionTitle.AutoSize = true;
            this.lb_TargetVersionTitle.Location = new System.Drawing.Point(3, 38);
            this.lb_TargetVersionTitle.Name = "lb_TargetVersionTitle";
            this.lb_TargetVersionTitle.Size = new System.Drawing.Size(102, 17);
            this.lb_TargetVersionTitle.TabIndex = 2;
            this.lb_TargetVersionTitle.Text = "Target Version:";
            // 
            // lb_TargetVersion
            // 
            this.lb_TargetVersion.AutoSize = true;
            this.lb_TargetVersion.Location = new System.Drawing.Point(150, 38);
            this.lb_TargetVersion.Name = "lb_TargetVersion";
            this.lb_TargetVersion.Size = new System.Drawing.Size(47, 17);
            this.lb_TargetVersion.TabIndex = 4;
            this.lb_TargetVersion.Text = "label1";
            // 
            // lb_NowVersion
            // 
            this.lb_NowVersion.AutoSize = true;
            this.lb_NowVersion.Location = new System.Drawing.Point(150, 19);
            this.lb_NowVersion.Name = "lb_NowVersion";
            this.lb_NowVersion.Size = new System.Drawing.Size(47, 17);
            this.lb_NowVersion.TabIndex = 3;
            this.lb_NowVersion.Text = "label1";
            // 
            // lb_Count
            // 
            this.lb_Count.AutoSize = true;
            this.lb_Count.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_Count.ForeColor = System.Drawing.Color.Green;
            this.lb_Count.Location = new System.Drawing.Point(395, 38);
            this.lb_Count.Name = "lb_Count";
            this.lb_Count.Size = new System.Drawing.Size(92, 22);
            this.lb_Count.TabIndex = 5;
            this.lb_Count.Text = " ";
            this.lb_Count.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // richBox_Log
            // 
            this.richBox_Log.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richBox_Log.Font = new System.Drawing.Font("Consolas", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richBox_Log.ForeColor = System.Drawing.Color.Blue;
            this.richBox_Log.Location = new System.Drawing.Point(0, 0);
            this.richBox_Log.Name = "richBox_Log";
            this.richBox_Log.Size = new System.Drawing.Size(490, 474);
            this.richBox_Log.TabIndex = 0;
            this.richBox_Log.Text = "";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.progressBar_Download);
            this.flowLayoutPanel1.Controls.Add(this.btn_Confirm);
            this.flowLayoutPanel1.Controls.Add(this.btn_Cancel);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(490, 33);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // progressBar_Download
            // 
            this.progressBar_Download.Location = new System.Drawing.Point(3, 3);
            this.progressBar_Download.Name = "progressBar_Download";
            this.progressBar_Download.Size = new System.Drawing.Size(297, 30);
            this.progressBar_Download.TabIndex = 2;
            // 
            // btn_Confirm
            // 
            this.btn_Confirm.Font = new System.Drawing.Font("Comic Sans MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Confirm.Location = new System.Drawing.Point(306, 3);
            this.btn_Confirm.Name = "btn_Confirm";
            this.btn_Confirm.Size = new System.Drawing.Size(87, 32);
            this.btn_Confirm.TabIndex = 1;
            this.btn_Confirm.Text = "Confirm";
            this.btn_Confirm.UseVisualStyleBackColor = true;
            this.btn_Confirm.Click += new System.EventHandler(this.btn_Confirm_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Font = new System.Drawing.Font("Comic Sans MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Cancel.Location = new System.Drawing.Point(399, 3);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(87, 32);
            this.btn_Cancel.TabIndex = 0;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // tabPage_Download
            // 
            this.tabPage_Download.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage_Download.Controls.Add(this.splitContainer3);
            this.tabPage_Download.Location = new System.Drawing.Point(4, 26);
            this.tabPage_Download.Name = "tabPage_Download";
            this.tabPage_Download.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Download.Size = new System.Drawing.Size(496, 581);
            this.tabPage_Download.TabIndex = 1;
            this.tabPage_Download.Text = "Download";
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(3, 3);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.lb_title);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.splitContainer4);
            this.splitContainer3.Size = new System.Drawing.Size(490, 575);
            this.splitContainer3.SplitterDistance = 48;
            this.splitContainer3.TabIndex = 0;
            // 
            // lb_title
            // 
            this.lb_title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_title.Font = new System.Drawing.Font("Century Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_title.ForeColor = System.Drawing.Color.DarkOrange;
            this.lb_title.Location = new System.Drawing.Point(0, 0);
            this.lb_title.Name = "lb_title";
            this.lb_title.Size = new System.Drawing.Size(490, 48);
            this.lb_title.TabIndex = 0;
            this.lb_title.Text = "Download Checklist";
            this.lb_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Location = new System.Drawing.Point(0, 0);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.splitContainer5);
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.Controls.Add(this.splitContainer6);
            this.splitContainer4.Size = new System.Drawing.Size(490, 523);
            this.splitContainer4.SplitterDistance = 451;
            this.splitContainer4.TabIndex = 0;
            // 
            // splitContainer5
            // 
            this.splitContainer5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer5.Location = new System.Drawing.Point(0, 0);
            this.splitContainer5.Name = "splitContainer5";
            this.splitContainer5.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer5.Panel2
            // 
            this.splitContainer5.Panel2.Controls.Add(this.rtb_dbg);
            this.splitContainer5.Size = new System.Drawing.Size(490, 451);
            this.splitContainer5.SplitterDistance = 283;
            this.splitContainer5.TabIndex = 0;
            // 
            // rtb_dbg
            // 
            this.rtb_dbg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtb_dbg.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtb_dbg.Location = new System.Drawing.Point(0, 0);
            this.rtb_dbg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rtb_dbg.Name = "rtb_dbg";
            this.rtb_dbg.Size = new System.Drawing.Size(490, 164);
            this.rtb_dbg.TabIndex = 3;
            this.rtb_dbg.Text = "";
            // 
            // splitContainer6
            // 
            this.splitContainer6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer6.Location = new System.Drawing.Point(0, 0);
            this.splitContainer6.Name = "splitContainer6";
            // 
            // splitContainer6.Panel1
            // 
            this.splitContainer6.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer6.Panel2
            // 
            this.splitContainer6.Panel2.Controls.Add(this.btn_download);
            this.splitContainer6.Panel2.Controls.Add(this.btn_download_cancel);
            this.splitContainer6.Size = new System.Drawing.Size(490, 68);
            this.splitContainer6.SplitterDistance = 275;
            this.splitContainer6.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(275, 68);
            this.panel1.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Windows_Download_ITS.Properties.Resources.timg11;
            this.pictureBox1.Location = new System.Drawing.Point(3, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(74, 66);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(139, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(124, 21);
            this.label2.TabIndex = 1;
            this.label2.Text = "Downloading...";
            // 
            // btn_download
            // 
            this.btn_download.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_download.Location = new System.Drawing.Point(21, 40);
            this.btn_download.Name = "btn_download";
            this.btn_download.Size = new System.Drawing.Size(90, 23);
            this.btn_download.TabIndex = 0;
            this.btn_download.Text = "Download";
            this.btn_download.UseVisualStyleBackColor = true;
            this.btn_download.Click += new System.EventHandler(this.btn_download_Click);
            // 
            // btn_download_cancel
            // 
            this.btn_download_cancel.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_download_cancel.Location = new System.Drawing.Point(116, 40);
            this.btn_download_cancel.Name = "btn_download_cancel";
            this.btn_download_cancel.Size = new System.Drawing.Size(90, 23);
            this.btn_download_cancel.TabIndex = 1;
            this.btn_download_cancel.Text = "Cancel";
            this.btn_download_cancel.UseVisualStyleBackColor = true;
            this.btn_download_cancel.Click += new System.EventHandler(this.btn_download_cancel_Click);
            // 
            // MainFrom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(504, 611);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl_Main);
            this.Font = new System.Drawing.Font("新細明體-ExtB", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainFrom";
            this.Text = "Windows_Download_ITS";
            this.Load += new System.EventHandler(this.MainFrom_Load);
            this.tabControl_Main.ResumeLayout(false);
            this.tabPage_Updater.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.tabPage_Download.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            this.splitContainer5.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).EndInit();
            this.splitContainer5.ResumeLayout(false);
            this.splitContainer6.Panel1.ResumeLayout(false);
            this.splitContainer6.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer6)).EndInit();
            this.splitContainer6.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// 檢查管理員權限
        /// </summary>
        /// <returns></returns>
        public static bool IsAdministrator()
        {
            System.Security.Principal.WindowsIdentity current = System.Security.Principal.WindowsIdentity.GetCurrent();
            System.Security.Principal.WindowsPrincipal windowsPrincipal = new System.Security.Principal.WindowsPrincipal(current);
            return windowsPrincipal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
        }
   
        private System.Windows.Forms.TabControl tabControl_Main;
        private System.Windows.Forms.TabPage tabPage_Updater;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.RichTextBox richBox_Log;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Confirm;
        private fm_DownloadChklit m_download_chklistDlg = new fm_DownloadChklit();
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.Label lb_title;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.Button btn_download_cancel;
        private System.Windows.Forms.Button btn_download;
        private System.Windows.Forms.SplitContainer splitContainer5;
        private System.Windows.Forms.RichTextBox rtb_dbg;
        private string m_its_rev = "0.0.0.0";
        WaitWnd.WaitWndFun m_waitForm = new WaitWnd.WaitWndFun();
        public System.Windows.Forms.ProgressBar progressBar_Download;
        private System.Windows.Forms.TabPage tabPage_Download;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lb_Name;
        private System.Windows.Forms.Label lb_NowVersionTitle;
        private System.Windows.Forms.Label lb_TargetVersionTitle;
        private System.Windows.Forms.Label lb_TargetVersion;
        private System.Windows.Forms.Label lb_NowVersion;
        private System.Windows.Forms.Label lb_Count;
        private System.Windows.Forms.SplitContainer splitContainer6;
        private int m_connection_timeout = Properties.Settings.Default.ping_timeout;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private int m_tabIdx;
        private bool m_isForceUpgrade;
        
        private bool m_run_alone;
        private fm_ToUpdate m_toUpdateDlg;
        private Fun.Self_Renewal m_Self_Renewal = new Fun.Self_Renewal();
        private Fun.UpdateITS m_update_its = new Fun.UpdateITS();
        private string m_Tool_folder_name = "";
        private System.Collections.Generic.Queue<string> m_queue_tools = new System.Collections.Generic.Queue<string>(); 
        private Fun.DownloadTools m_downloadTools;
        private bool m_run_atAdmin = true;
        private ThirdPartyTools.XML_Tool m_xml_tool = new ThirdPartyTools.XML_Tool();
        private System.ComponentModel.BackgroundWorker download_bgworker = new System.ComponentModel.BackgroundWorker();
    }
}
