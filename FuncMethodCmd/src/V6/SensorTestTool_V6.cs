/*
 * Runs the V6-protocol sensor-test items for one device as overrides of the shared SensorTestTool.
 * The items are panel info, test-item table, firmware verify and upgrade, GPIO, short, P2P, charge
 * curve and frequency scan. Each Init method builds the item's SPEC rows, report tables or shared
 * LocalVariable parameters, so it must run before the matching test method reads them by name. A
 * test method either drives the device (FunType.DirectlyTest) or parses stored report text from
 * _Report and _ReportInfo (FunType.ReplayLog). It then fills the item's DataTables and log
 * strings, stores the TestStatus back into ArrTestResult and returns pass or fail. Progress
 * reaches the main form through MultiDev_SendMSG step messages tagged "item:device".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using CommonExt;
using ThirdPartyTools;
using static FuncMethodCmd.GBV;
using static FuncMethodCmd.Command;

namespace FuncMethodCmd.V6
{
    public class SensorTestTool_V6 : SensorTestTool
    {
        /// <summary>
        /// Keeps the device index, the global object and that object's flow LocalVariable, which
        /// every method below reads and writes as shared per-device state.
        /// </summary>
        public SensorTestTool_V6(int inIndex, ref GBV.GlobeClass _GBV) : base(inIndex, ref _GBV)
        {
            this.SelectedDev = inIndex;
            this.m_GBV_globe = _GBV;
            this.LocalVariable = m_GBV_globe.m_Flow.LocalVariable;
        }

        #region SensorTest_General Items

        /// <summary>
        /// 設定Sensor Test明細頁標籤值 - XChannel, YChannel, KeyAmount, X_RES, Y_RES, MaxTouchPoint, PhysicalRes_X, PhysicalRes_Y, PhysicalRes_Press, Sensor_Counts, PenSupport
        /// </summary>
        /// <param name="From_">來源(INI File or Profile File)</param>
        public override void Set_PanelInfo_Var(enReadFrom From_)
        {
            // GetIni stays null unless the source is INI, and it is only dereferenced under that
            // same condition further down.
            INI_Tool GetIni = null;
            string strValue = "";
            // With the device as source, the Panel_Info section of the main settings is left
            // exactly as it is.
            if (From_ == enReadFrom.Device)
            {
                return;
            }
            // Only the INI source opens the profile file; any other source (for example a profile
            // already loaded) writes the panel-derived values directly.
            if (From_ == enReadFrom.INI)
            {
                GetIni = new INI_Tool(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            }
            // Every key written below goes to the "Panel_Info" section, and each key name is the
            // enPanel_Info member's name.
            string SensorType = "Panel_Info";

            // Each enPanel_Info value gets a default from the device's panel info. For example,
            // XChannel takes iAA_X, so a panel with 40 X channels yields "40". With INI as the
            // source, the profile's value replaces that default when the key exists, because the
            // default is passed as IniReadValue's fallback. The result is then written back to the
            // main settings.
            foreach (enPanel_Info i in EnumTool.EnumToList<enPanel_Info>())
            {
                switch (i)
                {
                    case enPanel_Info.XChannel:
                        strValue = LocalVariable.Var_Multi.DevPanelInfo.iAA_X.ToString();
                        break;
                    case enPanel_Info.YChannel:
                        strValue = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y.ToString();
                        break;

                    case enPanel_Info.KeyAmount:
                        strValue = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts.ToString();
                        break;
                    case enPanel_Info.X_RES:
                    // The plain and physical X resolutions share one source, X_RES, and the Y pair
                    // below shares Y_RES, so both keys always carry the same number.
                    case enPanel_Info.PhysicalRes_X:
                        strValue = LocalVariable.Var_Multi.DevPanelInfo.X_RES.ToString();
                        break;
                    case enPanel_Info.Y_RES:
                    case enPanel_Info.PhysicalRes_Y:
                        strValue = LocalVariable.Var_Multi.DevPanelInfo.Y_RES.ToString();
                        break;
                    // Press resolution and sensor count have no field in the panel info, so their
                    // default is the text "0".
                    case enPanel_Info.PhysicalRes_Press:
                    case enPanel_Info.Sensor_Counts:
                        strValue = "0";
                        break;
                    case enPanel_Info.MaxTouchPoint:
                        strValue = LocalVariable.Var_Multi.DevPanelInfo.iMaxTouchPoint.ToString();
                        break;
                    case enPanel_Info.PenSupport:
                        strValue = LocalVariable.Var_Multi.DevPanelInfo.SupportPenType.ToString();
                        break;
                    // A key the panel info does not give keeps its own value.
                    default:
                        strValue = GetMainSetValue(SensorType, i.ToString());
                        break;
                }
                // The profile read happens after the switch so that every key, including those
                // taken from the main settings, can be overridden from the INI file.
                if (From_ == enReadFrom.INI)
                {
                    strValue = GetIni.IniReadValue(SensorType, i.ToString(), strValue);
                }
                // The value is written back even when nothing changed, so every enPanel_Info key
                // exists in the main settings after this call.
                SetMainSetValue(SensorType, i.ToString(), strValue);
            }
        }

        /// <summary>
        /// 建立測試項目列表
        /// </summary>
        public override void Reset_TestItemList(ref List<MultiSenTest_VAR.TestControl> lsTestTable)
        {
            // The caller's list is replaced by a new one, so entries from a previous build never
            // carry over.
            lsTestTable = new List<MultiSenTest_VAR.TestControl>();
            // The painting pattern list is created once outside the loop because only the painting
            // item fills it.
            List<enPaintTestPattern> PaintTestPattern_Table = new List<enPaintTestPattern>();
            // Walks every TestItemNameDefine in enum order, so the table follows the enum's order.
            // An item joins the table only when delTestFlow holds a handler for it. Items without
            // a case below still join, with empty judge and report lists.
            foreach (TestItemNameDefine TestItem in EnumTool.EnumToList<TestItemNameDefine>())
            {
                // Fresh judge and report lists for every item, so no two TestControl entries share
                // a list instance.
                List<RawDataJudgeCondition> lsAction = new List<RawDataJudgeCondition>();
                List<Report_RawDataFormat> lsReportAction = new List<Report_RawDataFormat>();
                switch (TestItem)
                {
                    case TestItemNameDefine.enPaintingTest:
                        // The painting item carries a list of patterns instead of judge
                        // conditions: the patterns of the settings page. That list is passed in
                        // the report-action slot below, and the judge list is null.
                        PaintTestPattern_Table.Add(enPaintTestPattern.Paint_PaintRectangle);
                        PaintTestPattern_Table.Add(enPaintTestPattern.Paint_PaintCross);
                        PaintTestPattern_Table.Add(enPaintTestPattern.Paint_PenRectangle);
                        PaintTestPattern_Table.Add(enPaintTestPattern.Paint_PenCross);
                        PaintTestPattern_Table.Add(enPaintTestPattern.Finger_Rectangle_Logo);
                        PaintTestPattern_Table.Add(enPaintTestPattern.Finger_Cross_Logo);
                        PaintTestPattern_Table.Add(enPaintTestPattern.Pen_Rectangle_Logo);
                        PaintTestPattern_Table.Add(enPaintTestPattern.Pen_Cross_Logo);
                        break;
                    // Short test and P2P test both carry the OpenTest_SetFreq_TX_InUse judge
                    // condition but differ in report format: Rep_SHT_Data versus Report_P2P.
                    case TestItemNameDefine.enShortTest:
                        lsAction.Add(RawDataJudgeCondition.OpenTest_SetFreq_TX_InUse);
                        lsReportAction.Add(Report_RawDataFormat.Rep_SHT_Data);
                        break;
                    case TestItemNameDefine.enOpenTest:
                        lsAction.Add(RawDataJudgeCondition.Judge_LowLimit);
                        lsReportAction.Add(Report_RawDataFormat.RawData_2D);
                        break;
                    case TestItemNameDefine.enMicroOpenTest:
                        lsAction.Add(RawDataJudgeCondition.RX_Delta);
                        lsAction.Add(RawDataJudgeCondition.TX_Average_Delta);
                        lsReportAction.Add(Report_RawDataFormat.RawData_1D);
                        lsReportAction.Add(Report_RawDataFormat.Avg_1D);
                        break;
                    // The RTX curve item is the only one with five report formats; the judge pair
                    // checks rotation and delta CDC.
                    case TestItemNameDefine.RTX_Curve_Vertify:
                        lsAction.Add(RawDataJudgeCondition.RTX_Curve_CheckRotate);
                        lsAction.Add(RawDataJudgeCondition.RTX_Curve_CheckDeltaCDC);
                        lsReportAction.Add(Report_RawDataFormat.Report_P2P);
                        lsReportAction.Add(Report_RawDataFormat.Report_RTX_Curve_Vertify_Percent);
                        lsReportAction.Add(Report_RawDataFormat.Report_RTX_Curve_Vertify_Status);
                        lsReportAction.Add(Report_RawDataFormat.Report_RTX_Curve_Vertify_Distance);
                        lsReportAction.Add(Report_RawDataFormat.Report_RTX_Curve_Vertify_Percent2);
                        break;
                    case TestItemNameDefine.Uniformity:
                        lsAction.Add(RawDataJudgeCondition.Uniformity_Check_DC);
                        lsReportAction.Add(Report_RawDataFormat.Report_P2P);
                        break;
                    case TestItemNameDefine.enP2PTest:
                        lsAction.Add(RawDataJudgeCondition.OpenTest_SetFreq_TX_InUse);
                        lsReportAction.Add(Report_RawDataFormat.Report_P2P);
                        break;
                    case TestItemNameDefine.Coordinate_Roughness:
                        lsAction.Add(RawDataJudgeCondition.KeyCenter_Check_DC);
                        lsAction.Add(RawDataJudgeCondition.SenterKey_Check_DC);
                        lsReportAction.Add(Report_RawDataFormat.Report_Coordinate_Roughness_RM);
                        lsReportAction.Add(Report_RawDataFormat.Report_Coordinate_Roughness_IP);
                        break;
                    default:
                        break;
                }
                // Items with no handler in delTestFlow are left out even when a case above filled
                // their lists.
                if (delTestFlow.ContainsKey(TestItem))
                {
                    if(TestItem == TestItemNameDefine.enPaintingTest)
                    {
                        lsTestTable.Add(new MultiSenTest_VAR.TestControl(Judgement.ReturnTestName(TestItem), TestItem, delTestFlow[TestItem], null, PaintTestPattern_Table, ""));
                    }
                    else
                    {
                        lsTestTable.Add(new MultiSenTest_VAR.TestControl(Judgement.ReturnTestName(TestItem), TestItem, delTestFlow[TestItem], lsAction, lsReportAction, ""));
                    }                   
                }
            }
        }

        /// <summary>
        /// 取得Short Test顯示種類
        /// </summary>
        /// <param name="_TestItem"></param>
        /// <returns></returns>
        public override List<string> GetShortRowHeader(TestItemNameDefine _TestItem)
        {
            // The row labels are the member names of one of two enums. The resistance variant is
            // chosen when the report shows resistance, which matches the extra resistance rows
            // that JudgeShortData and GetShortTestData fill. _TestItem does not affect the result.
            if (StaticVar.bReportShowResistance)
            {
                return EnumTool.EnumToList<V6_ShortTestRowHeader_Res>().Select(x => x.ToString()).ToList();
            }
            else
            {
                return EnumTool.EnumToList<V6_ShortTestRowHeader>().Select(x => x.ToString()).ToList();
            }
        }

        /// <summary>
        /// 計算Verify Code
        /// </summary>
        /// <param name="DevObj">裝置位置</param>
        /// <param name="strMCU">型號</param>
        /// <returns></returns>
        public override string[] CalculateVerifyCode(DevObject DevObj, string strMCU, bool isFWUpgrade = true)
        {
            // Builds CRC16 values as uppercase hex text with no zero padding, so a CRC of 0x0ABC
            // becomes "ABC".
            List<string> lsVerify = new List<string>();

            // For the file, each code block gives one entry in block order. The upgrade image
            // blocks are used for an upgrade, and the fixed-firmware blocks otherwise.
            if (DevObj == DevObject.File)
            {
                if (isFWUpgrade)
                {
                    foreach (var Block in LocalVariable.VarUpgrade_Multi.CodeBlock)
                    {
                        lsVerify.Add(Block.Block_CRC16.ToString("X"));
                    }
                }
                else
                {
                    foreach (var Block in LocalVariable.VarUpgrade_Multi.CodeBlock_FW_Fixed)
                    {
                        lsVerify.Add(Block.Block_CRC16.ToString("X"));
                    }
                }
            }
            else if (LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts > 1 || LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iIC_Counts > 1)
            {
                lsVerify.Add(LocalVariable.VarUpgrade_Multi.CodeBlock[0].Block_CRC16.ToString("X"));
            }

            // An empty array joins to an empty string in callers such as UpdateHexInfo.
            return lsVerify.ToArray();
        }

        /// <summary>
        /// Copies the device's firmware facts into the upgrade item's spec cells. It needs
        /// ArrTestResult[enUpgrade] built by DownloadFW_Init and the panel info read from the
        /// device.
        /// </summary>
        public override void Update_FW_Info()
        {
            // Each spec row's Name equals an INI_Name_FW_Verify member name, and each value lives
            // in cell [0][0] of the row's dtValue table.
            List<MultiSenTest_VAR._SPEC_> SPEC_FW_Verify = this.ArrTestResult[TestItemNameDefine.enUpgrade].SPEC;
            // Versions print as dot-joined two-digit uppercase hex, so bytes {6, 0, 10} give
            // "06.00.0A".
            string ICFWVer = string.Join(".", LocalVariable.Var_Multi.DevPanelInfo.FirmwareVer.Select(x => x.ToString("X2")).ToArray());
            string ICConfigVer = string.Join(".", LocalVariable.Var_Multi.DevPanelInfo.M2V_FirmwareVer.Select(x => x.ToString("X2")).ToArray());

            foreach (INI_Name_FW_Verify item in EnumTool.EnumToList<INI_Name_FW_Verify>())
            {
                // Rows missing from the spec, such as MP_CheckSum and IC_ConfigVer when
                // DownloadFW_Init skipped them, give -1 and are skipped.
                int iRow = SPEC_FW_Verify.FindIndex(x => string.Equals(x.Name, item.ToString()));
                if (iRow == -1)
                    continue;

                switch (item)
                {
                    case INI_Name_FW_Verify.Master_CRC:
                        // Only protocol versions above AP_602 report block verify codes. For older
                        // ones the Master_CRC cell is blanked.
                        if (LocalVariable.Var_Multi.Protocol_VerNum > Ver.AP_602)
                        {
                            SPEC_FW_Verify[iRow].dtValue.Rows[0][0] = string.Format("{0}", string.Join(",", LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.ToArray()));
                        }
                        else
                        {
                            SPEC_FW_Verify[iRow].dtValue.Rows[0][0] = "";
                        }
                        break;
                    // The IC code is shown only for multi-IC panels on newer protocols, and it is
                    // VerifyCode[0] alone.
                    case INI_Name_FW_Verify.IC_VerifyCode:
                        if (LocalVariable.Var_Multi.Protocol_VerNum > Ver.AP_602 && LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts > 1)
                        {
                            SPEC_FW_Verify[iRow].dtValue.Rows[0][0] = string.Format("{0}", LocalVariable.Var_Multi.DevPanelInfo.VerifyCode[0]);
                        }
                        else
                        {
                            SPEC_FW_Verify[iRow].dtValue.Rows[0][0] = "";
                        }
                        break;

                    // FW_Version and ConfigVer both receive the firmware version string, not the
                    // M2V one, which goes to IC_ConfigVer.
                    case INI_Name_FW_Verify.FW_Version:
                    case INI_Name_FW_Verify.ConfigVer:
                        SPEC_FW_Verify[iRow].dtValue.Rows[0][0] = ICFWVer;
                        break;

                    // Only the first M2V checksum entry is shown.
                    case INI_Name_FW_Verify.MP_CheckSum:
                        SPEC_FW_Verify[iRow].dtValue.Rows[0][0] = string.Format("{0}", LocalVariable.Var_Multi.DevPanelInfo.M2V_CheckSum[0]);
                        break;

                    case INI_Name_FW_Verify.IC_ConfigVer:
                        SPEC_FW_Verify[iRow].dtValue.Rows[0][0] = ICConfigVer;
                        break;

                    case INI_Name_FW_Verify.ICNum_Profile:
                        if (LocalVariable.Var_Multi.Protocol_VerNum > Ver.AP_602)
                        {
                            SPEC_FW_Verify[iRow].dtValue.Rows[0][0] = LocalVariable.VarUpgrade_Multi.BlockNumber.ToString();
                        }
                        else
                        {
                            SPEC_FW_Verify[iRow].dtValue.Rows[0][0] = "";
                        }
                        break;

                    case INI_Name_FW_Verify.IC_CheckedConrinueMode:
                        if (LocalVariable.Var_Multi.Protocol_VerNum > Ver.AP_602)
                        {
                            string tmp = string.Empty;
                            // Builds one flag per block, all "0" except the last, which is "1".
                            // BlockNumber 3 gives "0,0,1", BlockNumber 1 gives "1", and 0 gives an
                            // empty string.
                            for (int j = 0; j < LocalVariable.VarUpgrade_Multi.BlockNumber; ++j)
                            {
                                if (j == LocalVariable.VarUpgrade_Multi.BlockNumber - 1)
                                    tmp += "1";
                                else
                                    tmp += "0,";
                            }
                            SPEC_FW_Verify[iRow].dtValue.Rows[0][0] = tmp;
                        }
                        else
                        {
                            SPEC_FW_Verify[iRow].dtValue.Rows[0][0] = "";
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion

        #region HexInfo

        /// <summary>
        /// 更新Hex檔資訊
        /// </summary>
        /// <param name="HexPath">Hex檔路徑</param>
        public override void UpdateHexInfo(string HexPath, bool isFWUpgrade = true)
        {
            
            // The IC type from the main settings is forwarded to CalculateVerifyCode, whose result
            // does not depend on it.
            string strMCU = GetMainSetValue("IC_Verify", "IC_Type");

            // The file codes from the upgrade image are computed first. The fixed-firmware branch
            // below recomputes them from its own blocks.
            string[] DevVerifyCode = CalculateVerifyCode(DevObject.File, strMCU, true);

            // isFWUpgrade selects which item is refreshed: the upgrade item or the FW_Fixed item,
            // each with its own enum of spec names.
            if (isFWUpgrade)
            {
                foreach (INI_Name_FW_Verify i in EnumTool.EnumToList<INI_Name_FW_Verify>())
                {
                    // FindIndex yields -1 for a name the spec lacks. Only the members with a case
                    // below use the index, and DownloadFW_Init creates a row for each of them.
                    int iSPEC_Item_index = ArrTestResult[TestItemNameDefine.enUpgrade].SPEC.FindIndex(x => x.Name == i.ToString());
                    switch (i)
                    {
                        case INI_Name_FW_Verify.FW_Version:
                        case INI_Name_FW_Verify.ConfigVer:
                            ArrTestResult[TestItemNameDefine.enUpgrade].SPEC[iSPEC_Item_index].dtValue.Rows[0][0] = string.Format("{0}", string.Join(".", LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.FwVer.Select(x => x.ToString("X2")).ToArray()));
                            break;
                        case INI_Name_FW_Verify.Path:
                            // The spec shows the path relative to the tool directory, while
                            // strFilePath keeps the path exactly as given for the upgrade itself.
                            ArrTestResult[TestItemNameDefine.enUpgrade].SPEC[iSPEC_Item_index].dtValue.Rows[0][0] = MyTool.GetRelativePath(ITS_Directory.Tool_CurrentDirectory, HexPath);
                            LocalVariable.VarUpgrade_Multi.strFilePath = HexPath;
                            break;
                        case INI_Name_FW_Verify.Master_CRC:
                            ArrTestResult[TestItemNameDefine.enUpgrade].SPEC[iSPEC_Item_index].dtValue.Rows[0][0] = string.Format("{0}", string.Join(",", DevVerifyCode));
                            break;
                        case INI_Name_FW_Verify.ICNum_Profile:
                            // The profile's IC number is the count of file code blocks, stored as
                            // an int rather than text.
                            ArrTestResult[TestItemNameDefine.enUpgrade].SPEC[iSPEC_Item_index].dtValue.Rows[0][0] = DevVerifyCode.Count();
                            break;
                        case INI_Name_FW_Verify.IC_CheckedConrinueMode:
                            string tmp = string.Empty;
                            // Same flag pattern as in Update_FW_Info: with three codes the cell
                            // reads "0,0,1".
                            for (int j = 0; j < DevVerifyCode.Count(); ++j)
                            {
                                if (j == DevVerifyCode.Count() - 1)
                                    tmp += "1";
                                else
                                    tmp += "0,";
                            }
                            ArrTestResult[TestItemNameDefine.enUpgrade].SPEC[iSPEC_Item_index].dtValue.Rows[0][0] = tmp;
                            break;
                        case INI_Name_FW_Verify.IC_VerifyCode:
                            // The IC code comes from the multi-IC rule in CalculateVerifyCode. It
                            // is block 0's CRC when more than one IC is reported, and empty
                            // otherwise.
                            string[] strICVerify = CalculateVerifyCode(DevObject.MainThread, strMCU, true);
                            ArrTestResult[TestItemNameDefine.enUpgrade].SPEC[iSPEC_Item_index].dtValue.Rows[0][0] = string.Format("{0}", string.Join(",", strICVerify));
                            break;
                        case INI_Name_FW_Verify.IC_FW_Version:
                        case INI_Name_FW_Verify.Update:
                        case INI_Name_FW_Verify.MP_CheckSum:
                        default:
                            break;
                    }
                }
            }
            else
            {
                // The fixed-firmware blocks replace the upgrade codes computed above, so
                // VerifyCode_Profile shows the fixed image's CRCs.
                DevVerifyCode = CalculateVerifyCode(DevObject.File, strMCU, false);
                foreach (INI_Name_FW_Fixed i in EnumTool.EnumToList<INI_Name_FW_Fixed>())
                {
                    // The names here must match rows created by FWFixed_Init: ConfigVer, FilePath,
                    // VerifyCode_Profile and IC_VerifyCode.
                    int iSPEC_Item_index = ArrTestResult[TestItemNameDefine.enFWFixed].SPEC.FindIndex(x => x.Name == i.ToString());
                    switch (i)
                    {
                        case INI_Name_FW_Fixed.ConfigVer:
                            ArrTestResult[TestItemNameDefine.enFWFixed].SPEC[iSPEC_Item_index].dtValue.Rows[0][0] = string.Format("{0}", string.Join(".", LocalVariable.VarUpgrade_Multi.HEX_Panel_Info_For_FWFixed.FwVer.Select(x => x.ToString("X2")).ToArray()));
                            break;
                        case INI_Name_FW_Fixed.FilePath:
                            ArrTestResult[TestItemNameDefine.enFWFixed].SPEC[iSPEC_Item_index].dtValue.Rows[0][0] = MyTool.GetRelativePath(ITS_Directory.Tool_CurrentDirectory, HexPath);
                            LocalVariable.VarUpgrade_Multi.strFilePath = HexPath;
                            break;
                        case INI_Name_FW_Fixed.VerifyCode_Profile:
                            ArrTestResult[TestItemNameDefine.enFWFixed].SPEC[iSPEC_Item_index].dtValue.Rows[0][0] = string.Format("{0}", string.Join(",", DevVerifyCode));
                            break;
                        case INI_Name_FW_Fixed.IC_VerifyCode:
                            string[] strICVerify = CalculateVerifyCode(DevObject.MainThread, strMCU, true);
                            ArrTestResult[TestItemNameDefine.enFWFixed].SPEC[iSPEC_Item_index].dtValue.Rows[0][0] = string.Format("{0}", string.Join(",", strICVerify));
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        #endregion

        #region GPIO_Test & FW_Verify

        /// <summary>
        /// 主頁 -> Power Off Test -> GPIO_Test
        /// </summary>
        /// <param name="Parameters">
        ///     Parameter[0] => FunctionType type = (FunctionType)Parameter[0]; 執行方法
        ///     Parameter[3] => String GroupTag = (String)Parameters[3];
        /// </param>
        internal override bool GPIOTest_Test(params object[] Parameters)
        {
            // Parameters[0] selects a live test, an upgrade run or a log replay. Parameters[3],
            // when present, is the group tag passed on to the result grid.
            FunType type = (FunType)Parameters[0];
            string GroupTag = (Parameters.Length > 3) ? (string)Parameters[3] : "";
            MultiSenTest_VAR.TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.enGpio_Test];
            // Report page 0 is rebuilt as a one-column table. Each tested GPIO item adds one row
            // below, so earlier results never remain.
            NowTestitem.iFailCnts = 0;
            NowTestitem.DT_ReportArr[0] = new System.Data.DataTable();
            string ColName = "Test Result";
            NowTestitem.DT_ReportArr[0].Columns.Add(ColName, typeof(string));

            IEnumerable<INI_Name_GPIOTest> ReportItemList = EnumTool.EnumToList<INI_Name_GPIOTest>();
            // The header array is sized for every enum member, including the helper keys that are
            // skipped below, so its tail can stay null.
            NowTestitem.RowHeaderName[0] = new string[ReportItemList.Count()];
            int RowIndex = 0;

            int iActionCnt = ReportItemList.Count();
            // The main form's progress bar gets one step per enum member.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_SET_STEP_COUNT, new IntPtr(iActionCnt), new IntPtr(this.SelectedDev));

            string strTag = string.Format("{0}:{1}", TestItemNameDefine.enGpio_Test, SelectedDev);
            string strGPIO_Info = "";
            string strGPIO_Info_ForLog = "";

            #region ---Id Test Var Define----
            string strError = "";
            byte[] sArr2_GPIO_Mode;
            bool isSendEachGpioCmd_Pass = true;

            bool isActionPass_GPIO_0 = true;
            bool isActionPass_GPIO_1 = true;
            bool isActionPass_GPIO_Control = true;
            bool isActionPass_GPIO_ID_Test = true;
            bool isActionPass_GPIO_2 = true;
            #endregion

            #region Set Temporary Var & Setting Env.
            // Live tests turn off the ack mode and put the device into sensor test mode, then wait
            // 100 ms before the first GPIO command.
            if (type == FunType.DirectlyTest)
            {
                m_GBV_globe.m_Method_CMD.vfSetAckMode_Dis();
                m_GBV_globe._DeviceMain.SetTouchMode_API(TouchMode.TestModeSensor, Command._SWITCH.Dis);
                MyTool.Delay_ms(100);
            }
            #endregion

            #region GPIO Test Item Table
            string sTmpLog = "";
            // Log rows either carry a six-space indent and padding when spaced logs are on, or
            // appear bare; the same choice is repeated for every row below.
            string c_szLog_Str = StaticVar.bShowLogWithSpace ? "      (Test Result)".AppendRight(33, ' ') : "(Test Result)";

            strGPIO_Info_ForLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_GPIO_TEST, "{0},\n", c_szLog_Str);

            // RowIndex starts at 1 and is post-incremented by the step message. After the first
            // item, the send reports step 1 and RowIndex becomes 2, so the row just added is
            // RowIndex - 2 = 0.
            RowIndex = 1;
            foreach (INI_Name_GPIOTest TestItem in ReportItemList)
            {
                #region Set Time Info
                // Names ending in _BridgePin, _BitMask or _CheckValue are parameters for other
                // items, not items themselves. They get no row, no step message and no RowIndex
                // change.
                if (TestItem.ToString().Contains("_BridgePin") || TestItem.ToString().Contains("_BitMask") || TestItem.ToString().Contains("_CheckValue")) continue;
                DataRow tmp_DataRow = NowTestitem.DT_ReportArr[0].NewRow();
                tmp_DataRow[ColName] = "0";
                NowTestitem.DT_ReportArr[0].Rows.Add(tmp_DataRow);
                NowTestitem.RowHeaderName[0][RowIndex - 1] = TestItem.ToString();


                isSendEachGpioCmd_Pass = true;
                strError = "";
                strGPIO_Info = "";

                // Find returns the spec row whose name equals the enum name; the cases below read
                // its combo, enable flag or value.
                MultiSenTest_VAR._SPEC_ _CurrentItem = NowTestitem.SPEC.Find(x => x.Name.Equals(TestItem.ToString()));

                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UPDATE_STEP_COUNT, new IntPtr(RowIndex++), strTag);
                #endregion

                // isItemPass means the item is enabled and was run, not that it passed. The
                // outcome travels in isSendEachGpioCmd_Pass.
                bool isItemPass = false;

                switch (TestItem)
                {
                    case INI_Name_GPIOTest.Reset_Pin_Status:

                        string Temp_HexString;
                        // The spec cell holds a hex mask. A zero mask marks the item as not
                        // tested.
                        int HexInt = MyTool.HexStringToInt(_CurrentItem.dtValue.Rows[0][0].ToString(), HEX_TYPE.int_type, out Temp_HexString);
                        isItemPass = HexInt == 0 ? false : true;

                        if (isItemPass)
                        {
                            int Return_Value = 0x00;
                            if (type == FunType.DirectlyTest)
                            {
                                m_GBV_globe._DeviceMain._Sensor_ID(out Return_Value);
                                // Passes only when every mask bit is set in the returned ID. Mask
                                // 0x03 passes with a return of 0x07 but fails with 0x05, since
                                // 0x05 & 0x03 = 0x01.
                                int iResult = Return_Value & HexInt;
                                if (iResult != HexInt)
                                {
                                    strError = string.Format("Return Value 0x{0:X2}", Return_Value);
                                    isSendEachGpioCmd_Pass = false;
                                }
                            }
                            else
                            {
                                // Replay finds the "(Test Result)" header line, then the first
                                // later line naming this item. Comma field 1 is the verdict and
                                // field 2 is the error text in parentheses, which are removed
                                // here.
                                int iIndex_gpio_test = _Report[TestItemNameDefine.enGpio_Test].FindIndex(x => x.Contains("(Test Result)"));
                                int iIndex_gpio_test_ID_Test = _Report[TestItemNameDefine.enGpio_Test].FindIndex(iIndex_gpio_test, x => x.Contains(TestItem.ToString()));
                                string strCheckResult = _Report[TestItemNameDefine.enGpio_Test][iIndex_gpio_test_ID_Test].Split(',')[1].Trim();

                                // A replayed "Not Test" turns the item back to untested, so it is
                                // neither counted nor failed.
                                if (strCheckResult.Contains("Not Test"))
                                    isItemPass = false;
                                if (strCheckResult.Contains("NG"))
                                    isSendEachGpioCmd_Pass = false;

                                strError = _Report[TestItemNameDefine.enGpio_Test][iIndex_gpio_test_ID_Test].Split(',')[2].Trim().Replace("(", "").Replace(")", "");
                            }


                            strGPIO_Info = isSendEachGpioCmd_Pass ? "OK" : "NG";

                            // This flag is one of the per-group results handed to
                            // GenLog.SensorTest.GpioTest_V6 at the end.
                            isActionPass_GPIO_0 = isSendEachGpioCmd_Pass;
                        }
                        break;

                    case INI_Name_GPIOTest.SensorID_Test:
                        //Id Test
                        isItemPass = _CurrentItem.ComboBoxSelect != enGPIO_Direct.OFF.ToString() && m_GBV_globe.m_Method_CMD.isI2C(m_GBV_globe.TestInterface);

                        if (isItemPass)
                        {
                            if (type == FunType.DirectlyTest)
                            {
                                isSendEachGpioCmd_Pass = I2C_INT_Pin_Test_Func(type, ref strError, TestItem.ToString());
                                strGPIO_Info = isSendEachGpioCmd_Pass ? "OK" : "NG";
                            }
                            else
                            {
                                int iIndex_gpio_test = _Report[TestItemNameDefine.enGpio_Test].FindIndex(x => x.Contains("(Test Result)"));
                                int iIndex_gpio_test_ID_Test = _Report[TestItemNameDefine.enGpio_Test].FindIndex(iIndex_gpio_test, x => x.Contains(TestItem.ToString()));
                                string strCheckResult = _Report[TestItemNameDefine.enGpio_Test][iIndex_gpio_test_ID_Test].Split(',')[1].Trim();
                                if (strCheckResult.Contains("Not Test"))
                                    isItemPass = false;
                                if (strCheckResult.Contains("NG"))
                                    isSendEachGpioCmd_Pass = false;

                                strError = _Report[TestItemNameDefine.enGpio_Test][iIndex_gpio_test_ID_Test].Split(',')[2].Trim().Replace("(", "").Replace(")", "");
                            }

                            isActionPass_GPIO_ID_Test = isSendEachGpioCmd_Pass;
                            strGPIO_Info = isSendEachGpioCmd_Pass ? "OK" : "NG";

                        }
                        break;

                    case INI_Name_GPIOTest.LCM_Reset_Pin_Test:
                    case INI_Name_GPIOTest.LCM_BL_Enable_Test:
                    case INI_Name_GPIOTest.LCM_VSYNC_Test:

                        // The three LCM pin items share one rule: combo not OFF and an I2C
                        // interface. Their results all feed the control flag.
                        isItemPass = _CurrentItem.ComboBoxSelect != enGPIO_Direct.OFF.ToString();
                        isItemPass &= m_GBV_globe.m_Method_CMD.isI2C(m_GBV_globe.TestInterface);

                        if (isItemPass)
                        {
                            if (type == FunType.DirectlyTest)  //如果是Directly Test
                            {
                                // The pin direction comes from the item's combo, and the bridge
                                // pin from the companion spec row named "<item>_BridgePin". Both
                                // texts must parse as their enums.
                                enGPIO_Direct LCM_Pin_DIR = (enGPIO_Direct)Enum.Parse(typeof(enGPIO_Direct), _CurrentItem.ComboBoxSelect);

                                MultiSenTest_VAR._SPEC_ BridgePinItem = NowTestitem.SPEC.Find(x => x.Name.Equals(string.Format("{0}_BridgePin", TestItem)));
                                enBridge_Pin BridgePinNum = (enBridge_Pin)Enum.Parse(typeof(enBridge_Pin), BridgePinItem.ComboBoxSelect);
                                isSendEachGpioCmd_Pass = I2C_GPIO_Pin_Test_Func(type, ref strError, TestItem, LCM_Pin_DIR, BridgePinNum);
                            }
                            else
                            {
                                int iIndex_gpio_test = _Report[TestItemNameDefine.enGpio_Test].FindIndex(x => x.Contains("(Test Result)"));
                                int iIndex_LCM_Test = _Report[TestItemNameDefine.enGpio_Test].FindIndex(iIndex_gpio_test, x => x.Contains(TestItem.ToString()));
                                string strCheckResult = _Report[TestItemNameDefine.enGpio_Test][iIndex_LCM_Test].Split(',')[1].Trim();

                                if (strCheckResult.Contains("Not Test"))
                                    isItemPass = false;
                                // Unlike the other replayed items, the LCM items also treat a
                                // "Fail" verdict as a failure.
                                if (strCheckResult.Contains("Fail") || strCheckResult.Contains("NG"))
                                    isSendEachGpioCmd_Pass = false;

                                strGPIO_Info = strCheckResult;
                                strError += strCheckResult;
                                strError = _Report[TestItemNameDefine.enGpio_Test][iIndex_LCM_Test].Split(',')[2].Trim().Replace("(", "").Replace(")", "");
                            }
                            // The displayed verdict is always reduced to OK or NG, whatever text
                            // the report held.
                            strGPIO_Info = isSendEachGpioCmd_Pass ? "OK" : "NG";
                            isActionPass_GPIO_Control = isSendEachGpioCmd_Pass;
                        }

                        break;

                    case INI_Name_GPIOTest.Bridge_RESET_Pin_Test:
                        isItemPass = _CurrentItem.ComboBoxSelect != enGPIO_Direct.OFF.ToString() && m_GBV_globe.m_Method_CMD.isI2C(m_GBV_globe.TestInterface);
                        if (isItemPass)
                        {
                            if (type == FunType.DirectlyTest)  //如果是Directly Test
                            {

                                // The NACK-return flag is raised for the length of the reset-pin
                                // sequence and lowered again once the pin is high.
                                LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME = true;

                                //RESET PIN : HIGH
                                m_GBV_globe.m_Method_CMD.SetBridge_Reset_Pin_Status(Command._SWITCH.En);

                                MyTool.Delay_ms(500);

                                // With reset high and after a 500 ms wait, a kernel version read
                                // must leave 0xA3 in g_InBuffer[1]. Any other value fails the item
                                // and skips the low-level check.
                                m_GBV_globe.m_Flow.Get_KernelVersion_API(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, out sArr2_GPIO_Mode);

                                if (LocalVariable.Var_Multi.g_InBuffer[1] != 0xA3)
                                {
                                    strError = string.Format("Reset-Pin Test En Fail");
                                    isSendEachGpioCmd_Pass = false;
                                    strGPIO_Info = "NG";
                                }
                                else
                                {
                                    //RESET PIN : LOW
                                    m_GBV_globe.m_Method_CMD.SetBridge_Reset_Pin_Status(Command._SWITCH.Dis);

                                    MyTool.Delay_ms(500);

                                    m_GBV_globe.m_Flow.Get_KernelVersion_API(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, out sArr2_GPIO_Mode);

                                    // With reset low, the same read must leave 0xF0 in
                                    // g_InBuffer[1]; only both matches give OK.
                                    if (LocalVariable.Var_Multi.g_InBuffer[1] != 0xF0)
                                    {
                                        strError = string.Format("Reset-Pin Test Dis Fail");
                                        isSendEachGpioCmd_Pass = false;
                                        strGPIO_Info = "NG";
                                    }
                                    else
                                    {
                                        strGPIO_Info = "OK";
                                    }
                                }

                                //RESET PIN : HIGH
                                m_GBV_globe.m_Method_CMD.SetBridge_Reset_Pin_Status(Command._SWITCH.En);

                                // Reset is driven high again on every outcome, and the 1100 ms
                                // wait comes before the flag is cleared and sensor test mode is
                                // set again.
                                MyTool.Delay_ms(1100);

                                LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME = false;

                                m_GBV_globe._DeviceMain.SetTouchMode_API(TouchMode.TestModeSensor, Command._SWITCH.Dis);


                            }
                            else
                            {
                                int iIndex_gpio_test = _Report[TestItemNameDefine.enGpio_Test].FindIndex(x => x.Contains("(Test Result)"));
                                int iIndex_LCM_Test = _Report[TestItemNameDefine.enGpio_Test].FindIndex(iIndex_gpio_test, x => x.Contains(TestItem.ToString()));
                                string strCheckResult = _Report[TestItemNameDefine.enGpio_Test][iIndex_LCM_Test].Split(',')[1].Trim();

                                if (strCheckResult.Contains("Not Test"))
                                    isItemPass = false;
                                if (strCheckResult.Contains("NG"))
                                    isSendEachGpioCmd_Pass = false;

                                strError = _Report[TestItemNameDefine.enGpio_Test][iIndex_LCM_Test].Split(',')[2].Trim().Replace("(", "").Replace(")", "");
                            }
                            isActionPass_GPIO_2 = isSendEachGpioCmd_Pass;
                            strGPIO_Info = isSendEachGpioCmd_Pass ? "OK" : "NG";
                        }
                        break;


                    case INI_Name_GPIOTest.UART_Test:

                        // UART and SENSORID_CHECK are enabled by the spec's checkbox flag rather
                        // than by a combo.
                        isItemPass = _CurrentItem.bTestEn;

                        if (isItemPass)
                        {
                            if (type == FunType.DirectlyTest)
                            {
                                int iResult = -1;
                                // The output direction is tested only when input passed. iResult
                                // therefore holds the return value of whichever direction ran
                                // last.
                                bool isUART_Pass = m_GBV_globe._DeviceMain.UART_Test(DataDirect.Input, out iResult);
                                if (isUART_Pass)
                                {
                                    isUART_Pass &= m_GBV_globe._DeviceMain.UART_Test(DataDirect.Output, out iResult);
                                }
                                isSendEachGpioCmd_Pass = isUART_Pass;
                                strError += isUART_Pass ? string.Format("Pass") : string.Format("Return Value 0x{0:X2}", iResult);
                                strGPIO_Info = isUART_Pass ? "OK" : "NG";
                            }
                            else
                            {
                                int iIndex_gpio_test = _Report[TestItemNameDefine.enGpio_Test].FindIndex(x => x.Contains("(Test Result)"));
                                int iIndex_gpio_test_UART = _Report[TestItemNameDefine.enGpio_Test].FindIndex(iIndex_gpio_test, x => x.Contains(TestItem.ToString()));
                                string strCheckResult = _Report[TestItemNameDefine.enGpio_Test][iIndex_gpio_test_UART].Split(',')[1].Trim();

                                if (strCheckResult.Contains("NG"))
                                    isSendEachGpioCmd_Pass = false;

                                strError = _Report[TestItemNameDefine.enGpio_Test][iIndex_gpio_test_UART].Split(',')[2].Trim().Replace("(", "").Replace(")", "");
                            }
                            isActionPass_GPIO_1 = isSendEachGpioCmd_Pass;
                            strGPIO_Info = isSendEachGpioCmd_Pass ? "OK" : "NG";

                        }
                        break;

                    case INI_Name_GPIOTest.SENSORID_CHECK:
                        isItemPass = _CurrentItem.bTestEn;

                        if (isItemPass)
                        {
                            if (type == FunType.DirectlyTest)
                            {
                                byte[] buffer = new byte[0];

                                // The bit mask is parsed from the SensorID_BitMask row as hex and
                                // left in StaticVar.bitMask for other code. The check value comes
                                // from SensorID_CheckValue. Both parses throw on text that is not
                                // hex or is above 0xFF.
                                MultiSenTest_VAR._SPEC_ BitMaskItem = NowTestitem.SPEC.Find(x => x.Name.Equals(string.Format("SensorID_BitMask")));
                                string strBitMask = BitMaskItem.dtValue.Rows[0][0].ToString();
                                StaticVar.bitMask = Convert.ToByte(strBitMask, 16);
                                MultiSenTest_VAR._SPEC_ CheckValueItem = NowTestitem.SPEC.Find(x => x.Name.Equals(string.Format("SensorID_CheckValue")));
                                string strCheckValue = CheckValueItem.dtValue.Rows[0][0].ToString();
                                byte SensorID_CheckValue = Convert.ToByte(strCheckValue, 16);

                                //判斷IC Sensor ID
                                m_GBV_globe.m_Method_CMD.Get_ProtocolVersion(out buffer);
                                // The first three protocol bytes become a Version that selects how
                                // Get_TPSensor reads. The item passes only when the read succeeds
                                // and buffer[2] equals the check value.
                                Version ReceivedVersion = new Version(buffer[0], buffer[1], buffer[2]);
                                bool isSensorID_Pass = m_GBV_globe.m_Method_CMD.Get_TPSensor(FW_MODE.iTP_SPI_MODE, ReceivedVersion, out buffer);
                                if (isSensorID_Pass)
                                {
                                    isSensorID_Pass &= (buffer[2] == SensorID_CheckValue);
                                }

                                isSendEachGpioCmd_Pass = isSensorID_Pass;
                                strError += isSensorID_Pass ? string.Format("Pass") : string.Format("Return Value 0x{0:X2}", buffer[2]);
                                strGPIO_Info = isSensorID_Pass ? "OK" : "NG";
                            }
                            else
                            {
                                int iIndex_gpio_test = _Report[TestItemNameDefine.enGpio_Test].FindIndex(x => x.Contains("(Test Result)"));
                                int iIndex_gpio_test_ID_Test = _Report[TestItemNameDefine.enGpio_Test].FindIndex(iIndex_gpio_test, x => x.Contains(TestItem.ToString()));
                                string strCheckResult = _Report[TestItemNameDefine.enGpio_Test][iIndex_gpio_test_ID_Test].Split(',')[1].Trim();

                                if (strCheckResult.Contains("NG"))
                                    isSendEachGpioCmd_Pass = false;

                                strError = _Report[TestItemNameDefine.enGpio_Test][iIndex_gpio_test_ID_Test].Split(',')[2].Trim().Replace("(", "").Replace(")", "");
                            }

                            isActionPass_GPIO_1 = isSendEachGpioCmd_Pass;
                            strGPIO_Info = isSendEachGpioCmd_Pass ? "OK" : "NG";
                        }
                        break;
                    default:
                        break;
                }

                // Untested items log "Not Test" and fill the row, but they never raise iFailCnts.
                if (isItemPass == false)
                {
                    strGPIO_Info = string.Format("Not Test");

                    if (StaticVar.bShowLogWithSpace){
                        strGPIO_Info_ForLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_GPIO_TEST, "      {0,-27},{1},\n", TestItem.ToString(), strGPIO_Info);
                    }
                    else
                    {
                        strGPIO_Info_ForLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_GPIO_TEST, "{0},{1},\n", TestItem.ToString(), strGPIO_Info);
                    }
                    NowTestitem.DT_ReportArr[0].Rows[RowIndex - 2][0] = strGPIO_Info;

                }
                else
                {
                    // Each failing item adds exactly one to iFailCnts, and its cell shows "*"
                    // followed by the error text.
                    if (isSendEachGpioCmd_Pass == false)
                    {
                        NowTestitem.iFailCnts += 1;
                        if (StaticVar.bShowLogWithSpace){
                            strGPIO_Info_ForLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_GPIO_TEST, string.Format("      {0,-27},{1}, ({2})\n", TestItem.ToString(), strGPIO_Info, strError));
                        }
                        else{
                            strGPIO_Info_ForLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_GPIO_TEST, string.Format("{0},{1},({2})\n", TestItem.ToString(), strGPIO_Info, strError));
                        }
                        NowTestitem.DT_ReportArr[0].Rows[RowIndex - 2][0] = "*" + strError;

                    }
                    else
                    {
                        if (StaticVar.bShowLogWithSpace){
                            strGPIO_Info_ForLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_GPIO_TEST, "      {0,-27},{1},\n", TestItem.ToString(), strGPIO_Info);
                        }
                        else{
                            strGPIO_Info_ForLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_GPIO_TEST, "{0},{1},\n", TestItem.ToString(), strGPIO_Info);
                        }
                        NowTestitem.DT_ReportArr[0].Rows[RowIndex - 2][0] = "OK";
                    }
                }

                // IsReportNull[0] becomes false once any item has been handled, so report page 0
                // is treated as filled.
                NowTestitem.IsReportNull[0] = false;

            }
            #endregion

            //[8]通知更新Test Step Index
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UPDATE_STEP_COUNT, new
                IntPtr(ReportItemList.Count()), strTag);



            //[9]產生測試報告(個別測試項) & 顯示在產測工具
            vfTestDataGridShowResult(type, TestItemNameDefine.enGpio_Test, NowTestitem.iFailCnts, true, GroupTag);

            // The results are stored back before logging, so a caller sees the final counts even
            // if logging fails.
            ArrTestResult[TestItemNameDefine.enGpio_Test] = NowTestitem;

            // PASS means that no tested item failed; untested items do not count.
            if (NowTestitem.iFailCnts == 0)
            {
                StaticVar.LogWrite(ConsoleLogType.Normal, "Result: PASS\r\n");
            }
            else
            {
                StaticVar.LogWrite(ConsoleLogType.Normal, "Result: FAIL\r\n");
            }

            // Replays write nothing to the test log and leave the device mode unchanged; live and
            // upgrade runs append the log text and per-group flags and return the device to normal
            // mode.
            if (type != FunType.ReplayLog)
            {
                sTmpLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_GPIO_TEST, "\n\n");
                GenLog.SensorTest.AddTestLogStr(LocalVariable.VarSenTest_Multi.handle, sTmpLog, sTmpLog.Length);
                GenLog.SensorTest.AddTestLogStr(LocalVariable.VarSenTest_Multi.handle, strGPIO_Info_ForLog, strGPIO_Info_ForLog.Length);

                // isActionPass_GPIO_1 is written by both UART_Test and SENSORID_CHECK, so the
                // value from whichever of the two runs later is the one logged.
                GenLog.SensorTest.GpioTest_V6(LocalVariable.VarSenTest_Multi.handle, NowTestitem.iFailCnts == 0, isActionPass_GPIO_0, isActionPass_GPIO_1, isActionPass_GPIO_Control, isActionPass_GPIO_ID_Test, isActionPass_GPIO_2, true);

                m_GBV_globe._DeviceMain.SetTouchMode_API(TouchMode.NormalMode, Command._SWITCH.Dis);
            }
            // The return value agrees with the PASS/FAIL line written above.
            return NowTestitem.iFailCnts == 0;
        }

        // FW_Verify
        public override bool DownloadFW_Init()
        {
            // Resets the upgrade item to one report page with a fresh table and IsReportNull true,
            // then registers its spec rows. UpdateHexInfo, Update_FW_Info and DownloadFW_Test
            // later find these rows by name.
            MultiSenTest_VAR.TestStatus NowTestitem = this.ArrTestResult[TestItemNameDefine.enUpgrade];

            NowTestitem.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enUpgrade);
            NowTestitem.iResultCnts = 1;
            NowTestitem.ReportPageName = new string[NowTestitem.iResultCnts];
            NowTestitem.RowHeaderName = new string[NowTestitem.iResultCnts][];
            NowTestitem.DT_ReportArr = new DataTable[NowTestitem.iResultCnts];
            for (int i = 0; i < NowTestitem.iResultCnts; ++i)
            {
                NowTestitem.DT_ReportArr[i] = new DataTable();
            }
            // Every report page starts out marked empty until a test fills it.
            NowTestitem.IsReportNull = Enumerable.Repeat<bool>(true, NowTestitem.iResultCnts).ToList();

            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.Force_Upgrade, false, "", enSPECShowType.Checkbox, enSPECFormat._Bool, enSPECVisible.InSideVisible, 0, 0);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.FW_CheckOnly, false, "", enSPECShowType.Checkbox, enSPECFormat._Bool, enSPECVisible.OutSideVisible, 0, 0);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.VerifyCode_from_DeviceHex, false, "", enSPECShowType.Combo, enSPECFormat.Combo, enSPECVisible.Default, 0, 0);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.IC_CheckedConrinueMode, "0", "{0}", enSPECShowType.Min_Only, enSPECFormat._Hex, enSPECVisible.Default, int.MaxValue, int.MinValue);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.Update, false, "", enSPECShowType.Combo, enSPECFormat.Combo, enSPECVisible.Default, 0, 0);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.Path, "", "{0}", enSPECShowType.Min_Only, enSPECFormat._String, enSPECVisible.OutSideVisible, 0, 0);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.Master_CRC, "0", "{0:X}", enSPECShowType.Min_Only, enSPECFormat._Hex, enSPECVisible.InSideVisible, int.MaxValue, int.MinValue);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.IC_VerifyCode, "0", "{0:X}", enSPECShowType.Min_Only, enSPECFormat._Hex, enSPECVisible.InSideVisible, int.MaxValue, int.MinValue);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.ICNum_Profile, "0", "{0}", enSPECShowType.Min_Only, enSPECFormat.Integer, enSPECVisible.Default, int.MaxValue, int.MinValue);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.IC_FW_Version, "0", "{0}", enSPECShowType.Min_Only, enSPECFormat.Integer, enSPECVisible.Default, int.MaxValue, int.MinValue);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.FW_Version, "0", "{0}", enSPECShowType.Min_Only, enSPECFormat.Integer, enSPECVisible.InSideVisible, int.MaxValue, int.MinValue);
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.ConfigVer, "0", "{0}", enSPECShowType.Min_Only, enSPECFormat.Integer, enSPECVisible.Default, int.MaxValue, int.MinValue);

            // The MP_CheckSum and IC_ConfigVer rows exist only when the setting Read_DualUSB_Info
            // is true. Update_FW_Info skips them otherwise through its -1 check.
            INI_Tool GetIni = new INI_Tool(ITS_Directory.Setting_INI);
            if (GetIni.IniReadBool("Main", "Read_DualUSB_Info", false))
            {
                AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.MP_CheckSum, "0", "{0:X}", enSPECShowType.Min_Only, enSPECFormat._Hex, enSPECVisible.InSideVisible, int.MaxValue, int.MinValue);
                AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Verify.IC_ConfigVer, "0", "{0}", enSPECShowType.Min_Only, enSPECFormat.Integer, enSPECVisible.InSideVisible, int.MaxValue, int.MinValue);
            }    

            ArrTestResult[TestItemNameDefine.enUpgrade] = NowTestitem;
            return true;
        }
        /// <summary>
        /// 載入Download FW的規格值
        /// </summary>
        /// <param name="enItem">測試項目</param>
        /// <param name="str">規格名稱</param>
        /// <returns></returns>
        private MultiSenTest_VAR._SPEC_ LoadINI_Value(TestItemNameDefine enItem, INI_Name_FW_Verify str)
        {

            // FindIndex gives -1 for a missing name, and indexing the list with -1 throws. Callers
            // therefore ask only for rows that DownloadFW_Init creates.
            MultiSenTest_VAR.TestStatus NowTestitem = ArrTestResult[enItem];
            int iRow = NowTestitem.SPEC.FindIndex(x => x.Name == str.ToString());

            return NowTestitem.SPEC[iRow];
        }

        /// <summary>
        /// 是否有NG
        /// </summary>
        private bool Check_Report(ref int iFailCnts)
        {
            // Any upgrade report line containing "NG" fails the item. The count rises by exactly
            // one, however many lines match.
            bool bRet = true;
            foreach (string s in _Report[TestItemNameDefine.enUpgrade])
            {
                if (s.Contains("NG"))
                {
                    bRet = false;
                    break;
                }
            }

            // A passing report leaves iFailCnts untouched.
            if (!bRet)
            {
                iFailCnts = iFailCnts + 1;
            }
            return bRet;
        }

        public override bool DownloadFW_Test(params object[] Parameters)
        {
            // bStatus tracks verify-code and report checks; bLog_Status tracks decode and upgrade
            // steps. Both are combined when handed to FwVerify.
            bool bStatus = true;
            bool bLog_Status = true;

            string sLog = "";
            List<byte> FW_Ver_Merge = new List<byte>();

            FunType type = (FunType)Parameters[0];
            string GroupTag = (Parameters.Length > 3) ? (string)Parameters[3] : "";

            // The Update spec's checkbox is copied to bBridge_HW_Reset for the upgrade code to
            // read.
            LocalVariable.VarSenTest_Multi.bBridge_HW_Reset = LoadINI_Value(TestItemNameDefine.enUpgrade, INI_Name_FW_Verify.Update).bTestEn;

            // The Master_CRC cell holds the profile's comma-separated block codes. Blank fields
            // are removed, so "1A2B,,3C4D" gives two codes.
            List<string> owns = LoadINI_Value(TestItemNameDefine.enUpgrade, INI_Name_FW_Verify.Master_CRC).dtValue.Rows[0][0].ToString()
                .Split(',').ToList();

            owns.RemoveAll(delegate (string s) { return string.IsNullOrEmpty(s); });

            // FW_CheckOnly selects the verify-code comparison path; an upgrade call always takes
            // that path.
            bool IsFWFixed = LoadINI_Value(TestItemNameDefine.enUpgrade, INI_Name_FW_Verify.FW_CheckOnly).bTestEn;

            if (type == FunType.Upgrade)
                IsFWFixed = true;

            // Progress uses a fixed scale of 100 steps, finished by the last message of this
            // method.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_SET_STEP_COUNT, new IntPtr(100), new IntPtr(this.SelectedDev));

            if (type == FunType.DirectlyTest)
            {
                m_GBV_globe._DeviceMain.SetTouchMode_API(TouchMode.TestModeSensor, Command._SWITCH.Dis);
            }
            MultiSenTest_VAR.TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.enUpgrade];
            NowTestitem.IsReportNull[0] = false;

            //[0] Get FW Version
            byte[] strVersion = new byte[8];
            // Live runs read the version from the device. Replay takes comma field 1 of the
            // M2V_FirmwareVer line, or of the ConfigVer line when the report has no M2V line.
            if (type == FunType.DirectlyTest)
                m_GBV_globe.m_Flow.Get_FirmwareVersion_API(out strVersion);
            else if (_Report.ContainsKey(TestItemNameDefine.enUpgrade))
            {
                bool bSearch = false;
                foreach (string strTmp in _Report[TestItemNameDefine.enUpgrade])
                {
                    if (strTmp.Contains(INI_Name_FW_Verify.M2V_FirmwareVer.ToString()))
                    {
                        bSearch = true;
                        break;
                    }
                }

                // Without an upgrade section in the report, strVersion keeps its initial 8-byte
                // array.
                string sTmp = string.Empty;
                if (bSearch)
                {
                    sTmp = _Report[TestItemNameDefine.enUpgrade].Find(
                        x => x.Contains(INI_Name_FW_Verify.M2V_FirmwareVer.ToString())).Split(',')[1];
                }
                else
                {
                    sTmp = _Report[TestItemNameDefine.enUpgrade].Find(
                        x => x.Contains(INI_Name_FW_Verify.ConfigVer.ToString())).Split(',')[1];
                }

                // The field is dot-separated hex, so "06.00.0A" becomes bytes {6, 0, 10}. A part
                // that is not hex throws here.
                if (!string.IsNullOrEmpty(sTmp))
                {
                    string[] vTempCode_Buffer = sTmp.Split('.');
                    strVersion = vTempCode_Buffer.Select(x => byte.Parse(x, System.Globalization.NumberStyles.AllowHexSpecifier)).ToArray();
                }

            }
            // Both DevInfo slots, before and after, receive the same version bytes.
            LocalVariable.VarUpgrade_Multi.DevInfo[0].FW_Ver = strVersion;
            LocalVariable.VarUpgrade_Multi.DevInfo[1].FW_Ver = strVersion;
            FW_Ver_Merge.AddRange(strVersion);

            // The ConfigVer spec row shows the version as two-digit hex joined by dots.
            int iConfig_VersionItem_index = NowTestitem.SPEC.FindIndex(x => x.Name == INI_Name_FW_Verify.ConfigVer.ToString());
            NowTestitem.SPEC[iConfig_VersionItem_index].dtValue.Rows[0][0] = string.Join(".", FW_Ver_Merge.Select(x => x.ToString("X2")).ToArray());

            NowTestitem.iFailCnts = 0;

            //[1] 驗證IC
            byte[] sArr2_GPIO_Mode = null;
            string strMCUCfg = "";

            // DevPanelInfo is created when missing so that MCU and VerifyCode can be assigned
            // below.
            if (LocalVariable.Var_Multi.DevPanelInfo == null) LocalVariable.Var_Multi.DevPanelInfo = new Panel_Info();

            // Live runs rebuild the MCU name and protocol version from the device; replay reads
            // the protocol version from the report info.
            if (type == FunType.DirectlyTest)
            {
                //取得Protocal版本
                m_GBV_globe.m_Flow.Get_KernelVersion_API(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, out sArr2_GPIO_Mode);
                // The MCU name is "ILI" plus either 5 ASCII bytes of the kernel info, or bytes 1
                // and 0 as hex. Bytes {0x34, 0x12} give "ILI1234". The name then goes through
                // ILIxxxx_To_ILIxxxxS.
                if (LocalVariable.Var_Multi.bUseKernelInfo)
                    LocalVariable.Var_Multi.DevPanelInfo.MCU = string.Format("ILI{0}", ThirdPartyTools.StringTool.ASCIIToString(sArr2_GPIO_Mode, 0, 5));
                else
                    LocalVariable.Var_Multi.DevPanelInfo.MCU = string.Format("ILI{0:X2}{1:X2}", sArr2_GPIO_Mode[1], sArr2_GPIO_Mode[0]);
                LocalVariable.Var_Multi.DevPanelInfo.MCU = m_GBV_globe.m_Flow.ILIxxxx_To_ILIxxxxS(LocalVariable.Var_Multi.DevPanelInfo.MCU);


                //檢查Protocol 版本
                m_GBV_globe.m_Method_CMD.Get_ProtocolVersion(out sArr2_GPIO_Mode);
                // Each protocol byte prints as unpadded hex after "v", so {6, 0, 4} gives "v604"
                // and Protocol_VerNum 6.0.4.
                strMCUCfg = string.Format("v{0:X}{1:X}{2:X}", sArr2_GPIO_Mode[0], sArr2_GPIO_Mode[1], sArr2_GPIO_Mode[2]);
                LocalVariable.Var_Multi.Protocol_VerNum = new Version((int)sArr2_GPIO_Mode[0], (int)sArr2_GPIO_Mode[1], (int)sArr2_GPIO_Mode[2]);
            }
            else
            {
                // Replay needs a line containing "ProtocolVersion" in the report info, and takes
                // its comma field 1.
                strMCUCfg = _ReportInfo.Find(x => x.Contains("ProtocolVersion")).Split(',')[1];
                LocalVariable.Var_Multi.Protocol_VerNum = ThirdPartyTools.StringTool.HexStringToVer(strMCUCfg);
            }


            // Check-only or upgrade runs on protocols above AP_602 compare block verify codes.
            // Otherwise a live run decodes and flashes the file, and a replay only scans the
            // report for NG.
            if (IsFWFixed && LocalVariable.Var_Multi.Protocol_VerNum > Ver.AP_602)
            {
                #region Create_VerifyCode_Report
                if (type == FunType.DirectlyTest)
                {
                    string strICInfo_1 = "";
                    string strICInfo_2 = "";
                    m_GBV_globe._DeviceMain.Get_IC_Information(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, true, ref strICInfo_2, ref strICInfo_1);
                }

                // A protocol type other than V6 is one failure and skips the code comparison
                // entirely.
                if (LocalVariable.Var_Multi.ProtocolType != enPROTOCOL.V6)
                {
                    bStatus = false;
                    NowTestitem.iFailCnts = NowTestitem.iFailCnts + 1;
                    sLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "      IC and protocol not match.({0})\n", strMCUCfg);
                }
                else
                {
                    // VerifyCode is cleared so that it holds only this run's codes, one text entry
                    // per block.
                    List<uint> lsVerifyCode = new List<uint>();
                    LocalVariable.Var_Multi.DevPanelInfo.VerifyCode = new List<string>();

                    if (type == FunType.DirectlyTest)
                    {
                        // Each block CRC is two bytes, low first, so bytes {0x34, 0x12} give the
                        // text "1234" and the value 0x1234. A failed read stores "Block_n
                        // Timeout." and no number, so the text and number lists can differ in
                        // length.
                        for (int iBlock = 0; iBlock < LocalVariable.VarUpgrade_Multi.BlockNumber; iBlock++)
                        {
                            bool isReadOK = m_GBV_globe.m_Flow.ReadBlockCRC(iBlock, out sArr2_GPIO_Mode);
                            string strCRC = isReadOK ? string.Format("{0:X2}{1:X2}", sArr2_GPIO_Mode[1], sArr2_GPIO_Mode[0]) : string.Format("Block_{0} Timeout.", iBlock);
                            if (isReadOK)
                            {
                                lsVerifyCode.Add((uint)sArr2_GPIO_Mode[1] << 8 | sArr2_GPIO_Mode[0]);
                            }
                            LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Add(strCRC);
                        }
                        // Both DevInfo slots get their own copy of the device codes.
                        LocalVariable.VarUpgrade_Multi.DevInfo[0].M_VerifyCodes = new List<uint>(lsVerifyCode);
                        LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes = new List<uint>(lsVerifyCode);
                    }
                    else if (_Report.ContainsKey(TestItemNameDefine.enUpgrade))
                    {
                        // Replay visits the "Before verify" and "After verify" sections in that
                        // order. A missing section is skipped without advancing iDevIndex, so a
                        // report with only "After verify" fills DevInfo[0].
                        int iCodeIndex = 0;
                        string[] vCodes = new string[0];
                        int iTitleIndex = 0;
                        string[] vTitles = new string[] { "Before verify", "After verify" };
                        int iDevIndex = 0;

                        foreach (string strTitle in vTitles)
                        {
                            List<uint> lsCodes = new List<uint>();
                            iTitleIndex = _Report[TestItemNameDefine.enUpgrade].FindIndex(x => x.Contains(strTitle));
                            if (iTitleIndex == -1)
                                continue;

                            // Inside a section, the first later "IC CRC" line is used, or failing
                            // that the first "IC Verify Code" line.
                            iCodeIndex = _Report[TestItemNameDefine.enUpgrade].FindIndex(iTitleIndex, x => x.Contains("IC CRC"));
                            if (iCodeIndex == -1)
                            {
                                iCodeIndex = _Report[TestItemNameDefine.enUpgrade].FindIndex(iTitleIndex, x => x.Contains("IC Verify Code"));
                            }
                            if (iCodeIndex == -1)
                                continue;

                            // Codes after a colon are split on commas; otherwise the whole line
                            // is, and its label field is dropped by the check below.
                            if (_Report[TestItemNameDefine.enUpgrade][iCodeIndex].Contains(":"))
                            {
                                vCodes = _Report[TestItemNameDefine.enUpgrade][iCodeIndex].Split(':')[1].Split(',');
                            }
                            else
                            {
                                vCodes = _Report[TestItemNameDefine.enUpgrade][iCodeIndex].Split(',');
                            }

                            foreach (string strCode in vCodes)
                            {
                                // Each code is hex with an optional 0x prefix, so " 0x1a2b" gives
                                // 0x1A2B.
                                if (!strCode.Contains("IC Verify Code") && !string.IsNullOrEmpty(strCode) && !string.IsNullOrWhiteSpace(strCode))
                                {
                                    lsCodes.Add(uint.Parse(strCode.Trim().ToUpper().Replace("0X", ""), System.Globalization.NumberStyles.HexNumber));
                                }
                            }
                            LocalVariable.VarUpgrade_Multi.DevInfo[iDevIndex++].M_VerifyCodes = new List<uint>(lsCodes);

                            if (strTitle.Contains("After verify"))
                            {
                                // The "After verify" codes become VerifyCode as four-digit hex, so
                                // 0x1A2B gives "1A2B".
                                LocalVariable.Var_Multi.DevPanelInfo.VerifyCode = lsCodes.Select(x => x.ToString("X04")).ToList();
                            }
                        }
                        // In this replay path the outcome depends only on NG lines in the upgrade
                        // report.
                        bStatus = Check_Report(ref NowTestitem.iFailCnts);
                    }

                    if (type == FunType.DirectlyTest)
                    {
                        // The profile and device must list the same number of blocks, and each
                        // block's code must equal the profile's; a mismatch is one failure.
                        if (owns.Count != LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Count)
                        {
                            bStatus = false;
                            NowTestitem.iFailCnts = NowTestitem.iFailCnts + 1;
                            NowTestitem.strErrCode += string.Format("      Block counts not mapping!!\r\nProfile : {0}, Device : {1}\r\n", owns.Count, LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Count);
                        }
                        else
                        {
                            // Timed-out blocks are only logged here; the comparison below counts
                            // them as failures.
                            foreach (string strCode in LocalVariable.Var_Multi.DevPanelInfo.VerifyCode)
                            {
                                if (strCode.Contains("Timeout"))
                                {
                                    sLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "      {0}\n", strCode);
                                }
                            }
                            for (int iBlock = 0; iBlock < owns.Count; iBlock++)
                            {
                                uint uOwn, uDev;
                                // Profile codes may carry a 0x prefix; device texts are plain hex.
                                // "0x1A2B" and "1A2B" match. A "Block_n Timeout." text fails to
                                // parse and so counts as a mismatch for its block.
                                if (!uint.TryParse(owns[iBlock].Trim().ToUpper().Replace("0X", ""), System.Globalization.NumberStyles.HexNumber, null, out uOwn)
                                    || !uint.TryParse(LocalVariable.Var_Multi.DevPanelInfo.VerifyCode[iBlock], System.Globalization.NumberStyles.HexNumber, null, out uDev) || uOwn != uDev)
                                {
                                    bStatus = false;
                                    NowTestitem.iFailCnts = NowTestitem.iFailCnts + 1;
                                    sLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "      Block_{0} verify code not match (Profile : {1}, Device : {2})\n", iBlock, owns[iBlock], LocalVariable.Var_Multi.DevPanelInfo.VerifyCode[iBlock]);
                                }
                            }
                            // The device returns to normal mode only on this path, after the
                            // comparison.
                            m_GBV_globe._DeviceMain.SetTouchMode_API(TouchMode.NormalMode, Command._SWITCH.Dis);
                        }
                    }
                }
                #endregion
            }
            else if (type == FunType.DirectlyTest)
            {
                string strMessage = "";

                // The hex path comes from the Path spec row. A relative path is prefixed with the
                // tool directory by plain concatenation.
                string s = LoadINI_Value(TestItemNameDefine.enUpgrade, INI_Name_FW_Verify.Path).dtValue.Rows[0][0].ToString();
                if (!Path.IsPathRooted(s))
                    s = ITS_Directory.Tool_CurrentDirectory + s;

                // A negative decode result skips the upgrade and marks the log status failed with
                // the decoder's message.
                int xdfResult = m_GBV_globe._FWUpgrade_.DecodeFile_API(LocalVariable.Var_Multi.DevPanelInfo.MCU, s, ref strMessage, false, false);
                if (xdfResult < 0)
                {
                    bLog_Status = false;
                    sLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, strMessage);
                }
                else
                {
                    strMessage = "";
                    // The Force_Upgrade checkbox is passed as the write-protect argument of the
                    // upgrade call.
                    bool isWriteProtect = LoadINI_Value(TestItemNameDefine.enUpgrade, INI_Name_FW_Verify.Force_Upgrade).bTestEn;
                    int iRet = m_GBV_globe._FWUpgrade_.UpgradeAction_API(ref strMessage, isWriteProtect, IsFWFixed);
                    // An upgrade counts as failed on a negative return, or when either message
                    // carries "Upgrade Fail". The failure is logged, not added to iFailCnts, and
                    // handed to FwVerify through bLog_Status, whose answer counts it.
                    if (iRet < 0 || strMessage.Contains("Upgrade Fail"))
                    {
                        bLog_Status = false;
                        sLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, strMessage);
                    }
                    else if (NowTestitem.strErrCode.Contains("Upgrade Fail"))
                    {
                        bLog_Status = false;
                        sLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "Upgrade Fail\n");
                    }
                }
            }
            else if (type == FunType.ReplayLog)
            {
                // Replays outside the verify-code path take their result from NG lines in the
                // upgrade report alone.
                bStatus = Check_Report(ref NowTestitem.iFailCnts);
            }

            // Replays skip the log block, so FwVerify never adds a failure to a replay.
            if (type != FunType.ReplayLog)
            {
                #region GenLog

                // This array holds the merged firmware version bytes, and it is passed to FwVerify
                // in both of its file slots.
                int[] DevVertifyCode_File_int = FW_Ver_Merge.Select(x => (int)x).ToArray();

                // The device code texts are parsed as hex. A timeout text fails to parse and
                // leaves 0 in its slot.
                int[] DevVertifyCode_Profile_int = new int[LocalVariable.Var_Multi.DevPanelInfo.VerifyCode == null ? 0 :LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Count];
                for(int i=0; i<DevVertifyCode_Profile_int.Length; i++)
                {
                    string strTemp = LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.ToArray()[i];
                    int.TryParse(strTemp, System.Globalization.NumberStyles.HexNumber, null, out DevVertifyCode_Profile_int[i]);
                }

                // Versions here are joined in decimal, so {6, 0, 10} gives "6.0.10", unlike the
                // hex form in the spec. Codes print as 0x followed by four hex digits.
                string strFW_File_Verion = LocalVariable.VarUpgrade_Multi.DevInfo[0].FW_Ver == null ? "" : string.Join(".",
                    LocalVariable.VarUpgrade_Multi.DevInfo[0].FW_Ver);
                string strFW_File_VerifyCode = LocalVariable.VarUpgrade_Multi.DevInfo[0].M_VerifyCodes == null ? "" : string.Join(",", LocalVariable.VarUpgrade_Multi.DevInfo[0].M_VerifyCodes.Select(x => string.Format("0x{0:X4}", x)));

                string strICFW_After_Verion = LocalVariable.VarUpgrade_Multi.DevInfo[1].FW_Ver == null ? "" : string.Join(".",
                    LocalVariable.VarUpgrade_Multi.DevInfo[1].FW_Ver);
                string strICFW_After_VerifyCode = LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes == null ? "" : string.Join(",", LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes.Select(x => string.Format("0x{0:X4}", x)));

                // The log lists "Before verify" from DevInfo[0] and "After verify" from
                // DevInfo[1], each with a version line and a code line.
                string sICInfo = "";
                string sTmp = "      " + "Before verify";
                string sICInfo_Eng = StaticVar.bShowLogWithSpace ? sTmp.AppendRight(33, ' ') : "Before verify";
                sICInfo += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "{0},\n", sICInfo_Eng);

                sICInfo_Eng = StaticVar.bShowLogWithSpace ? ("      " + "IC FW Ver").AppendRight(33, ' ') : "IC FW Ver";
                sICInfo += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "{0},{1},\n", sICInfo_Eng, strFW_File_Verion);

                sICInfo_Eng = StaticVar.bShowLogWithSpace ? ("      " + "IC Verify Code").AppendRight(33, ' ') : "IC Verify Code";
                sICInfo += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "{0},{1},\n\n", sICInfo_Eng, strFW_File_VerifyCode);

                sICInfo_Eng = StaticVar.bShowLogWithSpace ? ("      " + "After verify").AppendRight(33, ' ') : "After verify";
                sICInfo += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "{0},\n", sICInfo_Eng);

                sICInfo_Eng = StaticVar.bShowLogWithSpace ? ("      " + "IC FW Ver").AppendRight(33, ' ') : "IC FW Ver";

                sICInfo += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "{0},{1},\n", sICInfo_Eng, strICFW_After_Verion);

                sICInfo_Eng = StaticVar.bShowLogWithSpace ? ("      " + "IC Verify Code").AppendRight(33, ' ') : "IC Verify Code";
                sICInfo += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "{0},{1},\n\n", sICInfo_Eng, strICFW_After_VerifyCode);

                GenLog.SensorTest.AddTestLogStr(LocalVariable.VarSenTest_Multi.handle, sICInfo, sICInfo.Length);

                if (type == FunType.DirectlyTest)
                {
                    // After a live run the master mode is detected again: SPI mode when the device
                    // answers in it, else boot-loader SPI mode.
                    LocalVariable.FW_Upgrade_DevStatus.Master_Mode = m_GBV_globe.m_Flow.CheckDevMode(FW_MODE.iTP_SPI_MODE) ? FW_MODE.iTP_SPI_MODE : FW_MODE.iTP_BL_SPI_MODE;
                }

                // When not check-only and the device is left in boot-loader mode, the run stops
                // further tests through bTestFailStop. Otherwise the tuning parameters are marked
                // for a fresh read.
                if (!IsFWFixed && LocalVariable.FW_Upgrade_DevStatus.Master_Mode == FW_MODE.iTP_BL_SPI_MODE)
                {
                    sLog += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_FW_VERIFY, "\t  Device is BL_Mode, force stop!\n");
                    LocalVariable.VarSenTest_Multi.bTestFailStop = true;
                }
                else
                {
                    LocalVariable.TuningVar.bReadParams_done = false;
                }
                GenLog.SensorTest.AddTestLogStr(LocalVariable.VarSenTest_Multi.handle, sLog, sLog.Length);

                // FwVerify gets the combined status of both flags. A false answer adds one
                // failure, which is how a failed decode or upgrade becomes counted.
                bool bReturn = GenLog.SensorTest.FwVerify(
                    LocalVariable.VarSenTest_Multi.handle,
                    true,
                    (IsFWFixed && LocalVariable.Var_Multi.Protocol_VerNum > Ver.AP_602),
                    bLog_Status && bStatus,
                    DevVertifyCode_File_int,
                    DevVertifyCode_Profile_int,
                    DevVertifyCode_Profile_int.Length,
                    DevVertifyCode_File_int,
                    1, /* Block number */
                    false);
                                
                if (!bReturn)
                {
                    bStatus = false;
                    NowTestitem.iFailCnts = NowTestitem.iFailCnts + 1;
                }

                #endregion      
            }

            // The grid is refreshed for every FunType, including replay.
            vfTestDataGridShowResult(type, TestItemNameDefine.enUpgrade, NowTestitem.iFailCnts, false, GroupTag);

            ArrTestResult[TestItemNameDefine.enUpgrade] = NowTestitem;

            // The final step message sends 100, completing the scale set at the start.
            string strTag = string.Format("{0}:{1}", TestItemNameDefine.enUpgrade, SelectedDev);
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UPDATE_STEP_COUNT, new IntPtr(100), strTag);
            
            return bStatus;
        }

        #endregion

        #region ChargeCurve

        /// <summary>
        /// Reads the charge-curve XML settings and the profile's ChargeCurve section into
        /// LocalVariable.ChargeCurveVar, then creates the item's single spec row. ChargeCurve_Test
        /// reads all of this state.
        /// </summary>
        protected override bool ChargeCurve_Init()
        {
            //讀取Charge Curve設定XML檔
            m_GBV_globe._ChargeCurveTool_.LoadXML_Params(ITS_Directory.ChargeCurveSetting, false);

            // Sized from the XML point count at first, this array is replaced below by the
            // profile's position list.
            LocalVariable.ChargeCurveVar.m_Positions = new System.Drawing.Point[m_GBV_globe._ChargeCurveTool_.iPointCnts];

            
            // Each value below falls back to its default when the profile lacks the key.
            INI_Tool GetIni = new INI_Tool(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            string Section = "ChargeCurve";

            /*Scan Mode*/
            string _Key = ChargeCurveTool.KeyWord.ScanDataType.ToString();
            // The scan mode text must parse as enFrqDataType and defaults to "_MC_SINE_".
            string strValue = GetIni.IniReadValue(Section, _Key, "_MC_SINE_");
            LocalVariable.ChargeCurveVar.NowSelectedScanMode = strValue.ParseEnum<enFrqDataType>();

            /*Algorithom Param*/
            ChargeCurveTool_VAR._Param _Param = LocalVariable.ChargeCurveVar.DefaultParam[LocalVariable.ChargeCurveVar.NowSelectedScanMode];

            // The parameters are taken from DefaultParam for the chosen scan mode, edited, and
            // stored back into DefaultParam at the end.
            _Key = ChargeCurveTool.KeyWord.Frame_Count.ToString();
            _Param.Frame_Cnt = GetIni.IniReadInt(Section, _Key, 1);

            _Key = ChargeCurveTool.KeyWord.Frequency_Interval.ToString();
            strValue = GetIni.IniReadValue(Section, _Key, "");
            // Whitespace is removed before matching, so "Start: 100, Step: 10, End: 200" sets 100,
            // 10 and 200. Text that does not match keeps the default frequencies.
            string strValue_noSpace = Regex.Replace(strValue, @"\s", "");
            string pattern_FreqInit = @"Start:(\d+),Step:(\d+),End:(\d+)";
            Match result = Regex.Match(strValue_noSpace, pattern_FreqInit);

            if (result.Success == true)
            {
                _Param.SweepDump_Freq_Start = int.Parse(result.Groups[1].Value);
                _Param.SweepDump_Freq_Step = int.Parse(result.Groups[2].Value);
                _Param.SweepDump_Freq_End = int.Parse(result.Groups[3].Value);
            }

            _Key = ChargeCurveTool.KeyWord.ShotCnts.ToString();
            // A ShotCnts above 1 enables two shots; 0 or 1 means one.
            LocalVariable.ChargeCurveVar._TwoShotEn = (GetIni.IniReadInt(Section, _Key, 0) > 1) ? true : false;

            /*XY Pos Var Init*/
            _Key = ChargeCurveTool.KeyWord.Position.ToString();
            strValue = GetIni.IniReadValue(Section, _Key, "");

            // Every "x,y" integer pair becomes a point, signs allowed, so "10,20;-5,30" gives
            // (10,20) and (-5,30). An empty value gives no points.
            string pattern_XY_Pos = @"(-?\d+),(-?\d+)";
            MatchCollection ColMatchResult = Regex.Matches(strValue, pattern_XY_Pos);

            LocalVariable.ChargeCurveVar.m_Positions = new System.Drawing.Point[ColMatchResult.Count];

            int index = 0;
            foreach (Match matchObj in ColMatchResult)
            {
                LocalVariable.ChargeCurveVar.m_Positions[index] = new System.Drawing.Point(
                    int.Parse(matchObj.Groups[1].Value), int.Parse(matchObj.Groups[2].Value));
                ++index;
            }
            LocalVariable.ChargeCurveVar.DefaultParam[LocalVariable.ChargeCurveVar.NowSelectedScanMode] = _Param;


            MultiSenTest_VAR.TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.enChargeCurveTest];
            // The item's enable flag comes from the profile's ChargeCurve section.
            NowTestitem.bEnable = GetIni.IniReadBool(Section, "Enable", false);
            NowTestitem.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enChargeCurveTest);
            NowTestitem.iFailCnts = 0;
            NowTestitem.iResultCnts = 1;
            AddTestItemAttributes(ref NowTestitem.SPEC, "ChargeCurve_Test", false, "", enSPECShowType.Combo,
                enSPECFormat.Combo, enSPECVisible.Default, 0, 0);
            ArrTestResult[TestItemNameDefine.enChargeCurveTest] = NowTestitem;
            return true;
        }

        /// <summary>
        /// Clears the previous curve data, then runs one or two shots with the parameters set by
        /// ChargeCurve_Init. The first failing step ends the run and fails the item.
        /// </summary>
        public override bool ChargeCurve_Test(params object[] Parameters)
        {
            //側量開始前先清空上一次的資料
            LocalVariable.ChargeCurveVar.FW_MaxSteps_OriData = new List<byte>();

            // Every ChargeData_Type gets a fresh RawData entry before the shots start.
            LocalVariable.ChargeCurveVar.ChargeCurveData.Clear();
            foreach (ChargeCurveTool_VAR.ChargeData_Type d in EnumTool.EnumToList<ChargeCurveTool_VAR.ChargeData_Type>())
            {
                LocalVariable.ChargeCurveVar.ChargeCurveData.Add(d, new ChargeCurveTool_VAR.RawData());
            }
            
            ChargeCurveTool_VAR._Param _Param = new ChargeCurveTool_VAR._Param();
            bool bPass = true;

            // Two shots run only when ChargeCurve_Init enabled them; iTwoShotCnt tells the tool
            // which shot it is taking.
            int iShotCnts = LocalVariable.ChargeCurveVar._TwoShotEn ? 2 : 1;
            for (int iTwoShotCnt = 0; iTwoShotCnt < iShotCnts; ++iTwoShotCnt)
            {
                // The tool is set up again for each shot, before the report header is written.
                m_GBV_globe._ChargeCurveTool_.ChargeCurveTool_Init();

                _Param = LocalVariable.ChargeCurveVar.DefaultParam[LocalVariable.ChargeCurveVar.NowSelectedScanMode];
                int PosIndex = 0;

                m_GBV_globe._ChargeCurveTool_.Write_ChargeCurve_ReportStream(null, "[Charge_Curve_Scan]           ,,\n");

                string _ErrCode = "";

                // Protocol versions up to and including AP_604 are rejected before any device
                // command is sent.
                if (LocalVariable.Var_Multi.Protocol_VerNum <= Ver.AP_604)
                {
                    _ErrCode = string.Format("Protocol not support: {0}", LocalVariable.Var_Multi.Protocol_VerNum);
                    m_GBV_globe._ChargeCurveTool_.Write_ChargeCurve_ReportStream((int)enLogType.Fail, "{0}\n", _ErrCode);
                    bPass = false;
                    break;
                }
                else if (!m_GBV_globe._ChargeCurveTool_.Set_ChargeCurve_Info(LocalVariable.ChargeCurveVar.NowSelectedScanMode, _Param,
                    LocalVariable.ChargeCurveVar.m_Positions, out PosIndex, ref _ErrCode))
                {
                    // Set_ChargeCurve_Info provides PosIndex, which the data read uses. Each
                    // failure logs its error text and ends the loop.
                    m_GBV_globe._ChargeCurveTool_.Write_ChargeCurve_ReportStream((int)enLogType.Fail, "{0}\n", _ErrCode);
                    bPass = false;
                    break;
                }
                else if (!m_GBV_globe._ChargeCurveTool_.Get_CurveData_API(iTwoShotCnt, PosIndex, _Param, ref _ErrCode))
                {
                    m_GBV_globe._ChargeCurveTool_.Write_ChargeCurve_ReportStream((int)enLogType.Fail, "{0}\n", _ErrCode);
                    bPass = false;
                    break;
                }
                else
                {
                    // The report is generated only after a shot's data read succeeds.
                    m_GBV_globe._ChargeCurveTool_.Gen_ChargeCurve_Report(true
                    , LocalVariable.ChargeCurveVar.NowSelectedScanMode, _Param, LocalVariable.ChargeCurveVar.m_Positions, iShotCnts);
                }                  
            }
            
            // The whole accumulated tool buffer goes to the test log, whether or not the run
            // passed.
            GenLog.SensorTest.ChargeCurveTest(LocalVariable.VarSenTest_Multi.handle, m_GBV_globe._ChargeCurveTool_.m_StrBuffer.ToString());
            // A failure is written into the charge-curve log and fails the item.
            MultiSenTest_VAR.TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.enChargeCurveTest];
            NowTestitem.iFailCnts = bPass ? 0 : 1;
            ArrTestResult[TestItemNameDefine.enChargeCurveTest] = NowTestitem;
            vfTestDataGridShowResult((FunType)Parameters[0], TestItemNameDefine.enChargeCurveTest, NowTestitem.iFailCnts);
            return bPass;
        }

        #endregion

        #region FrequencyScan_V6

        /// <summary>
        /// Loads the frequency-scan settings from the profile's FrequencyScan_V6 section, using
        /// defaults from FrequencyScan_V6_Default. It derives each range's total step count and
        /// prepares the FrequencyScan_SetDump1 item's report page.
        /// </summary>
        protected override bool FrequencyScan_Init()
        {
            INI_Tool GetIni = new INI_Tool(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            // The scan set up here is for finger tests, not pen tests.
            m_GBV_globe._NoiseFrq_.isForPenTest = false;

            string Section = "FrequencyScan_V6";
            Dictionary<INI_Name_FrequencyScan_V6, int> FrequencyScan_V6_Default = LocalVariable.VarSenTest_Multi.FrequencyScan_V6_Default;

            string Section_DumpVal = "Short_Test";

            /*[0]Scan Data Type*/
            INI_Name_FrequencyScan_V6 _Key = INI_Name_FrequencyScan_V6.ScanDataType;
            // The data type is a flag set read as an int, and iDataTypeCnt counts its set flags.
            // Two flags make every range below run twice.
            LocalVariable.NoiseFrqVar.SelectDataType = (NoiseFrqVariable.enDataType) GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);
            LocalVariable.NoiseFrqVar.iScanDataRet = m_GBV_globe._NoiseFrq_.Judge_ScanDataType(LocalVariable.NoiseFrqVar.SelectDataType);

            // Each total count below multiplies its frequency points by this flag count.
            LocalVariable.NoiseFrqVar.iDataTypeCnt = EnumTool.GetFlags(LocalVariable.NoiseFrqVar.SelectDataType).Count();

            /*[1]Window Type setting*/
            _Key = INI_Name_FrequencyScan_V6.Window_Type;
            LocalVariable.NoiseFrqVar.iWindowType = GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);

            _Key = INI_Name_FrequencyScan_V6.Best_Frequency_Window_Type;
            LocalVariable.NoiseFrqVar.iBest_Frequency_Window_Type = GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);

            /*[2]Frame Cnt setting*/
            _Key = INI_Name_FrequencyScan_V6.FrameCount;
            LocalVariable.NoiseFrqVar.iFrameNum = GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);
            _Key = INI_Name_FrequencyScan_V6.Dump_FrameCount;
            LocalVariable.NoiseFrqVar.iFrameNum_Dump = GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);
            _Key = INI_Name_FrequencyScan_V6.MC_FrameCount;
            LocalVariable.NoiseFrqVar.iFrameNum_MC = GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);

            /*[3]Frequency setting*/
            _Key = INI_Name_FrequencyScan_V6.Sine_Start;
            LocalVariable.NoiseFrqVar.Sine._params.iStart = GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);
            _Key = INI_Name_FrequencyScan_V6.Sine_End;
            LocalVariable.NoiseFrqVar.Sine._params.iEnd = GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);
            _Key = INI_Name_FrequencyScan_V6.Sine_Step;
            LocalVariable.NoiseFrqVar.Sine._params.iStep = GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);
            /*TotalStep = ( (End - Start) / Step + 1 ) * DataTypeCnt */
            LocalVariable.NoiseFrqVar.Sine._params.iTotalCount = ((LocalVariable.NoiseFrqVar.Sine._params.iEnd - LocalVariable.NoiseFrqVar.Sine._params.iStart) / LocalVariable.NoiseFrqVar.Sine._params.iStep + 1) * LocalVariable.NoiseFrqVar.iDataTypeCnt;

            _Key = INI_Name_FrequencyScan_V6.SWCap_Start;
            LocalVariable.NoiseFrqVar.SWCap._params.iStart = GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);
            _Key = INI_Name_FrequencyScan_V6.SWCap_End;
            LocalVariable.NoiseFrqVar.SWCap._params.iEnd = GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);
            _Key = INI_Name_FrequencyScan_V6.SWCap_Step;
            LocalVariable.NoiseFrqVar.SWCap._params.iStep = GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);
            // With start 100, end 200, step 10 and two data types, the count is (100 / 10 + 1) * 2
            // = 22. Integer division drops any remainder, and the step must not be zero.
            LocalVariable.NoiseFrqVar.SWCap._params.iTotalCount = ((LocalVariable.NoiseFrqVar.SWCap._params.iEnd - LocalVariable.NoiseFrqVar.SWCap._params.iStart) / LocalVariable.NoiseFrqVar.SWCap._params.iStep + 1) * LocalVariable.NoiseFrqVar.iDataTypeCnt;

            _Key = INI_Name_FrequencyScan_V6.Self_Start;
            LocalVariable.NoiseFrqVar.Self._params.iStart = GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);
            _Key = INI_Name_FrequencyScan_V6.Self_End;
            LocalVariable.NoiseFrqVar.Self._params.iEnd = GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);
            _Key = INI_Name_FrequencyScan_V6.Self_Step;
            LocalVariable.NoiseFrqVar.Self._params.iStep = GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);
            LocalVariable.NoiseFrqVar.Self._params.iTotalCount = ((LocalVariable.NoiseFrqVar.Self._params.iEnd - LocalVariable.NoiseFrqVar.Self._params.iStart) / LocalVariable.NoiseFrqVar.Self._params.iStep + 1) * LocalVariable.NoiseFrqVar.iDataTypeCnt;

            _Key = INI_Name_FrequencyScan_V6.Dump_Start;
            // Both dump ranges share one start, end and step; they differ only in their dump
            // values.
            LocalVariable.NoiseFrqVar.Dump1._params.iStart = LocalVariable.NoiseFrqVar.Dump2._params.iStart =
                GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);
            _Key = INI_Name_FrequencyScan_V6.Dump_End;
            LocalVariable.NoiseFrqVar.Dump1._params.iEnd = LocalVariable.NoiseFrqVar.Dump2._params.iEnd =
                GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);
            _Key = INI_Name_FrequencyScan_V6.Dump_Step;
            LocalVariable.NoiseFrqVar.Dump1._params.iStep = LocalVariable.NoiseFrqVar.Dump2._params.iStep =
                GetIni.IniReadInt(Section, _Key.ToString(), FrequencyScan_V6_Default[_Key]);

            LocalVariable.NoiseFrqVar.Dump1._params.iTotalCount =
                ((LocalVariable.NoiseFrqVar.Dump1._params.iEnd - LocalVariable.NoiseFrqVar.Dump1._params.iStart) / LocalVariable.NoiseFrqVar.Dump1._params.iStep + 1) * LocalVariable.NoiseFrqVar.iDataTypeCnt;
            LocalVariable.NoiseFrqVar.Dump2._params.iTotalCount =
                ((LocalVariable.NoiseFrqVar.Dump2._params.iEnd - LocalVariable.NoiseFrqVar.Dump2._params.iStart) / LocalVariable.NoiseFrqVar.Dump2._params.iStep + 1) * LocalVariable.NoiseFrqVar.iDataTypeCnt;


            // The dump values come from the Short_Test section's TX and RX keys as hex text, where
            // Convert.ToInt16 base 16 accepts a 0x prefix.
            string strValue_Pos = GetIni.IniReadValue(Section_DumpVal, enDumpType.TX.ToString(), "0x75");
            string strValue_Neg = GetIni.IniReadValue(Section_DumpVal, enDumpType.RX.ToString(), "0x15");

            LocalVariable.NoiseFrqVar.Dump1._params.iDump = Convert.ToInt16(strValue_Pos, 16);
            LocalVariable.NoiseFrqVar.Dump2._params.iDump = Convert.ToInt16(strValue_Neg, 16);

            // The settings are stored on the FrequencyScan_SetDump1 item, with one report page
            // named after the item.
            MultiSenTest_VAR.TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.FrequencyScan_SetDump1];

            NowTestitem.bEnable = GetIni.IniReadBool(Section, "Enable", false);
            NowTestitem.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.FrequencyScan_SetDump1);
            NowTestitem.iFailCnts = 0;
            NowTestitem.iResultCnts = 1;
            NowTestitem.ReportPageName = new string[NowTestitem.iResultCnts];
            NowTestitem.ReportPageName[0] = NowTestitem.Spec_UI_PageName;
            NowTestitem.RowHeaderName = new string[NowTestitem.iResultCnts][];
            NowTestitem.DT_ReportArr = new DataTable[NowTestitem.iResultCnts];
            for (int i = 0; i < NowTestitem.iResultCnts; ++i)
            {
                NowTestitem.DT_ReportArr[i] = new DataTable();
            }

            AddTestItemAttributes(ref NowTestitem.SPEC, "FrequencyScan", false, "", enSPECShowType.Combo,
                enSPECFormat.Combo, enSPECVisible.Default, 0, 0);
            ArrTestResult[TestItemNameDefine.FrequencyScan_SetDump1] = NowTestitem;
            return true;
        }

        #endregion

        #region Short_Test

        /// <summary>
        /// Short Test
        /// </summary>
        /// <param name="Parameters"></param>
        /// <returns></returns>
        public override bool vbShortTest_Test(params object[] Parameters)
        {
            FunType type = (FunType)Parameters[0];
            string GroupTag = (Parameters.Length > 3) ? (string)Parameters[3] : "";
            bool bStatus = true;
            // At the FPC pre-I2C station, the first FPC warning text is shown to the operator
            // before testing.
            if (LocalVariable.VarSenTest_Multi.NowStation == SensorTestStation.FPC_Test_PreI2C)
            {
                string strFPC_Warning = LocalVariable.VarSenTest_Multi.lsFPC_Warning[0];
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_SHOW_MESSAGE_BOX_FORM, "Tip", strFPC_Warning);
            }
            // The short test reports six progress steps, sent as 0 through 6 below.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_SET_STEP_COUNT, new IntPtr(6), new IntPtr(this.SelectedDev));

            string strTag = string.Format("{0}:{1}", TestItemNameDefine.enShortTest, SelectedDev);
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UPDATE_STEP_COUNT, new IntPtr(0), strTag);
            // The dump time is passed on to JudgeShortData.
            double DumpTime = m_GBV_globe._CDCTool_.ReadResDumpTime();

            MultiSenTest_VAR.TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.enShortTest];
            NowTestitem.iFailCnts = 0;
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UPDATE_STEP_COUNT, new IntPtr(1), strTag);

            int iFrameCnt = 1;
            GetSpecData(NowTestitem.SPEC, INI_Name_ShortTest.FrameCnts.ToString(), out iFrameCnt);
            // Frame and run counts below 1 are raised to 1.
            iFrameCnt = (iFrameCnt < 1) ? 1 : iFrameCnt;

            int iTotalCnt = 1;
            GetSpecData(NowTestitem.SPEC, INI_Name_ShortTest.Total_Test_Cnts.ToString(), out iTotalCnt);
            iTotalCnt = (iTotalCnt < 1) ? 1 : iTotalCnt;

            int iTotalPassCnt = 1;
            GetSpecData(NowTestitem.SPEC, INI_Name_ShortTest.Total_Pass_Cnts.ToString(), out iTotalPassCnt);
            iTotalPassCnt = (iTotalPassCnt < 1) ? 1 : iTotalPassCnt;

            int ShortMax = 1;
            GetSpecData(NowTestitem.SPEC, INI_Name_ShortTest.Threshold_Max.ToString(), out ShortMax);
            // A maximum below 1 falls back to 8000 as the per-channel limit that stops repeated
            // runs.
            ShortMax = (ShortMax < 1) ? 8000 : ShortMax;

            bool bActiveContinuePass = false;
            // Continue-Pass allows a pass built from per-channel pass counts across runs.
            GetSpecData(NowTestitem.SPEC, INI_Name_ShortTest.Enable_Continue_Pass.ToString(), out bActiveContinuePass);


            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UPDATE_STEP_COUNT, new IntPtr(2), strTag);
            // The report tables are sized by frame count, with one row label list chosen by the
            // resistance setting.
            ShortTest_ReportInit(type, iFrameCnt, GetShortRowHeader(TestItemNameDefine.enShortTest), ref NowTestitem);
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UPDATE_STEP_COUNT, new IntPtr(3), strTag);

            List<List<SHORT_STRUCT>> TmpArrAllDataBuffer = new List<List<SHORT_STRUCT>>();

            bool _TestStatus = false;
            // Pass counters are cleared and then allocated from the first run that returns data.
            LocalVariable.VarSenTest_Multi.Short.x_pass_count = null;
            LocalVariable.VarSenTest_Multi.Short.y_pass_count = null;
            int TestPass_Cnt = 0;
            int TestFail_Cnt = 0;
            bool bAnyOveriLimit = false;
            if (type == FunType.DirectlyTest)
            {
                string _Err = "";
                // If CDC cannot be made ready, the method returns false at once, without a grid
                // update or a stored result.
                if (!m_GBV_globe.m_Flow.CDC_GetReady(true, ref _Err))
                {
                    return false;
                }

                bool isFirstTest = true;
                // Worked case with 5 runs and 3 passes needed. Run 1 fails, run 2 passes and run 3
                // fails. After run 3, 2 runs remain for 2 needed passes, so the loop goes on. Run
                // 4 fails, leaving 1 run for 2 passes, so it stops. Any raw value above the
                // maximum also stops it at once.
                for (int i = 0; i < iTotalCnt; i++)
                {
                    bStatus = true;
                    bAnyOveriLimit = false;
                    // A failed capture marks the run failed and skips judging and counting.
                    _TestStatus = GetShortTestData(iFrameCnt, ref NowTestitem, out TmpArrAllDataBuffer);
                    if (!_TestStatus)
                    {
                        bStatus = false;
                    }
                    else
                    {
                        List<SHORT_STRUCT> TmpDataReportObj = new List<SHORT_STRUCT>();
                        TmpDataReportObj = ShortData_Calculate(NowTestitem,
                            (List<Report_RawDataFormat>)Parameters[2], TmpArrAllDataBuffer);

                        // Counter lengths come from the first run: entry 0 holds the X channels
                        // and entry 2 the Y channels.
                        if (LocalVariable.VarSenTest_Multi.Short.x_pass_count == null)
                        {
                            LocalVariable.VarSenTest_Multi.Short.x_pass_count = new int[TmpDataReportObj[0].ListArray.ToArray().Length];
                        }
                        if (LocalVariable.VarSenTest_Multi.Short.y_pass_count == null)
                        {
                            LocalVariable.VarSenTest_Multi.Short.y_pass_count = new int[TmpDataReportObj[2].ListArray.ToArray().Length];
                        }

                        // With a single run the judgement alone decides. A pass sets TestPass_Cnt
                        // to the needed count so that the check after the loop passes.
                        if (iTotalCnt == 1)
                        {
                            bStatus &= JudgeShortData(type, ref NowTestitem, TmpDataReportObj, DumpTime);
                            if (!bStatus)
                                break;
                            TestPass_Cnt = iTotalPassCnt;
                            break;
                        }

                        // With repeated runs every judgement after the first passes isFirstTest
                        // false to the log.
                        bStatus &= JudgeShortData(type, ref NowTestitem, TmpDataReportObj, DumpTime, isFirstTest);
                        // Each channel that did not fail this run gets one more pass in its
                        // counter.
                        for (int ix = 0; ix < LocalVariable.VarSenTest_Multi.Short.x_raw_slk.Length; ix++)
                        {
                            if (LocalVariable.VarSenTest_Multi.Short.x_raw_slk[ix] > ShortMax)
                            {
                                bAnyOveriLimit = true;
                            }
                            if (!LocalVariable.VarSenTest_Multi.Short.x_node_failed[ix])
                            {
                                LocalVariable.VarSenTest_Multi.Short.x_pass_count[ix] += 1;
                            }
                        }

                        for (int iy = 0; iy < LocalVariable.VarSenTest_Multi.Short.y_raw_slk.Length; iy++)
                        {
                            if (LocalVariable.VarSenTest_Multi.Short.y_raw_slk[iy] > ShortMax)
                            {
                                bAnyOveriLimit = true;
                            }
                            if (!LocalVariable.VarSenTest_Multi.Short.y_node_failed[iy])
                            {
                                LocalVariable.VarSenTest_Multi.Short.y_pass_count[iy] += 1;
                            }
                        }

                        // A run with a value over the limit is counted neither as a pass nor as a
                        // failure, so TestPass_Cnt stays short.
                        if (bAnyOveriLimit)//超過Limit直接跳出
                        {
                            break;
                        }

                        if (bStatus)
                        {
                            ++TestPass_Cnt;
                        }
                        else
                        {
                            ++TestFail_Cnt;
                        }

                        // A pass on the first run settles the test at once.
                        if (isFirstTest)
                        {
                            if (TestPass_Cnt == 1)
                            {
                                TestPass_Cnt = iTotalPassCnt;
                                break;
                            }
                            else
                            {
                                isFirstTest = false;
                            }
                        }
                        else
                        {
                            // After the first run, the loop stops as soon as the needed passes are
                            // reached.
                            if (TestPass_Cnt >= iTotalPassCnt)
                            {
                                break;
                            }

                            //預測Pass Cnt不足則跳出
                            if (((iTotalCnt - (i + 1)) < (iTotalPassCnt - TestPass_Cnt)) &&
                                !bActiveContinuePass)
                            {
                                break;
                            }
                            // Repeated runs wait 10 ms between captures.
                            MyTool.Delay_ms(10);
                        }
                    }
                }

                // Continue-Pass rescues the test when every channel passed in enough runs on its
                // own, even if no single run passed. The stored log result is then rewritten to
                // pass. Without any captured run there are no pass counters and nothing to rescue.
                if (bActiveContinuePass && TestPass_Cnt < iTotalPassCnt && LocalVariable.VarSenTest_Multi.Short.x_pass_count != null)
                {
                    bool isContinuePassCondition = false;
                    for (int ix = 0; ix < LocalVariable.VarSenTest_Multi.Short.x_pass_count.Length; ix++)
                    {
                        if (LocalVariable.VarSenTest_Multi.Short.x_pass_count[ix] < iTotalPassCnt)
                        {
                            isContinuePassCondition = true;
                            break;
                        }
                    }
                    for (int iy = 0; iy < LocalVariable.VarSenTest_Multi.Short.y_pass_count.Length; iy++)
                    {
                        if (LocalVariable.VarSenTest_Multi.Short.y_pass_count[iy] < iTotalPassCnt)
                        {
                            isContinuePassCondition = true;
                            break;
                        }
                    }
                    if (!isContinuePassCondition)
                    {
                        TestPass_Cnt = iTotalPassCnt;
                        NowTestitem.iFailCnts = 0;
                        GenLog.SensorTest.ChangeShortTestResult(LocalVariable.VarSenTest_Multi.handle, true);
                        bStatus = true;
                    }
                }

            }
            else//replay
            {
                // A replay with no short section leaves _TestStatus false and fails below; any
                // "NA" line also fails.
                List<string> ReportData = new List<string>();
                if (_Report.ContainsKey(TestItemNameDefine.enShortTest))
                {
                    ReportData = _Report[TestItemNameDefine.enShortTest];
                }
                if (ReportData.Count != 0)
                {
                    _TestStatus = ReportData.FindAll(x => x.Contains("NA")).Count == 0;
                }
                if (!_TestStatus)
                {
                    bStatus = false;
                    NowTestitem.iFailCnts = NowTestitem.iFailCnts + 1;
                }
                else
                {
                    List<SHORT_STRUCT> TmpDataReportObj = new List<SHORT_STRUCT>();
                    // Only the first X_SLK and Y_SLK lines are parsed. Their "*" marks restore the
                    // per-node failure flags that JudgeShortData reads in replay.
                    List<string> ReportData_ResultData = _Report[TestItemNameDefine.enShortTest];

                    List<string> ReportData_xy_ResultData = new List<string>();
                    ReportData_xy_ResultData.Add(
                        ReportData_ResultData.Find(x =>
                        x.Contains(SHORT_NAME.X_SLK.ToString()))
                    );
                    ReportData_xy_ResultData.Add(
                        ReportData_ResultData.Find(x =>
                        x.Contains(SHORT_NAME.Y_SLK.ToString()))
                    );

                    TmpDataReportObj = SetReportShortData(ReportData_xy_ResultData,
                        out LocalVariable.VarSenTest_Multi.Short.x_node_failed,
                        out LocalVariable.VarSenTest_Multi.Short.y_node_failed);

                    bStatus &= JudgeShortData(type, ref NowTestitem, TmpDataReportObj, DumpTime);
                }
            }

            // Steps 4 and 5 are sent together, since no work lies between them.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UPDATE_STEP_COUNT, new IntPtr(4), strTag);
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UPDATE_STEP_COUNT, new IntPtr(5), strTag);

            // Replays return here with their own result line.
            if (type == FunType.ReplayLog)
            {
                List<string> ReportData_Result = _Report.ContainsKey(TestItemNameDefine.enShortTest) ? _Report[TestItemNameDefine.enShortTest] : new List<string>();

                // In replay the final verdict is "no NG line anywhere". This adds at most one
                // failure on top of any per-node failures. A report without a short section has
                // already failed above.
                _TestStatus = (ReportData_Result.FindAll(x => x.Contains("NG")).Count == 0);

                if (!_TestStatus)
                {
                    NowTestitem.iFailCnts = NowTestitem.iFailCnts + 1;
                }

                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UPDATE_STEP_COUNT, new IntPtr(6), strTag);
                vfTestDataGridShowResult(type, TestItemNameDefine.enShortTest, NowTestitem.iFailCnts, true, GroupTag);

                ArrTestResult[TestItemNameDefine.enShortTest] = NowTestitem;

                if (type == FunType.DirectlyTest)
                {
                    StaticVar.LogWrite(ConsoleLogType.Normal, (NowTestitem.iFailCnts == 0) ? "Result: PASS\r\n" : "Result: FAIL\r\n");
                }
                return bStatus;
            }
            else
            {
                // A live run that fell short of the needed passes adds one failure on top of any
                // per-node failures.
                if (TestPass_Cnt < iTotalPassCnt && type == FunType.DirectlyTest)
                {
                    NowTestitem.iFailCnts = NowTestitem.iFailCnts + 1;
                }
            }

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UPDATE_STEP_COUNT, new IntPtr(6), strTag);
            vfTestDataGridShowResult(type, TestItemNameDefine.enShortTest, NowTestitem.iFailCnts, true, GroupTag);

            ArrTestResult[TestItemNameDefine.enShortTest] = NowTestitem;

            if (type == FunType.DirectlyTest)
            {
                // The live result goes to the console as a Result entry.
                StaticVar.LogWrite(ConsoleLogType.Result, (NowTestitem.iFailCnts == 0) ? "Result: PASS\r\n" : "Result: FAIL\r\n");
            }
            return bStatus;
        }

        /// <summary>
        /// 判斷Short Data
        /// </summary>
        /// <param name="_Act">執行方法</param>
        /// <param name="NowTestitem">GUI顯示物件</param>
        /// <param name="OneResult">Short Data</param>
        private bool JudgeShortData(FunType _Act, ref MultiSenTest_VAR.TestStatus NowTestitem, List<SHORT_STRUCT> OneResult, double Dump_time, bool isFirstTest = true)
        {

            // Checks one run's short data and fills report page 0. Rows 0, 1 and 2 hold X labels,
            // values and resistances; rows 3, 4 and 5 hold the same for Y. It needs
            // ShortTest_ReportInit to have built those rows.
            INI_Tool GetIni = new INI_Tool(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);

            bool bStatus = true;


            // Null data, or an empty X or Y list, returns false before the report table is
            // touched.
            if (OneResult == null)
            {
                return false;
            }

            // The raw values stay in shared Short state, where vbShortTest_Test reads them for its
            // limit check.
            LocalVariable.VarSenTest_Multi.Short.x_raw_slk = OneResult[0].ListArray.ToArray();
            if (LocalVariable.VarSenTest_Multi.Short.x_raw_slk.Length == 0)
            {
                return false;
            }

            LocalVariable.VarSenTest_Multi.Short.y_raw_slk = OneResult[2].ListArray.ToArray();
            if (LocalVariable.VarSenTest_Multi.Short.y_raw_slk.Length == 0)
            {
                return false;
            }

            int iX = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            int iY = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            // With hardware keys, the X side is extended by the key count and the Y side by one
            // key row.
            bool isKeyExist = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
            int iKEY = (isKeyExist) ? LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts : 0;

            // Live runs judge through the native log and fetch its node flags. Replays keep the
            // flags that SetReportShortData parsed from the report.
            if (_Act != FunType.ReplayLog)
            {
                // The flag arrays are sized here to the channel counts, keys included, so
                // Get_Short_V6_Result can fill them.
                LocalVariable.VarSenTest_Multi.Short.x_node_failed = isKeyExist ? new bool[iX + iKEY] : new bool[iX];
                LocalVariable.VarSenTest_Multi.Short.y_node_failed = isKeyExist ? new bool[iY + 1] : new bool[iY];

                // The log's overall judgement becomes the start value of bStatus; any failing node
                // below still sets it false.
                bStatus = GenLog.SensorTest.ShortTest_V6(
                    LocalVariable.VarSenTest_Multi.handle,
                    LocalVariable.VarSenTest_Multi.Short.x_raw_slk,
                    LocalVariable.VarSenTest_Multi.Short.y_raw_slk,
                    isFirstTest);

                GenLog.SensorTest.Get_Short_V6_Result(
                    LocalVariable.VarSenTest_Multi.handle,
                    LocalVariable.VarSenTest_Multi.Short.x_node_failed,
                    LocalVariable.VarSenTest_Multi.Short.y_node_failed);
            }



            /*Data Store For Compare CSV File*/

            for (int iSort_index = 0; iSort_index < (isKeyExist ? iX + iKEY : iX); iSort_index++)
            {
                // With 3 X channels and 2 keys, the labels are X_1, X_2, X_3, KeyX_1 and KeyX_2.
                if (iSort_index < iX)
                    NowTestitem.DT_ReportArr[0].Rows[0][iSort_index] = string.Format("X_{0:d}", iSort_index + 1);
                else
                    NowTestitem.DT_ReportArr[0].Rows[0][iSort_index] = string.Format("KeyX_{0:d}", iSort_index + 1 - iX);

                bool bNode = LocalVariable.VarSenTest_Multi.Short.x_node_failed[iSort_index];
                int iData = LocalVariable.VarSenTest_Multi.Short.x_raw_slk[iSort_index];

                if (bNode) MyTool.Save_DBG_Log(string.Format("[Dev{0}] is X node_failed? : {1}", SelectedDev, bNode));

                // Each failing node adds one to iFailCnts, and its value and resistance cells get
                // a "*" prefix.
                if (bNode)
                {
                    bStatus = false;
                    NowTestitem.iFailCnts += 1;
                    NowTestitem.DT_ReportArr[0].Rows[1][iSort_index] = string.Format("*{0}", iData);


                    // Resistance cells are written only when the report shows resistance, which
                    // matches the row headers chosen by GetShortRowHeader.
                    if (StaticVar.bReportShowResistance)
                    {
                        NowTestitem.DT_ReportArr[0].Rows[1 + 1][iSort_index] =
                        string.Format("*{0}", m_GBV_globe._CDCTool_.ConvertRes(GetIni, "Short_Test", iData));
                    }
                }
                else
                {
                    NowTestitem.DT_ReportArr[0].Rows[1][iSort_index] = string.Format("{0}", iData);
                    if (StaticVar.bReportShowResistance)
                    {
                        NowTestitem.DT_ReportArr[0].Rows[1 + 1][iSort_index] =
                        string.Format("{0}", m_GBV_globe._CDCTool_.ConvertRes(GetIni, "Short_Test", iData));
                    }
                }
            }
            /*Dump*/
            for (int iSort_index = 0; iSort_index < (isKeyExist ? iY + 1 : iY); iSort_index++)
            {
                // The Y key row is always labelled KeyY_1, since the keys form a single Y row.
                if (iSort_index < iY)
                    NowTestitem.DT_ReportArr[0].Rows[3][iSort_index] = string.Format("Y_{0}", iSort_index + 1);
                else
                    NowTestitem.DT_ReportArr[0].Rows[3][iSort_index] = string.Format("KeyY_{0:d}", 1);

                bool bNode = LocalVariable.VarSenTest_Multi.Short.y_node_failed[iSort_index];
                int iData = LocalVariable.VarSenTest_Multi.Short.y_raw_slk[iSort_index];
                if (bNode) MyTool.Save_DBG_Log(string.Format("[Dev{0}] is Y node_failed? : {1}", SelectedDev, bNode));

                if (bNode)
                {
                    bStatus = false;
                    NowTestitem.iFailCnts += 1;
                    NowTestitem.DT_ReportArr[0].Rows[4][iSort_index] = string.Format("*{0}", iData);

                    if (StaticVar.bReportShowResistance)
                    {
                        NowTestitem.DT_ReportArr[0].Rows[3 + 2][iSort_index] =
                        string.Format("*{0}", m_GBV_globe._CDCTool_.ConvertRes(GetIni, "Short_Test", iData));
                    }
                }
                else
                {
                    NowTestitem.DT_ReportArr[0].Rows[4][iSort_index] = string.Format("{0}", iData);
                    if (StaticVar.bReportShowResistance)
                    {
                        NowTestitem.DT_ReportArr[0].Rows[3 + 2][iSort_index] =
                        string.Format("{0}", m_GBV_globe._CDCTool_.ConvertRes(GetIni, "Short_Test", iData));
                    }
                }
            }
            // Page 0 is marked filled whatever the verdict.
            NowTestitem.IsReportNull[0] = false;
            return bStatus;
        }

        /// <summary>
        /// 取得所有Short Test測試數據&資料計算
        /// </summary>
        /// <param name="iFrameCount">取Frame數</param>
        /// <param name="NowTestitem">GUI顯示物件</param>
        /// <param name="outAllDataBuffer">OriData 儲存列表</param>
        /// <returns></returns>
        private bool GetShortTestData(int iFrameCount, ref MultiSenTest_VAR.TestStatus NowTestitem, out List<List<SHORT_STRUCT>> outAllDataBuffer)
        {
            // Captures iFrameCount frames of short data. Each frame's values go into its frame
            // table and one copy of the CDC value lists per frame goes to outAllDataBuffer. It
            // returns true only when no frame added a failure.
            outAllDataBuffer = new List<List<SHORT_STRUCT>>();
            object CTContain = (object)new List<V6_CDC_MODE_Define.CDC_Contain>();
            // CDC contents are initialised, then the short type is selected by its enum
            // position. The list order must follow the CDC_Type_Mutual order.
            m_GBV_globe._CDCTool_.CDC_Contain_Init(ref CTContain, false);

            // The CDC type is selected by its position in the CDC_Type_Mutual enum, as the
            // existing note requires.
            LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC = ((List<V6_CDC_MODE_Define.CDC_Contain>)CTContain)[EnumTool.GetEnumIndex(V6_CDC_MODE_Define.CDC_Type_Mutual.Short)];

            INI_Tool GetIni = new INI_Tool(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);


            // CDC runs without stop mode, and the Report_TX spec value decides whether TX and RX
            // are reported.
            bool bStopMode = false;

            bool Report_RTX_On = false;
            GetSpecData(NowTestitem.SPEC, INI_Name_ShortTest.Report_TX.ToString(), out Report_RTX_On);

            m_GBV_globe._CDCTool_.CDCTool_Init(GetIni, bStopMode, default(int?), true, Report_RTX_On, false);

            LocalVariable.VarCDCTool_Multi.bRunningStatus = true;
            NowTestitem.iFailCnts = 0;
            // The CDC force-stop flag is raised only when the device exists.
            LocalVariable.Var_Multi.bForceStopCDC = (StaticVar.lsMain_USBDevInfo[SelectedDev].NowDevStatus == DevStatus.DevExist) ? true : false;
            bool bInitCDC = false;
            bool bEngMode_Open = false;

            // A failed CDC run counts one failure and ends collection; frames already captured
            // stay in the buffer.
            for (int i = 0; i < iFrameCount; ++i)
            {
                if (m_GBV_globe._CDCTool_.CDC_MainEntry_Local(ref NowTestitem.strErrCode, bInitCDC, bEngMode_Open))
                {
                    // An error text counts one failure, yet the frame's data is still stored.
                    if (!string.IsNullOrEmpty(NowTestitem.strErrCode))
                    {
                        NowTestitem.iFailCnts = NowTestitem.iFailCnts + 1;
                    }

                    /*Data Store For Compare CSV File*/
                    for (int iX = 0; iX < LocalVariable.Var_Multi.DevPanelInfo.iAA_X; ++iX)
                    {
                        NowTestitem.DT_FramDataArr[i].Rows[0][iX] = string.Format("X_{0:d}", iX + 1);
                        // An empty X or Y list counts one failure and stops filling that axis for
                        // this frame.
                        if (LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.X_SLK].ListArray.Count == 0)
                        {
                            NowTestitem.iFailCnts = NowTestitem.iFailCnts + 1;
                            break;
                        }

                        int iData = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.X_SLK].ListArray[iX];
                        NowTestitem.DT_FramDataArr[i].Rows[1][iX] = iData.ToString();

                        if (StaticVar.bReportShowResistance)
                        {
                            NowTestitem.DT_FramDataArr[i].Rows[2][iX] =
                            string.Format("{0}", m_GBV_globe._CDCTool_.ConvertRes(GetIni, "Short_Test", iData));
                        }

                    }

                    for (int iY = 0; iY < LocalVariable.Var_Multi.DevPanelInfo.iAA_Y; ++iY)
                    {
                        NowTestitem.DT_FramDataArr[i].Rows[3][iY] = string.Format("Y_{0:d}", iY + 1);
                        if (LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Y_SLK].ListArray.Count == 0)
                        {
                            NowTestitem.iFailCnts = NowTestitem.iFailCnts + 1;
                            break;
                        }
                        int iData = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Y_SLK].ListArray[iY];
                        NowTestitem.DT_FramDataArr[i].Rows[4][iY] = iData.ToString();

                        if (StaticVar.bReportShowResistance)
                        {
                            NowTestitem.DT_FramDataArr[i].Rows[5][iY] =
                            string.Format("{0}", m_GBV_globe._CDCTool_.ConvertRes(GetIni, "Short_Test", iData));
                        }
                    }


                    // The value lists are taken in dictionary order; callers read entry 0 as X and
                    // entry 2 as Y.
                    outAllDataBuffer.Add(
                        LocalVariable.VarCDCTool_Multi.Dic_ShortValue.Values.ToList()
                    );
                }
                else
                {
                    NowTestitem.iFailCnts = NowTestitem.iFailCnts + 1;
                    break;
                }
            }


            // CDC is stopped after every capture, whether it succeeded or not.
            m_GBV_globe._CDCTool_.CDC_Stop(); /* Stop CDC */

            return (NowTestitem.iFailCnts == 0) ? true : false;
        }

        /// <summary>
        /// 設置REPORT LIST的Short Test string to int32
        /// </summary>
        /// <param name="ReportShortData"> X_TX_RX: 12 12 ,Y_TX_RX: 12 12 </param>
        /// <param name="x_node_failed">X超標</param>
        /// <param name="y_node_failed">Y超標</param>
        /// <returns></returns>
        private List<SHORT_STRUCT> SetReportShortData(List<string> ReportShortData, out bool[] x_node_failed, out bool[] y_node_failed)
        {
            // Rebuilds short data from report lines such as "X_SLK, 120, *9000". It yields one
            // SHORT_STRUCT per SHORT_NAME in enum order, and a node is failed when its field
            // carries "*".
            bool isFail = false;
            List<SHORT_STRUCT> TmpResultSettingList = new List<SHORT_STRUCT>();
            int iRxCount = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            int iTxCount = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            bool isKeyExist = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
            int iKeyCounts = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts;

            x_node_failed = isKeyExist ? new bool[iRxCount + iKeyCounts] : new bool[iRxCount];
            y_node_failed = isKeyExist ? new bool[iTxCount + 1] : new bool[iTxCount];

            // A name with no report line still adds an empty struct, so list positions keep
            // matching the enum order.
            foreach (SHORT_NAME i in EnumTool.EnumToList<SHORT_NAME>())
            {
                SHORT_STRUCT TmpReportData = new SHORT_STRUCT();

                string itemName = i.ToString();
                string CmpString = ReportShortData.Find(x => x.Contains(itemName));

                if (CmpString == null)
                {
                    TmpResultSettingList.Add(TmpReportData);
                    continue;
                }

                // Fields are trimmed and blank ones dropped, then the first field, the label, is
                // skipped.
                string[] lsStr = CmpString.Split(',');
                List<string> lsTmpStr_Item = lsStr.Select(x => x.Trim()).ToList<string>();
                lsTmpStr_Item.RemoveAll(delegate (string s) { return string.IsNullOrEmpty(s); });
                List<string> lsTmpStr = lsTmpStr_Item.GetRange(1, lsTmpStr_Item.Count - 1);
                // Every character that is not a digit is removed before parsing, so "*9000" gives
                // 9000 and "-5" gives 5. A field without digits throws.
                TmpReportData.ListArray = lsTmpStr.Select(x => int.Parse(
                    System.Text.RegularExpressions.Regex.Replace(x, "[^0-9]+", ""))).ToList();

                TmpResultSettingList.Add(TmpReportData);


                //get 判斷Node結果OriData
                if (string.Equals(itemName, SHORT_NAME.X_SLK.ToString()) || string.Equals(itemName, SHORT_NAME.Y_SLK.ToString()))
                {
                    int index = 0;
                    foreach (string strTmp in lsTmpStr)
                    {
                        isFail = false;
                        if (strTmp.Contains("*"))
                        {
                            isFail = true;
                        }
                        if (string.Equals(itemName, SHORT_NAME.X_SLK.ToString()))
                        {
                            x_node_failed[index++] = isFail;
                        }
                        else
                        {
                            y_node_failed[index++] = isFail;
                        }
                    }
                }
            }
            return TmpResultSettingList;
        }

        /// <summary>
        /// Keeps, for each channel, the largest value seen so far in Buff[i].Value, and in
        /// Buff[i].Key whether that channel has reached iLimit. It returns true once every channel
        /// has reached the limit in some frame. Buff needs at least one entry per channel.
        /// </summary>
        protected override bool FPC_JudgeOpenData(enShortChannel chanType, int iLimit, ref List<KeyValuePair<bool, int>> Buff, ref string ReturnMsg)
        {
            // TX mode checks the Y channels and RX mode the X channels; a panel with zero channels
            // on that side fails with a message.
            if (chanType == enShortChannel.TX_MODE)
            {
                if (LocalVariable.Var_Multi.DevPanelInfo.iAA_Y == 0)
                {
                    ReturnMsg += "\r\nTX Raw data is null";
                    return false;
                }
                for (int i = 0; i < LocalVariable.Var_Multi.DevPanelInfo.iAA_Y; ++i)
                {
                    if (LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Y_SLK].ListArray.Count == 0)
                    {
                        ReturnMsg += "\r\nTX Raw data is null";
                        return false;
                    }
                    int TmpValue = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Y_SLK].ListArray[i];
                    // Only a value above the stored maximum changes the entry. With Key false,
                    // stored value 50, new value 80 and limit 70, the entry becomes (true, 80); a
                    // later 90 keeps Key true and stores 90.
                    if (TmpValue > Buff[i].Value)
                    {
                        Buff[i] = new KeyValuePair<bool, int>(Buff[i].Key, Buff[i].Value);
                        if (TmpValue >= iLimit)
                        {
                            if (Buff[i].Key == false)
                            {
                                Buff[i] = new KeyValuePair<bool, int>(true, TmpValue);
                                continue;
                            }
                        }
                        Buff[i] = new KeyValuePair<bool, int>(Buff[i].Key, TmpValue);
                    }
                }
            }
            else if (chanType == enShortChannel.RX_MODE)
            {
                if (LocalVariable.Var_Multi.DevPanelInfo.iAA_X == 0)
                {
                    ReturnMsg += "\r\nRX Raw data is null";
                    return false;
                }
                for (int i = 0; i < LocalVariable.Var_Multi.DevPanelInfo.iAA_X; ++i)
                {
                    if (LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.X_SLK].ListArray.Count == 0)
                    {
                        ReturnMsg += "\r\nRX Raw data is null";
                        return false;
                    }
                    int TmpValue = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.X_SLK].ListArray[i];
                    // The RX branch follows the same rule over the X_SLK values.
                    if (TmpValue > Buff[i].Value)
                    {
                        Buff[i] = new KeyValuePair<bool, int>(Buff[i].Key, Buff[i].Value);
                        if (TmpValue >= iLimit)
                        {
                            if (Buff[i].Key == false)
                            {
                                Buff[i] = new KeyValuePair<bool, int>(true, TmpValue);
                                continue;
                            }
                        }
                        Buff[i] = new KeyValuePair<bool, int>(Buff[i].Key, TmpValue);
                    }
                }
            }
            //計算pass數量
            return Buff.FindIndex(x => x.Key == false) == -1;
        }

        /// <summary>
        /// Writes the FPC open results into row 0 of the given report page, plus resistance row 1
        /// when the report shows resistance.
        /// </summary>
        private void FPC_OpenTestReport(int iReportIndex, List<KeyValuePair<bool, int>> MaxValue, double Dump_time, ref MultiSenTest_VAR.TestStatus NowTestitem)
        {
            INI_Tool GetIni = new INI_Tool(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            int iRow = 0;
            // The channel count follows the current short channel type: Y channels in TX mode, X
            // channels otherwise.
            int iLoopCnts = (LocalVariable.ShortChannelType == enShortChannel.TX_MODE) ? LocalVariable.Var_Multi.DevPanelInfo.iAA_Y : LocalVariable.Var_Multi.DevPanelInfo.iAA_X; 
            for (int i = 0; i < iLoopCnts; i++)
            {
                var TmpShortStruct = MaxValue[i];
                // Channels that reached the limit show their value plainly; channels that never
                // did get a "*" prefix.
                if (TmpShortStruct.Key == true)
                {
                    NowTestitem.DT_ReportArr[iReportIndex].Rows[iRow][i] = string.Format("{0}", MaxValue[i].Value);
                    if (StaticVar.bReportShowResistance)
                    {
                        NowTestitem.DT_ReportArr[iReportIndex].Rows[iRow + 1][i] =
                        string.Format("{0}", m_GBV_globe._CDCTool_.ConvertRes(GetIni, "Short_Test", MaxValue[i].Value));
                    }
                }
                else
                {
                    NowTestitem.DT_ReportArr[iReportIndex].Rows[iRow][i] = string.Format("*{0}", MaxValue[i].Value);
                    if (StaticVar.bReportShowResistance)
                    {
                        NowTestitem.DT_ReportArr[iReportIndex].Rows[iRow + 1][i] =
                        string.Format("*{0}", m_GBV_globe._CDCTool_.ConvertRes(GetIni, "Short_Test", MaxValue[i].Value));
                    }
                }
            }
        }

        protected override void AddUniformityTestItem(ref MultiSenTest_VAR.TestStatus NowTestitem)
        {
            // Adds the Uniformity spec rows in a fixed order: the general options first, then the
            // sector rows, then the golden row.
            AddTestItemAttributes(ref NowTestitem.SPEC, "Detail_Log", false,
                "{0}", enSPECShowType.Combo, enSPECFormat.Combo, enSPECVisible.InSideVisible);

            AddTestItemAttributes(ref NowTestitem.SPEC, "OpenFail_DontTestUniformity", false,
                "{0}", enSPECShowType.Combo, enSPECFormat.Combo, enSPECVisible.Default);

            //新增Frame Count for Uniformity
            AddTestItemAttributes(ref NowTestitem.SPEC, "Frame_Count", 0,
               "{0}", enSPECShowType.Min_Only, enSPECFormat.Integer, enSPECVisible.Default, 0, 100);

            // Each sector gets an enable combo, then threshold rows for those Uniformity_TestItems
            // names that contain the sector's name and match one of the cases below.
            foreach (Uniformity_SectorName Sectori in EnumTool.EnumToList<Uniformity_SectorName>())
            {
                AddTestItemAttributes(ref NowTestitem.SPEC, string.Format("{0}_En", Sectori), false,
                "{0}", enSPECShowType.Combo, enSPECFormat.Combo, enSPECVisible.InSideVisible);

                string[] _Array = Enum.GetNames(typeof(Uniformity_TestItems));
                // A sector gets a threshold row only for item names that contain the sector's name
                // and also appear in one of the exact comparisons below.
                List<string> _UName = _Array.Where(x => x.Contains(Sectori.ToString())).ToList();

                foreach (string j in _UName)
                {
                    if (j == Uniformity_TestItems.P2P.ToString())
                    {
                        AddTestItemAttributes(ref NowTestitem.SPEC, string.Format("{0}_Threshold_Tolerance", j), 0,
                        "", enSPECShowType.Min_Only, enSPECFormat.Integer, enSPECVisible.InSideVisible);
                    }
                    if (j == Uniformity_TestItems.DA_P2P.ToString())
                    {
                        AddTestItemAttributes(ref NowTestitem.SPEC, string.Format("{0}_Threshold_Tolerance", j), 0,
                        "", enSPECShowType.Min_Only, enSPECFormat.Integer, enSPECVisible.InSideVisible);
                    }
                    if (j == Uniformity_TestItems.F2F_P2P.ToString())
                    {
                        AddTestItemAttributes(ref NowTestitem.SPEC, string.Format("{0}_Threshold_Tolerance", j), 0,
                        "", enSPECShowType.Min_Only, enSPECFormat.Integer, enSPECVisible.InSideVisible);
                    }
                    if (j == Uniformity_TestItems.Linearity_P2P.ToString())
                    {
                        AddTestItemAttributes(ref NowTestitem.SPEC, string.Format("{0}_Threshold_Tolerance", j), 0,
                        "", enSPECShowType.Min_Only, enSPECFormat.Integer, enSPECVisible.InSideVisible);
                    }
                    if (j == Uniformity_TestItems.Average.ToString())
                    {
                        AddTestItemAttributes(ref NowTestitem.SPEC, string.Format("{0}_Threshold", j), 0,
                        "", enSPECShowType.Min_Only, enSPECFormat.Integer, enSPECVisible.OutSideVisible, 5000);
                    }
                    if (j == Uniformity_TestItems.Variance.ToString())
                    {
                        AddTestItemAttributes(ref NowTestitem.SPEC, string.Format("{0}_Threshold", j), 0,
                        "", enSPECShowType.Min_Only, enSPECFormat.Integer, enSPECVisible.OutSideVisible, 5000);
                    }

                    if (j == Uniformity_TestItems.LCM_Driving.ToString())
                    {
                        AddTestItemAttributes(ref NowTestitem.SPEC, string.Format("{0}_Threshold", j), 0,
                        "", enSPECShowType.Min_Only, enSPECFormat.Integer, enSPECVisible.OutSideVisible, 5000);
                    }
                }

                // Every sector except Golden_En gets a string row named after the sector.
                if (Sectori != Uniformity_SectorName.Golden_En)
                {
                    AddTestItemAttributes(ref NowTestitem.SPEC, Sectori.ToString(), null,
                    "", enSPECShowType.Auto, enSPECFormat._String, enSPECVisible.OutSideVisible);
                }
            }

            // The golden row is added once, after all sectors.
            AddTestItemAttributes(ref NowTestitem.SPEC, "Uniformity_Golden", null,
                "", enSPECShowType.Auto, enSPECFormat._String, enSPECVisible.Default);
        }

        #endregion

        #region P2P_Test

        /// <summary>
        /// 主頁 -> [P2P_Test]
        /// </summary>
        /// <param name="Parameters">
        ///     Parameter[0] -> Call_Type type = (FunType)Parameter[0]; 執行方法
        ///     Parameter[3] -> String GroupTag = (String)Parameters[3];
        /// </param>
        public override bool P2PTest_Test(params object[] Parameters)
        {
            // Parameters[0] selects the run type; Parameters[3], when present, is the group tag.
            FunType type = (FunType)Parameters[0];
            string GroupTag = (Parameters.Length > 3) ? (string)Parameters[3] : "";
            bool bStatus = true;

            string strTag = string.Format("{0}:{1}", TestItemNameDefine.enP2PTest, SelectedDev);
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UPDATE_STEP_COUNT, new
                IntPtr(1), strTag);

            MultiSenTest_VAR.TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.enP2PTest];
            // The failure count restarts at 0 for each run.
            NowTestitem.iFailCnts = 0;

            int iFrameCnt = 1;
            GetSpecData(NowTestitem.SPEC, INI_Name_P2PTest.FrameCnts.ToString(), out iFrameCnt);
            iFrameCnt = (iFrameCnt < 1) ? 1 : iFrameCnt;

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UPDATE_STEP_COUNT, new
                IntPtr(2), strTag);

            List<Report_RawDataFormat> lsReportAction = new List<Report_RawDataFormat> { Report_RawDataFormat.RawData_2D };
            // If the report tables cannot be built, one failure is counted and the method returns
            // before any data is read.
            bStatus &= Data_ReportInit(type, lsReportAction, 1, ref NowTestitem);
            if (!bStatus)
            {
                NowTestitem.iFailCnts = NowTestitem.iFailCnts + 1;
                return bStatus;
            }

            // P2P reads the mutual uniformity CDC type.
            object CDCType = V6_CDC_MODE_Define.CDC_Type_Mutual.Mutual_Uniformity_Test;

            double[][,] arrAllDataBuffer;
            // Raw frames are captured once per CDC type and kept in RawDataCollections, so later
            // live calls reuse the stored frames instead of reading again.
            if (type == FunType.DirectlyTest && !RawDataCollections.ContainsKey(CDCType))
            {
                bStatus &= GetRAW_Data(CDCType, iFrameCnt, ref NowTestitem, out arrAllDataBuffer);
                RawDataCollections.Add(CDCType, arrAllDataBuffer);
            }

            if (!bStatus)
            {
                return bStatus;
            }

            int AA_X = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            int AA_Y = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;

            /*計算平均結果*/
            if (type == FunType.ReplayLog || type == FunType.Upgrade)
            {
                // Replay and upgrade runs take the frame from report data; live runs average the
                // captured frames into frame_raw.
                ProcessingRawData_Calculate_ReplayLog(null, TestItemNameDefine.enP2PTest);
            }
            else
            {
                LocalVariable.VarSenTest_Multi.P2P.frame_raw = ReturnAverageFrame(AA_X, AA_Y, RawDataCollections[CDCType]);
            }

            if (type != FunType.ReplayLog)
            {
                // The node flags, one per X·Y node, come from the native log's P2P judgement on
                // frame_raw.
                LocalVariable.VarSenTest_Multi.P2P.node_failed = new bool[AA_X * AA_Y];
                GenLog.SensorTest.P2PTest(LocalVariable.VarSenTest_Multi.handle, LocalVariable.VarSenTest_Multi.P2P.frame_raw);               
                GenLog.SensorTest.Get_P2P_Result(LocalVariable.VarSenTest_Multi.handle, LocalVariable.VarSenTest_Multi.P2P.node_failed);
            }


            // Judge_P2P reads those flags and frame values to fill page 0 and count failures.
            Judgement.Judge_P2P(0, ref NowTestitem);

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UPDATE_STEP_COUNT, new
                IntPtr(100), strTag);

            vfTestDataGridShowResult(FunType.DirectlyTest, TestItemNameDefine.enP2PTest, NowTestitem.iFailCnts, true);

            ArrTestResult[TestItemNameDefine.enP2PTest] = NowTestitem;
            NowTestitem.IsReportNull[0] = false;

            // The item passes only when capture succeeded and no node failed.
            return bStatus && (NowTestitem.iFailCnts == 0);

        }

        #endregion

        #region FW_Fixed

        public override bool FWFixed_Init()
        {
            // Resets the FW_Fixed item to one empty report page and registers the four spec rows
            // that UpdateHexInfo fills when isFWUpgrade is false.
            MultiSenTest_VAR.TestStatus NowTestitem = this.ArrTestResult[TestItemNameDefine.enFWFixed];

            NowTestitem.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enFWFixed);
            NowTestitem.iResultCnts = 1;
            NowTestitem.ReportPageName = new string[NowTestitem.iResultCnts];
            NowTestitem.RowHeaderName = new string[NowTestitem.iResultCnts][];
            NowTestitem.DT_ReportArr = new DataTable[NowTestitem.iResultCnts];
            for (int i = 0; i < NowTestitem.iResultCnts; ++i)
            {
                NowTestitem.DT_ReportArr[i] = new DataTable();
            }
            NowTestitem.IsReportNull = Enumerable.Repeat<bool>(true, NowTestitem.iResultCnts).ToList();

            // Rows are created in the order FilePath, VerifyCode_Profile, IC_VerifyCode,
            // ConfigVer.
            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Fixed.FilePath, "", "{0}", enSPECShowType.Min_Only,
                enSPECFormat._String, enSPECVisible.OutSideVisible, 0, 0);

            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Fixed.VerifyCode_Profile, "0", "{0:X}", enSPECShowType.Min_Only,
                enSPECFormat._Hex, enSPECVisible.InSideVisible, int.MaxValue, int.MinValue);

            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Fixed.IC_VerifyCode, "0", "{0:X}", enSPECShowType.Min_Only,
                enSPECFormat._Hex, enSPECVisible.InSideVisible, int.MaxValue, int.MinValue);

            AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_FW_Fixed.ConfigVer, "0", "{0}", enSPECShowType.Min_Only,
                enSPECFormat.Integer, enSPECVisible.InSideVisible, int.MaxValue, int.MinValue);

            ArrTestResult[TestItemNameDefine.enFWFixed] = NowTestitem;
            return true;
        }

        #endregion

        #region Protected

        #region GetRAW_Data

        /// <summary>
        /// Captures raw mutual frames for the given CDC type. It fails when no frame came back or
        /// any frame is null, judged from the buffer rather than from V6_GetRAW_Data's return
        /// value.
        /// </summary>
        public override bool GetRAW_Data(object inCDC_Type, int inFrameCount, ref MultiSenTest_VAR.TestStatus NowTestitem, out double[][,] OutCollectionAllData)
        {
            double[][,] tmpAllDataBuffer;
            // The type is converted through its name, so either an enum value or a name string
            // naming a CDC_Type_Mutual member is accepted.
            V6_CDC_MODE_Define.CDC_Type_Mutual Select_CDC_Type = (V6_CDC_MODE_Define.CDC_Type_Mutual)Enum.Parse(typeof(V6_CDC_MODE_Define.CDC_Type_Mutual), inCDC_Type.ToString());
            bool bErr = false;
            V6_GetRAW_Data(Select_CDC_Type, inFrameCount, ref NowTestitem, out tmpAllDataBuffer);
            OutCollectionAllData = tmpAllDataBuffer;
            // An empty buffer counts as failure, as does any null frame.
            if (OutCollectionAllData.Count() == 0)
            {
                bErr = true;
            }
            else
            {
                for (int i = 0; i < OutCollectionAllData.Count(); ++i)
                {
                    if (OutCollectionAllData[i] == null)
                    {
                        bErr = true;
                    }
                }
            }
            return !bErr;
        }

        /// <summary>
        /// 取得RAW DATA
        /// </summary>
        /// <param name="SelectType">CDC_Type_Mutual</param>
        /// <param name="iFrameCount">取Frame數</param>
        /// <param name="NowTestitem">GUI顯示物件</param>
        /// <param name="OutCollectionAllData">All Data Arry</param>
        /// <returns></returns>
        private bool V6_GetRAW_Data(object SelectType, int iFrameCount, ref MultiSenTest_VAR.TestStatus NowTestitem,
            out double[][,] OutCollectionAllData)
        {
            // Selects the CDC container by the type's position in CDC_Type_Mutual, sets up the CDC
            // tool and copies each captured frame into a new X·Y array and into its frame table.
            object CDC_List = (object)new List<V6_CDC_MODE_Define.CDC_Contain>();
            m_GBV_globe._CDCTool_.CDC_Contain_Init(ref CDC_List, false);

            V6_CDC_MODE_Define.CDC_Type_Mutual RAW_type = (V6_CDC_MODE_Define.CDC_Type_Mutual)SelectType;

            LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC = ((List<V6_CDC_MODE_Define.CDC_Contain>)CDC_List)[EnumTool.GetEnumIndex(RAW_type)];
            INI_Tool GetIni = new INI_Tool(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);


            // For uniformity the frame count goes to the tool and only one frame is collected
            // here; other types leave the count to the tool and collect iFrameCount frames.
            switch (RAW_type)
            {
                case V6_CDC_MODE_Define.CDC_Type_Mutual.Mutual_Uniformity_Test:
                    m_GBV_globe._CDCTool_.CDCTool_Init(GetIni, false, iFrameCount, true, false, false);
                    iFrameCount = 1;
                    break;
                default:
                    m_GBV_globe._CDCTool_.CDCTool_Init(GetIni, false, default(int?), true, false, false);
                    break;
            }

            LocalVariable.VarCDCTool_Multi.bRunningStatus = true;
            // The CDC force-stop flag is raised only when the device exists.
            LocalVariable.Var_Multi.bForceStopCDC = (StaticVar.lsMain_USBDevInfo[SelectedDev].NowDevStatus == DevStatus.DevExist) ? true : false;
            List<double[,]> TmpDataBuffer = new List<double[,]>();


            bool bInitCDC = false;
            bool bEngMode_Open = false;
            int iX = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            int iY = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            bool isKeyExist = LocalVariable.VarCDCTool_Multi.IsHW_Key((object)LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
            // With hardware keys one extra Y row holds the key values.
            if (isKeyExist) iY++; // Key ==2

            for (int iDataIndex = 0; iDataIndex < iFrameCount; ++iDataIndex)
            {
                if (m_GBV_globe._CDCTool_.CDC_MainEntry_Local(ref NowTestitem.strErrCode, bInitCDC, bEngMode_Open))
                {
                    // An error text sets the failure count to 1 and stops collection; frames kept
                    // so far stay in the buffer.
                    if (!string.IsNullOrEmpty(NowTestitem.strErrCode))
                    {
                        NowTestitem.iFailCnts = 1;
                        break;
                    }

                    TmpDataBuffer.Add(new double[iX, iY]);
                    // Array.Copy copies MutualData's elements in row-major order into the first
                    // slots of the new frame. With keys, the frame's last column is filled
                    // separately below.
                    Array.Copy(LocalVariable.VarCDCTool_Multi.MutualData, TmpDataBuffer[iDataIndex], LocalVariable.VarCDCTool_Multi.MutualData.Length);

                    //Key == 2
                    if (isKeyExist)
                    {
                        // Key k goes to position [k, iY - 1], the extra key row.
                        for (int kKProp = 0; kKProp < LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts; ++kKProp)
                        {
                            TmpDataBuffer[iDataIndex][kKProp, iY - 1] = LocalVariable.VarCDCTool_Multi.MutualKey[kKProp];
                        }
                    }

                    for (int y = 0; y < iY; ++y)
                    {
                        for (int x = 0; x < iX; ++x)
                        {
                            /*Data Store For Compare CSV File and Golden Sample*/
                            if (isKeyExist == false || y != LocalVariable.Var_Multi.DevPanelInfo.iAA_Y || x < LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts)
                            {
                                // Frame table rows follow y and columns follow x. In the key row,
                                // only the first iKeyAmounts columns are written.
                                double dReport = LocalVariable.VarCDCTool_Multi.MutualData[x, y];
                                NowTestitem.DT_FramDataArr[iDataIndex].Rows[y][x] = string.Format("{0}", dReport);
                            }
                        }
                    }
                }
                else
                {
                    NowTestitem.iFailCnts = 1;
                    break;
                }
            }

            // The buffer holds only frames captured before any failure.
            OutCollectionAllData = TmpDataBuffer.ToArray();
            // CDC is stopped after every capture, whether it succeeded or not.
            m_GBV_globe._CDCTool_.CDC_Stop();
            return (NowTestitem.iFailCnts == 0) ? true : false;
        }
        #endregion
        #endregion
    }
}
