using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using CommonExt;
using ThirdPartyTools;
using FuncMethodCmd.Tools;

namespace FuncMethodCmd
{
    /// <summary>
    /// Base of the sensor test tool: the device index it runs on and the tool helpers every test
    /// step uses.
    /// </summary>
    public class MyTest
    {
        protected int m_iSelectedDev = -1;
        protected DynamicTool MyTool = new DynamicTool();

        public int SelectedDev
        {
            get { return m_iSelectedDev; }
            set { m_iSelectedDev = value; }
        }
    }

    /// <summary>
    /// The members of SensorTestTool that its other parts, the V3/V6 subclasses and the studio use
    /// and that no part holds.
    /// </summary>
    public partial class SensorTestTool
    {
        /// <summary>
        /// One status per test item (specs, reports, fail counts), rebuilt by ResetAllTestContains.
        /// </summary>
        public Dictionary<TestItemNameDefine, MultiSenTest_VAR.TestStatus> ArrTestResult = new Dictionary<TestItemNameDefine, MultiSenTest_VAR.TestStatus>();
        /// <summary>
        /// Lines of a loaded report, per test item section, and the header/summary lines around them.
        /// </summary>
        public Dictionary<TestItemNameDefine, List<string>> _Report = new Dictionary<TestItemNameDefine, List<string>>();
        public List<string> _ReportInfo = new List<string>();
        public bool isFPC = false;
        /// <summary>
        /// [section] key = value settings of the profile's main part.
        /// </summary>
        public List<MultiSenTest_VAR.MainSetting> lsMainSetting = new List<MultiSenTest_VAR.MainSetting>();
        public SensorTest_AutoGen m_AutoGen;
        protected SensorTestTool_MPResult_Proc m_MPResult;
        /// <summary>
        /// Raw frames read in this run, per CDC type, so tests sharing a type read it once.
        /// </summary>
        protected Dictionary<object, double[][,]> RawDataCollections = new Dictionary<object, double[][,]>();
        protected int BlinkTimer = 300;
        /// <summary>
        /// The native sensor test runs the items unless the NoReportCommonFlow folder exists, as
        /// for the report flow.
        /// </summary>
        protected bool use_commonflow = true;

        public SensorTestTool(int inIndex, ref GBV.GlobeClass _GBV)
        {
            m_iSelectedDev = inIndex;
            m_GBV_globe = _GBV;
            LocalVariable = _GBV.m_Flow.LocalVariable;
            Judgement = new SensorTest_Judgement(inIndex, ref LocalVariable);
            m_AutoGen = new SensorTest_AutoGen(this);
            m_MPResult = new SensorTestTool_MPResult_Proc(ref _GBV);
            if (Directory.Exists("NoReportCommonFlow"))
                use_commonflow = false;
        }

        #region Main setting / spec values
        public string GetMainSetValue(string Section, object Key)
        {
            string strKey = Key.ToString();
            int idx = lsMainSetting.FindIndex(x => x.strName == Section && x.strKey == strKey);
            if (idx < 0)
                return "";
            MultiSenTest_VAR.MainSetting setting = lsMainSetting[idx];
            return setting.strValue ?? setting.strDefault ?? "";
        }

        public void SetMainSetValue(string Section, object Key, object Value)
        {
            string strKey = Key.ToString();
            string strValue = Value == null ? "" : Value.ToString();
            int idx = lsMainSetting.FindIndex(x => x.strName == Section && x.strKey == strKey);
            if (idx < 0)
            {
                lsMainSetting.Add(new MultiSenTest_VAR.MainSetting(Section, strKey, strValue, strValue));
                return;
            }
            MultiSenTest_VAR.MainSetting setting = lsMainSetting[idx];
            setting.strValue = strValue;
            lsMainSetting[idx] = setting;
        }

