namespace LogAnalysis_Tool.Forms
{
    partial class Cdc_2DimFm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.FLP_ShowData = new System.Windows.Forms.FlowLayoutPanel();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.lb_NodeBox = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gb_byfile_setting = new System.Windows.Forms.GroupBox();
            this.rd_p2p_byfile = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.rd_avg_byfile = new System.Windows.Forms.RadioButton();
            this.rd_min_byfile = new System.Windows.Forms.RadioButton();
            this.rd_max_byfile = new System.Windows.Forms.RadioButton();
            this.chk_showdata = new System.Windows.Forms.CheckBox();
            this.rd_p2p = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.rd_min = new System.Windows.Forms.RadioButton();
            this.rd_max = new System.Windows.Forms.RadioButton();
            this.rd_avg = new System.Windows.Forms.RadioButton();
            this.MenuStrip_Block = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.displayNumberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gb_byfile_setting.SuspendLayout();
            this.MenuStrip_Block.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer1.Size = new System.Drawing.Size(1196, 616);
            this.splitContainer1.SplitterDistance = 988;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer2.Panel1MinSize = 60;
            this.splitContainer2.Size = new System.Drawing.Size(988, 616);
            this.splitContainer2.SplitterDistance = 60;
            this.splitContainer2.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.FLP_ShowData);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(988, 60);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Data Type";
            // 
            // FLP_ShowData
            // 
            this.FLP_ShowData.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.FLP_ShowData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FLP_ShowData.Location = new System.Drawing.Point(3, 19);
            this.FLP_ShowData.Name = "FLP_ShowData";
            this.FLP_ShowData.Size = new System.Drawing.Size(982, 38);
            this.FLP_ShowData.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.splitContainer3.Panel1.Controls.Add(this.lb_NodeBox);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.splitContainer3.Panel2.Controls.Add(this.panel1);
            this.splitContainer3.Panel2MinSize = 80;
            this.splitContainer3.Size = new System.Drawing.Size(204, 616);
            this.splitContainer3.SplitterDistance = 459;
            this.splitContainer3.TabIndex = 0;
            // 
            // lb_NodeBox
            // 
            this.lb_NodeBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_NodeBox.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_NodeBox.HorizontalScrollbar = true;
            this.lb_NodeBox.ItemHeight = 17;
            this.lb_NodeBox.Location = new System.Drawing.Point(0, 0);
            this.lb_NodeBox.Name = "lb_NodeBox";
            this.lb_NodeBox.ScrollAlwaysVisible = true;
            this.lb_NodeBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lb_NodeBox.Size = new System.Drawing.Size(204, 459);
            this.lb_NodeBox.TabIndex = 5;
            this.lb_NodeBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lb_NodeBox_MouseClick);
            this.lb_NodeBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lb_NodeBox_DrawItem);
            this.lb_NodeBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lb_NodeBox_KeyUp);
            this.lb_NodeBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lb_NodeBox_MouseDoubleClick);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.gb_byfile_setting);
            this.panel1.Controls.Add(this.chk_showdata);
            this.panel1.Controls.Add(this.rd_p2p);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.rd_min);
            this.panel1.Controls.Add(this.rd_max);
            this.panel1.Controls.Add(this.rd_avg);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(204, 153);
            this.panel1.TabIndex = 23;
            // 
            // gb_byfile_setting
            // 
            this.gb_byfile_setting.Controls.Add(this.rd_p2p_byfile);
            this.gb_byfile_setting.Controls.Add(this.label2);
            this.gb_byfile_setting.Controls.Add(this.rd_avg_byfile);
            this.gb_byfile_setting.Controls.Add(this.rd_min_byfile);
            this.gb_byfile_setting.Controls.Add(this.rd_max_byfile);
            this.gb_byfile_setting.Location = new System.Drawing.Point(113, 4);
            this.gb_byfile_setting.Name = "gb_byfile_setting";
            this.gb_byfile_setting.Size = new System.Drawing.Size(79, 140);
            this.gb_byfile_setting.TabIndex = 26;
            this.gb_byfile_setting.TabStop = false;
            this.gb_byfile_setting.Text = "ByFile";
            // 
            // rd_p2p_byfile
            // 
            this.rd_p2p_byfile.AutoSize = true;
            this.rd_p2p_byfile.Location = new System.Drawing.Point(11, 115);
            this.rd_p2p_byfile.Name = "rd_p2p_byfile";
            this.rd_p2p_byfile.Size = new System.Drawing.Size(49, 21);
            this.rd_p2p_byfile.TabIndex = 31;
            this.rd_p2p_byfile.TabStop = true;
            this.rd_p2p_byfile.Text = "P2P";
            this.rd_p2p_byfile.UseVisualStyleBackColor = true;
            this.rd_p2p_byfile.CheckedChanged += new System.EventHandler(this.rd_byfile_griddata_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 17);
            this.label2.TabIndex = 30;
            this.label2.Text = "Data Type:";
            // 
            // rd_avg_byfile
            // 
            this.rd_avg_byfile.AutoSize = true;
            this.rd_avg_byfile.Location = new System.Drawing.Point(11, 40);
            this.rd_avg_byfile.Name = "rd_avg_byfile";
            this.rd_avg_byfile.Size = new System.Drawing.Size(55, 21);
            this.rd_avg_byfile.TabIndex = 29;
            this.rd_avg_byfile.TabStop = true;
            this.rd_avg_byfile.Text = "AVG";
            this.rd_avg_byfile.UseVisualStyleBackColor = true;
            this.rd_avg_byfile.CheckedChanged += new System.EventHandler(this.rd_byfile_griddata_CheckedChanged);
            // 
            // rd_min_byfile
            // 
            this.rd_min_byfile.AutoSize = true;
            this.rd_min_byfile.Location = new System.Drawing.Point(11, 90);
            this.rd_min_byfile.Name = "rd_min_byfile";
            this.rd_min_byfile.Size = new System.Drawing.Size(50, 21);
            this.rd_min_byfile.TabIndex = 27;
            this.rd_min_byfile.TabStop = true;
            this.rd_min_byfile.Text = "MIN";
            this.rd_min_byfile.UseVisualStyleBackColor = true;
            this.rd_min_byfile.CheckedChanged += new System.EventHandler(this.rd_byfile_griddata_CheckedChanged);
            // 
            // rd_max_byfile
            // 
            this.rd_max_byfile.AutoSize = true;
            this.rd_max_byfile.Location = new System.Drawing.Point(11, 65);
            this.rd_max_byfile.Name = "rd_max_byfile";
            this.rd_max_byfile.Size = new System.Drawing.Size(54, 21);
            this.rd_max_byfile.TabIndex = 28;
            this.rd_max_byfile.TabStop = true;
            this.rd_max_byfile.Text = "MAX";
            this.rd_max_byfile.UseVisualStyleBackColor = true;
            this.rd_max_byfile.CheckedChanged += new System.EventHandler(this.rd_byfile_griddata_CheckedChanged);
            // 
            // chk_showdata
            // 
            this.chk_showdata.AutoSize = true;
            this.chk_showdata.Location = new System.Drawing.Point(4, 124);
            this.chk_showdata.Name = "chk_showdata";
            this.chk_showdata.Size = new System.Drawing.Size(118, 21);
            this.chk_showdata.TabIndex = 25;
            this.chk_showdata.Text = "Show Number";
            this.chk_showdata.UseVisualStyleBackColor = true;
            this.chk_showdata.CheckedChanged += new System.EventHandler(this.chk_showdata_CheckedChanged);
            // 
            // rd_p2p
            // 
            this.rd_p2p.AutoSize = true;
            this.rd_p2p.Location = new System.Drawing.Point(13, 99);
            this.rd_p2p.Name = "rd_p2p";
            this.rd_p2p.Size = new System.Drawing.Size(49, 21);
            this.rd_p2p.TabIndex = 24;
            this.rd_p2p.TabStop = true;
            this.rd_p2p.Text = "P2P";
            this.rd_p2p.UseVisualStyleBackColor = true;
            this.rd_p2p.CheckedChanged += new System.EventHandler(this.rd_griddata_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 17);
            this.label1.TabIndex = 23;
            this.label1.Text = "Show Data:";
            // 
            // rd_min
            // 
            this.rd_min.AutoSize = true;
            this.rd_min.Location = new System.Drawing.Point(13, 74);
            this.rd_min.Name = "rd_min";
            this.rd_min.Size = new System.Drawing.Size(50, 21);
            this.rd_min.TabIndex = 19;
            this.rd_min.TabStop = true;
            this.rd_min.Text = "MIN";
            this.rd_min.UseVisualStyleBackColor = true;
            this.rd_min.CheckedChanged += new System.EventHandler(this.rd_griddata_CheckedChanged);
            // 
            // rd_max
            // 
            this.rd_max.AutoSize = true;
            this.rd_max.Location = new System.Drawing.Point(13, 49);
            this.rd_max.Name = "rd_max";
            this.rd_max.Size = new System.Drawing.Size(54, 21);
            this.rd_max.TabIndex = 20;
            this.rd_max.TabStop = true;
            this.rd_max.Text = "MAX";
            this.rd_max.UseVisualStyleBackColor = true;
            this.rd_max.CheckedChanged += new System.EventHandler(this.rd_griddata_CheckedChanged);
            // 
            // rd_avg
            // 
            this.rd_avg.AutoSize = true;
            this.rd_avg.Location = new System.Drawing.Point(13, 24);
            this.rd_avg.Name = "rd_avg";
            this.rd_avg.Size = new System.Drawing.Size(55, 21);
            this.rd_avg.TabIndex = 21;
            this.rd_avg.TabStop = true;
            this.rd_avg.Text = "AVG";
            this.rd_avg.UseVisualStyleBackColor = true;
            this.rd_avg.CheckedChanged += new System.EventHandler(this.rd_griddata_CheckedChanged);
            // 
            // MenuStrip_Block
            // 
            this.MenuStrip_Block.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.displayNumberToolStripMenuItem});
            this.MenuStrip_Block.Name = "contextMenuStrip";
            this.MenuStrip_Block.Size = new System.Drawing.Size(68, 26);
            // 
            // displayNumberToolStripMenuItem
            // 
            this.displayNumberToolStripMenuItem.Name = "displayNumberToolStripMenuItem";
            this.displayNumberToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            // 
            // Cdc_2DimFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1196, 616);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Cdc_2DimFm";
            this.Text = "ShowDataValFm";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gb_byfile_setting.ResumeLayout(false);
            this.gb_byfile_setting.PerformLayout();
            this.MenuStrip_Block.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.FlowLayoutPanel FLP_ShowData;
        public System.Windows.Forms.ListBox lb_NodeBox;
        private System.Windows.Forms.RadioButton rd_avg;
        private System.Windows.Forms.RadioButton rd_max;
        private System.Windows.Forms.RadioButton rd_min;
        public System.Windows.Forms.ContextMenuStrip MenuStrip_Block;
        private System.Windows.Forms.ToolStripMenuItem displayNumberToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rd_p2p;
        public System.Windows.Forms.GroupBox gb_byfile_setting;
        private System.Windows.Forms.RadioButton rd_p2p_byfile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rd_avg_byfile;
        private System.Windows.Forms.RadioButton rd_min_byfile;
        private System.Windows.Forms.RadioButton rd_max_byfile;
        private System.Windows.Forms.CheckBox chk_showdata;
    }
}
