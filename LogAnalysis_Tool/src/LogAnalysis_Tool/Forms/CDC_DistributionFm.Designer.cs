namespace LogAnalysis_Tool.Forms
{
    partial class Cdc_DistributionFm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MenuStrip_byNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DisplayOption_Strip = new System.Windows.Forms.ToolStripMenuItem();
            this.Strip_FaildPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.Strip_SpeedFirst = new System.Windows.Forms.ToolStripMenuItem();
            this.Strip_GraphFirst = new System.Windows.Forms.ToolStripMenuItem();
            this.onlyListFailDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer5 = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.FLP_Node = new System.Windows.Forms.FlowLayoutPanel();
            this.chart_NodePoint = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.lb_NodeBox = new System.Windows.Forms.ListBox();
            this.splitContainer6 = new System.Windows.Forms.SplitContainer();
            this.gb_lineCtrl = new System.Windows.Forms.GroupBox();
            this.chk_p2pLine = new System.Windows.Forms.CheckBox();
            this.chk_avgLine = new System.Windows.Forms.CheckBox();
            this.gb_byfile_setting = new System.Windows.Forms.GroupBox();
            this.rd_p2p_byfile = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.rd_avg_byfile = new System.Windows.Forms.RadioButton();
            this.rd_min_byfile = new System.Windows.Forms.RadioButton();
            this.rd_max_byfile = new System.Windows.Forms.RadioButton();
            this.MenuStrip_byNode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).BeginInit();
            this.splitContainer5.Panel1.SuspendLayout();
            this.splitContainer5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart_NodePoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer6)).BeginInit();
            this.splitContainer6.Panel1.SuspendLayout();
            this.splitContainer6.Panel2.SuspendLayout();
            this.splitContainer6.SuspendLayout();
            this.gb_lineCtrl.SuspendLayout();
            this.gb_byfile_setting.SuspendLayout();
            this.SuspendLayout();
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Analyzer Ver";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Profile Ver";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Log Ver";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // MenuStrip_byNode
            // 
            this.MenuStrip_byNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DisplayOption_Strip});
            this.MenuStrip_byNode.Name = "MenuStrip_byNode";
            this.MenuStrip_byNode.Size = new System.Drawing.Size(159, 26);
            // 
            // DisplayOption_Strip
            // 
            this.DisplayOption_Strip.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Strip_FaildPoint,
            this.Strip_SpeedFirst,
            this.Strip_GraphFirst,
            this.onlyListFailDataToolStripMenuItem});
            this.DisplayOption_Strip.Name = "DisplayOption_Strip";
            this.DisplayOption_Strip.Size = new System.Drawing.Size(158, 22);
            this.DisplayOption_Strip.Text = "Display Option";
            // 
            // Strip_FaildPoint
            // 
            this.Strip_FaildPoint.Checked = true;
            this.Strip_FaildPoint.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Strip_FaildPoint.Name = "Strip_FaildPoint";
            this.Strip_FaildPoint.Size = new System.Drawing.Size(195, 22);
            this.Strip_FaildPoint.Text = "Show Max/Min Value";
            // 
            // Strip_SpeedFirst
            // 
            this.Strip_SpeedFirst.Name = "Strip_SpeedFirst";
            this.Strip_SpeedFirst.Size = new System.Drawing.Size(195, 22);
            this.Strip_SpeedFirst.Text = "Speed First";
            // 
            // Strip_GraphFirst
            // 
            this.Strip_GraphFirst.Name = "Strip_GraphFirst";
            this.Strip_GraphFirst.Size = new System.Drawing.Size(195, 22);
            this.Strip_GraphFirst.Text = "Graph Fiirst";
            // 
            // onlyListFailDataToolStripMenuItem
            // 
            this.onlyListFailDataToolStripMenuItem.CheckOnClick = true;
            this.onlyListFailDataToolStripMenuItem.Name = "onlyListFailDataToolStripMenuItem";
            this.onlyListFailDataToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.onlyListFailDataToolStripMenuItem.Text = "Only list fail data";
            // 
            // splitContainer5
            // 
            this.splitContainer5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer5.Location = new System.Drawing.Point(0, 0);
            this.splitContainer5.Name = "splitContainer5";
            this.splitContainer5.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer5.Panel1.Controls.Add(this.splitContainer1);
            this.splitContainer5.Size = new System.Drawing.Size(1196, 616);
            this.splitContainer5.SplitterDistance = 585;
            this.splitContainer5.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer3);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1196, 585);
            this.splitContainer1.SplitterDistance = 977;
            this.splitContainer1.TabIndex = 1;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer3.Panel1MinSize = 60;
            this.splitContainer3.Panel2.Controls.Add(this.chart_NodePoint);
            this.splitContainer3.Size = new System.Drawing.Size(977, 585);
            this.splitContainer3.SplitterDistance = 101;
            this.splitContainer3.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.groupBox1.Controls.Add(this.FLP_Node);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(977, 101);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Data Type";
            // 
            // FLP_Node
            // 
            this.FLP_Node.AutoSize = true;
            this.FLP_Node.BackColor = System.Drawing.Color.LightSteelBlue;
            this.FLP_Node.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FLP_Node.Location = new System.Drawing.Point(3, 19);
            this.FLP_Node.Name = "FLP_Node";
            this.FLP_Node.Size = new System.Drawing.Size(971, 79);
            this.FLP_Node.TabIndex = 0;
            // 
            // chart_NodePoint
            // 
            this.chart_NodePoint.BackColor = System.Drawing.Color.LightSteelBlue;
            this.chart_NodePoint.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.DiagonalLeft;
            this.chart_NodePoint.BorderlineColor = System.Drawing.SystemColors.InactiveCaption;
            chartArea1.Name = "ChartArea1";
            this.chart_NodePoint.ChartAreas.Add(chartArea1);
            this.chart_NodePoint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chart_NodePoint.IsSoftShadows = false;
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            this.chart_NodePoint.Legends.Add(legend1);
            this.chart_NodePoint.Location = new System.Drawing.Point(0, 0);
            this.chart_NodePoint.Name = "chart_NodePoint";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastPoint;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chart_NodePoint.Series.Add(series1);
            this.chart_NodePoint.Size = new System.Drawing.Size(977, 480);
            this.chart_NodePoint.TabIndex = 1;
            this.chart_NodePoint.Text = "chart1";
            this.chart_NodePoint.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chart_NodePoint_MouseClick);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer4);
            this.splitContainer2.Panel2MinSize = 40;
            this.splitContainer2.Size = new System.Drawing.Size(215, 585);
            this.splitContainer2.SplitterDistance = 158;
            this.splitContainer2.TabIndex = 0;
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Location = new System.Drawing.Point(0, 0);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer4.Panel1.Controls.Add(this.lb_NodeBox);
            this.splitContainer4.Panel2.Controls.Add(this.splitContainer6);
            this.splitContainer4.Panel2MinSize = 45;
            this.splitContainer4.Size = new System.Drawing.Size(215, 423);
            this.splitContainer4.SplitterDistance = 329;
            this.splitContainer4.TabIndex = 0;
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
            this.lb_NodeBox.Size = new System.Drawing.Size(215, 329);
            this.lb_NodeBox.TabIndex = 4;
            this.lb_NodeBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lb_NodeBox_DrawItem);
            this.lb_NodeBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lb_NodeBox_KeyUp);
            this.lb_NodeBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lb_NodeBox_MouseDoubleClick);
            // 
            // splitContainer6
            // 
            this.splitContainer6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer6.Location = new System.Drawing.Point(0, 0);
            this.splitContainer6.Name = "splitContainer6";
            this.splitContainer6.Panel1.Controls.Add(this.gb_lineCtrl);
            this.splitContainer6.Panel2.Controls.Add(this.gb_byfile_setting);
            this.splitContainer6.Size = new System.Drawing.Size(215, 90);
            this.splitContainer6.SplitterDistance = 94;
            this.splitContainer6.TabIndex = 18;
            // 
            // gb_lineCtrl
            // 
            this.gb_lineCtrl.BackColor = System.Drawing.Color.LightSteelBlue;
            this.gb_lineCtrl.Controls.Add(this.chk_p2pLine);
            this.gb_lineCtrl.Controls.Add(this.chk_avgLine);
            this.gb_lineCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_lineCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.gb_lineCtrl.Location = new System.Drawing.Point(0, 0);
            this.gb_lineCtrl.Name = "gb_lineCtrl";
            this.gb_lineCtrl.Size = new System.Drawing.Size(94, 90);
            this.gb_lineCtrl.TabIndex = 5;
            this.gb_lineCtrl.TabStop = false;
            this.gb_lineCtrl.Text = "Line Ctrl";
            // 
            // chk_p2pLine
            // 
            this.chk_p2pLine.AutoSize = true;
            this.chk_p2pLine.Location = new System.Drawing.Point(5, 35);
            this.chk_p2pLine.Name = "chk_p2pLine";
            this.chk_p2pLine.Size = new System.Drawing.Size(49, 19);
            this.chk_p2pLine.TabIndex = 17;
            this.chk_p2pLine.Text = "P2P";
            this.chk_p2pLine.UseVisualStyleBackColor = true;
            this.chk_p2pLine.CheckedChanged += new System.EventHandler(this.Chk_Line_CheckedChanged);
            // 
            // chk_avgLine
            // 
            this.chk_avgLine.AutoSize = true;
            this.chk_avgLine.Location = new System.Drawing.Point(5, 15);
            this.chk_avgLine.Name = "chk_avgLine";
            this.chk_avgLine.Size = new System.Drawing.Size(49, 19);
            this.chk_avgLine.TabIndex = 16;
            this.chk_avgLine.Text = "AVG";
            this.chk_avgLine.UseVisualStyleBackColor = true;
            this.chk_avgLine.CheckedChanged += new System.EventHandler(this.Chk_Line_CheckedChanged);
            // 
            // gb_byfile_setting
            // 
            this.gb_byfile_setting.BackColor = System.Drawing.Color.LightSteelBlue;
            this.gb_byfile_setting.Controls.Add(this.rd_p2p_byfile);
            this.gb_byfile_setting.Controls.Add(this.label2);
            this.gb_byfile_setting.Controls.Add(this.rd_avg_byfile);
            this.gb_byfile_setting.Controls.Add(this.rd_min_byfile);
            this.gb_byfile_setting.Controls.Add(this.rd_max_byfile);
            this.gb_byfile_setting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_byfile_setting.Location = new System.Drawing.Point(0, 0);
            this.gb_byfile_setting.Name = "gb_byfile_setting";
            this.gb_byfile_setting.Size = new System.Drawing.Size(117, 90);
            this.gb_byfile_setting.TabIndex = 27;
            this.gb_byfile_setting.TabStop = false;
            this.gb_byfile_setting.Text = "ByFile";
            // 
            // rd_p2p_byfile
            // 
            this.rd_p2p_byfile.AutoSize = true;
            this.rd_p2p_byfile.Location = new System.Drawing.Point(11, 115);
            this.rd_p2p_byfile.Name = "rd_p2p_byfile";
            this.rd_p2p_byfile.Size = new System.Drawing.Size(41, 16);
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
            this.label2.Size = new System.Drawing.Size(56, 12);
            this.label2.TabIndex = 30;
            this.label2.Text = "Data Type:";
            // 
            // rd_avg_byfile
            // 
            this.rd_avg_byfile.AutoSize = true;
            this.rd_avg_byfile.Location = new System.Drawing.Point(11, 40);
            this.rd_avg_byfile.Name = "rd_avg_byfile";
            this.rd_avg_byfile.Size = new System.Drawing.Size(47, 16);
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
            this.rd_min_byfile.Size = new System.Drawing.Size(45, 16);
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
            this.rd_max_byfile.Size = new System.Drawing.Size(49, 16);
            this.rd_max_byfile.TabIndex = 28;
            this.rd_max_byfile.TabStop = true;
            this.rd_max_byfile.Text = "MAX";
            this.rd_max_byfile.UseVisualStyleBackColor = true;
            this.rd_max_byfile.CheckedChanged += new System.EventHandler(this.rd_byfile_griddata_CheckedChanged);
            // 
            // Cdc_DistributionFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1196, 616);
            this.Controls.Add(this.splitContainer5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Cdc_DistributionFm";
            this.Text = "AboutToolInfoFm";
            this.MenuStrip_byNode.ResumeLayout(false);
            this.splitContainer5.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).EndInit();
            this.splitContainer5.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart_NodePoint)).EndInit();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            this.splitContainer6.Panel1.ResumeLayout(false);
            this.splitContainer6.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer6)).EndInit();
            this.splitContainer6.ResumeLayout(false);
            this.gb_lineCtrl.ResumeLayout(false);
            this.gb_lineCtrl.PerformLayout();
            this.gb_byfile_setting.ResumeLayout(false);
            this.gb_byfile_setting.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.ContextMenuStrip MenuStrip_byNode;
        private System.Windows.Forms.ToolStripMenuItem DisplayOption_Strip;
        private System.Windows.Forms.ToolStripMenuItem Strip_SpeedFirst;
        private System.Windows.Forms.ToolStripMenuItem Strip_GraphFirst;
        private System.Windows.Forms.ToolStripMenuItem Strip_FaildPoint;
        private System.Windows.Forms.ToolStripMenuItem onlyListFailDataToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer5;
        public System.Windows.Forms.SplitContainer splitContainer1;
        public System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.FlowLayoutPanel FLP_Node;
        public System.Windows.Forms.DataVisualization.Charting.Chart chart_NodePoint;
        private System.Windows.Forms.SplitContainer splitContainer2;
        public System.Windows.Forms.SplitContainer splitContainer4;
        public System.Windows.Forms.ListBox lb_NodeBox;
        private System.Windows.Forms.GroupBox gb_lineCtrl;
        private System.Windows.Forms.CheckBox chk_p2pLine;
        private System.Windows.Forms.CheckBox chk_avgLine;
        public System.Windows.Forms.GroupBox gb_byfile_setting;
        private System.Windows.Forms.RadioButton rd_p2p_byfile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rd_min_byfile;
        private System.Windows.Forms.RadioButton rd_max_byfile;
        private System.Windows.Forms.SplitContainer splitContainer6;
        private System.Windows.Forms.RadioButton rd_avg_byfile;
    }
}
