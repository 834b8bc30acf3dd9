/*
 * Picks a profile path for an external executable by identifying the attached hardware or display,
 * then runs that executable. At form load it reads IDPinSetting.ini from the working directory,
 * resolves the folder holding the executable, and starts a background thread that reads USB HID
 * reports; for a USB bridge it also sends a fixed series of setup commands. It then tries each
 * mode listed in Test_Sequence in order. SensorID and FWID send a request and wait up to a second
 * for the monitor thread to fill a field and signal an event, while EDID reads display EDID bytes
 * found through WMI. The first mode that finds a profile writes it to Config\History.ini, starts
 * the executable, waits for it and sets isSuccess, which ends the loop; Environment.Exit(0) then
 * ends the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Management;
using System.Threading;
using ThirdPartyTools;
using System.Linq;
using GlobeVariable;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;


namespace Call_ITS
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Modes named in Test_Sequence; Null is only the starting value of the loop variable in
        /// Form1_Load and is never dispatched.
        /// </summary>
        private enum TestSelect
        {
            Null = -1,
            SensorID,
            EDID,
            FWID
        }

        /// <summary>
        /// PathRule choices; Form1_Load compares the PathRule setting with the description obtained
        /// for Relative_Path to decide whether Path is resolved against the application folder.
        /// </summary>
        public enum enReportPathRule
        {
            [Description("Absolute_Path")]
            Absolute_Path,
            [Description("Relative_Path")]
            Relative_Path
        }

        /// <summary>
        /// Device index used for every GBV.Globe_M and GBV.Home_M lookup; it stays 0 throughout
        /// this code, so only the first device is driven.
        /// </summary>
        private int inDev = 0;
        /// <summary>
        /// Count returned by USBHID.EnumDevice; the enumerated devices are copied to the main
        /// buffer only when it is above zero.
        /// </summary>
        private int inILIDeviceNu = 0;
        /// <summary>
        /// Written by the monitor thread from byte 6 of a 0x27 reply, then read by
        /// CallITSBySensorID after GT_Event is signalled.
        /// </summary>
        private int TG_Type = 0;
        /// <summary>
        /// Custom_ID and FW_ID are rebuilt from the 0x46 reply as low byte plus high byte shifted
        /// left by 8, and are published through CustomID_Event.
        /// </summary>
        private int Custom_ID = 0;
        private int FW_ID = 0;
        /// <summary>
        /// Profile path looked up from the SENSOR_ID section by TG_Type, then written to
        /// History.ini.
        /// </summary>
        private string TG_PF_Path = null;
        private Thread ThreadUSBMonitor;
        /// <summary>
        /// Overwritten by the monitor thread with byte 4 of a 0xC0 reply.
        /// </summary>
        private byte FW_Type = 0x5A;
        /// <summary>
        /// Set only once the executable has been started; Form1_Load stops trying further modes
        /// when it is true.
        /// </summary>
        private bool isSuccess = false;
        /// <summary>
        /// Each event is set by USBMonitor on the monitor thread and awaited by WaitData on the UI
        /// thread; being auto-reset, a Set with no waiter stays pending and satisfies the next
        /// wait, and each wait that succeeds resets it.
        /// </summary>
        private AutoResetEvent GT_Event = new System.Threading.AutoResetEvent(false);
        private AutoResetEvent FW_Event = new System.Threading.AutoResetEvent(false);
        private AutoResetEvent CustomID_Event = new System.Threading.AutoResetEvent(false);
        /// <summary>
        /// Loop flag for USBMonitor; cleared by vbStopUSBMonitor or as soon as the executable
        /// starts, which ends the loop after its current read.
        /// </summary>
        private bool inThreadUSBMonitorStatus = true;
        private GBV GBVHandle = new GBV();
        private USBHID HIDHandle = new USBHID();
        private DynamicTool MyTool = new DynamicTool();
        /// <summary>
        /// Application base directory; the relative rule resolves Path against it, whereas
        /// IDPinSetting.ini is opened from the process's working directory.
        /// </summary>
        public static readonly string Tool_CurrentDirectory = string.Format("{0}", AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
        /// <summary>
        /// Folder expected to contain strExecutableFile and Config\History.ini, fixed once in
        /// Form1_Load.
        /// </summary>
        private string strCurrentPath = string.Empty;
        private string strPathRule = string.Empty;
        private string strExecutableFile = string.Empty;

        public Form1()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Does the whole job inside the Load event; every path that does not throw ends in
        /// Environment.Exit(0), so the process ends before the form is shown.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            isSuccess = false;
            
            string strSelectTest = string.Empty;
            TestSelect Mode = TestSelect.Null;
            List<TestSelect> lsModeSequence = new List<TestSelect>();
            
            // Each key is read with an empty default.
            INI_Tool ini = new INI_Tool(string.Format(Directory.GetCurrentDirectory() + "\\IDPinSetting.ini"));
            strSelectTest = ini.IniReadValue("INI_FILE", "Test_Sequence", "");
            strCurrentPath = ini.IniReadValue("PATH", "Path", "");
            strPathRule = ini.IniReadValue("PATH", "PathRule", "");
            strExecutableFile = ini.IniReadValue("PATH", "Executable_File_Name", "");

            // When PathRule matches the Relative_Path description, Path is taken relative to the
            // application folder; any other value, empty included, treats Path as a full folder.
            string strAblosute_Path = EnumTool.GetEnumDescription(enReportPathRule.Relative_Path);
            if (strPathRule == strAblosute_Path)
            {
                if (strCurrentPath != "")
                {                  
                    // A non-empty Path is joined by CombineAbsolutePath to the application folder
                    // with a trailing backslash; an empty Path means the application folder
                    // itself.
                    strCurrentPath = MyTool.CombineAbsolutePath(Tool_CurrentDirectory + @"\", strCurrentPath);
                }                
                else
                {
                    strCurrentPath = Tool_CurrentDirectory;
                }              

                bool checkExistPath = System.IO.File.Exists(strCurrentPath + "\\" + strExecutableFile);
                if (checkExistPath == false)
                {
                    // If the executable is not directly in the resolved folder, its parent is used
                    // instead without a second check.
                    strCurrentPath = new DirectoryInfo(strCurrentPath).Parent.FullName;
                }
            }
            else
            {
                // Path is used as given here and must already hold the executable, otherwise the
                // run ends right away.
                bool checkExistPath = System.IO.File.Exists(strCurrentPath + "\\" + strExecutableFile);
                if (checkExistPath == false)
                {
                    MessageBox.Show("Can't find executable file\nPlease Check path setting", "Error");
                    goto Exit;
                }
            }
                       
            // Example: "EDID|SENSOR_ID" gives EDID then SensorID. Tokens match exactly and
            // case-sensitively; unknown tokens are ignored, and an empty setting leaves the list
            // empty so no mode runs.
            string[] strModeAry = strSelectTest.Split('|');
            foreach (string str in strModeAry)
            {
                if (str.Equals("SENSOR_ID"))
                {
                    lsModeSequence.Add(TestSelect.SensorID);
                }
                else if (str.Equals("EDID"))
                {
                    lsModeSequence.Add(TestSelect.EDID);
                }
                else if (str.Equals("FWID"))
                {
                    lsModeSequence.Add(TestSelect.FWID);
                }
            }

            // Globals are initialised, devices enumerated and the monitor thread started before
            // any command is written, so replies to later requests can be caught.
            GBV.InitMultiDevice();        //Init
            inILIDeviceNu = USBHID.EnumDevice();
            if (inILIDeviceNu > 0)
            {
                USBHID.vfEnumCopyToMainBuf(USBHID.DeviceNumber.Device_All, USBHID.DevSyncStatus.None);
            }
            vfOpenUSBMonitor(inDev);

            byte[] iicDataBuf = new byte[64];
            // Only a USB bridge gets the nine setup commands, written in this fixed order with a
            // 250 ms pause after the last.
            if (USBHID.USB_InterfaceType == USBHID.DEV_INTERFACE_TYPE.USB_BRIDGE)
            {
                iicDataBuf = vfSetIOPowerCMD();
                GBV.Globe_M[inDev].HIDHandle.USB_WriteData(0, (IntPtr)0, iicDataBuf, true);

                iicDataBuf = vfSetI2CAddConfig0CMD();
                GBV.Globe_M[inDev].HIDHandle.USB_WriteData(0, (IntPtr)0, iicDataBuf, true);

                iicDataBuf = Switch_AckModeCMD();
                GBV.Globe_M[inDev].HIDHandle.USB_WriteData(0, (IntPtr)0, iicDataBuf, true);

                iicDataBuf = vfSetSMBHzCMD();
                GBV.Globe_M[inDev].HIDHandle.USB_WriteData(0, (IntPtr)0, iicDataBuf, true);

                iicDataBuf = vfSetI2CTimeConfigCMD();
                GBV.Globe_M[inDev].HIDHandle.USB_WriteData(0, (IntPtr)0, iicDataBuf, true);

                iicDataBuf = SetBridgeRepeatStartCMD();
                GBV.Globe_M[inDev].HIDHandle.USB_WriteData(0, (IntPtr)0, iicDataBuf, true);

                iicDataBuf = BridgePowerControlCMD_1();
                GBV.Globe_M[inDev].HIDHandle.USB_WriteData(0, (IntPtr)0, iicDataBuf, true);

                iicDataBuf = BridgePowerControlCMD_2();
                GBV.Globe_M[inDev].HIDHandle.USB_WriteData(0, (IntPtr)0, iicDataBuf, true);

                iicDataBuf = BridgePowerControlCMD_3();
                GBV.Globe_M[inDev].HIDHandle.USB_WriteData(0, (IntPtr)0, iicDataBuf, true);

                MyTool.Delay_ms(250);
            }

            // --- Go into test menu ---
            foreach (TestSelect tSelect in lsModeSequence)
            {
                // Modes run in the configured order; a mode that fails returns with isSuccess
                // false and the next one is tried, while the first success jumps straight to Exit.
                Mode = tSelect;
                switch (Mode)
                {
                    case TestSelect.SensorID:
                        CallITSBySensorID();
                        if (isSuccess == true)
                            goto Exit;
                        break;
                    case TestSelect.EDID:
                        CallITSByEDID();
                        if (isSuccess == true)
                            goto Exit;
                        break;
                    case TestSelect.FWID:
                        CallITSByFWID();
                        if (isSuccess == true)
                            goto Exit;
                        break;
                }
            }
            // --- Go into test menu ---

        Exit:

            Environment.Exit(0);
        }

        /// <summary>
        /// Blocks the caller for at most 1000 ms until USBMonitor sets the event; returns false on
        /// timeout.
        /// </summary>
        private Boolean WaitData(AutoResetEvent wait_event)
        {
            bool res = wait_event.WaitOne(1000);
            return res;
        }

        #region USB Control

        /// <summary>
        /// Thread body started by vfOpenUSBMonitor. Each pass clears the 64-byte buffer, sets
        /// report byte 0 and reads one report; a recognised reply updates shared fields and sets
        /// its event, and any other report is dropped.
        /// </summary>
        public virtual void USBMonitor()
        {
            byte[] StatusBuf = new byte[64];

            while (this.inThreadUSBMonitorStatus == true)
            {
                StatusBuf = Enumerable.ToArray(Enumerable.Repeat((byte)(0x00), StatusBuf.Length));
                //receive: TG info, FW info, Custom ID info
                //0x00, 0xA3, 0x27, DataCnt, 0x5A, 0xA5, TG_Type
                //0x00, 0xA3, 0xC0, DataCnt, FWType
                //0x00, 0xA3, 0x46, DataCnt, Custom_ID L, Custom_ID H, FW_ID L, FW_ID H
                //Sending data is 0x03
                StatusBuf[0] = 0x03;

                // On a failed read the handle is closed, ACK is marked received and the read
                // thread marked disabled; the handle is then initialised again only while the loop
                // is still wanted.
                if (GBV.Globe_M[inDev].HIDHandle.vbUSBMonitor_ReadData(inDev, ref StatusBuf))
                {
                    //TG Type
                    if (StatusBuf[1] == 0xA3 && StatusBuf[2] == 0x27 && StatusBuf[3] == 0x03 && StatusBuf[4] == 0x5A && StatusBuf[5] == 0xA5)
                    {
                        // A TG reply is accepted only with count 0x03 followed by 0x5A and 0xA5
                        // before the type byte.
                        TG_Type = StatusBuf[6];
                        GT_Event.Set();

                    }
                    //FW Type
                    else if (StatusBuf[1] == 0xA3 && StatusBuf[2] == 0xC0 && StatusBuf[3] == 0x01)
                    {
                        FW_Type = StatusBuf[4];
                        FW_Event.Set();
                    }
                    //Custom ID and FW ID
                    else if (StatusBuf[1] == 0xA3 && StatusBuf[2] == 0x46 && StatusBuf[3] == 0x04)
                    {
                        // Example: bytes 4 to 7 of 0x34, 0x12, 0x78, 0x56 give Custom_ID 0x1234
                        // and FW_ID 0x5678.
                        Custom_ID = (int)((StatusBuf[5] << 8) + StatusBuf[4]);
                        FW_ID = (int)((StatusBuf[7] << 8) + StatusBuf[6]);
                        CustomID_Event.Set();
                    }
                }
                else
                {
                    GBV.Globe_M[inDev].HIDHandle.vbUSBMonitor_Close(inDev);
                    GBV.Home_M[inDev].USB_Receive_ACK = true;
                    GBV.Globe_M[inDev].bReadThread_En = false;
                    if (this.inThreadUSBMonitorStatus == true)
                    {
                        GBV.Globe_M[inDev].HIDHandle.vbUSBMonitor_Init(inDev);
                    }
                }
            }
        }

        /// <summary>
        /// Initialises the monitor handle for device inDev unless Home_M marks it already open,
        /// then starts USBMonitor on a new highest-priority thread; the previous thread reference
        /// is replaced without stopping it.
        /// </summary>
        private void vfOpenUSBMonitor(int iDev)
        {
            if (!(GBV.Home_M[inDev].bUSBMonitor_Opened))
            {
                GBV.Globe_M[inDev].HIDHandle.vbUSBMonitor_Init(inDev);
            }
            GBV.Home_M[inDev].USB_Receive_ACK = true;
            this.inThreadUSBMonitorStatus = true; //此為判斷開關

            ThreadUSBMonitor = null;
            ThreadUSBMonitor = new Thread(new ThreadStart(USBMonitor));
            ThreadUSBMonitor.Name = "USBMonitor";
            ThreadUSBMonitor.Priority = ThreadPriority.Highest;
            ThreadUSBMonitor.Start();
        }

        /// <summary>
        /// Clears the loop flag, cancels pending I/O so a blocked read returns, then polls every 20
        /// ms until the thread is Stopped or Aborted before marking the monitor closed. Reached at
        /// the Exit label of each CallITSBy method, including after the executable exits.
        /// </summary>
        public virtual void vbStopUSBMonitor()
        {
            this.inThreadUSBMonitorStatus = false;
            GBV.Globe_M[inDev].HIDHandle.CancelIOEX();
            MyTool.Delay_ms(100);

            while (ThreadUSBMonitor != null && !((ThreadUSBMonitor.ThreadState == System.Threading.ThreadState.Stopped) || (ThreadUSBMonitor.ThreadState == System.Threading.ThreadState.Aborted)))
            {
                MyTool.Delay_ms(20);
            }

            ThreadUSBMonitor = null;
            GBV.Home_M[inDev].bUSBMonitor_Opened = false;
        }
        #endregion

        private void Form1_Activated(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// SensorID mode: asks the device for its TG type, maps it through the SENSOR_ID section to
        /// a profile path, stores that path in History.ini and runs the executable. Early returns
        /// on timeout or an unknown type leave the monitor running for the next mode; the Exit
        /// label stops it and closes the form.
        /// </summary>
        private void CallITSBySensorID()
        {
            INI_Tool ini = new INI_Tool(string.Format(Directory.GetCurrentDirectory() + "\\IDPinSetting.ini"));
            Dictionary<int, string> kvDic = new Dictionary<int, string>();

            // Section keys are integers compared with TG_Type; a null result is reported as the
            // ini file being absent.
            kvDic = ini.IniReadAllKeysandValues("SENSOR_ID");
            if (kvDic == null)
            {
                MessageBox.Show("Not Found IDPinSetting.ini\r\n", "Error");
                goto Exit;
            }

            // --- Get TG Info ---
            byte[] iicDataBuf = new byte[64];

            // The reply to this request carries 0x27 and is turned into TG_Type by USBMonitor,
            // which then sets GT_Event.
            iicDataBuf[0] = 0x03;
            iicDataBuf[1] = 0xA3;        //Command 0xA3
            iicDataBuf[2] = 0x01;        //CNT
            iicDataBuf[3] = 0x03;        //Data 1
            iicDataBuf[4] = 0x27;        //Data 2
            GBV.Globe_M[inDev].HIDHandle.USB_WriteData(0, (IntPtr)0, iicDataBuf, true);

            if (!WaitData(GT_Event))
            {
                MessageBox.Show("No data received (CMD: 0x27)\n", "Error");
                return;
            }

            bool bExistTG = false;
            // Example: with keys 1 and 2 in SENSOR_ID and TG_Type 2, the value of key 2 becomes
            // TG_PF_Path.
            foreach (KeyValuePair<int, string> pair in kvDic)
            {                
                if (pair.Key == TG_Type)
                {
                    TG_PF_Path = pair.Value;
                    bExistTG = true;
                }
            }
            if (!bExistTG)
            {
                MessageBox.Show(string.Format("TG_type({0}) is not supported.", TG_Type), "Error");
                return;
            }
            // --- Get TG ID ---

            // --- Write SensorTest setting into History.ini file ---
            bool isExist = System.IO.File.Exists(strCurrentPath + @"\Config\History.ini");
            if (isExist == false)
            {
                MessageBox.Show("History.ini doesn't exist\n", "Error");
                goto Exit;
            }
            INI_Tool myIni = new INI_Tool(strCurrentPath + @"\Config\History.ini");
            // The write is checked by reading the key back and comparing without regard to case; a
            // mismatch ends the mode.
            myIni.IniWriteValue("SensorTest_ProfilePath", "Path", TG_PF_Path);

            string TmpStr = myIni.IniReadValue("SensorTest_ProfilePath", "Path");
            if (TG_PF_Path.Equals(TmpStr, StringComparison.OrdinalIgnoreCase) == false)
            {
                MessageBox.Show("Writting INI file was failure\n", "Error");
                goto Exit;
            }
            // --- Write SensorTest setting into History.ini file ---

            // --- Call SensorTest ---
            InitializeComponent();
            // The monitor flag is cleared as soon as the process starts and this thread blocks
            // until it exits; an exception from starting or waiting is caught with no action, and
            // control still reaches Exit.
            Process p = new Process();
            try
            {
                p.StartInfo.FileName = strCurrentPath + @"\" + strExecutableFile;
                if (!p.Start())
                {
                    MessageBox.Show(strExecutableFile + " doesn't exist\n", "Error");
                    goto Exit;
                }
                isSuccess = true;
                this.inThreadUSBMonitorStatus = false;
                p.WaitForExit();
            }
            catch (Exception)
            {
                
            }
            // --- Call SensorTest ---

        Exit:
            vbStopUSBMonitor();
            Close();
        }

        /// <summary>
        /// EDID mode: finds display devices through WMI, loads EDID bytes for each name from
        /// EDID.GetNames that occurs in a device ID, and compares a configured byte range with up
        /// to four entries EDID1 to EDID4 in the EDID section.
        /// </summary>
        private void CallITSByEDID()
        {
            var EDIDSrtingArray = EDID.GetNames();
            Dictionary<int, byte[]> EDIDList = new Dictionary<int, byte[]>();
            var EDID_Find = string.Empty;
            List<string> DeviceID_ListTemp = new List<string>();

            // Query display device info
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity"))
            {

                // Keeps devices whose DeviceID contains "DISPLAY" but not "ROOT"; both tests are
                // case-sensitive.
                var deviceList = searcher.Get().Cast<ManagementBaseObject>().ToList();
                foreach (var item in deviceList)
                {
                    if (item["DeviceID"].ToString().Contains("DISPLAY") && !item["DeviceID"].ToString().Contains("ROOT"))
                    {
                        DeviceID_ListTemp.Add(item["DeviceID"].ToString());
                    }
                }
            }

            //Get current edid
            {
                // Indices count matches across all devices from 0, so index 0 is the first match
                // in WMI order; one device ID can add several entries if several names occur in
                // it.
                int EDID_Index = 0;
                foreach (string driver in DeviceID_ListTemp)
                {
                    foreach (string strEDID in EDIDSrtingArray)
                    {
                        // Registry key names are case-insensitive (Mono's registry gives them in
                        // lower case, WMI the device ID in upper case).
                        if (driver.IndexOf(strEDID, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            EDIDList.Add(EDID_Index++, EDID.LoadEDID(strEDID));
                        }
                    }
                }
            }

            INI_Tool ini = new INI_Tool(string.Format(Directory.GetCurrentDirectory() + "\\IDPinSetting.ini"));
            // Both bytes default to 0, which gives a one-byte range.
            int EDID_Start_Byte = ini.IniReadInt("EDID", "EDID_StartByte", 0);
            int EDID_End_Byte = ini.IniReadInt("EDID", "EDID_EndByte", 0);
            Dictionary<string, string> kvDic = new Dictionary<string, string>();


            if (EDID_End_Byte < EDID_Start_Byte)
            {
                MessageBox.Show("End Byte's setting number can't less than Start Byte's setting number\n", "Error");
                goto Exit;
            }

            // Example: StartByte 8 and EndByte 11 cover 4 bytes, so each non-empty EDIDn_Data must
            // be exactly 8 hex characters; any other length ends the mode, and empty entries are
            // skipped.
            for (int i = 1; i <= 4; i++)
            {
                var EDIDFwCompareData = ini.IniReadValue("EDID", "EDID" + i.ToString() + "_Data", string.Empty);
                var EDIDFwProfilePath = ini.IniReadValue("EDID", "EDID" + i.ToString() + "_Profile", string.Empty);
                if (EDIDFwCompareData != string.Empty)
                {
                    if (EDIDFwCompareData.Length != ((EDID_End_Byte - EDID_Start_Byte) + 1) * 2)
                    {
                        MessageBox.Show("EDID" + i.ToString() + " Data Length is less then setting value \n", "Error");
                        goto Exit;
                    }
                    // The data string is the key, so two entries with equal data make Add throw.
                    kvDic.Add(EDIDFwCompareData, EDIDFwProfilePath);
                }
            }

            string CurrentEDIDStartToEnd = string.Empty;
            if (!EDIDList.ContainsKey(0))
            {
                MessageBox.Show("EDID Data is not supported.", "Error");
                return;
            }
            // Example: bytes 0x4C and 0x2D in the range give "4C2D"; X2 yields upper-case hex and
            // the later Equals is case-sensitive, so configured data must be upper case too.
            for (int i = EDID_Start_Byte; i <= EDID_End_Byte; i++)
            {
                // Only the first matching display (index 0) is compared. If no display matched,
                // the mode returns before this loop. An EndByte past the end of the loaded
                // array throws.
                CurrentEDIDStartToEnd+= EDIDList[0][i].ToString("X2");
            }

            // The last matching key wins; no match leaves EDID_Find empty and the mode returns
            // with the monitor still running.
            foreach (KeyValuePair<string, string> pair in kvDic)
            {
                if (pair.Key.Equals(CurrentEDIDStartToEnd))
                {
                    EDID_Find = pair.Value;
                }
            }

            if (EDID_Find.Equals(string.Empty))
            {
                MessageBox.Show("EDID Data is not supported.", "Error");
                return;
            }

            // --- Write SensorTest setting into History.ini file ---
            bool isExist = System.IO.File.Exists(strCurrentPath + @"\Config\History.ini");
            if (isExist == false)
            {
                MessageBox.Show("History.ini doesn't exist\n", "Error");
                goto Exit;
            }
            INI_Tool myIni = new INI_Tool(strCurrentPath + @"\Config\History.ini");
            // Same write and read-back check as in SensorID mode, here with the EDID profile path.
            myIni.IniWriteValue("SensorTest_ProfilePath", "Path", EDID_Find);

            string TmpStr = myIni.IniReadValue("SensorTest_ProfilePath", "Path");
            if (EDID_Find.Equals(TmpStr, StringComparison.OrdinalIgnoreCase) == false)
            {
                MessageBox.Show("Writting INI file was failure\n", "Error");
                goto Exit;
            }
            // --- Write SensorTest setting into History.ini file ---

            // --- Call SensorTest ---
            InitializeComponent();
            // Same launch sequence as SensorID mode: flag cleared on start, blocking wait,
            // exceptions caught, then Exit.
            Process p = new Process();
            try
            {
                p.StartInfo.FileName = strCurrentPath + @"\" + strExecutableFile;
                if (!p.Start())
                {
                    MessageBox.Show(strExecutableFile + " doesn't exist\n", "Error");
                    goto Exit;
                }
                isSuccess = true;
                this.inThreadUSBMonitorStatus = false;
                p.WaitForExit();
            }
            catch (Exception)
            {

            }
            // --- Call SensorTest ---
        Exit:
            vbStopUSBMonitor();
            Close();
        }

        /// <summary>
        /// FWID mode: requests the custom ID and firmware ID, joins them into an eight-digit hex
        /// key and looks it up among the string keys of the FWID section.
        /// </summary>
        private void CallITSByFWID()
        {
            INI_Tool ini = new INI_Tool(string.Format(Directory.GetCurrentDirectory() + "\\IDPinSetting.ini"));
            Dictionary<string, string> kvDic = new Dictionary<string, string>();
            string FWID_Find = string.Empty;

            // A null result is reported as the ini file being absent.
            kvDic = ini.IniReadAllKeysandValuesByString("FWID");
            if (kvDic == null)
            {
                MessageBox.Show("Not Found IDPinSetting.ini\r\n", "Error");
                goto Exit;
            }

            // --- Get Custom_ID and FW_ID ---
            byte[] iicDataBuf = new byte[64];

            // The 0x46 reply is split by USBMonitor into Custom_ID and FW_ID before CustomID_Event
            // is set.
            iicDataBuf[0] = 0x03;
            iicDataBuf[1] = 0xA3;        //Command 0xA3
            iicDataBuf[2] = 0x01;        //CNT
            iicDataBuf[3] = 0x04;        //Data 1
            iicDataBuf[4] = 0x46;        //Data 2
            GBV.Globe_M[inDev].HIDHandle.USB_WriteData(0, (IntPtr)0, iicDataBuf, true);

            if (!WaitData(CustomID_Event))
            {
                MessageBox.Show("No data received (CMD: 0x46)\n", "Error");
                return;
            }

            // --- Check Custom_ID and FW_ID ---
            string tmpID = string.Empty;

            // Example: Custom_ID 0x1234 and FW_ID 0x00AB give "123400AB"; matching is exact and
            // case-sensitive, so keys need upper-case hex with leading zeros.
            tmpID = Custom_ID.ToString("X4") + FW_ID.ToString("X4");
            foreach (KeyValuePair<string, string> pair in kvDic)
            {
                if (pair.Key.Equals(tmpID))
                {
                    FWID_Find = pair.Value;
                }
            }

            if (FWID_Find.Equals(string.Empty))
            {
                MessageBox.Show("Custom ID and FW ID is not supported.", "Error");
                return;
            }
            // --- Check Custom_ID and FW_ID ---

            // --- Write SensorTest setting into History.ini file ---
            bool isExist = System.IO.File.Exists(strCurrentPath + @"\Config\History.ini");
            if (isExist == false)
            {
                MessageBox.Show("History.ini doesn't exist\n", "Error");
                goto Exit;
            }
            INI_Tool myIni = new INI_Tool(strCurrentPath + @"\Config\History.ini");
            // Same write and read-back check as the other modes, here with the FWID profile path.
            myIni.IniWriteValue("SensorTest_ProfilePath", "Path", FWID_Find);

            string TmpStr = myIni.IniReadValue("SensorTest_ProfilePath", "Path");
            if (FWID_Find.Equals(TmpStr, StringComparison.OrdinalIgnoreCase) == false)
            {
                MessageBox.Show("Writting INI file was failure\n", "Error");
                goto Exit;
            }
            // --- Write SensorTest setting into History.ini file ---

            // --- Call SensorTest ---
            InitializeComponent();
            // Same launch sequence as the other modes.
            Process p = new Process();
            try
            {
                p.StartInfo.FileName = strCurrentPath + @"\" + strExecutableFile;
                if (!p.Start())
                {
                    MessageBox.Show(strExecutableFile + " doesn't exist\n", "Error");
                    goto Exit;
                }
                isSuccess = true;
                this.inThreadUSBMonitorStatus = false;
                p.WaitForExit();
            }
            catch (Exception)
            {
                
            }
            // --- Call SensorTest ---

        Exit:
            vbStopUSBMonitor();
            Close();
        }

        /// <summary>
        /// Each builder returns a new 64-byte buffer, zero past the bytes it sets, with report byte
        /// 0 set to 0x03; Form1_Load writes them to the bridge in a fixed order, this one first.
        /// </summary>
        private byte[] vfSetIOPowerCMD()
        {
            byte[] buf = new byte[64];

            buf[0] = 0x03;
            buf[1] = 0xA1;//Command:for AP mode
            buf[2] = 0x0E;//CNT
            buf[3] = 0x00;
            buf[4] = 0x4A;
            buf[5] = 0x01;

            return buf;
        }

        private byte[] vfSetI2CAddConfig0CMD()
        {
            byte[] buf = new byte[64];

            buf[0] = 0x03;
            buf[1] = 0xA1;//Command:for AP mode
            buf[2] = 0x00;//CNT
            buf[3] = 0x82;
            buf[4] = 0x01;
            buf[5] = 0x10;

            return buf;
        }

        /// <summary>
        /// Uses command byte 0xF4 where the neighbouring builders use 0xA1, and sets only four
        /// bytes.
        /// </summary>
        private byte[] Switch_AckModeCMD()
        {
            byte[] buf = new byte[64];

            buf[0] = 0x03;
            buf[1] = 0xF4;//Command:for AP mode
            buf[2] = 0x00;//CNT
            buf[3] = 0x00;

            return buf;
        }

        private byte[] vfSetSMBHzCMD()
        {
            byte[] buf = new byte[64];

            buf[0] = 0x03;
            buf[1] = 0xA1;//Command:for AP mode
            buf[2] = 0xFE;//CNT
            buf[3] = 0x04;//1M Speed+

            return buf;
        }

        private byte[] vfSetI2CTimeConfigCMD()
        {
            byte[] buf = new byte[64];

            buf[0] = 0x03;
            buf[1] = 0xA1;//Command:for AP mode
            buf[2] = 0x06;
            buf[3] = 0x00;
            buf[4] = 0x01;

            return buf;
        }

        private byte[] SetBridgeRepeatStartCMD()
        {
            byte[] buf = new byte[64];

            buf[0] = 0x03;
            buf[1] = 0xA1;//Command:for AP mode
            buf[2] = 0x12;
            buf[3] = 0x01;

            return buf;
        }

        //power off module
        private byte[] BridgePowerControlCMD_1()
        {
            byte[] buf = new byte[64];

            buf[0] = 0x03;
            buf[1] = 0xA1;//Command:for AP mode
            buf[2] = 0x0B;

            buf[3] = 0x00;
            buf[4] = 0x04;

            return buf;
        }

        //get pin mode
        private byte[] BridgePowerControlCMD_2()
        {
            // This builder and the next use the 0xA3 request form with count 0x01, the same form
            // the SensorID and FWID modes use for their requests.
            byte[] buf = new byte[64];

            buf[0] = 0x03;
            buf[1] = 0xA3;              //Command:for AP mode
            buf[2] = 0x01;              //cnt
            buf[3] = 0x03;
            buf[4] = 0x42;

            return buf;
        }

        private byte[] BridgePowerControlCMD_3()
        {
            byte[] buf = new byte[64];

            buf[0] = 0x03;
            buf[1] = 0xA3;              //Command:for AP mode
            buf[2] = 0x01;              //cnt
            buf[3] = 0x01;
            buf[4] = 0xC0;


            return buf;
        }
    }
}
