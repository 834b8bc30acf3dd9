/*
 * Closes out a sensor test run for one selected device and builds the path of its report file.
 * RunTest_Function_Core walks the test items in ArrTestResult and filters them by enable flags,
 * visibility and whether m_AutoGen.m_setting.enable is set. It dispatches each remaining item
 * through its delegate and stops early on cancel or fail-stop. Finish_Test then folds per-item
 * failures into LocalVariable.VarSenTest_Multi.iTotalFailCounts, optionally saves the MP result,
 * refreshes EDID codes and updates the pass/fail counters. It also writes the report through
 * Test_Finish and notifies the main form by messages. ConvertReportPath reads the Report settings
 * and the same shared fail count to choose an OK or NG file path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using FuncMethodCmd.Tools;
using static FuncMethodCmd.GBV;
using ThirdPartyTools;
using static ThirdPartyTools.ArrayTool;
using static ThirdPartyTools.StringTool;
using static CommonExt.MultiSenTest_VAR;
#region Alias
using _SPEC_ = CommonExt.MultiSenTest_VAR._SPEC_;
using HW = CommonExt.enWM_MSG;
#endregion

namespace FuncMethodCmd
{
    public partial class SensorTestTool
    {
        #region Test Action
        /// <summary>
        /// Ends a run: tallies failures, handles MP result saving or readback in Autotest, logs
        /// PASS/FAIL, writes the report, resets the test mode and running flag, and sends result
        /// and close messages. It always returns true, whatever happened.
        /// </summary>
        public unsafe bool Finish_Test(CommonExt.FunType _Act, bool Cancelled)
        {
            // Filled through the ref argument of Test_Finish and later passed to ReadCsv.exe; it
            // stays empty if nothing assigns it.
            String LogPath ="";
            foreach (KeyValuePair<CommonExt.TestItemNameDefine, TestStatus> pair in ArrTestResult)
            {
                // Each item adds at most one to the total, however many fails it has; for example,
                // Short with iFailCnts 5 adds 1. In auto-gen mode only the four open/short items
                // count, and their bEnable is not checked.
                if (m_AutoGen.m_setting.enable)
                {
                    if (pair.Key == CommonExt.TestItemNameDefine.Open || pair.Key == CommonExt.TestItemNameDefine.Short || pair.Key == CommonExt.TestItemNameDefine.WeekShort || pair.Key == CommonExt.TestItemNameDefine.Check_WeekShort)
                    {
                        if (pair.Value.iFailCnts > 0)
                            LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
                    }
                }
                else
                {
                    // Outside auto-gen mode, any enabled item with at least one fail counts once.
                    if (pair.Value.bEnable && pair.Value.iFailCnts > 0)
                        LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
                }
            }

            if (_Act == CommonExt.FunType.Autotest)
            {
                Boolean bEnable = false;
                // TryParse leaves bEnable false when the value is missing or not a boolean, so MP
                // result handling stays off unless the profile turns it on.
                Boolean.TryParse(GetMainSetValue("Report", "MPResult_Save"), out bEnable);
                if (bEnable)
                {
                    // An empty error code means no earlier failure was recorded, so the result is
                    // saved; otherwise the else branch picks a packet size and reads the raw MP
                    // result data back instead.
                    if (String.IsNullOrEmpty(LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode))
                    {
                        // An empty firmware version list means panel info was never read, so the
                        // save is skipped and only an error text is set.
                        if (LocalVariable.Var_Multi.DevPanelInfo.FirmwareVer.Count == 0)
                        {
                            LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode = "MPResult error, please update panel info";
                        }
                        else
                        {
                            // If either ID setting is empty, both IDs are set to -1. Otherwise
                            // both are parsed as hex, so "1A" gives 26. Text that is not hex makes
                            // Int32.Parse throw, and nothing here catches it.
                            if (String.IsNullOrEmpty(GetMainSetValue("Report", "ChromeInfo_CustomerID")) || String.IsNullOrEmpty(GetMainSetValue("Report", "ChromeInfo_FWID")))
                            {
                                LocalVariable.VarSenTest_Multi.iFW_ID = -1;
                                LocalVariable.VarSenTest_Multi.iCustomerID = -1;
                            }
                            else
                            {
                                LocalVariable.VarSenTest_Multi.iFW_ID = Int32.Parse(GetMainSetValue("Report", "ChromeInfo_FWID"), System.Globalization.NumberStyles.HexNumber);
                                LocalVariable.VarSenTest_Multi.iCustomerID = Int32.Parse(GetMainSetValue("Report", "ChromeInfo_CustomerID"), System.Globalization.NumberStyles.HexNumber);
                            }

                            // MPResult_Number picks the slot; a failed save both sets the error
                            // text and adds one fail, so the run ends as FAIL.
                            if (!m_MPResult.Save_MPResult(Convert.ToInt32(GetMainSetValue("Report", "MPResult_Number")), ArrTestResult))
                            {
                                LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode = "MPResult error";
                                LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
                            }
                        }
                    }
                    else
                    {
                        // AP_604 and later, or exactly BL_180, use 1024-byte packets; every other
                        // protocol version uses 2048.
                        if (LocalVariable.Var_Multi.Protocol_VerNum >= CommonExt.Ver.AP_604)
                        {
                            LocalVariable.iFW_PrePacketSize = CommonExt.PacketSz.PacketSz_1024_;
                        }
                        else if (LocalVariable.Var_Multi.Protocol_VerNum == CommonExt.Ver.BL_180)
                        {
                            LocalVariable.iFW_PrePacketSize = CommonExt.PacketSz.PacketSz_1024_;
                        }
                        else
                        {
                            LocalVariable.iFW_PrePacketSize = CommonExt.PacketSz.PacketSz_2048_;
                        }
                        // The tuning buffer is reallocated to match the chosen packet size before
                        // the raw data is read.
                        LocalVariable.TuningVar.iTuningDataOriginal = new Byte[(Int32)LocalVariable.iFW_PrePacketSize];
                        // The boolean returned by the raw data readback is kept as the flow's
                        // Is29SeriesBLmode flag.
                        m_GBV_globe.m_Flow.Is29SeriesBLmode = m_MPResult.Read_MPResult_Rawdata_BL_V6();
                        LocalVariable.VarSenTest_Multi.bMPResultStatus = false;
                    }
                }

                // Blocks until the EDID query finishes, so the manufacturer and product codes are
                // set before the report is written.
                UpdateEDIDAfterTest();

                // Sends the selected device index to the main form as private form data.
                LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.PriFormData, (System.IntPtr)m_iSelectedDev, (string)null);

                if (CommonExt.StaticVar.bShowWarningBox)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.RecoverWarningTool, new IntPtr(8), IntPtr.Zero);
                }
            }

            // Every call adds one to iTotalCounts and exactly one to either iPassCounts or
            // iFailCounts.
            LocalVariable.VarSenTest_Multi.AllTestCount.iTotalCounts++;
            if (LocalVariable.VarSenTest_Multi.iTotalFailCounts == 0)
            {
                LocalVariable.VarSenTest_Multi.AllTestCount.iPassCounts++;
            }
            else
            {
                LocalVariable.VarSenTest_Multi.AllTestCount.iFailCounts++;
            }


            if (LocalVariable.VarSenTest_Multi.iTotalFailCounts == 0)
                CommonExt.StaticVar.LogWrite(CommonExt.ConsoleLogType.PASS, "\r\n************Test Result: PASS************\r\n");
            else
                CommonExt.StaticVar.LogWrite(CommonExt.ConsoleLogType.FAIL, "\r\n************Test Result: FAIL************\r\n");

            // Set after the PASS/FAIL log line but before the report is written, so the report and
            // the result message carry "User Cancel".
            if (Cancelled)
            {
                LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode = "User Cancel";
            }
            // Powers down the bridge when configured and writes the report; LogPath comes back set
            // by the report writer.
            Test_Finish(_Act, LocalVariable.VarSenTest_Multi.bNoReport, CommonExt.StaticVar.bTestFinishPwrDown, ref LogPath);

            LocalVariable.VarSenTest_Multi.SensorTestMode = CommonExt.enSensorTest.IdleMode;
            if (CommonExt.StaticVar._ITSTool_Var == CommonExt.enMode.MonitorMode)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.UPDATE_PHOTO, new IntPtr(0), IntPtr.Zero);
            }
            LocalVariable.VarSenTest_Multi.bRunningStatus = false;
            // The log handle is released only for non-Monitor runs and only when it is nonzero.
            if (_Act != CommonExt.FunType.Monitor)
                if (LocalVariable.VarSenTest_Multi.handle != 0)
                    GenLog.SensorTest.RemoveHandle(LocalVariable.VarSenTest_Multi.handle);

            if (_Act == CommonExt.FunType.Autotest)
            {
                // The error code string goes to the main form with the device index so the result
                // cell can be updated.
                LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.UPDATE_TEST_RESULT, (System.IntPtr)m_iSelectedDev, LocalVariable.VarSenTest_Multi._GridView_Cell.strTotleReult_ErrCode);
                // Only the first matching branch runs: a failed run with FailStop shows a warning
                // box, a failed run with FailClose returns to the connect screen, and a passing
                // run with PassClose does the same.
                if (LocalVariable.VarSenTest_Multi.iTotalFailCounts > 0 && CommonExt.StaticVar.bTestAllDone_FailStop)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.SHOW_WARNINGBOX_MSG, "", "FAIL");
                }

                else if (LocalVariable.VarSenTest_Multi.iTotalFailCounts > 0 && CommonExt.StaticVar.bTestAllDone_FailClose)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.RETURN_Connect_ITS, IntPtr.Zero, IntPtr.Zero);
                }
                else if (LocalVariable.VarSenTest_Multi.iTotalFailCounts == 0 && CommonExt.StaticVar.bTestAllDone_PassClose)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.RETURN_Connect_ITS, IntPtr.Zero, IntPtr.Zero);
                }

                CommonExt.StaticVar.bisEnterPressed = false;
            }

            // ReadCsv.exe is run on the new log only when the CSV setting file exists and the exe
            // is found relative to the working directory; a false return shows a timed error box.
            if (File.Exists(CommonExt.ITS_Directory.CsvSetting))
                if (File.Exists("ReadCsv.exe"))
                    if (!RunProcess("ReadCsv.exe", LogPath))
                    {
                        LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.CLOSEMESSAGEBOXBYTIMER, "Error", "Running ReadCsv.exe has some problems");
                    }


            // Outside monitor mode, the device is taken out of the flow's multi-device table once
            // the run is closed.
            if (CommonExt.StaticVar._ITSTool_Var != CommonExt.enMode.MonitorMode)
            {
                /* multiple open, remove multiple table in close */
                m_GBV_globe.m_Flow.commonflow_remove_dev();
            }

            return true;
        }
        #endregion


        #region Function
        /// <summary>
        /// Runs the EDID query on a Task and waits for it, so the caller blocks until done. All
        /// exceptions are caught inside the task, and any failure leaves every EDID field as "not
        /// test". Only the first returned EDID block is used.
        /// </summary>
        public void UpdateEDIDAfterTest()
        {
            List<byte[]> lsUsingMonitorEDID = new List<byte[]>();
            String sEDID_ManufacturerCode = string.Empty, sEDID_ProductCode = string.Empty;
            Task sTask = new Task(() =>
            {
                try
                {
                    m_GBV_globe.m_Method_CMD.Get_UsingMonitorEDID(ref lsUsingMonitorEDID);
                    if (lsUsingMonitorEDID.Count != 0)
                    {
                        // The length check guarantees bytes 8 to 11 exist; any shorter block is
                        // treated like no monitor.
                        if (lsUsingMonitorEDID[0].Length > 60)
                        {
                            // The hex pairs are written high byte first: byte 9 then byte 8. For
                            // example, byte 8 = 0x10 and byte 9 = 0xAC give "AC10".
                            sEDID_ManufacturerCode = string.Format("{0}{1}", lsUsingMonitorEDID[0][9].ToString("X2"), lsUsingMonitorEDID[0][8].ToString("X2"));
                            LocalVariable.VarSenTest_Multi.sManufactureCode = sEDID_ManufacturerCode;
                            LocalVariable.VarSenTest_Multi.sEDID = sEDID_ManufacturerCode + "-";  //ManufacturerCode

                            // The product code uses the same order with bytes 11 and 10, and sEDID
                            // becomes "manufacturer-product", such as "AC10-0F2B".
                            sEDID_ProductCode = string.Format("{0}{1}", lsUsingMonitorEDID[0][11].ToString("X2"), lsUsingMonitorEDID[0][10].ToString("X2"));
                            LocalVariable.VarSenTest_Multi.sProductCode = sEDID_ProductCode;
                            LocalVariable.VarSenTest_Multi.sEDID += sEDID_ProductCode;  //ManufacturerCode ProductCode

                        }
                        else
                        {
                            sEDID_ManufacturerCode = "not test";
                            LocalVariable.VarSenTest_Multi.sManufactureCode = sEDID_ManufacturerCode;
                            sEDID_ProductCode = "not test";
                            LocalVariable.VarSenTest_Multi.sProductCode = sEDID_ProductCode;
                            LocalVariable.VarSenTest_Multi.sEDID = "not test";
                        }
                    }
                    else
                    {
                        sEDID_ManufacturerCode = "not test";
                        LocalVariable.VarSenTest_Multi.sManufactureCode = sEDID_ManufacturerCode;
                        sEDID_ProductCode = "not test";
                        LocalVariable.VarSenTest_Multi.sProductCode = sEDID_ProductCode;
                        LocalVariable.VarSenTest_Multi.sEDID = "not test";
                    }
                }
                catch (Exception)
                {
                    sEDID_ManufacturerCode = "not test";
                    LocalVariable.VarSenTest_Multi.sManufactureCode = sEDID_ManufacturerCode;
                    sEDID_ProductCode = "not test";
                    LocalVariable.VarSenTest_Multi.sProductCode = sEDID_ProductCode;
                    LocalVariable.VarSenTest_Multi.sEDID = "not test";
                }
            });

            sTask.Start();

            sTask.Wait();
        }


        /// <summary>
        /// Strips trailing dots, rejects names longer than 245 characters and replaces every
        /// invalid file name character with '_'. For example, "a:b.." becomes "a_b".
        /// </summary>
        public string MakeFilenameValid(string strFN)
        {
            if (strFN == null)
            {
                // A null name throws instead of producing an empty file name.
                throw new ArgumentNullException();
            }
            if (strFN.EndsWith("."))
            {
                // Removes the whole run of trailing dots, so "log..." becomes "log".
                strFN = Regex.Replace(strFN, @"\.+$", "");
            }
            // The limit is checked after the dots are stripped; the replacement step keeps the
            // length, so the final name never exceeds 245 characters.
            if (strFN.Length > 255 - 10)
            {
                throw new PathTooLongException();
            }
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            foreach (char invalidChar in invalidFileNameChars)
            {
                strFN = strFN.Replace(invalidChar, '_');
            }
            return strFN;
        }

        /// <summary>
        /// Runs the selected test items in key order of ArrTestResult and returns true only if
        /// every executed item's delegate returned true. Cancel is checked before each item, so a
        /// running item always completes.
        /// </summary>
        public bool RunTest_Function_Core(CommonExt.FunType _Act, String _LogFile, ref bool Cancel)
        {
            Boolean bRst = true;
            List<CommonExt.TestItemNameDefine> lsItemName = new List<CommonExt.TestItemNameDefine>();
            // Copying the keys first lets the loop write entries back into ArrTestResult on the
            // cancel and fail-stop paths without enumerating the collection it changes.
            lsItemName.AddRange(ArrTestResult.Keys);
            // The device status is restored after the loop, so status changes made by individual
            // test items do not outlast the run.
            CommonExt.DevStatus backupstatus = CommonExt.StaticVar.lsMain_USBDevInfo[SelectedDev].NowDevStatus;
            Boolean bCheck_Measure = false;
            bCheck_Measure |= ArrTestResult[CommonExt.TestItemNameDefine.Short].bEnable;
            bCheck_Measure |= ArrTestResult[CommonExt.TestItemNameDefine.WeekShort].bEnable;
            bCheck_Measure |= ArrTestResult[CommonExt.TestItemNameDefine.Check_WeekShort].bEnable;
            bCheck_Measure |= ArrTestResult[CommonExt.TestItemNameDefine.Check_Rawdata].bEnable;
            // Check_Open is allowed only in Autotest when at least one of Short, WeekShort,
            // Check_WeekShort or Check_Rawdata is enabled.
            bCheck_Measure = bCheck_Measure && _Act == CommonExt.FunType.Autotest;
            // For V6 over I2C-over-USB, a packet size other than 1024 (that is, 2048) is pushed to
            // the flow before any item runs.
            if (LocalVariable.Var_Multi.ProtocolType == CommonExt.enPROTOCOL.V6 && LocalVariable.iFW_PrePacketSize != CommonExt.PacketSz.PacketSz_1024_ && CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == CommonExt.DEV_INTERFACE_TYPE.I2C_Over_USB)
            {
                m_GBV_globe.m_Flow.Set_SinglePacketLength((Int32)LocalVariable.iFW_PrePacketSize);
            }
            foreach (CommonExt.TestItemNameDefine item in lsItemName)
            {
                if (item == CommonExt.TestItemNameDefine.Check_Open)
                {
                    // The &= also requires Check_Open itself to be enabled; bCheck_Measure is read
                    // only here, so changing it affects nothing else.
                    bCheck_Measure &= ArrTestResult[item].bEnable;
                    if (!bCheck_Measure)
                    {
                        continue;
                    }
                }
                else if (item == CommonExt.TestItemNameDefine.Check_Short)
                {
                    // Check_Short runs only in auto-gen mode and only when it is enabled.
                    bool flag = m_AutoGen.m_setting.enable && ArrTestResult[item].bEnable;
                    if (!flag)
                    {
                        continue;
                    }
                }
                else if (m_AutoGen.m_setting.enable)
                {
                    // In auto-gen mode these items are always skipped, and Check_Rawdata and Open
                    // are skipped only when disabled. Every other item runs here regardless of its
                    // enable or visible flags.
                    if (item == CommonExt.TestItemNameDefine.Normalize || item == CommonExt.TestItemNameDefine.DetectDAC || item == CommonExt.TestItemNameDefine.BackUpSetting || item == CommonExt.TestItemNameDefine.RestoreSetting || item == CommonExt.TestItemNameDefine.Pressure || (item == CommonExt.TestItemNameDefine.Check_Rawdata && !ArrTestResult[item].bEnable))
                    {
                        continue;
                    }

                    bool flag2 = item == CommonExt.TestItemNameDefine.Open && !ArrTestResult[item].bEnable;
                    if (flag2)
                    {
                        continue;
                    }
                }
                else
                {
                    // In normal mode an item must be both enabled and visible to run.
                    bool flag3 = !ArrTestResult[item].bEnable || !ArrTestResult[item].bTestitemVisible;
                    if (flag3)
                    {
                        continue;
                    }
                }

                if (Cancel)
                {
                    // The item that would have run next gets the cancel text, and the loop stops
                    // without running it.
                    TestStatus status = ArrTestResult[item];
                    status.strErrCode = "      User cancel test";
                    ArrTestResult[item] = status;
                    Cancel = true;
                    break;
                }
                LocalVariable.VarSenTest_Multi.strTestItemName = ArrTestResult[item].strTestItemName;
                LocalVariable.VarSenTest_Multi.strLableInfor = LocalVariable.VarSenTest_Multi.strTestItemName;
                // The item's control entry is matched by display name; an item with no match (-1)
                // is skipped silently.
                Int32 iTestIndex = LocalVariable.VarSenTest_Multi.lsTestItemDefine.FindIndex(delegate (CommonExt.MultiSenTest_VAR.TestControl x)
                {
                    return x.Testitem_Name.Equals(ArrTestResult[item].strTestItemName);
                });
                if (iTestIndex != -1)
                {
                    // A report entry whose first value contains "NA" skips the item. A null report
                    // or a missing key lets it run.
                    if (this._Report == null || !this._Report.ContainsKey(item) || !this._Report[item][0].Contains("NA"))
                    {
                        // Pressure never runs while the test mode is AutoMode.
                        if (LocalVariable.VarSenTest_Multi.SensorTestMode != CommonExt.enSensorTest.AutoMode || item != CommonExt.TestItemNameDefine.Pressure)
                        {
                            // Items with iTestSequence -1 send no "In" status but still run.
                            if (item != CommonExt.TestItemNameDefine.Check_Open && item != CommonExt.TestItemNameDefine.Check_Short && ArrTestResult[item].iTestSequence != -1)
                            {
                                LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.UPDATE_TEST_ITEM_STATUS, (System.IntPtr)m_iSelectedDev, String.Format("{0},{1}", ArrTestResult[item].iTestSequence, TestResult.In));
                            }
                            else if (item == CommonExt.TestItemNameDefine.Check_Open || item == CommonExt.TestItemNameDefine.Check_Short)
                            {
                                // Check_Open and Check_Short have no row of their own, so the
                                // first item at or after them in key order with a real sequence
                                // number is marked. First throws if no such item exists.
                                KeyValuePair<CommonExt.TestItemNameDefine, TestStatus> key = ArrTestResult.Where((pair) => pair.Key >= item).First(x => x.Value.iTestSequence != -1);
                                LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.UPDATE_TEST_ITEM_STATUS, (System.IntPtr)m_iSelectedDev, String.Format("{0},{1}", key.Value.iTestSequence, TestResult.In));
                            }

                            // The item gets _Act, both parameters and the log file as an object
                            // array. bRst is AND-accumulated, so one false result makes the whole
                            // run false.
                            bRst &= ExecCmd(LocalVariable.VarSenTest_Multi.lsTestItemDefine[iTestIndex].delFun, _Act, LocalVariable.VarSenTest_Multi.lsTestItemDefine[iTestIndex].Paramter_1, LocalVariable.VarSenTest_Multi.lsTestItemDefine[iTestIndex].Paramter_2, _LogFile);

                            // With fail-stop on, the first failing item (other than Check_Open or
                            // Check_Short) gets a note appended and ends the loop.
                            if (LocalVariable.VarSenTest_Multi.bTestFailStop && ArrTestResult[item].iFailCnts > 0 && item != CommonExt.TestItemNameDefine.Check_Open && item != CommonExt.TestItemNameDefine.Check_Short)
                            {
                                TestStatus testStatus = ArrTestResult[item];
                                testStatus.strErrCode += "      Test fail force stop\r\n";
                                ArrTestResult[item] = testStatus;
                                break;
                            }
                        }
                    }
                }
            }
            CommonExt.StaticVar.lsMain_USBDevInfo[SelectedDev].NowDevStatus = backupstatus;
            return bRst;
        }
        /// <summary>
        /// Packs the arguments into one object array and calls the item's script delegate with it.
        /// </summary>
        private bool ExecCmd(CommonExt.delScriptFunc function, params object[] arg)
        {
            return function(arg);
        }

        #region Test Finish Action
        /// <summary>
        /// Disables bridge power only for Autotest runs on I2C-over-USB devices. It stamps the end
        /// time before the report is written, so the report's duration and date-based names use
        /// that moment.
        /// </summary>
        private void Test_Finish(CommonExt.FunType Act, Boolean bNoReport, Boolean bBridgePwrOff, ref string LogPath)
        {
            if (Act == CommonExt.FunType.Autotest)
            {
                if (CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == CommonExt.DEV_INTERFACE_TYPE.I2C_Over_USB)
                {
                    if (bBridgePwrOff)
                    {
                        m_GBV_globe.m_Method_CMD.SetBridgePwr_Dis(null);
                    }
                }
            }

            LocalVariable.VarSenTest_Multi.dtEndTime = DateTime.Now;
            vbWriteTestReport(Act, bNoReport, ref LogPath);
        }
        /// <summary>
        /// Adds the enabled items' failures to iTotalFailCounts, then builds a CSV path. The path
        /// is made from the report folder, optional day and OK/NG subfolders and a file name filled
        /// in from the ReportFileFormat template. Counts accumulate onto whatever the total held on
        /// entry.
        /// </summary>
        public String ConvertReportPath()
        {
            string ReportName = "";
            Boolean Pass = false;
            foreach (KeyValuePair<CommonExt.TestItemNameDefine, TestStatus> pair in ArrTestResult)
            {
                // A failed Initialize counts once and ends the scan, so later items add nothing.
                // The IC verify stands for it; when the profile leaves it off it was not judged
                // (-1) and is no failure.
                if (pair.Key == CommonExt.TestItemNameDefine.enPanel_Info && pair.Value.bEnable && pair.Value.iFailCnts != 0)
                {
                    Pass = false;
                    LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
                    break;
                }
                else if (pair.Value.bEnable)
                {
                    // Check_Open and Check_Short never count here; in auto-gen mode the listed
                    // setup and pressure items are also left out.
                    if (pair.Key != CommonExt.TestItemNameDefine.Check_Open && pair.Key != CommonExt.TestItemNameDefine.Check_Short)
                    {
                        if (m_AutoGen.m_setting.enable)
                        {
                            if (pair.Key != CommonExt.TestItemNameDefine.Normalize && pair.Key != CommonExt.TestItemNameDefine.DetectDAC && pair.Key != CommonExt.TestItemNameDefine.RestoreSetting && pair.Key != CommonExt.TestItemNameDefine.Pressure && pair.Key != CommonExt.TestItemNameDefine.Check_Rawdata)
                            {
                                if (pair.Value.iFailCnts != 0)
                                {
                                    LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
                                }
                            }
                        }
                        else
                        {
                            if (pair.Value.iFailCnts != 0)
                            {
                                LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
                            }
                        }
                    }
                }
            }
            String FolderPrefix = "";
            String Folder = "";
            String CSVFileName = "";
            String LogPath = "";

            StringBuilder MaxCol = new StringBuilder();
            // The span from start to end time is stored in seconds as the total test time.
            TimeSpan SpendTime = LocalVariable.VarSenTest_Multi.dtEndTime.Subtract(LocalVariable.VarSenTest_Multi.dtStartTime);

            /* log path*/
            string sReportPath = GetMainSetValue("Report", "Path");
            string sReportPathRule = GetMainSetValue("Report", "PathRule");
            String RelativePath = CommonExt.enReportPathRule.Relative_Path.Desc();
            // A relative path rule resolves the setting against the tool directory; auto-gen mode
            // then replaces the path entirely with its own log path.
            if (sReportPathRule == RelativePath)
            {
                sReportPath = MyTool.CombineAbsolutePath(CommonExt.ITS_Directory.Tool_CurrentDirectory + "\\", sReportPath);
            }
            if (m_AutoGen.m_setting.enable)
            {
                sReportPath = m_AutoGen.m_setting.log_path;
            }

            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(sReportPath))
                Directory.CreateDirectory(sReportPath);

            /* To folder*/
            int iReportFolderRule = Convert.ToInt32(GetMainSetValue("Report", "ReportFolderRule"));
            if (!m_AutoGen.m_setting.enable)
            {
                // The Day bit adds a yyyy_MM_dd subfolder to both the pass prefix and the fail
                // folder.
                if (MyTool.GetIntegerSomeBit(iReportFolderRule, (int)CommonExt.enReportFolderRule.Day) == 1)
                {
                    FolderPrefix += String.Format(@"{0:yyyy_MM_dd}\", LocalVariable.VarSenTest_Multi.dtEndTime);
                    Folder = FolderPrefix;
                    if (!Directory.Exists(sReportPath + "\\" + FolderPrefix))
                        Directory.CreateDirectory(sReportPath + "\\" + FolderPrefix);
                }
                if (MyTool.GetIntegerSomeBit(iReportFolderRule, (int)CommonExt.enReportFolderRule.Result) == 1 && !m_AutoGen.m_setting.enable)
                {
                    // The Result bit sends passing runs to an OK subfolder and failing runs to an
                    // NG subfolder, and both are created up front.
                    FolderPrefix += String.Format(@"OK\");
                    Folder += String.Format(@"NG\");
                    if (!Directory.Exists(sReportPath + "\\" + FolderPrefix))
                        Directory.CreateDirectory(sReportPath + "\\" + FolderPrefix);

                    if (!Directory.Exists(sReportPath + "\\" + Folder))
                        Directory.CreateDirectory(sReportPath + "\\" + Folder);
                }
            }

            /* Name */
            String FileFormat = GetMainSetValue("Report", "ReportFileFormat").Replace(".csv", "");
            // Splitting on '}' and adding it back yields one placeholder per piece. For example,
            // "{Barcode}_{Date:yyyyMMdd}" gives "{Barcode}", "_{Date:yyyyMMdd}" and "}".
            String[] Comma = FileFormat.Split('}');
            List<String> Split = Comma.Where(x => !x.Contains(".csv")).Select(x => x.Insert(x.Length, @"}")).ToList();

            // ReportName and CSVFileName start empty. The Date and Result branches set them from
            // FileFormat, and the Barcode branch edits whatever they hold.
            CommonExt.enReportFileRule enReportFileRule = (CommonExt.enReportFileRule)Convert.ToInt32(GetMainSetValue("Report", "ReportFileRule"));

            if (MyTool.GetIntegerSomeBit((Int32)enReportFileRule, (int)CommonExt.enReportFileRule.Date) == 1)
            {
                String Date = Split.Find(x => x.Contains("Date"));
                Int32 DateIndex = Date.IndexOf("{");
                // From "_{Date:yyyyMMdd}", the text from '{' onward, "{Date:yyyyMMdd}", is the
                // placeholder to replace.
                String ReplaceData = Date.Substring(DateIndex, Date.Length - DateIndex);

                String Format = @"{0:";
                Format += (Date.Split(':'))[1];
                // The text after ':' is "yyyyMMdd}", which gives "{0:yyyyMMdd}" for formatting the
                // end time; FileFormat keeps the formatted date for the later branches.
                FileFormat = FileFormat.Replace(ReplaceData, string.Format(Format, LocalVariable.VarSenTest_Multi.dtEndTime));
                ReportName = FileFormat;
                CSVFileName = FileFormat;
            }

            if (MyTool.GetIntegerSomeBit((Int32)enReportFileRule, (int)CommonExt.enReportFileRule.Result) == 1)
            {
                String Result = Split.Find(x => x.Contains("Result"));
                Int32 ResultIndex = Result.IndexOf("{");

                // For "_{Result:OK_NG}", CsvOK holds the whole placeholder and CsvNG holds
                // "OK_NG". Splitting that on '_' gives "OK" for passing names and "NG" for failing
                // ones.
                String CsvNG = (Result.Substring(ResultIndex, Result.Length - ResultIndex).Split(':'))[1].Replace("}", "");
                String CsvOK = Result.Substring(ResultIndex, Result.Length - ResultIndex);
                String ReplaceOK = CsvNG.Split('_')[0];
                String ReplaceNG = CsvNG.Split('_')[1];

                if (m_AutoGen.m_setting.enable)
                {
                    // In auto-gen mode the result placeholder is simply removed from both names.
                    ReportName = FileFormat.Replace(CsvOK, "");
                    CSVFileName = FileFormat.Replace(CsvOK, "");
                }
                else
                {
                    ReportName = FileFormat.Replace(CsvOK, ReplaceOK);
                    CSVFileName = FileFormat.Replace(CsvOK, ReplaceNG);
                }
            }

            if (MyTool.GetIntegerSomeBit((Int32)enReportFileRule, (int)CommonExt.enReportFileRule.Barcode) == 1)
            {
                // The "{Barcode}" placeholder is replaced with the scanned barcode text in both
                // names.
                String Barcode = Split.Find(x => x.Contains("Barcode"));
                Int32 BarcodeIndex = Barcode.IndexOf("{");
                String ReplaceData = Barcode.Substring(BarcodeIndex, Barcode.Length - BarcodeIndex);

                ReportName = ReportName.Replace(ReplaceData, LocalVariable.VarSenTest_Multi.strBarCodeText);
                CSVFileName = CSVFileName.Replace(ReplaceData, LocalVariable.VarSenTest_Multi.strBarCodeText);
            }

            if (CommonExt.StaticVar.NowExecuteTool == CommonExt.enToolName.MultiAutoTest)
            {
                // In the multi-device tool the names get a 1-based device prefix, so device index
                // 0 becomes "Dev1_".
                ReportName = ReportName.Insert(0, $@"Dev{m_iSelectedDev + 1}_");
                CSVFileName = CSVFileName.Insert(0, $@"Dev{m_iSelectedDev + 1}_");
            }

            // Pass depends on the accumulated total, including failures counted before this method
            // ran.
            Pass = (LocalVariable.VarSenTest_Multi.iTotalFailCounts == 0);


            if (Pass)
            {
                // A pass uses the OK prefix and pass name, and a fail uses the NG folder and fail
                // name. With both folder bits set, a pass gives "path\yyyy_MM_dd\OK\name.csv".
                LogPath = sReportPath + "\\" + FolderPrefix + ReportName + ".csv";
            }
            else
            {
                LogPath = sReportPath + "\\" + Folder + CSVFileName + ".csv";
            }
            LocalVariable.VarSenTest_Multi.TotalTestTimeSpand = SpendTime.TotalSeconds;

            return LogPath;
        }
        #endregion
        /// <summary>
        /// @note Update ProtocolVersion
        /// </summary>
        public void UpdateProtocolInfo()
        {
            // Writes run metadata to the profile: save date, tool version without its "V." prefix,
            // profile version, IC type, interface, protocol version and screen number. IC type and
            // interface are also copied into the panel info spec tables, which must contain
            // entries with those names, because FindIndex returns -1 otherwise and the indexer
            // throws.
            String ProductionInfoX = "";
            ProductionInfoX = DateTime.Now.ToShortDateString();
            SetMainSetValue("System", "Save_Date", ProductionInfoX);
            //Update tool version
            ProductionInfoX = CommonExt.StaticVar.ITS_ToolVer.Replace("V.", "");
            SetMainSetValue("System", "ITS_Tool_Ver", ProductionInfoX);

            SetMainSetValue("System", "ProfileVersion", CommonExt.VersionInfo.ProfileVersion.ToString());

            
            

            int iIndex = 0;
            List<_SPEC_> lsSpecCnt = ArrTestResult[CommonExt.TestItemNameDefine.enPanel_Info].SPEC;
            ProductionInfoX = m_GBV_globe.m_Flow.ILIxxxx_To_ILIxxxxS(LocalVariable.Var_Multi.DevPanelInfo.MCU);
            SetMainSetValue("IC_Verify", "IC_Type", ProductionInfoX);
            iIndex = lsSpecCnt.FindIndex(delegate (_SPEC_ x)
            {
                return x.Name.Equals("IC_Type");
            });
            lsSpecCnt[iIndex].dtValue.Rows[0][0] = ProductionInfoX;

            ProductionInfoX = m_GBV_globe.TestInterface.ToString();
            SetMainSetValue("IC_Verify", "Interface", ProductionInfoX);
            iIndex = lsSpecCnt.FindIndex(delegate (_SPEC_ x)
            {
                return x.Name.Equals("Interface");
            });
            lsSpecCnt[iIndex].dtValue.Rows[0][0] = ProductionInfoX;

            SetMainSetValue("System", "ProtocolVersion", LocalVariable.VarSenTest_Multi.INI_ProtocolVersion.VersionToHexString());
            // A protocol major version of 6 selects V6; any other major version selects V3.
            LocalVariable.Var_Multi.ProtocolType = LocalVariable.VarSenTest_Multi.INI_ProtocolVersion.Major == 6 ? CommonExt.enPROTOCOL.V6 : CommonExt.enPROTOCOL.V3;

            SetMainSetValue("System", "Screen_Number", LocalVariable.VarSenTest_Multi.iScreenNum.ToString());

        }
        /// <summary>
        /// need it before you using "RunTest_Function_Core"
        /// </summary>
        /// <param name="ReadFrom">CSV or INI</param>
        public void LoadTestEnable(CommonExt.enReadFrom ReadFrom)
        {
            // CSV loads enable flags from the CSV loader; any other source falls through to the
            // INI loader.
            if (ReadFrom == CommonExt.enReadFrom.CSV)
            {
                CSV_LoadTestEnable();
                return;
            }
            INI_LoadTestEnable();
        }
        #endregion
    }
}
