/*
 * Sets layout and styling for the Power_Test and FW_Fixed tab controls.
 */
using System;
using System.Windows.Forms;

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        /// <summary>
        /// Every checkbox set up here shares one CheckedChanged handler.
        /// </summary>
        private void InitializeComponentPart7()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorTest_Setting));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.groupBox_UART.Style = Sunny.UI.UIStyle.Custom;
            this.groupBox_UART.StyleCustomMode = true;
            this.groupBox_UART.TabIndex = 6;
            this.groupBox_UART.Text = "Interface";
            this.groupBox_UART.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.groupBox_UART.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // chk_UART_Test
            // 
            this.chk_UART_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_UART_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_UART_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_UART_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F);
            this.chk_UART_Test.Location = new System.Drawing.Point(3, 32);
            this.chk_UART_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_UART_Test.Name = "chk_UART_Test";
            this.chk_UART_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_UART_Test.Size = new System.Drawing.Size(113, 25);
            this.chk_UART_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_UART_Test.StyleCustomMode = true;
            this.chk_UART_Test.TabIndex = 2;
            this.chk_UART_Test.Text = "UART Test";
            this.chk_UART_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_UART_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // groupBox_PinID
            // 
            this.groupBox_PinID.Controls.Add(this.chk_ID_Pin1_Test);
            this.groupBox_PinID.Controls.Add(this.chk_ID_Pin2_Test);
            this.groupBox_PinID.Controls.Add(this.chk_ID_Pin3_Test);
            this.groupBox_PinID.Controls.Add(this.chk_ID_Pin4_Test);
            this.groupBox_PinID.Controls.Add(this.chk_ID_Pin5_Test);
            this.groupBox_PinID.Controls.Add(this.chk_ID_Pin6_Test);
            this.groupBox_PinID.Controls.Add(this.chk_ID_Pin7_Test);
            this.groupBox_PinID.Controls.Add(this.chk_ID_Pin8_Test);
            this.groupBox_PinID.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_PinID.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(245)))), ((int)(((byte)(233)))));
            this.groupBox_PinID.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(244)))));
            this.groupBox_PinID.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.groupBox_PinID.Location = new System.Drawing.Point(3, 18);
            this.groupBox_PinID.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox_PinID.MinimumSize = new System.Drawing.Size(1, 1);
            this.groupBox_PinID.Name = "groupBox_PinID";
            this.groupBox_PinID.Padding = new System.Windows.Forms.Padding(3, 32, 3, 3);
            this.groupBox_PinID.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.groupBox_PinID.Size = new System.Drawing.Size(1196, 60);
            this.groupBox_PinID.Style = Sunny.UI.UIStyle.Custom;
            this.groupBox_PinID.StyleCustomMode = true;
            this.groupBox_PinID.TabIndex = 8;
            this.groupBox_PinID.Text = "GPIO PIN-ID";
            this.groupBox_PinID.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.groupBox_PinID.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // chk_ID_Pin1_Test
            // 
            this.chk_ID_Pin1_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_ID_Pin1_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_ID_Pin1_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_ID_Pin1_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chk_ID_Pin1_Test.Location = new System.Drawing.Point(656, 32);
            this.chk_ID_Pin1_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_ID_Pin1_Test.Name = "chk_ID_Pin_00";
            this.chk_ID_Pin1_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_ID_Pin1_Test.Size = new System.Drawing.Size(91, 25);
            this.chk_ID_Pin1_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_ID_Pin1_Test.StyleCustomMode = true;
            this.chk_ID_Pin1_Test.TabIndex = 9;
            this.chk_ID_Pin1_Test.Text = "ID Pin 1";
            this.chk_ID_Pin1_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_ID_Pin1_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // chk_ID_Pin2_Test
            // 
            this.chk_ID_Pin2_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_ID_Pin2_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_ID_Pin2_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_ID_Pin2_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chk_ID_Pin2_Test.Location = new System.Drawing.Point(561, 32);
            this.chk_ID_Pin2_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_ID_Pin2_Test.Name = "chk_ID_Pin_01";
            this.chk_ID_Pin2_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_ID_Pin2_Test.Size = new System.Drawing.Size(95, 25);
            this.chk_ID_Pin2_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_ID_Pin2_Test.StyleCustomMode = true;
            this.chk_ID_Pin2_Test.TabIndex = 8;
            this.chk_ID_Pin2_Test.Text = "ID Pin 2";
            this.chk_ID_Pin2_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_ID_Pin2_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // chk_ID_Pin3_Test
            // 
            this.chk_ID_Pin3_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_ID_Pin3_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_ID_Pin3_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_ID_Pin3_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chk_ID_Pin3_Test.Location = new System.Drawing.Point(470, 32);
            this.chk_ID_Pin3_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_ID_Pin3_Test.Name = "chk_ID_Pin_02";
            this.chk_ID_Pin3_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_ID_Pin3_Test.Size = new System.Drawing.Size(91, 25);
            this.chk_ID_Pin3_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_ID_Pin3_Test.StyleCustomMode = true;
            this.chk_ID_Pin3_Test.TabIndex = 7;
            this.chk_ID_Pin3_Test.Text = "ID Pin 3";
            this.chk_ID_Pin3_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_ID_Pin3_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // chk_ID_Pin4_Test
            // 
            this.chk_ID_Pin4_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_ID_Pin4_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_ID_Pin4_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_ID_Pin4_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chk_ID_Pin4_Test.Location = new System.Drawing.Point(375, 32);
            this.chk_ID_Pin4_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_ID_Pin4_Test.Name = "chk_ID_Pin_03";
            this.chk_ID_Pin4_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_ID_Pin4_Test.Size = new System.Drawing.Size(95, 25);
            this.chk_ID_Pin4_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_ID_Pin4_Test.StyleCustomMode = true;
            this.chk_ID_Pin4_Test.TabIndex = 6;
            this.chk_ID_Pin4_Test.Text = "ID Pin 4";
            this.chk_ID_Pin4_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_ID_Pin4_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // chk_ID_Pin5_Test
            // 
            this.chk_ID_Pin5_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_ID_Pin5_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_ID_Pin5_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_ID_Pin5_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chk_ID_Pin5_Test.Location = new System.Drawing.Point(284, 32);
            this.chk_ID_Pin5_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_ID_Pin5_Test.Name = "chk_ID_Pin_04";
            this.chk_ID_Pin5_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_ID_Pin5_Test.Size = new System.Drawing.Size(91, 25);
            this.chk_ID_Pin5_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_ID_Pin5_Test.StyleCustomMode = true;
            this.chk_ID_Pin5_Test.TabIndex = 5;
            this.chk_ID_Pin5_Test.Text = "ID Pin 5";
            this.chk_ID_Pin5_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_ID_Pin5_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // chk_ID_Pin6_Test
            // 
            this.chk_ID_Pin6_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_ID_Pin6_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_ID_Pin6_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_ID_Pin6_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chk_ID_Pin6_Test.Location = new System.Drawing.Point(189, 32);
            this.chk_ID_Pin6_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_ID_Pin6_Test.Name = "chk_ID_Pin_05";
            this.chk_ID_Pin6_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_ID_Pin6_Test.Size = new System.Drawing.Size(95, 25);
            this.chk_ID_Pin6_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_ID_Pin6_Test.StyleCustomMode = true;
            this.chk_ID_Pin6_Test.TabIndex = 4;
            this.chk_ID_Pin6_Test.Text = "ID Pin 6";
            this.chk_ID_Pin6_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_ID_Pin6_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // chk_ID_Pin7_Test
            // 
            this.chk_ID_Pin7_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_ID_Pin7_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_ID_Pin7_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_ID_Pin7_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chk_ID_Pin7_Test.Location = new System.Drawing.Point(98, 32);
            this.chk_ID_Pin7_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_ID_Pin7_Test.Name = "chk_ID_Pin_06";
            this.chk_ID_Pin7_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_ID_Pin7_Test.Size = new System.Drawing.Size(91, 25);
            this.chk_ID_Pin7_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_ID_Pin7_Test.StyleCustomMode = true;
            this.chk_ID_Pin7_Test.TabIndex = 3;
            this.chk_ID_Pin7_Test.Text = "ID Pin 7";
            this.chk_ID_Pin7_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_ID_Pin7_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // chk_ID_Pin8_Test
            // 
            this.chk_ID_Pin8_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_ID_Pin8_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_ID_Pin8_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_ID_Pin8_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chk_ID_Pin8_Test.Location = new System.Drawing.Point(3, 32);
            this.chk_ID_Pin8_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_ID_Pin8_Test.Name = "chk_ID_Pin_07";
            this.chk_ID_Pin8_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_ID_Pin8_Test.Size = new System.Drawing.Size(95, 25);
            this.chk_ID_Pin8_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_ID_Pin8_Test.StyleCustomMode = true;
            this.chk_ID_Pin8_Test.TabIndex = 2;
            this.chk_ID_Pin8_Test.Text = "ID Pin 8";
            this.chk_ID_Pin8_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_ID_Pin8_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // tpPower_Test
            // 
            this.tpPower_Test.BackColor = System.Drawing.Color.FromArgb(251, 245, 233);
            this.tpPower_Test.Controls.Add(this.tableLayoutPanel12);
            this.tpPower_Test.Location = new System.Drawing.Point(4, 22);
            this.tpPower_Test.Name = "tpPower_Test";
            this.tpPower_Test.Size = new System.Drawing.Size(1214, 698);
            this.tpPower_Test.TabIndex = 19;
            this.tpPower_Test.Text = "Power_Test";
            // 
            // tableLayoutPanel12
            // 
            this.tableLayoutPanel12.AutoScroll = true;
            this.tableLayoutPanel12.ColumnCount = 2;
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel12.Controls.Add(this.label19, 0, 0);
            this.tableLayoutPanel12.Controls.Add(this.groupBox11, 0, 1);
            this.tableLayoutPanel12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel12.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.RowCount = 4;
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel12.Size = new System.Drawing.Size(1214, 698);
            this.tableLayoutPanel12.TabIndex = 10;
            // 
            // label19
            // 
            this.tableLayoutPanel12.SetColumnSpan(this.label19, 2);
            this.label19.Dock = System.Windows.Forms.DockStyle.Top;
            this.label19.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label19.Location = new System.Drawing.Point(3, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(1208, 19);
            this.label19.TabIndex = 7;
            this.label19.Text = "● Data Section";
            // 
            // groupBox11
            // 
            this.tableLayoutPanel12.SetColumnSpan(this.groupBox11, 2);
            this.groupBox11.Controls.Add(this.groupBox_LVDFlag);
            this.groupBox11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox11.Location = new System.Drawing.Point(3, 22);
            this.groupBox11.Name = "groupBox11";
            this.tableLayoutPanel12.SetRowSpan(this.groupBox11, 3);
            this.groupBox11.Size = new System.Drawing.Size(1208, 673);
            this.groupBox11.TabIndex = 3;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "SPEC";
            // 
            // groupBox_LVDFlag
            // 
            this.groupBox_LVDFlag.Controls.Add(this.chk_LVDFlag_Pin0_Test);
            this.groupBox_LVDFlag.Controls.Add(this.chk_LVDFlag_Pin1_Test);
            this.groupBox_LVDFlag.Controls.Add(this.chk_LVDFlag_Pin2_Test);
            this.groupBox_LVDFlag.Controls.Add(this.chk_LVDFlag_Pin3_Test);
            this.groupBox_LVDFlag.Controls.Add(this.chk_LVDFlag_Pin4_Test);
            this.groupBox_LVDFlag.Controls.Add(this.chk_LVDFlag_Pin5_Test);
            this.groupBox_LVDFlag.Controls.Add(this.chk_LVDFlag_Pin6_Test);
            this.groupBox_LVDFlag.Controls.Add(this.chk_LVDFlag_Pin7_Test);
            this.groupBox_LVDFlag.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_LVDFlag.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(245)))), ((int)(((byte)(233)))));
            this.groupBox_LVDFlag.FillColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(244)))));
            this.groupBox_LVDFlag.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.groupBox_LVDFlag.Location = new System.Drawing.Point(3, 18);
            this.groupBox_LVDFlag.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox_LVDFlag.MinimumSize = new System.Drawing.Size(1, 1);
            this.groupBox_LVDFlag.Name = "groupBox_LVDFlag";
            this.groupBox_LVDFlag.Padding = new System.Windows.Forms.Padding(3, 32, 3, 3);
            this.groupBox_LVDFlag.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.groupBox_LVDFlag.Size = new System.Drawing.Size(1202, 60);
            this.groupBox_LVDFlag.Style = Sunny.UI.UIStyle.Custom;
            this.groupBox_LVDFlag.StyleCustomMode = true;
            this.groupBox_LVDFlag.TabIndex = 8;
            this.groupBox_LVDFlag.Text = "VDD33 LVD Flag BitMask";
            this.groupBox_LVDFlag.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.groupBox_LVDFlag.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // chk_LVDFlag_Pin0_Test
            // 
            this.chk_LVDFlag_Pin0_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_LVDFlag_Pin0_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_LVDFlag_Pin0_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_LVDFlag_Pin0_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chk_LVDFlag_Pin0_Test.Location = new System.Drawing.Point(656, 32);
            this.chk_LVDFlag_Pin0_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_LVDFlag_Pin0_Test.Name = "chk_LVDFlag_Pin0";
            this.chk_LVDFlag_Pin0_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_LVDFlag_Pin0_Test.Size = new System.Drawing.Size(91, 25);
            this.chk_LVDFlag_Pin0_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_LVDFlag_Pin0_Test.StyleCustomMode = true;
            this.chk_LVDFlag_Pin0_Test.TabIndex = 9;
            this.chk_LVDFlag_Pin0_Test.Text = "Bit 0";
            this.chk_LVDFlag_Pin0_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_LVDFlag_Pin0_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // chk_LVDFlag_Pin1_Test
            // 
            this.chk_LVDFlag_Pin1_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_LVDFlag_Pin1_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_LVDFlag_Pin1_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_LVDFlag_Pin1_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chk_LVDFlag_Pin1_Test.Location = new System.Drawing.Point(561, 32);
            this.chk_LVDFlag_Pin1_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_LVDFlag_Pin1_Test.Name = "chk_LVDFlag_Pin1";
            this.chk_LVDFlag_Pin1_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_LVDFlag_Pin1_Test.Size = new System.Drawing.Size(95, 25);
            this.chk_LVDFlag_Pin1_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_LVDFlag_Pin1_Test.StyleCustomMode = true;
            this.chk_LVDFlag_Pin1_Test.TabIndex = 8;
            this.chk_LVDFlag_Pin1_Test.Text = "Bit 1";
            this.chk_LVDFlag_Pin1_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_LVDFlag_Pin1_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // chk_LVDFlag_Pin2_Test
            // 
            this.chk_LVDFlag_Pin2_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_LVDFlag_Pin2_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_LVDFlag_Pin2_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_LVDFlag_Pin2_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chk_LVDFlag_Pin2_Test.Location = new System.Drawing.Point(470, 32);
            this.chk_LVDFlag_Pin2_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_LVDFlag_Pin2_Test.Name = "chk_LVDFlag_Pin2";
            this.chk_LVDFlag_Pin2_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_LVDFlag_Pin2_Test.Size = new System.Drawing.Size(91, 25);
            this.chk_LVDFlag_Pin2_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_LVDFlag_Pin2_Test.StyleCustomMode = true;
            this.chk_LVDFlag_Pin2_Test.TabIndex = 7;
            this.chk_LVDFlag_Pin2_Test.Text = "Bit 2";
            this.chk_LVDFlag_Pin2_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_LVDFlag_Pin2_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // chk_LVDFlag_Pin3_Test
            // 
            this.chk_LVDFlag_Pin3_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_LVDFlag_Pin3_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_LVDFlag_Pin3_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_LVDFlag_Pin3_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chk_LVDFlag_Pin3_Test.Location = new System.Drawing.Point(375, 32);
            this.chk_LVDFlag_Pin3_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_LVDFlag_Pin3_Test.Name = "chk_LVDFlag_Pin3";
            this.chk_LVDFlag_Pin3_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_LVDFlag_Pin3_Test.Size = new System.Drawing.Size(95, 25);
            this.chk_LVDFlag_Pin3_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_LVDFlag_Pin3_Test.StyleCustomMode = true;
            this.chk_LVDFlag_Pin3_Test.TabIndex = 6;
            this.chk_LVDFlag_Pin3_Test.Text = "Bit 3";
            this.chk_LVDFlag_Pin3_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_LVDFlag_Pin3_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // chk_LVDFlag_Pin4_Test
            // 
            this.chk_LVDFlag_Pin4_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_LVDFlag_Pin4_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_LVDFlag_Pin4_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_LVDFlag_Pin4_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chk_LVDFlag_Pin4_Test.Location = new System.Drawing.Point(284, 32);
            this.chk_LVDFlag_Pin4_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_LVDFlag_Pin4_Test.Name = "chk_LVDFlag_Pin4";
            this.chk_LVDFlag_Pin4_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_LVDFlag_Pin4_Test.Size = new System.Drawing.Size(91, 25);
            this.chk_LVDFlag_Pin4_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_LVDFlag_Pin4_Test.StyleCustomMode = true;
            this.chk_LVDFlag_Pin4_Test.TabIndex = 5;
            this.chk_LVDFlag_Pin4_Test.Text = "Bit 4";
            this.chk_LVDFlag_Pin4_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_LVDFlag_Pin4_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // chk_LVDFlag_Pin5_Test
            // 
            this.chk_LVDFlag_Pin5_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_LVDFlag_Pin5_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_LVDFlag_Pin5_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_LVDFlag_Pin5_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chk_LVDFlag_Pin5_Test.Location = new System.Drawing.Point(189, 32);
            this.chk_LVDFlag_Pin5_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_LVDFlag_Pin5_Test.Name = "chk_LVDFlag_Pin5";
            this.chk_LVDFlag_Pin5_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_LVDFlag_Pin5_Test.Size = new System.Drawing.Size(95, 25);
            this.chk_LVDFlag_Pin5_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_LVDFlag_Pin5_Test.StyleCustomMode = true;
            this.chk_LVDFlag_Pin5_Test.TabIndex = 4;
            this.chk_LVDFlag_Pin5_Test.Text = "Bit 5";
            this.chk_LVDFlag_Pin5_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_LVDFlag_Pin5_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // chk_LVDFlag_Pin6_Test
            // 
            this.chk_LVDFlag_Pin6_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_LVDFlag_Pin6_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_LVDFlag_Pin6_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_LVDFlag_Pin6_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chk_LVDFlag_Pin6_Test.Location = new System.Drawing.Point(98, 32);
            this.chk_LVDFlag_Pin6_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_LVDFlag_Pin6_Test.Name = "chk_LVDFlag_Pin6";
            this.chk_LVDFlag_Pin6_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_LVDFlag_Pin6_Test.Size = new System.Drawing.Size(91, 25);
            this.chk_LVDFlag_Pin6_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_LVDFlag_Pin6_Test.StyleCustomMode = true;
            this.chk_LVDFlag_Pin6_Test.TabIndex = 3;
            this.chk_LVDFlag_Pin6_Test.Text = "Bit 6";
            this.chk_LVDFlag_Pin6_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_LVDFlag_Pin6_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // chk_LVDFlag_Pin7_Test
            // 
            this.chk_LVDFlag_Pin7_Test.CheckBoxColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(155)))), ((int)(((byte)(40)))));
            this.chk_LVDFlag_Pin7_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chk_LVDFlag_Pin7_Test.Dock = System.Windows.Forms.DockStyle.Left;
            this.chk_LVDFlag_Pin7_Test.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chk_LVDFlag_Pin7_Test.Location = new System.Drawing.Point(3, 32);
            this.chk_LVDFlag_Pin7_Test.MinimumSize = new System.Drawing.Size(1, 1);
            this.chk_LVDFlag_Pin7_Test.Name = "chk_LVDFlag_Pin7";
            this.chk_LVDFlag_Pin7_Test.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.chk_LVDFlag_Pin7_Test.Size = new System.Drawing.Size(95, 25);
            this.chk_LVDFlag_Pin7_Test.Style = Sunny.UI.UIStyle.Orange;
            this.chk_LVDFlag_Pin7_Test.StyleCustomMode = true;
            this.chk_LVDFlag_Pin7_Test.TabIndex = 2;
            this.chk_LVDFlag_Pin7_Test.Text = "Bit 7";
            this.chk_LVDFlag_Pin7_Test.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.chk_LVDFlag_Pin7_Test.CheckedChanged += new System.EventHandler(this.UIchkbox_CheckedChanged);
            // 
            // tpFW_Fixed
            // 
            this.tpFW_Fixed.BackColor = System.Drawing.Color.FromArgb(251, 245, 233);
            this.tpFW_Fixed.Controls.Add(this.tableLayoutPanel13);
            this.tpFW_Fixed.Location = new System.Drawing.Point(4, 22);
            this.tpFW_Fixed.Name = "tpFW_Fixed";
            this.tpFW_Fixed.Padding = new System.Windows.Forms.Padding(3);
            this.tpFW_Fixed.Size = new System.Drawing.Size(1214, 698);
            this.tpFW_Fixed.TabIndex = 20;
            this.tpFW_Fixed.Text = "FW_Fixed";
            // 
            // tableLayoutPanel13
            // 
            this.tableLayoutPanel13.AutoScroll = true;
            this.tableLayoutPanel13.ColumnCount = 2;
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel13.Controls.Add(this.groupBox7, 0, 1);
            this.tableLayoutPanel13.Controls.Add(this.dgv_FWFixed_Upgrade, 0, 2);
            this.tableLayoutPanel13.Controls.Add(this.richTextBox_FWFixed_Info, 1, 2);
            this.tableLayoutPanel13.Controls.Add(this.groupBox12, 1, 1);
            this.tableLayoutPanel13.Controls.Add(this.lbFW_FixedPageName, 0, 0);
            this.tableLayoutPanel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel13.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel13.Name = "tableLayoutPanel13";
            this.tableLayoutPanel13.RowCount = 3;
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel13.Size = new System.Drawing.Size(1208, 692);
            this.tableLayoutPanel13.TabIndex = 11;
            // 
            // groupBox7
            // 
            this.groupBox7.AutoSize = true;
            this.groupBox7.BackColor = System.Drawing.Color.FromArgb(251, 245, 233);
            this.groupBox7.Controls.Add(this.lbNowFWFixedIC);
            this.groupBox7.Controls.Add(this.button1);
            this.groupBox7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox7.Location = new System.Drawing.Point(3, 22);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(700, 133);
            this.groupBox7.TabIndex = 14;
            this.groupBox7.TabStop = false;
            // 
            // lbNowFWFixedIC
            // 
            this.lbNowFWFixedIC.AutoEllipsis = true;
            this.lbNowFWFixedIC.AutoSize = true;
            this.lbNowFWFixedIC.Font = new System.Drawing.Font("Consolas", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbNowFWFixedIC.Location = new System.Drawing.Point(99, 18);
            this.lbNowFWFixedIC.Name = "lbNowFWFixedIC";
            this.lbNowFWFixedIC.Size = new System.Drawing.Size(103, 28);
            this.lbNowFWFixedIC.TabIndex = 13;
            this.lbNowFWFixedIC.Text = "label12";
            // 
            // button1
            // 
            this.button1.AutoSize = true;
            this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button1.Enabled = false;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.Location = new System.Drawing.Point(6, 18);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(87, 94);
            this.button1.TabIndex = 12;
            this.button1.UseVisualStyleBackColor = true;
            // 
            // dgv_FWFixed_Upgrade
            // 
            this.dgv_FWFixed_Upgrade.AllowUserToAddRows = false;
            this.dgv_FWFixed_Upgrade.AllowUserToDeleteRows = false;
            this.dgv_FWFixed_Upgrade.AllowUserToResizeColumns = false;
            this.dgv_FWFixed_Upgrade.AllowUserToResizeRows = false;
            this.dgv_FWFixed_Upgrade.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_FWFixed_Upgrade.BackgroundColor = System.Drawing.Color.FromArgb(251, 245, 233);
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_FWFixed_Upgrade.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_FWFixed_Upgrade.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_FWFixed_Upgrade.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_FWFixed_Upgrade.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_FWFixed_Upgrade.Location = new System.Drawing.Point(3, 161);
            this.dgv_FWFixed_Upgrade.Name = "dgv_FWFixed_Upgrade";
            this.dgv_FWFixed_Upgrade.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_FWFixed_Upgrade.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgv_FWFixed_Upgrade.RowHeadersVisible = false;
            this.dgv_FWFixed_Upgrade.RowTemplate.Height = 24;
            this.dgv_FWFixed_Upgrade.Size = new System.Drawing.Size(700, 1393);
            this.dgv_FWFixed_Upgrade.TabIndex = 13;
            // 
            // richTextBox_FWFixed_Info
            // 
            this.richTextBox_FWFixed_Info.BackColor = System.Drawing.Color.FromArgb(251, 245, 233);
            this.richTextBox_FWFixed_Info.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox_FWFixed_Info.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox_FWFixed_Info.Location = new System.Drawing.Point(709, 161);
            this.richTextBox_FWFixed_Info.Name = "richTextBox_FWFixed_Info";
            this.richTextBox_FWFixed_Info.ReadOnly = true;
            this.richTextBox_FWFixed_Info.Size = new System.Drawing.Size(616, 1393);
            this.richTextBox_FWFixed_Info.TabIndex = 0;
            this.richTextBox_FWFixed_Info.TabStop = false;
            this.richTextBox_FWFixed_Info.Text = "";
            // 
            // groupBox12
            // 
            this.groupBox12.AutoSize = true;
            this.groupBox12.BackColor = System.Drawing.Color.Transparent;
            this.groupBox12.Controls.Add(this.btnFWFixedPath);
            this.groupBox12.Controls.Add(this.FWFixedPath);
            this.groupBox12.Controls.Add(this.label20);
            this.groupBox12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox12.Location = new System.Drawing.Point(709, 22);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(616, 133);
            this.groupBox12.TabIndex = 12;
            this.groupBox12.TabStop = false;
            // 
            // btnFWFixedPath
            // 
            this.btnFWFixedPath.AutoSize = true;
            this.btnFWFixedPath.BackColor = System.Drawing.Color.Transparent;
            this.btnFWFixedPath.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFWFixedPath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFWFixedPath.Font = new System.Drawing.Font("Cambria", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFWFixedPath.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnFWFixedPath.Image = ((System.Drawing.Image)(resources.GetObject("btnFWFixedPath.Image")));
            this.btnFWFixedPath.Location = new System.Drawing.Point(3, 18);
            this.btnFWFixedPath.Name = "btnFWFixedPath";
            this.btnFWFixedPath.Size = new System.Drawing.Size(87, 94);
            this.btnFWFixedPath.TabIndex = 0;
            this.btnFWFixedPath.UseVisualStyleBackColor = false;
            this.btnFWFixedPath.Click += new System.EventHandler(this.btnFWPath_Click);
        }
    }
}
