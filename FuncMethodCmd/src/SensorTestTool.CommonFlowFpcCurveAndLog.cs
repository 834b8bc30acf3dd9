using System.IO;
using System.Windows.Forms;
using CommonExt;
using System.Runtime.InteropServices;
using System.Text;
using static FuncMethodCmd.GenLog;
using FuncMethodCmd.Tools;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System;
using ThirdPartyTools;
using static FuncMethodCmd.CommonFlow;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;

namespace FuncMethodCmd
{
    public partial class SensorTestTool
    {
        #region GenLog的應用function

        private int open_fpc_test(IntPtr genlog, IntPtr data)
        {
            m_GBV_globe.m_Flow.g_OpenReadMonitor();//loading func pointor

            /*↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓ test code area ↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓*/
            m_GBV_globe.m_Flow.commonflow_get_info(LocalVariable.tpdev.dev, ref CommonFlow.info[m_iSelectedDev]);
            LocalVariable.Var_Multi.DevPanelInfo.iAA_X = CommonFlow.info[m_iSelectedDev].tp.x_ch; //除pin
            LocalVariable.Var_Multi.DevPanelInfo.iAA_Y = CommonFlow.info[m_iSelectedDev].tp.y_ch;
            if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.Bridge_USB)
            {
                m_GBV_globe.m_Flow.SetBridge_INT_Status_API(GPIO_PIN_TYPE.ON);
            }
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle,
                                                                    enWM_MSG.WM_MSG_MULTIDEV_MSGBOX,
                                                                    "Tip", LocalVariable.VarSenTest_Multi.lsFPC_Warning[1]);

            var TestResult = ArrTestResult[TestItemNameDefine.enOpenTest];
            // -1 marks the test as started but not finished; it is set to 0 just before the
            // channel loop.
            TestResult.iFailCnts = -1;

            var dicSpec = new Dictionary<INI_Name_OpenTest, int>();
            int iSpecCnts = 0;
            // One spec count per open-test INI key; the two single-channel counts give the number
            // of report pages.
            foreach (INI_Name_OpenTest enOpenTest in ThirdPartyTools.EnumTool.EnumToList<INI_Name_OpenTest>())
            {
                iSpecCnts = 0;
                GetSpecData(TestResult.SPEC, enOpenTest.ToString(), out iSpecCnts);
                dicSpec.Add(enOpenTest, iSpecCnts);
            }

            double dTimeOut = m_GBV_globe._CDCTool_.ReadResDumpTime();
            // One report page and DataTable per channel step; e.g. 3 X and 2 Y entries give 5
            // pages.
            TestResult.iResultCnts = dicSpec[INI_Name_OpenTest.Channel_Short_SingleX]+dicSpec[INI_Name_OpenTest.Channel_Short_SingleY];
            TestResult.ReportPageName = new string[TestResult.iResultCnts];
            TestResult.RowHeaderName = new string[TestResult.iResultCnts][];
            TestResult.IsReportNull = Enumerable.Repeat<bool>(true, TestResult.iResultCnts).ToList();
            TestResult.DT_ReportArr = new DataTable[TestResult.iResultCnts];
            for (int i = 0; i < TestResult.iResultCnts; i++)
            {
                TestResult.DT_ReportArr[i] = new DataTable();
            }

