/*
 * Implements the V3 versions of the sensor-test hooks. It seeds panel settings from the device or
 * the profile INI, fills firmware-verify spec cells from the device or from a decoded bin file,
 * and runs the GPIO, firmware verify/upgrade, short-test and raw-data steps. The GPIO, firmware
 * and short tests each work in two modes: with FunType.SensorTestTool they talk to the device
 * through the m_GBV_globe objects, and otherwise they read the stored _Report and _ReportInfo
 * lines. Each test takes its TestStatus from ArrTestResult, fills spec cells, report tables and
 * the fail count, and stores it back. In live mode the short test runs GetShortTestData, then
 * ShortData_Calculate, then JudgeShortData, and these share the short buffers in LocalVariable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using CommonExt;
using static CommonExt.MultiSenTest_VAR;
using ThirdPartyTools;
using static FuncMethodCmd.GBV;

namespace FuncMethodCmd.V3
{
    /// <summary>
    /// V3 tool for one selected device. It overrides the base sensor-test hooks and adds private
    /// helpers for the short test, the FPC open test and reading verify codes. Every method reads
    /// and writes device and test state through the LocalVariable object captured in the
    /// constructor.
    /// </summary>
    public class SensorTestTool_V3 : SensorTestTool
    {
        /// <summary>
        /// Runs the base constructor first and then sets the three fields this class uses directly,
        /// so they hold these values even if the base constructor assigned them differently.
        /// </summary>
        public SensorTestTool_V3(int inIndex, ref GlobeClass _GBV) : base(inIndex, ref _GBV)
        {
            // The device index is sent with every progress-bar message and is included in status
            // labels such as "vbGPIOTest:0".
            SelectedDev = inIndex;
            m_GBV_globe = _GBV;
            // Captured once from the flow object of the globe. If m_Flow.LocalVariable is later
            // replaced by another object, this instance keeps using the one taken here.
            LocalVariable = m_GBV_globe.m_Flow.LocalVariable;
        }

        /// <summary>
        /// base_value leaves the settings untouched. active_value overrides each device-derived
        /// default with the profile INI, falling back to the device value when a key is absent.
        /// </summary>
        public override void Set_PanelInfo_Var(enReadFrom From_)
        {
            if (From_ == enReadFrom.base_value)
            {
                return;
            }

            // m_Ini is created only for active_value, and the INI read in the loop uses the same
            // check. Any other non-base source therefore writes the device-derived defaults
            // without touching the INI.
            INI_Tool m_Ini = null;
            if (From_ == enReadFrom.active_value)
            {
                // The profile path comes from the shared test variables, so it must be set before
                // this runs with active_value.
                m_Ini = new INI_Tool(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            }

            //-----Panel_Info
            string str_Section = "Panel_Info";
            string strKeyValue = "";
            // Visits every enPanel_Info member in enum order. Each member produces exactly one
            // SetMainSetValue call under the "Panel_Info" section, keyed by the member's name.
            foreach (enPanel_Info item in EnumTool.EnumToList<enPanel_Info>())
            {
                switch (item)
                {
                    // The active-area X and Y counts come from the panel info last read from the
                    // device.
                    case enPanel_Info.AAX:
                        {
                            strKeyValue = LocalVariable.Var_Multi.DevPanelInfo.iAA_X.ToString();
                            break;
                        }
                    case enPanel_Info.AAY:
                        {
                            strKeyValue = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y.ToString();
                            break;
                        }
                    // The key count is copied as-is. A device with no keys writes "0".
                    case enPanel_Info.KeyAmount:
                        {
                            strKeyValue = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts.ToString();
                            break;
                        }
                    // Physical and report sizes both take the device resolution.
                    case enPanel_Info.Physical_X:
                    // Example: a device reporting X_RES 2048 gets "2048" for both Physical_X and
                    // Report_X unless the INI overrides either key.
                    case enPanel_Info.Report_X:
                        {
                            strKeyValue = LocalVariable.Var_Multi.DevPanelInfo.X_RES.ToString();
                            break;
                        }
                    case enPanel_Info.Physical_Y:
                    case enPanel_Info.Report_Y:
                        {
                            strKeyValue = LocalVariable.Var_Multi.DevPanelInfo.Y_RES.ToString();
                            break;
                        }
                    // Both settings have no device source and default to "0".
                    case enPanel_Info.JP_Mode:
                    case enPanel_Info.ReportRate:
                        {
                            strKeyValue = "0";
                            break;
                        }
                    case enPanel_Info.MaxPoint:
                        {
                            strKeyValue = LocalVariable.Var_Multi.DevPanelInfo.iMaxTouchPoint.ToString();
                            break;
                        }
                    // A member with no case writes an empty string. With active_value, the INI
                    // value for that key still replaces it when present.
                    default:
                        strKeyValue = "";
                        break;
                }

                if (From_ == enReadFrom.active_value)
                {
                    // The INI key is the enum member's name, so renaming a member changes which
                    // profile key is read.
                    strKeyValue = m_Ini.IniReadValue(str_Section, item.ToString(), strKeyValue);
                }

                // Writes the value whatever its source, so base_value is the only source that
                // leaves the settings unchanged.
                SetMainSetValue(str_Section, item.ToString(), strKeyValue);
            }
        }

        /// <summary>
        /// At the PTL station the FPC open test shows only the raw-data and limit rows.
        /// </summary>
        public override List<string> GetShortRowHeader(TestItemNameDefine _TestItem)
        {
            // Both conditions must hold. At PTL the short test itself still gets the full header
            // list.
            if (LocalVariable.VarSenTest_Multi.NowStation == SensorTestStation.PTL && _TestItem == TestItemNameDefine.vbFPC_OpenTest)
            {
                return new List<string>()
                {
                    V3_ShortTestRowHeader.X_RawData.ToString(),
                    V3_ShortTestRowHeader.Y_RawData.ToString(),
                    V3_ShortTestRowHeader.X_NodeIsLimit.ToString(),
                    V3_ShortTestRowHeader.Y_NodeIsLimit.ToString()
                };
            }

            // For every other case, one header per V3_ShortTestRowHeader member in declaration
            // order. JudgeShortData writes report rows 0 to 7 by position, not by header name.
            return EnumTool.EnumToList<V3_ShortTestRowHeader>().Select(x => x.ToString()).ToList();
        }

        /// <summary>
        /// Old MCUs return the checksums of both blocks. Others return block 0's CRC16 and block
        /// 1's checksum, formatted as 0x followed by four hex digits.
        /// </summary>
        public override string[] CalculateVerifyCode(DevObject DevObj, string strMCU, bool isFWUpgrade = true)
        {
            List<string> m_oREG_result = new List<string>();
            // strMCU must match an OldV3_MCU member name exactly. Chip names built elsewhere in
            // this class take the form "ILI" followed by four hex digits.
            if (EnumTool.IsEnumDefined<OldV3_MCU>(strMCU))
            {
                // CodeBlock must hold at least two entries, because both branches index blocks 0
                // and 1 and ignore any further blocks.
                var tmp_Data = LocalVariable.VarUpgrade_Multi.CodeBlock;
                // X04 pads to four uppercase digits. For example, a checksum of 0x3A gives
                // "0x003A".
                m_oREG_result.Add($"0x{tmp_Data[0].Block_Checksum:X04}");
                m_oREG_result.Add($"0x{tmp_Data[1].Block_Checksum:X04}");
            }
            else
            {
                var tmp_Data = LocalVariable.VarUpgrade_Multi.CodeBlock;
                // Here block 0 reports its CRC16 while block 1 still reports its checksum, so the
                // two entries come from different fields.
                m_oREG_result.Add($"0x{tmp_Data[0].Block_CRC16:X04}");
                m_oREG_result.Add($"0x{tmp_Data[1].Block_Checksum:X04}");
            }

            // The result always has two entries, in block order.
            return m_oREG_result.ToArray();
        }

        /// <summary>
        /// Copies what was last read from the device (firmware version and verify codes in
        /// DevPanelInfo) into the enUpgrade spec cells. UpdateHexInfo fills the same cells from the
        /// decoded bin file instead. Spec names that are not present are skipped.
        /// </summary>
        public override void Update_FW_Info()
        {
            // lstSPEC is the spec list held by ArrTestResult, so the cell writes below land in the
            // tables the UI and DownloadFW_Test read.
            List<_SPEC_> lstSPEC = ArrTestResult[TestItemNameDefine.enUpgrade].SPEC;
            // Each firmware-version byte becomes two hex digits joined by dots, for example
            // {1,2,10} gives "01.02.0A".
            string FW_VerString = string.Join(".", LocalVariable.Var_Multi.DevPanelInfo.FirmwareVer.Select(x => x.ToString("X2")).ToArray());

            // Every INI_Name_FW_Verify member is looked up, but only the members handled by the
            // switch change a cell.
            foreach (INI_Name_FW_Verify item in EnumTool.EnumToList<INI_Name_FW_Verify>())
            {
                // Case-sensitive name match. Only the first entry with that name is updated.
                int index = lstSPEC.FindIndex(x => string.Equals(x.Name, item.ToString()));

                if (index != -1)
                {
                    switch (item)
                    {
                        case INI_Name_FW_Verify.FW_Verify_Code:
                            // The codes are joined with commas and no prefix. For example,
                            // {"1A2B","3C4D"} gives "1A2B,3C4D". DownloadFW_Test splits this cell
                            // on commas again.
                            lstSPEC[index].dtValue.Rows[0][0] = string.Format("{0}", string.Join(",", LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.ToArray()));
                            break;
                        case INI_Name_FW_Verify.Bin_File_FW_Version:
                        case INI_Name_FW_Verify.IC_FW_Version:
                            // Both version cells get the same device string. DownloadFW_Test later
                            // compares Bin_File_FW_Version against the version read from the IC.
                            lstSPEC[index].dtValue.Rows[0][0] = FW_VerString;
                            break;
                        case INI_Name_FW_Verify.IC_Verify_Code_After:
                        case INI_Name_FW_Verify.Block_Checksum_before:
                        case INI_Name_FW_Verify.Block_Checksum_After:
                            // The after-upgrade cells are cleared so that no value from an earlier
                            // run remains.
                            lstSPEC[index].dtValue.Rows[0][0] = "";
                            break;
                        // Builds BlockNumber entries that are all 0 except a final 1. For example,
                        // 6 gives "0,0,0,0,0,1". With 0 blocks the string is empty.
                        case INI_Name_FW_Verify.FWVerify_FW_Upgrade_Block_Index:  //Initial: "0,0,0,0,0,1"
                            // With BlockNumber 1, the loop writes just "1".
                            string tmp_str = string.Empty;
                            for (int i = 0; i < LocalVariable.VarUpgrade_Multi.BlockNumber; i++)
                            {
                                if (i == (LocalVariable.VarUpgrade_Multi.BlockNumber - 1))
                                {
                                    tmp_str += "1";
                                }
                                else
                                {
                                    tmp_str += "0,";
                                }
                            }

                            // The block-index cell is rebuilt on every call, not appended to.
                            lstSPEC[index].dtValue.Rows[0][0] = tmp_str;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the spec cells from the decoded file. The upgrade spec is used when isFWUpgrade is
        /// set, and the fixed-firmware spec otherwise.
        /// </summary>
        public override void UpdateHexInfo(string HexPath, bool isFWUpgrade = true)
        {
            // The upgrade branch writes the enUpgrade spec. The other branch writes the
            // FW_Fixed_FWBinPath spec from the fixed-firmware decode results.
            if (isFWUpgrade)
            {
                //-----Final spec
                List<_SPEC_> lstSPEC = ArrTestResult[TestItemNameDefine.enUpgrade].SPEC;
                // Skips missing names, as in Update_FW_Info.
                foreach (INI_Name_FW_Verify item in EnumTool.EnumToList<INI_Name_FW_Verify>())
                {
                    int index = lstSPEC.FindIndex(x => string.Equals(x.Name, item.ToString()));

                    if (index != -1)
                    {
                        switch (item)
                        {
                            case INI_Name_FW_Verify.Bin_File_Path:
                                // The cell stores the path relative to the tool directory, while
                                // strFilePath keeps the path exactly as passed. DownloadFW_Test
                                // rebuilds an absolute path from the cell by prefixing the tool
                                // directory when the path is not rooted.
                                lstSPEC[index].dtValue.Rows[0][0] = MyTool.GetRelativePath(ITS_Directory.Tool_CurrentDirectory, HexPath);
                                LocalVariable.VarUpgrade_Multi.strFilePath = HexPath;
                                break;
                            case INI_Name_FW_Verify.FW_Verify_Code:
                                List<string> m_oREGList = new List<string>();
                                // One entry per decoded code block, in CodeBlock order.
                                foreach (var ctx in LocalVariable.VarUpgrade_Multi.CodeBlock)
                                {
                                    // Uppercase hex with no padding and no prefix. For example,
                                    // 0x0A3F gives "A3F". This differs from the 0x-prefixed
                                    // four-digit form made by CalculateVerifyCode.
                                    m_oREGList.Add($"{ctx.Block_CRC16:X}");
                                }

                                // DownloadFW_Test splits this cell on commas and drops empty
                                // parts. In the verify-only path only the resulting count is
                                // compared with the device.
                                lstSPEC[index].dtValue.Rows[0][0] = $"{string.Join(",", m_oREGList.ToArray())}";
                                break;
                            case INI_Name_FW_Verify.Bin_File_FW_Version:
                            case INI_Name_FW_Verify.IC_FW_Version:
                                // The version comes from the panel info decoded from the bin file,
                                // with each byte as two uppercase hex digits joined by dots.
                                lstSPEC[index].dtValue.Rows[0][0] =
                                    $"{string.Join(".", LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.FwVer.Select(x => x.ToString("X2")).ToArray())}";
                                break;
                            case INI_Name_FW_Verify.IC_Verify_Code_After:
                            case INI_Name_FW_Verify.Block_Checksum_before:
                            case INI_Name_FW_Verify.Block_Checksum_After:
                                // Cleared for the same reason as in Update_FW_Info.
                                lstSPEC[index].dtValue.Rows[0][0] = "";
                                break;
                            case INI_Name_FW_Verify.FWVerify_FW_Upgrade_Block_Index:  //Initial: "0,0,0,0,0,1"
                                // Same all-zero-then-one builder as in Update_FW_Info, driven by
                                // the same BlockNumber.
                                string tmp_str = string.Empty;
                                for (int i = 0; i < LocalVariable.VarUpgrade_Multi.BlockNumber; i++)
                                {
                                    if (i == (LocalVariable.VarUpgrade_Multi.BlockNumber - 1))
                                    {
                                        tmp_str += "1";
                                    }
                                    else
                                    {
                                        tmp_str += "0,";
                                    }
                                }

                                lstSPEC[index].dtValue.Rows[0][0] = tmp_str;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            else
            {
                // Visits each INI_Name_FW_Fixed member. The three spec entries registered by
                // FWFixed_Init are the ones written here.
                foreach (var val in EnumTool.EnumToList<INI_Name_FW_Fixed>())
                {
                    // There is no check for -1 here, so a missing spec name throws when indexed.
                    int index = ArrTestResult[TestItemNameDefine.FW_Fixed_FWBinPath].SPEC.FindIndex(x => x.Name == val.ToString());
                    // Members without a case fall through the switch and change nothing.
                    switch (val)
                    {
                        case INI_Name_FW_Fixed.FW_Version_FromBIN:
                            {
                                // Uses the version decoded for the fixed firmware, not the upgrade
                                // decode result.
                                ArrTestResult[TestItemNameDefine.FW_Fixed_FWBinPath].SPEC[index].dtValue.Rows[0][0] =
                           $"{string.Join(".", LocalVariable.VarUpgrade_Multi.HEX_Panel_Info_For_FWFixed.FwVer.Select(x => x.ToString("X2")).ToArray())}";
                            }
                            break;
                        case INI_Name_FW_Fixed.File_Path:
                            {
                                ArrTestResult[TestItemNameDefine.FW_Fixed_FWBinPath].SPEC[index].dtValue.Rows[0][0] = MyTool.GetRelativePath(ITS_Directory.Tool_CurrentDirectory, HexPath);
                                LocalVariable.VarUpgrade_Multi.strFilePath = HexPath;
                                break;
                            }
                        case INI_Name_FW_Fixed.Block_Checksum:
                            {
                                List<string> m_oREGList = new List<string>();
                                // Builds the same comma-separated CRC16 list as the upgrade
                                // branch, but from CodeBlock_FW_Fixed.
                                foreach (var ctx in LocalVariable.VarUpgrade_Multi.CodeBlock_FW_Fixed)
                                {
                                    m_oREGList.Add($"{ctx.Block_CRC16:X}");
                                }

                                ArrTestResult[TestItemNameDefine.FW_Fixed_FWBinPath].SPEC[index].dtValue.Rows[0][0] = $"{string.Join(",", m_oREGList.ToArray())}";
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// GPIO test. Pin items are run live in tool mode, or their OK, NG or "Not Test" status is
        /// read back from the stored report. Names containing "_BridgePin" or "SensorID" are
        /// skipped by the row filter.
        /// </summary>
        internal override bool GPIOTest_Test(params object[] Parameters)
        {
            // Parameters[0] must be a FunType. Index 3, when present, must be a string, and it is
            // passed on to vfTestDataGridShowResult.
            FunType _Action = (FunType)Parameters[0];
            string strTestResult = (Parameters.Length > 3) ? (string)Parameters[3] : "";

            // The item is read here, modified, and written back to ArrTestResult after the grid
            // update.
            TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.vbGPIOTest];
            NowTestitem.iFailCnts = 0;  //Initialize Fail number
            // A new table replaces page 0 on every run, so rows from an earlier run never remain.
            NowTestitem.DT_ReportArr[0] = new DataTable();
            string tableTitle = "Test Result";
            // The single column holds one status or message per tested pin.
            NowTestitem.DT_ReportArr[0].Columns.Add(tableTitle, typeof(string));

            IEnumerable<INI_Name_GPIOTest> _INI_Name_GPIOTest = EnumTool.EnumToList<INI_Name_GPIOTest>();

            // Sized for every enum member. Members skipped by the filter leave trailing entries
            // null, because headers are written only at dtRowsIndex.
            NowTestitem.RowHeaderName[0] = new string[_INI_Name_GPIOTest.Count()];

            int dtRowsIndex = 0;
            int iRowCount = _INI_Name_GPIOTest.Count();
            // The progress maximum is the full member count, including members the filter skips.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmInitialProgressBar, (IntPtr)iRowCount, (IntPtr)SelectedDev);

            // Used as the text of every progress update in this test.
            string ShowStatusLabel = $"{TestItemNameDefine.vbGPIOTest}:{ SelectedDev}";

            string ProfleGPIO = "";
            string ReadGPIO = "";
            bool TestStatus_bool = true;
            bool bStatus = true;
            bool bBrigde = true;
            bool bReset = true;
            m_GBV_globe.m_Method_CMD.vfSetAckMode_Dis();
            string strTestResult_I2C = "";
            string strTestResult_Reset = "";
            // With bShowLogWithSpace the header is indented and padded to LogSize.Short with
            // spaces, matching the indented item lines below.
            string strLogMsg = (StaticVar.bShowLogWithSpace) ? ThirdPartyTools.StringTool.AppendRight(string.Format("      (Test Result)"), LogSize.Short, ' ') : "(Test Result)";
            strTestResult_I2C += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_GPIO_TEST, "{0},\n", strLogMsg);
            // iRowCount is reused from here as the running progress value, starting at 1.
            iRowCount = 1;
            foreach (INI_Name_GPIOTest TestItem in _INI_Name_GPIOTest)
            {
                if (!(TestItem.ToString().Contains("_BridgePin") || TestItem.ToString().Contains("SensorID")))
                {
                    // A placeholder "0" row is added first, and the same row is overwritten with
                    // the final status at the end of the iteration.
                    DataRow NewRow = NowTestitem.DT_ReportArr[0].NewRow();
                    NewRow[tableTitle] = "0";
                    NowTestitem.DT_ReportArr[0].Rows.Add(NewRow);
                    // The header at dtRowsIndex names the row just added, so headers and rows stay
                    // aligned.
                    NowTestitem.RowHeaderName[0][dtRowsIndex] = TestItem.ToString();
                    // Status and message are reset for each pin, so one pin's failure text never
                    // carries into the next.
                    bStatus = true;
                    ProfleGPIO = "";
                    ReadGPIO = "";

                    // Looks up the spec entry by exact name. Its bTestEn decides whether SenseID
                    // runs in tool mode.
                    var GpioSpec = NowTestitem.SPEC.Find(x => x.Name.Equals(TestItem.ToString()));

                    // In report mode bTest is never set to true, so the switch below is skipped,
                    // and the status and message come straight from the stored line.
                    bool bTest = false;
                    if (_Action == FunType.SensorTestTool)
                    {
                        if (TestItem == INI_Name_GPIOTest.I2C_INT_BridgePin ||
                            TestItem == INI_Name_GPIOTest.Reset_BridgePin)
                        {
                            bTest = GpioSpec.ComboBoxSelect.Equals("OFF") ? false : true;
                        }
                        else
                        {
                            // Other items follow the spec's enable checkbox.
                            bTest = GpioSpec.bTestEn;
                        }

                        if (!bTest)
                        {
                            // bStatus stays true, so a disabled item counts as passed and its cell
                            // shows "Not Test".
                            ReadGPIO = "Not Test";
                        }
                    }
                    else
                    {
                        // Searches for the item only after the "(Test Result)" header, so an
                        // earlier line with the same name is not matched.
                        int _index = _Report[TestItemNameDefine.vbGPIOTest].FindIndex(x => x.Contains("(Test Result)"));
                        // The item is matched by Contains, so the first line after the header that
                        // contains the member name is used.
                        int itemIndex = _Report[TestItemNameDefine.vbGPIOTest].FindIndex(_index, x => x.Contains(TestItem.ToString()));
                        // The second comma field holds the status. For example, the line
                        // "SenseID,NG,(Return Value 0x05)" gives "NG" and, in the next step, the
                        // message "Return Value 0x05".
                        string strReport = _Report[TestItemNameDefine.vbGPIOTest][itemIndex].Split(',')[1].Trim();
                        // "Not Test" is checked before "NG", so a skipped item is never read as a
                        // failure.
                        if (strReport.Contains("Not Test"))
                        {
                            bTest = false;
                            ReadGPIO = "Not Test";
                        }
                        else if (strReport.Contains("NG"))
                        {
                            bStatus = false;
                            ReadGPIO = "NG";
                        }
                        else
                        {
                            // Any status other than "Not Test" or "NG" is read as a pass.
                            ReadGPIO = "OK";
                        }

                        // The third comma field of the stored line, with its parentheses removed,
                        // becomes the detail message.
                        ProfleGPIO = _Report[TestItemNameDefine.vbGPIOTest][itemIndex].Split(',')[2].Trim().Replace("(", "").Replace(")", "");
                    }

                    // One progress step per pin kept by the filter, after its status has been
                    // decided.
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmUpDateProgressBar, (IntPtr)iRowCount++, ShowStatusLabel);
                    if (bTest)
                    {
                        switch (TestItem)
                        {
                            case INI_Name_GPIOTest.I2C_INT_BridgePin:
                                if (_Action == FunType.SensorTestTool)
                                {
                                    bStatus = I2C_INT_Pin_Test_Func(_Action, ref ProfleGPIO, TestItem.ToString());
                                }

                                TestStatus_bool = bStatus;
                                ReadGPIO = (bStatus) ? "OK" : "NG";
                                break;
                            case INI_Name_GPIOTest.Reset_BridgePin:
                                if (_Action == FunType.SensorTestTool)
                                {
                                    byte[] _ExReport;
                                    // Set only for the duration of the reset probe and cleared
                                    // afterwards. It makes an I2C NACK return home instead of
                                    // being treated as a fault.
                                    LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME = true;
                                    m_GBV_globe.m_Flow.Get_KernelVersion_API(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, out _ExReport);

                                    // Byte 1 of the reply is expected to read 0xA3 while reset is
                                    // enabled and 0xF0 once the reset pin is disabled.
                                    if (LocalVariable.Var_Multi.g_InBuffer[1] != 0xA3)
                                    {
                                        bStatus = false;
                                        ProfleGPIO = $"Reset-Pin Test En Fail! ";
                                    }
                                    else
                                    {
                                        m_GBV_globe.m_Method_CMD.SetBridge_Reset_Pin_Status(Command._SWITCH.Dis);
                                        m_GBV_globe.m_Flow.Get_KernelVersion_API(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, out _ExReport);
                                        if (LocalVariable.Var_Multi.g_InBuffer[1] != 0xF0)
                                        {
                                            bStatus = false;
                                            ProfleGPIO = $"Reset-Pin Test Dis Fail!";
                                        }
                                    }

                                    // Reset is always re-enabled, even after a failure, and then
                                    // given 1100 ms before the next command.
                                    m_GBV_globe.m_Method_CMD.SetBridge_Reset_Pin_Status(Command._SWITCH.En);
                                    MyTool.Delay_ms(1100);
                                    LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME = false;
                                }

                                bReset = bStatus;
                                ReadGPIO = (bStatus) ? "OK" : "NG";
                                break;
                            case INI_Name_GPIOTest.SenseID:
                                if (_Action == FunType.SensorTestTool)
                                {
                                    // SenseID advances the progress bar a second time, so the
                                    // progress counter can run ahead of the row count.
                                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmUpDateProgressBar, (IntPtr)iRowCount++, ShowStatusLabel);
                                    // status holds -1 until UART_Test sets it, and it is shown
                                    // only when a test fails.
                                    int status = -1;
                                    // The UART check stands for the SenseID test. The first call
                                    // covers the PC-to-tool read direction.
                                    bool bUart = m_GBV_globe._DeviceMain.UART_Test(DataDirect.PC_Tool_Read, out status);
                                    if (bUart)
                                    {
                                        // The write test runs only after the read test passes.
                                        bUart &= m_GBV_globe._DeviceMain.UART_Test(DataDirect.PC_Tool_Write, out status);
                                    }

                                    bStatus = bUart;
                                    // The failure message shows the returned status as at least
                                    // two hex digits. For example, 5 gives "Return Value 0x05".
                                    ProfleGPIO = (bUart == true) ? "" : $"Return Value 0x{status:X2}";
                                }

                                // bBrigde carries the SenseID outcome to GpioTest_V3 as its bridge
                                // argument.
                                bBrigde = bStatus;
                                ReadGPIO = (bStatus) ? "OK" : "NG";
                                break;
                            default:
                                // A tested item without a case keeps bStatus true. It therefore
                                // passes, showing its ReadGPIO text, and this message is not
                                // displayed.
                                ProfleGPIO = "Not Support";
                                break;
                        }
                    }

                    // Each failed pin adds one, so iFailCnts counts failed pins.
                    if (!bStatus)
                    {
                        NowTestitem.iFailCnts += 1;
                        if (StaticVar.bShowLogWithSpace)
                        {
                            // In spaced mode the name is left-aligned in 27 characters, so the
                            // status column lines up.
                            strTestResult_I2C += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_GPIO_TEST, $"      {TestItem.ToString(),-27},{ReadGPIO}, ({ProfleGPIO})\n");
                        }
                        else
                        {
                            strTestResult_I2C += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_GPIO_TEST, $"{TestItem.ToString()},{ReadGPIO},({ProfleGPIO})\n");
                        }

                        // Failed cells show the detail message prefixed with '*'. Passing cells
                        // show OK or "Not Test".
                        NowTestitem.DT_ReportArr[0].Rows[dtRowsIndex][0] = $"*{ProfleGPIO}";
                    }
                    else
                    {
                        if (StaticVar.bShowLogWithSpace)
                        {
                            strTestResult_I2C += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_GPIO_TEST, $"      {TestItem.ToString(),-27},{ReadGPIO},\n");
                        }
                        else
                        {
                            strTestResult_I2C += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_GPIO_TEST, $"{TestItem.ToString()},{ReadGPIO},\n");
                        }

                        // A passing cell shows "OK" or "Not Test" without a '*' prefix.
                        NowTestitem.DT_ReportArr[0].Rows[dtRowsIndex][0] = ReadGPIO;
                    }

                    // The row index advances only for items the filter kept, so the next item
                    // overwrites the next placeholder row.
                    dtRowsIndex += 1;
                    // The page is marked as having data once any row is written. If the filter
                    // dropped every member, the flag keeps its earlier value.
                    NowTestitem.IsReportNull[0] = false;
                }
            }

            // Sets the progress bar to its full maximum, whatever value the per-item counter
            // reached.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmUpDateProgressBar, (IntPtr)_INI_Name_GPIOTest.Count(), ShowStatusLabel);

            // The grid is shown from the local item before it is stored back into ArrTestResult.
            vfTestDataGridShowResult(_Action, TestItemNameDefine.vbGPIOTest, NowTestitem.iFailCnts, true, strTestResult);
            ArrTestResult[TestItemNameDefine.vbGPIOTest] = NowTestitem;

            if (NowTestitem.iFailCnts == 0)
            {
                StaticVar.LogWrite(ConsoleLogType.ConsoleMsg, "Result: PASS\r\n");
            }
            else
            {
                StaticVar.LogWrite(ConsoleLogType.ConsoleMsg, "Result: FAIL\r\n");
            }

            // Log output and the mode switch are skipped only when replaying in
            // SensorTestLocalTool. Every other action, including non-tool replays, writes logs
            // here.
            if (_Action != FunType.SensorTestLocalTool)
            {
                strTestResult_Reset += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_GPIO_TEST, "\n\n");
                GenLog.SensorTest.AddTestLogStr(LocalVariable.VarSenTest_Multi.handle, strTestResult_Reset, strTestResult_Reset.Length);

                // The item lines collected above are added after the separator block.
                GenLog.SensorTest.AddTestLogStr(LocalVariable.VarSenTest_Multi.handle, strTestResult_I2C, strTestResult_I2C.Length);
                // TestStatus_bool and bReset start as true and change only in their own switch
                // cases.
                GenLog.SensorTest.GpioTest_V3(LocalVariable.VarSenTest_Multi.handle, NowTestitem.iFailCnts == 0, bBrigde, TestStatus_bool, bReset, true);

                // Switches the device to bootloader mode at the end of every non-local run.
                m_GBV_globe._DeviceMain.SetTouchMode_API(TouchMode.BL_Mode, Command._SWITCH.Dis);
            }

            // Passes only when no pin failed. "Not Test" items do not count as failures.
            return NowTestitem.iFailCnts == 0;
        }

        /// <summary>
        /// Creates a single report page and registers the FW_Verify spec items with their defaults.
        /// </summary>
        public override bool DownloadFW_Init()
        {
            TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.enUpgrade];
            NowTestitem.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enUpgrade);
            // The upgrade item has a single report page, so the arrays below each have one slot.
            NowTestitem.iResultCnts = 1;                   //Initialize report counts
            NowTestitem.ReportPageName = new string[NowTestitem.iResultCnts];
            NowTestitem.RowHeaderName = new string[NowTestitem.iResultCnts][];
            NowTestitem.DT_ReportArr = new DataTable[NowTestitem.iResultCnts];
            for (int i = 0; i < NowTestitem.iResultCnts; i++)
            {
                NowTestitem.DT_ReportArr[i] = new DataTable();
            }
            // The page starts as having no data. DownloadFW_Test clears the flag as soon as it
            // starts.
            NowTestitem.IsReportNull = Enumerable.Repeat(true, NowTestitem.iResultCnts).ToList();

            // DownloadFW_Test reads this flag to decide whether an upgrade runs even when the
            // verify codes already match.
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.FW_Force_Upgrade_Enable, false, "", enSPECShowType.Checkbox, enSPECFormat._Bool, enSPECVisible.normal, 0, 0);
            // When checked, DownloadFW_Test only verifies the version and codes and never decodes
            // or upgrades.
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.Upgrade_FW_Page_Disable, false, "", enSPECShowType.Checkbox, enSPECFormat._Bool, enSPECVisible.visible, 0, 0);
            // Hidden from the UI. DownloadFW_Test copies its value into the shared
            // bBridge_HW_Reset flag.
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.Bridge_HW_Reset, false, "", enSPECShowType.Checkbox, enSPECFormat._Bool, enSPECVisible.unvisible, 0, 0);

            // Holds the bin path, stored relative to the tool directory by UpdateHexInfo.
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.Bin_File_Path, "", "{0}", enSPECShowType.TextBox, enSPECFormat.ReadFilePath, enSPECVisible.visible, 0, 0);
            // The default "0" splits into one entry, so with an unchanged profile the verify-only
            // path expects the device to return exactly one code.
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.FW_Verify_Code, "0", "{0:X}", enSPECShowType.TextBox, enSPECFormat.None, enSPECVisible.normal, int.MaxValue, int.MinValue);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.Bin_File_FW_Version, "0", "{0}", enSPECShowType.TextBox, enSPECFormat.NonEmpy, enSPECVisible.normal, int.MaxValue, int.MinValue);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.IC_FW_Version, "0", "{0}", enSPECShowType.TextBox, enSPECFormat.NonEmpy, enSPECVisible.unvisible, int.MaxValue, int.MinValue);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.Use_Panel_Command_Doing_Update, false, "", enSPECShowType.Checkbox, enSPECFormat._Bool, enSPECVisible.unvisible, 0, 0);
            // Filled with the "0,...,1" pattern by Update_FW_Info and UpdateHexInfo.
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.FWVerify_FW_Upgrade_Block_Index, "0", "{0}", enSPECShowType.TextBox, enSPECFormat.None, enSPECVisible.unvisible, int.MaxValue, int.MinValue);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.Block_Checksum_before, "0", "{0}", enSPECShowType.TextBox, enSPECFormat.NonEmpy, enSPECVisible.unvisible, int.MaxValue, int.MinValue);
            // Stores the item back so later lookups in ArrTestResult see the new pages and spec
            // entries.
            ArrTestResult[TestItemNameDefine.enUpgrade] = NowTestitem;
            return true;
        }

        /// <summary>
        /// Firmware verify. Reads the IC version, chip type and protocol either live or from the
        /// report. When Upgrade_FW_Page_Disable is set, it only compares the verify code and
        /// version. Otherwise it decodes the bin file and upgrades unless the codes already match
        /// or a forced upgrade is requested.
        /// </summary>
        public override bool DownloadFW_Test(params object[] Parameters)
        {
            // Final_Pass is the return value. bIDSuccess is passed to FwVerify and also ends up
            // false whenever any failure was counted.
            bool Final_Pass = true, bIDSuccess = true;
            TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.enUpgrade];
            FunType _Action = (FunType)Parameters[0];
            string strTestResult = (Parameters.Length > 3) ? (string)Parameters[3] : "";
            int index = 0;

            #region INIT_SPEC Status
            index = NowTestitem.SPEC.FindIndex(x => x.Name == INI_Name_FW_Verify.FW_Force_Upgrade_Enable.ToString()); ;
            // Each flag is read from the spec entry's bTestEn, indexed by the name DownloadFW_Init
            // registered.
            bool _IsForceEnableFlag = NowTestitem.SPEC[index].bTestEn;
            index = NowTestitem.SPEC.FindIndex(x => x.Name == INI_Name_FW_Verify.Upgrade_FW_Page_Disable.ToString()); ;
            // Selects the verify-only path below. When false, the decode-and-upgrade path runs in
            // tool mode.
            bool _IsPass_OnUpgradeFWPage = NowTestitem.SPEC[index].bTestEn;

            index = NowTestitem.SPEC.FindIndex(x => x.Name == INI_Name_FW_Verify.Bridge_HW_Reset.ToString()); ;
            // Stored in the shared variables, where other device code can read it during this run.
            LocalVariable.VarSenTest_Multi.bBridge_HW_Reset = NowTestitem.SPEC[index].bTestEn;

            index = NowTestitem.SPEC.FindIndex(x => x.Name == INI_Name_FW_Verify.Bin_File_Path.ToString()); ;
            // A relative path is resolved against the tool directory by plain concatenation, so
            // the stored path must not begin with a separator.
            string FilePath = NowTestitem.SPEC[index].dtValue.Rows[0][0].ToString();
            if (!Path.IsPathRooted(FilePath))
            {
                FilePath = ITS_Directory.Tool_CurrentDirectory + FilePath;
            }

            index = NowTestitem.SPEC.FindIndex(x => x.Name == INI_Name_FW_Verify.FW_Verify_Code.ToString());
            // A comma-separated list of verify codes, as written by Update_FW_Info or
            // UpdateHexInfo.
            string Codeblock = NowTestitem.SPEC[index].dtValue.Rows[0][0].ToString();
            List<string> FileBlock = Codeblock.Split(',').ToList();
            // Empty parts are dropped. For example, "1A2B,,3C4D," gives two entries, and an empty
            // cell gives none.
            FileBlock.RemoveAll(x => string.IsNullOrEmpty(x));

            index = NowTestitem.SPEC.FindIndex(x => x.Name == INI_Name_FW_Verify.Bin_File_FW_Version.ToString());
            // Compared later as plain text with the IC version string built below.
            string SpecFW = NowTestitem.SPEC[index].dtValue.Rows[0][0].ToString();
            #endregion
            // Marked before any step, so the page counts as filled even if the test stops early.
            NowTestitem.IsReportNull[0] = false;
            // The progress bar runs from 0 to 100, and this method sets it straight to 100 at the
            // end.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmInitialProgressBar, (IntPtr)100, (IntPtr)SelectedDev);

            #region TestStep1:Verify FW Version.
            string strTestLog = "";
            List<byte> m_ListBVer = new List<byte>();
            // index now points at the IC_FW_Version cell, which is written once the version has
            // been read.
            index = NowTestitem.SPEC.FindIndex(x => x.Name == INI_Name_FW_Verify.IC_FW_Version.ToString()); ;
            // Stays empty when the report has no upgrade section, which gives an empty version
            // string below.
            byte[] _Ctx = new byte[0];

            if (_Action == FunType.SensorTestTool)
            {
                // In tool mode the version comes from the device directly.
                m_GBV_globe.m_Flow.Get_FirmwareVersion_API(out _Ctx);
            }
            else if (_Report.ContainsKey(TestItemNameDefine.enUpgrade))
            {
                bool AfterUpgradeFlag = false;
                // Looks for any line containing the after-upgrade version name, to choose which
                // version line to parse.
                foreach (string val in _Report[TestItemNameDefine.enUpgrade])
                {
                    if (val.Contains(INI_Name_FW_Verify.IC_FW_Version_After.ToString()))
                    {
                        AfterUpgradeFlag = true;
                        break;
                    }
                }

                string FirmwareVer = string.Empty;
                if (AfterUpgradeFlag)
                {
                    // Prefers the after-upgrade version line when present. Each dot-separated
                    // field is parsed as a hex byte.
                    FirmwareVer = _Report[TestItemNameDefine.enUpgrade].Find(x => x.Contains(INI_Name_FW_Verify.IC_FW_Version_After.ToString())).Split(',')[1];
                }
                else
                {
                    FirmwareVer = _Report[TestItemNameDefine.enUpgrade].Find(x => x.Contains(INI_Name_FW_Verify.IC_FW_Version.ToString())).Split(',')[1];
                }

                // An empty field leaves _Ctx empty instead of parsing.
                if (!string.IsNullOrEmpty(FirmwareVer))
                {
                    string[] tmp_data_x = FirmwareVer.Split(new char[1] { '.' });
                    // Each field is parsed as a hex byte. For example, "01.02.0A" gives {0x01,
                    // 0x02, 0x0A}.
                    _Ctx = tmp_data_x.Select(x => byte.Parse(x, NumberStyles.AllowHexSpecifier)).ToArray();
                }
            }

            // Both before and after slots start with the same version. Only a successful upgrade
            // replaces DevInfo[1] later.
            LocalVariable.VarUpgrade_Multi.DevInfo[0].FW_Ver = _Ctx;
            LocalVariable.VarUpgrade_Multi.DevInfo[1].FW_Ver = _Ctx;

            m_ListBVer.AddRange(_Ctx);
            // The cell gets two uppercase hex digits per byte. For example, {1, 2, 10} gives
            // "01.02.0A".
            NowTestitem.SPEC[index].dtValue.Rows[0][0] = $"{string.Join(".", m_ListBVer.Select(x => x.ToString("X2")).ToArray())}";
            #endregion
            // Same format as the cell above. The spec string must match exactly, including case,
            // leading zeros and dots.
            string FW_Before = $"{string.Join(".", m_ListBVer.Select(x => string.Format("{0:X02}", x)).ToArray())}";

            // Failures are counted from here. The steps above never add to iFailCnts.
            NowTestitem.iFailCnts = 0;

            #region TestStep2:Get IC Name, Protocol and IC CRC.
            byte[] m_OREG_result = null;
            string strChipType = "";
            string FW_ICProtocol = "";
            bool bStepPass = true;
            // Ensures DevPanelInfo exists before MCU and VerifyCode are written below.
            if (LocalVariable.Var_Multi.DevPanelInfo == null)
                LocalVariable.Var_Multi.DevPanelInfo = new Panel_Info();

            if (_Action == FunType.SensorTestTool)
            {
                m_GBV_globe.m_Flow.Get_KernelVersion_API(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, out m_OREG_result);
                // Byte 1 is printed before byte 0. For example, a reply starting {0x34, 0x12}
                // gives "ILI1234".
                LocalVariable.Var_Multi.DevPanelInfo.MCU = $"ILI{m_OREG_result[1]:X2}{m_OREG_result[0]:X2}";

                // A chip ID of 0x0000 means no IC answered.
                if (m_OREG_result[0] == 0 && m_OREG_result[1] == 0)
                {
                    //IC not match
                    Final_Pass = false;
                    NowTestitem.iFailCnts += 1;
                    NowTestitem.strErrCode += $"IC not match.({LocalVariable.Var_Multi.DevPanelInfo.MCU})\r\n";
                    bStepPass = false;
                }
                else
                {
                    // strChipType uses the same format and decides between the old-MCU checksum
                    // path and the CRC path below.
                    strChipType = $"ILI{m_OREG_result[1]:X02}{m_OREG_result[0]:X02}";

                    m_GBV_globe.m_Method_CMD.Get_ProtocolVersion(out m_OREG_result);
                    // Each byte is printed in hex without padding. For example, {3, 5, 1} gives
                    // "v351".
                    FW_ICProtocol = $"v{m_OREG_result[0]:X}{m_OREG_result[1]:X}{m_OREG_result[2]:X}";
                    // A major protocol version of 0 is treated as unknown and skips the Version
                    // assignment.
                    if (m_OREG_result[0] == 0)
                    {
                        //unknow version
                        Final_Pass = false;
                        NowTestitem.iFailCnts += 1;
                        NowTestitem.strErrCode += $"Unknow Protocol.(v{m_OREG_result[0]:X})\r\n";
                        bStepPass = false;
                    }
                    else
                    {
                        // Stored as a Version, so the >= 3.1.0 checks below compare numerically.
                        LocalVariable.Var_Multi.Protocol_VerNum = new Version(m_OREG_result[0], m_OREG_result[1], m_OREG_result[2]);
                    }
                }
            }
            else
            {
                // Find returns null when the report has no "IC Type" line, and Trim then throws.
                var itms = _ReportInfo.Find(x => x.Contains("IC Type")).Trim();
                // Takes the second comma field of the "IC Type" line.
                strChipType = itms.Split(',')[1];
                // The protocol text is read the same way and then converted to a Version for the
                // checks below.
                FW_ICProtocol = _ReportInfo.Find(x => x.Contains("ProtocolVersion")).Split(',')[1];
                LocalVariable.Var_Multi.Protocol_VerNum = FW_ICProtocol.HexStringToVer();
            }
            #endregion

            // Step 3 runs only when the IC and protocol checks passed. In report mode bStepPass
            // stays true.
            if (bStepPass)
            {
                // Verify-only path. No decode or upgrade happens in this branch.
                if (_IsPass_OnUpgradeFWPage)
                {
                    if (_Action == FunType.SensorTestTool)
                    {
                        // The device is put into normal mode before the protocol check and code
                        // reads.
                        m_GBV_globe._DeviceMain.SetTouchMode_API(TouchMode.NormalMode, Command._SWITCH.Dis);

                        // Only protocol V3.5.1 is accepted on the verify-only path.
                        if (LocalVariable.Var_Multi.ProtocolType != enPROTOCOL.ProtocolV351)
                        {
                            Final_Pass = false;
                            NowTestitem.iFailCnts += 1;
                            strTestLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "      IC and protocol not match.({0})\n", FW_ICProtocol);
                            bStepPass = false;
                        }
                    }

                    if (bStepPass)
                    {
                        #region Step3-1:GetVerifyCode
                        List<uint> m_OREG_15 = new List<uint>();
                        // A new list replaces any codes from an earlier run before new ones are
                        // added.
                        LocalVariable.Var_Multi.DevPanelInfo.VerifyCode = new List<string>();

                        if (_Action == FunType.SensorTestTool)
                        {
                            string ICCRC = "";
                            // Old MCUs are read through the checksum command, the others through
                            // the AP CRC command.
                            if (EnumTool.IsEnumDefined<OldV3_MCU>(strChipType))
                            {
                                m_GBV_globe.m_Flow.Get_Checksum_C7_API(500, out ICCRC);
                                ICCRC = ICCRC.ToUpper().Replace("0X", "");
                                // Old MCUs report a checksum with its leading zeros trimmed. Newer
                                // ones report the AP CRC exactly as received.
                                LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Add(ICCRC.TrimStart('0'));
                            }
                            else
                            {
                                m_GBV_globe.m_Flow.Get_AP_CRC_C7_API(0x01, out ICCRC);
                                ICCRC = ICCRC.ToUpper().Replace("0X", "");
                                LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Add(ICCRC);
                            }

                            string strOut;
                            // The code string is parsed as hex, and the number is kept in
                            // m_OREG_15 for DevInfo.
                            int iResult = MyTool.HexStringToInt(ICCRC, HEX_TYPE.HEX_Hex, out strOut);
                            // The parsed value is cast to uint, so the list holds the code as an
                            // unsigned number.
                            m_OREG_15.Add((uint)iResult);

                            // Protocol 3.1.0 and later add a second code, so two blocks are
                            // compared.
                            if (LocalVariable.Var_Multi.Protocol_VerNum >= new Version(3, 1, 0))
                            {
                                m_GBV_globe.m_Flow.Get_Checksum_CA_API(out ICCRC);
                                ICCRC = ICCRC.ToUpper().Replace("0X", "");
                                iResult = MyTool.HexStringToInt(ICCRC, HEX_TYPE.HEX_Hex, out strOut);
                                LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Add(ICCRC.TrimStart('0'));
                                m_OREG_15.Add((uint)iResult);
                            }

                            // Both slots get copies of the same list, so the before and after log
                            // lines match on this path.
                            LocalVariable.VarUpgrade_Multi.DevInfo[0].M_VerifyCodes = new List<uint>(m_OREG_15);
                            LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes = new List<uint>(m_OREG_15);
                        }
                        else if (_Report.ContainsKey(TestItemNameDefine.enUpgrade))
                        {
                            int _indexVerifyCode = 0;
                            string[] RawReport = new string[0];
                            string[] enumArray = { "Before verify", "After verify" };
                            int FWVerify_index = 0;

                            // The sections are searched in this order, and FWVerify_index advances
                            // only when a code line was found.
                            foreach (string item in enumArray)
                            {
                                List<uint> m_OREG_14 = new List<uint>();
                                int itemIndex = _Report[TestItemNameDefine.enUpgrade].FindIndex(x => x.Contains(item));
                                if (itemIndex != -1)
                                {
                                    // The search starts at the section header. "IC CRC" lines are
                                    // preferred, and "IC Verify Code" is tried only when none is
                                    // found.
                                    _indexVerifyCode = _Report[TestItemNameDefine.enUpgrade].FindIndex(itemIndex, x => x.Contains("IC CRC"));

                                    if (_indexVerifyCode == -1)
                                    {
                                        _indexVerifyCode = _Report[TestItemNameDefine.enUpgrade].FindIndex(itemIndex, x => x.Contains("IC Verify Code"));
                                    }

                                    if (_indexVerifyCode != -1)
                                    {
                                        if (_Report[TestItemNameDefine.enUpgrade][_indexVerifyCode].Contains(":"))
                                        {
                                            // Only the text after the first colon is used. For
                                            // example, "IC Verify Code: 0x1A2B, 0x3C4D" gives
                                            // 0x1A2B and 0x3C4D.
                                            RawReport = _Report[TestItemNameDefine.enUpgrade][_indexVerifyCode].Split(':')[1].Split(',');
                                        }
                                        else
                                        {
                                            // Without a colon the label is one of the comma
                                            // fields, and the filter below drops a field
                                            // containing "IC Verify Code".
                                            RawReport = _Report[TestItemNameDefine.enUpgrade][_indexVerifyCode].Split(',');
                                        }

                                        foreach (var val in RawReport)
                                        {
                                            if (!val.Contains("IC Verify Code") &&
                                                !string.IsNullOrEmpty(val) &&
                                                !string.IsNullOrWhiteSpace(val))
                                            {
                                                // Each field is trimmed, uppercased and stripped of
                                                // "0X" before being parsed as hex.
                                                m_OREG_14.Add(uint.Parse(val.Trim().ToUpper().Replace("0X", ""), NumberStyles.HexNumber));
                                            }
                                        }

                                        // The "Before verify" and "After verify" sections fill
                                        // DevInfo[0] and DevInfo[1] in the order they appear. The
                                        // device's own verify code is taken from the after
                                        // section.
                                        LocalVariable.VarUpgrade_Multi.DevInfo[FWVerify_index++].M_VerifyCodes = new List<uint>(m_OREG_14);

                                        if (item.Contains("After verify"))
                                        {
                                            // Codes from the after section are stored as
                                            // four-digit uppercase hex, such as "1A2B".
                                            LocalVariable.Var_Multi.DevPanelInfo.VerifyCode = m_OREG_14.Select(x => x.ToString("X04")).ToList();
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                        #region Step3-2:TestVerifyCode.
                        if (_Action == FunType.SensorTestTool)
                        {
                            // The profile must list exactly as many codes as the device returned.
                            // The individual values are not compared here, only their count and
                            // the firmware version.
                            if (FileBlock.Count != LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Count)
                            {
                                Final_Pass = false;
                                NowTestitem.iFailCnts += 1;
                                NowTestitem.strErrCode += $"      Block counts not mapping!!\r\nProfile : {FileBlock.Count}, Device : {LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Count}\r\n";
                            }
                            else
                            {
                                foreach (string val in LocalVariable.Var_Multi.DevPanelInfo.VerifyCode)
                                {
                                    // Only codes whose text contains "Timeout" are logged here.
                                    // Codes that are not hex are counted as failures after the
                                    // mode check.
                                    if (val.Contains("Timeout"))
                                    {
                                        strTestLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "      {0}\n", val);
                                    }
                                }

                                // Runs only when the block counts match, so a count mismatch skips
                                // the version check.
                                if (FW_Before != SpecFW)
                                {
                                    Final_Pass = false;
                                    NowTestitem.iFailCnts += 1;
                                    NowTestitem.strErrCode += $"      Firmware Version not match!!\r\n";
                                    NowTestitem.strErrCode += $"      Profile : {SpecFW},\r\n";
                                    NowTestitem.strErrCode += $"      Device : {FW_Before},\r\n";
                                }
                            }
                        }
                        else if (_Action == FunType.SensorTestLocalTool)
                        {
                            // Despite its name, bNGExist is false when an "NG" line is present.
                            bool bNGExist = true;
                            foreach (var val in _Report[TestItemNameDefine.enUpgrade])
                            {
                                if (val.Contains("NG"))
                                {
                                    bNGExist = false;
                                    break;
                                }
                            }

                            if (!bNGExist)
                            {
                                Final_Pass = false;
                                NowTestitem.iFailCnts += 1;
                            }
                        }
                        #endregion
                    }
                }
                else if (_Action == FunType.SensorTestTool)
                {
                    // Receives the status message from decode and upgrade, and is logged when
                    // either fails.
                    string _szVerify = "";
                    // Captures the before-upgrade codes into DevInfo[0]. The post-upgrade codes go
                    // into DevInfo[1].
                    FWVerifyCode_AfterBefore(0, strChipType);

                    // The MCU name read in step 2 is passed to the decoder with the absolute file
                    // path. A negative status means the decode failed.
                    int Status = m_GBV_globe._FWUpgrade_.DecodeFile_API(LocalVariable.Var_Multi.DevPanelInfo.MCU, FilePath, ref _szVerify, false, false);
                    if (Status < 0)
                    {
                        Final_Pass = false;
                        bIDSuccess = false;
                        NowTestitem.iFailCnts += 1;
                        strTestLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, _szVerify);
                    }
                    else
                    {
                        bool bSameCode = false;
                        // Skipped when a forced upgrade is requested, so the upgrade below always
                        // runs in that case.
                        if (!_IsForceEnableFlag)
                        {
                            string Msg = "";
                            // When the device codes match the decoded file, the grid is shown now
                            // and no upgrade runs. DevInfo[1] then keeps the version set at the
                            // start.
                            if (m_GBV_globe._FWUpgrade_.IsVerifyCodeSame(DevObject.OnTouch, HEX.BIN, ref Msg))
                            {
                                vfTestDataGridShowResult(_Action, TestItemNameDefine.enUpgrade, NowTestitem.iFailCnts, false, strTestResult);
                                bSameCode = true;
                            }
                        }

                        // Also reached after a forced upgrade was requested, because bSameCode
                        // stays false then.
                        if (!bSameCode)
                        {
                            _szVerify = "";
                            // _IsPass_OnUpgradeFWPage is always false in this branch, because the
                            // verify-only case is handled above.
                            int duration = m_GBV_globe._FWUpgrade_.UpgradeAction_API(ref _szVerify, _IsForceEnableFlag, _IsPass_OnUpgradeFWPage);
                            // A negative duration or an "Upgrade Fail" message both count as a
                            // failed upgrade.
                            if (duration < 0 || _szVerify.Contains("Upgrade Fail"))
                            {
                                // Final_Pass is not changed here. The failure reaches the result
                                // only through bIDSuccess passed to FwVerify below.
                                bIDSuccess = false;
                                strTestLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, _szVerify);
                            }
                            else
                            {
                                byte[] m_UART_TX;
                                // The version is read again after the upgrade and stored as the
                                // after value, and then the after codes are read.
                                m_GBV_globe.m_Flow.Get_FirmwareVersion_API(out m_UART_TX);
                                LocalVariable.VarUpgrade_Multi.DevInfo[1].FW_Ver = m_UART_TX;
                                FWVerifyCode_AfterBefore(1, strChipType);
                            }
                        }
                    }
                }
                else if (_Action == FunType.SensorTestLocalTool)
                {
                    bool bNGExist = true;
                    foreach (var val in _Report[TestItemNameDefine.enUpgrade])
                    {
                        if (val.Contains("NG"))
                        {
                            bNGExist = false;
                            break;
                        }
                    }

                    if (!bNGExist)
                    {
                        Final_Pass = false;
                        NowTestitem.iFailCnts += 1;
                    }
                }
            }

            // Logging, the mode check and FwVerify are skipped only for SensorTestLocalTool.
            if (_Action != FunType.SensorTestLocalTool)
            {
                int[] FW_IC_Verify = m_ListBVer.Select(x => (int)x).ToArray();
                // The array has one slot per device verify code, or none when VerifyCode is null.
                int[] VerifyCode = new int[LocalVariable.Var_Multi.DevPanelInfo.VerifyCode == null ? 0 : LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Count];
                for (int i = 0; i < VerifyCode.Length; i++)
                {
                    // Each code is parsed as hex. For example, "1A2B" gives 6699.
                    string tmp = LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.ToArray()[i];
                    // A verify-code string that is not plain hex, such as a timeout text, counts as a failure.
                    if (!int.TryParse(tmp, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out VerifyCode[i]))
                    {
                        Final_Pass = false;
                        NowTestitem.iFailCnts += 1;
                    }
                }

                // Version bytes are joined in decimal without padding, so {1, 2, 10} logs as
                // "1.2.10". This differs from the hex form used in the spec cells.
                var FW_IC_Ver = LocalVariable.VarUpgrade_Multi.DevInfo[0].FW_Ver == null ? "" : string.Join(".", LocalVariable.VarUpgrade_Multi.DevInfo[0].FW_Ver);
                // Codes are logged as 0x followed by four uppercase hex digits. For example, 6699
                // gives "0x1A2B".
                var VerifyCode_IC_Ver = LocalVariable.VarUpgrade_Multi.DevInfo[0].M_VerifyCodes == null ? "" : string.Join(",", LocalVariable.VarUpgrade_Multi.DevInfo[0].M_VerifyCodes.Select(x => string.Format("0x{0:X4}", x)));

                var FW_IC_Ver_After = LocalVariable.VarUpgrade_Multi.DevInfo[1].FW_Ver == null ? "" : string.Join(".", LocalVariable.VarUpgrade_Multi.DevInfo[1].FW_Ver);
                var VerifyCode_After = LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes == null ? "" : string.Join(",", LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes.Select(x => string.Format("0x{0:X4}", x)));

                string LogName = "";
                string strLogMsg = "";

                // With bShowLogWithSpace each label is indented and padded to LogSize.Short,
                // otherwise it is logged bare.
                LogName = (StaticVar.bShowLogWithSpace) ? ThirdPartyTools.StringTool.AppendRight($"      Before verify", LogSize.Short, ' ') : $"Before verify";
                strLogMsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "{0},\n", LogName);
                LogName = (StaticVar.bShowLogWithSpace) ? ThirdPartyTools.StringTool.AppendRight($"      IC FW Ver", LogSize.Short, ' ') : $"IC FW Ver";
                strLogMsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "{0},{1},\n", LogName, FW_IC_Ver);
                LogName = (StaticVar.bShowLogWithSpace) ? ThirdPartyTools.StringTool.AppendRight($"      IC Verify Code", LogSize.Short, ' ') : $"IC Verify Code";
                strLogMsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "{0},{1},\n\n", LogName, VerifyCode_IC_Ver);
                LogName = (StaticVar.bShowLogWithSpace) ? ThirdPartyTools.StringTool.AppendRight($"      After verify", LogSize.Short, ' ') : $"After verify";
                strLogMsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "{0},\n", LogName);
                LogName = (StaticVar.bShowLogWithSpace) ? ThirdPartyTools.StringTool.AppendRight($"      IC FW Ver", LogSize.Short, ' ') : $"IC FW Ver";
                strLogMsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "{0},{1},\n", LogName, FW_IC_Ver_After);
                LogName = (StaticVar.bShowLogWithSpace) ? ThirdPartyTools.StringTool.AppendRight($"      IC Verify Code", LogSize.Short, ' ') : $"IC Verify Code";
                strLogMsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "{0},{1},\n\n", LogName, VerifyCode_After);
                // The before and after block is written to the test log before the step messages
                // collected in strTestLog.
                GenLog.SensorTest.AddTestLogStr(LocalVariable.VarSenTest_Multi.handle, strLogMsg, strLogMsg.Length);

                // Reads the current device mode back. If the device is still in bootloader mode
                // when upgrades are allowed, all further tests are stopped.
                LocalVariable.FW_Upgrade_DevStatus.Master_Mode = m_GBV_globe.m_Flow.CheckDevMode(FW_MODE.AP_MODE) ? FW_MODE.AP_MODE : FW_MODE.BL_MODE;
                // In verify-only mode a device in BL mode does not stop testing.
                if (_IsPass_OnUpgradeFWPage == false && LocalVariable.FW_Upgrade_DevStatus.Master_Mode == FW_MODE.BL_MODE)
                {
                    strTestLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "\t  Device is BL_Mode, force stop!,\n");
                    // Sets the shared stop flag for all later test items.
                    LocalVariable.VarSenTest_Multi.bTestFailStop = true;
                }
                else
                {
                    // Clears the read-parameters flag so parameters are read again.
                    LocalVariable.TuningVar.bReadParams_done = false;
                }

                // Any counted failure also marks the upgrade result as failed when it is passed to
                // FwVerify.
                if (NowTestitem.iFailCnts > 0)
                {
                    bIDSuccess = false;
                }

                GenLog.SensorTest.AddTestLogStr(LocalVariable.VarSenTest_Multi.handle, strTestLog, strTestLog.Length);
                // The version bytes are passed twice, with the parsed verify codes and their
                // count. A false return adds one failure.
                bool FlashVerify = GenLog.SensorTest.FwVerify(LocalVariable.VarSenTest_Multi.handle, true, _IsPass_OnUpgradeFWPage, bIDSuccess, FW_IC_Verify, VerifyCode, VerifyCode.Length, FW_IC_Verify, 1, false);
                if (!FlashVerify)
                {
                    Final_Pass = false;
                    NowTestitem.iFailCnts += 1;
                }
            }

            // Cleared on every path, including replays.
            LocalVariable.TuningVar.bReadParams_done = false;
            // Shows the grid with the final fail count, and then stores the item back.
            vfTestDataGridShowResult(_Action, TestItemNameDefine.enUpgrade, NowTestitem.iFailCnts, false, strTestResult);
            ArrTestResult[TestItemNameDefine.enUpgrade] = NowTestitem;
            string ShowStatusLabel = $"{TestItemNameDefine.enUpgrade}:{ SelectedDev}";
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmUpDateProgressBar, (IntPtr)100, ShowStatusLabel);
            return Final_Pass;
        }

        /// <summary>
        /// Reads the device's verify codes into DevInfo[index], where 0 is before and 1 is after
        /// the upgrade. Old MCUs give a checksum and others an AP CRC, followed by a second code
        /// when the protocol is 3.1.0 or later. Unlike the verify-only path, it does not update
        /// DevPanelInfo.VerifyCode.
        /// </summary>
        private void FWVerifyCode_AfterBefore(int index, string strMCU)
        {
            string tmp = "";
            List<uint> m_OREG_15 = new List<uint>();
            if (EnumTool.IsEnumDefined<OldV3_MCU>(strMCU))
            {
                m_GBV_globe.m_Flow.Get_Checksum_C7_API(500, out tmp);
            }
            else
            {
                m_GBV_globe.m_Flow.Get_AP_CRC_C7_API(0x01, out tmp);
            }

            string strOut;
            // The first code is passed to HexStringToInt as returned, without the uppercase and
            // "0X" removal applied to the second code.
            int iResult = MyTool.HexStringToInt(tmp, HEX_TYPE.HEX_Hex, out strOut);
            m_OREG_15.Add((uint)iResult);

            if (LocalVariable.Var_Multi.Protocol_VerNum >= new Version(3, 1, 0))
            {
                m_GBV_globe.m_Flow.Get_Checksum_CA_API(out tmp);
                tmp = tmp.ToUpper().Replace("0X", "");
                iResult = MyTool.HexStringToInt(tmp, HEX_TYPE.HEX_Hex, out strOut);
                m_OREG_15.Add((uint)iResult);
            }

            // A new list is stored, so later changes to m_OREG_15 do not reach DevInfo.
            LocalVariable.VarUpgrade_Multi.DevInfo[index].M_VerifyCodes = new List<uint>(m_OREG_15);
        }

        /// <summary>
        /// Short test. It reads retry, pass and limit settings from the spec, prepares the report
        /// tables, and then either captures and judges live frames with retries or judges the
        /// stored report lines. The item passes live only when enough judged attempts pass, and in
        /// report mode only when the report has no "NA" or "NG" entries and no failed node.
        /// </summary>
        public override bool vbShortTest_Test(params object[] Parameters)
        {
            FunType _Action = (FunType)Parameters[0];
            // Parameters[0] is the FunType, Parameters[2] is the raw-data format list used in live
            // mode, and Parameters[3] is optional text for the grid.
            string strTestResult = (Parameters.Length > 3) ? (string)Parameters[3] : "";
            bool ReturnStatus = true;
            string strMessage = "";

            // At the PTL station the first FPC warning is shown as a tip before the test starts.
            if (LocalVariable.VarSenTest_Multi.NowStation == SensorTestStation.PTL)
            {
                strMessage = $"{LocalVariable.VarSenTest_Multi.lsFPC_Warning[0]}";
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmShowProgressBar, "Tip", strMessage);
            }

            // The progress bar has 6 steps, and this method advances it through 0 to 6 at fixed
            // points.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmInitialProgressBar, (IntPtr)6, (IntPtr)SelectedDev);
            string ShowStatusLabel = $"{TestItemNameDefine.vbShortTest}:{ SelectedDev}";
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmUpDateProgressBar, (IntPtr)0, ShowStatusLabel);
            TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.vbShortTest];
            // Reset here, and GetShortTestData resets it again at the start of each live capture.
            NowTestitem.iFailCnts = 0;
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmUpDateProgressBar, (IntPtr)1, ShowStatusLabel);

            int Testcounts = 1;
            // The number of frames read per attempt.
            GetSpecData(NowTestitem.SPEC, INI_Name_ShortTest.ShotTestCount.ToString(), out Testcounts);
            // Counts below 1 are raised to 1. Only the difference limit falls back to a different
            // default, 8000.
            Testcounts = (Testcounts < 1) ? 1 : Testcounts;

            int ChkFailAmount = 1;
            // ChkFailAmount is the maximum number of live attempts, and ChkPassAmount is the
            // number of passing attempts needed.
            GetSpecData(NowTestitem.SPEC, INI_Name_ShortTest.ChkFailAmount.ToString(), out ChkFailAmount);
            ChkFailAmount = (ChkFailAmount < 1) ? 1 : ChkFailAmount;

            int ChkPassAmount = 1;
            GetSpecData(NowTestitem.SPEC, INI_Name_ShortTest.ChkPassAmount.ToString(), out ChkPassAmount);
            ChkPassAmount = (ChkPassAmount < 1) ? 1 : ChkPassAmount;

            int ShortTestDiffLimit = 1;
            GetSpecData(NowTestitem.SPEC, INI_Name_ShortTest.ShortTestDifference.ToString(), out ShortTestDiffLimit);
            ShortTestDiffLimit = (ShortTestDiffLimit < 1) ? 8000 : ShortTestDiffLimit;

            // The pattern flag is written straight into the shared test variables.
            GetSpecData(NowTestitem.SPEC, INI_Name_ShortTest.Enable_Pattern_N.ToString(), out LocalVariable.VarSenTest_Multi.bIsPatternEnable);
            int shortPatternTimeout = 0;
            // The delay in milliseconds after setting a pattern. It is used only when the pattern
            // is enabled.
            GetSpecData(NowTestitem.SPEC, INI_Name_ShortTest.shortTestPattern_Timeout.ToString(), out shortPatternTimeout);

            string tmpType_str = string.Empty;
            GetSpecData(NowTestitem.SPEC, INI_Name_ShortTest.ShortTestPatternType.ToString(), out tmpType_str);
            // Enum.Parse throws if the spec text is not a name defined in enPatternType.
            LocalVariable.VarSenTest_Multi.shortPatternType = (enPatternType)Enum.Parse(typeof(enPatternType), tmpType_str);

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmUpDateProgressBar, (IntPtr)2, ShowStatusLabel);
            // Sizes the report and frame tables using Testcounts and the header list from
            // GetShortRowHeader.
            ShortTest_ReportInit(_Action, Testcounts, GetShortRowHeader(TestItemNameDefine.vbShortTest), ref NowTestitem);
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmUpDateProgressBar, (IntPtr)3, ShowStatusLabel);

            List<List<SHORT_STRUCT>> AllFrameDataBuffer = new List<List<SHORT_STRUCT>>();
            bool IsReportExist = false;
            int Passcounts = 0;
            bool isOverloading = false;
            if (_Action == FunType.SensorTestTool)
            {
                if (LocalVariable.VarSenTest_Multi.bIsPatternEnable)
                {
                    // The pattern is set through a main-form message, with the pattern type sent
                    // as its integer value.
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmCustAPI, (IntPtr)APINameAndParamType.Api_SetPattern, (IntPtr)(int)LocalVariable.VarSenTest_Multi.shortPatternType);
                    // Waits for the pattern to settle before the CDC data is read. A timeout of 0
                    // means no wait.
                    MyTool.Delay_ms(shortPatternTimeout);
                }

                string _return = "";
                // Returning here leaves the fail count at 0 and the item not stored back.
                if (!m_GBV_globe.m_Flow.CDC_GetReady(true, ref _return))
                {
                    // Returns without updating the grid or ArrTestResult when the CDC is not
                    // ready.
                    return false;
                }

                bool isFirstTest = true;
                // Retry loop that runs at most ChkFailAmount times. With ChkFailAmount of 1, a
                // single judged frame decides the result.
                for (int i = 0; i < ChkFailAmount; i++)
                {
                    ReturnStatus = true;
                    isOverloading = false;
                    // Each attempt recaptures frames, and GetShortTestData resets iFailCnts to 0
                    // first. The count at the end therefore reflects the last attempt.
                    IsReportExist = GetShortTestData(Testcounts, ref NowTestitem, out AllFrameDataBuffer);
                    if (!IsReportExist)
                    {
                        // A failed capture fails the attempt without judging, and the loop moves
                        // on to the next attempt without adding a pass.
                        ReturnStatus = false;
                    }
                    else
                    {
                        List<SHORT_STRUCT> sourceData_Short = new List<SHORT_STRUCT>();
                        // The result is the list JudgeShortData indexes as X short, X leak, Y
                        // short and Y leak.
                        sourceData_Short = ShortData_Calculate(NowTestitem, (List<Report_RawDataFormat>)Parameters[2], AllFrameDataBuffer);
                        // With one allowed attempt the single judgement decides the result, and
                        // the overload limit is not checked.
                        if (ChkFailAmount == 1)
                        {
                            ReturnStatus &= JudgeShortData(_Action, ref NowTestitem, sourceData_Short, true);
                            if (!ReturnStatus)
                                break;
                            // Raised to ChkPassAmount so the pass check after the loop succeeds.
                            Passcounts = ChkPassAmount;
                            break;
                        }
                        else
                        {
                            // isFirstTest is passed to the library so it can tell the first
                            // attempt apart from later retries.
                            ReturnStatus &= JudgeShortData(_Action, ref NowTestitem, sourceData_Short, isFirstTest);
                            for (int j = 0; j < LocalVariable.VarSenTest_Multi.Short.x_raw_slk.Length; j++)
                            {
                                // Any X or Y short value above ShortTestDiffLimit ends the retries
                                // at once. Passcounts then stays below ChkPassAmount, so the item
                                // fails.
                                if (LocalVariable.VarSenTest_Multi.Short.x_raw_slk[j] > ShortTestDiffLimit)
                                {
                                    isOverloading = true;
                                }
                            }

                            for (int j = 0; j < LocalVariable.VarSenTest_Multi.Short.y_raw_slk.Length; j++)
                            {
                                if (LocalVariable.VarSenTest_Multi.Short.y_raw_slk[j] > ShortTestDiffLimit)
                                {
                                    isOverloading = true;
                                }
                            }

                            if (isOverloading)
                                break;
                            // Only attempts judged as passing add to Passcounts.
                            Passcounts = ReturnStatus ? Passcounts + 1 : Passcounts;
                            // A pass on the first attempt counts as fully passed, and no further
                            // retries are run.
                            if (isFirstTest)
                            {
                                if (Passcounts == 1)
                                {
                                    Passcounts = ChkPassAmount;
                                    //We get a Pass. Dont need to check this item.
                                    break;
                                }
                                else
                                {
                                    // After a failed first attempt, later attempts are judged with
                                    // isFirstTest false.
                                    isFirstTest = false;
                                }
                            }
                            else
                            {
                                // Stops early once enough passes are collected, or once the
                                // remaining attempts can no longer reach ChkPassAmount. For
                                // example, with ChkFailAmount 5, ChkPassAmount 3, i = 2 and 0
                                // passes: 5 - 3 = 2 remaining attempts, which is less than the 3
                                // passes still needed, so the loop breaks.
                                if (Passcounts >= ChkPassAmount || (ChkFailAmount - (i + 1)) < ChkPassAmount - Passcounts)
                                {
                                    break;
                                }

                                // A 10 ms pause separates retries.
                                MyTool.Delay_ms(10);
                            }
                        }
                    }
                }
            }
            else
            {
                List<string> tmp_short = new List<string>();
                if (_Report.ContainsKey(TestItemNameDefine.vbShortTest))
                {
                    // The stored lines for the short section. A missing section leaves the list
                    // empty, which fails the item.
                    tmp_short = _Report[TestItemNameDefine.vbShortTest];
                }

                if (tmp_short.Count == 0)
                {
                    IsReportExist = false;
                }
                else
                {
                    // Any "NA" entry in the stored report means there is no usable data, and the
                    // item fails.
                    IsReportExist = (tmp_short.FindAll(x => x.Contains("NA")).Count == 0);
                }

                if (!IsReportExist)
                {
                    ReturnStatus = false;
                    NowTestitem.iFailCnts += 1;
                }
                else
                {
                    List<SHORT_STRUCT> _List_Short = new List<SHORT_STRUCT>();
                    List<string> tmpXrr = new List<string>();
                    // SetReportShortData searches this list once per SHORT_NAME member, so its
                    // output follows the enum order, not the order added here.
                    tmpXrr.Add(tmp_short.Find(x => x.Contains(SHORT_NAME.Xshort.ToString())));
                    tmpXrr.Add(tmp_short.Find(x => x.Contains(SHORT_NAME.X_LK.ToString())));
                    tmpXrr.Add(tmp_short.Find(x => x.Contains(SHORT_NAME.X_DIFF.ToString())));
                    tmpXrr.Add(tmp_short.Find(x => x.Contains(SHORT_NAME.Yshort.ToString())));
                    tmpXrr.Add(tmp_short.Find(x => x.Contains(SHORT_NAME.Y_LK.ToString())));
                    tmpXrr.Add(tmp_short.Find(x => x.Contains(SHORT_NAME.Y_DIFF.ToString())));

                    // The failed-node flags parsed from '*' markers go straight into the shared
                    // short buffers that JudgeShortData reads in report mode.
                    _List_Short = SetReportShortData(tmpXrr, out LocalVariable.VarSenTest_Multi.Short.x_node_failed, out LocalVariable.VarSenTest_Multi.Short.y_node_failed);
                    // isFirstTest takes its default of true here.
                    ReturnStatus &= JudgeShortData(_Action, ref NowTestitem, _List_Short);
                }
            }

            // Steps 4 and 5 are sent back to back, with no work between them.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmUpDateProgressBar, (IntPtr)4, ShowStatusLabel);
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmUpDateProgressBar, (IntPtr)5, ShowStatusLabel);

            ///****Update test status*****////
            if (_Action == FunType.SensorTestLocalTool)
            {
                List<string> _stringValue = _Report[TestItemNameDefine.vbShortTest];
                // In stored-report mode an "NG" anywhere in the section adds one more failure on
                // top of JudgeShortData.
                IsReportExist = _stringValue.FindAll(x => x.Contains("NG")).Count == 0;
                if (!IsReportExist)
                {
                    NowTestitem.iFailCnts += 1;
                }

                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmUpDateProgressBar, (IntPtr)6, ShowStatusLabel);
                vfTestDataGridShowResult(_Action, TestItemNameDefine.vbShortTest, NowTestitem.iFailCnts, true, strTestResult);
                // Stored back after the grid update, matching the live path.
                ArrTestResult[TestItemNameDefine.vbShortTest] = NowTestitem;

                // The returned value ignores the extra "NG" failure, which only raises iFailCnts.
                return ReturnStatus;
            }
            else
            {
                // In live mode the item passes only when the collected passes reach ChkPassAmount.
                if (Passcounts < ChkPassAmount)
                {
                    NowTestitem.iFailCnts += 1;
                    ReturnStatus = false;
                }

                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WmUpDateProgressBar, (IntPtr)6, ShowStatusLabel);
                // The grid is shown with the final count, including the failure added for too few
                // passes.
                vfTestDataGridShowResult(_Action, TestItemNameDefine.vbShortTest, NowTestitem.iFailCnts, true, strTestResult);
                ArrTestResult[TestItemNameDefine.vbShortTest] = NowTestitem;
                if (_Action == FunType.SensorTestTool)
                {
                    // Pass and fail are printed only in tool mode, based on iFailCnts rather than
                    // ReturnStatus.
                    StaticVar.LogWrite(ConsoleLogType.ConsoleMsg, (NowTestitem.iFailCnts == 0) ? $"Result: PASS\r\n" : $"Result: FAIL\r\n", ConsoleLogType.ConsoleLogType2);
                }

                return ReturnStatus;
            }
        }

        /// <summary>
        /// Judges one short-test frame. OneResult must hold at least four lists in the order X
        /// short, X leak, Y short, Y leak, and six when reading a stored report, because indexes 4
        /// and 5 are read as the X and Y differences then. An empty list counts one failure and
        /// returns false before any report cell is written.
        /// </summary>
        private bool JudgeShortData(FunType _Act, ref TestStatus NowTestitem, List<SHORT_STRUCT> OneResult, bool isFirstTest = true)
        {
            bool ReturnStatus = true;
            // A null list returns false without counting a failure or writing any cell.
            if (OneResult == null)
                return false;

            // The raw arrays are stored in the shared short buffers. vbShortTest_Test reads
            // x_raw_slk and y_raw_slk after this call to check ShortTestDiffLimit.
            LocalVariable.VarSenTest_Multi.Short.x_raw_slk = OneResult[0].ListArray.ToArray();
            if (LocalVariable.VarSenTest_Multi.Short.x_raw_slk.Length == 0)
            {
                NowTestitem.iFailCnts += 1;
                return false;
            }

            LocalVariable.VarSenTest_Multi.Short.x_raw_lk = OneResult[1].ListArray.ToArray();
            if (LocalVariable.VarSenTest_Multi.Short.x_raw_lk.Length == 0)
            {
                NowTestitem.iFailCnts += 1;
                return false;
            }

            LocalVariable.VarSenTest_Multi.Short.y_raw_slk = OneResult[2].ListArray.ToArray();
            if (LocalVariable.VarSenTest_Multi.Short.y_raw_slk.Length == 0)
            {
                NowTestitem.iFailCnts += 1;
                return false;
            }

            LocalVariable.VarSenTest_Multi.Short.y_raw_lk = OneResult[3].ListArray.ToArray();
            if (LocalVariable.VarSenTest_Multi.Short.y_raw_lk.Length == 0)
            {
                NowTestitem.iFailCnts += 1;
                return false;
            }

            // The X loop below is bounded by the iAA_X count and the Y loop by the iAA_Y count.
            int iRXNum = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            int iTXNum = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            bool Is_HW_Key = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
            int iKeyNum = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts;
            if (_Act == FunType.SensorTestLocalTool)
            {
                // In report mode the differences come from list entries 4 and 5, because the
                // library is not called.
                LocalVariable.VarSenTest_Multi.Short.x_diff = OneResult[4].ListArray.ToArray();
                LocalVariable.VarSenTest_Multi.Short.y_diff = OneResult[5].ListArray.ToArray();
            }

            // Live runs rebuild the failed-node and difference arrays and let the log library
            // judge them. Stored reports keep the flags parsed by SetReportShortData, so the
            // library is not called for them.
            if (_Act != FunType.SensorTestLocalTool)
            {
                // With hardware keys, X gets one extra slot per key and Y gets one extra slot in
                // total. For example, 20 X channels with 3 keys give 23 X slots, and 12 Y channels
                // give 13 Y slots.
                LocalVariable.VarSenTest_Multi.Short.x_node_failed = (Is_HW_Key) ? new bool[iRXNum + iKeyNum] : new bool[iRXNum];
                LocalVariable.VarSenTest_Multi.Short.y_node_failed = (Is_HW_Key) ? new bool[iTXNum + 1] : new bool[iTXNum];
                LocalVariable.VarSenTest_Multi.Short.x_diff = new int[LocalVariable.VarSenTest_Multi.Short.x_raw_slk.Length];
                LocalVariable.VarSenTest_Multi.Short.y_diff = new int[LocalVariable.VarSenTest_Multi.Short.y_raw_slk.Length];
                // The library verdict seeds ReturnStatus, and any failed node found below also
                // clears it.
                ReturnStatus = GenLog.SensorTest.ShortTest_V3(LocalVariable.VarSenTest_Multi.handle,
                                                                   LocalVariable.VarSenTest_Multi.Short.x_raw_slk,
                                                                   LocalVariable.VarSenTest_Multi.Short.x_raw_lk,
                                                                   LocalVariable.VarSenTest_Multi.Short.y_raw_slk,
                                                                   LocalVariable.VarSenTest_Multi.Short.y_raw_lk,
                                                                   isFirstTest);
                // The four arrays allocated just above are passed here and then read back per node
                // below.
                GenLog.SensorTest.Get_Short_V3_Result(LocalVariable.VarSenTest_Multi.handle,
                                                        LocalVariable.VarSenTest_Multi.Short.x_diff,
                                                        LocalVariable.VarSenTest_Multi.Short.x_node_failed,
                                                        LocalVariable.VarSenTest_Multi.Short.y_diff,
                                                        LocalVariable.VarSenTest_Multi.Short.y_node_failed);
            }

            // Report rows 0 to 3 hold the X names, short values, leak values and differences. Rows
            // 4 to 7 hold the same for Y. Failed nodes are prefixed with '*'.
            int ix = 0;
            // The raw arrays must be at least as long as this bound, or indexing past their end
            // throws.
            while (ix < (Is_HW_Key ? iRXNum + iKeyNum : iRXNum))
            {
                if (ix < iRXNum)
                {
                    // Labels are one-based. For example, index 0 is "X_1", and index iRXNum is
                    // "KeyX_1".
                    NowTestitem.DT_ReportArr[0].Rows[0][ix] = string.Format("X_{0:d}", ix + 1);
                }
                else
                {
                    NowTestitem.DT_ReportArr[0].Rows[0][ix] = string.Format("KeyX_{0:d}", ix + 1 - iRXNum);
                }

                bool _boolV = LocalVariable.VarSenTest_Multi.Short.x_node_failed[ix];
                int _short = LocalVariable.VarSenTest_Multi.Short.x_raw_slk[ix];
                int _lk = LocalVariable.VarSenTest_Multi.Short.x_raw_lk[ix];
                int _difference = LocalVariable.VarSenTest_Multi.Short.x_diff[ix];

                // Every failed node adds one to iFailCnts, so iFailCnts counts failed channels,
                // not failed frames.
                if (_boolV)
                {
                    ReturnStatus = false;
                    NowTestitem.iFailCnts += 1;
                    NowTestitem.DT_ReportArr[0].Rows[1][ix] = string.Format("*{0}", _short);
                    NowTestitem.DT_ReportArr[0].Rows[2][ix] = string.Format("*{0}", _lk);
                }
                else
                {
                    NowTestitem.DT_ReportArr[0].Rows[1][ix] = string.Format("{0}", _short);
                    NowTestitem.DT_ReportArr[0].Rows[2][ix] = string.Format("{0}", _lk);
                }

                // The difference cell never gets a '*' prefix, even for a failed node.
                NowTestitem.DT_ReportArr[0].Rows[3][ix] = string.Format("{0}", _difference);

                ix++;
            }

            int iy = 0;
            while (iy < (Is_HW_Key ? iTXNum + 1 : iTXNum))
            {
                if (iy < iTXNum)
                {
                    // Y labels are one-based, like the X labels.
                    NowTestitem.DT_ReportArr[0].Rows[4][iy] = string.Format("Y_{0}", iy + 1);
                }
                else
                {
                    // Only one Y key slot exists, so the label is always KeyY_1.
                    NowTestitem.DT_ReportArr[0].Rows[4][iy] = string.Format("KeyY_{0:d}", 1);
                }

                bool _boolV = LocalVariable.VarSenTest_Multi.Short.y_node_failed[iy];
                int _short = LocalVariable.VarSenTest_Multi.Short.y_raw_slk[iy];
                int _lk = LocalVariable.VarSenTest_Multi.Short.y_raw_lk[iy];
                int _difference = LocalVariable.VarSenTest_Multi.Short.y_diff[iy];

                if (_boolV)
                {
                    ReturnStatus = false;
                    NowTestitem.iFailCnts += 1;
                    NowTestitem.DT_ReportArr[0].Rows[5][iy] = string.Format("*{0}", _short);
                    NowTestitem.DT_ReportArr[0].Rows[6][iy] = string.Format("*{0}", _lk);
                }
                else
                {
                    NowTestitem.DT_ReportArr[0].Rows[5][iy] = string.Format("{0}", _short);
                    NowTestitem.DT_ReportArr[0].Rows[6][iy] = string.Format("{0}", _lk);
                }

                NowTestitem.DT_ReportArr[0].Rows[7][iy] = string.Format("{0}", _difference);

                iy++;
            }

            // Marks page 0 as filled only after both loops have written their rows.
            NowTestitem.IsReportNull[0] = false;
            return ReturnStatus;
        }

        /// <summary>
        /// Reads iFrameCount frames in M_Short mode into DT_FramDataArr. Each successful frame
        /// appends a snapshot of Dic_ShortValue to outAllDataBuffer. The first failed read stops
        /// the loop. The CDC is always stopped before returning.
        /// </summary>
        private bool GetShortTestData(int iFrameCount, ref TestStatus NowTestitem, out List<List<SHORT_STRUCT>> outAllDataBuffer)
        {
            outAllDataBuffer = new List<List<SHORT_STRUCT>>();
            // CDC_Contain_Init fills the list, and the M_Short entry is then picked by its
            // position in CDC_Type_Mutual, so the list is indexed in enum order.
            object ContainList = new List<V3_CDC_MODE_Define.CDC_Contain>();
            m_GBV_globe._CDCTool_.CDC_Contain_Init(ref ContainList);
            { LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC = ((List<V3_CDC_MODE_Define.CDC_Contain>)ContainList)[EnumTool.GetEnumIndex(V3_CDC_MODE_Define.CDC_Type_Mutual.M_Short)]; }
            // Initialized after the CDC mode is selected, so the selected mode is in place during
            // initialization.
            m_GBV_globe._CDCTool_.CDCTool_Init();

            // Marks the CDC as running and clears any earlier force-stop before frames are read.
            LocalVariable.VarCDCTool_Multi.bRunningStatus = true;
            NowTestitem.iFailCnts = 0;
            LocalVariable.Var_Multi.bForceStopCDC = false;
            // Both flags stay false for every frame read here.
            bool ResetPin = false;
            bool _firstSet = false;
            bool Is_HW_Key = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
            for (int u = 0; u < iFrameCount; u++)
            {
                // A true return with a non-empty error string still counts a failure, but that
                // frame's data is copied and kept.
                if (m_GBV_globe._CDCTool_.CDC_MainEntry_Local(ref NowTestitem.strErrCode, ResetPin, _firstSet))
                {
                    if (!string.IsNullOrEmpty(NowTestitem.strErrCode))
                    {
                        NowTestitem.iFailCnts += 1;
                    }

                    // DT_FramDataArr must hold at least iFrameCount tables, and each needs 8 rows
                    // and enough columns for the channels and keys.
                    for (int index = 0; index < LocalVariable.Var_Multi.DevPanelInfo.iAA_X; index++)
                    {
                        // An empty list counts one failure and skips the rest of the X channels
                        // for this frame.
                        if (LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xshort].ListArray.Count == 0 ||
                            LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.X_LK].ListArray.Count == 0)
                        {
                            NowTestitem.iFailCnts += 1;
                            break;
                        }
                        else
                        {
                            int tmpValue = 0;

                            NowTestitem.DT_FramDataArr[u].Rows[0][index] = $"X_{index + 1}";

                            tmpValue = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xshort].ListArray[index];
                            NowTestitem.DT_FramDataArr[u].Rows[1][index] = tmpValue.ToString();

                            tmpValue = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.X_LK].ListArray[index];
                            NowTestitem.DT_FramDataArr[u].Rows[2][index] = tmpValue.ToString();

                            // The difference column is the absolute value of short minus leak. For
                            // example, 1200 and 950 give 250.
                            tmpValue = Math.Abs(LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xshort].ListArray[index] -
                                                LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.X_LK].ListArray[index]);
                            NowTestitem.DT_FramDataArr[u].Rows[3][index] = tmpValue.ToString();
                        }
                    }

                    if (Is_HW_Key)
                    {
                        int iRXNum = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
                        // Key columns follow the X channels. For example, with 20 X channels key 0
                        // goes to column 20. Key columns get no difference cell.
                        for (int key = 0; key < LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts; key++)
                        {
                            if (LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xshort].ListArray.Count == 0 ||
                            LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.X_LK].ListArray.Count == 0)
                            {
                                NowTestitem.iFailCnts += 1;
                                break;
                            }
                            else
                            {
                                int iKeyRow = iRXNum + key;
                                NowTestitem.DT_FramDataArr[u].Rows[0][iKeyRow] = $"RX_Key_{key + 1}";

                                int tmpValue = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xshort].ListArray[iKeyRow];
                                NowTestitem.DT_FramDataArr[u].Rows[1][iKeyRow] = tmpValue.ToString();

                                tmpValue = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.X_LK].ListArray[iKeyRow];
                                NowTestitem.DT_FramDataArr[u].Rows[2][iKeyRow] = tmpValue.ToString();
                            }
                        }
                    }

                    // The Y rows use report rows 4 to 7, in the same layout as X.
                    for (int index = 0; index < LocalVariable.Var_Multi.DevPanelInfo.iAA_Y; index++)
                    {
                        if (LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yshort].ListArray.Count == 0 ||
                            LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Y_LK].ListArray.Count == 0)
                        {
                            NowTestitem.iFailCnts += 1;
                            break;
                        }
                        else
                        {
                            NowTestitem.DT_FramDataArr[u].Rows[4][index] = $"Y_{index + 1}";

                            int tmpValue = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yshort].ListArray[index];
                            NowTestitem.DT_FramDataArr[u].Rows[5][index] = tmpValue.ToString();

                            tmpValue = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Y_LK].ListArray[index];
                            NowTestitem.DT_FramDataArr[u].Rows[6][index] = tmpValue.ToString();

                            tmpValue = Math.Abs(LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yshort].ListArray[index] -
                                                LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Y_LK].ListArray[index]);
                            NowTestitem.DT_FramDataArr[u].Rows[7][index] = tmpValue.ToString();
                        }
                    }

                    if (Is_HW_Key)
                    {
                        if (LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yshort].ListArray.Count == 0 ||
                           LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Y_LK].ListArray.Count == 0)
                        {
                            NowTestitem.iFailCnts += 1;
                            // This break leaves the whole frame loop, not just the key step, so
                            // later frames are not read.
                            break;
                        }

                        // The single TX key sits in the column right after the last Y channel.
                        int iTX_KeyRow = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
                        NowTestitem.DT_FramDataArr[u].Rows[4][iTX_KeyRow] = $"TX_Key_{1}";

                        int tmpValue = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yshort].ListArray[iTX_KeyRow];
                        NowTestitem.DT_FramDataArr[u].Rows[5][iTX_KeyRow] = tmpValue.ToString();

                        tmpValue = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Y_LK].ListArray[iTX_KeyRow];
                        NowTestitem.DT_FramDataArr[u].Rows[6][iTX_KeyRow] = tmpValue.ToString();
                    }

                    // Values are taken in dictionary order. The callers expect SHORT_NAME order.
                    outAllDataBuffer.Add(LocalVariable.VarCDCTool_Multi.Dic_ShortValue.Values.ToList());
                }
                else
                {
                    // A failed read counts one failure and stops reading further frames.
                    NowTestitem.iFailCnts += 1;
                    break;
                }
            }

            // The CDC is stopped after the loop, whether it ended early or not.
            m_GBV_globe._CDCTool_.CDC_Stop();

            // True only when no failure was counted in any frame read.
            return (NowTestitem.iFailCnts == 0);
        }

        /// <summary>
        /// Parses stored-report lines of the form "name, v1, v2, ...". The first field is dropped,
        /// and every character that is not a digit is removed before parsing. A '*' marks a failed
        /// node in the short lines.
        /// </summary>
        private List<SHORT_STRUCT> SetReportShortData(List<string> ReportShortData, out bool[] x_node_failed, out bool[] y_node_failed)
        {
            bool _boolV;
            List<SHORT_STRUCT> OneResult = new List<SHORT_STRUCT>();
            int iRXNum = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            int iTXNum = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            bool Is_HW_Key = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
            int iKeyNum = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts;
            // Sized like JudgeShortData's live arrays, so the flags line up with the report
            // columns.
            x_node_failed = (Is_HW_Key) ? new bool[iRXNum + iKeyNum] : new bool[iRXNum];
            y_node_failed = (Is_HW_Key) ? new bool[iTXNum + 1] : new bool[iTXNum + 0];
            // Output entries follow the SHORT_NAME order. Members with no matching line add no
            // entry, which shifts the later entries forward.
            foreach (SHORT_NAME ctx in EnumTool.EnumToList<SHORT_NAME>())
            {
                SHORT_STRUCT result = new SHORT_STRUCT();
                string itemName = ctx.ToString();
                // The first line containing the member name is used.
                var str_line = ReportShortData.Find((Predicate<string>)(x => x.Contains(itemName)));//Report short item
                if (str_line != null)
                {
                    // Fields are trimmed and empty ones removed. For example, "Xshort, 120, *3050,
                    // 98" leaves "Xshort", "120", "*3050" and "98".
                    var reports = str_line.Split(',').ToList().Select(x => x.Trim()).ToList();
                    reports.RemoveAll((Predicate<string>)(x => string.IsNullOrEmpty(x)));

                    // Drops the name field, so in the example the values become {120, 3050, 98}
                    // and the failed flags become {false, true, false}.
                    var tmpReports = reports.GetRange(1, reports.Count - 1);
                    // Removing non-digits also removes any minus sign, so negative values are read
                    // as positive. An empty token would throw in int.Parse.
                    result.ListArray = tmpReports.Select(x => int.Parse(System.Text.RegularExpressions.Regex.Replace(x, "[^0-9]+", ""))).ToList();
                    OneResult.Add(result);

                    // Only the short lines carry '*' markers that set node flags. The leak and
                    // difference lines only supply values.
                    if (string.Equals(itemName, SHORT_NAME.Xshort.ToString()) || string.Equals(itemName, SHORT_NAME.Yshort.ToString()))
                    {
                        int index = 0;
                        foreach (string val in tmpReports)
                        {
                            _boolV = false;

                            if (val.Contains("*"))
                            {
                                _boolV = true;
                            }

                            if (string.Equals(itemName, SHORT_NAME.Xshort.ToString()))
                            {
                                // More short values than node slots would overflow the array. The
                                // slot count comes from the panel's key mode and channel counts.
                                x_node_failed[index++] = _boolV;
                            }
                            else
                            {
                                y_node_failed[index++] = _boolV;
                            }
                        }
                    }
                }
            }

            return OneResult;
        }

        /// <summary>
        /// Keeps a per-channel maximum of leak minus short across calls. The flag turns true the
        /// first time a value at or above iLimit becomes the new maximum, and it never returns to
        /// false. Returns true only when every entry in Buff is flagged.
        /// </summary>
        protected override bool FPC_JudgeOpenData(enShortChannel chanType, int iLimit, ref List<KeyValuePair<bool, int>> Buff, ref string ReturnMsg)
        {
            if (chanType == enShortChannel.C_TX_Y)
            {
                // TX (Y) channels use the Y leak and Y short lists.
                var Lk = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Y_LK].ListArray;
                var Short = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Yshort].ListArray;
                if (Lk.Count == 0 || Short.Count == 0)
                {
                    ReturnMsg += $"\r\nTX Raw data is null";
                    return false;
                }

                // Buff must hold at least iAA_Y entries here, and Lk and Short at least as many
                // values.
                for (int xt = 0; xt < LocalVariable.Var_Multi.DevPanelInfo.iAA_Y; xt++)
                {
                    // Example: a leak of 900 and a short of 300 give 600. With iLimit 500 and a
                    // stored (false, 400), the entry becomes (true, 600). A later 450 is not a new
                    // maximum and changes nothing.
                    int value = Lk[xt] - Short[xt];
                    // Only a new maximum updates the entry. A smaller value leaves both the flag
                    // and the stored value unchanged.
                    if (value > Buff[xt].Value)
                    {
                        //Fix status overwrite but data is large
                        Buff[xt] = new KeyValuePair<bool, int>(Buff[xt].Key, Buff[xt].Value);
                        Buff[xt] = (value >= iLimit && !Buff[xt].Key) ? new KeyValuePair<bool, int>(true, value) : new KeyValuePair<bool, int>(Buff[xt].Key, value);
                    }
                }
            }
            else if (chanType == enShortChannel.C_RX_X)
            {
                // RX (X) channels use the X lists, and the loop is bounded by iAA_X.
                var Lk = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.X_LK].ListArray;
                var Short = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Xshort].ListArray;
                if (Lk.Count == 0 || Short.Count == 0)
                {
                    ReturnMsg += $"\r\nRX Raw data is null";
                    return false;
                }

                for (int xr = 0; xr < LocalVariable.Var_Multi.DevPanelInfo.iAA_X; xr++)
                {
                    int value = Lk[xr] - Short[xr];
                    if (value > Buff[xr].Value)
                    {
                        //Fix status overwrite but data is large
                        Buff[xr] = new KeyValuePair<bool, int>(Buff[xr].Key, Buff[xr].Value);
                        Buff[xr] = (value >= iLimit && !Buff[xr].Key) ? new KeyValuePair<bool, int>(true, value) : new KeyValuePair<bool, int>(Buff[xr].Key, value);
                    }
                }
            }

            // True only when no entry is still unflagged. An empty Buff gives true. Any other
            // channel type skips both branches and only checks Buff.
            return Buff.FindIndex(x => x.Key == false) == -1;
        }

        /// <summary>
        /// Writes the maxima into the last row of the report. Entries whose flag is false get a '*'
        /// prefix.
        /// </summary>
        private void FPC_OpenTestReport(int iReportIndex, List<KeyValuePair<bool, int>> MaxValue, ref TestStatus NowTestitem)
        {
            // The maxima go into the last row of the page, whatever its row count.
            int iRows = NowTestitem.DT_ReportArr[iReportIndex].Rows.Count - 1;
            // The column count follows the shared ShortChannelType, not a parameter, so it must
            // match the Buff that was filled.
            int count = (LocalVariable.ShortChannelType == enShortChannel.C_TX_Y)
                ? LocalVariable.Var_Multi.DevPanelInfo.iAA_Y
                : LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            for (int index = 0; index < count; index++)
            {
                // For example, (true, 600) is written as "600" and (false, 400) as "*400".
                NowTestitem.DT_ReportArr[iReportIndex].Rows[iRows][index] = MaxValue[index].Key ? $"{MaxValue[index].Value}" : $"*{MaxValue[index].Value}";
            }

            // Marks the page as filled once the row has been written.
            NowTestitem.IsReportNull[iReportIndex] = false;
        }

        /// <summary>
        /// Creates a single report page and registers the fixed-firmware spec items.
        /// </summary>
        public override bool FWFixed_Init()
        {
            TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.FW_Fixed_FWBinPath];

            NowTestitem.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.FW_Fixed_FWBinPath);
            NowTestitem.iResultCnts = 1;                   //Initialize report counts
            NowTestitem.ReportPageName = new string[NowTestitem.iResultCnts];
            NowTestitem.RowHeaderName = new string[NowTestitem.iResultCnts][];
            NowTestitem.DT_ReportArr = new DataTable[NowTestitem.iResultCnts];
            for (int i = 0; i < NowTestitem.iResultCnts; i++)
            {
                NowTestitem.DT_ReportArr[i] = new DataTable();
            }
            NowTestitem.IsReportNull = Enumerable.Repeat(true, NowTestitem.iResultCnts).ToList();

            // UpdateHexInfo's fixed-firmware branch finds these three entries by name and fills
            // them from the decoded bin file.
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Fixed.File_Path, "", "{0}", enSPECShowType.TextBox, enSPECFormat.ReadFilePath, enSPECVisible.visible, 0, 0);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Fixed.Block_Checksum, "0", "{0:X}", enSPECShowType.TextBox, enSPECFormat.None, enSPECVisible.normal, int.MaxValue, int.MinValue);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Fixed.FW_Version_FromBIN, "0", "{0}", enSPECShowType.TextBox, enSPECFormat.NonEmpy, enSPECVisible.normal, int.MaxValue, int.MinValue);

            ArrTestResult[TestItemNameDefine.FW_Fixed_FWBinPath] = NowTestitem;
            return true;
        }

        /// <summary>
        /// Reads inFrameCount mutual frames. inCDC_Type's text must name a CDC_Type_Mutual value,
        /// or Enum.Parse throws. With hardware keys, one extra row is read for the keys.
        /// </summary>
        public override bool GetRAW_Data(object inCDC_Type, int inFrameCount, ref MultiSenTest_VAR.TestStatus NowTestitem, out double[][,] OutCollectionAllData)
        {
            // Parsed from the argument's text, so an enum value of another type with a matching
            // name also works.
            V3_CDC_MODE_Define.CDC_Type_Mutual tmp_mode = (V3_CDC_MODE_Define.CDC_Type_Mutual)Enum.Parse(typeof(V3_CDC_MODE_Define.CDC_Type_Mutual), inCDC_Type.ToString());
            object ContainList = new List<V3_CDC_MODE_Define.CDC_Contain>();
            m_GBV_globe._CDCTool_.CDC_Contain_Init(ref ContainList);
            { LocalVariable.VarCDCTool_Multi.V3_NowSelect_CDC = ((List<V3_CDC_MODE_Define.CDC_Contain>)ContainList)[EnumTool.GetEnumIndex(tmp_mode)]; }
            m_GBV_globe._CDCTool_.CDCTool_Init();
            LocalVariable.VarCDCTool_Multi.bRunningStatus = true;
            LocalVariable.Var_Multi.bForceStopCDC = false;

            List<double[,]> CollectionAllData = new List<double[,]>();
            bool ResetPin = false;
            bool _firstSet = false;
            // Frames are [X, Y] arrays. With hardware keys the height grows by one for the key
            // row.
            int ChWidth = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            int ChHeight = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            bool Is_HW_Key = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
            if (Is_HW_Key)
            {
                ChHeight += 1;
            }

            for (int u = 0; u < inFrameCount; u++)
            {
                if (m_GBV_globe._CDCTool_.CDC_MainEntry_Local(ref NowTestitem.strErrCode, ResetPin, _firstSet))
                {
                    if (!string.IsNullOrEmpty(NowTestitem.strErrCode))
                    {
                        // An error string sets the count to 1 and stops reading. The frame is not
                        // added to the output.
                        NowTestitem.iFailCnts = 1;
                        break;
                    }

                    // A new array is added for each successful frame, so the output has one entry
                    // per good frame.
                    CollectionAllData.Add(new double[ChWidth, ChHeight]);
                    // Array.Copy copies in memory order. This relies on MutualData having the same
                    // shape as [ChWidth, ChHeight].
                    Array.Copy(LocalVariable.VarCDCTool_Multi.MutualData, CollectionAllData[CollectionAllData.Count - 1], LocalVariable.VarCDCTool_Multi.MutualData.Length);
                    // Rows of the frame table are Y and columns are X. For example, MutualData[3,
                    // 5] is written to row 5, column 3.
                    for (int yIndex = 0; yIndex < ChHeight; yIndex++)
                    {
                        for (int xIndex = 0; xIndex < ChWidth; xIndex++)
                        {
                            // On the key row only the first iKeyAmounts columns are written. The
                            // rest of that row stays empty.
                            if (!Is_HW_Key || yIndex != LocalVariable.Var_Multi.DevPanelInfo.iAA_Y || xIndex < LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts)
                            {
                                double vOut = LocalVariable.VarCDCTool_Multi.MutualData[xIndex, yIndex];
                                NowTestitem.DT_FramDataArr[u].Rows[yIndex][xIndex] = $"{vOut}";
                            }
                        }
                    }
                }
                else
                {
                    // A failed read is recorded but does not stop the loop. CollectionAllData
                    // then has fewer entries than u, and later frames are appended after it.
                    NowTestitem.iFailCnts = 1;
                }
            }

            // Frames are output in the order they were read.
            OutCollectionAllData = CollectionAllData.ToArray();
            // Stopped after all frames have been read.
            m_GBV_globe._CDCTool_.CDC_Stop();

            // iFailCnts is not reset at the start, so the result also depends on the count the
            // caller left in it.
            return (NowTestitem.iFailCnts == 0);
        }
    }
}
