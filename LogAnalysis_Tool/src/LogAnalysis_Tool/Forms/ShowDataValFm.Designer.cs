namespace LogAnalysis_Tool.Forms
{
    partial class ShowDataValFm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.FLP_ShowData = new System.Windows.Forms.FlowLayoutPanel();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.lb_NodeBox = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.rd_min = new System.Windows.Forms.RadioButton();
            this.rd_max = new System.Windows.Forms.RadioButton();
            this.rd_avg = new System.Windows.Forms.RadioButton();
            this.rd_rawdata = new System.Windows.Forms.RadioButton();
            this.MenuStrip_Block = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.displayNumberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rd_limitMax = new System.Windows.Forms.RadioButton();
            this.rd_limitMin = new System.Windows.Forms.RadioButton();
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
            this.MenuStrip_Block.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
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
            this.splitContainer2.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer2.Panel1MinSize = 60;
            this.splitContainer2.Panel2.Font = new System.Drawing.Font("Century Gothic", 9.75F);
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
            this.splitContainer3.Panel1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.splitContainer3.Panel1.Controls.Add(this.lb_NodeBox);
            this.splitContainer3.Panel2.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.splitContainer3.Panel2.Controls.Add(this.panel1);
            this.splitContainer3.Panel2MinSize = 80;
            this.splitContainer3.Size = new System.Drawing.Size(204, 616);
            this.splitContainer3.SplitterDistance = 513;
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
            this.lb_NodeBox.Size = new System.Drawing.Size(204, 513);
            this.lb_NodeBox.TabIndex = 5;
            this.lb_NodeBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lb_NodeBox_MouseClick);
            this.lb_NodeBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lb_NodeBox_KeyUp);
            this.lb_NodeBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lb_NodeBox_MouseDoubleClick);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.rd_limitMin);
            this.panel1.Controls.Add(this.rd_limitMax);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.rd_min);
            this.panel1.Controls.Add(this.rd_max);
            this.panel1.Controls.Add(this.rd_avg);
            this.panel1.Controls.Add(this.rd_rawdata);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(204, 99);
            this.panel1.TabIndex = 23;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 17);
            this.label1.TabIndex = 23;
            this.label1.Text = "Data Format:";
            // 
            // rd_min
            // 
            this.rd_min.AutoSize = true;
            this.rd_min.Location = new System.Drawing.Point(13, 76);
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
            this.rd_max.Location = new System.Drawing.Point(13, 39);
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
            this.rd_avg.Location = new System.Drawing.Point(13, 20);
            this.rd_avg.Name = "rd_avg";
            this.rd_avg.Size = new System.Drawing.Size(55, 21);
            this.rd_avg.TabIndex = 21;
            this.rd_avg.TabStop = true;
            this.rd_avg.Text = "AVG";
            this.rd_avg.UseVisualStyleBackColor = true;
            this.rd_avg.CheckedChanged += new System.EventHandler(this.rd_griddata_CheckedChanged);
            // 
            // rd_rawdata
            // 
            this.rd_rawdata.AutoSize = true;
            this.rd_rawdata.Location = new System.Drawing.Point(13, 58);
            this.rd_rawdata.Name = "rd_rawdata";
            this.rd_rawdata.Size = new System.Drawing.Size(88, 21);
            this.rd_rawdata.TabIndex = 22;
            this.rd_rawdata.TabStop = true;
            this.rd_rawdata.Text = "RawData";
            this.rd_rawdata.UseVisualStyleBackColor = true;
            this.rd_rawdata.CheckedChanged += new System.EventHandler(this.rd_griddata_CheckedChanged);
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
            // rd_limitMax
            // 
            this.rd_limitMax.AutoSize = true;
            this.rd_limitMax.Location = new System.Drawing.Point(13, 94);
            this.rd_limitMax.Name = "rd_limitMax";
            this.rd_limitMax.Size = new System.Drawing.Size(89, 21);
            this.rd_limitMax.TabIndex = 24;
            this.rd_limitMax.TabStop = true;
            this.rd_limitMax.Text = "Bias_Max";
            this.rd_limitMax.UseVisualStyleBackColor = true;
            this.rd_limitMax.CheckedChanged += new System.EventHandler(this.rd_griddata_CheckedChanged);
            // 
            // rd_limitMin
            // 
            this.rd_limitMin.AutoSize = true;
            this.rd_limitMin.Location = new System.Drawing.Point(14, 113);
            this.rd_limitMin.Name = "rd_limitMin";
            this.rd_limitMin.Size = new System.Drawing.Size(85, 21);
            this.rd_limitMin.TabIndex = 25;
            this.rd_limitMin.TabStop = true;
            this.rd_limitMin.Text = "Bias_Min";
            this.rd_limitMin.UseVisualStyleBackColor = true;
            this.rd_limitMin.CheckedChanged += new System.EventHandler(this.rd_griddata_CheckedChanged);
            // 
            // ShowDataValFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1196, 616);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ShowDataValFm";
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
            this.MenuStrip_Block.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.FlowLayoutPanel FLP_ShowData;
        public System.Windows.Forms.ListBox lb_NodeBox;
        private System.Windows.Forms.RadioButton rd_avg;
        private System.Windows.Forms.RadioButton rd_max;
        private System.Windows.Forms.RadioButton rd_min;
        private System.Windows.Forms.RadioButton rd_rawdata;
        public System.Windows.Forms.ContextMenuStrip MenuStrip_Block;
        private System.Windows.Forms.ToolStripMenuItem displayNumberToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rd_limitMin;
        private System.Windows.Forms.RadioButton rd_limitMax;
    }
}