            TestResult.iFailCnts = 0;
            TestResult.strErrCode = "";
            bool IsFirstRun = true;
            enShortChannel NowType = default(enShortChannel);
            for (int ch = 0, iSameTypeCnts = 0; ch < TestResult.iResultCnts; ch++)
            {
                // With both counts set, the first SingleX steps are X and the rest Y; e.g. X=3,
                // Y=2 gives X,X,X,Y,Y.
                if (dicSpec[INI_Name_OpenTest.Channel_Short_SingleX] != 0 && dicSpec[INI_Name_OpenTest.Channel_Short_SingleY] != 0)
                {
                    LocalVariable.ShortChannelType = (ch < dicSpec[INI_Name_OpenTest.Channel_Short_SingleX]) ? enShortChannel.ShortChannelX : enShortChannel.ShortChannelY;
                }
                else if (dicSpec[INI_Name_OpenTest.Channel_Short_SingleX] == 0 && dicSpec[INI_Name_OpenTest.Channel_Short_SingleY] != 0)
                {
                    LocalVariable.ShortChannelType = enShortChannel.ShortChannelY;
                }
                else if (dicSpec[INI_Name_OpenTest.Channel_Short_SingleY] == 0 && dicSpec[INI_Name_OpenTest.Channel_Short_SingleX] != 0)
                {
                    LocalVariable.ShortChannelType = enShortChannel.ShortChannelX;
                }
                else
                {
                    // Reaching this branch needs both counts to be 0, but then iResultCnts is 0
                    // and the loop body never runs.
                    LocalVariable.ShortChannelType = enShortChannel.Short;//只是為了簡化FW protocal 才將這個case開放掉
                }
                // Counts steps in a row of the same type, starting from 1 on a type change; the
                // first step compares against default(enShortChannel).
                iSameTypeCnts = (LocalVariable.ShortChannelType == NowType) ? ++iSameTypeCnts : 1;

                // The first step uses the warning already shown before the loop; each later step
                // shows the next warning before it runs.
                if (IsFirstRun == false)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle,
                                                                            enWM_MSG.WM_MSG_MULTIDEV_MSGBOX, "Tip",
                                                                            LocalVariable.VarSenTest_Multi.lsFPC_Warning[2]);
                }
                FPC_OpenTest_ReportFormatInit(LocalVariable.ShortChannelType, ch, iSameTypeCnts, ref TestResult);

                if (FPC_TestOpen(ch, iSameTypeCnts, dTimeOut, dicSpec, ref TestResult) != true)
                {
                    // Counts failed steps, not failed channels within a step; any count above 0
                    // fails the whole test.
                    TestResult.iFailCnts++;//數值每過一次才+1
                }
                NowType = LocalVariable.ShortChannelType;//用來判別這次與上次的type是否一致,若一致則解開MsgBox
                IsFirstRun = false;
                TestResult.IsReportNull[ch] = false;
            }
            int iPass = (TestResult.iFailCnts > 0) ? 0 : 1;

            #region [Gen LOG]
            bool Result = (iPass == 1);

            string LogMsg = GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_OPEN_TEST, "{0}\n\n\n", TestResult.strErrCode);
            //Channel
            string strVolume = "";
            for (int ch = 0; ch < TestResult.iResultCnts; ch++)
            {
                LogMsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_OPEN_TEST, "      {0,-14},", TestResult.ReportPageName[ch]);
                // Each page's column names form the header line and row 0 holds the values, so
                // each page is expected to have at least one row.
                for (int nRow = 0; nRow < TestResult.DT_ReportArr[ch].Columns.Count; nRow++)
                {
                    strVolume = string.Format("({0})", TestResult.DT_ReportArr[ch].Columns[nRow].ToString());
                    LogMsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_OPEN_TEST, "{0,-7},", strVolume);
                }
                LogMsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_OPEN_TEST, "\n");
                LogMsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_OPEN_TEST, "      {0,-14},", TestResult.RowHeaderName[ch][0]);
                for (int nRow = 0; nRow < TestResult.DT_ReportArr[ch].Columns.Count; nRow++)
                {
                    LogMsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_OPEN_TEST, "{0,-7},", TestResult.DT_ReportArr[ch].Rows[0][nRow].ToString());
                }
                LogMsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_OPEN_TEST, "\n\n");
            }
            GenLog.SensorTest.AddTestLogStr(genlog, LogMsg, LogMsg.Length);
            GenLog.SensorTest.FPC_OpenTest(genlog, Result);
            #endregion
            vfTestDataGridShowResult(FunType.SenTest_Normal, TestItemNameDefine.enOpenTest, TestResult.iFailCnts, true, "");
            ArrTestResult[TestItemNameDefine.enOpenTest] = TestResult;
            if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.Bridge_USB)
            {
                // Puts the bridge INT pin back to HiZ after it was driven ON for the test.
                m_GBV_globe.m_Flow.SetBridge_INT_Status_API(GPIO_PIN_TYPE.HiZ);
            }
            // Stops the monitor started at the top, then reopens the HID handle for the selected
            // device.
            m_GBV_globe.m_Flow.g_StopReadMonitor(100);
            m_GBV_globe.m_Flow.m_HID_API.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);
            /*↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑ test code area ↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑*/

            return (int)errorCode.SUCCESS;
        }

        private int charge_curve_test(IntPtr genlog, IntPtr data)
        {
            CommonFlow.CDC.setting.skip_checksum = false;
            // The checksum flag is cleared before cdc_init so the new session uses it.
            LocalVariable.tpdev.cdc = CommonFlow.CDC.cdc_init(LocalVariable.tpdev.dev, true, ref CommonFlow.CDC.cdc_cb[m_iSelectedDev], IntPtr.Zero);//bFirmware 預設為true
            m_GBV_globe.m_Flow.commonflow_get_info(LocalVariable.tpdev.dev, ref CommonFlow.info[m_iSelectedDev]);
            var INIControl = new INI_Tool(ITS_Directory.Setting_INI);
            // The packet size is matched by enum name; if no name matches, cdc_set_data_length is
            // not called.
            var iRetStr = INIControl.IniReadValue("Main", "Report_Size", "PacketSz_1024_");

            foreach (PacketSz PackSz in Enum.GetValues(typeof(PacketSz)))
            {
                if (PackSz.ToString().Equals(iRetStr))
                {
                    CommonFlow.CDC.cdc_set_data_length(LocalVariable.tpdev.cdc, Convert.ToUInt16(PackSz));
                    break;
                }
            }
            CommonFlow.CDC.cdc_prepare(LocalVariable.tpdev.cdc);

            // Buffers are reset before the scan so data from an earlier run is not reported again.
            LocalVariable.ChargeCurveVar.FW_MaxSteps_OriData = new List<byte>();
            LocalVariable.ChargeCurveVar.ChargeCurveData.Clear();
            foreach (ChargeCurveTool_VAR.ChargeData_Type E_ChargeData in Enum.GetValues(typeof(ChargeCurveTool_VAR.ChargeData_Type)))
            {
                LocalVariable.ChargeCurveVar.ChargeCurveData.Add(E_ChargeData, new ChargeCurveTool_VAR.RawData());
            }

            // Two-shot mode runs the scan twice; only the second pass re-sorts the delta-C buffer.
            int MaxLoopCnts = (LocalVariable.ChargeCurveVar._TwoShotEn) ? 2 : 1;
            for (int Index = 0; Index < MaxLoopCnts; Index++)
            {
                // The argument is true only on the first pass.
                m_GBV_globe.m_Flow.charge_curve_main(Index == 0);
                if (Index != 0)
                {
                    m_GBV_globe._ChargeCurveTool_.ResortDeltaC_Buffer(LocalVariable.ChargeCurveVar.DefaultParam[LocalVariable.ChargeCurveVar.NowSelectedScanMode]);
                }
            }

            //180709, 把一次跟兩次的data放一起
            m_GBV_globe._ChargeCurveTool_.Write_ChargeCurve_ReportStream(null, "[Charge_Curve_Scan]           ,,\n");
            // Both passes are written into one report, with MaxLoopCnts telling the report how
            // many passes there were.
            m_GBV_globe._ChargeCurveTool_.Gen_ChargeCurve_Report(true, LocalVariable.ChargeCurveVar.NowSelectedScanMode,
                                                                        LocalVariable.ChargeCurveVar.DefaultParam[LocalVariable.ChargeCurveVar.NowSelectedScanMode],
                                                                        LocalVariable.ChargeCurveVar.m_Positions, MaxLoopCnts);
            GenLog.SensorTest.ChargeCurveTest(genlog, m_GBV_globe._ChargeCurveTool_.m_StrBuffer.ToString());
            // The buffer is cleared after logging so the next test starts empty.
            m_GBV_globe._ChargeCurveTool_.m_StrBuffer.Clear();
            // Unprepare comes before exit, the reverse of prepare after init.
            CommonFlow.CDC.cdc_unprepare(LocalVariable.tpdev.cdc);
            CommonFlow.CDC.cdc_exit(LocalVariable.tpdev.cdc);

            return (int)errorCode.SUCCESS;
        }

        //GenLog前置作業
        private void pre_ic_verify(IntPtr data)
        {
            CommonFlow.ilitek_sys_info verify;
            verify = new CommonFlow.ilitek_sys_info();
            // Only the PID is set; the other fields keep their default values.
            verify.pid = StaticVar.lsMain_USBDevInfo[m_iSelectedDev].usPID;
            CommonFlow.ilitek_dev_set_sys_info(LocalVariable.tpdev.dev, ref verify);
        }


        //end time & file name, info, append log
        private void write_log_notify(bool pass, uint dt_ms, IntPtr genlog, IntPtr data)
        {
            string strReportFolderPath = "";

            //全部測完後的End時間
            LocalVariable.VarSenTest_Multi.dtEndTime = DateTime.Now;

            //儲存Report的Active Folder
            LocalVariable.VarSenTest_Multi.TotalTestTimeSpand =
                LocalVariable.VarSenTest_Multi.dtEndTime.Subtract(LocalVariable.VarSenTest_Multi.dtStartTime).TotalSeconds;

            //======Gen Report Area=============
            string LogMsg1 = GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_BEGIN, "^c" + LocalVariable.VarSenTest_Multi.dtStartTime.ToString("yyyy/MM/dd_HH:mm:ss"));
            LogMsg1 += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_END, "^c" + LocalVariable.VarSenTest_Multi.dtEndTime.ToString("yyyy/MM/dd_HH:mm:ss"));
            LogMsg1 += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_SPAND_TIME, "^c" + string.Format("{0:0.00}", LocalVariable.VarSenTest_Multi.TotalTestTimeSpand));
            GenLog.SensorTest.UpdateLogInfo(genlog, LogMsg1, LogMsg1.Length);//update Test Item Time format

            string strReportFolderPath_OK = "";
            string strReportFolderPath_NG = "";
            string strReportFileName_OK = "";
            string strReportFileName_NG = "";
            string strCopyCSV_Path = GetMainSetValue(SectionName.Report.ToString(), KeyName.Path.ToString());
            string strCopyPathRule = GetMainSetValue(SectionName.Report.ToString(), KeyName.PathRule.ToString());
            string strFolderMoiblePath = enReportPathRule.Relative_Path.Desc();

            if (strCopyPathRule == strFolderMoiblePath)
            {
                // With the relative rule the configured path is resolved against the tool
                // directory before any folder is created.
                strCopyCSV_Path = MyTool.CombineAbsolutePath(ITS_Directory.Tool_CurrentDirectory + "\\", strCopyCSV_Path);
            }
            if (m_AutoGen.m_setting.enable)
            {
                // Auto-gen mode overrides the configured report path.
                strCopyCSV_Path = m_AutoGen.m_setting.log_path;
            }
            if (!Directory.Exists(strCopyCSV_Path))
            {
                Directory.CreateDirectory(strCopyCSV_Path);
            }

            int iReportFolderRule = Convert.ToInt32(GetMainSetValue(SectionName.Report.ToString(), KeyName.ReportFolderRule.ToString()));
            // Bit 0 of the folder rule adds a date folder and bit 1 adds OK/NG folders; both are
            // ignored in auto-gen mode, where the report goes straight into the auto-gen log path.
            if (m_AutoGen.m_setting.enable == false && MyTool.GetIntegerSomeBit(iReportFolderRule, 0) == 1)
            {
                //判斷是否歸類報告於個別日期資料夾下
                strReportFolderPath_OK += string.Format("{0:yyyy_MM_dd}\\", LocalVariable.VarSenTest_Multi.dtEndTime);
                // The NG path starts from the same date folder so bit 1 can append "NG\\" to it.
                strReportFolderPath_NG = strReportFolderPath_OK;
                if (!Directory.Exists(strCopyCSV_Path + "\\" + strReportFolderPath_OK))
                {
                    Directory.CreateDirectory(strCopyCSV_Path + "\\" + strReportFolderPath_OK);
                }

            }
            if (MyTool.GetIntegerSomeBit(iReportFolderRule, 1) == (int)1 && m_AutoGen.m_setting.enable == false)
            {
                //判斷是否歸類報告於OK/NG資料夾下
                strReportFolderPath_OK += "OK\\";
                strReportFolderPath_NG += "NG\\";
                if (!Directory.Exists(strCopyCSV_Path + "\\" + strReportFolderPath_OK))
                {
                    Directory.CreateDirectory(strCopyCSV_Path + "\\" + strReportFolderPath_OK);
                }

                if (!Directory.Exists(strCopyCSV_Path + "\\" + strReportFolderPath_NG))
                {
                    Directory.CreateDirectory(strCopyCSV_Path + "\\" + strReportFolderPath_NG);
                }
            }
            //=================File Name區=========
            string tmpFileRule = GetMainSetValue(SectionName.Report.ToString(), KeyName.ReportFileFormat.ToString()).Replace(".csv", "");
            // The format string is split on '}' and each piece gets its '}' back, so every entry
            // ends in one "{...}" token with any literal text before it; e.g.
            // "A_{Date:yyyyMMdd}_{Barcode}" gives "A_{Date:yyyyMMdd}", "_{Barcode}" and a trailing
            // "}" from the empty last piece.
            string[] strTmpKeyValue = tmpFileRule.Split('}');
            var lsKeyValue = strTmpKeyValue.Where(x => !x.Contains(".csv")).Select(x => x.Insert(x.Length, "}")).ToList();
            int iReportFileRule = Convert.ToInt32(GetMainSetValue(SectionName.Report.ToString(), KeyName.ReportFileRule.ToString()));
            int UID_Display_Count = 0;
            if (!int.TryParse(GetMainSetValue(SectionName.Report.ToString(), KeyName.UID_Display_Count.ToString()), out UID_Display_Count))
            {
                // Used when the setting is missing or not an integer.
                UID_Display_Count = 8;//default get 8 UID
            }


            bool bResult = false;
            //Date時間
            if (MyTool.GetIntegerSomeBit(iReportFileRule, (int)enReportFileRule.Date) == 1)
            {
                bResult = true;
                var valueTmp = lsKeyValue.Find(x => x.Contains("Date"));
                int iPosition = valueTmp.IndexOf("{");
                var TmpNmsp = valueTmp.Substring(iPosition, valueTmp.Length - iPosition);
                // Rebuilds the token as a standard format item from the text after ':', e.g.
                // "{Date:yyyyMMdd}" becomes "{0:yyyyMMdd}" and is filled with the end time.
                var TmpValue = "{0:" + valueTmp.Split(':')[1];
                // Only the token itself (from '{' on) is replaced, so literal text before it stays
                // in the file name.
                tmpFileRule = tmpFileRule.Replace(TmpNmsp, string.Format(TmpValue, LocalVariable.VarSenTest_Multi.dtEndTime));
                // Both names start from the rule only when the Date bit is set; without it they
                // stay empty and the later Replace calls act on an empty string.
                strReportFileName_OK = tmpFileRule;
                strReportFileName_NG = tmpFileRule;
            }

            //TestResult
            if (MyTool.GetIntegerSomeBit(iReportFileRule, (int)enReportFileRule.TestResult) == 1)
            {
                var valueTmp = lsKeyValue.Find(x => x.Contains("Result"));
                int iPosition = valueTmp.IndexOf("{");
                // The Result token holds the pass and fail words joined by '_', e.g.
                // "{Result:OK_NG}" gives "OK" and "NG"; a token with no ':' or no '_' throws here.
                var strTmpDefect = valueTmp.Substring(iPosition, valueTmp.Length - iPosition).Split(':')[1].Replace("}", "");
                var TmpValue = valueTmp.Substring(iPosition, valueTmp.Length - iPosition);
                string strOK = strTmpDefect.Split('_')[0];
                string strNG = strTmpDefect.Split('_')[1];
                // The result token is only rewritten here when the Date step has already filled
                // the names, since it edits the names built from tmpFileRule.
                if (bResult == true)
                {
                    if (m_AutoGen.m_setting.enable == true)
                    {
                        strReportFileName_OK = tmpFileRule.Replace(TmpValue, "");
                        strReportFileName_NG = tmpFileRule.Replace(TmpValue, "");
                    }
                    else
                    {
                        // "#Result#" is left as a marker in the name for the pass or fail text; in
                        // auto-gen mode the token is dropped instead.
                        strReportFileName_OK = tmpFileRule.Replace(TmpValue, "#Result#");
                        strReportFileName_NG = tmpFileRule.Replace(TmpValue, "#Result#");
                    }
                }
                else
                {
                    //無須事前替換，待結果出來後進行替換
                }
            }

            //BarCode
            bool bIsAttachBarCode = false;
            if (MyTool.GetIntegerSomeBit(iReportFileRule, (int)enReportFileRule.Barcode) == 1)
            {
                bIsAttachBarCode = true;
                var valueTmp = lsKeyValue.Find(x => x.Contains("Barcode"));
                int iPosition = valueTmp.IndexOf("{");
                var TmpNmsp = valueTmp.Substring(iPosition, valueTmp.Length - iPosition);

                strReportFileName_OK = strReportFileName_OK.Replace(TmpNmsp, LocalVariable.VarSenTest_Multi.strBarCodeText);
                strReportFileName_NG = strReportFileName_NG.Replace(TmpNmsp, LocalVariable.VarSenTest_Multi.strBarCodeText);
            }

            //UID
            if (MyTool.GetIntegerSomeBit(iReportFileRule, (int)enReportFileRule.UID) == 1)
            {
                var valueTmp = lsKeyValue.Find(x => x.Contains("UID"));
                int iPosition = valueTmp.IndexOf("{");
                var TmpNmsp = valueTmp.Substring(iPosition, valueTmp.Length - iPosition);
                // The production info is split on both '.' and '-', and the first
                // UID_Display_Count parts are joined with no separator; e.g. "12-34.56" with a
                // count of 2 gives "1234".
                var UID_ARRAY = LocalVariable.VarSenTest_Multi.sICProductionInfo.Replace(".", "-").Split('-');
                string UID_TMP = string.Empty;
                // A value with no '.' or '-' gives one part, and the UID token is then replaced
                // with an empty string.
                if (UID_ARRAY.Length > 1)
                {
                    for (int i = 0; i < UID_Display_Count && i < UID_ARRAY.Length; i++)
                    {
                        UID_TMP += UID_ARRAY[i];
                    }
                }
                strReportFileName_OK = strReportFileName_OK.Replace(TmpNmsp, UID_TMP);
                strReportFileName_NG = strReportFileName_NG.Replace(TmpNmsp, UID_TMP);
            }
            if (StaticVar.NowExecuteTool == enToolName.ITS_SensorTest_MultiDev)
            {
                // In the multi-device tool the 1-based device number goes in front, e.g. device
                // index 0 gives "Dev1_".
                strReportFileName_OK = strReportFileName_OK.Insert(0, string.Format("Dev{0}_", m_iSelectedDev + 1));
                strReportFileName_NG = strReportFileName_NG.Insert(0, string.Format("Dev{0}_", m_iSelectedDev + 1));
            }
            //=================File 的產生=========
            if (pass == true)
            {
                strReportFolderPath = strCopyCSV_Path + "\\" + strReportFolderPath_OK + strReportFileName_OK + ".csv";
            }
            else
            {
                strReportFolderPath = strCopyCSV_Path + "\\" + strReportFolderPath_NG + strReportFileName_NG + ".csv";
            }



            bool bIsOutputTestResultTxt = false;
            bool.TryParse(GetMainSetValue(SectionName.Report.ToString(), KeyName.GenResult_TXT.ToString()), out bIsOutputTestResultTxt);
            if (bIsOutputTestResultTxt)
            {
                // Result.txt always sits in the report root, not the date or OK/NG folders, and is
                // overwritten on every run.
                var strResultPathTxt = strCopyCSV_Path + "\\" + "Result.txt";
                using (StreamWriter strw = new StreamWriter(strResultPathTxt, false))//先開起來R(如果有存在就先砍掉)
                {
                    if (pass == true)
                    {
                        strw.WriteLine("OK");
                    }
                    else
                    {
                        strw.WriteLine("NG");
                    }
                    if (bIsAttachBarCode)
                        strw.WriteLine(LocalVariable.VarSenTest_Multi.strBarCodeText);
                }
            }

            #region Copy Setting File
            string CopyFilePath = "";
            if (pass == true)
            {
                CopyFilePath = string.Format(@"{0}\{1}{2}", strCopyCSV_Path, strReportFolderPath_OK, Path.GetFileName(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath));
            }
            else
            {
                CopyFilePath = string.Format(@"{0}\{1}{2}", strCopyCSV_Path, strReportFolderPath_NG, Path.GetFileName(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath));
            }
            //判斷是否為路徑為相對路徑,則進行路徑轉變
            if (strCopyPathRule == strFolderMoiblePath)
            {
                // This also applies when strCopyCSV_Path was already made absolute above, so
                // CombineAbsolutePath receives an absolute second part in that case.
                CopyFilePath = MyTool.CombineAbsolutePath(ITS_Directory.Tool_CurrentDirectory + "\\", CopyFilePath);
            }

            // Copying a file onto itself is skipped; otherwise any existing copy is overwritten.
            if (LocalVariable.VarSenTest_Multi.strProfileAbsolutePath != CopyFilePath)
            {
                File.Copy(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath, CopyFilePath, true);
            }
            #endregion

            // The report is written only after the folders above exist; the final name is read
            // back from GenLog rather than reusing strReportFolderPath.
            GenLog.SensorTest.WriteReport(genlog, strReportFolderPath);
            StringBuilder SetErrorCode = new StringBuilder(1024);
            GenLog.SensorTest.Get_Report_Name(genlog, SetErrorCode, SetErrorCode.Capacity);
            LocalVariable.VarSenTest_Multi.strFinalReportPath = SetErrorCode.ToString();
            // The same buffer is reused for the error code, so it is cleared first to drop the
            // report name.
            SetErrorCode.Clear();
            GenLog.SensorTest.Get_Error_Code(genlog, SetErrorCode, SetErrorCode.Capacity);

            LocalVariable.VarSenTest_Multi.sErrorCode = SetErrorCode.ToString();

            if (!pass)//記錄總fail次數
                LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
        }
        #endregion
    }



}
