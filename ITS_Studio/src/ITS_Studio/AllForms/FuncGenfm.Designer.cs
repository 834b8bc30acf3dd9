namespace ITS_Studio.AllForms
{
    partial class FuncGenfm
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
            this.uiTxt_Sweep_Start_Freq = new Sunny.UI.UITextBox();
            this.uiLb_StartFreq = new Sunny.UI.UILabel();
            this.uiLb_EndFreq = new Sunny.UI.UILabel();
            this.uiTxt_Sweep_End_Freq = new Sunny.UI.UITextBox();
            this.uiLb_Step = new Sunny.UI.UILabel();
            this.uiTxt_Sweep_Step = new Sunny.UI.UITextBox();
            this.uiLb_DT = new Sunny.UI.UILabel();
            this.uiBtn_FixedStart = new Sunny.UI.UIButton();
            this.uiSplitContainer1 = new Sunny.UI.UISplitContainer();
            this.uiTabControl1 = new Sunny.UI.UITabControl();
            this.tabPage_Fixed = new System.Windows.Forms.TabPage();
            this.uiDouble_Amp_High = new Sunny.UI.UIDoubleUpDown();
            this.uiDouble_Amp_Low = new Sunny.UI.UIDoubleUpDown();
            this.uiDouble_FixFreq = new Sunny.UI.UIDoubleUpDown();
            this.uiLabel4 = new Sunny.UI.UILabel();
            this.uiLabel3 = new Sunny.UI.UILabel();
            this.uiTxt_Phase = new Sunny.UI.UITextBox();
            this.uiLb_Degree = new Sunny.UI.UILabel();
            this.uiLb_Amplitude = new Sunny.UI.UILabel();
            this.uiLb_Frequency = new Sunny.UI.UILabel();
            this.tabPage_Sweep = new System.Windows.Forms.TabPage();
            this.uiLb_EstimatedTime = new Sunny.UI.UILabel();
            this.uiDouble_DwellTime = new Sunny.UI.UIDoubleUpDown();
            this.uiCb_StepType = new Sunny.UI.UIComboBox();
            this.uiLabel9 = new Sunny.UI.UILabel();
            this.uiLabel5 = new Sunny.UI.UILabel();
            this.uiLabel6 = new Sunny.UI.UILabel();
            this.uiTxt_Sweep_Amp_High = new Sunny.UI.UITextBox();
            this.uiLabel7 = new Sunny.UI.UILabel();
            this.uiTxt_Sweep_Amp_Low = new Sunny.UI.UITextBox();
            this.uiChk_RandomFreq = new Sunny.UI.UICheckBox();
            this.uiLabel20 = new Sunny.UI.UILabel();
            this.uiDouble_Trailing = new Sunny.UI.UIDoubleUpDown();
            this.uiDouble_Leading = new Sunny.UI.UIDoubleUpDown();
            this.uiCb_Units = new Sunny.UI.UIComboBox();
            this.uiLabel19 = new Sunny.UI.UILabel();
            this.uiLabel18 = new Sunny.UI.UILabel();
            this.uiLabel17 = new Sunny.UI.UILabel();
            this.uiDouble_PulseDutyCycle = new Sunny.UI.UIDoubleUpDown();
            this.uiLabel16 = new Sunny.UI.UILabel();
            this.uiLabel15 = new Sunny.UI.UILabel();
            this.uiDouble_RandomIntervalTime = new Sunny.UI.UIDoubleUpDown();
            this.uiDouble_IntervalTime = new Sunny.UI.UILabel();
            this.uiTxt_Random_Amp_High_Max = new Sunny.UI.UITextBox();
            this.uiTxt_Random_Amp_High_Min = new Sunny.UI.UITextBox();
            this.uiTxt_Random_Amp_Low_Max = new Sunny.UI.UITextBox();
            this.uiTxt_Random_Amp_Low_Min = new Sunny.UI.UITextBox();
            this.uiLabel14 = new Sunny.UI.UILabel();
            this.uiLabel13 = new Sunny.UI.UILabel();
            this.uiLabel12 = new Sunny.UI.UILabel();
            this.uiLabel11 = new Sunny.UI.UILabel();
            this.uiChk_RandomAmp = new Sunny.UI.UICheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.uiProcessBar1 = new Sunny.UI.UIProcessBar();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.uiBtn_Connect = new Sunny.UI.UIButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.uiBtn_SweepStart = new Sunny.UI.UIButton();
            this.uiBtn_PanelTestControl = new Sunny.UI.UIButton();
            this.uiBtn_Pause = new Sunny.UI.UIButton();
            this.uiBtn_StopTest = new Sunny.UI.UIButton();
            this.uiChk_HighZ = new Sunny.UI.UICheckBox();
            this.uiLabel10 = new Sunny.UI.UILabel();
            this.uiDouble_IMP = new Sunny.UI.UIDoubleUpDown();
            this.uiLedStopwatch1 = new Sunny.UI.UILedStopwatch();
            this.uiLb_Status = new Sunny.UI.UILabel();
            this.uiLb_DevicePath = new Sunny.UI.UILabel();
            this.uiLabel8 = new Sunny.UI.UILabel();
            this.uiCb_Function = new Sunny.UI.UIComboBox();
            this.uiLabel2 = new Sunny.UI.UILabel();
            this.uiTxt_AM_Depth = new Sunny.UI.UITextBox();
            this.uiChk_Mudulation_En = new Sunny.UI.UICheckBox();
            this.uiLabel1 = new Sunny.UI.UILabel();
            this.uiTxt_AM_Freq = new Sunny.UI.UITextBox();
            ((System.ComponentModel.ISupportInitialize)(this.uiSplitContainer1)).BeginInit();
            this.uiSplitContainer1.Panel1.SuspendLayout();
            this.uiSplitContainer1.Panel2.SuspendLayout();
            this.uiSplitContainer1.SuspendLayout();
            this.uiTabControl1.SuspendLayout();
            this.tabPage_Fixed.SuspendLayout();
            this.tabPage_Sweep.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiTxt_Sweep_Start_Freq
            // 
            this.uiTxt_Sweep_Start_Freq.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTxt_Sweep_Start_Freq.DoubleValue = 1500D;
            this.uiTxt_Sweep_Start_Freq.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiTxt_Sweep_Start_Freq.IntValue = 1500;
            this.uiTxt_Sweep_Start_Freq.Location = new System.Drawing.Point(15, 48);
            this.uiTxt_Sweep_Start_Freq.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiTxt_Sweep_Start_Freq.MinimumSize = new System.Drawing.Size(2, 16);
            this.uiTxt_Sweep_Start_Freq.Name = "uiTxt_Sweep_Start_Freq";
            this.uiTxt_Sweep_Start_Freq.ShowText = false;
            this.uiTxt_Sweep_Start_Freq.Size = new System.Drawing.Size(246, 36);
            this.uiTxt_Sweep_Start_Freq.TabIndex = 0;
            this.uiTxt_Sweep_Start_Freq.Text = "1500";
            this.uiTxt_Sweep_Start_Freq.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTxt_Sweep_Start_Freq.Watermark = "";
            this.uiTxt_Sweep_Start_Freq.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLb_StartFreq
            // 
            this.uiLb_StartFreq.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLb_StartFreq.Location = new System.Drawing.Point(8, 0);
            this.uiLb_StartFreq.Name = "uiLb_StartFreq";
            this.uiLb_StartFreq.Size = new System.Drawing.Size(266, 44);
            this.uiLb_StartFreq.TabIndex = 1;
            this.uiLb_StartFreq.Text = "Start Frequence(kHz)";
            this.uiLb_StartFreq.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLb_StartFreq.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLb_EndFreq
            // 
            this.uiLb_EndFreq.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLb_EndFreq.Location = new System.Drawing.Point(302, 0);
            this.uiLb_EndFreq.Name = "uiLb_EndFreq";
            this.uiLb_EndFreq.Size = new System.Drawing.Size(266, 44);
            this.uiLb_EndFreq.TabIndex = 3;
            this.uiLb_EndFreq.Text = "End Frequence(kHz)";
            this.uiLb_EndFreq.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLb_EndFreq.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTxt_Sweep_End_Freq
            // 
            this.uiTxt_Sweep_End_Freq.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTxt_Sweep_End_Freq.DoubleValue = 85000D;
            this.uiTxt_Sweep_End_Freq.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiTxt_Sweep_End_Freq.IntValue = 85000;
            this.uiTxt_Sweep_End_Freq.Location = new System.Drawing.Point(308, 48);
            this.uiTxt_Sweep_End_Freq.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiTxt_Sweep_End_Freq.MinimumSize = new System.Drawing.Size(2, 16);
            this.uiTxt_Sweep_End_Freq.Name = "uiTxt_Sweep_End_Freq";
            this.uiTxt_Sweep_End_Freq.ShowText = false;
            this.uiTxt_Sweep_End_Freq.Size = new System.Drawing.Size(242, 36);
            this.uiTxt_Sweep_End_Freq.TabIndex = 2;
            this.uiTxt_Sweep_End_Freq.Text = "85000";
            this.uiTxt_Sweep_End_Freq.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTxt_Sweep_End_Freq.Watermark = "";
            this.uiTxt_Sweep_End_Freq.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLb_Step
            // 
            this.uiLb_Step.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLb_Step.Location = new System.Drawing.Point(1036, 0);
            this.uiLb_Step.Name = "uiLb_Step";
            this.uiLb_Step.Size = new System.Drawing.Size(159, 44);
            this.uiLb_Step.TabIndex = 5;
            this.uiLb_Step.Text = "Step(%)";
            this.uiLb_Step.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLb_Step.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTxt_Sweep_Step
            // 
            this.uiTxt_Sweep_Step.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTxt_Sweep_Step.DoubleValue = 10D;
            this.uiTxt_Sweep_Step.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiTxt_Sweep_Step.IntValue = 10;
            this.uiTxt_Sweep_Step.Location = new System.Drawing.Point(1040, 48);
            this.uiTxt_Sweep_Step.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiTxt_Sweep_Step.MinimumSize = new System.Drawing.Size(2, 16);
            this.uiTxt_Sweep_Step.Name = "uiTxt_Sweep_Step";
            this.uiTxt_Sweep_Step.ShowText = false;
            this.uiTxt_Sweep_Step.Size = new System.Drawing.Size(146, 36);
            this.uiTxt_Sweep_Step.TabIndex = 4;
            this.uiTxt_Sweep_Step.Text = "10";
            this.uiTxt_Sweep_Step.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTxt_Sweep_Step.Watermark = "";
            this.uiTxt_Sweep_Step.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLb_DT
            // 
            this.uiLb_DT.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLb_DT.Location = new System.Drawing.Point(1216, 0);
            this.uiLb_DT.Name = "uiLb_DT";
            this.uiLb_DT.Size = new System.Drawing.Size(194, 44);
            this.uiLb_DT.TabIndex = 7;
            this.uiLb_DT.Text = "Dwell Time(s)";
            this.uiLb_DT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLb_DT.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiBtn_FixedStart
            // 
            this.uiBtn_FixedStart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiBtn_FixedStart.Enabled = false;
            this.uiBtn_FixedStart.FillColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_FixedStart.FillColor2 = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_FixedStart.FillHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            this.uiBtn_FixedStart.FillPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_FixedStart.FillSelectedColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_FixedStart.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiBtn_FixedStart.Location = new System.Drawing.Point(3, 3);
            this.uiBtn_FixedStart.MinimumSize = new System.Drawing.Size(2, 2);
            this.uiBtn_FixedStart.Name = "uiBtn_FixedStart";
            this.uiBtn_FixedStart.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_FixedStart.RectHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            this.uiBtn_FixedStart.RectPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_FixedStart.RectSelectedColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_FixedStart.Size = new System.Drawing.Size(154, 58);
            this.uiBtn_FixedStart.Style = Sunny.UI.UIStyle.Orange;
            this.uiBtn_FixedStart.TabIndex = 8;
            this.uiBtn_FixedStart.Text = "Fixed Start";
            this.uiBtn_FixedStart.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiBtn_FixedStart.Click += new System.EventHandler(this.uiBtn_FixedStart_Click);
            // 
            // uiSplitContainer1
            // 
            this.uiSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            this.uiSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiSplitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.uiSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.uiSplitContainer1.MinimumSize = new System.Drawing.Size(20, 20);
            this.uiSplitContainer1.Name = "uiSplitContainer1";
            this.uiSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // uiSplitContainer1.Panel1
            // 
            this.uiSplitContainer1.Panel1.Controls.Add(this.uiTabControl1);
            // 
            // uiSplitContainer1.Panel2
            // 
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiChk_RandomFreq);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLabel20);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiDouble_Trailing);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiDouble_Leading);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiCb_Units);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLabel19);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLabel18);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLabel17);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiDouble_PulseDutyCycle);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLabel16);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLabel15);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiDouble_RandomIntervalTime);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiDouble_IntervalTime);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiTxt_Random_Amp_High_Max);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiTxt_Random_Amp_High_Min);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiTxt_Random_Amp_Low_Max);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiTxt_Random_Amp_Low_Min);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLabel14);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLabel13);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLabel12);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLabel11);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiChk_RandomAmp);
            this.uiSplitContainer1.Panel2.Controls.Add(this.panel1);
            this.uiSplitContainer1.Panel2.Controls.Add(this.panel4);
            this.uiSplitContainer1.Panel2.Controls.Add(this.flowLayoutPanel2);
            this.uiSplitContainer1.Panel2.Controls.Add(this.flowLayoutPanel1);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiChk_HighZ);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLabel10);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiDouble_IMP);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLedStopwatch1);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLb_Status);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLb_DevicePath);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLabel8);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiCb_Function);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLabel2);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiTxt_AM_Depth);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiChk_Mudulation_En);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiLabel1);
            this.uiSplitContainer1.Panel2.Controls.Add(this.uiTxt_AM_Freq);
            this.uiSplitContainer1.Size = new System.Drawing.Size(1473, 845);
            this.uiSplitContainer1.SplitterDistance = 195;
            this.uiSplitContainer1.SplitterWidth = 16;
            this.uiSplitContainer1.TabIndex = 9;
            this.uiSplitContainer1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTabControl1
            // 
            this.uiTabControl1.Controls.Add(this.tabPage_Fixed);
            this.uiTabControl1.Controls.Add(this.tabPage_Sweep);
            this.uiTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiTabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.uiTabControl1.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiTabControl1.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiTabControl1.Frame = null;
            this.uiTabControl1.ItemSize = new System.Drawing.Size(150, 40);
            this.uiTabControl1.Location = new System.Drawing.Point(0, 0);
            this.uiTabControl1.MainPage = "";
            this.uiTabControl1.Name = "uiTabControl1";
            this.uiTabControl1.SelectedIndex = 0;
            this.uiTabControl1.Size = new System.Drawing.Size(1473, 195);
            this.uiTabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.uiTabControl1.Style = Sunny.UI.UIStyle.Orange;
            this.uiTabControl1.TabIndex = 0;
            this.uiTabControl1.TabSelectedForeColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiTabControl1.TabSelectedHighColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiTabControl1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tabPage_Fixed
            // 
            this.tabPage_Fixed.BackColor = System.Drawing.Color.FromArgb(253, 249, 241);
            this.tabPage_Fixed.Controls.Add(this.uiDouble_Amp_High);
            this.tabPage_Fixed.Controls.Add(this.uiDouble_Amp_Low);
            this.tabPage_Fixed.Controls.Add(this.uiDouble_FixFreq);
            this.tabPage_Fixed.Controls.Add(this.uiLabel4);
            this.tabPage_Fixed.Controls.Add(this.uiLabel3);
            this.tabPage_Fixed.Controls.Add(this.uiTxt_Phase);
            this.tabPage_Fixed.Controls.Add(this.uiLb_Degree);
            this.tabPage_Fixed.Controls.Add(this.uiLb_Amplitude);
            this.tabPage_Fixed.Controls.Add(this.uiLb_Frequency);
            this.tabPage_Fixed.Location = new System.Drawing.Point(0, 40);
            this.tabPage_Fixed.Name = "tabPage_Fixed";
            this.tabPage_Fixed.Size = new System.Drawing.Size(1473, 155);
            this.tabPage_Fixed.TabIndex = 0;
            this.tabPage_Fixed.Text = "Fixed";
            // 
            // uiDouble_Amp_High
            // 
            this.uiDouble_Amp_High.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_Amp_High.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_Amp_High.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiDouble_Amp_High.HasMaximum = true;
            this.uiDouble_Amp_High.HasMinimum = true;
            this.uiDouble_Amp_High.Location = new System.Drawing.Point(394, 76);
            this.uiDouble_Amp_High.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiDouble_Amp_High.Maximum = 100D;
            this.uiDouble_Amp_High.MaximumEnabled = true;
            this.uiDouble_Amp_High.Minimum = 0D;
            this.uiDouble_Amp_High.MinimumEnabled = true;
            this.uiDouble_Amp_High.MinimumSize = new System.Drawing.Size(100, 0);
            this.uiDouble_Amp_High.Name = "uiDouble_Amp_High";
            this.uiDouble_Amp_High.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiDouble_Amp_High.ShowText = false;
            this.uiDouble_Amp_High.Size = new System.Drawing.Size(150, 39);
            this.uiDouble_Amp_High.Style = Sunny.UI.UIStyle.Orange;
            this.uiDouble_Amp_High.TabIndex = 13;
            this.uiDouble_Amp_High.Text = "uiDoubleUpDown2";
            this.uiDouble_Amp_High.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiDouble_Amp_High.Value = 5D;
            this.uiDouble_Amp_High.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiDouble_Amp_Low
            // 
            this.uiDouble_Amp_Low.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_Amp_Low.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_Amp_Low.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiDouble_Amp_Low.HasMaximum = true;
            this.uiDouble_Amp_Low.HasMinimum = true;
            this.uiDouble_Amp_Low.Location = new System.Drawing.Point(226, 76);
            this.uiDouble_Amp_Low.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiDouble_Amp_Low.Maximum = 0D;
            this.uiDouble_Amp_Low.MaximumEnabled = true;
            this.uiDouble_Amp_Low.Minimum = -100D;
            this.uiDouble_Amp_Low.MinimumEnabled = true;
            this.uiDouble_Amp_Low.MinimumSize = new System.Drawing.Size(100, 0);
            this.uiDouble_Amp_Low.Name = "uiDouble_Amp_Low";
            this.uiDouble_Amp_Low.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiDouble_Amp_Low.ShowText = false;
            this.uiDouble_Amp_Low.Size = new System.Drawing.Size(150, 39);
            this.uiDouble_Amp_Low.Style = Sunny.UI.UIStyle.Orange;
            this.uiDouble_Amp_Low.TabIndex = 12;
            this.uiDouble_Amp_Low.Text = "uiDoubleUpDown1";
            this.uiDouble_Amp_Low.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiDouble_Amp_Low.Value = -5D;
            this.uiDouble_Amp_Low.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiDouble_FixFreq
            // 
            this.uiDouble_FixFreq.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_FixFreq.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_FixFreq.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiDouble_FixFreq.HasMinimum = true;
            this.uiDouble_FixFreq.Location = new System.Drawing.Point(9, 48);
            this.uiDouble_FixFreq.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiDouble_FixFreq.Minimum = 0D;
            this.uiDouble_FixFreq.MinimumEnabled = true;
            this.uiDouble_FixFreq.MinimumSize = new System.Drawing.Size(100, 0);
            this.uiDouble_FixFreq.Name = "uiDouble_FixFreq";
            this.uiDouble_FixFreq.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiDouble_FixFreq.ShowText = false;
            this.uiDouble_FixFreq.Size = new System.Drawing.Size(184, 58);
            this.uiDouble_FixFreq.Style = Sunny.UI.UIStyle.Orange;
            this.uiDouble_FixFreq.TabIndex = 11;
            this.uiDouble_FixFreq.Text = "uiDoubleUpDown1";
            this.uiDouble_FixFreq.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiDouble_FixFreq.Value = 1500D;
            this.uiDouble_FixFreq.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiDouble_FixFreq.ValueChanged += new Sunny.UI.UIDoubleUpDown.OnValueChanged(this.uiDouble_FixFreq_ValueChanged);
            // 
            // uiLabel4
            // 
            this.uiLabel4.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel4.Location = new System.Drawing.Point(248, 38);
            this.uiLabel4.Name = "uiLabel4";
            this.uiLabel4.Size = new System.Drawing.Size(108, 44);
            this.uiLabel4.TabIndex = 10;
            this.uiLabel4.Text = "Low(Vp)";
            this.uiLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel4.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel3
            // 
            this.uiLabel3.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel3.Location = new System.Drawing.Point(412, 38);
            this.uiLabel3.Name = "uiLabel3";
            this.uiLabel3.Size = new System.Drawing.Size(118, 44);
            this.uiLabel3.TabIndex = 9;
            this.uiLabel3.Text = "High(Vp)";
            this.uiLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel3.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTxt_Phase
            // 
            this.uiTxt_Phase.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTxt_Phase.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiTxt_Phase.Location = new System.Drawing.Point(573, 48);
            this.uiTxt_Phase.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiTxt_Phase.MinimumSize = new System.Drawing.Size(2, 16);
            this.uiTxt_Phase.Name = "uiTxt_Phase";
            this.uiTxt_Phase.ShowText = false;
            this.uiTxt_Phase.Size = new System.Drawing.Size(189, 36);
            this.uiTxt_Phase.TabIndex = 7;
            this.uiTxt_Phase.Text = "0";
            this.uiTxt_Phase.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTxt_Phase.Watermark = "";
            this.uiTxt_Phase.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLb_Degree
            // 
            this.uiLb_Degree.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLb_Degree.Location = new System.Drawing.Point(567, 0);
            this.uiLb_Degree.Name = "uiLb_Degree";
            this.uiLb_Degree.Size = new System.Drawing.Size(148, 44);
            this.uiLb_Degree.TabIndex = 6;
            this.uiLb_Degree.Text = "Phase(DEG)";
            this.uiLb_Degree.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLb_Degree.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLb_Amplitude
            // 
            this.uiLb_Amplitude.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLb_Amplitude.Location = new System.Drawing.Point(312, 0);
            this.uiLb_Amplitude.Name = "uiLb_Amplitude";
            this.uiLb_Amplitude.Size = new System.Drawing.Size(146, 44);
            this.uiLb_Amplitude.TabIndex = 5;
            this.uiLb_Amplitude.Text = "Amplitude";
            this.uiLb_Amplitude.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLb_Amplitude.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLb_Frequency
            // 
            this.uiLb_Frequency.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLb_Frequency.Location = new System.Drawing.Point(3, 0);
            this.uiLb_Frequency.Name = "uiLb_Frequency";
            this.uiLb_Frequency.Size = new System.Drawing.Size(266, 44);
            this.uiLb_Frequency.TabIndex = 3;
            this.uiLb_Frequency.Text = "Frequence(kHz)";
            this.uiLb_Frequency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLb_Frequency.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tabPage_Sweep
            // 
            this.tabPage_Sweep.BackColor = System.Drawing.Color.FromArgb(253, 249, 241);
            this.tabPage_Sweep.Controls.Add(this.uiLb_EstimatedTime);
            this.tabPage_Sweep.Controls.Add(this.uiDouble_DwellTime);
            this.tabPage_Sweep.Controls.Add(this.uiCb_StepType);
            this.tabPage_Sweep.Controls.Add(this.uiLabel9);
            this.tabPage_Sweep.Controls.Add(this.uiLabel5);
            this.tabPage_Sweep.Controls.Add(this.uiLabel6);
            this.tabPage_Sweep.Controls.Add(this.uiTxt_Sweep_Amp_High);
            this.tabPage_Sweep.Controls.Add(this.uiLabel7);
            this.tabPage_Sweep.Controls.Add(this.uiTxt_Sweep_Amp_Low);
            this.tabPage_Sweep.Controls.Add(this.uiLb_StartFreq);
            this.tabPage_Sweep.Controls.Add(this.uiTxt_Sweep_Start_Freq);
            this.tabPage_Sweep.Controls.Add(this.uiTxt_Sweep_End_Freq);
            this.tabPage_Sweep.Controls.Add(this.uiLb_EndFreq);
            this.tabPage_Sweep.Controls.Add(this.uiLb_Step);
            this.tabPage_Sweep.Controls.Add(this.uiLb_DT);
            this.tabPage_Sweep.Controls.Add(this.uiTxt_Sweep_Step);
            this.tabPage_Sweep.Location = new System.Drawing.Point(0, 40);
            this.tabPage_Sweep.Name = "tabPage_Sweep";
            this.tabPage_Sweep.Size = new System.Drawing.Size(200, 60);
            this.tabPage_Sweep.TabIndex = 1;
            this.tabPage_Sweep.Text = "Sweep";
            // 
            // uiLb_EstimatedTime
            // 
            this.uiLb_EstimatedTime.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLb_EstimatedTime.Location = new System.Drawing.Point(804, 92);
            this.uiLb_EstimatedTime.Name = "uiLb_EstimatedTime";
            this.uiLb_EstimatedTime.Size = new System.Drawing.Size(776, 44);
            this.uiLb_EstimatedTime.TabIndex = 24;
            this.uiLb_EstimatedTime.Text = "預估時間 :";
            this.uiLb_EstimatedTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLb_EstimatedTime.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiDouble_DwellTime
            // 
            this.uiDouble_DwellTime.DecimalPlaces = 2;
            this.uiDouble_DwellTime.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_DwellTime.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_DwellTime.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiDouble_DwellTime.HasMinimum = true;
            this.uiDouble_DwellTime.Location = new System.Drawing.Point(1214, 45);
            this.uiDouble_DwellTime.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiDouble_DwellTime.Maximum = 100D;
            this.uiDouble_DwellTime.Minimum = 0D;
            this.uiDouble_DwellTime.MinimumEnabled = true;
            this.uiDouble_DwellTime.MinimumSize = new System.Drawing.Size(100, 0);
            this.uiDouble_DwellTime.Name = "uiDouble_DwellTime";
            this.uiDouble_DwellTime.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiDouble_DwellTime.ShowText = false;
            this.uiDouble_DwellTime.Size = new System.Drawing.Size(168, 39);
            this.uiDouble_DwellTime.Style = Sunny.UI.UIStyle.Orange;
            this.uiDouble_DwellTime.TabIndex = 14;
            this.uiDouble_DwellTime.Text = "uiDoubleUpDown2";
            this.uiDouble_DwellTime.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiDouble_DwellTime.Value = 3D;
            this.uiDouble_DwellTime.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiDouble_DwellTime.ValueChanged += new Sunny.UI.UIDoubleUpDown.OnValueChanged(this.uiDouble_DwellTime_ValueChanged);
            // 
            // uiCb_StepType
            // 
            this.uiCb_StepType.DataSource = null;
            this.uiCb_StepType.FillColor = System.Drawing.Color.White;
            this.uiCb_StepType.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiCb_StepType.Location = new System.Drawing.Point(808, 48);
            this.uiCb_StepType.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiCb_StepType.MinimumSize = new System.Drawing.Size(63, 0);
            this.uiCb_StepType.Name = "uiCb_StepType";
            this.uiCb_StepType.Padding = new System.Windows.Forms.Padding(0, 0, 45, 3);
            this.uiCb_StepType.Size = new System.Drawing.Size(204, 38);
            this.uiCb_StepType.TabIndex = 23;
            this.uiCb_StepType.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiCb_StepType.Watermark = "";
            this.uiCb_StepType.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiCb_StepType.SelectedIndexChanged += new System.EventHandler(this.uiCb_StepType_SelectedIndexChanged);
            // 
            // uiLabel9
            // 
            this.uiLabel9.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel9.Location = new System.Drawing.Point(804, 0);
            this.uiLabel9.Name = "uiLabel9";
            this.uiLabel9.Size = new System.Drawing.Size(196, 44);
            this.uiLabel9.TabIndex = 22;
            this.uiLabel9.Text = "Step Type";
            this.uiLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel9.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel5
            // 
            this.uiLabel5.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel5.Location = new System.Drawing.Point(569, 33);
            this.uiLabel5.Name = "uiLabel5";
            this.uiLabel5.Size = new System.Drawing.Size(108, 44);
            this.uiLabel5.TabIndex = 15;
            this.uiLabel5.Text = "Low(V)";
            this.uiLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel5.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel6
            // 
            this.uiLabel6.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel6.Location = new System.Drawing.Point(682, 33);
            this.uiLabel6.Name = "uiLabel6";
            this.uiLabel6.Size = new System.Drawing.Size(118, 44);
            this.uiLabel6.TabIndex = 14;
            this.uiLabel6.Text = "High(V)";
            this.uiLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel6.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTxt_Sweep_Amp_High
            // 
            this.uiTxt_Sweep_Amp_High.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTxt_Sweep_Amp_High.DoubleValue = 5D;
            this.uiTxt_Sweep_Amp_High.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiTxt_Sweep_Amp_High.IntValue = 5;
            this.uiTxt_Sweep_Amp_High.Location = new System.Drawing.Point(688, 78);
            this.uiTxt_Sweep_Amp_High.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiTxt_Sweep_Amp_High.MinimumSize = new System.Drawing.Size(2, 16);
            this.uiTxt_Sweep_Amp_High.Name = "uiTxt_Sweep_Amp_High";
            this.uiTxt_Sweep_Amp_High.ShowText = false;
            this.uiTxt_Sweep_Amp_High.Size = new System.Drawing.Size(74, 36);
            this.uiTxt_Sweep_Amp_High.TabIndex = 13;
            this.uiTxt_Sweep_Amp_High.Text = "5";
            this.uiTxt_Sweep_Amp_High.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTxt_Sweep_Amp_High.Watermark = "";
            this.uiTxt_Sweep_Amp_High.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel7
            // 
            this.uiLabel7.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel7.Location = new System.Drawing.Point(616, 0);
            this.uiLabel7.Name = "uiLabel7";
            this.uiLabel7.Size = new System.Drawing.Size(146, 44);
            this.uiLabel7.TabIndex = 12;
            this.uiLabel7.Text = "Amplitude";
            this.uiLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel7.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTxt_Sweep_Amp_Low
            // 
            this.uiTxt_Sweep_Amp_Low.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTxt_Sweep_Amp_Low.DoubleValue = -5D;
            this.uiTxt_Sweep_Amp_Low.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiTxt_Sweep_Amp_Low.IntValue = -5;
            this.uiTxt_Sweep_Amp_Low.Location = new System.Drawing.Point(572, 78);
            this.uiTxt_Sweep_Amp_Low.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiTxt_Sweep_Amp_Low.MinimumSize = new System.Drawing.Size(2, 16);
            this.uiTxt_Sweep_Amp_Low.Name = "uiTxt_Sweep_Amp_Low";
            this.uiTxt_Sweep_Amp_Low.ShowText = false;
            this.uiTxt_Sweep_Amp_Low.Size = new System.Drawing.Size(74, 36);
            this.uiTxt_Sweep_Amp_Low.TabIndex = 11;
            this.uiTxt_Sweep_Amp_Low.Text = "-5";
            this.uiTxt_Sweep_Amp_Low.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTxt_Sweep_Amp_Low.Watermark = "";
            this.uiTxt_Sweep_Amp_Low.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiChk_RandomFreq
            // 
            this.uiChk_RandomFreq.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiChk_RandomFreq.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiChk_RandomFreq.Location = new System.Drawing.Point(561, 242);
            this.uiChk_RandomFreq.MinimumSize = new System.Drawing.Size(2, 2);
            this.uiChk_RandomFreq.Name = "uiChk_RandomFreq";
            this.uiChk_RandomFreq.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.uiChk_RandomFreq.Size = new System.Drawing.Size(281, 30);
            this.uiChk_RandomFreq.TabIndex = 51;
            this.uiChk_RandomFreq.Text = "Random Frequence";
            this.uiChk_RandomFreq.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel20
            // 
            this.uiLabel20.AutoSize = true;
            this.uiLabel20.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel20.Location = new System.Drawing.Point(260, 316);
            this.uiLabel20.Name = "uiLabel20";
            this.uiLabel20.Size = new System.Drawing.Size(49, 21);
            this.uiLabel20.TabIndex = 50;
            this.uiLabel20.Text = "Units";
            this.uiLabel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel20.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiDouble_Trailing
            // 
            this.uiDouble_Trailing.DecimalPlaces = 2;
            this.uiDouble_Trailing.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_Trailing.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_Trailing.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiDouble_Trailing.HasMaximum = true;
            this.uiDouble_Trailing.HasMinimum = true;
            this.uiDouble_Trailing.Location = new System.Drawing.Point(118, 354);
            this.uiDouble_Trailing.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiDouble_Trailing.Maximum = 2000D;
            this.uiDouble_Trailing.MaximumEnabled = true;
            this.uiDouble_Trailing.Minimum = 5D;
            this.uiDouble_Trailing.MinimumEnabled = true;
            this.uiDouble_Trailing.MinimumSize = new System.Drawing.Size(100, 0);
            this.uiDouble_Trailing.Name = "uiDouble_Trailing";
            this.uiDouble_Trailing.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiDouble_Trailing.ShowText = false;
            this.uiDouble_Trailing.Size = new System.Drawing.Size(133, 28);
            this.uiDouble_Trailing.Style = Sunny.UI.UIStyle.Orange;
            this.uiDouble_Trailing.TabIndex = 45;
            this.uiDouble_Trailing.Text = "uiDoubleUpDown2";
            this.uiDouble_Trailing.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiDouble_Trailing.Value = 5D;
            this.uiDouble_Trailing.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiDouble_Leading
            // 
            this.uiDouble_Leading.DecimalPlaces = 2;
            this.uiDouble_Leading.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_Leading.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_Leading.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiDouble_Leading.HasMaximum = true;
            this.uiDouble_Leading.HasMinimum = true;
            this.uiDouble_Leading.Location = new System.Drawing.Point(118, 314);
            this.uiDouble_Leading.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiDouble_Leading.Maximum = 2000D;
            this.uiDouble_Leading.MaximumEnabled = true;
            this.uiDouble_Leading.Minimum = 5D;
            this.uiDouble_Leading.MinimumEnabled = true;
            this.uiDouble_Leading.MinimumSize = new System.Drawing.Size(100, 0);
            this.uiDouble_Leading.Name = "uiDouble_Leading";
            this.uiDouble_Leading.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiDouble_Leading.ShowText = false;
            this.uiDouble_Leading.Size = new System.Drawing.Size(133, 28);
            this.uiDouble_Leading.Style = Sunny.UI.UIStyle.Orange;
            this.uiDouble_Leading.TabIndex = 49;
            this.uiDouble_Leading.Text = "uiDoubleUpDown2";
            this.uiDouble_Leading.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiDouble_Leading.Value = 5D;
            this.uiDouble_Leading.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiCb_Units
            // 
            this.uiCb_Units.DataSource = null;
            this.uiCb_Units.FillColor = System.Drawing.Color.White;
            this.uiCb_Units.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiCb_Units.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiCb_Units.ItemHoverColor = System.Drawing.Color.FromArgb(248, 235, 212);
            this.uiCb_Units.ItemRectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiCb_Units.ItemSelectBackColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiCb_Units.ItemSelectForeColor = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiCb_Units.Location = new System.Drawing.Point(263, 347);
            this.uiCb_Units.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiCb_Units.MinimumSize = new System.Drawing.Size(63, 0);
            this.uiCb_Units.Name = "uiCb_Units";
            this.uiCb_Units.Padding = new System.Windows.Forms.Padding(0, 0, 45, 3);
            this.uiCb_Units.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiCb_Units.Size = new System.Drawing.Size(144, 35);
            this.uiCb_Units.Style = Sunny.UI.UIStyle.Orange;
            this.uiCb_Units.TabIndex = 48;
            this.uiCb_Units.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiCb_Units.Watermark = "";
            this.uiCb_Units.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiCb_Units.SelectedIndexChanged += new System.EventHandler(this.uiCb_Function_SelectedIndexChanged);
            // 
            // uiLabel19
            // 
            this.uiLabel19.AutoSize = true;
            this.uiLabel19.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel19.Location = new System.Drawing.Point(254, 279);
            this.uiLabel19.Name = "uiLabel19";
            this.uiLabel19.Size = new System.Drawing.Size(24, 21);
            this.uiLabel19.TabIndex = 47;
            this.uiLabel19.Text = "%";
            this.uiLabel19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel19.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel18
            // 
            this.uiLabel18.AutoSize = true;
            this.uiLabel18.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel18.Location = new System.Drawing.Point(15, 356);
            this.uiLabel18.Name = "uiLabel18";
            this.uiLabel18.Size = new System.Drawing.Size(66, 21);
            this.uiLabel18.TabIndex = 46;
            this.uiLabel18.Text = "Trailing";
            this.uiLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel18.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel17
            // 
            this.uiLabel17.AutoSize = true;
            this.uiLabel17.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel17.Location = new System.Drawing.Point(15, 316);
            this.uiLabel17.Name = "uiLabel17";
            this.uiLabel17.Size = new System.Drawing.Size(70, 21);
            this.uiLabel17.TabIndex = 45;
            this.uiLabel17.Text = "Leading";
            this.uiLabel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel17.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiDouble_PulseDutyCycle
            // 
            this.uiDouble_PulseDutyCycle.DecimalPlaces = 3;
            this.uiDouble_PulseDutyCycle.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_PulseDutyCycle.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_PulseDutyCycle.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiDouble_PulseDutyCycle.HasMinimum = true;
            this.uiDouble_PulseDutyCycle.Location = new System.Drawing.Point(118, 276);
            this.uiDouble_PulseDutyCycle.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiDouble_PulseDutyCycle.Maximum = 100D;
            this.uiDouble_PulseDutyCycle.Minimum = 0D;
            this.uiDouble_PulseDutyCycle.MinimumEnabled = true;
            this.uiDouble_PulseDutyCycle.MinimumSize = new System.Drawing.Size(100, 0);
            this.uiDouble_PulseDutyCycle.Name = "uiDouble_PulseDutyCycle";
            this.uiDouble_PulseDutyCycle.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiDouble_PulseDutyCycle.ShowText = false;
            this.uiDouble_PulseDutyCycle.Size = new System.Drawing.Size(133, 28);
            this.uiDouble_PulseDutyCycle.Style = Sunny.UI.UIStyle.Orange;
            this.uiDouble_PulseDutyCycle.TabIndex = 44;
            this.uiDouble_PulseDutyCycle.Text = "uiDoubleUpDown2";
            this.uiDouble_PulseDutyCycle.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiDouble_PulseDutyCycle.Value = 3D;
            this.uiDouble_PulseDutyCycle.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel16
            // 
            this.uiLabel16.AutoSize = true;
            this.uiLabel16.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel16.Location = new System.Drawing.Point(14, 280);
            this.uiLabel16.Name = "uiLabel16";
            this.uiLabel16.Size = new System.Drawing.Size(98, 21);
            this.uiLabel16.TabIndex = 43;
            this.uiLabel16.Text = "Duty Cycles";
            this.uiLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel16.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel15
            // 
            this.uiLabel15.AutoSize = true;
            this.uiLabel15.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel15.Location = new System.Drawing.Point(14, 250);
            this.uiLabel15.Name = "uiLabel15";
            this.uiLabel15.Size = new System.Drawing.Size(109, 21);
            this.uiLabel15.TabIndex = 42;
            this.uiLabel15.Text = "Pulse Setting";
            this.uiLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel15.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiDouble_RandomIntervalTime
            // 
            this.uiDouble_RandomIntervalTime.DecimalPlaces = 2;
            this.uiDouble_RandomIntervalTime.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_RandomIntervalTime.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_RandomIntervalTime.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiDouble_RandomIntervalTime.HasMinimum = true;
            this.uiDouble_RandomIntervalTime.Location = new System.Drawing.Point(721, 203);
            this.uiDouble_RandomIntervalTime.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiDouble_RandomIntervalTime.Maximum = 100D;
            this.uiDouble_RandomIntervalTime.Minimum = 0D;
            this.uiDouble_RandomIntervalTime.MinimumEnabled = true;
            this.uiDouble_RandomIntervalTime.MinimumSize = new System.Drawing.Size(100, 0);
            this.uiDouble_RandomIntervalTime.Name = "uiDouble_RandomIntervalTime";
            this.uiDouble_RandomIntervalTime.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiDouble_RandomIntervalTime.ShowText = false;
            this.uiDouble_RandomIntervalTime.Size = new System.Drawing.Size(168, 28);
            this.uiDouble_RandomIntervalTime.Style = Sunny.UI.UIStyle.Orange;
            this.uiDouble_RandomIntervalTime.TabIndex = 41;
            this.uiDouble_RandomIntervalTime.Text = "uiDoubleUpDown2";
            this.uiDouble_RandomIntervalTime.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiDouble_RandomIntervalTime.Value = 3D;
            this.uiDouble_RandomIntervalTime.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiDouble_IntervalTime
            // 
            this.uiDouble_IntervalTime.AutoSize = true;
            this.uiDouble_IntervalTime.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiDouble_IntervalTime.Location = new System.Drawing.Point(567, 204);
            this.uiDouble_IntervalTime.Name = "uiDouble_IntervalTime";
            this.uiDouble_IntervalTime.Size = new System.Drawing.Size(123, 21);
            this.uiDouble_IntervalTime.TabIndex = 40;
            this.uiDouble_IntervalTime.Text = "Interval time(s)";
            this.uiDouble_IntervalTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiDouble_IntervalTime.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTxt_Random_Amp_High_Max
            // 
            this.uiTxt_Random_Amp_High_Max.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTxt_Random_Amp_High_Max.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiTxt_Random_Amp_High_Max.Location = new System.Drawing.Point(794, 173);
            this.uiTxt_Random_Amp_High_Max.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiTxt_Random_Amp_High_Max.MinimumSize = new System.Drawing.Size(2, 16);
            this.uiTxt_Random_Amp_High_Max.Name = "uiTxt_Random_Amp_High_Max";
            this.uiTxt_Random_Amp_High_Max.ShowText = false;
            this.uiTxt_Random_Amp_High_Max.Size = new System.Drawing.Size(50, 25);
            this.uiTxt_Random_Amp_High_Max.TabIndex = 39;
            this.uiTxt_Random_Amp_High_Max.Text = "0";
            this.uiTxt_Random_Amp_High_Max.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTxt_Random_Amp_High_Max.Watermark = "";
            this.uiTxt_Random_Amp_High_Max.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTxt_Random_Amp_High_Min
            // 
            this.uiTxt_Random_Amp_High_Min.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTxt_Random_Amp_High_Min.DoubleValue = -10D;
            this.uiTxt_Random_Amp_High_Min.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiTxt_Random_Amp_High_Min.IntValue = -10;
            this.uiTxt_Random_Amp_High_Min.Location = new System.Drawing.Point(721, 172);
            this.uiTxt_Random_Amp_High_Min.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiTxt_Random_Amp_High_Min.MinimumSize = new System.Drawing.Size(2, 16);
            this.uiTxt_Random_Amp_High_Min.Name = "uiTxt_Random_Amp_High_Min";
            this.uiTxt_Random_Amp_High_Min.ShowText = false;
            this.uiTxt_Random_Amp_High_Min.Size = new System.Drawing.Size(50, 24);
            this.uiTxt_Random_Amp_High_Min.TabIndex = 38;
            this.uiTxt_Random_Amp_High_Min.Text = "-10";
            this.uiTxt_Random_Amp_High_Min.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTxt_Random_Amp_High_Min.Watermark = "";
            this.uiTxt_Random_Amp_High_Min.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTxt_Random_Amp_Low_Max
            // 
            this.uiTxt_Random_Amp_Low_Max.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTxt_Random_Amp_Low_Max.DoubleValue = 10D;
            this.uiTxt_Random_Amp_Low_Max.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiTxt_Random_Amp_Low_Max.IntValue = 10;
            this.uiTxt_Random_Amp_Low_Max.Location = new System.Drawing.Point(794, 140);
            this.uiTxt_Random_Amp_Low_Max.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiTxt_Random_Amp_Low_Max.MinimumSize = new System.Drawing.Size(2, 16);
            this.uiTxt_Random_Amp_Low_Max.Name = "uiTxt_Random_Amp_Low_Max";
            this.uiTxt_Random_Amp_Low_Max.ShowText = false;
            this.uiTxt_Random_Amp_Low_Max.Size = new System.Drawing.Size(50, 27);
            this.uiTxt_Random_Amp_Low_Max.TabIndex = 37;
            this.uiTxt_Random_Amp_Low_Max.Text = "10";
            this.uiTxt_Random_Amp_Low_Max.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTxt_Random_Amp_Low_Max.Watermark = "";
            this.uiTxt_Random_Amp_Low_Max.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTxt_Random_Amp_Low_Min
            // 
            this.uiTxt_Random_Amp_Low_Min.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTxt_Random_Amp_Low_Min.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiTxt_Random_Amp_Low_Min.Location = new System.Drawing.Point(721, 141);
            this.uiTxt_Random_Amp_Low_Min.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiTxt_Random_Amp_Low_Min.MinimumSize = new System.Drawing.Size(2, 16);
            this.uiTxt_Random_Amp_Low_Min.Name = "uiTxt_Random_Amp_Low_Min";
            this.uiTxt_Random_Amp_Low_Min.ShowText = false;
            this.uiTxt_Random_Amp_Low_Min.Size = new System.Drawing.Size(50, 26);
            this.uiTxt_Random_Amp_Low_Min.TabIndex = 36;
            this.uiTxt_Random_Amp_Low_Min.Text = "0";
            this.uiTxt_Random_Amp_Low_Min.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTxt_Random_Amp_Low_Min.Watermark = "";
            this.uiTxt_Random_Amp_Low_Min.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel14
            // 
            this.uiLabel14.AutoSize = true;
            this.uiLabel14.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel14.Location = new System.Drawing.Point(797, 112);
            this.uiLabel14.Name = "uiLabel14";
            this.uiLabel14.Size = new System.Drawing.Size(43, 21);
            this.uiLabel14.TabIndex = 35;
            this.uiLabel14.Text = "Max";
            this.uiLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel14.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel13
            // 
            this.uiLabel13.AutoSize = true;
            this.uiLabel13.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel13.Location = new System.Drawing.Point(720, 112);
            this.uiLabel13.Name = "uiLabel13";
            this.uiLabel13.Size = new System.Drawing.Size(40, 21);
            this.uiLabel13.TabIndex = 34;
            this.uiLabel13.Text = "Min";
            this.uiLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel13.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel12
            // 
            this.uiLabel12.AutoSize = true;
            this.uiLabel12.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel12.Location = new System.Drawing.Point(567, 172);
            this.uiLabel12.Name = "uiLabel12";
            this.uiLabel12.Size = new System.Drawing.Size(120, 21);
            this.uiLabel12.TabIndex = 33;
            this.uiLabel12.Text = "High Range(V)";
            this.uiLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel12.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel11
            // 
            this.uiLabel11.AutoSize = true;
            this.uiLabel11.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel11.Location = new System.Drawing.Point(567, 140);
            this.uiLabel11.Name = "uiLabel11";
            this.uiLabel11.Size = new System.Drawing.Size(115, 21);
            this.uiLabel11.TabIndex = 32;
            this.uiLabel11.Text = "Low Range(V)";
            this.uiLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel11.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiChk_RandomAmp
            // 
            this.uiChk_RandomAmp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiChk_RandomAmp.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiChk_RandomAmp.Location = new System.Drawing.Point(561, 81);
            this.uiChk_RandomAmp.MinimumSize = new System.Drawing.Size(2, 2);
            this.uiChk_RandomAmp.Name = "uiChk_RandomAmp";
            this.uiChk_RandomAmp.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.uiChk_RandomAmp.Size = new System.Drawing.Size(281, 30);
            this.uiChk_RandomAmp.TabIndex = 28;
            this.uiChk_RandomAmp.Text = "Random Amplitude";
            this.uiChk_RandomAmp.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 528);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1147, 44);
            this.panel1.TabIndex = 30;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.uiProcessBar1);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(550, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(343, 44);
            this.panel5.TabIndex = 20;
            // 
            // uiProcessBar1
            // 
            this.uiProcessBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiProcessBar1.FillColor = System.Drawing.Color.FromArgb(238, 248, 248);
            this.uiProcessBar1.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiProcessBar1.ForeColor = System.Drawing.Color.FromArgb(0, 150, 136);
            this.uiProcessBar1.Location = new System.Drawing.Point(0, 0);
            this.uiProcessBar1.MinimumSize = new System.Drawing.Size(70, 3);
            this.uiProcessBar1.Name = "uiProcessBar1";
            this.uiProcessBar1.RectColor = System.Drawing.Color.FromArgb(0, 150, 136);
            this.uiProcessBar1.Size = new System.Drawing.Size(343, 44);
            this.uiProcessBar1.Style = Sunny.UI.UIStyle.DarkBlue;
            this.uiProcessBar1.TabIndex = 17;
            this.uiProcessBar1.Text = "uiProcessBar1";
            this.uiProcessBar1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(893, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(254, 44);
            this.panel3.TabIndex = 19;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(550, 44);
            this.panel2.TabIndex = 18;
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 572);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1147, 62);
            this.panel4.TabIndex = 31;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.uiBtn_Connect);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(1147, 0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(160, 634);
            this.flowLayoutPanel2.TabIndex = 29;
            // 
            // uiBtn_Connect
            // 
            this.uiBtn_Connect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiBtn_Connect.FillColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_Connect.FillColor2 = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_Connect.FillHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            this.uiBtn_Connect.FillPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_Connect.FillSelectedColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_Connect.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiBtn_Connect.Location = new System.Drawing.Point(3, 3);
            this.uiBtn_Connect.MinimumSize = new System.Drawing.Size(2, 2);
            this.uiBtn_Connect.Name = "uiBtn_Connect";
            this.uiBtn_Connect.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_Connect.RectHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            this.uiBtn_Connect.RectPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_Connect.RectSelectedColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_Connect.Size = new System.Drawing.Size(154, 58);
            this.uiBtn_Connect.Style = Sunny.UI.UIStyle.Orange;
            this.uiBtn_Connect.TabIndex = 16;
            this.uiBtn_Connect.Text = "Connect";
            this.uiBtn_Connect.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiBtn_Connect.Click += new System.EventHandler(this.uiBtn_Connect_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.uiBtn_FixedStart);
            this.flowLayoutPanel1.Controls.Add(this.uiBtn_SweepStart);
            this.flowLayoutPanel1.Controls.Add(this.uiBtn_PanelTestControl);
            this.flowLayoutPanel1.Controls.Add(this.uiBtn_Pause);
            this.flowLayoutPanel1.Controls.Add(this.uiBtn_StopTest);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(1307, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(166, 634);
            this.flowLayoutPanel1.TabIndex = 28;
            // 
            // uiBtn_SweepStart
            // 
            this.uiBtn_SweepStart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiBtn_SweepStart.Enabled = false;
            this.uiBtn_SweepStart.FillColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_SweepStart.FillColor2 = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_SweepStart.FillHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            this.uiBtn_SweepStart.FillPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_SweepStart.FillSelectedColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_SweepStart.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiBtn_SweepStart.Location = new System.Drawing.Point(3, 67);
            this.uiBtn_SweepStart.MinimumSize = new System.Drawing.Size(2, 2);
            this.uiBtn_SweepStart.Name = "uiBtn_SweepStart";
            this.uiBtn_SweepStart.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_SweepStart.RectHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            this.uiBtn_SweepStart.RectPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_SweepStart.RectSelectedColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_SweepStart.Size = new System.Drawing.Size(154, 58);
            this.uiBtn_SweepStart.Style = Sunny.UI.UIStyle.Orange;
            this.uiBtn_SweepStart.TabIndex = 10;
            this.uiBtn_SweepStart.Text = "Sweep Start";
            this.uiBtn_SweepStart.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiBtn_SweepStart.Click += new System.EventHandler(this.uiBtn_SweepStart_Click);
            // 
            // uiBtn_PanelTestControl
            // 
            this.uiBtn_PanelTestControl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiBtn_PanelTestControl.Enabled = false;
            this.uiBtn_PanelTestControl.FillColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_PanelTestControl.FillColor2 = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_PanelTestControl.FillHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            this.uiBtn_PanelTestControl.FillPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_PanelTestControl.FillSelectedColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_PanelTestControl.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiBtn_PanelTestControl.Location = new System.Drawing.Point(3, 131);
            this.uiBtn_PanelTestControl.MinimumSize = new System.Drawing.Size(2, 2);
            this.uiBtn_PanelTestControl.Name = "uiBtn_PanelTestControl";
            this.uiBtn_PanelTestControl.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_PanelTestControl.RectHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            this.uiBtn_PanelTestControl.RectPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_PanelTestControl.RectSelectedColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_PanelTestControl.Size = new System.Drawing.Size(154, 58);
            this.uiBtn_PanelTestControl.Style = Sunny.UI.UIStyle.Orange;
            this.uiBtn_PanelTestControl.TabIndex = 19;
            this.uiBtn_PanelTestControl.Text = "PanelTest Control";
            this.uiBtn_PanelTestControl.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiBtn_PanelTestControl.Click += new System.EventHandler(this.uiBtn_PanelTestControl_Click);
            // 
            // uiBtn_Pause
            // 
            this.uiBtn_Pause.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiBtn_Pause.Enabled = false;
            this.uiBtn_Pause.FillColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_Pause.FillColor2 = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_Pause.FillHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            this.uiBtn_Pause.FillPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_Pause.FillSelectedColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_Pause.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiBtn_Pause.Location = new System.Drawing.Point(3, 195);
            this.uiBtn_Pause.MinimumSize = new System.Drawing.Size(2, 2);
            this.uiBtn_Pause.Name = "uiBtn_Pause";
            this.uiBtn_Pause.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_Pause.RectHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            this.uiBtn_Pause.RectPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_Pause.RectSelectedColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_Pause.Size = new System.Drawing.Size(154, 58);
            this.uiBtn_Pause.Style = Sunny.UI.UIStyle.Orange;
            this.uiBtn_Pause.TabIndex = 18;
            this.uiBtn_Pause.Text = "Pause";
            this.uiBtn_Pause.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiBtn_Pause.Click += new System.EventHandler(this.uiBtn_Pause_Click);
            // 
            // uiBtn_StopTest
            // 
            this.uiBtn_StopTest.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiBtn_StopTest.Enabled = false;
            this.uiBtn_StopTest.FillColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_StopTest.FillColor2 = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_StopTest.FillHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            this.uiBtn_StopTest.FillPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_StopTest.FillSelectedColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_StopTest.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiBtn_StopTest.Location = new System.Drawing.Point(3, 259);
            this.uiBtn_StopTest.MinimumSize = new System.Drawing.Size(2, 2);
            this.uiBtn_StopTest.Name = "uiBtn_StopTest";
            this.uiBtn_StopTest.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiBtn_StopTest.RectHoverColor = System.Drawing.Color.FromArgb(227, 175, 83);
            this.uiBtn_StopTest.RectPressColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_StopTest.RectSelectedColor = System.Drawing.Color.FromArgb(176, 124, 32);
            this.uiBtn_StopTest.Size = new System.Drawing.Size(154, 58);
            this.uiBtn_StopTest.Style = Sunny.UI.UIStyle.Orange;
            this.uiBtn_StopTest.TabIndex = 13;
            this.uiBtn_StopTest.Text = "Stop";
            this.uiBtn_StopTest.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiBtn_StopTest.Click += new System.EventHandler(this.uiBtn_StopTest_Click);
            // 
            // uiChk_HighZ
            // 
            this.uiChk_HighZ.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiChk_HighZ.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiChk_HighZ.Location = new System.Drawing.Point(464, 189);
            this.uiChk_HighZ.MinimumSize = new System.Drawing.Size(2, 2);
            this.uiChk_HighZ.Name = "uiChk_HighZ";
            this.uiChk_HighZ.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.uiChk_HighZ.Size = new System.Drawing.Size(86, 46);
            this.uiChk_HighZ.TabIndex = 27;
            this.uiChk_HighZ.Text = "High Z";
            this.uiChk_HighZ.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiChk_HighZ.CheckedChanged += new System.EventHandler(this.uiChk_HighZ_CheckedChanged);
            // 
            // uiLabel10
            // 
            this.uiLabel10.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel10.Location = new System.Drawing.Point(282, 148);
            this.uiLabel10.Name = "uiLabel10";
            this.uiLabel10.Size = new System.Drawing.Size(266, 44);
            this.uiLabel10.TabIndex = 26;
            this.uiLabel10.Text = "Impedance(ohm)";
            this.uiLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel10.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiDouble_IMP
            // 
            this.uiDouble_IMP.DecimalPlaces = 0;
            this.uiDouble_IMP.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_IMP.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiDouble_IMP.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiDouble_IMP.HasMaximum = true;
            this.uiDouble_IMP.Location = new System.Drawing.Point(288, 194);
            this.uiDouble_IMP.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiDouble_IMP.Maximum = 10000D;
            this.uiDouble_IMP.MaximumEnabled = true;
            this.uiDouble_IMP.Minimum = 1D;
            this.uiDouble_IMP.MinimumSize = new System.Drawing.Size(100, 0);
            this.uiDouble_IMP.Name = "uiDouble_IMP";
            this.uiDouble_IMP.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiDouble_IMP.ShowText = false;
            this.uiDouble_IMP.Size = new System.Drawing.Size(170, 39);
            this.uiDouble_IMP.Step = 1D;
            this.uiDouble_IMP.Style = Sunny.UI.UIStyle.Orange;
            this.uiDouble_IMP.TabIndex = 25;
            this.uiDouble_IMP.Text = "uiDoubleUpDown2";
            this.uiDouble_IMP.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.uiDouble_IMP.Value = 50D;
            this.uiDouble_IMP.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiDouble_IMP.ValueChanged += new Sunny.UI.UIDoubleUpDown.OnValueChanged(this.uiDouble_IMP_ValueChanged);
            // 
            // uiLedStopwatch1
            // 
            this.uiLedStopwatch1.BackColor = System.Drawing.Color.Black;
            this.uiLedStopwatch1.ForeColor = System.Drawing.Color.Lime;
            this.uiLedStopwatch1.Location = new System.Drawing.Point(9, 431);
            this.uiLedStopwatch1.Name = "uiLedStopwatch1";
            this.uiLedStopwatch1.ShowType = Sunny.UI.UILedStopwatch.TimeShowType.mmss;
            this.uiLedStopwatch1.Size = new System.Drawing.Size(190, 34);
            this.uiLedStopwatch1.TabIndex = 24;
            this.uiLedStopwatch1.Text = "00:00";
            this.uiLedStopwatch1.TimerTick += new System.EventHandler(this.uiLedStopwatch1_TimerTick);
            // 
            // uiLb_Status
            // 
            this.uiLb_Status.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.uiLb_Status.Location = new System.Drawing.Point(8, 396);
            this.uiLb_Status.Name = "uiLb_Status";
            this.uiLb_Status.Size = new System.Drawing.Size(1294, 32);
            this.uiLb_Status.TabIndex = 23;
            this.uiLb_Status.Text = "Status : Stop";
            this.uiLb_Status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLb_Status.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLb_DevicePath
            // 
            this.uiLb_DevicePath.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLb_DevicePath.Location = new System.Drawing.Point(284, 16);
            this.uiLb_DevicePath.Name = "uiLb_DevicePath";
            this.uiLb_DevicePath.Size = new System.Drawing.Size(776, 44);
            this.uiLb_DevicePath.TabIndex = 19;
            this.uiLb_DevicePath.Text = "Device :";
            this.uiLb_DevicePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLb_DevicePath.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel8
            // 
            this.uiLabel8.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel8.Location = new System.Drawing.Point(284, 58);
            this.uiLabel8.Name = "uiLabel8";
            this.uiLabel8.Size = new System.Drawing.Size(266, 44);
            this.uiLabel8.Style = Sunny.UI.UIStyle.Orange;
            this.uiLabel8.TabIndex = 15;
            this.uiLabel8.Text = "Function";
            this.uiLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel8.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiCb_Function
            // 
            this.uiCb_Function.DataSource = null;
            this.uiCb_Function.FillColor = System.Drawing.Color.White;
            this.uiCb_Function.FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiCb_Function.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiCb_Function.ItemHoverColor = System.Drawing.Color.FromArgb(248, 235, 212);
            this.uiCb_Function.ItemRectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiCb_Function.ItemSelectBackColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiCb_Function.ItemSelectForeColor = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiCb_Function.Location = new System.Drawing.Point(288, 104);
            this.uiCb_Function.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiCb_Function.MinimumSize = new System.Drawing.Size(63, 0);
            this.uiCb_Function.Name = "uiCb_Function";
            this.uiCb_Function.Padding = new System.Windows.Forms.Padding(0, 0, 45, 3);
            this.uiCb_Function.RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiCb_Function.Size = new System.Drawing.Size(144, 38);
            this.uiCb_Function.Style = Sunny.UI.UIStyle.Orange;
            this.uiCb_Function.TabIndex = 14;
            this.uiCb_Function.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiCb_Function.Watermark = "";
            this.uiCb_Function.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiCb_Function.SelectedIndexChanged += new System.EventHandler(this.uiCb_Function_SelectedIndexChanged);
            // 
            // uiLabel2
            // 
            this.uiLabel2.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel2.Location = new System.Drawing.Point(12, 140);
            this.uiLabel2.Name = "uiLabel2";
            this.uiLabel2.Size = new System.Drawing.Size(266, 44);
            this.uiLabel2.TabIndex = 11;
            this.uiLabel2.Text = "AM Depth(%)";
            this.uiLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTxt_AM_Depth
            // 
            this.uiTxt_AM_Depth.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTxt_AM_Depth.DoubleValue = 80D;
            this.uiTxt_AM_Depth.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiTxt_AM_Depth.IntValue = 80;
            this.uiTxt_AM_Depth.Location = new System.Drawing.Point(18, 188);
            this.uiTxt_AM_Depth.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiTxt_AM_Depth.MinimumSize = new System.Drawing.Size(2, 16);
            this.uiTxt_AM_Depth.Name = "uiTxt_AM_Depth";
            this.uiTxt_AM_Depth.ShowText = false;
            this.uiTxt_AM_Depth.Size = new System.Drawing.Size(236, 36);
            this.uiTxt_AM_Depth.TabIndex = 10;
            this.uiTxt_AM_Depth.Text = "80";
            this.uiTxt_AM_Depth.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTxt_AM_Depth.Watermark = "";
            this.uiTxt_AM_Depth.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiChk_Mudulation_En
            // 
            this.uiChk_Mudulation_En.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiChk_Mudulation_En.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiChk_Mudulation_En.Location = new System.Drawing.Point(12, 12);
            this.uiChk_Mudulation_En.MinimumSize = new System.Drawing.Size(2, 2);
            this.uiChk_Mudulation_En.Name = "uiChk_Mudulation_En";
            this.uiChk_Mudulation_En.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            this.uiChk_Mudulation_En.Size = new System.Drawing.Size(220, 46);
            this.uiChk_Mudulation_En.TabIndex = 9;
            this.uiChk_Mudulation_En.Text = "Modulation:AM";
            this.uiChk_Mudulation_En.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.uiChk_Mudulation_En.CheckedChanged += new System.EventHandler(this.uiChk_Mudulation_En_CheckedChanged);
            // 
            // uiLabel1
            // 
            this.uiLabel1.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiLabel1.Location = new System.Drawing.Point(12, 50);
            this.uiLabel1.Name = "uiLabel1";
            this.uiLabel1.Size = new System.Drawing.Size(266, 44);
            this.uiLabel1.TabIndex = 9;
            this.uiLabel1.Text = "AM Frequence(Hz)";
            this.uiLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiLabel1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTxt_AM_Freq
            // 
            this.uiTxt_AM_Freq.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTxt_AM_Freq.DoubleValue = 1000D;
            this.uiTxt_AM_Freq.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.uiTxt_AM_Freq.IntValue = 1000;
            this.uiTxt_AM_Freq.Location = new System.Drawing.Point(18, 98);
            this.uiTxt_AM_Freq.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.uiTxt_AM_Freq.MinimumSize = new System.Drawing.Size(2, 16);
            this.uiTxt_AM_Freq.Name = "uiTxt_AM_Freq";
            this.uiTxt_AM_Freq.ShowText = false;
            this.uiTxt_AM_Freq.Size = new System.Drawing.Size(236, 36);
            this.uiTxt_AM_Freq.TabIndex = 8;
            this.uiTxt_AM_Freq.Text = "1000";
            this.uiTxt_AM_Freq.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTxt_AM_Freq.Watermark = "";
            this.uiTxt_AM_Freq.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // FuncGenfm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(251, 245, 233);
            this.ClientSize = new System.Drawing.Size(1473, 845);
            this.Controls.Add(this.uiSplitContainer1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FuncGenfm";
            this.Text = "FuncGenfm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FuncGenfm_FormClosing);
            this.Load += new System.EventHandler(this.FuncGenfm_Load);
            this.uiSplitContainer1.Panel1.ResumeLayout(false);
            this.uiSplitContainer1.Panel2.ResumeLayout(false);
            this.uiSplitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiSplitContainer1)).EndInit();
            this.uiSplitContainer1.ResumeLayout(false);
            this.uiTabControl1.ResumeLayout(false);
            this.tabPage_Fixed.ResumeLayout(false);
            this.tabPage_Sweep.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Sunny.UI.UITextBox uiTxt_Sweep_Start_Freq;
        private Sunny.UI.UILabel uiLb_StartFreq;
        private Sunny.UI.UILabel uiLb_EndFreq;
        private Sunny.UI.UITextBox uiTxt_Sweep_End_Freq;
        private Sunny.UI.UILabel uiLb_Step;
        private Sunny.UI.UITextBox uiTxt_Sweep_Step;
        private Sunny.UI.UILabel uiLb_DT;
        private Sunny.UI.UIButton uiBtn_FixedStart;
        private Sunny.UI.UISplitContainer uiSplitContainer1;
        private Sunny.UI.UITabControl uiTabControl1;
        private System.Windows.Forms.TabPage tabPage_Fixed;
        private System.Windows.Forms.TabPage tabPage_Sweep;
        private Sunny.UI.UICheckBox uiChk_Mudulation_En;
        private Sunny.UI.UILabel uiLb_Amplitude;
        private Sunny.UI.UILabel uiLb_Frequency;
        private Sunny.UI.UILabel uiLb_Degree;
        private Sunny.UI.UILabel uiLabel2;
        private Sunny.UI.UITextBox uiTxt_AM_Depth;
        private Sunny.UI.UILabel uiLabel1;
        private Sunny.UI.UITextBox uiTxt_AM_Freq;
        private Sunny.UI.UITextBox uiTxt_Phase;
        private Sunny.UI.UIButton uiBtn_SweepStart;
        private Sunny.UI.UIButton uiBtn_StopTest;
        private Sunny.UI.UILabel uiLabel4;
        private Sunny.UI.UILabel uiLabel3;
        private Sunny.UI.UILabel uiLabel5;
        private Sunny.UI.UILabel uiLabel6;
        private Sunny.UI.UITextBox uiTxt_Sweep_Amp_High;
        private Sunny.UI.UILabel uiLabel7;
        private Sunny.UI.UITextBox uiTxt_Sweep_Amp_Low;
        private Sunny.UI.UILabel uiLabel8;
        private Sunny.UI.UIComboBox uiCb_Function;
        private Sunny.UI.UIButton uiBtn_Connect;
        private Sunny.UI.UIProcessBar uiProcessBar1;
        private Sunny.UI.UIButton uiBtn_Pause;
        private Sunny.UI.UILabel uiLb_DevicePath;
        private Sunny.UI.UILabel uiLb_Status;
        private Sunny.UI.UIComboBox uiCb_StepType;
        private Sunny.UI.UILabel uiLabel9;
        private Sunny.UI.UIDoubleUpDown uiDouble_FixFreq;
        private Sunny.UI.UIDoubleUpDown uiDouble_Amp_High;
        private Sunny.UI.UIDoubleUpDown uiDouble_Amp_Low;
        private Sunny.UI.UIDoubleUpDown uiDouble_DwellTime;
        private Sunny.UI.UILedStopwatch uiLedStopwatch1;
        private Sunny.UI.UILabel uiLb_EstimatedTime;
        private Sunny.UI.UILabel uiLabel10;
        private Sunny.UI.UIDoubleUpDown uiDouble_IMP;
        private Sunny.UI.UICheckBox uiChk_HighZ;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private Sunny.UI.UICheckBox uiChk_RandomAmp;
        private Sunny.UI.UITextBox uiTxt_Random_Amp_High_Max;
        private Sunny.UI.UITextBox uiTxt_Random_Amp_High_Min;
        private Sunny.UI.UITextBox uiTxt_Random_Amp_Low_Max;
        private Sunny.UI.UITextBox uiTxt_Random_Amp_Low_Min;
        private Sunny.UI.UILabel uiLabel14;
        private Sunny.UI.UILabel uiLabel13;
        private Sunny.UI.UILabel uiLabel12;
        private Sunny.UI.UILabel uiLabel11;
        private Sunny.UI.UIDoubleUpDown uiDouble_RandomIntervalTime;
        private Sunny.UI.UILabel uiDouble_IntervalTime;
        private Sunny.UI.UILabel uiLabel19;
        private Sunny.UI.UILabel uiLabel18;
        private Sunny.UI.UILabel uiLabel17;
        private Sunny.UI.UIDoubleUpDown uiDouble_PulseDutyCycle;
        private Sunny.UI.UILabel uiLabel16;
        private Sunny.UI.UILabel uiLabel15;
        private Sunny.UI.UILabel uiLabel20;
        private Sunny.UI.UIDoubleUpDown uiDouble_Trailing;
        private Sunny.UI.UIDoubleUpDown uiDouble_Leading;
        private Sunny.UI.UIComboBox uiCb_Units;
        private Sunny.UI.UICheckBox uiChk_RandomFreq;
        private Sunny.UI.UIButton uiBtn_PanelTestControl;
    }
}
