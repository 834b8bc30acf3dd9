/*
 * Runs and judges several sensor test items: painting and line drawing, power, SRAM, current, a
 * fixed-firmware check and a firmware-verify result display. Each item has an _API dispatcher that
 * switches on the FunType in Parameters[0]. FT_Init__ALL builds the item's TestStatus entry in
 * ArrTestResult (page names, one report DataTable, spec attributes), and the processing or judge
 * actions read the item's lines from _Report. The parsers then fill DT_ReportArr and
 * RowHeaderName, set iFailCnts, push the result to the grid through vfTestDataGridShowResult, and
 * store the status back into ArrTestResult. The power, SRAM and current parsers index
 * RowHeaderName[0] and IsReportNull[0], which their Init methods allocate, so Init must run before
 * them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CommonExt;

using ThirdPartyTools;
using FuncMethodCmd.Tools;
namespace FuncMethodCmd
{
    /// <summary>
    /// 多機版，取得各測項的Spec檔相關的文字，使用萬用字元尋找，例如Open大小寫無關、任何位置。
    /// 1. 以底線_切割成兩部分的文字
    /// 2. 圖片擺放位置:  
    ///     MPTool            +    MP1:Mutual
    ///     SensorTestTool    +    MP1:Sensor
    ///     多機版各相關測試    +    MP1:AVDD    or  MP2:Origin、MP3:Trajectory
    /// 3. 文件名稱須有Spec這個關鍵字
    /// 
    /// 多機版，取得各測項的Spec檔相關的文字，使用指定字元尋找，例如Short大小寫無關、Part1開頭、keyword位置結尾。
    /// 1. 尚無可調整式設定
    /// </summary>
    public partial class SensorTestTool
    {
        /// <summary>回傳true表示成功，回傳false表示失敗。</summary>
        public bool vbLineTest_Test(FunType Act, List<enPaintTestPattern> lsPattern)
        {
            // Sent with 100 before the test starts, and paired with the
            // csWM_UI_GET_MainFormReadFlagColor message sent with 0 once a full run ends.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.csWM_UI_SET_MainFormReadFlagColor, (IntPtr)(100), (IntPtr)m_iSelectedDev);

            MultiSenTest_VAR.TestStatus devStatus = ArrTestResult[TestItemNameDefine.enPaintingTest];
            devStatus.iFailCnts = 0;                        //初始化因測試項目中iResultCnt數量定義為1，故不進行回圈確認結果。
            // Collects every pattern result with &=, so a single failing pattern makes the whole
            // run false. If every pattern is skipped, or lsPattern is empty, it stays true and the
            // run passes.
            bool tmp = true;

            // Only FT_Proc__ALLTest drives the device. Every other Act takes the parser branch,
            // which only reads a stored report line.
            if (Act == FunType.FT_Proc__ALLTest)
            {
                m_GBV_globe._DeviceMain.SetTouchMode_API(TouchMode.NormalMode, Command._SWITCH.Dis);

                //取得機種訊息(通訊協定版本)
                string strMCU_Ver = "";
                // Any error code from the IC information read lands in devStatus.strErrCode, the
                // same status that is later shown and stored.
                m_GBV_globe._DeviceMain.Get_IC_Information(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, false, ref strMCU_Ver, ref devStatus.strErrCode);

                // The paint tool interface and its panel-size parameters are set up once, before
                // any pattern is drawn.
                m_GBV_globe._PaintTool.Interface_Init_API();
                m_GBV_globe._PaintTool.Parameter_Init_API(LocalVariable.PaintTool_Var.PanelSize);

                // Only spec entries whose Name contains "Paint_" are candidates. The per-pattern
                // lookup below then needs an exact, case-sensitive match with the enum name.
                List<MultiSenTest_VAR._SPEC_> lsPaintTestSpec = devStatus.SPEC.FindAll(x=>x.Name.Contains("Paint_"))
                    .ToList();

                LocalVariable.VarSenTest_Multi.m_TimerStart = false;
                LocalVariable.VarSenTest_Multi.m_OnRepaintEvent = true;
                foreach (enPaintTestPattern Pattern in lsPattern)
                {
                    // Pen or finger is chosen by a case-sensitive search for "Pen" in the enum
                    // description. Every other pattern is treated as a finger test.
                    if (EnumExtensions.Desc(Pattern).Contains("Pen"))
                        LocalVariable.VarPaint_Multi.NowPaintTestObj = enPaintTestObj.Pen;
                    else
                        LocalVariable.VarPaint_Multi.NowPaintTestObj = enPaintTestObj.Finger;
                    LocalVariable.PaintTool_Var.g_NowTestPattern = Pattern;

                    MultiSenTest_VAR._SPEC_ tmpSpec = lsPaintTestSpec.Find(x => string.Equals(x.Name, Pattern.ToString()));
                    // A pattern is skipped when its spec is constant and disabled, when its data
                    // format is empty, or when the selected option reads FALSE.
                    if (tmpSpec.ShowType == enSPECShowType.Const && !tmpSpec.bTestEn)
                        continue;

                    if (string.IsNullOrEmpty(tmpSpec.strDataFormat)) continue;

                    // strDataFormat holds ';'-separated options, and the first cell of dtValue is
                    // the index of the chosen one. For example, "TRUE;FALSE" with cell "1" selects
                    // "FALSE", and the pattern is skipped. The comparison is upper-case, so
                    // "false" skips too.
                    var Selects = tmpSpec.strDataFormat.Split(';').ToArray();
                    int Selected_Type = int.Parse(tmpSpec.dtValue.Rows[0][0].ToString());
                    if (Selects[Selected_Type].ToUpper() == "FALSE") continue;

                    // int.TryParse writes 0 into inTimeOut when the drawing-spec text is not a
                    // number.
                    int.TryParse(tmpSpec.lsDrawingSpec.Find(x => x.Name.Contains("TimeOut(s)")).strDefaultValue,
                        out LocalVariable.PaintTool_Var.inTimeOut);

                    // Only these two patterns refresh bClickResultButton. All other patterns leave
                    // the shared field at whatever value an earlier pattern or run set.
                    if (Pattern == enPaintTestPattern.colorDeviation || Pattern == enPaintTestPattern.SensitivetyNoise)
                        bool.TryParse(tmpSpec.lsDrawingSpec.Find(x => x.Name.Contains("ClickResultButton")).strDefaultValue,
                            out LocalVariable.PaintTool_Var.bClickResultButton);



                    // Each pattern gets its own open-monitor and start-painting pair, which is
                    // closed by the stop calls after the switch.
                    UpdatePatternColor(tmpSpec);
                    m_GBV_globe.m_Flow.g_OpenReadMonitor();
                    m_GBV_globe.m_Flow.PaintTool_StartPainting(enInt_InDataType.MutualDebug);

                    // Patterns with no case here, such as SensitivetyNoise, and DeltaX with its
                    // empty case leave tmp unchanged, so they count as passed.
                    switch (Pattern)
                    {
                        #region """Case Rectangle, Rectangle_Corner"""
                        case enPaintTestPattern.Rectangle:        //Hide直線 測試
                        case enPaintTestPattern.RectangleCorner:   //Hide直角 測試
                            tmp &= RectangleLineTest(tmpSpec, ref devStatus, LocalVariable.VarSenTest_Multi.handle);
                            break;
                        #endregion
                        #region """Case Cross, CrossCorner"""
                        case enPaintTestPattern.Cross:        //Hide X交叉直線 測試
                        case enPaintTestPattern.CrossCorner:  //Hide X交叉直角 測試
                            tmp &= CrossLineTest(tmpSpec, ref devStatus, LocalVariable.VarSenTest_Multi.handle);
                            break;
                        #endregion
                        #region """Case AreaMap, DeadZone, colorDeviation"""
                        case enPaintTestPattern.AreaMap:          //Hide 測試區域劃分(ES0016 P.I-2-1)
                        case enPaintTestPattern.DeadZone:         //Hide
                        case enPaintTestPattern.colorDeviation:   //Hide Sensor輝度均勻性_高低點總和 (ES0016 P.III-11-3)
                            // This group takes no spec, unlike the line and trajectory tests.
                            tmp &= DetectFingersTest(ref devStatus, LocalVariable.VarSenTest_Multi.handle);
                            break;
                        #endregion
                        #region """Case Trajectory, TrajectoryCorner, TrajectoryDistortion, TrajectoryLinearity"""
                        case enPaintTestPattern.Trajectory:        //Hide 直線軌跡
                        case enPaintTestPattern.TrajectoryCorner:  //Hide 直角軌跡
                        case enPaintTestPattern.TrajectoryDistortion://Hide 軌跡失真測試 (ES0016 P.II-8-5)
                        case enPaintTestPattern.TrajectoryLinearity: //Hide 直線線性度 (ES0016 P.II-8-1)
                            tmp &= TrajectoryTest(tmpSpec, ref devStatus, LocalVariable.VarSenTest_Multi.handle);
                            break;
                        #endregion

                        #region """Case Rectangle3, Rectangle3_TEST"""
                        case enPaintTestPattern.Rectangle3:       //Rectangle_Line
                        case enPaintTestPattern.Rectangle3_TEST:  //Rectangle_Line new
                            tmp &= RectangleLineTest3(tmpSpec, ref devStatus, LocalVariable.VarSenTest_Multi.handle);
                            break;
                        #endregion
                        #region """Case Cross3,Cross3_TEST"""
                        case enPaintTestPattern.Cross3:  //CrossLine
                        case enPaintTestPattern.Cross3_TEST:  //CrossLine new
                            tmp &= CrossLineTest3(tmpSpec, ref devStatus, LocalVariable.VarSenTest_Multi.handle);
                            break;
                        #endregion

                        #region """Case DeltaX"""
                        case enPaintTestPattern.DeltaX:
                            break;
                        #endregion
                    }
                    m_GBV_globe.m_Flow.PaintTool_StopPainting(enInt_InDataType.MutualDebug);
                    m_GBV_globe.m_Flow.g_StopReadMonitor(100);
                }

                // Runs after all patterns, and only for a selected device whose interface is I2C.
                if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.INTERFACE_I2C)
                    m_GBV_globe.m_Flow.SetBridge_INT_Status_API(GPIO_PIN_TYPE.LOW);
            }
            else //****************************Data Parser****************************
            {
                // Looks for the first report line containing "[name]" and reads its second comma
                // field. For example, "[name], NG " gives " NG ", which trims to "NG" and adds one
                // fail.
                string Testname = string.Format("[{0}]", Judgement.ReturnTestName(TestItemNameDefine.enPaintingTest));
                string tmpString = _Report[TestItemNameDefine.enPaintingTest].Find(x => x.Contains(Testname));
                string strResult = tmpString.Split(',')[1];
                if (strResult.Trim() == "NG")
                    devStatus.iFailCnts++;
            }
            //****************************Update Result****************************
            if (Act == FunType.FT_Proc__ALLTest)
            {
                // iFailCnts was reset to 0 at the start, so a failed run ends with exactly 1.
                if (!tmp) { devStatus.iFailCnts++; }
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.csWM_UI_GET_MainFormReadFlagColor, (IntPtr)(0), (IntPtr)m_iSelectedDev);

                // The grid gets the fail count and false as its second argument in both branches.
                vfTestDataGridShowResult(FunType.FT_Proc__ALLTest, TestItemNameDefine.enPaintingTest, new object[] { devStatus.iFailCnts, false });
                ArrTestResult[TestItemNameDefine.enPaintingTest] = devStatus;

                string sendMsg = string.Format("{0}:{1}", TestItemNameDefine.enPaintingTest, m_iSelectedDev);
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.csWM_UI_LST_TabButton, (IntPtr)(100), sendMsg);

                // The monitor was stopped after the last pattern. It is reopened here with repaint
                // enabled, which leaves the device in read mode after the test.
                LocalVariable.VarSenTest_Multi.m_OnRepaintEvent = true;
                m_GBV_globe.m_Flow.g_OpenReadMonitor();
            }
            else
            {
                // The parser branch also reports itself to the grid as FT_Proc__ALLTest.
                vfTestDataGridShowResult(FunType.FT_Proc__ALLTest, TestItemNameDefine.enPaintingTest, new object[] { devStatus.iFailCnts, false });

                ArrTestResult[TestItemNameDefine.enPaintingTest] = devStatus;
                string sendMsg = string.Format("{0}:{1}", TestItemNameDefine.enPaintingTest, m_iSelectedDev);
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.csWM_UI_LST_TabButton, (IntPtr)(100), sendMsg);
            }

            // The drawing log is written for every action except judge.
            if (Act != FunType.FT_Ret__Judge)
                GenLog.SensorTest.DrawTest(LocalVariable.VarSenTest_Multi.handle, tmp, true);

            // In the parser branch tmp is never changed, so this returns true even when NG was
            // found. In that case the failure shows only in iFailCnts.
            return tmp;
        }

        /// <summary>
        /// FT_Init__ALL builds the spec. Processing and judge both parse the report, but processing
        /// returns false without testing when auto-generation is enabled. The edit-string check
        /// always returns false.
        /// </summary>
        private bool PowerTest_API(params object[] Parameters)
        {

            FunType FuncType = (FunType)Parameters[0];
            switch (FuncType)
            {
                case FunType.FT_Init__ALL: return PowerTest_Init();
                case FunType.FT_Proc__ALLTest:
                case FunType.FT_Ret__Judge:

                    if (FuncType == FunType.FT_Proc__ALLTest)
                    {
                        if (m_AutoGen.m_setting.enable) return false;
                        StaticVar.LogWrite(ConsoleLogType.SPEC, "\r\n************Sensor Test - Power_Test************\r\n");
                    }

                    return PowerTest_Test(Parameters);
                case FunType.FT_UI_CHK_EditStringData:  //Only enPowerT_VDD only
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Builds a single result page named after the test item. It adds a visible decimal Number
        /// entry with default 255 and a hidden hex Total entry with default 2.
        /// </summary>
        internal bool PowerTest_Init()
        {
            MultiSenTest_VAR.TestStatus devStatus = ArrTestResult[TestItemNameDefine.enPowerTest];

            devStatus.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enPowerTest);
            // iResultCnts = 1 sizes every per-page array below. IsReportNull starts all true, and
            // the parser sets index 0 to false once it writes data.
            devStatus.iResultCnts = 1;
            devStatus.ReportPageName = new string[devStatus.iResultCnts];
            devStatus.ReportPageName[0] = devStatus.Spec_UI_PageName;
            devStatus.RowHeaderName = new string[devStatus.iResultCnts][];
            devStatus.DT_ReportArr = new DataTable[devStatus.iResultCnts];
            for (int i = 0; i < devStatus.iResultCnts; i++) { devStatus.DT_ReportArr[i] = new DataTable(); }
            devStatus.IsReportNull = Enumerable.Repeat<bool>(true, devStatus.iResultCnts).ToList<bool>();

            AddTestItemAttributes(ref devStatus.SPEC, INI_Name_PowerTest.Number, 255, "",
                                                       enSPECShowType.None, enSPECFormat.Int_DEC,
                                                       enSPECVisible.Visible, 255, 0);
            AddTestItemAttributes(ref devStatus.SPEC, INI_Name_PowerTest.Total, 2, "{0:X}",
                                                       enSPECShowType.None, enSPECFormat.Int_HEX,
                                                       enSPECVisible.Hide, 0, 0);
            ArrTestResult[TestItemNameDefine.enPowerTest] = devStatus;

            return true;
        }

        /// <summary>
        /// Parameters[3] is the optional page name passed to the grid. Fewer than four parameters
        /// gives an empty name.
        /// </summary>
        internal virtual bool PowerTest_Test(params object[] Parameters)
        {
            FunType act = (FunType)Parameters[0];
            string pagename = (Parameters.Length > 3 ? (string)Parameters[3] : "");
            //***************************UI Process***************************
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.csWM_UI_SET_MainFormReadFlagColor, (IntPtr)(1), (IntPtr)m_iSelectedDev);
            string sendMsg = string.Format("{0}:{1}", TestItemNameDefine.enPowerTest, m_iSelectedDev);
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.csWM_UI_LST_TabButton, (IntPtr)(0), sendMsg);

            //***************************FT_Proc__ALLTest & FT_Proc__UnitTest******
            if (!_Report.ContainsKey(TestItemNameDefine.enPowerTest)) return false;
            List<string> _reportContant = _Report[TestItemNameDefine.enPowerTest];

            MultiSenTest_VAR.TestStatus devStatus = ArrTestResult[TestItemNameDefine.enPowerTest];// < Change Array Pointer by DateBase >
            var enumList = EnumTool.EnumToList<MPResult_PowerTest>();
            // Sized to the number of MPResult_PowerTest members, one grid row per member.
            devStatus.RowHeaderName[0] = new string[enumList.Count()];
            // Replaced with a new one-column table on each call, so repeated runs do not
            // accumulate rows.
            devStatus.DT_ReportArr = new DataTable[1];
            devStatus.DT_ReportArr[0] = new DataTable();
            string colname = "Test Result";
            devStatus.DT_ReportArr[0].Columns.Add(colname, typeof(string));

            string Keyword = string.Format("[{0}]", Judgement.ReturnTestName(TestItemNameDefine.enPowerTest));
            // Each member's description is searched for from the "(Test Result)" line onward. If
            // that line is missing, FindIndex gives -1, Skip(-1) skips nothing, and the whole
            // report is searched. First throws when no line contains the description.
            int ichk = _reportContant.FindIndex(x => x.Contains("(Test Result)"));
            //***************************Result Paser******************************
            for (int n = 0; n < enumList.Count(); n++)
            {
                MPResult_PowerTest chartype = enumList.ToArray()[n];
                // The row is added with a "0" placeholder and overwritten with the parsed value at
                // the end of the iteration.
                var tmpRow = devStatus.DT_ReportArr[0].NewRow();
                tmpRow[colname] = "0";
                devStatus.DT_ReportArr[0].Rows.Add(tmpRow);

                devStatus.RowHeaderName[0][n] = chartype.ToString();
                string sReportConstant = _reportContant.Skip(ichk).First(x => x.Contains(chartype.GetEnumDescription()));
                // The value is the second comma field. For example, "desc, 12" yields " 12".
                sReportConstant = sReportConstant.Split(',')[1];
                // When judging, pass or fail comes only from whether the "[name]" line contains
                // "OK". It is set again on each row with the same outcome. On failure each value
                // gets a leading "*" unless it already has one, so "12" becomes "*12".
                if (act == FunType.FT_Ret__Judge)
                {
                    var findOK = _reportContant.First(x => x.Contains(Keyword));
                    if (findOK.Contains("OK"))
                    {
                        devStatus.iFailCnts = 0;
                    }
                    else
                    {
                        devStatus.iFailCnts = 1;
                        if (!Regex.IsMatch(sReportConstant, @"^\*").Equals(true))
                            sReportConstant = sReportConstant.Insert(0, "*");
                    }
                }
                else if (chartype == MPResult_PowerTest.number)
                {
                    byte result = sReportConstant.StringToByte().Value;
                }
                else if (chartype == MPResult_PowerTest.total)
                {
                    byte result = sReportConstant.StringToByte().Value;
                }


                devStatus.DT_ReportArr[0].Rows[n][0] = sReportConstant;
                // Marks page 0 as holding data for the report.
                devStatus.IsReportNull[0] = false;
            }

            if (act != FunType.FT_Ret__Judge)
                GenLog.SensorTest.PowerTest(LocalVariable.VarSenTest_Multi.handle, 0, 0, 0, false);
            vfTestDataGridShowResult(act, TestItemNameDefine.enPowerTest, new object[] { devStatus.iFailCnts, true, pagename });
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.csWM_UI_LST_TabButton, (IntPtr)(1), sendMsg);
            ArrTestResult[TestItemNameDefine.enPowerTest] = devStatus;
            // Returns true whenever parsing completes. The pass or fail outcome is carried by
            // iFailCnts.
            return true;
        }

        /// <summary>
        /// Process function of SRAM bist.
        /// </summary>
        /// <returns></returns>
        private bool SRAMTest_API(params object[] Parameters)
        {
            FunType FuncType = (FunType)Parameters[0];
            switch (FuncType)
            {
                case FunType.FT_Init__ALL: return SRAMTest_Init();
                case FunType.FT_Proc__ALLTest:

                    if (FuncType == FunType.FT_Proc__ALLTest)
                    {
                        if (m_AutoGen.m_setting.enable) return false;
                        StaticVar.LogWrite(ConsoleLogType.SPEC, "\r\n************Sensor Test - SRAM_Test************\r\n");
                    }

                    return true;
                case FunType.FT_Ret__Judge:
                case FunType.FT_UI_CHK_EditStringData:
                    return vbSRAM_Test(Parameters);
            }
            return false;
        }

        /// <summary>
        /// Builds one result page and adds a visible text "step" entry with default "0x00000007".
        /// </summary>
        internal bool SRAMTest_Init()
        {
            MultiSenTest_VAR.TestStatus devStatus = ArrTestResult[TestItemNameDefine.enSRAMTest];

            devStatus.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enSRAMTest);
            devStatus.iResultCnts = 1;
            devStatus.ReportPageName = new string[devStatus.iResultCnts];
            devStatus.ReportPageName[0] = devStatus.Spec_UI_PageName;
            devStatus.RowHeaderName = new string[devStatus.iResultCnts][];
            devStatus.DT_ReportArr = new DataTable[devStatus.iResultCnts];
            for (int i = 0; i < devStatus.iResultCnts; i++) { devStatus.DT_ReportArr[i] = new DataTable(); }
            devStatus.IsReportNull = Enumerable.Repeat<bool>(true, devStatus.iResultCnts).ToList<bool>();

            AddTestItemAttributes(ref devStatus.SPEC, INI_Name_SRAMBist.step, "0x00000007", "",
                                                       enSPECShowType.None, enSPECFormat.TEXT_Tab,
                                                       enSPECVisible.Visible, 0, 0);
            ArrTestResult[TestItemNameDefine.enSRAMTest] = devStatus;

            return true;
        }

        /// <summary>
        /// Main function of SRAM bist test.
        /// </summary>
        /// <param name="Parameters">#0: Action Type</param>
        /// <returns></returns>
        public virtual bool vbSRAM_Test(params object[] Parameters)
        {
            List<string> _reportContant = new List<string>();
            bool bPass = false;
            bool bSupport = false;

            MultiSenTest_VAR.TestStatus devStatus = ArrTestResult[TestItemNameDefine.enSRAMTest];
            devStatus.iFailCnts = 0;//initial

            string MainResult = string.Empty;
            int row = 1;

            if (_Report.ContainsKey(TestItemNameDefine.enSRAMTest))
                _reportContant = _Report[TestItemNameDefine.enSRAMTest];

            if (_reportContant.Count == 0)
            {
                bPass = false;
            }
            else
            {
                bPass = !(_reportContant.FindAll(x => x.Contains("NG")).Count != 0);
            }

            // An empty report has no "Not Support" line, so it counts as supported. Without a
            // "(Test Result)" line followed by a value line, no result is read and the test fails.
            bSupport = !(_reportContant.FindAll(x => x.Contains("Not Support")).Count != 0);
            if (bSupport)
            {
                int ichk = _reportContant.FindIndex(x => x.Contains("(Test Result)")) + 1;
                if (ichk > 0 && ichk < _reportContant.Count)
                {
                    // The value line needs at least one comma. Its second field becomes the
                    // displayed value.
                    var split = _reportContant[ichk].Split(',');
                    MainResult = split[1];
                }
                else
                    bPass = false;
            }

            // Adds at most one fail, whatever the number of NG lines.
            if (!bPass)
                devStatus.iFailCnts++;

            // row stays 1 here, so a single row header is allocated.
            devStatus.RowHeaderName[0] = new string[row];
            devStatus.DT_ReportArr = new DataTable[1];
            devStatus.DT_ReportArr[0] = new DataTable();
            string colname = "Test Result";
            devStatus.DT_ReportArr[0].Columns.Add(colname, typeof(string));

            // A supported page shows one "Return_Value" row with the trimmed value, which is empty
            // when no value line was read.
            if (bSupport)
            {
                {
                    var tmpRow = devStatus.DT_ReportArr[0].NewRow();
                    tmpRow[colname] = "0";
                    devStatus.DT_ReportArr[0].Rows.Add(tmpRow);
                    devStatus.RowHeaderName[0][0] = "Return_Value";
                    devStatus.DT_ReportArr[0].Rows[0][0] = MainResult.Trim();
                    devStatus.IsReportNull[0] = false;
                }
            }
            else
            {
                var tmpRow = devStatus.DT_ReportArr[0].NewRow();
                tmpRow[colname] = "0";
                devStatus.DT_ReportArr[0].Rows.Add(tmpRow);
                devStatus.RowHeaderName[0][0] = "Return_Value";
                devStatus.DT_ReportArr[0].Rows[0][0] = "Not Support";
                devStatus.IsReportNull[0] = false;
            }
            //***************************FT_Proc__ALLTest & FT_Proc__UnitTest******
            string sendMsg = string.Format("{0}:{1}", TestItemNameDefine.enSRAMTest, SelectedDev);
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.csWM_UI_LST_TabButton, (IntPtr)(100), sendMsg);

            // The grid is always told FT_Proc__ALLTest, even when this runs for judge.
            vfTestDataGridShowResult(FunType.FT_Proc__ALLTest, TestItemNameDefine.enSRAMTest, new object[] { devStatus.iFailCnts, true, "" });
            ArrTestResult[TestItemNameDefine.enSRAMTest] = devStatus;
            // Always true. The pass or fail outcome is carried only by iFailCnts.
            return true;
        }

        #region """Current Test"""

        /// <summary>
        /// Init and parse results are combined with &amp;=. Processing only logs, returning true,
        /// or returns false when auto-generation is enabled. Judge and edit-string check parse the
        /// report.
        /// </summary>
        public bool CurrentTest_API(params object[] Parameters)
        {
            bool vbResult = true;
            FunType act = (FunType)Parameters[0];
            switch (act)
            {
                case FunType.FT_Init__ALL:
                    vbResult &= CurrentTest_Init();
                    break;
                case FunType.FT_Proc__ALLTest:

                    if (act == FunType.FT_Proc__ALLTest)
                    {
                        if (m_AutoGen.m_setting.enable) return false;
                        StaticVar.LogWrite(ConsoleLogType.SPEC, "\r\n************Sensor Test -Current Test************\r\n");
                    }

                    return true;
                case FunType.FT_Ret__Judge:
                case FunType.FT_UI_CHK_EditStringData:
                    vbResult &= vbCurrent_Test(Parameters);
                    break;
            }
            return vbResult;
        }

        /// <summary>
        /// The report page name is the fixed text "Current_Test". It adds three uA limits with
        /// defaults 200 (hidden), 5 and 290.
        /// </summary>
        public virtual bool CurrentTest_Init()
        {
            MultiSenTest_VAR.TestStatus devStatus = ArrTestResult[TestItemNameDefine.enCurrentTest];

            devStatus.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enCurrentTest);
            devStatus.iResultCnts = 1;
            devStatus.ReportPageName = new string[devStatus.iResultCnts];
            devStatus.ReportPageName[0] = "Current_Test";
            devStatus.RowHeaderName = new string[devStatus.iResultCnts][];
            devStatus.DT_ReportArr = new DataTable[devStatus.iResultCnts];

            for (int i = 0; i < devStatus.iResultCnts; i++) { devStatus.DT_ReportArr[i] = new DataTable(); }

            devStatus.IsReportNull = Enumerable.Repeat<bool>(true, devStatus.iResultCnts).ToList<bool>();

            AddTestItemAttributes(ref devStatus.SPEC, INI_Name_CurrentTest.Operation____uA, 200, "{0}",
                                                       enSPECShowType.None, enSPECFormat.Int_HEX,
                                                       enSPECVisible.Hide, 99999, 20);
            AddTestItemAttributes(ref devStatus.SPEC, INI_Name_CurrentTest.Sense_ON____uA, 5, "{0}",
                                                       enSPECShowType.None, enSPECFormat.Int_HEX,
                                                       enSPECVisible.Visible, 99999, 1);
            AddTestItemAttributes(ref devStatus.SPEC, INI_Name_CurrentTest.Sense_Idle_uA, 290, "{0}",
                                                       enSPECShowType.None, enSPECFormat.Int_HEX,
                                                       enSPECVisible.Visible, 99999, 1);
            ArrTestResult[TestItemNameDefine.enCurrentTest] = devStatus;

            return true;
        }

        public virtual bool vbCurrent_Test(params object[] Parameters)
        {
            List<string> _reportContant = new List<string>();
            bool bPass = false;
            bool bSupport = false;

            MultiSenTest_VAR.TestStatus devStatus = ArrTestResult[TestItemNameDefine.enCurrentTest];
            devStatus.iFailCnts = 0;//initial

            // Holds five empty slots so that the missing-value path can set [0] and still show one
            // row.
            string[] MainResult = new string[5];
            int row = 1;

            if (_Report.ContainsKey(TestItemNameDefine.enCurrentTest))
                _reportContant = _Report[TestItemNameDefine.enCurrentTest];

            if (_reportContant.Count == 0)
            {
                bPass = false;
            }
            else
            {
                // Same rules as the SRAM parser: a non-empty report with no "NG" line passes, and
                // a "Not Support" line switches to a single "Not Support" row.
                bPass = !(_reportContant.FindAll(x => x.Contains("NG")).Count != 0);
            }

            bSupport = !(_reportContant.FindAll(x => x.Contains("Not Support")).Count != 0);
            if (bSupport)
            {
                int ichk = _reportContant.FindIndex(x => x.Contains("(Test Result)")) + 1;
                if (ichk > 0 && ichk < _reportContant.Count)
                {
                    // The value line is split on commas, and one row is made per field except the
                    // last. For example, "a,b,c" gives row = 2, with "Test 1" = "a" and "Test 2" =
                    // "b". A line with no comma gives row = 0 and no rows.
                    MainResult = _reportContant[ichk].Split(',');
                    row = MainResult.Length - 1;
                }
                else
                {
                    // With no value line, row stays 1, so one "Test 1" row is shown with an empty
                    // value.
                    MainResult[0] = "";
                    bPass = false;
                }
            }

            if (!bPass)
                devStatus.iFailCnts++;

            devStatus.RowHeaderName[0] = new string[row];
            devStatus.DT_ReportArr = new DataTable[1];
            devStatus.DT_ReportArr[0] = new DataTable();
            string colname = "Test Result";
            devStatus.DT_ReportArr[0].Columns.Add(colname, typeof(string));

            if (bSupport)
            {
                // Each field is trimmed before it is stored. IsReportNull[0] is set only when at
                // least one row is written.
                for (int col = 0; col < row; col++)
                {
                    var tmpRow = devStatus.DT_ReportArr[0].NewRow();
                    tmpRow[colname] = "0";
                    devStatus.DT_ReportArr[0].Rows.Add(tmpRow);
                    devStatus.RowHeaderName[0][col] = string.Format("Test {0}", col + 1);
                    devStatus.DT_ReportArr[0].Rows[col][0] = MainResult[col].Trim();
                    devStatus.IsReportNull[0] = false;
                }
            }
            else
            {
                var tmpRow = devStatus.DT_ReportArr[0].NewRow();
                tmpRow[colname] = "0";
                devStatus.DT_ReportArr[0].Rows.Add(tmpRow);
                devStatus.RowHeaderName[0][0] = "Current Test";
                devStatus.DT_ReportArr[0].Rows[0][0] = "Not Support";
                devStatus.IsReportNull[0] = false;
            }
            //***************************FT_Proc__ALLTest & FT_Proc__UnitTest******
            string sendMsg = string.Format("{0}:{1}", TestItemNameDefine.enCurrentTest, SelectedDev);
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.csWM_UI_LST_TabButton, (IntPtr)(100), sendMsg);

            // As with the SRAM parser, the grid is told FT_Proc__ALLTest whatever the action.
            vfTestDataGridShowResult(FunType.FT_Proc__ALLTest, TestItemNameDefine.enCurrentTest, new object[] { devStatus.iFailCnts, true, "" });
            ArrTestResult[TestItemNameDefine.enCurrentTest] = devStatus;

            return true;
        }

        #endregion


        #region """Fw Fixed Test"""

        /// <summary>
        /// Same dispatch as the power test. Init adds the Path spec, processing is blocked when
        /// auto-generation is enabled, and the edit-string check returns false.
        /// </summary>
        private bool FWFixed_API(params object[] Parameters)
        {
            FunType FuncType = (FunType)Parameters[0];
            switch (FuncType)
            {
                case FunType.FT_Init__ALL: return FWFixed_Init();
                case FunType.FT_Proc__ALLTest:
                case FunType.FT_Ret__Judge:

                    if (FuncType == FunType.FT_Proc__ALLTest)
                    {
                        if (m_AutoGen.m_setting.enable) return false;
                        StaticVar.LogWrite(ConsoleLogType.SPEC, "\r\n************Sensor Test - FW_Fixed************\r\n");
                    }
                    return FWFixed_Test(Parameters);
                case FunType.FT_UI_CHK_EditStringData:
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Builds one result page and adds a visible "Path" text entry with an empty default.
        /// </summary>
        public virtual bool FWFixed_Init()
        {
            MultiSenTest_VAR.TestStatus devStatus = ArrTestResult[TestItemNameDefine.enFWFixed];

            devStatus.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enFWFixed);
            devStatus.iResultCnts = 1;
            devStatus.ReportPageName = new string[devStatus.iResultCnts];
            devStatus.RowHeaderName = new string[devStatus.iResultCnts][];
            devStatus.DT_ReportArr = new DataTable[devStatus.iResultCnts];
            for (int i = 0; i < devStatus.iResultCnts; i++) { devStatus.DT_ReportArr[i] = new DataTable(); }

            AddTestItemAttributes(ref devStatus.SPEC, "Path", "",
                                                       "{0:S}", enSPECShowType.None, enSPECFormat.TEXT_Tab,
                                                       enSPECVisible.Visible, 0, 0);
            ArrTestResult[TestItemNameDefine.enFWFixed] = devStatus;

            return true;
        }

        internal virtual bool FWFixed_Test(params object[] Parameters)
        {
            FunType FuncType = (FunType)Parameters[0];
            string pagename = (Parameters.Length > 3 ? (string)Parameters[3] : "");

            MultiSenTest_VAR.TestStatus devStatus = ArrTestResult[TestItemNameDefine.enFWFixed];
            string sendMsg = string.Format("{0}:{1}", TestItemNameDefine.enFWFixed, m_iSelectedDev);
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.csWM_UI_LST_TabButton, (IntPtr)(0), sendMsg);

            // Finds the first report line containing the second ':'-separated part of the item's
            // description. The fail count is 1 when that line contains "NG" anywhere, otherwise 0.
            string strReport = _Report[TestItemNameDefine.enFWFixed].Find(x => x.Contains(TestItemNameDefine.enFWFixed.DescArr(':')[1]));
            if (!strReport.Contains("NG"))
                devStatus.iFailCnts = 0;
            else
                devStatus.iFailCnts = 1;

            // The firmware log is written for every action except judge.
            if (FuncType != FunType.FT_Ret__Judge)
                GenLog.SensorTest.FwFixed(LocalVariable.VarSenTest_Multi.handle, false, false);

            vfTestDataGridShowResult(FuncType, TestItemNameDefine.enFWFixed, new object[] { devStatus.iFailCnts, false, "" });
            ArrTestResult[TestItemNameDefine.enFWFixed] = devStatus;
            // Returns false on every path, pass or fail. Callers must read iFailCnts for the
            // result.
            return false;
        }

        #endregion


        #region "FW_Verify"
        /// <summary>
        /// Shows a firmware-verify result in the upgrade item's grid entry. It allocates a fresh
        /// single-page status, marks it as not empty and sets the fail count from result.is_pass.
        /// </summary>
        private void show_fw_verify_result(ref CommonFlow.SensorTest.fw_verify_result result, IntPtr data)
        {
            MultiSenTest_VAR.TestStatus devStatus = ArrTestResult[TestItemNameDefine.enUpgrade];
            devStatus.ReportPageName = new string[1];
            devStatus.RowHeaderName = new string[1][];
            devStatus.DT_ReportArr = new DataTable[1];
            devStatus.DT_ReportArr[0] = new DataTable();
            devStatus.IsReportNull = Enumerable.Repeat<bool>(false, 1).ToList<bool>();

            // Stores the reported firmware version and the first block_num CRC values in
            // DevInfo[1]. Take returns all CRCs when block_num exceeds their count.
            LocalVariable.VarUpgrade_Multi.DevInfo[1].FW_Ver = result.fw_ver.ToArray<byte>();
            LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes = result.crc.Take<uint>((int)result.block_num).ToList<uint>();
            devStatus.iFailCnts = result.is_pass ? 0 : 1;

            vfTestDataGridShowResult(FunType.FT_Proc__ALLTest, TestItemNameDefine.enUpgrade, new object[] { devStatus.iFailCnts, false, "" });
            ArrTestResult[TestItemNameDefine.enUpgrade] = devStatus;
            // Logs a banner and then PASS or NG, matching the fail count set above.
            StaticVar.LogWriteLine(ConsoleLogType.LOG, "************Sensor Test - FW Verify************");
            if (result.is_pass)
                StaticVar.LogWriteLine(ConsoleLogType.LOG, "Result: PASS");
            else
                StaticVar.LogWriteLine(ConsoleLogType.LOG, "Result: NG");
        }
        #endregion
    }
}
