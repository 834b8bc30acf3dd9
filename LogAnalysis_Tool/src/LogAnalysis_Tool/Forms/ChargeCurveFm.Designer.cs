namespace LogAnalysis_Tool.Forms
{
    partial class ChargeCurveFm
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

        private static void ApplyDefaultBevels(Steema.TeeChart.TChart chart)
        {
            Steema.TeeChart.Axis[] axes = new Steema.TeeChart.Axis[]
            {
                chart.Axes.Bottom, chart.Axes.Depth, chart.Axes.DepthTop,
                chart.Axes.Left, chart.Axes.Right, chart.Axes.Top
            };

            System.Collections.Generic.List<Steema.TeeChart.Drawing.Shape> shapes = new System.Collections.Generic.List<Steema.TeeChart.Drawing.Shape>();
            foreach (Steema.TeeChart.Axis axis in axes)
            {
                shapes.Add(axis.Labels);
                shapes.Add(axis.Title);
            }
            shapes.Add(chart.Footer);
            shapes.Add(chart.Header);
            shapes.Add(chart.Legend);
            shapes.Add(chart.Legend.Title);
            shapes.Add(chart.Panel);
            shapes.Add(chart.SubFooter);
            shapes.Add(chart.SubHeader);
            shapes.Add(chart.Walls.Back);
            shapes.Add(chart.Walls.Bottom);
            shapes.Add(chart.Walls.Left);
            shapes.Add(chart.Walls.Right);

            foreach (Steema.TeeChart.Drawing.Shape shape in shapes)
            {
                shape.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
                shape.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
                shape.Bevel.StringColorOne = "FFFFFFFF";
                shape.Bevel.StringColorTwo = "FF808080";
            }
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lb_NodeBox = new System.Windows.Forms.ListBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label_Start = new System.Windows.Forms.Label();
            this.tb_Start = new System.Windows.Forms.TextBox();
            this.lable_Step = new System.Windows.Forms.Label();
            this.label_End = new System.Windows.Forms.Label();
            this.tb_Step = new System.Windows.Forms.TextBox();
            this.tb_End = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_suggest = new System.Windows.Forms.TextBox();
            this.tab_Data = new System.Windows.Forms.TabControl();
            this.tab_Max = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.flp_Max = new System.Windows.Forms.FlowLayoutPanel();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.tChart_Max = new Steema.TeeChart.TChart();
            this.fastLineMax = new Steema.TeeChart.Styles.FastLine();
            this.barMax = new Steema.TeeChart.Styles.Bar();
            this.lb_max = new System.Windows.Forms.ListBox();
            this.tab_Avg = new System.Windows.Forms.TabPage();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.flp_Avg = new System.Windows.Forms.FlowLayoutPanel();
            this.splitContainer5 = new System.Windows.Forms.SplitContainer();
            this.tChart_Avg = new Steema.TeeChart.TChart();
            this.fastLineAvg = new Steema.TeeChart.Styles.FastLine();
            this.barAvg = new Steema.TeeChart.Styles.Bar();
            this.lb_avg = new System.Windows.Forms.ListBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tab_Data.SuspendLayout();
            this.tab_Max.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.tab_Avg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).BeginInit();
            this.splitContainer5.Panel1.SuspendLayout();
            this.splitContainer5.Panel2.SuspendLayout();
            this.splitContainer5.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Panel2.Controls.Add(this.tab_Data);
            this.splitContainer1.Size = new System.Drawing.Size(1180, 577);
            this.splitContainer1.SplitterDistance = 168;
            this.splitContainer1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lb_NodeBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 21.14385F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 78.85616F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(168, 577);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lb_NodeBox
            // 
            this.lb_NodeBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_NodeBox.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_NodeBox.HorizontalScrollbar = true;
            this.lb_NodeBox.ItemHeight = 17;
            this.lb_NodeBox.Location = new System.Drawing.Point(3, 124);
            this.lb_NodeBox.Name = "lb_NodeBox";
            this.lb_NodeBox.ScrollAlwaysVisible = true;
            this.lb_NodeBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lb_NodeBox.Size = new System.Drawing.Size(162, 450);
            this.lb_NodeBox.TabIndex = 5;
            this.lb_NodeBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lb_NodeBox_MouseClick);
            this.lb_NodeBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lb_NodeBox_DrawItem);
            this.lb_NodeBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lb_NodeBox_MouseDoubleClick);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoScroll = true;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel2.Controls.Add(this.label_Start, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tb_Start, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lable_Step, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.label_End, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.tb_Step, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.tb_End, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.tb_suggest, 1, 3);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Font = new System.Drawing.Font("Century Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(162, 115);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // label_Start
            // 
            this.label_Start.AutoSize = true;
            this.label_Start.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_Start.Font = new System.Drawing.Font("Century Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Start.Location = new System.Drawing.Point(3, 0);
            this.label_Start.Name = "label_Start";
            this.label_Start.Size = new System.Drawing.Size(107, 28);
            this.label_Start.TabIndex = 1;
            this.label_Start.Text = "Frequency_Start:";
            this.label_Start.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tb_Start
            // 
            this.tb_Start.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Start.Font = new System.Drawing.Font("Century Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_Start.Location = new System.Drawing.Point(116, 3);
            this.tb_Start.Name = "tb_Start";
            this.tb_Start.ReadOnly = true;
            this.tb_Start.Size = new System.Drawing.Size(43, 22);
            this.tb_Start.TabIndex = 3;
            // 
            // lable_Step
            // 
            this.lable_Step.AutoSize = true;
            this.lable_Step.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lable_Step.Font = new System.Drawing.Font("Century Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lable_Step.Location = new System.Drawing.Point(3, 28);
            this.lable_Step.Name = "lable_Step";
            this.lable_Step.Size = new System.Drawing.Size(107, 28);
            this.lable_Step.TabIndex = 4;
            this.lable_Step.Text = "Frequency_Step:";
            this.lable_Step.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_End
            // 
            this.label_End.AutoSize = true;
            this.label_End.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_End.Font = new System.Drawing.Font("Century Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_End.Location = new System.Drawing.Point(3, 56);
            this.label_End.Name = "label_End";
            this.label_End.Size = new System.Drawing.Size(107, 28);
            this.label_End.TabIndex = 5;
            this.label_End.Text = "Frequency_End:";
            this.label_End.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tb_Step
            // 
            this.tb_Step.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Step.Font = new System.Drawing.Font("Century Gothic", 9F);
            this.tb_Step.Location = new System.Drawing.Point(116, 31);
            this.tb_Step.Name = "tb_Step";
            this.tb_Step.ReadOnly = true;
            this.tb_Step.Size = new System.Drawing.Size(43, 22);
            this.tb_Step.TabIndex = 6;
            // 
            // tb_End
            // 
            this.tb_End.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_End.Font = new System.Drawing.Font("Century Gothic", 9F);
            this.tb_End.Location = new System.Drawing.Point(116, 59);
            this.tb_End.Name = "tb_End";
            this.tb_End.ReadOnly = true;
            this.tb_End.Size = new System.Drawing.Size(43, 22);
            this.tb_End.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 84);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 31);
            this.label1.TabIndex = 8;
            this.label1.Text = "Suggest value:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Visible = false;
            // 
            // tb_suggest
            // 
            this.tb_suggest.Location = new System.Drawing.Point(116, 87);
            this.tb_suggest.Name = "tb_suggest";
            this.tb_suggest.Size = new System.Drawing.Size(43, 22);
            this.tb_suggest.TabIndex = 9;
            this.tb_suggest.Visible = false;
            this.tb_suggest.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_suggest_KeyDown);
            // 
            // tab_Data
            // 
            this.tab_Data.Controls.Add(this.tab_Max);
            this.tab_Data.Controls.Add(this.tab_Avg);
            this.tab_Data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab_Data.Font = new System.Drawing.Font("Century Gothic", 9F);
            this.tab_Data.Location = new System.Drawing.Point(0, 0);
            this.tab_Data.Name = "tab_Data";
            this.tab_Data.SelectedIndex = 0;
            this.tab_Data.Size = new System.Drawing.Size(1008, 577);
            this.tab_Data.TabIndex = 0;
            this.tab_Data.SelectedIndexChanged += new System.EventHandler(this.tab_Data_SelectedIndexChanged);
            // 
            // tab_Max
            // 
            this.tab_Max.Controls.Add(this.splitContainer2);
            this.tab_Max.Font = new System.Drawing.Font("Century Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tab_Max.Location = new System.Drawing.Point(4, 26);
            this.tab_Max.Name = "tab_Max";
            this.tab_Max.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.tab_Max.Size = new System.Drawing.Size(1000, 547);
            this.tab_Max.TabIndex = 0;
            this.tab_Max.Text = "Maximum";
            this.tab_Max.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(3, 3);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.flp_Max);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer4);
            this.splitContainer2.Size = new System.Drawing.Size(994, 541);
            this.splitContainer2.SplitterDistance = 39;
            this.splitContainer2.TabIndex = 0;
            // 
            // flp_Max
            // 
            this.flp_Max.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flp_Max.Location = new System.Drawing.Point(0, 0);
            this.flp_Max.Name = "flp_Max";
            this.flp_Max.Size = new System.Drawing.Size(994, 39);
            this.flp_Max.TabIndex = 0;
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Location = new System.Drawing.Point(0, 0);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Panel1.Controls.Add(this.tChart_Max);
            this.splitContainer4.Panel2.Controls.Add(this.lb_max);
            this.splitContainer4.Size = new System.Drawing.Size(994, 498);
            this.splitContainer4.SplitterDistance = 874;
            this.splitContainer4.TabIndex = 3;
            // 
            // tChart_Max
            // 
            this.tChart_Max.Aspect.View3D = false;
            ApplyDefaultBevels(this.tChart_Max);
            this.tChart_Max.Cursor = System.Windows.Forms.Cursors.Default;
            this.tChart_Max.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tChart_Max.Header.Lines = new string[] { "Max" };
            this.tChart_Max.Legend.Visible = false;
            this.tChart_Max.Location = new System.Drawing.Point(0, 0);
            this.tChart_Max.Name = "tChart_Max";
            this.tChart_Max.Series.Add(this.fastLineMax);
            this.tChart_Max.Series.Add(this.barMax);
            this.tChart_Max.Size = new System.Drawing.Size(874, 498);
            this.tChart_Max.TabIndex = 2;
            this.tChart_Max.Walls.Back.Visible = false;
            // 
            // fastLineMax
            // 
            this.fastLineMax.Color = System.Drawing.Color.FromArgb(68, 102, 163);
            this.fastLineMax.ColorEach = false;
            this.fastLineMax.LinePen.Color = System.Drawing.Color.FromArgb(68, 102, 163);
            this.fastLineMax.Title = "fastLine1";
            this.fastLineMax.TreatNulls = Steema.TeeChart.Styles.TreatNullsStyle.Ignore;
            this.fastLineMax.XValues.DataMember = "X";
            this.fastLineMax.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            this.fastLineMax.YValues.DataMember = "Y";
            // 
            // barMax
            // 
            this.barMax.Brush.Color = System.Drawing.Color.FromArgb(243, 156, 53);
            this.barMax.Color = System.Drawing.Color.FromArgb(243, 156, 53);
            this.barMax.ColorEach = false;
            this.barMax.Pen.Color = System.Drawing.Color.FromArgb(146, 94, 32);
            this.barMax.Title = "bar1";
            this.barMax.XValues.DataMember = "X";
            this.barMax.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            this.barMax.YValues.DataMember = "Bar";
            // 
            // lb_max
            // 
            this.lb_max.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_max.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_max.HorizontalScrollbar = true;
            this.lb_max.ItemHeight = 17;
            this.lb_max.Location = new System.Drawing.Point(0, 0);
            this.lb_max.Name = "lb_max";
            this.lb_max.ScrollAlwaysVisible = true;
            this.lb_max.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lb_max.Size = new System.Drawing.Size(116, 498);
            this.lb_max.TabIndex = 6;
            this.lb_max.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lb_LineBox_DrawItem);
            // 
            // tab_Avg
            // 
            this.tab_Avg.Controls.Add(this.splitContainer3);
            this.tab_Avg.Location = new System.Drawing.Point(4, 26);
            this.tab_Avg.Name = "tab_Avg";
            this.tab_Avg.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.tab_Avg.Size = new System.Drawing.Size(1000, 547);
            this.tab_Avg.TabIndex = 1;
            this.tab_Avg.Text = "Average";
            this.tab_Avg.UseVisualStyleBackColor = true;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(3, 3);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.flp_Avg);
            this.splitContainer3.Panel2.Controls.Add(this.splitContainer5);
            this.splitContainer3.Size = new System.Drawing.Size(994, 541);
            this.splitContainer3.SplitterDistance = 39;
            this.splitContainer3.TabIndex = 1;
            // 
            // flp_Avg
            // 
            this.flp_Avg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flp_Avg.Location = new System.Drawing.Point(0, 0);
            this.flp_Avg.Name = "flp_Avg";
            this.flp_Avg.Size = new System.Drawing.Size(994, 39);
            this.flp_Avg.TabIndex = 0;
            // 
            // splitContainer5
            // 
            this.splitContainer5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer5.Location = new System.Drawing.Point(0, 0);
            this.splitContainer5.Name = "splitContainer5";
            this.splitContainer5.Panel1.Controls.Add(this.tChart_Avg);
            this.splitContainer5.Panel2.Controls.Add(this.lb_avg);
            this.splitContainer5.Size = new System.Drawing.Size(994, 498);
            this.splitContainer5.SplitterDistance = 875;
            this.splitContainer5.TabIndex = 2;
            // 
            // tChart_Avg
            // 
            this.tChart_Avg.Aspect.View3D = false;
            ApplyDefaultBevels(this.tChart_Avg);
            this.tChart_Avg.Cursor = System.Windows.Forms.Cursors.Default;
            this.tChart_Avg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tChart_Avg.Header.Lines = new string[] { "Avg" };
            this.tChart_Avg.Legend.Visible = false;
            this.tChart_Avg.Location = new System.Drawing.Point(0, 0);
            this.tChart_Avg.Name = "tChart_Avg";
            this.tChart_Avg.Series.Add(this.fastLineAvg);
            this.tChart_Avg.Series.Add(this.barAvg);
            this.tChart_Avg.Size = new System.Drawing.Size(875, 498);
            this.tChart_Avg.TabIndex = 1;
            // 
            // fastLineAvg
            // 
            this.fastLineAvg.Color = System.Drawing.Color.FromArgb(68, 102, 163);
            this.fastLineAvg.ColorEach = false;
            this.fastLineAvg.LinePen.Color = System.Drawing.Color.FromArgb(68, 102, 163);
            this.fastLineAvg.Title = "fastLine1";
            this.fastLineAvg.TreatNulls = Steema.TeeChart.Styles.TreatNullsStyle.Ignore;
            this.fastLineAvg.XValues.DataMember = "X";
            this.fastLineAvg.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            this.fastLineAvg.YValues.DataMember = "Y";
            // 
            // barAvg
            // 
            this.barAvg.Brush.Color = System.Drawing.Color.FromArgb(243, 156, 53);
            this.barAvg.Color = System.Drawing.Color.FromArgb(243, 156, 53);
            this.barAvg.ColorEach = false;
            this.barAvg.Pen.Color = System.Drawing.Color.FromArgb(146, 94, 32);
            this.barAvg.Title = "bar1";
            this.barAvg.XValues.DataMember = "X";
            this.barAvg.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            this.barAvg.YValues.DataMember = "Bar";
            // 
            // lb_avg
            // 
            this.lb_avg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_avg.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_avg.HorizontalScrollbar = true;
            this.lb_avg.ItemHeight = 17;
            this.lb_avg.Location = new System.Drawing.Point(0, 0);
            this.lb_avg.Name = "lb_avg";
            this.lb_avg.ScrollAlwaysVisible = true;
            this.lb_avg.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lb_avg.Size = new System.Drawing.Size(115, 498);
            this.lb_avg.TabIndex = 7;
            this.lb_avg.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lb_LineBox_DrawItem);
            // 
            // ChargeCurveFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1180, 577);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ChargeCurveFm";
            this.Text = "ChargeCurveFm";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tab_Data.ResumeLayout(false);
            this.tab_Max.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            this.tab_Avg.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer5.Panel1.ResumeLayout(false);
            this.splitContainer5.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer5)).EndInit();
            this.splitContainer5.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl tab_Data;
        private System.Windows.Forms.TabPage tab_Max;
        private System.Windows.Forms.TabPage tab_Avg;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label_Start;
        private System.Windows.Forms.TextBox tb_Start;
        private System.Windows.Forms.Label lable_Step;
        private System.Windows.Forms.Label label_End;
        private System.Windows.Forms.TextBox tb_Step;
        private System.Windows.Forms.TextBox tb_End;
        public System.Windows.Forms.ListBox lb_NodeBox;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private Steema.TeeChart.TChart tChart_Avg;
        private System.Windows.Forms.FlowLayoutPanel flp_Max;
        private System.Windows.Forms.FlowLayoutPanel flp_Avg;
        private Steema.TeeChart.TChart tChart_Max;
        private Steema.TeeChart.Styles.FastLine fastLineMax;
        private Steema.TeeChart.Styles.FastLine fastLineAvg;
        private System.Windows.Forms.SplitContainer splitContainer4;
        public System.Windows.Forms.ListBox lb_max;
        private System.Windows.Forms.SplitContainer splitContainer5;
        public System.Windows.Forms.ListBox lb_avg;
        private Steema.TeeChart.Styles.Bar barMax;
        private Steema.TeeChart.Styles.Bar barAvg;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_suggest;
    }
}