        /// <summary>
        /// Value of the spec named strName: its check state for bool, else its edited value, its
        /// combo selection or its default. False when the spec is not there.
        /// </summary>
        public bool GetSpecData<T>(List<MultiSenTest_VAR._SPEC_> ListSpec, string strName, out T Value)
        {
            Value = default(T);
            int idx = ListSpec.FindIndex(x => x.Name == strName);
            if (idx < 0)
                return false;
            MultiSenTest_VAR._SPEC_ spec = ListSpec[idx];
            object raw = null;
            if (spec.dtValue != null && spec.dtValue.Rows.Count > 0 && spec.dtValue.Columns.Count > 0)
                raw = spec.dtValue.Rows[0][0];
            else if (!string.IsNullOrEmpty(spec.ComboBoxSelect))
                raw = spec.ComboBoxSelect;
            else if (!string.IsNullOrEmpty(spec.Default_Value))
                raw = spec.Default_Value;
            if (typeof(T) == typeof(bool) && (raw == null || raw is DBNull))
            {
                Value = (T)(object)spec.bTestEn;
                return true;
            }
            if (raw == null || raw is DBNull)
                return false;
            try
            {
                Type type = typeof(T);
                string text = raw.ToString().Trim();
                if (type.IsEnum)
                    Value = (T)Enum.Parse(type, text);
                else if (type == typeof(int) && text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                    Value = (T)(object)Convert.ToInt32(text, 16);
                else
                    Value = (T)Convert.ChangeType(text, type);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes a spec's value in the form GetSpecData reads it back.
        /// </summary>
        public bool SetSpecData(ref List<MultiSenTest_VAR._SPEC_> ListSpec, string strName, object Value)
        {
            int idx = ListSpec.FindIndex(x => x.Name == strName);
            if (idx < 0)
                return false;
            MultiSenTest_VAR._SPEC_ spec = ListSpec[idx];
            if (Value is bool && spec.dtValue == null)
                spec.bTestEn = (bool)Value;
            else
            {
                if (spec.dtValue == null)
                {
                    spec.dtValue = new DataTable();
                    spec.dtValue.Columns.Add("Value", typeof(string));
                }
                if (spec.dtValue.Rows.Count == 0)
                    spec.dtValue.Rows.Add(spec.dtValue.NewRow());
                spec.dtValue.Rows[0][0] = Value;
            }
            ListSpec[idx] = spec;
            return true;
        }

        /// <summary>
        /// Adds a drawing setting (key, default, choices, range) to the line-test pattern spec
        /// named itemDesp.
        /// </summary>
        public void AddLineTestItemAttributes(ref List<MultiSenTest_VAR._SPEC_> ListSpec, string itemDesp, string strName, object DefaultValue, string DisplayType, enSPECShowType ShowType, enSPECFormat Format, enSPECVisible Visible, double Max = 0, double Min = 0)
        {
            int idx = ListSpec.FindIndex(x => x.Name == itemDesp);
            if (idx < 0)
                return;
            MultiSenTest_VAR._SPEC_ spec = ListSpec[idx];
            if (spec.lsDrawingSpec == null)
                spec.lsDrawingSpec = new List<MultiSenTest_VAR.LineTestSetting>();
            spec.lsDrawingSpec.Add(new MultiSenTest_VAR.LineTestSetting()
            {
                Name = strName,
                strDefaultValue = DefaultValue == null ? "" : DefaultValue.ToString(),
                strDisplayType = DisplayType,
                Spec_Up = Max,
                Spec_Low = Min,
                ShowType = ShowType,
                ValueFormat = Format,
                Visible = Visible,
            });
            ListSpec[idx] = spec;
        }

        public void AddLineTestItemAttributes(ref List<MultiSenTest_VAR._SPEC_> ListSpec, string itemDesp, string strName, object DefaultValue, enSPECShowType ShowType, enSPECFormat Format, enSPECVisible Visible, double Max = 0, double Min = 0)
        {
            AddLineTestItemAttributes(ref ListSpec, itemDesp, strName, DefaultValue, "", ShowType, Format, Visible, Max, Min);
        }
        #endregion

        #region Result display
        /// <summary>
        /// Reports an item's result to the main form's test grid and the log. Args are the fail
        /// count, whether to show it, and the fixture number; they may come as one object[].
        /// </summary>
        public void vfTestDataGridShowResult(FunType act, TestItemNameDefine TestItem, params object[] args)
        {
            if (args.Length == 1 && args[0] is object[])
                args = (object[])args[0];
            int iFailCnts = args.Length > 0 ? Convert.ToInt32(args[0]) : 0;
            bool bShow = args.Length > 1 ? Convert.ToBoolean(args[1]) : true;
            string strFixture = args.Length > 2 && args[2] != null ? args[2].ToString() : "";
            if (!bShow)
                return;
            MultiSenTest_VAR.TestResult result = iFailCnts > 0 ? MultiSenTest_VAR.TestResult.FAIL : MultiSenTest_VAR.TestResult.PASS;
            int iSequence = ArrTestResult.ContainsKey(TestItem) ? ArrTestResult[TestItem].iTestSequence : -1;
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MAIN_TEST_STATUS, (IntPtr)m_iSelectedDev, string.Format("{0},{1}", iSequence, result));
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_TSET_RESULT_CHANGE, (IntPtr)100, (IntPtr)m_iSelectedDev);
            StaticVar.LogWriteLine(ConsoleLogType.Result, "{0}{1}: {2}", Judgement.ReturnTestName(TestItem), string.IsNullOrEmpty(strFixture) ? "" : "(" + strFixture + ")", result);
        }
        #endregion

        #region Raw data
        /// <summary>
        /// Node-by-node average of the frames, as the native tests take it: index x + y * X, rows
        /// past Y (keys) after the AA nodes.
        /// </summary>
        protected int[] ReturnAverageFrame(int X, int Y, double[][,] Frames)
        {
            if (Frames == null || Frames.Length == 0 || Frames[0] == null)
                return null;
            int iX = Frames[0].GetLength(0);
            int iY = Frames[0].GetLength(1);
            int[] average = new int[iX * iY];
            for (int y = 0; y < iY; y++)
            {
                for (int x = 0; x < iX; x++)
                {
                    double sum = 0;
                    foreach (double[,] frame in Frames)
                        sum += frame[x, y];
                    average[x + y * iX] = (int)Math.Round(sum / Frames.Length);
                }
            }
            return average;
        }

        /// <summary>
        /// Reads an item's data back from the loaded report (replay log): each page of the item's
        /// section becomes a [X, Y] table. Uniformity and micro-open return the pages by sector
        /// name; other items return their first page.
        /// </summary>
        protected object ProcessingRawData_Calculate_ReplayLog(object Spec_Ens, TestItemNameDefine TestItem)
        {
            Dictionary<string, List<double[]>> pages = new Dictionary<string, List<double[]>>();
            List<string> lsLines;
            string page = "";
            if (_Report.TryGetValue(TestItem, out lsLines))
            {
                foreach (string line in lsLines)
                {
                    string[] cells = line.Split(',').Select(x => x.Trim().Replace("*", "")).ToArray();
                    if (cells.Length == 0 || cells[0].StartsWith("["))
                        continue;
                    double dummy;
                    List<double> values = new List<double>();
                    for (int i = 1; i < cells.Length; i++)
                    {
                        if (double.TryParse(cells[i], out dummy))
                            values.Add(dummy);
                    }
                    if (values.Count == 0)
                    {
                        if (!string.IsNullOrEmpty(cells[0]))
                            page = cells[0];
                        continue;
                    }
                    if (!pages.ContainsKey(page))
                        pages.Add(page, new List<double[]>());
                    pages[page].Add(values.ToArray());
                }
            }
            Func<List<double[]>, double[,]> toTable = rows =>
            {
                int iX = rows.Max(r => r.Length);
                double[,] table = new double[iX, rows.Count];
                for (int y = 0; y < rows.Count; y++)
                    for (int x = 0; x < rows[y].Length; x++)
                        table[x, y] = rows[y][x];
                return table;
            };
            if (TestItem == TestItemNameDefine.enUniformityTest)
            {
                Dictionary<Uniformity_SectorName, double[,]> result = new Dictionary<Uniformity_SectorName, double[,]>();
                Dictionary<Uniformity_SectorName, bool> ens = Spec_Ens as Dictionary<Uniformity_SectorName, bool>;
                foreach (Uniformity_SectorName sector in EnumTool.EnumToList<Uniformity_SectorName>())
                {
                    if (ens != null && (!ens.ContainsKey(sector) || !ens[sector]))
                        continue;
                    string key = pages.Keys.FirstOrDefault(x => x.IndexOf(sector.ToString().Replace("Uniformity_", ""), StringComparison.OrdinalIgnoreCase) >= 0);
                    if (key != null && !result.ContainsKey(sector))
                        result.Add(sector, toTable(pages[key]));
                }
                return result;
            }
            if (TestItem == TestItemNameDefine.enMicroOpenTest)
            {
                Dictionary<MicroOpen_TestItems, double[,]> result = new Dictionary<MicroOpen_TestItems, double[,]>();
                foreach (MicroOpen_TestItems item in EnumTool.EnumToList<MicroOpen_TestItems>())
                {
                    string key = pages.Keys.FirstOrDefault(x => x.IndexOf(item.ToString(), StringComparison.OrdinalIgnoreCase) >= 0);
                    if (key != null && !result.ContainsKey(item))
                        result.Add(item, toTable(pages[key]));
                }
                return result;
            }
            return pages.Count == 0 ? null : toTable(pages.Values.First());
        }
        #endregion

        #region Uniformity
        /// <summary>
        /// Builds the report table of each uniformity page: a node grid (win1 and TX diff one row
        /// fewer, win2 one row and column fewer, RX diff one column fewer), one row for keys; and
        /// the Frame_Cnt frame tables the capture fills (Data_ReportInit).
        /// </summary>
        protected bool UniformityTest_ReportInit(FunType act, int Frame_Cnt, ref MultiSenTest_VAR.TestStatus NowTestitem)
        {
            int X = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            int Y = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            int iKeys = LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts;
            if (NowTestitem.DT_ReportArr == null)
                return false;
            foreach (Uniformity_TestItems item in EnumTool.EnumToList<Uniformity_TestItems>())
            {
                int idx = (int)item;
                if (idx >= NowTestitem.DT_ReportArr.Length)
                    continue;
                int iCols = X, iRows = Y;
                switch (item)
                {
                    case Uniformity_TestItems.Win1:
                    case Uniformity_TestItems.TX_Diff:
                        iRows = Y - 1;
                        break;
                    case Uniformity_TestItems.Win2:
                        iCols = X - 1;
                        iRows = Y - 1;
                        break;
                    case Uniformity_TestItems.RX_Diff:
                        iCols = X - 1;
                        break;
                    case Uniformity_TestItems.KeyMax:
                    case Uniformity_TestItems.KeyMin:
                        iCols = iKeys;
                        iRows = 1;
                        break;
                    case Uniformity_TestItems.MaxMinusMin:
                        iCols = 1;
                        iRows = 1;
                        break;
                }
                DataTable table = new DataTable();
                for (int c = 0; c < Math.Max(iCols, 0); c++)
                    table.Columns.Add(string.Format("X_{0}", c + 1), typeof(string));
                string[] rowHeader = new string[Math.Max(iRows, 0)];
                for (int r = 0; r < rowHeader.Length; r++)
                {
                    DataRow row = table.NewRow();
                    for (int c = 0; c < table.Columns.Count; c++)
                        row[c] = "";
                    table.Rows.Add(row);
                    rowHeader[r] = (item == Uniformity_TestItems.KeyMax || item == Uniformity_TestItems.KeyMin) ? "Key" : string.Format("Y_{0}", r + 1);
                }
                NowTestitem.DT_ReportArr[idx] = table;
                if (NowTestitem.RowHeaderName != null && idx < NowTestitem.RowHeaderName.Length)
                    NowTestitem.RowHeaderName[idx] = rowHeader;
            }
            return Data_ReportInit(act, new List<Report_RawDataFormat>(), Frame_Cnt, ref NowTestitem);
        }

        /// <summary>
        /// Judges each enabled uniformity sector into its report pages, stepping the progress.
        /// </summary>
        protected void JudgeUniformity(FunType act, Dictionary<Uniformity_SectorName, bool> Spec_Ens, ref MultiSenTest_VAR.TestStatus NowTestitem, int ThreadProgCnt, string ProgressName)
        {
            if (act == FunType.Para_GetGolden)
                return;
            bool bShowDetail = false;
            GetSpecData(NowTestitem.SPEC, "Detail_Log", out bShowDetail);
            object strError = "";
            foreach (KeyValuePair<Uniformity_SectorName, bool> sector in Spec_Ens)
            {
                if (!sector.Value)
                    continue;
                switch (sector.Key)
                {
                    case Uniformity_SectorName.RawData:
                        Judgement.JudgeUniformity_Test(null, Uniformity_TestItems.RawdataMax, ref NowTestitem, bShowDetail, ref strError, m_AutoGen.m_setting.enable);
                        Judgement.JudgeUniformity_Test(null, Uniformity_TestItems.RawdataMin, ref NowTestitem, bShowDetail, ref strError, m_AutoGen.m_setting.enable);
                        break;
                    case Uniformity_SectorName.Uniformity_RawData_MinMax:
                        Judgement.JudgeUniformity_Test(null, Uniformity_TestItems.MaxMinusMin, ref NowTestitem, bShowDetail, ref strError, m_AutoGen.m_setting.enable);
                        break;
                    case Uniformity_SectorName.Uniformity_Win1:
                        Judgement.JudgeUniformity_Test(null, Uniformity_TestItems.Win1, ref NowTestitem, bShowDetail, ref strError, m_AutoGen.m_setting.enable);
                        break;
                    case Uniformity_SectorName.Uniformity_Win2:
                        Judgement.JudgeUniformity_Test(null, Uniformity_TestItems.Win2, ref NowTestitem, bShowDetail, ref strError, m_AutoGen.m_setting.enable);
                        break;
                    case Uniformity_SectorName.KeyRawData:
                        Judgement.JudgeUniformity_Test(null, Uniformity_TestItems.KeyMax, ref NowTestitem, bShowDetail, ref strError, m_AutoGen.m_setting.enable);
                        Judgement.JudgeUniformity_Test(null, Uniformity_TestItems.KeyMin, ref NowTestitem, bShowDetail, ref strError, m_AutoGen.m_setting.enable);
                        break;
                    case Uniformity_SectorName.PanelDiff_Tx:
                        Judgement.JudgeUniformityTXRX_Diff(null, Uniformity_TestItems.TX_Diff, ref NowTestitem);
                        break;
                    case Uniformity_SectorName.PanelDiff_Rx:
                        Judgement.JudgeUniformityTXRX_Diff(null, Uniformity_TestItems.RX_Diff, ref NowTestitem);
                        break;
                }
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.THREAD_STEP_INFO, (IntPtr)(ThreadProgCnt++), ProgressName);
            }
        }
        #endregion

