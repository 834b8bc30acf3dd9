namespace LogAnalysis_Tool.Forms
{
    partial class Cdc_StatisticsFm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Cdc_StatisticsFm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.Comparison_group = new System.Windows.Forms.GroupBox();
            this.radio_byfile = new System.Windows.Forms.RadioButton();
            this.radio_byframe = new System.Windows.Forms.RadioButton();
            this.chk_descenting = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tb_ictype = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tb_cdctype = new System.Windows.Forms.TextBox();
            this.tb_sensing = new System.Windows.Forms.TextBox();
            this.tb_chy = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tb_chx = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.chk_recursive = new System.Windows.Forms.CheckBox();
            this.btn_Import = new System.Windows.Forms.Button();
            this.text_DataPath = new System.Windows.Forms.TextBox();
            this.btn_AddPath = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabShowLog = new System.Windows.Forms.TabPage();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.listBox_Files = new System.Windows.Forms.ListBox();
            this.panel_Wait = new System.Windows.Forms.Panel();
            this.textBox_Content = new System.Windows.Forms.RichTextBox();
            this.tab_DataAnalysis = new System.Windows.Forms.TabPage();
            this.tab_2Dim = new System.Windows.Forms.TabPage();
            this.check_cdc = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.Comparison_group.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabShowLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel1MinSize = 125;
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(1247, 609);
            this.splitContainer1.SplitterDistance = 125;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.toolStrip1);
            this.splitContainer2.Panel2.Controls.Add(this.check_cdc);
            this.splitContainer2.Panel2.Controls.Add(this.Comparison_group);
            this.splitContainer2.Panel2.Controls.Add(this.chk_descenting);
            this.splitContainer2.Panel2.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer2.Panel2.Controls.Add(this.chk_recursive);
            this.splitContainer2.Panel2.Controls.Add(this.btn_Import);
            this.splitContainer2.Panel2.Controls.Add(this.text_DataPath);
            this.splitContainer2.Panel2.Controls.Add(this.btn_AddPath);
            this.splitContainer2.Size = new System.Drawing.Size(1247, 125);
            this.splitContainer2.SplitterDistance = 25;
            this.splitContainer2.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1247, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // Comparison_group
            // 
            this.Comparison_group.Controls.Add(this.radio_byfile);
            this.Comparison_group.Controls.Add(this.radio_byframe);
            this.Comparison_group.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.Comparison_group.Location = new System.Drawing.Point(995, 57);
            this.Comparison_group.Name = "Comparison_group";
            this.Comparison_group.Size = new System.Drawing.Size(153, 36);
            this.Comparison_group.TabIndex = 29;
            this.Comparison_group.TabStop = false;
            this.Comparison_group.Text = "Comparison";
            // 
            // radio_byfile
            // 
            this.radio_byfile.AutoSize = true;
            this.radio_byfile.Location = new System.Drawing.Point(93, 12);
            this.radio_byfile.Name = "radio_byfile";
            this.radio_byfile.Size = new System.Drawing.Size(59, 21);
            this.radio_byfile.TabIndex = 1;
            this.radio_byfile.TabStop = true;
            this.radio_byfile.Text = "ByFile";
            this.radio_byfile.UseVisualStyleBackColor = true;
            this.radio_byfile.CheckedChanged += new System.EventHandler(this.radio_Comparison_CheckedChanged);
            // 
            // radio_byframe
            // 
            this.radio_byframe.AutoSize = true;
            this.radio_byframe.Location = new System.Drawing.Point(7, 13);
            this.radio_byframe.Name = "radio_byframe";
            this.radio_byframe.Size = new System.Drawing.Size(79, 21);
            this.radio_byframe.TabIndex = 0;
            this.radio_byframe.TabStop = true;
            this.radio_byframe.Text = "ByFrame";
            this.radio_byframe.UseVisualStyleBackColor = true;
            this.radio_byframe.CheckedChanged += new System.EventHandler(this.radio_Comparison_CheckedChanged);
            // 
            // chk_descenting
            // 
            this.chk_descenting.AutoSize = true;
            this.chk_descenting.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.chk_descenting.Location = new System.Drawing.Point(1158, 69);
            this.chk_descenting.Name = "chk_descenting";
            this.chk_descenting.Size = new System.Drawing.Size(143, 21);
            this.chk_descenting.TabIndex = 28;
            this.chk_descenting.Text = "Descending Order";
            this.chk_descenting.UseVisualStyleBackColor = true;
            this.chk_descenting.CheckedChanged += new System.EventHandler(this.chk_descenting_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 10;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.Controls.Add(this.tb_ictype, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label5, 8, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_cdctype, 9, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_sensing, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_chy, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_chx, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 2, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(122, 58);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(867, 35);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // tb_ictype
            // 
            this.tb_ictype.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_ictype.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_ictype.Location = new System.Drawing.Point(89, 6);
            this.tb_ictype.Name = "tb_ictype";
            this.tb_ictype.ReadOnly = true;
            this.tb_ictype.Size = new System.Drawing.Size(80, 23);
            this.tb_ictype.TabIndex = 14;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(25, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 17);
            this.label1.TabIndex = 12;
            this.label1.Text = "IC Type:";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(691, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 17);
            this.label5.TabIndex = 10;
            this.label5.Text = "CDC Type:";
            // 
            // tb_cdctype
            // 
            this.tb_cdctype.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_cdctype.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_cdctype.Location = new System.Drawing.Point(777, 6);
            this.tb_cdctype.Name = "tb_cdctype";
            this.tb_cdctype.ReadOnly = true;
            this.tb_cdctype.Size = new System.Drawing.Size(87, 23);
            this.tb_cdctype.TabIndex = 11;
            // 
            // tb_sensing
            // 
            this.tb_sensing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_sensing.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_sensing.Location = new System.Drawing.Point(553, 6);
            this.tb_sensing.Name = "tb_sensing";
            this.tb_sensing.ReadOnly = true;
            this.tb_sensing.Size = new System.Drawing.Size(132, 23);
            this.tb_sensing.TabIndex = 9;
            // 
            // tb_chy
            // 
            this.tb_chy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_chy.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_chy.Location = new System.Drawing.Point(407, 6);
            this.tb_chy.Name = "tb_chy";
            this.tb_chy.ReadOnly = true;
            this.tb_chy.Size = new System.Drawing.Size(54, 23);
            this.tb_chy.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(488, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 17);
            this.label4.TabIndex = 8;
            this.label4.Text = "Sensing:";
            // 
            // tb_chx
            // 
            this.tb_chx.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_chx.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_chx.Location = new System.Drawing.Point(261, 6);
            this.tb_chx.Name = "tb_chx";
            this.tb_chx.ReadOnly = true;
            this.tb_chx.Size = new System.Drawing.Size(54, 23);
            this.tb_chx.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(323, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 17);
            this.label3.TabIndex = 7;
            this.label3.Text = "Channel Y:";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Century Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(176, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 17);
            this.label2.TabIndex = 6;
            this.label2.Text = "Channel X:";
            // 
            // chk_recursive
            // 
            this.chk_recursive.AutoSize = true;
            this.chk_recursive.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.chk_recursive.Location = new System.Drawing.Point(7, 8);
            this.chk_recursive.Name = "chk_recursive";
            this.chk_recursive.Size = new System.Drawing.Size(87, 21);
            this.chk_recursive.TabIndex = 7;
            this.chk_recursive.Text = "Recursive";
            this.chk_recursive.UseVisualStyleBackColor = true;
            this.chk_recursive.CheckedChanged += new System.EventHandler(this.chk_recursive_CheckedChanged);
            // 
            // btn_Import
            // 
            this.btn_Import.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.btn_Import.Image = global::LogAnalysis_Tool.Properties.Resources.Play;
            this.btn_Import.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_Import.Location = new System.Drawing.Point(2, 58);
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.Size = new System.Drawing.Size(114, 35);
            this.btn_Import.TabIndex = 6;
            this.btn_Import.Text = "  Import";
            this.btn_Import.UseVisualStyleBackColor = true;
            this.btn_Import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // text_DataPath
            // 
            this.text_DataPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.text_DataPath.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.text_DataPath.Location = new System.Drawing.Point(63, 32);
            this.text_DataPath.Name = "text_DataPath";
            this.text_DataPath.Size = new System.Drawing.Size(1177, 23);
            this.text_DataPath.TabIndex = 5;
            // 
            // btn_AddPath
            // 
            this.btn_AddPath.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.btn_AddPath.Image = ((System.Drawing.Image)(resources.GetObject("btn_AddPath.Image")));
            this.btn_AddPath.Location = new System.Drawing.Point(4, 31);
            this.btn_AddPath.Name = "btn_AddPath";
            this.btn_AddPath.Size = new System.Drawing.Size(53, 25);
            this.btn_AddPath.TabIndex = 4;
            this.btn_AddPath.UseVisualStyleBackColor = true;
            this.btn_AddPath.Click += new System.EventHandler(this.btn_AddPath_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabShowLog);
            this.tabControl1.Controls.Add(this.tab_DataAnalysis);
            this.tabControl1.Controls.Add(this.tab_2Dim);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1247, 480);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabShowLog
            // 
            this.tabShowLog.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tabShowLog.Controls.Add(this.splitContainer3);
            this.tabShowLog.Location = new System.Drawing.Point(4, 26);
            this.tabShowLog.Name = "tabShowLog";
            this.tabShowLog.Padding = new System.Windows.Forms.Padding(3);
            this.tabShowLog.Size = new System.Drawing.Size(1239, 450);
            this.tabShowLog.TabIndex = 0;
            this.tabShowLog.Text = "Show Log";
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(3, 3);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.Controls.Add(this.splitContainer4);
            this.splitContainer3.Panel2.Controls.Add(this.textBox_Content);
            this.splitContainer3.Size = new System.Drawing.Size(1233, 444);
            this.splitContainer3.SplitterDistance = 239;
            this.splitContainer3.TabIndex = 4;
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Location = new System.Drawing.Point(0, 0);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer4.Panel1.Controls.Add(this.listBox_Files);
            this.splitContainer4.Panel2.Controls.Add(this.panel_Wait);
            this.splitContainer4.Size = new System.Drawing.Size(239, 444);
            this.splitContainer4.SplitterDistance = 326;
            this.splitContainer4.TabIndex = 2;
            // 
            // listBox_Files
            // 
            this.listBox_Files.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.listBox_Files.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox_Files.FormattingEnabled = true;
            this.listBox_Files.HorizontalScrollbar = true;
            this.listBox_Files.ItemHeight = 17;
            this.listBox_Files.Location = new System.Drawing.Point(0, 0);
            this.listBox_Files.Name = "listBox_Files";
            this.listBox_Files.ScrollAlwaysVisible = true;
            this.listBox_Files.Size = new System.Drawing.Size(239, 326);
            this.listBox_Files.TabIndex = 1;
            this.listBox_Files.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox_Files_DrawItem);
            this.listBox_Files.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBox_Files_MouseDoubleClick);
            // 
            // panel_Wait
            // 
            this.panel_Wait.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Wait.Location = new System.Drawing.Point(0, 0);
            this.panel_Wait.Name = "panel_Wait";
            this.panel_Wait.Size = new System.Drawing.Size(239, 114);
            this.panel_Wait.TabIndex = 0;
            // 
            // textBox_Content
            // 
            this.textBox_Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_Content.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_Content.Location = new System.Drawing.Point(0, 0);
            this.textBox_Content.Name = "textBox_Content";
            this.textBox_Content.ReadOnly = true;
            this.textBox_Content.Size = new System.Drawing.Size(990, 444);
            this.textBox_Content.TabIndex = 2;
            this.textBox_Content.Text = "";
            this.textBox_Content.WordWrap = false;
            // 
            // tab_DataAnalysis
            // 
            this.tab_DataAnalysis.Location = new System.Drawing.Point(4, 26);
            this.tab_DataAnalysis.Name = "tab_DataAnalysis";
            this.tab_DataAnalysis.Padding = new System.Windows.Forms.Padding(3);
            this.tab_DataAnalysis.Size = new System.Drawing.Size(1239, 450);
            this.tab_DataAnalysis.TabIndex = 1;
            this.tab_DataAnalysis.Text = "Data Distribution";
            this.tab_DataAnalysis.UseVisualStyleBackColor = true;
            // 
            // tab_2Dim
            // 
            this.tab_2Dim.Location = new System.Drawing.Point(4, 26);
            this.tab_2Dim.Name = "tab_2Dim";
            this.tab_2Dim.Size = new System.Drawing.Size(1239, 450);
            this.tab_2Dim.TabIndex = 2;
            this.tab_2Dim.Text = "GridView";
            this.tab_2Dim.UseVisualStyleBackColor = true;
            // 
            // check_cdc
            // 
            this.check_cdc.AutoSize = true;
            this.check_cdc.Checked = true;
            this.check_cdc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.check_cdc.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.check_cdc.Location = new System.Drawing.Point(100, 8);
            this.check_cdc.Name = "check_cdc";
            this.check_cdc.Size = new System.Drawing.Size(62, 21);
            this.check_cdc.TabIndex = 30;
            this.check_cdc.Text = "*.cdc";
            this.check_cdc.UseVisualStyleBackColor = true;
            this.check_cdc.CheckedChanged += new System.EventHandler(this.check_cdc_CheckedChanged);
            // 
            // Cdc_StatisticsFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(1247, 609);
            this.Controls.Add(this.splitContainer1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "Cdc_StatisticsFm";
            this.Text = "Cdc_StatisticsFm";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.Comparison_group.ResumeLayout(false);
            this.Comparison_group.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabShowLog.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        public System.Windows.Forms.TabControl tabControl1;
        public System.Windows.Forms.TabPage tabShowLog;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Button btn_Import;
        public System.Windows.Forms.TextBox text_DataPath;
        private System.Windows.Forms.Button btn_AddPath;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.SplitContainer splitContainer4;
        public System.Windows.Forms.ListBox listBox_Files;
        private System.Windows.Forms.Panel panel_Wait;
        public System.Windows.Forms.RichTextBox textBox_Content;
        private System.Windows.Forms.CheckBox chk_recursive;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox tb_chx;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tb_chy;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_sensing;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tb_cdctype;
        private System.Windows.Forms.TextBox tb_ictype;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tab_DataAnalysis;
        private System.Windows.Forms.TabPage tab_2Dim;
        public System.Windows.Forms.CheckBox chk_descenting;
        private System.Windows.Forms.GroupBox Comparison_group;
        public System.Windows.Forms.RadioButton radio_byfile;
        public System.Windows.Forms.RadioButton radio_byframe;
        private System.Windows.Forms.CheckBox check_cdc;
    }
}
