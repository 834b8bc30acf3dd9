namespace ITS_Studio
{
    public partial class SensorTest_Setting : System.Windows.Forms.Form
    {
        private void InitializeComponentPart6()
        {

            // 
            // cb_SaveFrame
            // 
            cb_SaveFrame.Size = new System.Drawing.Size(78, 16);
            cb_SaveFrame.TabIndex = 16;
            cb_SaveFrame.Text = "Save Frame";
            cb_SaveFrame.UseVisualStyleBackColor = true;

            gB_ReportDir.Controls.Add(cbReportFile_1);
            gB_ReportDir.Controls.Add(cbReportFile_2);
            gB_ReportDir.Location = new System.Drawing.Point(6, 153);
            gB_ReportDir.Name = "gB_ReportDir";
            gB_ReportDir.Size = new System.Drawing.Size(537, 80);
            gB_ReportDir.TabIndex = 13;
            gB_ReportDir.TabStop = false;
            gB_ReportDir.Text = "Report Directory";
            // 
            // cbReportFile_1
            // 
            cbReportFile_1.AutoSize = true;
            cbReportFile_1.Location = new System.Drawing.Point(20, 21);
            cbReportFile_1.Name = "cbReportFile_1";
            cbReportFile_1.Size = new System.Drawing.Size(30, 16);
            cbReportFile_1.TabIndex = 16;
            cbReportFile_1.Text = "1";
            cbReportFile_1.UseVisualStyleBackColor = true;
            cbReportFile_1.CheckedChanged += new System.EventHandler(ReportFile_CheckedChanged);
            // 
            // cbReportFile_2
            // 
            cbReportFile_2.AutoSize = true;
            cbReportFile_2.Location = new System.Drawing.Point(20, 43);
            cbReportFile_2.Name = "cbReportFile_2";
            cbReportFile_2.Size = new System.Drawing.Size(30, 16);
            cbReportFile_2.TabIndex = 17;
            cbReportFile_2.Text = "2";
            cbReportFile_2.UseVisualStyleBackColor = true;
            cbReportFile_2.CheckedChanged += new System.EventHandler(ReportFile_CheckedChanged);
            // 
            // lb_Title
            // 
            lb_Title.Dock = System.Windows.Forms.DockStyle.Top;
            lb_Title.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            lb_Title.ForeColor = System.Drawing.SystemColors.HotTrack;
            lb_Title.Location = new System.Drawing.Point(3, 3);
            lb_Title.Name = "lb_Title";
            lb_Title.Size = new System.Drawing.Size(1206, 19);
            lb_Title.TabIndex = 10;
            lb_Title.Text = "● Report";
            // 
            // tpUniformityTest
            // 
            tpUniformityTest.BackColor = System.Drawing.Color.FromArgb(251, 245, 233);
            tpUniformityTest.Controls.Add(panel_Uniformity);
            tpUniformityTest.Location = new System.Drawing.Point(4, 22);
            tpUniformityTest.Name = "tpUniformityTest";
            tpUniformityTest.Padding = new System.Windows.Forms.Padding(3);
            tpUniformityTest.Size = new System.Drawing.Size(1214, 698);
            tpUniformityTest.TabIndex = 15;
            tpUniformityTest.Text = "Uniformity";
            // 
            // panel_Uniformity
            // 
            panel_Uniformity.AutoScroll = true;
            panel_Uniformity.AutoScrollMargin = new System.Drawing.Size(10, 10);
            panel_Uniformity.AutoScrollMinSize = new System.Drawing.Size(10, 10);
            panel_Uniformity.BackColor = System.Drawing.Color.Transparent;
            panel_Uniformity.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_Uniformity.Location = new System.Drawing.Point(3, 3);
            panel_Uniformity.Name = "panel_Uniformity";
            panel_Uniformity.Size = new System.Drawing.Size(1208, 692);
            panel_Uniformity.TabIndex = 0;
            // 
            // tpP2PTest
            // 
            tpP2PTest.BackColor = System.Drawing.Color.FromArgb(251, 245, 233);
            tpP2PTest.Controls.Add(tableLayoutPanel7);
            tpP2PTest.Location = new System.Drawing.Point(4, 22);
            tpP2PTest.Name = "tpP2PTest";
            tpP2PTest.Size = new System.Drawing.Size(1214, 698);
            tpP2PTest.TabIndex = 16;
            tpP2PTest.Text = "P2P_Test";
            // 
            // tableLayoutPanel7
            //
            tableLayoutPanel7.AutoScroll = true;
            tableLayoutPanel7.ColumnCount = 2;
            tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel7.Controls.Add(richTextBox_P2P_Hint, 1, 1);
            tableLayoutPanel7.Controls.Add(groupBox5, 0, 1);
            tableLayoutPanel7.Controls.Add(label12, 0, 0);
            tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel7.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel7.Name = "tableLayoutPanel7";
            tableLayoutPanel7.RowCount = 2;
            tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel7.Size = new System.Drawing.Size(1214, 698);
            tableLayoutPanel7.TabIndex = 1;
            // 
            // richTextBox_P2P_Hint
            // 
            richTextBox_P2P_Hint.BackColor = System.Drawing.Color.FromArgb(251, 245, 233);
            richTextBox_P2P_Hint.BorderStyle = System.Windows.Forms.BorderStyle.None;
            richTextBox_P2P_Hint.Dock = System.Windows.Forms.DockStyle.Fill;
            richTextBox_P2P_Hint.Font = new System.Drawing.Font("Cambria", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            richTextBox_P2P_Hint.Location = new System.Drawing.Point(709, 22);
            richTextBox_P2P_Hint.Name = "richTextBox_P2P_Hint";
            richTextBox_P2P_Hint.ReadOnly = true;
            richTextBox_P2P_Hint.Size = new System.Drawing.Size(502, 673);
            richTextBox_P2P_Hint.TabIndex = 10;
            richTextBox_P2P_Hint.Text = "";
            // 
            // groupBox5
            // 
            groupBox5.Controls.Add(dgv_P2PTest_SPEC);
            groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox5.Location = new System.Drawing.Point(3, 22);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new System.Drawing.Size(700, 673);
            groupBox5.TabIndex = 5;
            groupBox5.TabStop = false;
            groupBox5.Text = "SPEC";
            // 
            // dgv_P2PTest_SPEC
            // 
            dgv_P2PTest_SPEC.AllowUserToAddRows = false;
            dgv_P2PTest_SPEC.AllowUserToDeleteRows = false;
            dgv_P2PTest_SPEC.AllowUserToResizeColumns = false;
            dgv_P2PTest_SPEC.AllowUserToResizeRows = false;
            dgv_P2PTest_SPEC.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dgv_P2PTest_SPEC.BackgroundColor = System.Drawing.Color.FromArgb(251, 245, 233);
            dgv_P2PTest_SPEC.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv_P2PTest_SPEC.Dock = System.Windows.Forms.DockStyle.Fill;
            dgv_P2PTest_SPEC.Location = new System.Drawing.Point(3, 18);
            dgv_P2PTest_SPEC.Name = "dgv_P2PTest_SPEC";
            dgv_P2PTest_SPEC.RowHeadersVisible = false;
            dgv_P2PTest_SPEC.RowTemplate.Height = 24;
            dgv_P2PTest_SPEC.Size = new System.Drawing.Size(694, 652);
            dgv_P2PTest_SPEC.TabIndex = 0;
            dgv_P2PTest_SPEC.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(CellBeginEdit);
            dgv_P2PTest_SPEC.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(CellEndEdit);
            dgv_P2PTest_SPEC.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(SPEC_CellValueChanged);
            dgv_P2PTest_SPEC.MouseLeave += new System.EventHandler(DGV_MouseLeave);
            // 
            // label12
            // 
            tableLayoutPanel7.SetColumnSpan(label12, 2);
            label12.Dock = System.Windows.Forms.DockStyle.Top;
            label12.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            label12.ForeColor = System.Drawing.SystemColors.HotTrack;
            label12.Location = new System.Drawing.Point(3, 0);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(1208, 19);
            label12.TabIndex = 6;
            label12.Text = "● Data Section";
            // 
            // tpMicroOpen
            // 
            tpMicroOpen.BackColor = System.Drawing.Color.FromArgb(251, 245, 233);
            tpMicroOpen.Controls.Add(panel_MicroOpen);
            tpMicroOpen.Location = new System.Drawing.Point(4, 22);
            tpMicroOpen.Name = "tpMicroOpen";
            tpMicroOpen.Padding = new System.Windows.Forms.Padding(3);
            tpMicroOpen.Size = new System.Drawing.Size(1214, 698);
            tpMicroOpen.TabIndex = 17;
            tpMicroOpen.Text = "MicroOpen";
            // 
            // panel_MicroOpen
            // 
            panel_MicroOpen.AutoScroll = true;
            panel_MicroOpen.AutoScrollMargin = new System.Drawing.Size(10, 10);
            panel_MicroOpen.AutoScrollMinSize = new System.Drawing.Size(10, 10);
            panel_MicroOpen.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_MicroOpen.Location = new System.Drawing.Point(3, 3);
            panel_MicroOpen.Name = "panel_MicroOpen";
            panel_MicroOpen.Size = new System.Drawing.Size(1208, 692);
            panel_MicroOpen.TabIndex = 0;
            // 
            // tpGpio_Test
            // 
            tpGpio_Test.BackColor = System.Drawing.Color.FromArgb(251, 245, 233);
            tpGpio_Test.Controls.Add(tableLayoutPanel8);
            tpGpio_Test.Location = new System.Drawing.Point(4, 22);
            tpGpio_Test.Name = "tpGpio_Test";
            tpGpio_Test.Padding = new System.Windows.Forms.Padding(3);
            tpGpio_Test.Size = new System.Drawing.Size(1214, 698);
            tpGpio_Test.TabIndex = 18;
            tpGpio_Test.Text = "GPIO Test";
            // 
            // tableLayoutPanel8
            //
            tableLayoutPanel8.AutoScroll = true;
            tableLayoutPanel8.ColumnCount = 2;
            tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel8.Controls.Add(label15, 0, 0);
            tableLayoutPanel8.Controls.Add(groupBox17, 0, 1);
            tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel8.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanel8.Name = "tableLayoutPanel8";
            tableLayoutPanel8.RowCount = 4;
            tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel8.Size = new System.Drawing.Size(1208, 692);
            tableLayoutPanel8.TabIndex = 9;
            // 
            // label15
            // 
            tableLayoutPanel8.SetColumnSpan(label15, 2);
            label15.Dock = System.Windows.Forms.DockStyle.Top;
            label15.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            label15.ForeColor = System.Drawing.SystemColors.HotTrack;
            label15.Location = new System.Drawing.Point(3, 0);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(1202, 19);
            label15.TabIndex = 7;
            label15.Text = "● Data Section";
            // 
            // groupBox17
            // 
            tableLayoutPanel8.SetColumnSpan(groupBox17, 2);
            groupBox17.Controls.Add(this.pictureBox1);
            groupBox17.Controls.Add(this.GroupBox_SensorID);
            groupBox17.Controls.Add(this.GroupBox_Bridge);
            groupBox17.Controls.Add(this.groupBox_UART);
            groupBox17.Controls.Add(this.groupBox_PinID);
            groupBox17.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox17.Location = new System.Drawing.Point(3, 22);
            groupBox17.Name = "groupBox17";
            tableLayoutPanel8.SetRowSpan(groupBox17, 3);
            groupBox17.Size = new System.Drawing.Size(1202, 667);
            groupBox17.TabIndex = 3;
            groupBox17.TabStop = false;
            groupBox17.Text = "SPEC";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ITS_Studio.Properties.Resources.BridgePic1;
            this.pictureBox1.Location = new System.Drawing.Point(4, 467);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(517, 299);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            // 
            // GroupBox_SensorID
            // 
            this.GroupBox_SensorID.Controls.Add(this.txt_SensorID);
            this.GroupBox_SensorID.Controls.Add(this.uiLabel27);
            this.GroupBox_SensorID.Controls.Add(this.uiLabel26);
            this.GroupBox_SensorID.Controls.Add(this.txt_BitMask);
            this.GroupBox_SensorID.Controls.Add(this.chk_SensorID_Test);
            this.GroupBox_SensorID.Dock = System.Windows.Forms.DockStyle.Top;
            this.GroupBox_SensorID.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(245)))), ((int)(((byte)(233)))));
            this.GroupBox_SensorID.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(244)))));
            this.GroupBox_SensorID.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.GroupBox_SensorID.Location = new System.Drawing.Point(3, 330);
            this.GroupBox_SensorID.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.GroupBox_SensorID.MinimumSize = new System.Drawing.Size(1, 1);
            this.GroupBox_SensorID.Name = "GroupBox_SensorID";
            this.GroupBox_SensorID.Padding = new System.Windows.Forms.Padding(3, 32, 3, 3);
            this.GroupBox_SensorID.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.GroupBox_SensorID.Size = new System.Drawing.Size(1196, 133);
            this.GroupBox_SensorID.Style = Sunny.UI.UIStyle.Custom;
            this.GroupBox_SensorID.StyleCustomMode = true;
            this.GroupBox_SensorID.TabIndex = 12;
            this.GroupBox_SensorID.Text = "Sensor ID";
            this.GroupBox_SensorID.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.GroupBox_SensorID.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // txt_SensorID
            // 
            this.txt_SensorID.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_SensorID.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.txt_SensorID.Location = new System.Drawing.Point(94, 90);
            this.txt_SensorID.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txt_SensorID.MinimumSize = new System.Drawing.Size(1, 16);
            this.txt_SensorID.Name = "txt_SensorID";
            this.txt_SensorID.ShowText = false;
            this.txt_SensorID.Size = new System.Drawing.Size(57, 23);
            this.txt_SensorID.Style = Sunny.UI.UIStyle.Custom;
            this.txt_SensorID.TabIndex = 6;
            this.txt_SensorID.Text = "0x01";
            this.txt_SensorID.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txt_SensorID.Watermark = "";
            this.txt_SensorID.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel27
            // 
            this.uiLabel27.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel27.Location = new System.Drawing.Point(3, 90);
            this.uiLabel27.Name = "uiLabel27";
            this.uiLabel27.Size = new System.Drawing.Size(91, 23);
            this.uiLabel27.Style = Sunny.UI.UIStyle.Custom;
            this.uiLabel27.TabIndex = 5;
            this.uiLabel27.Text = "Sensor_ID:";
            this.uiLabel27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel27.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel26
            // 
            this.uiLabel26.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel26.Location = new System.Drawing.Point(3, 57);
            this.uiLabel26.Name = "uiLabel26";
            this.uiLabel26.Size = new System.Drawing.Size(91, 23);
            this.uiLabel26.Style = Sunny.UI.UIStyle.Custom;
            this.uiLabel26.TabIndex = 4;
            this.uiLabel26.Text = "Bit_Mask :";
            this.uiLabel26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel26.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // txt_BitMask
            // 
            this.txt_BitMask.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_BitMask.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.txt_BitMask.Location = new System.Drawing.Point(94, 57);
            this.txt_BitMask.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txt_BitMask.MinimumSize = new System.Drawing.Size(1, 16);
            this.txt_BitMask.Name = "txt_BitMask";
            this.txt_BitMask.ShowText = false;
            this.txt_BitMask.Size = new System.Drawing.Size(57, 23);
            this.txt_BitMask.Style = Sunny.UI.UIStyle.Custom;
            this.txt_BitMask.TabIndex = 3;
            this.txt_BitMask.Text = "0xFF";
            this.txt_BitMask.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txt_BitMask.Watermark = "";
            this.txt_BitMask.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // chk_SensorID_Test
            // 
            this.chk_SensorID_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_SensorID_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_SensorID_Test.Dock = System.Windows.Forms.DockStyle.Top;
            this.chk_SensorID_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.chk_SensorID_Test.Location = new System.Drawing.Point(3, 32);
            this.chk_SensorID_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_SensorID_Test.Name = "chk_SensorID_Test";
            this.chk_SensorID_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_SensorID_Test.Size = new System.Drawing.Size(1190, 25);
            this.chk_SensorID_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_SensorID_Test.StyleCustomMode = true;
            this.chk_SensorID_Test.TabIndex = 2;
            this.chk_SensorID_Test.Text = "Sensor ID Test";
            this.chk_SensorID_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // GroupBox_Bridge
            // 
            this.GroupBox_Bridge.Controls.Add(this.uiLabel20);
            this.GroupBox_Bridge.Controls.Add(this.CB_I2C_Reset_BridgePin);
            this.GroupBox_Bridge.Controls.Add(this.uiLabel19);
            this.GroupBox_Bridge.Controls.Add(this.CB_I2C_INT_BridgePin);
            this.GroupBox_Bridge.Controls.Add(this.CB_I2C_Reset);
            this.GroupBox_Bridge.Controls.Add(this.CB_I2C_INT);
            this.GroupBox_Bridge.Controls.Add(this.uiLabel18);
            this.GroupBox_Bridge.Controls.Add(this.uiLabel17);
            this.GroupBox_Bridge.Controls.Add(this.uiLabel15);
            this.GroupBox_Bridge.Controls.Add(this.uiLabel14);
            this.GroupBox_Bridge.Controls.Add(this.uiLabel16);
            this.GroupBox_Bridge.Controls.Add(this.CB_I2C_GPIO_1_BridgePin);
            this.GroupBox_Bridge.Controls.Add(this.CB_I2C_GPIO_0_BridgePin);
            this.GroupBox_Bridge.Controls.Add(this.CB_I2C_Touch_EN_BridgePin);
            this.GroupBox_Bridge.Controls.Add(this.uiLabel13);
            this.GroupBox_Bridge.Controls.Add(this.CB_I2C_GPIO_1);
            this.GroupBox_Bridge.Controls.Add(this.uiLabel12);
            this.GroupBox_Bridge.Controls.Add(this.CB_I2C_GPIO_0);
            this.GroupBox_Bridge.Controls.Add(this.uiLabel11);
            this.GroupBox_Bridge.Controls.Add(this.CB_I2C_Touch_EN);
            this.GroupBox_Bridge.Dock = System.Windows.Forms.DockStyle.Top;
            this.GroupBox_Bridge.FillColor = System.Drawing.Color.FromArgb(251, 245, 233);
            this.GroupBox_Bridge.FillColor2 = System.Drawing.Color.FromArgb(242, 242, 244);
            this.GroupBox_Bridge.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.GroupBox_Bridge.Location = new System.Drawing.Point(3, 138);
            this.GroupBox_Bridge.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.GroupBox_Bridge.MinimumSize = new System.Drawing.Size(1, 1);
            this.GroupBox_Bridge.Name = "GroupBox_Bridge";
            this.GroupBox_Bridge.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            this.GroupBox_Bridge.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.GroupBox_Bridge.Size = new System.Drawing.Size(1196, 192);
            this.GroupBox_Bridge.Style = Sunny.UI.UIStyle.Custom;
            this.GroupBox_Bridge.StyleCustomMode = true;
            this.GroupBox_Bridge.TabIndex = 4;
            this.GroupBox_Bridge.Text = "Bridge";
            this.GroupBox_Bridge.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.GroupBox_Bridge.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel20
            // 
            this.uiLabel20.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.uiLabel20.Location = new System.Drawing.Point(277, 165);
            this.uiLabel20.Name = "uiLabel20";
            this.uiLabel20.Size = new System.Drawing.Size(47, 17);
            this.uiLabel20.Style = Sunny.UI.UIStyle.Custom;
            this.uiLabel20.TabIndex = 21;
            this.uiLabel20.Text = "Bridge";
            this.uiLabel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel20.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // CB_I2C_Reset_BridgePin
            // 
            this.CB_I2C_Reset_BridgePin.DataSource = null;
            this.CB_I2C_Reset_BridgePin.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
            this.CB_I2C_Reset_BridgePin.FillColor = System.Drawing.Color.White;
            this.CB_I2C_Reset_BridgePin.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_Reset_BridgePin.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.CB_I2C_Reset_BridgePin.ItemHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.CB_I2C_Reset_BridgePin.ItemRectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_Reset_BridgePin.ItemSelectBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_Reset_BridgePin.ItemSelectForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_Reset_BridgePin.Location = new System.Drawing.Point(331, 164);
            this.CB_I2C_Reset_BridgePin.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.CB_I2C_Reset_BridgePin.MinimumSize = new System.Drawing.Size(63, 0);
            this.CB_I2C_Reset_BridgePin.Name = "CB_I2C_Reset_BridgePin";
            this.CB_I2C_Reset_BridgePin.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.CB_I2C_Reset_BridgePin.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_Reset_BridgePin.Size = new System.Drawing.Size(112, 23);
            this.CB_I2C_Reset_BridgePin.Style = Sunny.UI.UIStyle.Gray;
            this.CB_I2C_Reset_BridgePin.StyleCustomMode = true;
            this.CB_I2C_Reset_BridgePin.TabIndex = 20;
            this.CB_I2C_Reset_BridgePin.Tag = "";
            this.CB_I2C_Reset_BridgePin.TagString = "";
            this.CB_I2C_Reset_BridgePin.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.CB_I2C_Reset_BridgePin.Watermark = "";
            this.CB_I2C_Reset_BridgePin.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.CB_I2C_Reset_BridgePin.SelectedValueChanged += new System.EventHandler(this.CB_SelectedValueChanged);
            // 
            // uiLabel19
            // 
            this.uiLabel19.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.uiLabel19.Location = new System.Drawing.Point(277, 132);
            this.uiLabel19.Name = "uiLabel19";
            this.uiLabel19.Size = new System.Drawing.Size(47, 17);
            this.uiLabel19.Style = Sunny.UI.UIStyle.Custom;
            this.uiLabel19.TabIndex = 19;
            this.uiLabel19.Text = "Bridge";
            this.uiLabel19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel19.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // CB_I2C_INT_BridgePin
            // 
            this.CB_I2C_INT_BridgePin.DataSource = null;
            this.CB_I2C_INT_BridgePin.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
            this.CB_I2C_INT_BridgePin.FillColor = System.Drawing.Color.White;
            this.CB_I2C_INT_BridgePin.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_INT_BridgePin.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.CB_I2C_INT_BridgePin.ItemHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.CB_I2C_INT_BridgePin.ItemRectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_INT_BridgePin.ItemSelectBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_INT_BridgePin.ItemSelectForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_INT_BridgePin.Location = new System.Drawing.Point(331, 131);
            this.CB_I2C_INT_BridgePin.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.CB_I2C_INT_BridgePin.MinimumSize = new System.Drawing.Size(63, 0);
            this.CB_I2C_INT_BridgePin.Name = "CB_I2C_INT_BridgePin";
            this.CB_I2C_INT_BridgePin.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.CB_I2C_INT_BridgePin.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_INT_BridgePin.Size = new System.Drawing.Size(112, 23);
            this.CB_I2C_INT_BridgePin.Style = Sunny.UI.UIStyle.Gray;
            this.CB_I2C_INT_BridgePin.StyleCustomMode = true;
            this.CB_I2C_INT_BridgePin.TabIndex = 18;
            this.CB_I2C_INT_BridgePin.Tag = "";
            this.CB_I2C_INT_BridgePin.TagString = "";
            this.CB_I2C_INT_BridgePin.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.CB_I2C_INT_BridgePin.Watermark = "";
            this.CB_I2C_INT_BridgePin.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.CB_I2C_INT_BridgePin.SelectedValueChanged += new System.EventHandler(this.CB_SelectedValueChanged);
            // 
            // CB_I2C_Reset
            // 
            this.CB_I2C_Reset.DataSource = null;
            this.CB_I2C_Reset.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
            this.CB_I2C_Reset.FillColor = System.Drawing.Color.White;
            this.CB_I2C_Reset.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_Reset.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.CB_I2C_Reset.ItemHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.CB_I2C_Reset.ItemRectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_Reset.ItemSelectBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_Reset.ItemSelectForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_Reset.Location = new System.Drawing.Point(111, 164);
            this.CB_I2C_Reset.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.CB_I2C_Reset.MinimumSize = new System.Drawing.Size(63, 0);
            this.CB_I2C_Reset.Name = "CB_I2C_Reset";
            this.CB_I2C_Reset.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.CB_I2C_Reset.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_Reset.Size = new System.Drawing.Size(112, 23);
            this.CB_I2C_Reset.Style = Sunny.UI.UIStyle.Gray;
            this.CB_I2C_Reset.StyleCustomMode = true;
            this.CB_I2C_Reset.TabIndex = 17;
            this.CB_I2C_Reset.Tag = "";
            this.CB_I2C_Reset.TagString = "";
            this.CB_I2C_Reset.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.CB_I2C_Reset.Watermark = "";
            this.CB_I2C_Reset.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.CB_I2C_Reset.SelectedValueChanged += new System.EventHandler(this.CB_SelectedValueChanged);
            // 
            // CB_I2C_INT
            // 
            this.CB_I2C_INT.DataSource = null;
            this.CB_I2C_INT.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
            this.CB_I2C_INT.FillColor = System.Drawing.Color.White;
            this.CB_I2C_INT.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_INT.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.CB_I2C_INT.ItemHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.CB_I2C_INT.ItemRectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_INT.ItemSelectBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_INT.ItemSelectForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_INT.Location = new System.Drawing.Point(111, 131);
            this.CB_I2C_INT.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.CB_I2C_INT.MinimumSize = new System.Drawing.Size(63, 0);
            this.CB_I2C_INT.Name = "CB_I2C_INT";
            this.CB_I2C_INT.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.CB_I2C_INT.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_INT.Size = new System.Drawing.Size(112, 23);
            this.CB_I2C_INT.Style = Sunny.UI.UIStyle.Gray;
            this.CB_I2C_INT.StyleCustomMode = true;
            this.CB_I2C_INT.TabIndex = 16;
            this.CB_I2C_INT.Tag = "";
            this.CB_I2C_INT.TagString = "";
            this.CB_I2C_INT.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.CB_I2C_INT.Watermark = "";
            this.CB_I2C_INT.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.CB_I2C_INT.SelectedValueChanged += new System.EventHandler(this.CB_SelectedValueChanged);
            // 
            // uiLabel18
            // 
            this.uiLabel18.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.uiLabel18.Location = new System.Drawing.Point(4, 162);
            this.uiLabel18.Name = "uiLabel18";
            this.uiLabel18.Size = new System.Drawing.Size(100, 23);
            this.uiLabel18.Style = Sunny.UI.UIStyle.Custom;
            this.uiLabel18.TabIndex = 15;
            this.uiLabel18.Text = "I2C_Reset_Pin";
            this.uiLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel18.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel17
            // 
            this.uiLabel17.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.uiLabel17.Location = new System.Drawing.Point(4, 129);
            this.uiLabel17.Name = "uiLabel17";
            this.uiLabel17.Size = new System.Drawing.Size(100, 23);
            this.uiLabel17.Style = Sunny.UI.UIStyle.Custom;
            this.uiLabel17.TabIndex = 14;
            this.uiLabel17.Text = "I2C_INT_Pin";
            this.uiLabel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel17.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel15
            // 
            this.uiLabel15.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.uiLabel15.Location = new System.Drawing.Point(277, 101);
            this.uiLabel15.Name = "uiLabel15";
            this.uiLabel15.Size = new System.Drawing.Size(47, 17);
            this.uiLabel15.Style = Sunny.UI.UIStyle.Custom;
            this.uiLabel15.TabIndex = 11;
            this.uiLabel15.Text = "Bridge";
            this.uiLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel15.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel14
            // 
            this.uiLabel14.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.uiLabel14.Location = new System.Drawing.Point(277, 68);
            this.uiLabel14.Name = "uiLabel14";
            this.uiLabel14.Size = new System.Drawing.Size(47, 17);
            this.uiLabel14.Style = Sunny.UI.UIStyle.Custom;
            this.uiLabel14.TabIndex = 10;
            this.uiLabel14.Text = "Bridge";
            this.uiLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel14.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel16
            // 
            this.uiLabel16.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.uiLabel16.Location = new System.Drawing.Point(277, 35);
            this.uiLabel16.Name = "uiLabel16";
            this.uiLabel16.Size = new System.Drawing.Size(47, 17);
            this.uiLabel16.Style = Sunny.UI.UIStyle.Custom;
            this.uiLabel16.TabIndex = 9;
            this.uiLabel16.Text = "Bridge";
            this.uiLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel16.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // CB_I2C_GPIO_1_BridgePin
            // 
            this.CB_I2C_GPIO_1_BridgePin.DataSource = null;
            this.CB_I2C_GPIO_1_BridgePin.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
            this.CB_I2C_GPIO_1_BridgePin.FillColor = System.Drawing.Color.White;
            this.CB_I2C_GPIO_1_BridgePin.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_GPIO_1_BridgePin.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.CB_I2C_GPIO_1_BridgePin.ItemHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.CB_I2C_GPIO_1_BridgePin.ItemRectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_GPIO_1_BridgePin.ItemSelectBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_GPIO_1_BridgePin.ItemSelectForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_GPIO_1_BridgePin.Location = new System.Drawing.Point(331, 98);
            this.CB_I2C_GPIO_1_BridgePin.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.CB_I2C_GPIO_1_BridgePin.MinimumSize = new System.Drawing.Size(63, 0);
            this.CB_I2C_GPIO_1_BridgePin.Name = "CB_I2C_GPIO_1_BridgePin";
            this.CB_I2C_GPIO_1_BridgePin.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.CB_I2C_GPIO_1_BridgePin.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_GPIO_1_BridgePin.Size = new System.Drawing.Size(112, 23);
            this.CB_I2C_GPIO_1_BridgePin.Style = Sunny.UI.UIStyle.Gray;
            this.CB_I2C_GPIO_1_BridgePin.StyleCustomMode = true;
            this.CB_I2C_GPIO_1_BridgePin.TabIndex = 8;
            this.CB_I2C_GPIO_1_BridgePin.Tag = "";
            this.CB_I2C_GPIO_1_BridgePin.TagString = "";
            this.CB_I2C_GPIO_1_BridgePin.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.CB_I2C_GPIO_1_BridgePin.Watermark = "";
            this.CB_I2C_GPIO_1_BridgePin.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.CB_I2C_GPIO_1_BridgePin.SelectedValueChanged += new System.EventHandler(this.CB_SelectedValueChanged);
            // 
            // CB_I2C_GPIO_0_BridgePin
            // 
            this.CB_I2C_GPIO_0_BridgePin.DataSource = null;
            this.CB_I2C_GPIO_0_BridgePin.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
            this.CB_I2C_GPIO_0_BridgePin.FillColor = System.Drawing.Color.White;
            this.CB_I2C_GPIO_0_BridgePin.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_GPIO_0_BridgePin.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.CB_I2C_GPIO_0_BridgePin.ItemHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.CB_I2C_GPIO_0_BridgePin.ItemRectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_GPIO_0_BridgePin.ItemSelectBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_GPIO_0_BridgePin.ItemSelectForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_GPIO_0_BridgePin.Location = new System.Drawing.Point(331, 65);
            this.CB_I2C_GPIO_0_BridgePin.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.CB_I2C_GPIO_0_BridgePin.MinimumSize = new System.Drawing.Size(63, 0);
            this.CB_I2C_GPIO_0_BridgePin.Name = "CB_I2C_GPIO_0_BridgePin";
            this.CB_I2C_GPIO_0_BridgePin.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.CB_I2C_GPIO_0_BridgePin.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_GPIO_0_BridgePin.Size = new System.Drawing.Size(112, 23);
            this.CB_I2C_GPIO_0_BridgePin.Style = Sunny.UI.UIStyle.Gray;
            this.CB_I2C_GPIO_0_BridgePin.StyleCustomMode = true;
            this.CB_I2C_GPIO_0_BridgePin.TabIndex = 7;
            this.CB_I2C_GPIO_0_BridgePin.Tag = "";
            this.CB_I2C_GPIO_0_BridgePin.TagString = "";
            this.CB_I2C_GPIO_0_BridgePin.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.CB_I2C_GPIO_0_BridgePin.Watermark = "";
            this.CB_I2C_GPIO_0_BridgePin.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.CB_I2C_GPIO_0_BridgePin.SelectedValueChanged += new System.EventHandler(this.CB_SelectedValueChanged);
            // 
            // CB_I2C_Touch_EN_BridgePin
            // 
            this.CB_I2C_Touch_EN_BridgePin.DataSource = null;
            this.CB_I2C_Touch_EN_BridgePin.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
            this.CB_I2C_Touch_EN_BridgePin.FillColor = System.Drawing.Color.White;
            this.CB_I2C_Touch_EN_BridgePin.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_Touch_EN_BridgePin.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.CB_I2C_Touch_EN_BridgePin.ItemHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.CB_I2C_Touch_EN_BridgePin.ItemRectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_Touch_EN_BridgePin.ItemSelectBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_Touch_EN_BridgePin.ItemSelectForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_Touch_EN_BridgePin.Location = new System.Drawing.Point(331, 32);
            this.CB_I2C_Touch_EN_BridgePin.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.CB_I2C_Touch_EN_BridgePin.MinimumSize = new System.Drawing.Size(63, 0);
            this.CB_I2C_Touch_EN_BridgePin.Name = "CB_I2C_Touch_EN_BridgePin";
            this.CB_I2C_Touch_EN_BridgePin.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.CB_I2C_Touch_EN_BridgePin.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_Touch_EN_BridgePin.Size = new System.Drawing.Size(112, 23);
            this.CB_I2C_Touch_EN_BridgePin.Style = Sunny.UI.UIStyle.Gray;
            this.CB_I2C_Touch_EN_BridgePin.StyleCustomMode = true;
            this.CB_I2C_Touch_EN_BridgePin.TabIndex = 6;
            this.CB_I2C_Touch_EN_BridgePin.Tag = "";
            this.CB_I2C_Touch_EN_BridgePin.TagString = "";
            this.CB_I2C_Touch_EN_BridgePin.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.CB_I2C_Touch_EN_BridgePin.Watermark = "";
            this.CB_I2C_Touch_EN_BridgePin.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.CB_I2C_Touch_EN_BridgePin.SelectedValueChanged += new System.EventHandler(this.CB_SelectedValueChanged);
            // 
            // uiLabel13
            // 
            this.uiLabel13.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.uiLabel13.Location = new System.Drawing.Point(4, 98);
            this.uiLabel13.Name = "uiLabel13";
            this.uiLabel13.Size = new System.Drawing.Size(100, 23);
            this.uiLabel13.Style = Sunny.UI.UIStyle.Custom;
            this.uiLabel13.TabIndex = 5;
            this.uiLabel13.Text = "I2C_GPIO_1";
            this.uiLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel13.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // CB_I2C_GPIO_1
            // 
            this.CB_I2C_GPIO_1.DataSource = null;
            this.CB_I2C_GPIO_1.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
            this.CB_I2C_GPIO_1.FillColor = System.Drawing.Color.White;
            this.CB_I2C_GPIO_1.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_GPIO_1.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.CB_I2C_GPIO_1.ItemHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.CB_I2C_GPIO_1.ItemRectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_GPIO_1.ItemSelectBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_GPIO_1.ItemSelectForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_GPIO_1.Location = new System.Drawing.Point(111, 98);
            this.CB_I2C_GPIO_1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.CB_I2C_GPIO_1.MinimumSize = new System.Drawing.Size(63, 0);
            this.CB_I2C_GPIO_1.Name = "CB_I2C_GPIO_1";
            this.CB_I2C_GPIO_1.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.CB_I2C_GPIO_1.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_GPIO_1.Size = new System.Drawing.Size(112, 23);
            this.CB_I2C_GPIO_1.Style = Sunny.UI.UIStyle.Gray;
            this.CB_I2C_GPIO_1.StyleCustomMode = true;
            this.CB_I2C_GPIO_1.TabIndex = 4;
            this.CB_I2C_GPIO_1.Tag = "";
            this.CB_I2C_GPIO_1.TagString = "";
            this.CB_I2C_GPIO_1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.CB_I2C_GPIO_1.Watermark = "";
            this.CB_I2C_GPIO_1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.CB_I2C_GPIO_1.SelectedValueChanged += new System.EventHandler(this.CB_SelectedValueChanged);
            // 
            // uiLabel12
            // 
            this.uiLabel12.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.uiLabel12.Location = new System.Drawing.Point(4, 65);
            this.uiLabel12.Name = "uiLabel12";
            this.uiLabel12.Size = new System.Drawing.Size(100, 23);
            this.uiLabel12.Style = Sunny.UI.UIStyle.Custom;
            this.uiLabel12.TabIndex = 3;
            this.uiLabel12.Text = "I2C_GPIO_0";
            this.uiLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel12.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // CB_I2C_GPIO_0
            // 
            this.CB_I2C_GPIO_0.DataSource = null;
            this.CB_I2C_GPIO_0.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
            this.CB_I2C_GPIO_0.FillColor = System.Drawing.Color.White;
            this.CB_I2C_GPIO_0.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_GPIO_0.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.CB_I2C_GPIO_0.ItemHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.CB_I2C_GPIO_0.ItemRectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_GPIO_0.ItemSelectBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_GPIO_0.ItemSelectForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_GPIO_0.Location = new System.Drawing.Point(111, 65);
            this.CB_I2C_GPIO_0.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.CB_I2C_GPIO_0.MinimumSize = new System.Drawing.Size(63, 0);
            this.CB_I2C_GPIO_0.Name = "CB_I2C_GPIO_0";
            this.CB_I2C_GPIO_0.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.CB_I2C_GPIO_0.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_GPIO_0.Size = new System.Drawing.Size(112, 23);
            this.CB_I2C_GPIO_0.Style = Sunny.UI.UIStyle.Gray;
            this.CB_I2C_GPIO_0.StyleCustomMode = true;
            this.CB_I2C_GPIO_0.TabIndex = 2;
            this.CB_I2C_GPIO_0.Tag = "";
            this.CB_I2C_GPIO_0.TagString = "";
            this.CB_I2C_GPIO_0.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.CB_I2C_GPIO_0.Watermark = "";
            this.CB_I2C_GPIO_0.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.CB_I2C_GPIO_0.SelectedValueChanged += new System.EventHandler(this.CB_SelectedValueChanged);
            // 
            // uiLabel11
            // 
            this.uiLabel11.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.uiLabel11.Location = new System.Drawing.Point(4, 32);
            this.uiLabel11.Name = "uiLabel11";
            this.uiLabel11.Size = new System.Drawing.Size(100, 23);
            this.uiLabel11.Style = Sunny.UI.UIStyle.Custom;
            this.uiLabel11.TabIndex = 1;
            this.uiLabel11.Text = "I2C_Touch_EN";
            this.uiLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel11.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // CB_I2C_Touch_EN
            // 
            this.CB_I2C_Touch_EN.DataSource = null;
            this.CB_I2C_Touch_EN.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
            this.CB_I2C_Touch_EN.FillColor = System.Drawing.Color.White;
            this.CB_I2C_Touch_EN.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_Touch_EN.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.CB_I2C_Touch_EN.ItemHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.CB_I2C_Touch_EN.ItemRectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_Touch_EN.ItemSelectBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_Touch_EN.ItemSelectForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.CB_I2C_Touch_EN.Location = new System.Drawing.Point(111, 32);
            this.CB_I2C_Touch_EN.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.CB_I2C_Touch_EN.MinimumSize = new System.Drawing.Size(63, 0);
            this.CB_I2C_Touch_EN.Name = "CB_I2C_Touch_EN";
            this.CB_I2C_Touch_EN.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.CB_I2C_Touch_EN.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.CB_I2C_Touch_EN.Size = new System.Drawing.Size(112, 23);
            this.CB_I2C_Touch_EN.Style = Sunny.UI.UIStyle.Gray;
            this.CB_I2C_Touch_EN.StyleCustomMode = true;
            this.CB_I2C_Touch_EN.TabIndex = 0;
            this.CB_I2C_Touch_EN.Tag = "";
            this.CB_I2C_Touch_EN.TagString = "";
            this.CB_I2C_Touch_EN.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.CB_I2C_Touch_EN.Watermark = "";
            this.CB_I2C_Touch_EN.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.CB_I2C_Touch_EN.SelectedValueChanged += new System.EventHandler(this.CB_SelectedValueChanged);
            // 
            // groupBox_UART
            // 
            this.groupBox_UART.Controls.Add(this.chk_UART_Test);
            this.groupBox_UART.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_UART.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(245)))), ((int)(((byte)(233)))));
            this.groupBox_UART.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(244)))));
            this.groupBox_UART.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.groupBox_UART.Location = new System.Drawing.Point(3, 78);
            this.groupBox_UART.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox_UART.MinimumSize = new System.Drawing.Size(1, 1);
            this.groupBox_UART.Name = "groupBox_UART";
            this.groupBox_UART.Padding = new System.Windows.Forms.Padding(3, 32, 3, 3);
            this.groupBox_UART.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.groupBox_UART.Size = new System.Drawing.Size(1196, 60);
        }
    }
}
