namespace LogAnalysisTool_Lib.Forms
{
    partial class SelectStationFm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btn_st2;
        private System.Windows.Forms.Button btn_st3;
        private System.Windows.Forms.Button btn_st4;
        private System.Windows.Forms.Button btn_st5;
        private System.Windows.Forms.Button btn_profile;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_st2 = new System.Windows.Forms.Button();
            this.btn_st3 = new System.Windows.Forms.Button();
            this.btn_st4 = new System.Windows.Forms.Button();
            this.btn_st5 = new System.Windows.Forms.Button();
            this.btn_profile = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.panel1.Controls.Add(this.btn_st2);
            this.panel1.Controls.Add(this.btn_st3);
            this.panel1.Controls.Add(this.btn_st4);
            this.panel1.Controls.Add(this.btn_st5);
            this.panel1.Controls.Add(this.btn_profile);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(260, 84);
            this.panel1.TabIndex = 0;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Panel_MouseDown);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Panel_MouseMove);
            this.btn_st2.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.btn_st2.Location = new System.Drawing.Point(12, 12);
            this.btn_st2.Name = "btn_st2";
            this.btn_st2.Size = new System.Drawing.Size(75, 23);
            this.btn_st2.TabIndex = 5;
            this.btn_st2.Text = "ST2";
            this.btn_st2.UseVisualStyleBackColor = true;
            this.btn_st2.Click += new System.EventHandler(this.btn_st2_Click);
            this.btn_st3.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.btn_st3.Location = new System.Drawing.Point(93, 12);
            this.btn_st3.Name = "btn_st3";
            this.btn_st3.Size = new System.Drawing.Size(75, 23);
            this.btn_st3.TabIndex = 4;
            this.btn_st3.Text = "ST3";
            this.btn_st3.UseVisualStyleBackColor = true;
            this.btn_st3.Click += new System.EventHandler(this.btn_st3_Click);
            this.btn_st4.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.btn_st4.Location = new System.Drawing.Point(174, 12);
            this.btn_st4.Name = "btn_st4";
            this.btn_st4.Size = new System.Drawing.Size(75, 23);
            this.btn_st4.TabIndex = 3;
            this.btn_st4.Text = "ST4";
            this.btn_st4.UseVisualStyleBackColor = true;
            this.btn_st4.Click += new System.EventHandler(this.btn_st4_Click);
            this.btn_st5.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.btn_st5.Location = new System.Drawing.Point(12, 41);
            this.btn_st5.Name = "btn_st5";
            this.btn_st5.Size = new System.Drawing.Size(75, 23);
            this.btn_st5.TabIndex = 2;
            this.btn_st5.Text = "ST5";
            this.btn_st5.UseVisualStyleBackColor = true;
            this.btn_st5.Click += new System.EventHandler(this.btn_st5_Click);
            this.btn_profile.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.btn_profile.Location = new System.Drawing.Point(93, 41);
            this.btn_profile.Name = "btn_profile";
            this.btn_profile.Size = new System.Drawing.Size(75, 23);
            this.btn_profile.TabIndex = 1;
            this.btn_profile.Text = "Profile";
            this.btn_profile.UseVisualStyleBackColor = true;
            this.btn_profile.Click += new System.EventHandler(this.btn_profile_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(260, 84);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SelectStationFm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SelectStationFm";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