        #region Run steps
        /// <summary>
        /// The device must be on the interface the profile names ([IC_Verify] Interface).
        /// </summary>
        protected bool Test_DevInterface(ref bool bIsDevErr, ref string strErrCode)
        {
            if (StaticVar.iNowDeviceCnts == 0 || m_iSelectedDev < 0 || m_iSelectedDev >= StaticVar.lsMain_USBDevInfo.Length)
            {
                bIsDevErr = true;
                strErrCode += ErrorMessage.ErrMsg.SensorTest.DeviceNotFound.Desc() + "\r\n";
                return false;
            }
            string strProfile = StaticVar.strInterface;
            if (string.IsNullOrEmpty(strProfile) || strProfile == DEV_INTERFACE_TYPE.DEF.ToString())
                return true;
            DEV_INTERFACE_TYPE devType = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType;
            DEV_INTERFACE_TYPE profileType;
            if (Enum.TryParse(strProfile, out profileType))
                return profileType.Desc() == devType.Desc();
            return string.Equals(strProfile, devType.Desc(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Between items at the FPC station the operator is told to check the fixture.
        /// </summary>
        protected void Check_Fixture_Each_Test()
        {
            if (LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.FPC || LocalVariable.VarSenTest_Multi.lsFPC_Warning == null || LocalVariable.VarSenTest_Multi.lsFPC_Warning.Count < 3)
                return;
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MAIN_ERROR_CODE_MSG, "Tip", LocalVariable.VarSenTest_Multi.lsFPC_Warning[2]);
            MyTool.Delay_ms(LocalVariable.VarSenTest_Multi.BlinkTimer);
        }

        /// <summary>
        /// The LCM fixture passes when the panel answers through it; the result goes to the log.
        /// </summary>
        protected bool Check_LCM_Fixture(IntPtr genlog)
        {
            byte[] protocol;
            bool bPass = m_GBV_globe.m_Method_CMD.Get_ProtocolVersion(out protocol) && protocol.Any(x => x != 0);
            GenLog.SensorTest.Check_Fixture_Result(genlog, bPass);
            return bPass;
        }

        /// <summary>
        /// Each item is enabled by "Enable" in its section of the profile.
        /// </summary>
        protected void INI_LoadTestEnable()
        {
            INI_Tool ini = new INI_Tool(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            foreach (TestItemNameDefine item in new List<TestItemNameDefine>(ArrTestResult.Keys))
            {
                MultiSenTest_VAR.TestStatus status = ArrTestResult[item];
                status.bEnable = ini.IniReadBool(status.strTestItemName, "Enable", false);
                ArrTestResult[item] = status;
            }
        }

        /// <summary>
        /// With a report loaded, the items it holds are the enabled ones.
        /// </summary>
        protected void CSV_LoadTestEnable()
        {
            foreach (TestItemNameDefine item in new List<TestItemNameDefine>(ArrTestResult.Keys))
            {
                MultiSenTest_VAR.TestStatus status = ArrTestResult[item];
                status.bEnable = _Report.ContainsKey(item);
                ArrTestResult[item] = status;
            }
        }

        /// <summary>
        /// Writes a profile of the main settings and of every item (disabled) with its spec
        /// defaults, at the profile path or at the default spec path.
        /// </summary>
        protected void GenerateDefaultProfile()
        {
            string strPath = LocalVariable.VarSenTest_Multi.strProfileAbsolutePath;
            if (string.IsNullOrEmpty(strPath))
                strPath = ITS_Directory.SensorTestDefaultSpec;
            string strDir = Path.GetDirectoryName(strPath);
            if (!string.IsNullOrEmpty(strDir) && !Directory.Exists(strDir))
                Directory.CreateDirectory(strDir);
            INI_Tool ini = new INI_Tool(strPath);
            foreach (MultiSenTest_VAR.MainSetting setting in lsMainSetting)
                ini.IniWriteValue(setting.strName, setting.strKey, setting.strValue ?? setting.strDefault ?? "");
            foreach (KeyValuePair<TestItemNameDefine, MultiSenTest_VAR.TestStatus> pair in ArrTestResult)
            {
                if (pair.Value.SPEC == null || pair.Value.SPEC.Count == 0)
                    continue;
                ini.IniWriteValue(pair.Value.strTestItemName, "Enable", "False");
                foreach (MultiSenTest_VAR._SPEC_ spec in pair.Value.SPEC)
                {
                    string strValue = spec.Default_Value;
                    if (strValue == null && spec.dtValue != null && spec.dtValue.Rows.Count > 0)
                        strValue = spec.dtValue.Rows[0][0].ToString();
                    if (strValue == null)
                        strValue = spec.bTestEn.ToString();
                    ini.IniWriteValue(pair.Value.strTestItemName, spec.Name, strValue);
                }
            }
            LocalVariable.VarSenTest_Multi.strProfileAbsolutePath = strPath;
        }

        /// <summary>
        /// Builds the report path and, unless no report is wanted, writes the native test log there.
        /// </summary>
        protected void vbWriteTestReport(FunType Act, bool bNoReport, ref string LogPath)
        {
            LogPath = ConvertReportPath();
            if (bNoReport || LocalVariable.VarSenTest_Multi.handle == IntPtr.Zero)
                return;
            // The report gives the run's verdict: the items that failed, stopped or were not
            // judged (fail count not 0) are handed to the log as its error message.
            if (LocalVariable.VarSenTest_Multi.iTotalFailCounts != 0)
            {
                string strLogMsg = GenLog.format_str_helper(GenLog.SensorTest.INFO_TAG.INFO_ERROR_MSG, "{0} FAIL",
                    string.Join(" ", ArrTestResult.Values.Where(x => x.bEnable && x.iFailCnts != 0).Select(x => x.strTestItemName)));
                GenLog.SensorTest.UpdateLogInfo(LocalVariable.VarSenTest_Multi.handle, strLogMsg, strLogMsg.Length);
            }
            GenLog.SensorTest.WriteReport(LocalVariable.VarSenTest_Multi.handle, LogPath);
        }

        /// <summary>
        /// Worker of the native sensor test: the callbacks of this tool are handed to the native
        /// test, which loads the profile and runs the enabled items.
        /// </summary>
        private void sensortest_start(object sender, DoWorkEventArgs e)
        {
            int iDev = m_iSelectedDev;
            CommonFlow.SensorTest.ilitek_st_callback cb = new CommonFlow.SensorTest.ilitek_st_callback();
            cb.get_edid = get_edid;
            cb.test_progress = test_progress;
            cb.fw_update = m_GBV_globe.m_Flow.fw_update;
            cb.gpio_test = gpio_test;
            cb.draw_test = draw_test;
            cb.open_fpc_test = open_fpc_test;
            cb.charge_curve_test = charge_curve_test;
            cb.current_test = current_test;
            cb.pre_ic_verify = pre_ic_verify;
            cb.write_log_notify = write_log_notify;
            cb.show_fw_verify_result = show_fw_verify_result;
            cb.show_ic_verify_result = show_ic_verify_result;
            cb.show_short_test_result = show_short_test_result;
            cb.show_open_test_result = show_open_test_result;
            cb.show_mopen_test_result = show_mopen_test_result;
            cb.show_uniformity_test_result = show_uniformity_test_result;
            cb.show_p2p_test_result = show_p2p_test_result;
            cb.show_power_test_result = show_power_test_result;
            cb.show_sram_test_result = show_sram_test_result;
            cb.show_fw_fixed_result = show_fw_fixed_result;
            // Kept in the static table so the delegates live as long as the native test.
            CommonFlow.SensorTest.st_cb[iDev] = cb;

            LocalVariable.VarSenTest_Multi.dtStartTime = DateTime.Now;
            IntPtr handle = CommonFlow.SensorTest.ilitek_sensortest_init(LocalVariable.tpdev.dev, false, ref CommonFlow.SensorTest.st_cb[iDev], ref CommonFlow.CDC.cdc_cb[iDev], ref CommonFlow.Update.update_cb[iDev], IntPtr.Zero);
            if (handle == IntPtr.Zero)
            {
                LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
                LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode += "Sensor test init failed\r\n";
                return;
            }
            try
            {
                CommonFlow.SensorTest.ilitek_sensortest_setting(handle, ref CommonFlow.SensorTest.setting[iDev]);
                if (CommonFlow.SensorTest.ilitek_sensortest_load_profile(handle, LocalVariable.VarSenTest_Multi.strProfileAbsolutePath) < 0)
                {
                    LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
                    LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode += "Profile format Error!\r\n";
                    return;
                }
                if (CommonFlow.SensorTest.ilitek_sensortest_start(handle) < 0)
                    LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
                BackgroundWorker worker = sender as BackgroundWorker;
                if (worker != null && worker.CancellationPending)
                    e.Cancel = true;
            }
            finally
            {
                LocalVariable.VarSenTest_Multi.dtEndTime = DateTime.Now;
                CommonFlow.SensorTest.ilitek_sensortest_exit(handle);
            }
        }
        #endregion

        /// <summary>
        /// Reads inFrameCount mutual frames of the CDC type named by inCDC_Type; V3 and V6 read them
        /// with their own commands.
        /// </summary>
        public virtual bool GetRAW_Data(object inCDC_Type, int inFrameCount, ref MultiSenTest_VAR.TestStatus NowTestitem, out double[][,] OutCollectionAllData)
        {
            OutCollectionAllData = new double[0][,];
            return false;
        }

        #region P2P
        /// <summary>
        /// Initial sets up the P2P report page; the test actions run P2PTest_Test, which the V6
        /// tool holds (P2P is registered only above protocol AP_602).
        /// </summary>
        public bool P2PTest_API(params object[] Parameters)
        {
            bool bResult = true;
            FunType _Act = (FunType)Parameters[0];
            switch (_Act)
            {
                case FunType.Initial:
                    bResult &= P2PTest_Init();
                    break;
                case FunType.Real_Test:
                case FunType.ReTest:
                case FunType.ReplayLog:
                    if (_Act == FunType.Real_Test) StaticVar.LogWrite(ConsoleLogType.Test, "\r\n************Sensor Test - P2P_Test************\r\n");
                    bResult &= P2PTest_Test(Parameters);
                    break;
            }
            return bResult;
        }

        private bool P2PTest_Init()
        {
            MultiSenTest_VAR.TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.enP2PTest];
            NowTestitem.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enP2PTest);
            NowTestitem.iResultCnts = 1;
            NowTestitem.ReportPageName = new string[] { TestItemNameDefine.enP2PTest.ToString() };
            NowTestitem.RowHeaderName = new string[NowTestitem.iResultCnts][];
            NowTestitem.DT_ReportArr = new DataTable[] { new DataTable() };
            NowTestitem.IsReportNull = Enumerable.Repeat(true, NowTestitem.iResultCnts).ToList();
            ArrTestResult[TestItemNameDefine.enP2PTest] = NowTestitem;
            return true;
        }

        public virtual bool P2PTest_Test(params object[] Parameters)
        {
            return false;
        }
        #endregion

        #region LineTest
        /// <summary>
        /// Parameters[2] holds the paint patterns chosen for the line test.
        /// </summary>
        public bool LineTest_API(params object[] Parameters)
        {
            FunType _Act = (FunType)Parameters[0];
            List<enPaintTestPattern> lsPattern = (Parameters.Length > 2 && Parameters[2] is List<enPaintTestPattern>) ? (List<enPaintTestPattern>)Parameters[2] : new List<enPaintTestPattern>();
            if (_Act == FunType.Initial)
                return vbLineTest_Init(lsPattern);
            // The set-up pass over the test flow (Cmd_Return_ASetting_Line) runs no test and reads
            // no report, as for the other items.
            if (_Act == FunType.Cmd_Return_ASetting_Line)
                return true;
            return vbLineTest_Test(_Act, lsPattern);
        }
        #endregion
    }
}
