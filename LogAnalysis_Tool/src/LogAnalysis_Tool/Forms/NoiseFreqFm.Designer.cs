using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace LogAnalysis_Tool.Forms
{
    partial class NoiseFreqFm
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
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            splitContainer2 = new SplitContainer();
            tableLayoutPanel1 = new TableLayoutPanel();
            groupBox1 = new GroupBox();
            cb_type = new ComboBox();
            btn_set = new Button();
            groupBox3 = new GroupBox();
            rb_FCnt = new RadioButton();
            rb_Avg = new RadioButton();
            rb_Max = new RadioButton();
            groupBox4 = new GroupBox();
            lb_interval = new Label();
            groupBox5 = new GroupBox();
            chkBox_ShowMaxVal = new CheckBox();
            groupBox2 = new GroupBox();
            radio_Postidle = new RadioButton();
            radio_Frquency = new RadioButton();
            splitContainer_ChartMap = new SplitContainer();
            tChart_NoiseFre_Main = new Steema.TeeChart.TChart();
            SeriesBar = new Steema.TeeChart.Styles.Bar();
            volShort = new Steema.TeeChart.Styles.Volume();
            panel_Main = new Panel();
            nb_list = new ListBox();
            tChart_Dump2 = new Steema.TeeChart.TChart();
            bar_Dump2 = new Steema.TeeChart.Styles.Bar();
            volume_Dump2 = new Steema.TeeChart.Styles.Volume();
            panel1 = new Panel();
            nb_list1 = new ListBox();
            ((ISupportInitialize)splitContainer2).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBox5.SuspendLayout();
            groupBox2.SuspendLayout();
            ((ISupportInitialize)splitContainer_ChartMap).BeginInit();
            splitContainer_ChartMap.Panel1.SuspendLayout();
            splitContainer_ChartMap.Panel2.SuspendLayout();
            splitContainer_ChartMap.SuspendLayout();
            panel_Main.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer2
            // 
            splitContainer2.Dock = DockStyle.Fill;
            splitContainer2.FixedPanel = FixedPanel.Panel1;
            splitContainer2.Location = new System.Drawing.Point(0, 0);
            splitContainer2.Margin = new Padding(3, 4, 3, 4);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Orientation = Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            splitContainer2.Panel1.AutoScroll = true;
            splitContainer2.Panel1.Controls.Add(tableLayoutPanel1);
            splitContainer2.Panel1.Controls.Add(groupBox2);
            // 
            // splitContainer2.Panel2
            // 
            splitContainer2.Panel2.Controls.Add(splitContainer_ChartMap);
            splitContainer2.Size = new System.Drawing.Size(1480, 925);
            splitContainer2.SplitterDistance = 78;
            splitContainer2.SplitterWidth = 6;
            splitContainer2.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 4;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            tableLayoutPanel1.Controls.Add(groupBox1, 0, 0);
            tableLayoutPanel1.Controls.Add(groupBox3, 0, 0);
            tableLayoutPanel1.Controls.Add(groupBox4, 0, 0);
            tableLayoutPanel1.Controls.Add(groupBox5, 0, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new System.Drawing.Size(1247, 78);
            tableLayoutPanel1.TabIndex = 4;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(cb_type);
            groupBox1.Controls.Add(btn_set);
            groupBox1.Dock = DockStyle.Fill;
            groupBox1.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            groupBox1.Location = new System.Drawing.Point(501, 4);
            groupBox1.Margin = new Padding(3, 4, 3, 4);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new Padding(3, 4, 3, 4);
            groupBox1.Size = new System.Drawing.Size(368, 70);
            groupBox1.TabIndex = 13;
            groupBox1.TabStop = false;
            groupBox1.Text = "Scanning Mode";
            // 
            // cb_type
            // 
            cb_type.Dock = DockStyle.Fill;
            cb_type.Font = new System.Drawing.Font("Century Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cb_type.FormattingEnabled = true;
            cb_type.Location = new System.Drawing.Point(3, 20);
            cb_type.Margin = new Padding(3, 4, 3, 4);
            cb_type.Name = "cb_type";
            cb_type.Size = new System.Drawing.Size(244, 25);
            cb_type.TabIndex = 0;
            cb_type.Text = "Sine";
            cb_type.SelectedIndexChanged += new System.EventHandler(cb_type_SelectedIndexChanged);
            // 
            // btn_set
            // 
            btn_set.Dock = DockStyle.Right;
            btn_set.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            btn_set.Image = Properties.Resources.Settings;
            btn_set.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btn_set.Location = new System.Drawing.Point(247, 20);
            btn_set.Margin = new Padding(3, 4, 3, 4);
            btn_set.Name = "btn_set";
            btn_set.Size = new System.Drawing.Size(118, 46);
            btn_set.TabIndex = 3;
            btn_set.Text = "Setting";
            btn_set.UseVisualStyleBackColor = true;
            btn_set.Click += new System.EventHandler(btn_set_Click);
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(rb_FCnt);
            groupBox3.Controls.Add(rb_Avg);
            groupBox3.Controls.Add(rb_Max);
            groupBox3.Dock = DockStyle.Fill;
            groupBox3.Location = new System.Drawing.Point(875, 3);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(369, 72);
            groupBox3.TabIndex = 12;
            groupBox3.TabStop = false;
            groupBox3.Text = "Data Type";
            // 
            // rb_FCnt
            // 
            rb_FCnt.AutoSize = true;
            rb_FCnt.Checked = true;
            rb_FCnt.Dock = DockStyle.Left;
            rb_FCnt.Font = new System.Drawing.Font("Century Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rb_FCnt.Location = new System.Drawing.Point(173, 18);
            rb_FCnt.Margin = new Padding(3, 4, 3, 4);
            rb_FCnt.Name = "rb_FCnt";
            rb_FCnt.Size = new System.Drawing.Size(111, 51);
            rb_FCnt.TabIndex = 1;
            rb_FCnt.TabStop = true;
            rb_FCnt.Text = "Frame Count";
            rb_FCnt.UseVisualStyleBackColor = true;
            rb_FCnt.CheckedChanged += new System.EventHandler(rb_Max_CheckedChanged);
            // 
            // rb_Avg
            // 
            rb_Avg.AutoSize = true;
            rb_Avg.Dock = DockStyle.Left;
            rb_Avg.Font = new System.Drawing.Font("Century Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rb_Avg.Location = new System.Drawing.Point(92, 18);
            rb_Avg.Margin = new Padding(3, 4, 3, 4);
            rb_Avg.Name = "rb_Avg";
            rb_Avg.Size = new System.Drawing.Size(81, 51);
            rb_Avg.TabIndex = 2;
            rb_Avg.Text = "Average";
            rb_Avg.UseVisualStyleBackColor = true;
            rb_Avg.CheckedChanged += new System.EventHandler(rb_Max_CheckedChanged);
            // 
            // rb_Max
            // 
            rb_Max.AutoSize = true;
            rb_Max.Dock = DockStyle.Left;
            rb_Max.Font = new System.Drawing.Font("Century Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rb_Max.Location = new System.Drawing.Point(3, 18);
            rb_Max.Margin = new Padding(3, 4, 3, 4);
            rb_Max.Name = "rb_Max";
            rb_Max.Size = new System.Drawing.Size(89, 51);
            rb_Max.TabIndex = 3;
            rb_Max.Text = "Maximum";
            rb_Max.UseVisualStyleBackColor = true;
            rb_Max.CheckedChanged += new System.EventHandler(rb_Max_CheckedChanged);
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(lb_interval);
            groupBox4.Dock = DockStyle.Fill;
            groupBox4.Location = new System.Drawing.Point(3, 3);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new System.Drawing.Size(243, 72);
            groupBox4.TabIndex = 11;
            groupBox4.TabStop = false;
            groupBox4.Text = "Range";
            // 
            // lb_interval
            // 
            lb_interval.AutoSize = true;
            lb_interval.Font = new System.Drawing.Font("Century Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lb_interval.Location = new System.Drawing.Point(6, 29);
            lb_interval.Name = "lb_interval";
            lb_interval.Size = new System.Drawing.Size(16, 17);
            lb_interval.TabIndex = 2;
            lb_interval.Text = " :";
            lb_interval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox5
            // 
            groupBox5.Controls.Add(chkBox_ShowMaxVal);
            groupBox5.Dock = DockStyle.Fill;
            groupBox5.Location = new System.Drawing.Point(252, 3);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new System.Drawing.Size(243, 72);
            groupBox5.TabIndex = 4;
            groupBox5.TabStop = false;
            groupBox5.Text = "Maximum Value";
            // 
            // chkBox_ShowMaxVal
            // 
            chkBox_ShowMaxVal.Dock = DockStyle.Left;
            chkBox_ShowMaxVal.Font = new System.Drawing.Font("Century Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkBox_ShowMaxVal.Location = new System.Drawing.Point(3, 18);
            chkBox_ShowMaxVal.Margin = new Padding(3, 4, 3, 4);
            chkBox_ShowMaxVal.Name = "chkBox_ShowMaxVal";
            chkBox_ShowMaxVal.Size = new System.Drawing.Size(174, 51);
            chkBox_ShowMaxVal.TabIndex = 1;
            chkBox_ShowMaxVal.Text = "Visible";
            chkBox_ShowMaxVal.UseVisualStyleBackColor = true;
            chkBox_ShowMaxVal.CheckedChanged += new System.EventHandler(chkBox_ShowMaxVal_CheckedChanged);
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(radio_Postidle);
            groupBox2.Controls.Add(radio_Frquency);
            groupBox2.Dock = DockStyle.Right;
            groupBox2.Location = new System.Drawing.Point(1247, 0);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(233, 78);
            groupBox2.TabIndex = 9;
            groupBox2.TabStop = false;
            groupBox2.Text = "Unit Type";
            // 
            // radio_Postidle
            // 
            radio_Postidle.AutoSize = true;
            radio_Postidle.Dock = DockStyle.Left;
            radio_Postidle.Font = new System.Drawing.Font("Century Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            radio_Postidle.Location = new System.Drawing.Point(94, 18);
            radio_Postidle.Margin = new Padding(3, 4, 3, 4);
            radio_Postidle.Name = "radio_Postidle";
            radio_Postidle.Size = new System.Drawing.Size(76, 57);
            radio_Postidle.TabIndex = 4;
            radio_Postidle.TabStop = true;
            radio_Postidle.Text = "PostIdle";
            radio_Postidle.UseVisualStyleBackColor = true;
            radio_Postidle.CheckedChanged += new System.EventHandler(x_axistype_CheckedChanged);
            // 
            // radio_Frquency
            // 
            radio_Frquency.AutoSize = true;
            radio_Frquency.Dock = DockStyle.Left;
            radio_Frquency.Font = new System.Drawing.Font("Century Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            radio_Frquency.Location = new System.Drawing.Point(3, 18);
            radio_Frquency.Margin = new Padding(3, 4, 3, 4);
            radio_Frquency.Name = "radio_Frquency";
            radio_Frquency.Size = new System.Drawing.Size(91, 57);
            radio_Frquency.TabIndex = 5;
            radio_Frquency.TabStop = true;
            radio_Frquency.Text = "Frequency";
            radio_Frquency.UseVisualStyleBackColor = true;
            radio_Frquency.CheckedChanged += new System.EventHandler(x_axistype_CheckedChanged);
            // 
            // splitContainer_ChartMap
            // 
            splitContainer_ChartMap.Dock = DockStyle.Fill;
            splitContainer_ChartMap.Location = new System.Drawing.Point(0, 0);
            splitContainer_ChartMap.Margin = new Padding(3, 4, 3, 4);
            splitContainer_ChartMap.Name = "splitContainer_ChartMap";
            splitContainer_ChartMap.Orientation = Orientation.Horizontal;
            // 
            // splitContainer_ChartMap.Panel1
            // 
            splitContainer_ChartMap.Panel1.Controls.Add(tChart_NoiseFre_Main);
            splitContainer_ChartMap.Panel1.Controls.Add(panel_Main);
            // 
            // splitContainer_ChartMap.Panel2
            // 
            splitContainer_ChartMap.Panel2.Controls.Add(tChart_Dump2);
            splitContainer_ChartMap.Panel2.Controls.Add(panel1);
            splitContainer_ChartMap.Size = new System.Drawing.Size(1480, 841);
            splitContainer_ChartMap.SplitterDistance = 366;
            splitContainer_ChartMap.SplitterWidth = 1;
            splitContainer_ChartMap.TabIndex = 4;
            // 
            // tChart_NoiseFre_Main
            // 
            // 
            // 
            // 
            tChart_NoiseFre_Main.Aspect.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            tChart_NoiseFre_Main.Aspect.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            tChart_NoiseFre_Main.Aspect.View3D = false;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Bottom.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Bottom.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.Bottom.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            tChart_NoiseFre_Main.Axes.Bottom.Increment = 1D;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Bottom.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Axes.Bottom.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.Bottom.Labels.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Axes.Bottom.Labels.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.Axes.Bottom.Labels.Font.Name = "Arial";
            tChart_NoiseFre_Main.Axes.Bottom.Labels.Style = Steema.TeeChart.AxisLabelStyle.PointValue;
            tChart_NoiseFre_Main.Axes.Bottom.Ticks.Length = 2;
            tChart_NoiseFre_Main.Axes.Bottom.Ticks.Visible = false;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Bottom.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            tChart_NoiseFre_Main.Axes.Bottom.TicksInner.Visible = true;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Bottom.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Axes.Bottom.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.Bottom.Title.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Axes.Bottom.Title.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.Axes.Bottom.Title.Font.Name = "Arial";
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Depth.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Depth.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.Depth.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Depth.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Axes.Depth.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.Depth.Labels.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Axes.Depth.Labels.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.Axes.Depth.Labels.Font.Name = "Arial";
            tChart_NoiseFre_Main.Axes.Depth.Ticks.Length = 2;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Depth.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            tChart_NoiseFre_Main.Axes.Depth.TicksInner.Visible = true;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Depth.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Axes.Depth.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.Depth.Title.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Axes.Depth.Title.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.Axes.Depth.Title.Font.Name = "Arial";
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.DepthTop.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.DepthTop.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.DepthTop.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.DepthTop.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Axes.DepthTop.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.DepthTop.Labels.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Axes.DepthTop.Labels.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.Axes.DepthTop.Labels.Font.Name = "Arial";
            tChart_NoiseFre_Main.Axes.DepthTop.Ticks.Length = 2;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.DepthTop.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            tChart_NoiseFre_Main.Axes.DepthTop.TicksInner.Visible = true;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.DepthTop.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Axes.DepthTop.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.DepthTop.Title.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Axes.DepthTop.Title.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.Axes.DepthTop.Title.Font.Name = "Arial";
            tChart_NoiseFre_Main.Axes.Left.Automatic = false;
            tChart_NoiseFre_Main.Axes.Left.AutomaticMaximum = false;
            tChart_NoiseFre_Main.Axes.Left.AutomaticMinimum = false;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Left.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Left.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.Left.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            tChart_NoiseFre_Main.Axes.Left.Increment = 1D;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Left.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Axes.Left.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.Left.Labels.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Axes.Left.Labels.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.Axes.Left.Labels.Font.Name = "Arial";
            tChart_NoiseFre_Main.Axes.Left.Maximum = 1292D;
            tChart_NoiseFre_Main.Axes.Left.Minimum = 0D;
            tChart_NoiseFre_Main.Axes.Left.Ticks.Length = 2;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Left.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            tChart_NoiseFre_Main.Axes.Left.TicksInner.Visible = true;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Left.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Axes.Left.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.Left.Title.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Axes.Left.Title.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.Axes.Left.Title.Font.Name = "Arial";
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Right.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Right.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.Right.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Right.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Axes.Right.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.Right.Labels.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Axes.Right.Labels.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.Axes.Right.Labels.Font.Name = "Arial";
            tChart_NoiseFre_Main.Axes.Right.Ticks.Length = 2;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Right.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            tChart_NoiseFre_Main.Axes.Right.TicksInner.Visible = true;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Right.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Axes.Right.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.Right.Title.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Axes.Right.Title.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.Axes.Right.Title.Font.Name = "Arial";
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Top.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Top.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.Top.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Top.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Axes.Top.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.Top.Labels.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Axes.Top.Labels.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.Axes.Top.Labels.Font.Name = "Arial";
            tChart_NoiseFre_Main.Axes.Top.Ticks.Length = 2;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Top.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            tChart_NoiseFre_Main.Axes.Top.TicksInner.Visible = true;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Axes.Top.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Axes.Top.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Axes.Top.Title.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Axes.Top.Title.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.Axes.Top.Title.Font.Name = "Arial";
            tChart_NoiseFre_Main.BackColor = System.Drawing.SystemColors.Control;
            tChart_NoiseFre_Main.Cursor = Cursors.Default;
            tChart_NoiseFre_Main.Dock = DockStyle.Fill;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Footer.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Footer.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Footer.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Footer.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_NoiseFre_Main.Header.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Header.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Header.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Header.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.Header.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Header.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            tChart_NoiseFre_Main.Header.Brush.Gradient.SigmaFocus = 0F;
            tChart_NoiseFre_Main.Header.Brush.Gradient.SigmaScale = 0F;
            tChart_NoiseFre_Main.Header.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Header.Font.Bold = true;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Header.Font.Brush.Color = System.Drawing.Color.FromArgb(0, 0, 255);
            tChart_NoiseFre_Main.Header.Font.Name = "Arial";
            tChart_NoiseFre_Main.Header.Font.Size = 11;
            tChart_NoiseFre_Main.Header.Font.SizeFloat = 11F;
            tChart_NoiseFre_Main.Header.Lines = new string[] {
        ""};
            // 
            // 
            // 
            tChart_NoiseFre_Main.Header.Pen.Visible = false;
            tChart_NoiseFre_Main.Header.Shadow.Height = 0;
            tChart_NoiseFre_Main.Header.Shadow.Width = 0;
            tChart_NoiseFre_Main.Header.TextAlign = System.Drawing.StringAlignment.Center;
            tChart_NoiseFre_Main.Header.Visible = false;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Legend.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Legend.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Legend.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Legend.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.Legend.BorderRound = 8;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Legend.Brush.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            tChart_NoiseFre_Main.Legend.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Legend.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            tChart_NoiseFre_Main.Legend.Brush.Gradient.SigmaFocus = 0F;
            tChart_NoiseFre_Main.Legend.Brush.Gradient.SigmaScale = 0F;
            tChart_NoiseFre_Main.Legend.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Legend.Brush.Gradient.Visible = true;
            tChart_NoiseFre_Main.Legend.Brush.Solid = false;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Legend.Font.Name = "Arial";
            tChart_NoiseFre_Main.Legend.Font.Shadow.Brush.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            tChart_NoiseFre_Main.Legend.LegendStyle = Steema.TeeChart.LegendStyles.SeriesGroups;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Legend.Pen.Visible = false;
            tChart_NoiseFre_Main.Legend.ShapeStyle = Steema.TeeChart.Drawing.TextShapeStyle.RoundRectangle;
            tChart_NoiseFre_Main.Legend.Symbol.Continous = true;
            tChart_NoiseFre_Main.Legend.TextStyle = Steema.TeeChart.LegendTextStyles.Plain;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Legend.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Legend.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Legend.Title.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Legend.Title.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.Legend.Visible = false;
            tChart_NoiseFre_Main.Location = new System.Drawing.Point(0, 0);
            tChart_NoiseFre_Main.Margin = new Padding(3, 4, 3, 4);
            tChart_NoiseFre_Main.Name = "tChart_NoiseFre_Main";
            // 
            // 
            // 
            tChart_NoiseFre_Main.Panel.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Panel.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Panel.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;
            tChart_NoiseFre_Main.Panel.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Panel.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.Panel.BorderRound = 10;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Panel.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(169, 169, 169);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Panel.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            tChart_NoiseFre_Main.Panel.Brush.Gradient.SigmaFocus = 0F;
            tChart_NoiseFre_Main.Panel.Brush.Gradient.SigmaScale = 0F;
            tChart_NoiseFre_Main.Panel.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Panel.Brush.Gradient.UseMiddle = false;
            tChart_NoiseFre_Main.Panel.Pen.Color = System.Drawing.Color.FromArgb(0, 0, 128);
            tChart_NoiseFre_Main.Panel.Pen.Width = 6;
            tChart_NoiseFre_Main.Panel.Shadow.Height = 0;
            tChart_NoiseFre_Main.Panel.Shadow.Width = 0;
            tChart_NoiseFre_Main.Panel.Transparent = true;
            tChart_NoiseFre_Main.Panning.Allow = Steema.TeeChart.ScrollModes.None;
            tChart_NoiseFre_Main.Series.Add(SeriesBar);
            tChart_NoiseFre_Main.Series.Add(volShort);
            tChart_NoiseFre_Main.Size = new System.Drawing.Size(1247, 366);
            // 
            // 
            // 
            tChart_NoiseFre_Main.SubFooter.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.SubFooter.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.SubFooter.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.SubFooter.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_NoiseFre_Main.SubHeader.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.SubHeader.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.SubHeader.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.SubHeader.Bevel.StringColorTwo = "FF808080";
            tChart_NoiseFre_Main.TabIndex = 4;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Walls.Back.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Walls.Back.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Walls.Back.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Walls.Back.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_NoiseFre_Main.Walls.Back.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Walls.Back.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            tChart_NoiseFre_Main.Walls.Back.Brush.Gradient.SigmaFocus = 0F;
            tChart_NoiseFre_Main.Walls.Back.Brush.Gradient.SigmaScale = 0F;
            tChart_NoiseFre_Main.Walls.Back.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Walls.Back.Brush.Gradient.Visible = false;
            tChart_NoiseFre_Main.Walls.Back.Brush.Visible = false;
            tChart_NoiseFre_Main.Walls.Back.Transparent = true;
            // 
            // 
            // 
            tChart_NoiseFre_Main.Walls.Bottom.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Walls.Bottom.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Walls.Bottom.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Walls.Bottom.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_NoiseFre_Main.Walls.Bottom.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Walls.Bottom.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            tChart_NoiseFre_Main.Walls.Bottom.Brush.Gradient.SigmaFocus = 0F;
            tChart_NoiseFre_Main.Walls.Bottom.Brush.Gradient.SigmaScale = 0F;
            tChart_NoiseFre_Main.Walls.Bottom.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Walls.Left.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Walls.Left.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Walls.Left.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Walls.Left.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_NoiseFre_Main.Walls.Left.Brush.Color = System.Drawing.Color.FromArgb(255, 255, 128);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Walls.Left.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Walls.Left.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            tChart_NoiseFre_Main.Walls.Left.Brush.Gradient.SigmaFocus = 0F;
            tChart_NoiseFre_Main.Walls.Left.Brush.Gradient.SigmaScale = 0F;
            tChart_NoiseFre_Main.Walls.Left.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Walls.Right.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Walls.Right.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_NoiseFre_Main.Walls.Right.Bevel.StringColorOne = "FFFFFFFF";
            tChart_NoiseFre_Main.Walls.Right.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_NoiseFre_Main.Walls.Right.Brush.Color = System.Drawing.Color.FromArgb(192, 192, 192);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Walls.Right.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            // 
            // 
            // 
            tChart_NoiseFre_Main.Walls.Right.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            tChart_NoiseFre_Main.Walls.Right.Brush.Gradient.SigmaFocus = 0F;
            tChart_NoiseFre_Main.Walls.Right.Brush.Gradient.SigmaScale = 0F;
            tChart_NoiseFre_Main.Walls.Right.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_NoiseFre_Main.Walls.Visible = false;
            tChart_NoiseFre_Main.ClickSeries += m_tChart_NoiseFre_ClickSeries;
            // 
            // SeriesBar
            // 
            // 
            // 
            // 
            SeriesBar.Brush.Color = System.Drawing.Color.FromArgb(68, 102, 163);
            SeriesBar.Color = System.Drawing.Color.FromArgb(68, 102, 163);
            SeriesBar.ColorEach = false;
            // 
            // 
            // 
            SeriesBar.Marks.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            SeriesBar.Marks.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            SeriesBar.Marks.Bevel.StringColorOne = "FFFFFFFF";
            SeriesBar.Marks.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            SeriesBar.Marks.Symbol.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            SeriesBar.Marks.Symbol.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            SeriesBar.Marks.Symbol.Bevel.StringColorOne = "FFFFFFFF";
            SeriesBar.Marks.Symbol.Bevel.StringColorTwo = "FF808080";
            SeriesBar.Marks.Visible = false;
            SeriesBar.Pen.Color = System.Drawing.Color.FromArgb(41, 61, 98);
            SeriesBar.Title = "Noise Frequency";
            SeriesBar.XValues.DataMember = "X";
            SeriesBar.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            SeriesBar.YValues.DataMember = "Bar";
            // 
            // volShort
            // 
            // 
            // 
            // 
            volShort.Brush.Color = System.Drawing.Color.FromArgb(243, 156, 53);
            volShort.ClickableLine = false;
            volShort.Color = System.Drawing.Color.FromArgb(243, 156, 53);
            volShort.ColorEach = false;
            // 
            // 
            // 
            volShort.LinePen.Color = System.Drawing.Color.FromArgb(243, 156, 53);
            volShort.LinePen.Width = 5;
            // 
            // 
            // 
            volShort.Pointer.Brush.Gradient.Transparency = 100;
            volShort.Pointer.Style = Steema.TeeChart.Styles.PointerStyles.Rectangle;
            volShort.Title = "volume1";
            volShort.XValues.DataMember = "X";
            volShort.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            volShort.YValues.DataMember = "Y";
            // 
            // panel_Main
            // 
            panel_Main.Controls.Add(nb_list);
            panel_Main.Dock = DockStyle.Right;
            panel_Main.Location = new System.Drawing.Point(1247, 0);
            panel_Main.Margin = new Padding(3, 4, 3, 4);
            panel_Main.Name = "panel_Main";
            panel_Main.Size = new System.Drawing.Size(233, 366);
            panel_Main.TabIndex = 8;
            // 
            // nb_list
            // 
            nb_list.Dock = DockStyle.Fill;
            nb_list.Font = new System.Drawing.Font("Century Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            nb_list.HorizontalScrollbar = true;
            nb_list.ItemHeight = 17;
            nb_list.Location = new System.Drawing.Point(0, 0);
            nb_list.Margin = new Padding(3, 4, 3, 4);
            nb_list.Name = "nb_list";
            nb_list.SelectionMode = SelectionMode.MultiExtended;
            nb_list.Size = new System.Drawing.Size(233, 366);
            nb_list.TabIndex = 5;
            nb_list.DrawItem += new System.Windows.Forms.DrawItemEventHandler(nb_list_DrawItem);
            nb_list.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(ListBox_MouseDoubleClick);
            // 
            // tChart_Dump2
            // 
            // 
            // 
            // 
            tChart_Dump2.Aspect.View3D = false;
            // 
            // 
            // 
            tChart_Dump2.Axes.Bottom.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Axes.Bottom.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Axes.Bottom.Labels.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Axes.Bottom.Labels.Bevel.StringColorTwo = "FF808080";
            tChart_Dump2.Axes.Bottom.Labels.Style = Steema.TeeChart.AxisLabelStyle.PointValue;
            tChart_Dump2.Axes.Bottom.Ticks.Length = 2;
            // 
            // 
            // 
            tChart_Dump2.Axes.Bottom.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Axes.Bottom.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Axes.Bottom.Title.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Axes.Bottom.Title.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_Dump2.Axes.Depth.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Axes.Depth.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Axes.Depth.Labels.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Axes.Depth.Labels.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_Dump2.Axes.Depth.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Axes.Depth.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Axes.Depth.Title.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Axes.Depth.Title.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_Dump2.Axes.DepthTop.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Axes.DepthTop.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Axes.DepthTop.Labels.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Axes.DepthTop.Labels.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_Dump2.Axes.DepthTop.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Axes.DepthTop.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Axes.DepthTop.Title.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Axes.DepthTop.Title.Bevel.StringColorTwo = "FF808080";
            tChart_Dump2.Axes.Left.Automatic = false;
            tChart_Dump2.Axes.Left.AutomaticMaximum = false;
            tChart_Dump2.Axes.Left.AutomaticMinimum = false;
            tChart_Dump2.Axes.Left.Increment = 1D;
            // 
            // 
            // 
            tChart_Dump2.Axes.Left.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Axes.Left.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Axes.Left.Labels.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Axes.Left.Labels.Bevel.StringColorTwo = "FF808080";
            tChart_Dump2.Axes.Left.Maximum = 452D;
            tChart_Dump2.Axes.Left.Minimum = 0D;
            // 
            // 
            // 
            tChart_Dump2.Axes.Left.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Axes.Left.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Axes.Left.Title.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Axes.Left.Title.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_Dump2.Axes.Right.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Axes.Right.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Axes.Right.Labels.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Axes.Right.Labels.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_Dump2.Axes.Right.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Axes.Right.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Axes.Right.Title.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Axes.Right.Title.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_Dump2.Axes.Top.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Axes.Top.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Axes.Top.Labels.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Axes.Top.Labels.Bevel.StringColorTwo = "FF808080";
            tChart_Dump2.Axes.Top.Labels.Style = Steema.TeeChart.AxisLabelStyle.PointValue;
            // 
            // 
            // 
            tChart_Dump2.Axes.Top.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Axes.Top.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Axes.Top.Title.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Axes.Top.Title.Bevel.StringColorTwo = "FF808080";
            tChart_Dump2.Dock = DockStyle.Fill;
            // 
            // 
            // 
            tChart_Dump2.Footer.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Footer.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Footer.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Footer.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_Dump2.Header.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Header.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Header.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Header.Bevel.StringColorTwo = "FF808080";
            tChart_Dump2.Header.Lines = new string[] {
        "Dump2"};
            tChart_Dump2.Header.Visible = false;
            // 
            // 
            // 
            tChart_Dump2.Legend.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Legend.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Legend.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Legend.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_Dump2.Legend.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Legend.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Legend.Title.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Legend.Title.Bevel.StringColorTwo = "FF808080";
            tChart_Dump2.Legend.Visible = false;
            tChart_Dump2.Location = new System.Drawing.Point(0, 0);
            tChart_Dump2.Margin = new Padding(3, 4, 3, 4);
            tChart_Dump2.Name = "tChart_Dump2";
            // 
            // 
            // 
            tChart_Dump2.Panel.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Panel.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Panel.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;
            tChart_Dump2.Panel.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Panel.Bevel.StringColorTwo = "FF808080";
            tChart_Dump2.Panel.BorderRound = 10;
            // 
            // 
            // 
            tChart_Dump2.Panel.Brush.Gradient.UseMiddle = false;
            tChart_Dump2.Panel.Shadow.Height = 0;
            tChart_Dump2.Panel.Shadow.Width = 0;
            tChart_Dump2.Panel.Transparent = true;
            tChart_Dump2.Series.Add(bar_Dump2);
            tChart_Dump2.Series.Add(volume_Dump2);
            tChart_Dump2.Size = new System.Drawing.Size(1247, 474);
            // 
            // 
            // 
            tChart_Dump2.SubFooter.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.SubFooter.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.SubFooter.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.SubFooter.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_Dump2.SubHeader.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.SubHeader.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.SubHeader.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.SubHeader.Bevel.StringColorTwo = "FF808080";
            tChart_Dump2.TabIndex = 0;
            // 
            // 
            // 
            tChart_Dump2.Walls.Back.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Walls.Back.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Walls.Back.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Walls.Back.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_Dump2.Walls.Bottom.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Walls.Bottom.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Walls.Bottom.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Walls.Bottom.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_Dump2.Walls.Left.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Walls.Left.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Walls.Left.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Walls.Left.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            tChart_Dump2.Walls.Right.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            tChart_Dump2.Walls.Right.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            tChart_Dump2.Walls.Right.Bevel.StringColorOne = "FFFFFFFF";
            tChart_Dump2.Walls.Right.Bevel.StringColorTwo = "FF808080";
            tChart_Dump2.ClickSeries += m_tChart_NoiseFre_ClickSeries;
            // 
            // bar_Dump2
            // 
            // 
            // 
            // 
            bar_Dump2.Brush.Color = System.Drawing.Color.FromArgb(68, 102, 163);
            bar_Dump2.Color = System.Drawing.Color.FromArgb(68, 102, 163);
            bar_Dump2.ColorEach = false;
            // 
            // 
            // 
            bar_Dump2.Marks.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            bar_Dump2.Marks.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            bar_Dump2.Marks.Bevel.StringColorOne = "FFFFFFFF";
            bar_Dump2.Marks.Bevel.StringColorTwo = "FF808080";
            // 
            // 
            // 
            bar_Dump2.Marks.Symbol.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            bar_Dump2.Marks.Symbol.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            bar_Dump2.Marks.Symbol.Bevel.StringColorOne = "FFFFFFFF";
            bar_Dump2.Marks.Symbol.Bevel.StringColorTwo = "FF808080";
            bar_Dump2.Marks.Visible = false;
            bar_Dump2.MarksOnBar = true;
            bar_Dump2.Pen.Color = System.Drawing.Color.FromArgb(41, 61, 98);
            bar_Dump2.Title = "Bar_Dump2";
            bar_Dump2.XValues.DataMember = "X";
            bar_Dump2.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            bar_Dump2.YValues.DataMember = "Bar";
            // 
            // volume_Dump2
            // 
            // 
            // 
            // 
            volume_Dump2.Brush.Color = System.Drawing.Color.FromArgb(243, 156, 53);
            volume_Dump2.ClickableLine = false;
            volume_Dump2.Color = System.Drawing.Color.FromArgb(243, 156, 53);
            volume_Dump2.ColorEach = false;
            // 
            // 
            // 
            volume_Dump2.LinePen.Color = System.Drawing.Color.FromArgb(243, 156, 53);
            // 
            // 
            // 
            volume_Dump2.Pointer.Style = Steema.TeeChart.Styles.PointerStyles.Rectangle;
            volume_Dump2.Title = "Volume_Dump2";
            volume_Dump2.XValues.DataMember = "X";
            volume_Dump2.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            volume_Dump2.YValues.DataMember = "Y";
            // 
            // panel1
            // 
            panel1.Controls.Add(nb_list1);
            panel1.Dock = DockStyle.Right;
            panel1.Location = new System.Drawing.Point(1247, 0);
            panel1.Margin = new Padding(3, 4, 3, 4);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(233, 474);
            panel1.TabIndex = 1;
            // 
            // nb_list1
            // 
            nb_list1.Dock = DockStyle.Fill;
            nb_list1.FormattingEnabled = true;
            nb_list1.ItemHeight = 17;
            nb_list1.Location = new System.Drawing.Point(0, 0);
            nb_list1.Margin = new Padding(3, 4, 3, 4);
            nb_list1.Name = "nb_list1";
            nb_list1.Size = new System.Drawing.Size(233, 474);
            nb_list1.TabIndex = 0;
            nb_list1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(nb_list_DrawItem);
            nb_list1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(ListBox_MouseDoubleClick);
            // 
            // NoiseFreqFm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1480, 925);
            Controls.Add(splitContainer2);
            Font = new System.Drawing.Font("Century Gothic", 9F);
            FormBorderStyle = FormBorderStyle.None;
            Margin = new Padding(3, 4, 3, 4);
            Name = "NoiseFreqFm";
            Text = "NoiseFreqFm";
            VisibleChanged += new System.EventHandler(NoiseFreqFm_VisibleChanged);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer2).EndInit();
            splitContainer2.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            splitContainer_ChartMap.Panel1.ResumeLayout(false);
            splitContainer_ChartMap.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer_ChartMap).EndInit();
            splitContainer_ChartMap.ResumeLayout(false);
            panel_Main.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
        private SplitContainer splitContainer2;
        public ListBox nb_list;
        private Label lb_interval;
        private RadioButton radio_Frquency;
        private RadioButton radio_Postidle;
        private SplitContainer splitContainer_ChartMap;
        private Steema.TeeChart.TChart tChart_NoiseFre_Main;
        private Steema.TeeChart.Styles.Bar SeriesBar;
        private Steema.TeeChart.Styles.Volume volShort;
        private Steema.TeeChart.TChart tChart_Dump2;
        private Steema.TeeChart.Styles.Bar bar_Dump2;
        private Steema.TeeChart.Styles.Volume volume_Dump2;
        private Panel panel_Main;
        private Panel panel1;
        public ListBox nb_list1;
        private GroupBox groupBox2;
        private GroupBox groupBox4;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox groupBox1;
        private ComboBox cb_type;
        private Button btn_set;
        private GroupBox groupBox3;
        private RadioButton rb_FCnt;
        private RadioButton rb_Avg;
        private RadioButton rb_Max;
        private GroupBox groupBox5;
        private CheckBox chkBox_ShowMaxVal;

        #endregion
    }
}
