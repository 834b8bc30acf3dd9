namespace ITS_Studio
{
    partial class SensorTest_Setting
    {
         private void InitializeComponentPart2()
        {
            uiTabControlMenu1.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            uiTabControlMenu1.Location = new System.Drawing.Point(3, 173);
            uiTabControlMenu1.MenuStyle = Sunny.UI.UIMenuStyle.Custom;
            uiTabControlMenu1.Multiline = true;
            uiTabControlMenu1.Name = "uiTabControlMenu1";
            uiTabControlMenu1.SelectedIndex = 0;
            uiTabControlMenu1.Size = new System.Drawing.Size(1206, 520);
            uiTabControlMenu1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            uiTabControlMenu1.Style = Sunny.UI.UIStyle.Orange;
            uiTabControlMenu1.TabBackColor = System.Drawing.Color.FromArgb(251, 245, 233);
            uiTabControlMenu1.TabIndex = 58;
            uiTabControlMenu1.TabSelectedColor = System.Drawing.Color.FromArgb(250, 250, 250);
            uiTabControlMenu1.TabSelectedForeColor = System.Drawing.Color.FromArgb(220, 155, 40);
            uiTabControlMenu1.TabSelectedHighColor = System.Drawing.Color.FromArgb(220, 155, 40);
            uiTabControlMenu1.TabUnSelectedForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            uiTabControlMenu1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tabPage_TriggerMode
            // 
            tabPage_TriggerMode.AutoScroll = true;
            tabPage_TriggerMode.BackColor = System.Drawing.Color.FromArgb(253, 249, 241);
            tabPage_TriggerMode.Controls.Add(uiGroupBox1);
            tabPage_TriggerMode.Location = new System.Drawing.Point(201, 0);
            tabPage_TriggerMode.Name = "tabPage_TriggerMode";
            tabPage_TriggerMode.Size = new System.Drawing.Size(1005, 520);
            tabPage_TriggerMode.TabIndex = 0;
            tabPage_TriggerMode.Text = "Trigger Mode";
            // 
            // uiGroupBox1
            // 
            uiGroupBox1.AutoScroll = true;
            uiGroupBox1.Controls.Add(tableLayoutPanel10);
            uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            uiGroupBox1.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            uiGroupBox1.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            uiGroupBox1.Font = new System.Drawing.Font("微軟正黑體", 12F);
            uiGroupBox1.Location = new System.Drawing.Point(0, 0);
            uiGroupBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            uiGroupBox1.MinimumSize = new System.Drawing.Size(1, 1);
            uiGroupBox1.Name = "uiGroupBox1";
            uiGroupBox1.Padding = new System.Windows.Forms.Padding(10, 32, 10, 10);
            uiGroupBox1.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            uiGroupBox1.Size = new System.Drawing.Size(1005, 520);
            uiGroupBox1.Style = Sunny.UI.UIStyle.Orange;
            uiGroupBox1.TabIndex = 37;
            uiGroupBox1.Text = "Trigger Mode";
            uiGroupBox1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            uiGroupBox1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tableLayoutPanel10
            // 
            tableLayoutPanel10.AutoScroll = true;
            tableLayoutPanel10.ColumnCount = 1;
            tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel10.Controls.Add(cmbTrigerMode, 0, 0);
            tableLayoutPanel10.Controls.Add(groupBox_GPIO, 0, 2);
            tableLayoutPanel10.Controls.Add(groupBox_Barcode, 0, 1);
            tableLayoutPanel10.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel10.Location = new System.Drawing.Point(10, 32);
            tableLayoutPanel10.Name = "tableLayoutPanel10";
            tableLayoutPanel10.RowCount = 3;
            tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel10.Size = new System.Drawing.Size(985, 478);
            tableLayoutPanel10.TabIndex = 42;
            // 
            // cmbTrigerMode
            // 
            cmbTrigerMode.DataSource = null;
            cmbTrigerMode.Dock = System.Windows.Forms.DockStyle.Top;
            cmbTrigerMode.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
            cmbTrigerMode.FillColor = System.Drawing.Color.White;
            cmbTrigerMode.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            cmbTrigerMode.Font = new System.Drawing.Font("微軟正黑體", 12F);
            cmbTrigerMode.ItemHoverColor = System.Drawing.Color.FromArgb(248, 235, 212);
            cmbTrigerMode.ItemRectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            cmbTrigerMode.ItemSelectBackColor = System.Drawing.Color.FromArgb(220, 155, 40);
            cmbTrigerMode.ItemSelectForeColor = System.Drawing.Color.FromArgb(253, 249, 241);
            cmbTrigerMode.Location = new System.Drawing.Point(4, 5);
            cmbTrigerMode.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            cmbTrigerMode.MinimumSize = new System.Drawing.Size(63, 0);
            cmbTrigerMode.Name = "cmbTrigerMode";
            cmbTrigerMode.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            cmbTrigerMode.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            cmbTrigerMode.Size = new System.Drawing.Size(977, 33);
            cmbTrigerMode.Style = Sunny.UI.UIStyle.Orange;
            cmbTrigerMode.StyleCustomMode = true;
            cmbTrigerMode.TabIndex = 1;
            cmbTrigerMode.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            cmbTrigerMode.Watermark = "";
            cmbTrigerMode.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            cmbTrigerMode.SelectedIndexChanged += cmbTrigerMode_SelectedIndexChanged;
            // 
            // groupBox_GPIO
            // 
            groupBox_GPIO.Controls.Add(uiTableLayoutPanel1);
            groupBox_GPIO.Dock = System.Windows.Forms.DockStyle.Top;
            groupBox_GPIO.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            groupBox_GPIO.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            groupBox_GPIO.Font = new System.Drawing.Font("微軟正黑體", 12.22642F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            groupBox_GPIO.Location = new System.Drawing.Point(4, 188);
            groupBox_GPIO.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            groupBox_GPIO.MinimumSize = new System.Drawing.Size(1, 1);
            groupBox_GPIO.Name = "groupBox_GPIO";
            groupBox_GPIO.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            groupBox_GPIO.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            groupBox_GPIO.Size = new System.Drawing.Size(977, 217);
            groupBox_GPIO.Style = Sunny.UI.UIStyle.Orange;
            groupBox_GPIO.StyleCustomMode = true;
            groupBox_GPIO.TabIndex = 41;
            groupBox_GPIO.Text = "Bridge GPIO";
            groupBox_GPIO.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            groupBox_GPIO.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTableLayoutPanel1
            // 
            uiTableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            uiTableLayoutPanel1.ColumnCount = 3;
            uiTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            uiTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            uiTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            uiTableLayoutPanel1.Controls.Add(cmb_PN0_trigger, 2, 2);
            uiTableLayoutPanel1.Controls.Add(cmb_PN0_usage, 1, 2);
            uiTableLayoutPanel1.Controls.Add(cmb_TS1_trigger, 2, 1);
            uiTableLayoutPanel1.Controls.Add(cmb_TS1_usage, 1, 1);
            uiTableLayoutPanel1.Controls.Add(cmb_TS2_trigger, 2, 0);
            uiTableLayoutPanel1.Controls.Add(cmb_TS2_usage, 1, 0);
            uiTableLayoutPanel1.Controls.Add(uiTextBox_PassDuration, 1, 3);
            uiTableLayoutPanel1.Controls.Add(uiTextBox_FailDuration, 1, 4);
            uiTableLayoutPanel1.Controls.Add(uiLabel21, 0, 0);
            uiTableLayoutPanel1.Controls.Add(uiLabel22, 0, 1);
            uiTableLayoutPanel1.Controls.Add(uiLabel23, 0, 2);
            uiTableLayoutPanel1.Controls.Add(uiLabel25, 0, 3);
            uiTableLayoutPanel1.Controls.Add(uiLabel24, 0, 4);
            uiTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            uiTableLayoutPanel1.Location = new System.Drawing.Point(0, 32);
            uiTableLayoutPanel1.Name = "uiTableLayoutPanel1";
            uiTableLayoutPanel1.RowCount = 5;
            uiTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            uiTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            uiTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            uiTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            uiTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            uiTableLayoutPanel1.Size = new System.Drawing.Size(977, 185);
            uiTableLayoutPanel1.Style = Sunny.UI.UIStyle.Orange;
            uiTableLayoutPanel1.TabIndex = 1;
            uiTableLayoutPanel1.TagString = null;
            // 
            // uiTextBox_PassDuration
            // 
            uiTextBox_PassDuration.ButtonFillColor = System.Drawing.Color.FromArgb(220, 155, 40);
            uiTextBox_PassDuration.ButtonFillHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            uiTextBox_PassDuration.ButtonFillPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            uiTextBox_PassDuration.ButtonRectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            uiTextBox_PassDuration.ButtonRectHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            uiTextBox_PassDuration.ButtonRectPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            uiTextBox_PassDuration.ButtonSymbol = 61761;
            uiTextBox_PassDuration.Cursor = System.Windows.Forms.Cursors.IBeam;
            uiTextBox_PassDuration.Dock = System.Windows.Forms.DockStyle.Fill;
            uiTextBox_PassDuration.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            uiTextBox_PassDuration.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            uiTextBox_PassDuration.Location = new System.Drawing.Point(199, 116);
            uiTextBox_PassDuration.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            uiTextBox_PassDuration.MinimumSize = new System.Drawing.Size(1, 1);
            uiTextBox_PassDuration.Name = "uiTextBox_PassDuration";
            uiTextBox_PassDuration.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            uiTextBox_PassDuration.ScrollBarColor = System.Drawing.Color.FromArgb(220, 155, 40);
            uiTextBox_PassDuration.ShowText = false;
            uiTextBox_PassDuration.Size = new System.Drawing.Size(382, 27);
            uiTextBox_PassDuration.Style = Sunny.UI.UIStyle.Orange;
            uiTextBox_PassDuration.TabIndex = 11;
            uiTextBox_PassDuration.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            uiTextBox_PassDuration.Watermark = "";
            uiTextBox_PassDuration.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTextBox_FailDuration
            // 
            uiTextBox_FailDuration.ButtonFillColor = System.Drawing.Color.FromArgb(220, 155, 40);
            uiTextBox_FailDuration.ButtonFillHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            uiTextBox_FailDuration.ButtonFillPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            uiTextBox_FailDuration.ButtonRectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            uiTextBox_FailDuration.ButtonRectHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            uiTextBox_FailDuration.ButtonRectPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            uiTextBox_FailDuration.ButtonSymbol = 61761;
            uiTextBox_FailDuration.Cursor = System.Windows.Forms.Cursors.IBeam;
            uiTextBox_FailDuration.Dock = System.Windows.Forms.DockStyle.Fill;
            uiTextBox_FailDuration.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            uiTextBox_FailDuration.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            uiTextBox_FailDuration.Location = new System.Drawing.Point(199, 153);
            uiTextBox_FailDuration.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            uiTextBox_FailDuration.MinimumSize = new System.Drawing.Size(1, 1);
            uiTextBox_FailDuration.Name = "uiTextBox_FailDuration";
            uiTextBox_FailDuration.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            uiTextBox_FailDuration.ScrollBarColor = System.Drawing.Color.FromArgb(220, 155, 40);
            uiTextBox_FailDuration.ShowText = false;
            uiTextBox_FailDuration.Size = new System.Drawing.Size(382, 27);
            uiTextBox_FailDuration.Style = Sunny.UI.UIStyle.Orange;
            uiTextBox_FailDuration.TabIndex = 12;
            uiTextBox_FailDuration.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            uiTextBox_FailDuration.Watermark = "";
            uiTextBox_FailDuration.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // groupBox_Barcode
            // 
            groupBox_Barcode.AutoScroll = true;
            groupBox_Barcode.AutoSize = true;
            groupBox_Barcode.Controls.Add(uiTableLayoutPanel2);
            groupBox_Barcode.Dock = System.Windows.Forms.DockStyle.Top;
            groupBox_Barcode.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            groupBox_Barcode.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            groupBox_Barcode.Font = new System.Drawing.Font("微軟正黑體", 12F);
            groupBox_Barcode.Location = new System.Drawing.Point(4, 47);
            groupBox_Barcode.Margin = new System.Windows.Forms.Padding(4);
            groupBox_Barcode.MinimumSize = new System.Drawing.Size(1, 1);
            groupBox_Barcode.Name = "groupBox_Barcode";
            groupBox_Barcode.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            groupBox_Barcode.Radius = 1;
            groupBox_Barcode.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            groupBox_Barcode.Size = new System.Drawing.Size(977, 132);
            groupBox_Barcode.Style = Sunny.UI.UIStyle.Orange;
            groupBox_Barcode.StyleCustomMode = true;
            groupBox_Barcode.TabIndex = 40;
            groupBox_Barcode.Text = "Barcode";
            groupBox_Barcode.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            groupBox_Barcode.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTableLayoutPanel2
            // 
            uiTableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            uiTableLayoutPanel2.ColumnCount = 4;
            uiTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            uiTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28.57143F));
            uiTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            uiTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 71.42857F));
            uiTableLayoutPanel2.Controls.Add(uiLabel31, 0, 2);
            uiTableLayoutPanel2.Controls.Add(uiLabel29, 0, 0);
            uiTableLayoutPanel2.Controls.Add(uiLabel1, 2, 1);
            uiTableLayoutPanel2.Controls.Add(textBox_BarcodeLength, 3, 1);
            uiTableLayoutPanel2.Controls.Add(uiLabel28, 2, 0);
            uiTableLayoutPanel2.Controls.Add(uiLabel2, 0, 1);
            uiTableLayoutPanel2.Controls.Add(textBox_ScanInterval, 1, 1);
            uiTableLayoutPanel2.Controls.Add(uiLabel30, 2, 2);
            uiTableLayoutPanel2.Controls.Add(textBox_BarcodeSpecFormat, 3, 2);
            uiTableLayoutPanel2.Controls.Add(chkBox_FocusEnter, 1, 2);
            uiTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            uiTableLayoutPanel2.Location = new System.Drawing.Point(0, 32);
            uiTableLayoutPanel2.Name = "uiTableLayoutPanel2";
            uiTableLayoutPanel2.RowCount = 3;
            uiTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            uiTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            uiTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            uiTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            uiTableLayoutPanel2.Size = new System.Drawing.Size(977, 100);
            uiTableLayoutPanel2.Style = Sunny.UI.UIStyle.Orange;
            uiTableLayoutPanel2.TabIndex = 6;
            uiTableLayoutPanel2.TagString = null;
            // 
            // uiLabel31
            // 
            uiLabel31.Dock = System.Windows.Forms.DockStyle.Fill;
            uiLabel31.Font = new System.Drawing.Font("微软雅黑", 12F);
            uiLabel31.Location = new System.Drawing.Point(3, 66);
            uiLabel31.Name = "uiLabel31";
            uiLabel31.Size = new System.Drawing.Size(144, 34);
            uiLabel31.Style = Sunny.UI.UIStyle.Orange;
            uiLabel31.TabIndex = 11;
            uiLabel31.Text = "Focus Enter";
            uiLabel31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel31.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel29
            // 
            uiLabel29.Dock = System.Windows.Forms.DockStyle.Fill;
            uiLabel29.Font = new System.Drawing.Font("微软雅黑", 12F);
            uiLabel29.Location = new System.Drawing.Point(3, 0);
            uiLabel29.Name = "uiLabel29";
            uiLabel29.Size = new System.Drawing.Size(144, 33);
            uiLabel29.Style = Sunny.UI.UIStyle.Orange;
            uiLabel29.TabIndex = 7;
            uiLabel29.Text = "[ Trigger ]";
            uiLabel29.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            uiLabel29.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel1
            // 
            uiLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            uiLabel1.Font = new System.Drawing.Font("微軟正黑體", 12F);
            uiLabel1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel1.Location = new System.Drawing.Point(346, 33);
            uiLabel1.Name = "uiLabel1";
            uiLabel1.Size = new System.Drawing.Size(144, 33);
            uiLabel1.Style = Sunny.UI.UIStyle.Orange;
            uiLabel1.TabIndex = 0;
            uiLabel1.Text = "Barcode Length";
            uiLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // textBox_BarcodeLength
            // 
            textBox_BarcodeLength.ButtonFillColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_BarcodeLength.ButtonFillHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            textBox_BarcodeLength.ButtonFillPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            textBox_BarcodeLength.ButtonRectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_BarcodeLength.ButtonRectHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            textBox_BarcodeLength.ButtonRectPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            textBox_BarcodeLength.ButtonSymbol = 61761;
            textBox_BarcodeLength.Cursor = System.Windows.Forms.Cursors.IBeam;
            textBox_BarcodeLength.Dock = System.Windows.Forms.DockStyle.Fill;
            textBox_BarcodeLength.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            textBox_BarcodeLength.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            textBox_BarcodeLength.HasMaximum = true;
            textBox_BarcodeLength.HasMinimum = true;
            textBox_BarcodeLength.Location = new System.Drawing.Point(497, 38);
            textBox_BarcodeLength.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            textBox_BarcodeLength.Maximum = 135D;
            textBox_BarcodeLength.MaximumEnabled = true;
            textBox_BarcodeLength.MaxLength = 3;
            textBox_BarcodeLength.Minimum = 0D;
            textBox_BarcodeLength.MinimumEnabled = true;
            textBox_BarcodeLength.MinimumSize = new System.Drawing.Size(1, 1);
            textBox_BarcodeLength.Name = "textBox_BarcodeLength";
            textBox_BarcodeLength.ReadOnly = true;
            textBox_BarcodeLength.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_BarcodeLength.ScrollBarColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_BarcodeLength.ShowText = false;
            textBox_BarcodeLength.Size = new System.Drawing.Size(476, 23);
            textBox_BarcodeLength.Style = Sunny.UI.UIStyle.Orange;
            textBox_BarcodeLength.TabIndex = 2;
            textBox_BarcodeLength.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            textBox_BarcodeLength.Watermark = "";
            textBox_BarcodeLength.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel28
            // 
            uiLabel28.Dock = System.Windows.Forms.DockStyle.Fill;
            uiLabel28.Font = new System.Drawing.Font("微软雅黑", 12F);
            uiLabel28.Location = new System.Drawing.Point(346, 0);
            uiLabel28.Name = "uiLabel28";
            uiLabel28.Size = new System.Drawing.Size(144, 33);
            uiLabel28.Style = Sunny.UI.UIStyle.Orange;
            uiLabel28.TabIndex = 6;
            uiLabel28.Text = "[ Verify ]";
            uiLabel28.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            uiLabel28.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel2
            // 
            uiLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            uiLabel2.Font = new System.Drawing.Font("微軟正黑體", 12F);
            uiLabel2.Location = new System.Drawing.Point(3, 33);
            uiLabel2.Name = "uiLabel2";
            uiLabel2.Size = new System.Drawing.Size(144, 33);
            uiLabel2.Style = Sunny.UI.UIStyle.Orange;
            uiLabel2.TabIndex = 1;
            uiLabel2.Text = "Scan Interval (ms)";
            uiLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // textBox_ScanInterval
            // 
            textBox_ScanInterval.ButtonFillColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_ScanInterval.ButtonFillHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            textBox_ScanInterval.ButtonFillPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            textBox_ScanInterval.ButtonRectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_ScanInterval.ButtonRectHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            textBox_ScanInterval.ButtonRectPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            textBox_ScanInterval.ButtonSymbol = 61761;
            textBox_ScanInterval.Cursor = System.Windows.Forms.Cursors.IBeam;
            textBox_ScanInterval.Dock = System.Windows.Forms.DockStyle.Fill;
            textBox_ScanInterval.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            textBox_ScanInterval.Font = new System.Drawing.Font("微軟正黑體", 12F);
            textBox_ScanInterval.Location = new System.Drawing.Point(154, 38);
            textBox_ScanInterval.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            textBox_ScanInterval.MinimumSize = new System.Drawing.Size(1, 1);
            textBox_ScanInterval.Name = "textBox_ScanInterval";
            textBox_ScanInterval.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_ScanInterval.ScrollBarColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_ScanInterval.ShowText = false;
            textBox_ScanInterval.Size = new System.Drawing.Size(185, 23);
            textBox_ScanInterval.Style = Sunny.UI.UIStyle.Orange;
            textBox_ScanInterval.TabIndex = 3;
            textBox_ScanInterval.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            textBox_ScanInterval.Watermark = "";
            textBox_ScanInterval.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            textBox_ScanInterval.MouseLeave += textBox_ScanInterval_Leave;
            textBox_ScanInterval.KeyPress += textBox_KeyPress;
            textBox_ScanInterval.Leave += textBox_ScanInterval_Leave;
            // 
            // uiLabel30
            // 
            uiLabel30.Dock = System.Windows.Forms.DockStyle.Fill;
            uiLabel30.Font = new System.Drawing.Font("微軟正黑體", 12F);
            uiLabel30.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel30.Location = new System.Drawing.Point(346, 66);
            uiLabel30.Name = "uiLabel30";
            uiLabel30.Size = new System.Drawing.Size(144, 34);
            uiLabel30.Style = Sunny.UI.UIStyle.Orange;
            uiLabel30.TabIndex = 8;
            uiLabel30.Text = "Specified Format";
            uiLabel30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel30.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // textBox_BarcodeSpecFormat
            // 
            textBox_BarcodeSpecFormat.ButtonFillColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_BarcodeSpecFormat.ButtonFillHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            textBox_BarcodeSpecFormat.ButtonFillPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            textBox_BarcodeSpecFormat.ButtonRectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_BarcodeSpecFormat.ButtonRectHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            textBox_BarcodeSpecFormat.ButtonRectPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            textBox_BarcodeSpecFormat.ButtonSymbol = 61761;
            textBox_BarcodeSpecFormat.Cursor = System.Windows.Forms.Cursors.IBeam;
            textBox_BarcodeSpecFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            textBox_BarcodeSpecFormat.FillColor = System.Drawing.Color.MistyRose;
            textBox_BarcodeSpecFormat.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            textBox_BarcodeSpecFormat.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            textBox_BarcodeSpecFormat.Location = new System.Drawing.Point(497, 71);
            textBox_BarcodeSpecFormat.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            textBox_BarcodeSpecFormat.MinimumSize = new System.Drawing.Size(1, 1);
            textBox_BarcodeSpecFormat.Name = "textBox_BarcodeSpecFormat";
            textBox_BarcodeSpecFormat.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_BarcodeSpecFormat.ScrollBarColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_BarcodeSpecFormat.ShowText = false;
            textBox_BarcodeSpecFormat.Size = new System.Drawing.Size(476, 24);
            textBox_BarcodeSpecFormat.Style = Sunny.UI.UIStyle.Custom;
            textBox_BarcodeSpecFormat.StyleCustomMode = true;
            textBox_BarcodeSpecFormat.Symbol = 61453;
            textBox_BarcodeSpecFormat.SymbolColor = System.Drawing.Color.Red;
            textBox_BarcodeSpecFormat.TabIndex = 9;
            textBox_BarcodeSpecFormat.Text = "---";
            textBox_BarcodeSpecFormat.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            textBox_BarcodeSpecFormat.Watermark = "ex: 3{123}3{ABC}5";
            textBox_BarcodeSpecFormat.WatermarkActiveColor = System.Drawing.Color.Silver;
            textBox_BarcodeSpecFormat.WatermarkColor = System.Drawing.Color.DarkGray;
            textBox_BarcodeSpecFormat.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            textBox_BarcodeSpecFormat.TextChanged += textBox_Barcode_TextChanged;
            // 
            // chkBox_FocusEnter
            // 
            chkBox_FocusEnter.CheckBoxColor = System.Drawing.Color.FromArgb(220, 155, 40);
            chkBox_FocusEnter.Cursor = System.Windows.Forms.Cursors.Hand;
            chkBox_FocusEnter.Dock = System.Windows.Forms.DockStyle.Fill;
            chkBox_FocusEnter.Font = new System.Drawing.Font("微软雅黑", 12F);
            chkBox_FocusEnter.Location = new System.Drawing.Point(153, 69);
            chkBox_FocusEnter.MinimumSize = new System.Drawing.Size(1, 1);
            chkBox_FocusEnter.Name = "chkBox_FocusEnter";
            chkBox_FocusEnter.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            chkBox_FocusEnter.Size = new System.Drawing.Size(187, 28);
            chkBox_FocusEnter.Style = Sunny.UI.UIStyle.Orange;
            chkBox_FocusEnter.TabIndex = 10;
            chkBox_FocusEnter.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            chkBox_FocusEnter.CheckedChanged += chkBox_FocusEnter2_CheckedChanged;
            // 
            // tabPage_SensorTestStation
            // 
            tabPage_SensorTestStation.AutoScroll = true;
            tabPage_SensorTestStation.BackColor = System.Drawing.Color.FromArgb(253, 249, 241);
            tabPage_SensorTestStation.Controls.Add(uiGroupBox2);
            tabPage_SensorTestStation.Location = new System.Drawing.Point(201, 0);
            tabPage_SensorTestStation.Name = "tabPage_SensorTestStation";
            tabPage_SensorTestStation.Size = new System.Drawing.Size(1005, 520);
            tabPage_SensorTestStation.TabIndex = 1;
            tabPage_SensorTestStation.Text = "Sensor Test Station";
            // 
            // uiGroupBox2
            // 
            uiGroupBox2.AutoScroll = true;
            uiGroupBox2.Controls.Add(tabControl1);
            uiGroupBox2.Controls.Add(cb_SensorTestStation);
            uiGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            uiGroupBox2.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            uiGroupBox2.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            uiGroupBox2.Font = new System.Drawing.Font("微軟正黑體", 12F);
            uiGroupBox2.Location = new System.Drawing.Point(0, 0);
            uiGroupBox2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            uiGroupBox2.MinimumSize = new System.Drawing.Size(1, 1);
            uiGroupBox2.Name = "uiGroupBox2";
            uiGroupBox2.Padding = new System.Windows.Forms.Padding(10, 32, 10, 10);
            uiGroupBox2.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            uiGroupBox2.Size = new System.Drawing.Size(1005, 520);
            uiGroupBox2.Style = Sunny.UI.UIStyle.Orange;
            uiGroupBox2.TabIndex = 39;
            uiGroupBox2.Text = "Sensor Test Station";
            uiGroupBox2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            uiGroupBox2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage_FPC);
            tabControl1.Controls.Add(tabPage_AutoGen);
            tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControl1.ItemSize = new System.Drawing.Size(0, 1);
            tabControl1.Location = new System.Drawing.Point(10, 65);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(985, 445);
            tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            tabControl1.TabIndex = 42;
            // 
            // tabPage_FPC
            // 
            tabPage_FPC.AutoScroll = true;
            tabPage_FPC.Controls.Add(gb_Fixture_Tip);
            tabPage_FPC.Location = new System.Drawing.Point(4, 5);
            tabPage_FPC.Name = "tabPage_FPC";
            tabPage_FPC.Padding = new System.Windows.Forms.Padding(3);
            tabPage_FPC.Size = new System.Drawing.Size(977, 436);
            tabPage_FPC.TabIndex = 0;
            tabPage_FPC.Text = "tabPage1";
            tabPage_FPC.UseVisualStyleBackColor = true;
            // 
            // gb_Fixture_Tip
            // 
            gb_Fixture_Tip.AutoScroll = true;
            gb_Fixture_Tip.Controls.Add(uiLabel3);
            gb_Fixture_Tip.Controls.Add(textBox_Pickup);
            gb_Fixture_Tip.Controls.Add(uiLabel4);
            gb_Fixture_Tip.Controls.Add(textBox_BlinkTimer);
            gb_Fixture_Tip.Controls.Add(textBox_Putdown);
            gb_Fixture_Tip.Controls.Add(uiLabel6);
            gb_Fixture_Tip.Controls.Add(uiLabel5);
            gb_Fixture_Tip.Controls.Add(textBox_ChangeConnect);
            gb_Fixture_Tip.Dock = System.Windows.Forms.DockStyle.Fill;
            gb_Fixture_Tip.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            gb_Fixture_Tip.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            gb_Fixture_Tip.Font = new System.Drawing.Font("微軟正黑體", 12F);
            gb_Fixture_Tip.Location = new System.Drawing.Point(3, 3);
            gb_Fixture_Tip.Margin = new System.Windows.Forms.Padding(0);
            gb_Fixture_Tip.MinimumSize = new System.Drawing.Size(1, 1);
            gb_Fixture_Tip.Name = "gb_Fixture_Tip";
            gb_Fixture_Tip.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
            gb_Fixture_Tip.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            gb_Fixture_Tip.Size = new System.Drawing.Size(971, 430);
            gb_Fixture_Tip.Style = Sunny.UI.UIStyle.Orange;
            gb_Fixture_Tip.TabIndex = 41;
            gb_Fixture_Tip.Text = "Fixture_Tip";
            gb_Fixture_Tip.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gb_Fixture_Tip.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel3
            // 
            uiLabel3.Font = new System.Drawing.Font("微軟正黑體", 12F);
            uiLabel3.Location = new System.Drawing.Point(3, 35);
            uiLabel3.Name = "uiLabel3";
            uiLabel3.Padding = new System.Windows.Forms.Padding(3);
            uiLabel3.Size = new System.Drawing.Size(70, 26);
            uiLabel3.Style = Sunny.UI.UIStyle.Orange;
            uiLabel3.TabIndex = 34;
            uiLabel3.Text = "Pick up";
            uiLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel3.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // textBox_Pickup
            // 
            textBox_Pickup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textBox_Pickup.ButtonFillColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_Pickup.ButtonFillHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            textBox_Pickup.ButtonFillPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            textBox_Pickup.ButtonRectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_Pickup.ButtonRectHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            textBox_Pickup.ButtonRectPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            textBox_Pickup.ButtonSymbol = 61761;
            textBox_Pickup.Cursor = System.Windows.Forms.Cursors.IBeam;
            textBox_Pickup.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            textBox_Pickup.Font = new System.Drawing.Font("微軟正黑體", 12F);
            textBox_Pickup.Location = new System.Drawing.Point(80, 40);
            textBox_Pickup.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            textBox_Pickup.MinimumSize = new System.Drawing.Size(1, 1);
            textBox_Pickup.Name = "textBox_Pickup";
            textBox_Pickup.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_Pickup.ScrollBarColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_Pickup.ShowText = false;
            textBox_Pickup.Size = new System.Drawing.Size(886, 20);
            textBox_Pickup.Style = Sunny.UI.UIStyle.Orange;
            textBox_Pickup.TabIndex = 31;
            textBox_Pickup.Text = "uiTextBox1";
            textBox_Pickup.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            textBox_Pickup.Watermark = "";
            textBox_Pickup.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            textBox_Pickup.TextChanged += textBox_TextChanged;
            // 
            // uiLabel4
            // 
            uiLabel4.Font = new System.Drawing.Font("微軟正黑體", 12F);
            uiLabel4.Location = new System.Drawing.Point(3, 65);
            uiLabel4.Name = "uiLabel4";
            uiLabel4.Padding = new System.Windows.Forms.Padding(3);
            uiLabel4.Size = new System.Drawing.Size(87, 26);
            uiLabel4.Style = Sunny.UI.UIStyle.Orange;
            uiLabel4.TabIndex = 35;
            uiLabel4.Text = "Put down";
            uiLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel4.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // textBox_BlinkTimer
            // 
            textBox_BlinkTimer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textBox_BlinkTimer.ButtonFillColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_BlinkTimer.ButtonFillHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            textBox_BlinkTimer.ButtonFillPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            textBox_BlinkTimer.ButtonRectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_BlinkTimer.ButtonRectHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            textBox_BlinkTimer.ButtonRectPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            textBox_BlinkTimer.ButtonSymbol = 61761;
            textBox_BlinkTimer.Cursor = System.Windows.Forms.Cursors.IBeam;
            textBox_BlinkTimer.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            textBox_BlinkTimer.Font = new System.Drawing.Font("微軟正黑體", 12F);
            textBox_BlinkTimer.Location = new System.Drawing.Point(109, 130);
            textBox_BlinkTimer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            textBox_BlinkTimer.MinimumSize = new System.Drawing.Size(1, 1);
            textBox_BlinkTimer.Name = "textBox_BlinkTimer";
            textBox_BlinkTimer.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_BlinkTimer.ScrollBarColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_BlinkTimer.ShowText = false;
            textBox_BlinkTimer.Size = new System.Drawing.Size(857, 22);
            textBox_BlinkTimer.Style = Sunny.UI.UIStyle.Orange;
            textBox_BlinkTimer.TabIndex = 33;
            textBox_BlinkTimer.Text = "uiTextBox4";
            textBox_BlinkTimer.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            textBox_BlinkTimer.Watermark = "";
            textBox_BlinkTimer.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            textBox_BlinkTimer.TextChanged += textBox_TextChanged;
            // 
            // textBox_Putdown
            // 
            textBox_Putdown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textBox_Putdown.ButtonFillColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_Putdown.ButtonFillHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            textBox_Putdown.ButtonFillPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            textBox_Putdown.ButtonRectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_Putdown.ButtonRectHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            textBox_Putdown.ButtonRectPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            textBox_Putdown.ButtonSymbol = 61761;
            textBox_Putdown.Cursor = System.Windows.Forms.Cursors.IBeam;
            textBox_Putdown.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            textBox_Putdown.Font = new System.Drawing.Font("微軟正黑體", 12F);
            textBox_Putdown.Location = new System.Drawing.Point(97, 70);
            textBox_Putdown.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            textBox_Putdown.MinimumSize = new System.Drawing.Size(1, 1);
            textBox_Putdown.Name = "textBox_Putdown";
            textBox_Putdown.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_Putdown.ScrollBarColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_Putdown.ShowText = false;
            textBox_Putdown.Size = new System.Drawing.Size(869, 20);
            textBox_Putdown.Style = Sunny.UI.UIStyle.Orange;
            textBox_Putdown.TabIndex = 32;
            textBox_Putdown.Text = "uiTextBox2";
            textBox_Putdown.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            textBox_Putdown.Watermark = "";
            textBox_Putdown.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            textBox_Putdown.TextChanged += textBox_TextChanged;
            // 
            // uiLabel6
            // 
            uiLabel6.Font = new System.Drawing.Font("微軟正黑體", 12F);
            uiLabel6.Location = new System.Drawing.Point(3, 125);
            uiLabel6.Name = "uiLabel6";
            uiLabel6.Padding = new System.Windows.Forms.Padding(3);
            uiLabel6.Size = new System.Drawing.Size(99, 26);
            uiLabel6.Style = Sunny.UI.UIStyle.Orange;
            uiLabel6.TabIndex = 37;
            uiLabel6.Text = "Blink Timer";
            uiLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel6.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel5
            // 
            uiLabel5.Font = new System.Drawing.Font("微軟正黑體", 12F);
            uiLabel5.Location = new System.Drawing.Point(3, 95);
            uiLabel5.Name = "uiLabel5";
            uiLabel5.Padding = new System.Windows.Forms.Padding(3);
            uiLabel5.Size = new System.Drawing.Size(155, 26);
            uiLabel5.Style = Sunny.UI.UIStyle.Orange;
            uiLabel5.TabIndex = 36;
            uiLabel5.Text = "Change connector";
            uiLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel5.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // textBox_ChangeConnect
            // 
            textBox_ChangeConnect.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            textBox_ChangeConnect.ButtonFillColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_ChangeConnect.ButtonFillHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            textBox_ChangeConnect.ButtonFillPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            textBox_ChangeConnect.ButtonRectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            textBox_ChangeConnect.ButtonRectHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            textBox_ChangeConnect.ButtonRectPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            textBox_ChangeConnect.ButtonSymbol = 61761;
            textBox_ChangeConnect.Cursor = System.Windows.Forms.Cursors.IBeam;
            textBox_ChangeConnect.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            textBox_ChangeConnect.Font = new System.Drawing.Font("微軟正黑體", 12F);
            textBox_ChangeConnect.Location = new System.Drawing.Point(165, 100);
        }
    }
}
