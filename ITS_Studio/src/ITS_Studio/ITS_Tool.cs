using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CommonExt;
using ThirdPartyTools;
using TalvaVan;
using ITS_Studio.AllForms;
using ITS_Studio.AllForms.PanelTest;

namespace ITS_Studio
{
    /// <summary>
    /// Main window: connects the touch controller through CtrlILIDevice and opens the sensor-test
    /// settings, the function generator, the special pattern and the external panel test.
    /// </summary>
    public class ITS_Tool : Form
    {
        private string strProfilePath;
        private Label lbStatus = new Label();
        private FlowLayoutPanel flpButtons = new FlowLayoutPanel();
        public Button btnConnect = new Button();
        public Button btnSensorTestSetting = new Button();
        public Button btnFuncGen = new Button();
        public Button btnSpecialPattern = new Button();
        public Button btnExternalPanelTest = new Button();
        public SensorTest_Detail fmSenTest_Detail = new SensorTest_Detail();
        public SensorTest_Setting fmSensorTestSetting;
        public FuncGenfm fmFuncGen;
        public GenSpecialPattern fmGenSpecialPattern;
        public ExternalPanelTest fmExternalPanelTest;

        public ITS_Tool(string profilePath)
        {
            strProfilePath = profilePath;
            StaticVar.ITS_ToolVer = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion;
            Text = "ITS_Studio";
            Size = new Size(760, 160);
            flpButtons.Dock = DockStyle.Fill;
            lbStatus.Dock = DockStyle.Bottom;
            lbStatus.Text = "Not connected";
            AddButton(btnConnect, "Connect", btnConnect_Click);
            AddButton(btnSensorTestSetting, "Sensor Test Setting", btnSensorTestSetting_Click);
            AddButton(btnFuncGen, "Function Generator", btnFuncGen_Click);
            AddButton(btnSpecialPattern, "Special Pattern", btnSpecialPattern_Click);
            AddButton(btnExternalPanelTest, "External Panel Test", btnExternalPanelTest_Click);
            Controls.Add(flpButtons);
            Controls.Add(lbStatus);
            UI_GBV.fmITS_Tool = this;
            UI_GBV.fm_SensorTest_Painting = new SensorTest_Painting();
            Load += (s, e) => { StaticVar.MainFormHandle = Handle; Connect(); };
        }

        private void AddButton(Button btn, string strText, EventHandler onClick)
        {
            btn.Text = strText;
            btn.AutoSize = true;
            btn.Click += onClick;
            flpButtons.Controls.Add(btn);
        }

        public string StatusText { get { return lbStatus.Text; } }

        /// <summary>
        /// Enumerates the touch controller, connects device 0 and reads its protocol and panel info.
        /// </summary>
        public bool Connect()
        {
            StaticVar.InitBridgeSettings();
            MultiBridge_VAR bridge = (StaticVar.bridgeSetting != null) ? StaticVar.bridgeSetting.m_bridge_var : new MultiBridge_VAR();
            UI_GBV.mDev[0] = new CtrlILIDevice(0, StaticVar.m_VID_Filter.ToArray(), bridge);
            string strMsg;
            bool bConnect = UI_GBV.mDev[0].LocalConnectionBase(out strMsg);
            lbStatus.Text = bConnect
                ? string.Format("Connected: {0} {1}", UI_GBV.mDev[0].LocalVariable.Var_Multi.DevPanelInfo.MCU, UI_GBV.mDev[0].ReturnProtocolName())
                : "Connect fail: " + strMsg;
            return bConnect;
        }

        /// <summary>
        /// Connects the device again so its protocol is read anew (after a profile or FW change).
        /// </summary>
        public bool ResetProtocol(int iDev, string strStatus)
        {
            string strMsg;
            bool bConnect = UI_GBV.mDev[iDev].LocalConnectionBase(out strMsg);
            lbStatus.Text = bConnect ? "Protocol reset: " + UI_GBV.mDev[iDev].ReturnProtocolName() : "Protocol reset fail: " + strMsg;
            return bConnect;
        }

