namespace LogAnalysis_Tool.Forms
{
    public partial class DataDistributionFm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.FLP_Node = new System.Windows.Forms.FlowLayoutPanel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.chart_NodePoint = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer8 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tb_tolerance_min = new System.Windows.Forms.TextBox();
            this.lb_tolerance_min = new System.Windows.Forms.Label();
            this.lb_allNodeSet = new System.Windows.Forms.Label();
            this.tb_node_max = new System.Windows.Forms.TextBox();
            this.lb_tolerance = new System.Windows.Forms.Label();
            this.lb_node_max = new System.Windows.Forms.Label();
            this.tb_tolerance = new System.Windows.Forms.TextBox();
            this.btn_node_set = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tb_1node_max = new System.Windows.Forms.TextBox();
            this.tb_1node_min = new System.Windows.Forms.TextBox();
            this.lb_1node_min = new System.Windows.Forms.Label();
            this.lb_1node_max = new System.Windows.Forms.Label();
            this.btn_set_onenode_range = new System.Windows.Forms.Button();
            this.lb_x = new System.Windows.Forms.Label();
            this.lb_y = new System.Windows.Forms.Label();
            this.tb_x = new System.Windows.Forms.TextBox();
            this.tb_y = new System.Windows.Forms.TextBox();
            this.lb_1node_set = new System.Windows.Forms.Label();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.tabPage = new System.Windows.Forms.TabControl();
            this.tabPage_AllFileList = new System.Windows.Forms.TabPage();
            this.lb_NodeBox = new System.Windows.Forms.ListBox();
            this.tabPage_FailFileList = new System.Windows.Forms.TabPage();
            this.list_FailBox = new System.Windows.Forms.ListBox();
            this.gb_lineCtrl = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chk_avgLine = new System.Windows.Forms.CheckBox();
            this.chk_maxLine = new System.Windows.Forms.CheckBox();
            this.chk_minLine = new System.Windows.Forms.CheckBox();
            this.chk_maxLimitLine = new System.Windows.Forms.CheckBox();
            this.chk_minLimitLine = new System.Windows.Forms.CheckBox();
            this.chk_ceilingLine = new System.Windows.Forms.CheckBox();
            this.MenuStrip_byNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DisplayOption_Strip = new System.Windows.Forms.ToolStripMenuItem();
            this.Strip_FaildPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.Strip_SpeedFirst = new System.Windows.Forms.ToolStripMenuItem();
            this.Strip_GraphFirst = new System.Windows.Forms.ToolStripMenuItem();
            this.onlyListFailDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.yaxisSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeTheScaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_percentage = new System.Windows.Forms.ToolStripMenuItem();
            this.ListBoxMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ctrlXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortByIndexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outputtxtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart_NodePoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer8)).BeginInit();
            this.splitContainer8.Panel1.SuspendLayout();
            this.splitContainer8.Panel2.SuspendLayout();
            this.splitContainer8.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.tabPage.SuspendLayout();
            this.tabPage_AllFileList.SuspendLayout();
            this.tabPage_FailFileList.SuspendLayout();
            this.gb_lineCtrl.SuspendLayout();
            this.panel3.SuspendLayout();
            this.MenuStrip_byNode.SuspendLayout();
            this.ListBoxMenuStrip.SuspendLayout();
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
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1196, 616);
            this.splitContainer1.SplitterDistance = 976;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer3.Panel1MinSize = 60;
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.statusStrip1);
            this.splitContainer3.Panel2.Controls.Add(this.chart_NodePoint);
            this.splitContainer3.Size = new System.Drawing.Size(976, 616);
            this.splitContainer3.SplitterDistance = 101;
            this.splitContainer3.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.groupBox1.Controls.Add(this.FLP_Node);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(976, 101);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Data Type";
            // 
            // FLP_Node
            // 
            this.FLP_Node.AutoSize = true;
            this.FLP_Node.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.FLP_Node.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FLP_Node.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.FLP_Node.Location = new System.Drawing.Point(3, 19);
            this.FLP_Node.Name = "FLP_Node";
            this.FLP_Node.Size = new System.Drawing.Size(970, 79);
            this.FLP_Node.TabIndex = 0;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 489);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(976, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StatusLabel
            // 
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // chart_NodePoint
            // 
            this.chart_NodePoint.BackColor = System.Drawing.Color.AliceBlue;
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
            this.chart_NodePoint.Size = new System.Drawing.Size(976, 511);
            this.chart_NodePoint.TabIndex = 1;
            this.chart_NodePoint.Text = "chart1";
            this.chart_NodePoint.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chart_MouseClick);
            this.chart_NodePoint.MouseEnter += new System.EventHandler(this.chart_MouseEnter);
            this.chart_NodePoint.MouseLeave += new System.EventHandler(this.chart_MouseLeave);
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
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer8);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer4);
            this.splitContainer2.Panel2MinSize = 40;
            this.splitContainer2.Size = new System.Drawing.Size(216, 616);
            this.splitContainer2.SplitterDistance = 144;
            this.splitContainer2.TabIndex = 0;
            // 
            // splitContainer8
            // 
            this.splitContainer8.BackColor = System.Drawing.Color.LightSteelBlue;
            this.splitContainer8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer8.IsSplitterFixed = true;
            this.splitContainer8.Location = new System.Drawing.Point(0, 0);
            this.splitContainer8.Name = "splitContainer8";
            // 
            // splitContainer8.Panel1
            // 
            this.splitContainer8.Panel1.BackColor = System.Drawing.Color.GhostWhite;
            this.splitContainer8.Panel1.Controls.Add(this.panel1);
            this.splitContainer8.Panel1.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            // 
            // splitContainer8.Panel2
            // 
            this.splitContainer8.Panel2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.splitContainer8.Panel2.Controls.Add(this.panel2);
            this.splitContainer8.Size = new System.Drawing.Size(216, 144);
            this.splitContainer8.SplitterDistance = 109;
            this.splitContainer8.SplitterWidth = 1;
            this.splitContainer8.TabIndex = 13;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.tb_tolerance_min);
            this.panel1.Controls.Add(this.lb_tolerance_min);
            this.panel1.Controls.Add(this.lb_allNodeSet);
            this.panel1.Controls.Add(this.tb_node_max);
            this.panel1.Controls.Add(this.lb_tolerance);
            this.panel1.Controls.Add(this.lb_node_max);
            this.panel1.Controls.Add(this.tb_tolerance);
            this.panel1.Controls.Add(this.btn_node_set);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(109, 144);
            this.panel1.TabIndex = 10;
            // 
            // tb_tolerance_min
            // 
            this.tb_tolerance_min.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_tolerance_min.Location = new System.Drawing.Point(61, 87);
            this.tb_tolerance_min.Name = "tb_tolerance_min";
            this.tb_tolerance_min.Size = new System.Drawing.Size(39, 23);
            this.tb_tolerance_min.TabIndex = 12;
            this.tb_tolerance_min.Text = "0";
            this.tb_tolerance_min.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tb_tolerance_min.TextChanged += new System.EventHandler(this.tb_value_TextChanged);
            // 
            // lb_tolerance_min
            // 
            this.lb_tolerance_min.AutoSize = true;
            this.lb_tolerance_min.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_tolerance_min.Location = new System.Drawing.Point(3, 90);
            this.lb_tolerance_min.Name = "lb_tolerance_min";
            this.lb_tolerance_min.Size = new System.Drawing.Size(34, 17);
            this.lb_tolerance_min.TabIndex = 11;
            this.lb_tolerance_min.Text = "TOL:";
            // 
            // lb_allNodeSet
            // 
            this.lb_allNodeSet.AutoSize = true;
            this.lb_allNodeSet.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_allNodeSet.Location = new System.Drawing.Point(1, 4);
            this.lb_allNodeSet.Name = "lb_allNodeSet";
            this.lb_allNodeSet.Size = new System.Drawing.Size(72, 17);
            this.lb_allNodeSet.TabIndex = 10;
            this.lb_allNodeSet.Text = "All Nodes:";
            // 
            // tb_node_max
            // 
            this.tb_node_max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_node_max.Location = new System.Drawing.Point(61, 27);
            this.tb_node_max.Name = "tb_node_max";
            this.tb_node_max.Size = new System.Drawing.Size(39, 23);
            this.tb_node_max.TabIndex = 2;
            this.tb_node_max.Text = "1.0";
            this.tb_node_max.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tb_node_max.TextChanged += new System.EventHandler(this.tb_value_TextChanged);
            this.tb_node_max.MouseHover += new System.EventHandler(this.tb_node_max_MouseHover);
            // 
            // lb_tolerance
            // 
            this.lb_tolerance.AutoSize = true;
            this.lb_tolerance.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_tolerance.Location = new System.Drawing.Point(3, 59);
            this.lb_tolerance.Name = "lb_tolerance";
            this.lb_tolerance.Size = new System.Drawing.Size(34, 17);
            this.lb_tolerance.TabIndex = 8;
            this.lb_tolerance.Text = "TOL:";
            // 
            // lb_node_max
            // 
            this.lb_node_max.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lb_node_max.AutoSize = true;
            this.lb_node_max.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_node_max.Location = new System.Drawing.Point(3, 27);
            this.lb_node_max.Name = "lb_node_max";
            this.lb_node_max.Size = new System.Drawing.Size(38, 17);
            this.lb_node_max.TabIndex = 0;
            this.lb_node_max.Text = "Max:";
            // 
            // tb_tolerance
            // 
            this.tb_tolerance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_tolerance.Location = new System.Drawing.Point(61, 56);
            this.tb_tolerance.Name = "tb_tolerance";
            this.tb_tolerance.Size = new System.Drawing.Size(39, 23);
            this.tb_tolerance.TabIndex = 9;
            this.tb_tolerance.Text = "0";
            this.tb_tolerance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tb_tolerance.TextChanged += new System.EventHandler(this.tb_value_TextChanged);
            // 
            // btn_node_set
            // 
            this.btn_node_set.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btn_node_set.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.btn_node_set.Location = new System.Drawing.Point(0, 121);
            this.btn_node_set.Name = "btn_node_set";
            this.btn_node_set.Size = new System.Drawing.Size(109, 23);
            this.btn_node_set.TabIndex = 6;
            this.btn_node_set.Text = "Set";
            this.btn_node_set.UseVisualStyleBackColor = true;
            this.btn_node_set.Click += new System.EventHandler(this.btn_SetNode_Click);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.tb_1node_max);
            this.panel2.Controls.Add(this.tb_1node_min);
            this.panel2.Controls.Add(this.lb_1node_min);
            this.panel2.Controls.Add(this.lb_1node_max);
            this.panel2.Controls.Add(this.btn_set_onenode_range);
            this.panel2.Controls.Add(this.lb_x);
            this.panel2.Controls.Add(this.lb_y);
            this.panel2.Controls.Add(this.tb_x);
            this.panel2.Controls.Add(this.tb_y);
            this.panel2.Controls.Add(this.lb_1node_set);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(106, 144);
            this.panel2.TabIndex = 16;
            // 
            // tb_1node_max
            // 
            this.tb_1node_max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_1node_max.Location = new System.Drawing.Point(69, 73);
            this.tb_1node_max.Name = "tb_1node_max";
            this.tb_1node_max.Size = new System.Drawing.Size(35, 22);
            this.tb_1node_max.TabIndex = 12;
            this.tb_1node_max.Text = "1.0";
            // 
            // tb_1node_min
            // 
            this.tb_1node_min.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_1node_min.Location = new System.Drawing.Point(69, 96);
            this.tb_1node_min.Name = "tb_1node_min";
            this.tb_1node_min.Size = new System.Drawing.Size(35, 22);
            this.tb_1node_min.TabIndex = 7;
            this.tb_1node_min.Text = "1.0";
            // 
            // lb_1node_min
            // 
            this.lb_1node_min.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lb_1node_min.AutoSize = true;
            this.lb_1node_min.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_1node_min.Location = new System.Drawing.Point(2, 99);
            this.lb_1node_min.Name = "lb_1node_min";
            this.lb_1node_min.Size = new System.Drawing.Size(34, 17);
            this.lb_1node_min.TabIndex = 7;
            this.lb_1node_min.Text = "Min:";
            // 
            // lb_1node_max
            // 
            this.lb_1node_max.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lb_1node_max.AutoSize = true;
            this.lb_1node_max.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_1node_max.Location = new System.Drawing.Point(1, 75);
            this.lb_1node_max.Name = "lb_1node_max";
            this.lb_1node_max.Size = new System.Drawing.Size(38, 17);
            this.lb_1node_max.TabIndex = 7;
            this.lb_1node_max.Text = "Max:";
            // 
            // btn_set_onenode_range
            // 
            this.btn_set_onenode_range.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btn_set_onenode_range.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.btn_set_onenode_range.Location = new System.Drawing.Point(0, 121);
            this.btn_set_onenode_range.Name = "btn_set_onenode_range";
            this.btn_set_onenode_range.Size = new System.Drawing.Size(106, 23);
            this.btn_set_onenode_range.TabIndex = 11;
            this.btn_set_onenode_range.Text = "Set";
            this.btn_set_onenode_range.UseVisualStyleBackColor = true;
            this.btn_set_onenode_range.Click += new System.EventHandler(this.btn_Set_1node_Range_Click);
            // 
            // lb_x
            // 
            this.lb_x.AutoSize = true;
            this.lb_x.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_x.Location = new System.Drawing.Point(3, 27);
            this.lb_x.Name = "lb_x";
            this.lb_x.Size = new System.Drawing.Size(20, 17);
            this.lb_x.TabIndex = 7;
            this.lb_x.Text = "X:";
            // 
            // lb_y
            // 
            this.lb_y.AutoSize = true;
            this.lb_y.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_y.Location = new System.Drawing.Point(3, 51);
            this.lb_y.Name = "lb_y";
            this.lb_y.Size = new System.Drawing.Size(19, 17);
            this.lb_y.TabIndex = 8;
            this.lb_y.Text = "Y:";
            // 
            // tb_x
            // 
            this.tb_x.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_x.Location = new System.Drawing.Point(69, 27);
            this.tb_x.Name = "tb_x";
            this.tb_x.Size = new System.Drawing.Size(35, 22);
            this.tb_x.TabIndex = 9;
            this.tb_x.Text = "1";
            // 
            // tb_y
            // 
            this.tb_y.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_y.Location = new System.Drawing.Point(69, 50);
            this.tb_y.Name = "tb_y";
            this.tb_y.Size = new System.Drawing.Size(35, 22);
            this.tb_y.TabIndex = 10;
            this.tb_y.Text = "1";
            // 
            // lb_1node_set
            // 
            this.lb_1node_set.AutoSize = true;
            this.lb_1node_set.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_1node_set.Location = new System.Drawing.Point(0, 4);
            this.lb_1node_set.Name = "lb_1node_set";
            this.lb_1node_set.Size = new System.Drawing.Size(79, 17);
            this.lb_1node_set.TabIndex = 15;
            this.lb_1node_set.Text = "One Node:";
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
            this.splitContainer4.Panel1.Controls.Add(this.tabPage);
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.AutoScroll = true;
            this.splitContainer4.Panel2.Controls.Add(this.gb_lineCtrl);
            this.splitContainer4.Panel2MinSize = 60;
            this.splitContainer4.Size = new System.Drawing.Size(216, 468);
            this.splitContainer4.SplitterDistance = 382;
            this.splitContainer4.TabIndex = 0;
            // 
            // tabPage
            // 
            this.tabPage.Controls.Add(this.tabPage_AllFileList);
            this.tabPage.Controls.Add(this.tabPage_FailFileList);
            this.tabPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPage.Font = new System.Drawing.Font("Century Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPage.Location = new System.Drawing.Point(0, 0);
            this.tabPage.Name = "tabPage";
            this.tabPage.SelectedIndex = 0;
            this.tabPage.Size = new System.Drawing.Size(216, 382);
            this.tabPage.TabIndex = 5;
            // 
            // tabPage_AllFileList
            // 
            this.tabPage_AllFileList.Controls.Add(this.lb_NodeBox);
            this.tabPage_AllFileList.Location = new System.Drawing.Point(4, 26);
            this.tabPage_AllFileList.Name = "tabPage_AllFileList";
            this.tabPage_AllFileList.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_AllFileList.Size = new System.Drawing.Size(208, 352);
            this.tabPage_AllFileList.TabIndex = 0;
            this.tabPage_AllFileList.Text = "All Files";
            this.tabPage_AllFileList.UseVisualStyleBackColor = true;
            // 
            // lb_NodeBox
            // 
            this.lb_NodeBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_NodeBox.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_NodeBox.HorizontalScrollbar = true;
            this.lb_NodeBox.ItemHeight = 17;
            this.lb_NodeBox.Location = new System.Drawing.Point(3, 3);
            this.lb_NodeBox.Name = "lb_NodeBox";
            this.lb_NodeBox.ScrollAlwaysVisible = true;
            this.lb_NodeBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lb_NodeBox.Size = new System.Drawing.Size(202, 346);
            this.lb_NodeBox.TabIndex = 4;
            this.lb_NodeBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lb_NodeBox_DrawItem);
            this.lb_NodeBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ListBox_KeyUp);
            this.lb_NodeBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDoubleClick);
            this.lb_NodeBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
            // 
            // tabPage_FailFileList
            // 
            this.tabPage_FailFileList.Controls.Add(this.list_FailBox);
            this.tabPage_FailFileList.Location = new System.Drawing.Point(4, 26);
            this.tabPage_FailFileList.Name = "tabPage_FailFileList";
            this.tabPage_FailFileList.Size = new System.Drawing.Size(208, 352);
            this.tabPage_FailFileList.TabIndex = 1;
            this.tabPage_FailFileList.Text = "Fail Files";
            this.tabPage_FailFileList.UseVisualStyleBackColor = true;
            // 
            // list_FailBox
            // 
            this.list_FailBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.list_FailBox.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.list_FailBox.HorizontalScrollbar = true;
            this.list_FailBox.ItemHeight = 17;
            this.list_FailBox.Location = new System.Drawing.Point(0, 0);
            this.list_FailBox.Name = "list_FailBox";
            this.list_FailBox.ScrollAlwaysVisible = true;
            this.list_FailBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.list_FailBox.Size = new System.Drawing.Size(208, 352);
            this.list_FailBox.TabIndex = 5;
            this.list_FailBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.list_FailBox_DrawItem);
            this.list_FailBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ListBox_KeyUp);
            this.list_FailBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDoubleClick);
            this.list_FailBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
            // 
            // gb_lineCtrl
            // 
            this.gb_lineCtrl.AutoSize = true;
            this.gb_lineCtrl.BackColor = System.Drawing.Color.AliceBlue;
            this.gb_lineCtrl.Controls.Add(this.panel3);
            this.gb_lineCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_lineCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.gb_lineCtrl.Location = new System.Drawing.Point(0, 0);
            this.gb_lineCtrl.Name = "gb_lineCtrl";
            this.gb_lineCtrl.Size = new System.Drawing.Size(216, 82);
            this.gb_lineCtrl.TabIndex = 5;
            this.gb_lineCtrl.TabStop = false;
            this.gb_lineCtrl.Text = "Line Ctrl";
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.AutoSize = true;
            this.panel3.Controls.Add(this.chk_avgLine);
            this.panel3.Controls.Add(this.chk_maxLine);
            this.panel3.Controls.Add(this.chk_minLine);
            this.panel3.Controls.Add(this.chk_maxLimitLine);
            this.panel3.Controls.Add(this.chk_minLimitLine);
            this.panel3.Controls.Add(this.chk_ceilingLine);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 17);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(210, 62);
            this.panel3.TabIndex = 21;
            // 
            // chk_avgLine
            // 
            this.chk_avgLine.AutoSize = true;
            this.chk_avgLine.Location = new System.Drawing.Point(7, 10);
            this.chk_avgLine.Name = "chk_avgLine";
            this.chk_avgLine.Size = new System.Drawing.Size(49, 19);
            this.chk_avgLine.TabIndex = 16;
            this.chk_avgLine.Text = "AVG";
            this.chk_avgLine.UseVisualStyleBackColor = true;
            this.chk_avgLine.CheckedChanged += new System.EventHandler(this.Chk_Line_CheckedChanged);
            // 
            // chk_maxLine
            // 
            this.chk_maxLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chk_maxLine.AutoSize = true;
            this.chk_maxLine.Location = new System.Drawing.Point(70, 10);
            this.chk_maxLine.Name = "chk_maxLine";
            this.chk_maxLine.Size = new System.Drawing.Size(50, 19);
            this.chk_maxLine.TabIndex = 17;
            this.chk_maxLine.Text = "Max";
            this.chk_maxLine.UseVisualStyleBackColor = true;
            this.chk_maxLine.CheckedChanged += new System.EventHandler(this.Chk_Line_CheckedChanged);
            // 
            // chk_minLine
            // 
            this.chk_minLine.AutoSize = true;
            this.chk_minLine.Location = new System.Drawing.Point(70, 34);
            this.chk_minLine.Name = "chk_minLine";
            this.chk_minLine.Size = new System.Drawing.Size(47, 19);
            this.chk_minLine.TabIndex = 18;
            this.chk_minLine.Text = "Min";
            this.chk_minLine.UseVisualStyleBackColor = true;
            this.chk_minLine.CheckedChanged += new System.EventHandler(this.Chk_Line_CheckedChanged);
            // 
            // chk_maxLimitLine
            // 
            this.chk_maxLimitLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chk_maxLimitLine.AutoSize = true;
            this.chk_maxLimitLine.Location = new System.Drawing.Point(127, 10);
            this.chk_maxLimitLine.Name = "chk_maxLimitLine";
            this.chk_maxLimitLine.Size = new System.Drawing.Size(81, 19);
            this.chk_maxLimitLine.TabIndex = 19;
            this.chk_maxLimitLine.Text = "Bias_Max";
            this.chk_maxLimitLine.UseVisualStyleBackColor = true;
            this.chk_maxLimitLine.CheckedChanged += new System.EventHandler(this.Chk_Line_CheckedChanged);
            // 
            // chk_minLimitLine
            // 
            this.chk_minLimitLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chk_minLimitLine.AutoSize = true;
            this.chk_minLimitLine.Location = new System.Drawing.Point(127, 34);
            this.chk_minLimitLine.Name = "chk_minLimitLine";
            this.chk_minLimitLine.Size = new System.Drawing.Size(78, 19);
            this.chk_minLimitLine.TabIndex = 20;
            this.chk_minLimitLine.Text = "Bias_Min";
            this.chk_minLimitLine.UseVisualStyleBackColor = true;
            this.chk_minLimitLine.CheckedChanged += new System.EventHandler(this.Chk_Line_CheckedChanged);
            // 
            // chk_ceilingLine
            // 
            this.chk_ceilingLine.AutoSize = true;
            this.chk_ceilingLine.Checked = true;
            this.chk_ceilingLine.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_ceilingLine.Location = new System.Drawing.Point(7, 34);
            this.chk_ceilingLine.Name = "chk_ceilingLine";
            this.chk_ceilingLine.Size = new System.Drawing.Size(64, 19);
            this.chk_ceilingLine.TabIndex = 21;
            this.chk_ceilingLine.Text = "Ceiling";
            this.chk_ceilingLine.UseVisualStyleBackColor = true;
            this.chk_ceilingLine.CheckedChanged += new System.EventHandler(this.Chk_Line_CheckedChanged);
            // 
            // MenuStrip_byNode
            // 
            this.MenuStrip_byNode.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.MenuStrip_byNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DisplayOption_Strip,
            this.yaxisSettingToolStripMenuItem});
            this.MenuStrip_byNode.Name = "MenuStrip_byNode";
            this.MenuStrip_byNode.Size = new System.Drawing.Size(159, 70);
            this.MenuStrip_byNode.Opening += new System.ComponentModel.CancelEventHandler(this.MenuStrip_byNode_Opening);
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
            this.Strip_SpeedFirst.Click += new System.EventHandler(this.DisplayOption_Strip_Click);
            // 
            // Strip_GraphFirst
            // 
            this.Strip_GraphFirst.Name = "Strip_GraphFirst";
            this.Strip_GraphFirst.Size = new System.Drawing.Size(195, 22);
            this.Strip_GraphFirst.Text = "Graph Fiirst";
            this.Strip_GraphFirst.Click += new System.EventHandler(this.DisplayOption_Strip_Click);
            // 
            // onlyListFailDataToolStripMenuItem
            // 
            this.onlyListFailDataToolStripMenuItem.CheckOnClick = true;
            this.onlyListFailDataToolStripMenuItem.Name = "onlyListFailDataToolStripMenuItem";
            this.onlyListFailDataToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.onlyListFailDataToolStripMenuItem.Text = "Only list fail data";
            this.onlyListFailDataToolStripMenuItem.Click += new System.EventHandler(this.onlyListFailDataToolStripMenuItem_Click);
            // 
            // yaxisSettingToolStripMenuItem
            // 
            this.yaxisSettingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changeTheScaleToolStripMenuItem,
            this.autoSToolStripMenuItem,
            this.toolStripMenuItem_percentage,
            this.outputtxtToolStripMenuItem});
            this.yaxisSettingToolStripMenuItem.Name = "yaxisSettingToolStripMenuItem";
            this.yaxisSettingToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.yaxisSettingToolStripMenuItem.Text = "Y-axis Setting";
            // 
            // changeTheScaleToolStripMenuItem
            // 
            this.changeTheScaleToolStripMenuItem.Name = "changeTheScaleToolStripMenuItem";
            this.changeTheScaleToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.changeTheScaleToolStripMenuItem.Text = "Change the scale";
            this.changeTheScaleToolStripMenuItem.Click += new System.EventHandler(this.changeTheScaleToolStripMenuItem_Click);
            // 
            // autoSToolStripMenuItem
            // 
            this.autoSToolStripMenuItem.CheckOnClick = true;
            this.autoSToolStripMenuItem.Name = "autoSToolStripMenuItem";
            this.autoSToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.autoSToolStripMenuItem.Text = "Self adjusting";
            this.autoSToolStripMenuItem.CheckedChanged += new System.EventHandler(this.autoSToolStripMenuItem_CheckedChanged);
            // 
            // toolStripMenuItem_percentage
            // 
            this.toolStripMenuItem_percentage.Name = "toolStripMenuItem_percentage";
            this.toolStripMenuItem_percentage.Size = new System.Drawing.Size(170, 22);
            this.toolStripMenuItem_percentage.Text = "Percentage(%)";
            this.toolStripMenuItem_percentage.Click += new System.EventHandler(this.toolStripMenuItem_percentage_Click);
            // 
            // ListBoxMenuStrip
            // 
            this.ListBoxMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showDataToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.ctrlXToolStripMenuItem,
            this.sortByIndexToolStripMenuItem});
            this.ListBoxMenuStrip.Name = "ListBoxMenuStrip";
            this.ListBoxMenuStrip.Size = new System.Drawing.Size(149, 92);
            // 
            // showDataToolStripMenuItem
            // 
            this.showDataToolStripMenuItem.Image = global::LogAnalysis_Tool.Properties.Resources.lcd;
            this.showDataToolStripMenuItem.Name = "showDataToolStripMenuItem";
            this.showDataToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.showDataToolStripMenuItem.Text = "Show Data";
            this.showDataToolStripMenuItem.Click += new System.EventHandler(this.showDataToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::LogAnalysis_Tool.Properties.Resources.Copy;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.copyToolStripMenuItem.Text = "Ctrl + C";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.CtrlCToolStripMenuItem_Click);
            // 
            // ctrlXToolStripMenuItem
            // 
            this.ctrlXToolStripMenuItem.Image = global::LogAnalysis_Tool.Properties.Resources.cut;
            this.ctrlXToolStripMenuItem.Name = "ctrlXToolStripMenuItem";
            this.ctrlXToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.ctrlXToolStripMenuItem.Text = "Ctrl + X";
            this.ctrlXToolStripMenuItem.Click += new System.EventHandler(this.ctrlXToolStripMenuItem_Click);
            // 
            // sortByIndexToolStripMenuItem
            // 
            this.sortByIndexToolStripMenuItem.CheckOnClick = true;
            this.sortByIndexToolStripMenuItem.Name = "sortByIndexToolStripMenuItem";
            this.sortByIndexToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.sortByIndexToolStripMenuItem.Text = "Sort by Index";
            this.sortByIndexToolStripMenuItem.Click += new System.EventHandler(this.sortByIndexToolStripMenuItem_Click);
            // 
            // outputtxtToolStripMenuItem
            // 
            this.outputtxtToolStripMenuItem.Name = "outputtxtToolStripMenuItem";
            this.outputtxtToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.outputtxtToolStripMenuItem.Text = "Output %.txt";
            this.outputtxtToolStripMenuItem.Click += new System.EventHandler(this.outputtxtToolStripMenuItem_Click);
            // 
            // DataDistributionFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1196, 616);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DataDistributionFm";
            this.Text = "AboutToolInfoFm";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart_NodePoint)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer8.Panel1.ResumeLayout(false);
            this.splitContainer8.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer8)).EndInit();
            this.splitContainer8.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            this.tabPage.ResumeLayout(false);
            this.tabPage_AllFileList.ResumeLayout(false);
            this.tabPage_FailFileList.ResumeLayout(false);
            this.gb_lineCtrl.ResumeLayout(false);
            this.gb_lineCtrl.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.MenuStrip_byNode.ResumeLayout(false);
            this.ListBoxMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
