namespace LogAnalysisTool_Lib.Forms
{
    partial class GoldenComparisonFm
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
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GoldenComparisonFm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.FLP_Type = new System.Windows.Forms.FlowLayoutPanel();
            this.chart_NodePoint = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_avg_bias = new System.Windows.Forms.TextBox();
            this.gb_comp = new System.Windows.Forms.GroupBox();
            this.chk_byLog = new System.Windows.Forms.CheckBox();
            this.chk_byBlock = new System.Windows.Forms.CheckBox();
            this.chk_byNode = new System.Windows.Forms.CheckBox();
            this.chk_byProfile = new System.Windows.Forms.CheckBox();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.lb_bias = new System.Windows.Forms.Label();
            this.tb_bias = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_location = new System.Windows.Forms.TextBox();
            this.lb_others = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_Others = new System.Windows.Forms.TextBox();
            this.tb_byProfile = new System.Windows.Forms.TextBox();
            this.gv_goldenBias = new System.Windows.Forms.DataGridView();
            this.MenuStrip_Block = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._1dDisplayPercentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._2displayPercentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showValueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeYAxisScaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tChart2D = new Steema.TeeChart.TChart();
            this.colorGrid_2D = new Steema.TeeChart.Styles.ColorGrid();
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
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.gb_comp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gv_goldenBias)).BeginInit();
            this.MenuStrip_Block.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer3);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1163, 653);
            this.splitContainer1.SplitterDistance = 965;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer3.Panel2.Controls.Add(this.tChart2D);
            this.splitContainer3.Panel2.Controls.Add(this.chart_NodePoint);
            this.splitContainer3.Size = new System.Drawing.Size(965, 653);
            this.splitContainer3.SplitterDistance = 95;
            this.splitContainer3.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.groupBox1.Controls.Add(this.FLP_Type);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(965, 95);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Data Type";
            // 
            // FLP_Type
            // 
            this.FLP_Type.AutoSize = true;
            this.FLP_Type.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.FLP_Type.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FLP_Type.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.FLP_Type.Location = new System.Drawing.Point(3, 19);
            this.FLP_Type.Name = "FLP_Type";
            this.FLP_Type.Size = new System.Drawing.Size(959, 73);
            this.FLP_Type.TabIndex = 0;
            // 
            // chart_NodePoint
            // 
            this.chart_NodePoint.BackColor = System.Drawing.SystemColors.InactiveCaption;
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
            this.chart_NodePoint.Size = new System.Drawing.Size(965, 554);
            this.chart_NodePoint.TabIndex = 2;
            this.chart_NodePoint.Text = "chart1";
            this.chart_NodePoint.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chart_NodePoint_MouseClick);
            this.chart_NodePoint.MouseEnter += new System.EventHandler(this.chart_NodePoint_MouseEnter);
            this.chart_NodePoint.MouseLeave += new System.EventHandler(this.chart_NodePoint_MouseLeave);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.splitContainer2.Panel1.Controls.Add(this.label3);
            this.splitContainer2.Panel1.Controls.Add(this.tb_avg_bias);
            this.splitContainer2.Panel1.Controls.Add(this.gb_comp);
            this.splitContainer2.Panel1.Controls.Add(this.chk_byProfile);
            this.splitContainer2.Panel2.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer4);
            this.splitContainer2.Size = new System.Drawing.Size(194, 653);
            this.splitContainer2.SplitterDistance = 155;
            this.splitContainer2.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Orange;
            this.label3.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.label3.Location = new System.Drawing.Point(11, 128);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 17);
            this.label3.TabIndex = 11;
            this.label3.Text = "Avg Bias:";
            // 
            // tb_avg_bias
            // 
            this.tb_avg_bias.Location = new System.Drawing.Point(83, 125);
            this.tb_avg_bias.Name = "tb_avg_bias";
            this.tb_avg_bias.ReadOnly = true;
            this.tb_avg_bias.Size = new System.Drawing.Size(100, 22);
            this.tb_avg_bias.TabIndex = 10;
            // 
            // gb_comp
            // 
            this.gb_comp.Controls.Add(this.chk_byLog);
            this.gb_comp.Controls.Add(this.chk_byBlock);
            this.gb_comp.Controls.Add(this.chk_byNode);
            this.gb_comp.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.gb_comp.Location = new System.Drawing.Point(9, 26);
            this.gb_comp.Name = "gb_comp";
            this.gb_comp.Size = new System.Drawing.Size(108, 93);
            this.gb_comp.TabIndex = 4;
            this.gb_comp.TabStop = false;
            this.gb_comp.Text = "Compare to ";
            // 
            // chk_byLog
            // 
            this.chk_byLog.AutoSize = true;
            this.chk_byLog.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_byLog.ForeColor = System.Drawing.Color.Red;
            this.chk_byLog.Location = new System.Drawing.Point(5, 69);
            this.chk_byLog.Name = "chk_byLog";
            this.chk_byLog.Size = new System.Drawing.Size(64, 21);
            this.chk_byLog.TabIndex = 2;
            this.chk_byLog.Text = "ByLog";
            this.chk_byLog.UseVisualStyleBackColor = true;
            this.chk_byLog.CheckedChanged += new System.EventHandler(this.chk_AvgType_CheckedChanged);
            // 
            // chk_byBlock
            // 
            this.chk_byBlock.AutoSize = true;
            this.chk_byBlock.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_byBlock.ForeColor = System.Drawing.Color.Red;
            this.chk_byBlock.Location = new System.Drawing.Point(5, 44);
            this.chk_byBlock.Name = "chk_byBlock";
            this.chk_byBlock.Size = new System.Drawing.Size(74, 21);
            this.chk_byBlock.TabIndex = 1;
            this.chk_byBlock.Text = "ByBlock";
            this.chk_byBlock.UseVisualStyleBackColor = true;
            this.chk_byBlock.CheckedChanged += new System.EventHandler(this.chk_AvgType_CheckedChanged);
            // 
            // chk_byNode
            // 
            this.chk_byNode.AutoSize = true;
            this.chk_byNode.Checked = true;
            this.chk_byNode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_byNode.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_byNode.ForeColor = System.Drawing.Color.Red;
            this.chk_byNode.Location = new System.Drawing.Point(5, 19);
            this.chk_byNode.Name = "chk_byNode";
            this.chk_byNode.Size = new System.Drawing.Size(76, 21);
            this.chk_byNode.TabIndex = 0;
            this.chk_byNode.Text = "ByNode";
            this.chk_byNode.UseVisualStyleBackColor = true;
            this.chk_byNode.CheckedChanged += new System.EventHandler(this.chk_AvgType_CheckedChanged);
            // 
            // chk_byProfile
            // 
            this.chk_byProfile.AutoSize = true;
            this.chk_byProfile.Checked = true;
            this.chk_byProfile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_byProfile.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_byProfile.ForeColor = System.Drawing.Color.Green;
            this.chk_byProfile.Location = new System.Drawing.Point(13, 5);
            this.chk_byProfile.Name = "chk_byProfile";
            this.chk_byProfile.Size = new System.Drawing.Size(79, 21);
            this.chk_byProfile.TabIndex = 2;
            this.chk_byProfile.Text = "ByProfile";
            this.chk_byProfile.UseVisualStyleBackColor = true;
            this.chk_byProfile.CheckedChanged += new System.EventHandler(this.chk_byProfile_CheckedChanged);
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Location = new System.Drawing.Point(0, 0);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer4.Panel1.Controls.Add(this.lb_bias);
            this.splitContainer4.Panel1.Controls.Add(this.tb_bias);
            this.splitContainer4.Panel1.Controls.Add(this.label2);
            this.splitContainer4.Panel1.Controls.Add(this.tb_location);
            this.splitContainer4.Panel1.Controls.Add(this.lb_others);
            this.splitContainer4.Panel1.Controls.Add(this.label1);
            this.splitContainer4.Panel1.Controls.Add(this.tb_Others);
            this.splitContainer4.Panel1.Controls.Add(this.tb_byProfile);
            this.splitContainer4.Panel2.Controls.Add(this.gv_goldenBias);
            this.splitContainer4.Size = new System.Drawing.Size(194, 494);
            this.splitContainer4.SplitterDistance = 156;
            this.splitContainer4.TabIndex = 1;
            // 
            // lb_bias
            // 
            this.lb_bias.AutoSize = true;
            this.lb_bias.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_bias.Location = new System.Drawing.Point(6, 103);
            this.lb_bias.Name = "lb_bias";
            this.lb_bias.Size = new System.Drawing.Size(36, 17);
            this.lb_bias.TabIndex = 7;
            this.lb_bias.Text = "Bias:";
            // 
            // tb_bias
            // 
            this.tb_bias.Location = new System.Drawing.Point(76, 103);
            this.tb_bias.Name = "tb_bias";
            this.tb_bias.ReadOnly = true;
            this.tb_bias.Size = new System.Drawing.Size(100, 22);
            this.tb_bias.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.label2.Location = new System.Drawing.Point(6, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 17);
            this.label2.TabIndex = 5;
            this.label2.Text = "Location:";
            // 
            // tb_location
            // 
            this.tb_location.Location = new System.Drawing.Point(76, 14);
            this.tb_location.Name = "tb_location";
            this.tb_location.ReadOnly = true;
            this.tb_location.Size = new System.Drawing.Size(100, 22);
            this.tb_location.TabIndex = 4;
            // 
            // lb_others
            // 
            this.lb_others.AutoSize = true;
            this.lb_others.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_others.Location = new System.Drawing.Point(6, 46);
            this.lb_others.Name = "lb_others";
            this.lb_others.Size = new System.Drawing.Size(61, 17);
            this.lb_others.TabIndex = 3;
            this.lb_others.Text = "ByNode:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.label1.Location = new System.Drawing.Point(6, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 17);
            this.label1.TabIndex = 2;
            this.label1.Text = "ByProfile:";
            // 
            // tb_Others
            // 
            this.tb_Others.Location = new System.Drawing.Point(76, 46);
            this.tb_Others.Name = "tb_Others";
            this.tb_Others.ReadOnly = true;
            this.tb_Others.Size = new System.Drawing.Size(100, 22);
            this.tb_Others.TabIndex = 1;
            // 
            // tb_byProfile
            // 
            this.tb_byProfile.Location = new System.Drawing.Point(76, 75);
            this.tb_byProfile.Name = "tb_byProfile";
            this.tb_byProfile.ReadOnly = true;
            this.tb_byProfile.Size = new System.Drawing.Size(100, 22);
            this.tb_byProfile.TabIndex = 0;
            // 
            // gv_goldenBias
            // 
            this.gv_goldenBias.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gv_goldenBias.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gv_goldenBias.Location = new System.Drawing.Point(0, 0);
            this.gv_goldenBias.MultiSelect = false;
            this.gv_goldenBias.Name = "gv_goldenBias";
            this.gv_goldenBias.RowHeadersVisible = false;
            this.gv_goldenBias.RowTemplate.Height = 24;
            this.gv_goldenBias.Size = new System.Drawing.Size(194, 334);
            this.gv_goldenBias.TabIndex = 0;
            // 
            // MenuStrip_Block
            // 
            this.MenuStrip_Block.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._1dDisplayPercentToolStripMenuItem,
            this._2displayPercentToolStripMenuItem,
            this.showValueToolStripMenuItem,
            this.changeYAxisScaleToolStripMenuItem});
            this.MenuStrip_Block.Name = "contextMenuStrip";
            this.MenuStrip_Block.Size = new System.Drawing.Size(222, 92);
            // 
            // _1dDisplayPercentToolStripMenuItem
            // 
            this._1dDisplayPercentToolStripMenuItem.CheckOnClick = true;
            this._1dDisplayPercentToolStripMenuItem.Name = "_1dDisplayPercentToolStripMenuItem";
            this._1dDisplayPercentToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this._1dDisplayPercentToolStripMenuItem.Text = "1D - Display Bias(%)";
            this._1dDisplayPercentToolStripMenuItem.Click += new System.EventHandler(this._1dDisplayPercentToolStripMenuItem_Click);
            // 
            // _2displayPercentToolStripMenuItem
            // 
            this._2displayPercentToolStripMenuItem.CheckOnClick = true;
            this._2displayPercentToolStripMenuItem.Name = "_2displayPercentToolStripMenuItem";
            this._2displayPercentToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this._2displayPercentToolStripMenuItem.Text = "2D - Display Bias(%)";
            this._2displayPercentToolStripMenuItem.Click += new System.EventHandler(this.DisplayPercentageToolStripMenuItem_Click);
            // 
            // showValueToolStripMenuItem
            // 
            this.showValueToolStripMenuItem.Checked = true;
            this.showValueToolStripMenuItem.CheckOnClick = true;
            this.showValueToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showValueToolStripMenuItem.Name = "showValueToolStripMenuItem";
            this.showValueToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.showValueToolStripMenuItem.Text = "Display Number";
            this.showValueToolStripMenuItem.CheckedChanged += new System.EventHandler(this.ShowValueToolStripMenuItem_CheckedChanged);
            // 
            // changeYAxisScaleToolStripMenuItem
            // 
            this.changeYAxisScaleToolStripMenuItem.Name = "changeYAxisScaleToolStripMenuItem";
            this.changeYAxisScaleToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.changeYAxisScaleToolStripMenuItem.Text = "Change the scale of Y-axis";
            this.changeYAxisScaleToolStripMenuItem.Click += new System.EventHandler(this.changeYAxisScaleToolStripMenuItem_Click);
            // 
            // tChart2D
            // 
            this.tChart2D.Aspect.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            this.tChart2D.Aspect.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.tChart2D.Aspect.View3D = false;
            this.tChart2D.Axes.Bottom.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Bottom.AxisPen.Visible = false;
            this.tChart2D.Axes.Bottom.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Bottom.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.tChart2D.Axes.Bottom.Grid.Visible = false;
            this.tChart2D.Axes.Bottom.Increment = 1D;
            this.tChart2D.Axes.Bottom.IncrementOffset = 1D;
            this.tChart2D.Axes.Bottom.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Bottom.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Bottom.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Bottom.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Bottom.Labels.Font.Name = "Arial";
            this.tChart2D.Axes.Bottom.Labels.OnAxis = false;
            this.tChart2D.Axes.Bottom.Labels.RoundFirstLabel = false;
            this.tChart2D.Axes.Bottom.Labels.Style = Steema.TeeChart.AxisLabelStyle.PointValue;
            this.tChart2D.Axes.Bottom.MinorTicks.Visible = false;
            this.tChart2D.Axes.Bottom.Ticks.Length = 2;
            this.tChart2D.Axes.Bottom.Ticks.Visible = false;
            this.tChart2D.Axes.Bottom.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Bottom.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Bottom.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Bottom.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Bottom.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Bottom.Title.Font.Name = "Arial";
            this.tChart2D.Axes.Bottom.Title.Font.Shadow.Brush.Visible = false;
            this.tChart2D.Axes.Depth.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Depth.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Depth.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.tChart2D.Axes.Depth.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Depth.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Depth.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Depth.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Depth.Labels.Font.Name = "Arial";
            this.tChart2D.Axes.Depth.Ticks.Length = 2;
            this.tChart2D.Axes.Depth.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Depth.TicksInner.Visible = true;
            this.tChart2D.Axes.Depth.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Depth.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Depth.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Depth.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Depth.Title.Font.Name = "Arial";
            this.tChart2D.Axes.DepthTop.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.DepthTop.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.DepthTop.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.tChart2D.Axes.DepthTop.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.DepthTop.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.DepthTop.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.DepthTop.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.DepthTop.Labels.Font.Name = "Arial";
            this.tChart2D.Axes.DepthTop.Ticks.Length = 2;
            this.tChart2D.Axes.DepthTop.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.DepthTop.TicksInner.Visible = true;
            this.tChart2D.Axes.DepthTop.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.DepthTop.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.DepthTop.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.DepthTop.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.DepthTop.Title.Font.Name = "Arial";
            this.tChart2D.Axes.DrawBehind = false;
            this.tChart2D.Axes.Left.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Left.AxisPen.Visible = false;
            this.tChart2D.Axes.Left.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Left.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.tChart2D.Axes.Left.Grid.Visible = false;
            this.tChart2D.Axes.Left.Increment = 1D;
            this.tChart2D.Axes.Left.IncrementOffset = 1D;
            this.tChart2D.Axes.Left.Inverted = true;
            this.tChart2D.Axes.Left.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Left.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Left.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Left.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Left.Labels.Font.Name = "Arial";
            this.tChart2D.Axes.Left.Labels.OnAxis = false;
            this.tChart2D.Axes.Left.Labels.Style = Steema.TeeChart.AxisLabelStyle.Value;
            this.tChart2D.Axes.Left.Labels.ValueFormat = "0";
            this.tChart2D.Axes.Left.MinorTicks.Visible = false;
            this.tChart2D.Axes.Left.Ticks.Length = 2;
            this.tChart2D.Axes.Left.Ticks.Visible = false;
            this.tChart2D.Axes.Left.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Left.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Left.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Left.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Left.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Left.Title.Font.Name = "Arial";
            this.tChart2D.Axes.Right.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Right.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Right.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.tChart2D.Axes.Right.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Right.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Right.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Right.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Right.Labels.Font.Name = "Arial";
            this.tChart2D.Axes.Right.Ticks.Length = 2;
            this.tChart2D.Axes.Right.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Right.TicksInner.Visible = true;
            this.tChart2D.Axes.Right.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Right.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Right.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Right.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Right.Title.Font.Name = "Arial";
            this.tChart2D.Axes.Top.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Top.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Top.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.tChart2D.Axes.Top.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Top.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Top.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Top.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Top.Labels.Font.Name = "Arial";
            this.tChart2D.Axes.Top.Ticks.Length = 2;
            this.tChart2D.Axes.Top.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Top.TicksInner.Visible = true;
            this.tChart2D.Axes.Top.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Top.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Top.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Top.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Top.Title.Font.Name = "Arial";
            this.tChart2D.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.tChart2D.Cursor = System.Windows.Forms.Cursors.Default;
            this.tChart2D.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tChart2D.Footer.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Footer.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Footer.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Footer.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Header.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Header.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Header.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Header.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Header.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.tChart2D.Header.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.tChart2D.Header.Brush.Gradient.SigmaFocus = 0F;
            this.tChart2D.Header.Brush.Gradient.SigmaScale = 0F;
            this.tChart2D.Header.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Header.Font.Bold = true;
            this.tChart2D.Header.Font.Brush.Color = System.Drawing.Color.FromArgb(0, 0, 255);
            this.tChart2D.Header.Font.Name = "Arial";
            this.tChart2D.Header.Font.Size = 11;
            this.tChart2D.Header.Font.SizeFloat = 11F;
            this.tChart2D.Header.Lines = new string[] {
        "Bias(%)"};
            this.tChart2D.Header.Pen.Visible = false;
            this.tChart2D.Header.Shadow.Height = 0;
            this.tChart2D.Header.Shadow.Width = 0;
            this.tChart2D.Header.TextAlign = System.Drawing.StringAlignment.Center;
            this.tChart2D.Legend.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Legend.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Legend.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Legend.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Legend.BorderRound = 8;
            this.tChart2D.Legend.Brush.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Legend.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.tChart2D.Legend.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.tChart2D.Legend.Brush.Gradient.SigmaFocus = 0F;
            this.tChart2D.Legend.Brush.Gradient.SigmaScale = 0F;
            this.tChart2D.Legend.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Legend.Brush.Gradient.Visible = true;
            this.tChart2D.Legend.Brush.Solid = false;
            this.tChart2D.Legend.CurrentPage = false;
            this.tChart2D.Legend.Font.Name = "Arial";
            this.tChart2D.Legend.Font.Shadow.Brush.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Legend.LegendStyle = Steema.TeeChart.LegendStyles.Palette;
            this.tChart2D.Legend.Pen.Visible = false;
            this.tChart2D.Legend.ShapeStyle = Steema.TeeChart.Drawing.TextShapeStyle.RoundRectangle;
            this.tChart2D.Legend.Symbol.Continous = true;
            this.tChart2D.Legend.TextStyle = Steema.TeeChart.LegendTextStyles.Plain;
            this.tChart2D.Legend.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Legend.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Legend.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Legend.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Legend.Visible = false;
            this.tChart2D.Location = new System.Drawing.Point(0, 0);
            this.tChart2D.Name = "tChart2D";
            this.tChart2D.Page.ScaleLastPage = false;
            this.tChart2D.Panel.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Panel.Bevel.ColorTwo = System.Drawing.Color.FromArgb(192, 192, 192);
            this.tChart2D.Panel.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;
            this.tChart2D.Panel.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Panel.Bevel.StringColorTwo = "FFC0C0C0";
            this.tChart2D.Panel.Brush.Color = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Panel.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(169, 169, 169);
            this.tChart2D.Panel.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.tChart2D.Panel.Brush.Gradient.SigmaFocus = 0F;
            this.tChart2D.Panel.Brush.Gradient.SigmaScale = 0F;
            this.tChart2D.Panel.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Panel.Brush.Gradient.UseMiddle = false;
            this.tChart2D.Panel.Brush.Gradient.Visible = false;
            this.tChart2D.Panel.Brush.Visible = false;
            this.tChart2D.Panel.MarginBottom = 3D;
            this.tChart2D.Panel.MarginLeft = 0D;
            this.tChart2D.Panel.MarginRight = 4D;
            this.tChart2D.Panel.MarginTop = 0D;
            this.tChart2D.Panel.Pen.Color = System.Drawing.Color.FromArgb(0, 0, 128);
            this.tChart2D.Panel.Shadow.Brush.Visible = false;
            this.tChart2D.Panel.Shadow.Height = 0;
            this.tChart2D.Panel.Shadow.Width = 0;
            this.tChart2D.Panel.Transparent = true;
            this.tChart2D.Panning.Allow = Steema.TeeChart.ScrollModes.None;
            this.tChart2D.Series.Add(this.colorGrid_2D);
            this.tChart2D.Size = new System.Drawing.Size(965, 554);
            this.tChart2D.SubFooter.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.SubFooter.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.SubFooter.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.SubFooter.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.SubHeader.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.SubHeader.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.SubHeader.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.SubHeader.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.TabIndex = 3;
            this.tChart2D.Walls.Back.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Walls.Back.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Walls.Back.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Walls.Back.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Walls.Back.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.tChart2D.Walls.Back.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.tChart2D.Walls.Back.Brush.Gradient.SigmaFocus = 0F;
            this.tChart2D.Walls.Back.Brush.Gradient.SigmaScale = 0F;
            this.tChart2D.Walls.Back.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Walls.Back.Brush.Gradient.Visible = false;
            this.tChart2D.Walls.Back.Brush.Visible = false;
            this.tChart2D.Walls.Back.Transparent = true;
            this.tChart2D.Walls.Bottom.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Walls.Bottom.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Walls.Bottom.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Walls.Bottom.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Walls.Bottom.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.tChart2D.Walls.Bottom.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.tChart2D.Walls.Bottom.Brush.Gradient.SigmaFocus = 0F;
            this.tChart2D.Walls.Bottom.Brush.Gradient.SigmaScale = 0F;
            this.tChart2D.Walls.Bottom.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Walls.Bottom.Brush.Visible = false;
            this.tChart2D.Walls.Bottom.Pen.Visible = false;
            this.tChart2D.Walls.Bottom.Visible = false;
            this.tChart2D.Walls.Left.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Walls.Left.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Walls.Left.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Walls.Left.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Walls.Left.Brush.Color = System.Drawing.Color.FromArgb(255, 255, 128);
            this.tChart2D.Walls.Left.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.tChart2D.Walls.Left.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.tChart2D.Walls.Left.Brush.Gradient.SigmaFocus = 0F;
            this.tChart2D.Walls.Left.Brush.Gradient.SigmaScale = 0F;
            this.tChart2D.Walls.Left.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Walls.Left.Visible = false;
            this.tChart2D.Walls.Right.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Walls.Right.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Walls.Right.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Walls.Right.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Walls.Right.Brush.Color = System.Drawing.Color.FromArgb(192, 192, 192);
            this.tChart2D.Walls.Right.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.tChart2D.Walls.Right.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.tChart2D.Walls.Right.Brush.Gradient.SigmaFocus = 0F;
            this.tChart2D.Walls.Right.Brush.Gradient.SigmaScale = 0F;
            this.tChart2D.Walls.Right.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Walls.Visible = false;
            this.tChart2D.ClickSeries += new Steema.TeeChart.TChart.SeriesEventHandler(this.tChart2D_ClickSeries);
            this.tChart2D.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chart_NodePoint_MouseClick);
            this.tChart2D.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tChart2D_MouseDown);
            // 
            // colorGrid_2D
            // 
            this.colorGrid_2D.Brush.Color = System.Drawing.Color.FromArgb(68, 102, 163);
            this.colorGrid_2D.CenteredPoints = true;
            this.colorGrid_2D.Color = System.Drawing.Color.FromArgb(68, 102, 163);
            this.colorGrid_2D.ColorEach = false;
            this.colorGrid_2D.PaletteMin = 0D;
            this.colorGrid_2D.PaletteStep = 0D;
            this.colorGrid_2D.PaletteSteps = 256;
            this.colorGrid_2D.PaletteStyle = Steema.TeeChart.Styles.PaletteStyles.Normal;
            this.colorGrid_2D.Title = "colorGrid1";
            this.colorGrid_2D.UseColorRange = false;
            this.colorGrid_2D.UsePalette = true;
            this.colorGrid_2D.XStep = 1;
            this.colorGrid_2D.XValues.DataMember = "X";
            this.colorGrid_2D.YValues.DataMember = "Y";
            this.colorGrid_2D.ZStep = 1;
            this.colorGrid_2D.ZValues.DataMember = "Z";
            // 
            // GoldenComparisonFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1163, 653);
            this.Controls.Add(this.splitContainer1);
            this.Name = "GoldenComparisonFm";
            this.Text = "GoldenComparison";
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
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.gb_comp.ResumeLayout(false);
            this.gb_comp.PerformLayout();
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel1.PerformLayout();
            this.splitContainer4.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gv_goldenBias)).EndInit();
            this.MenuStrip_Block.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.CheckBox chk_byProfile;
        private System.Windows.Forms.CheckBox chk_byBlock;
        private System.Windows.Forms.CheckBox chk_byNode;
        public System.Windows.Forms.DataVisualization.Charting.Chart chart_NodePoint;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.FlowLayoutPanel FLP_Type;
        private System.Windows.Forms.DataGridView gv_goldenBias;
        private System.Windows.Forms.GroupBox gb_comp;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.Label lb_others;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_Others;
        private System.Windows.Forms.TextBox tb_byProfile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tb_location;
        public System.Windows.Forms.ContextMenuStrip MenuStrip_Block;
        private System.Windows.Forms.ToolStripMenuItem _2displayPercentToolStripMenuItem;
        public Steema.TeeChart.TChart tChart2D;
        public Steema.TeeChart.Styles.ColorGrid colorGrid_2D;
        private System.Windows.Forms.ToolStripMenuItem showValueToolStripMenuItem;
        private System.Windows.Forms.Label lb_bias;
        private System.Windows.Forms.TextBox tb_bias;
        public System.Windows.Forms.ToolStripMenuItem _1dDisplayPercentToolStripMenuItem;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_avg_bias;
        private System.Windows.Forms.ToolStripMenuItem changeYAxisScaleToolStripMenuItem;
        private System.Windows.Forms.CheckBox chk_byLog;
    }
}