        /// <summary>
        /// The function generator reports each frequency it puts out (text in wParam).
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == (int)enWM_MSG.WM_NOTIFY_FUNCTION_SESSION)
                lbStatus.Text = "Function generator: " + Marshal.PtrToStringUni(m.WParam);
            base.WndProc(ref m);
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            Connect();
        }

        /// <summary>
        /// Loads the profile (the one given at start, else the last one in History.ini): its test
        /// items and settings, then its lines; opens the settings on it, not modal (under Mono a
        /// modal loop disables the editor forms embedded in its pages).
        /// </summary>
        private void btnSensorTestSetting_Click(object sender, EventArgs e)
        {
            LoadSensorTestSetting().Show(this);
        }

        /// <summary>
        /// Loads the profile (the one given at start, else the last one in History.ini): its test
        /// items and settings, then its lines; fills the sensor-test view with the enabled items
        /// and makes the settings window on it, its log-analysis library reading the same profile.
        /// </summary>
        public SensorTest_Setting LoadSensorTestSetting()
        {
            string strPath = strProfilePath;
            if (string.IsNullOrEmpty(strPath))
            {
                INI_Tool ini = new INI_Tool(ITS_Directory.History_INI);
                strPath = ini.IniReadValue("SensorTest_ProfilePath", "Path", "");
                if (!string.IsNullOrEmpty(strPath) && !Path.IsPathRooted(strPath))
                    strPath = Path.Combine(ITS_Directory.Tool_CurrentDirectory, strPath);
            }
            UI_GBV.mDev[0].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath = strPath;
            UI_GBV.mDev[0].m_GBV._SensorTestTool_.ResetAllTestContains(enReadFrom.File);
            UI_GBV.mDev[0].m_GBV._SensorTestTool_.vfLoadProfile(enReadFrom.File_Path, strPath);
            UI_GBV.mDev[0].m_GBV._SensorTestTool_.m_AutoGen.GenVal_fromIni(strPath);
            fmSenTest_Detail.TestItem_GridInitial();
            fmSensorTestSetting = new SensorTest_Setting();
            fmSensorTestSetting.SelectedDev = 0;
            fmSensorTestSetting.fmSenTest_Detail = fmSenTest_Detail;
            // The log-analysis library the settings hold writes the uniformity specs on save; it
            // reads the profile first.
            string strErr;
            fmSensorTestSetting.m_LATool.Lib_Init(strPath, out strErr);
            fmSensorTestSetting.Initial_treeView(TestItemNameDefine.enPanel_Info);
            return fmSensorTestSetting;
        }

        private void btnFuncGen_Click(object sender, EventArgs e)
        {
            fmFuncGen = new FuncGenfm();
            fmFuncGen.Show(this);
        }

        /// <summary>
        /// The pattern is drawn on the panel's active area: its corners in mm from the panel info.
        /// </summary>
        private void btnSpecialPattern_Click(object sender, EventArgs e)
        {
            string strW = UI_GBV.mDev[0].LocalVariable.Var_Multi.DevPanelInfo.iAA_X.ToString();
            string strH = UI_GBV.mDev[0].LocalVariable.Var_Multi.DevPanelInfo.iAA_Y.ToString();
            fmGenSpecialPattern = new GenSpecialPattern("0", "0", strW, "0", "0", strH, strW, strH);
            fmGenSpecialPattern.SelectedDev = 0;
            fmGenSpecialPattern.Show(this);
        }

        private void btnExternalPanelTest_Click(object sender, EventArgs e)
        {
            Hide();
            fmExternalPanelTest = new ExternalPanelTest(Location.X, Location.Y, Size);
            fmExternalPanelTest._returnControl = (x, y, size) => { Location = new Point(x, y); Size = size; Show(); };
            fmExternalPanelTest.Show();
        }
    }
}
