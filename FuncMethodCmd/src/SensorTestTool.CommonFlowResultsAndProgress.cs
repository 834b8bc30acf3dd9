/*
 * Turns sensor-test results passed in as interop structs into per-item report tables, console
 * lines and main-form messages for the selected device. It also switches the panel test pattern
 * and progress bar while tests run. Each show_*_result method loads that item's entry from
 * ArrTestResult, rebuilds its DataTable page and row headers, and sets iFailCnts from is_pass. It
 * then reports that count through vfTestDataGridShowResult and writes the entry back into
 * ArrTestResult. test_progress is the progress callback: it first lets the two pattern helpers
 * change the display, then maps the item code to TestItemNameDefine and posts status and progress
 * messages. The fixture, EDID and GPIO v3 routines drive hardware checks directly and report
 * through the same tables and the generated log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonExt;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;
using static FuncMethodCmd.GBV;
using static FuncMethodCmd.CommonFlow;
using System.Runtime.CompilerServices;
using ThirdPartyTools;

namespace FuncMethodCmd
{
    public partial class SensorTestTool
    {
        #region ("!@# SensorTestTool - FormSensor Show Test Result")
        /// <summary>
        /// Builds one "P2P_Delta" page with a column per X and a row per Y, each cell holding the
        /// raw frame value of that node. Exactly 90000 elements are copied from each native
        /// pointer, so both buffers are expected to hold at least that many, and X times Y must
        /// stay within 90000 for the indexing below.
        /// </summary>
        void show_p2p_test_result(ref CommonFlow.SensorTest.p2p_test_result result, IntPtr data)
        {
            int width = result.X; int height = result.Y;

            int[] frame_raw_2D = new int[90000];
            byte[] node_failed_2D = new byte[90000];

            #region ("!@#$ Store DataGridView - 1D size 90000")
            Marshal.Copy(result.frame_raw, frame_raw_2D, 0, frame_raw_2D.Length);
            Marshal.Copy(result.node_failed, node_failed_2D, 0, node_failed_2D.Length);
            #endregion

            //=====================================================================

            var rtnStu = ArrTestResult[TestItemNameDefine.ST_P2P_TEST];
            // All four report arrays are replaced with one-page versions, so pages from an earlier
            // run are dropped and IsReportNull marks page 0 as holding data.
            rtnStu.ReportPageName = new string[1] { "P2P_Delta" };
            rtnStu.RowHeaderName = new string[1][];
            rtnStu.DT_ReportArr = new DataTable[1];
            rtnStu.IsReportNull = Enumerable.Repeat(false, 1).ToList();

            #region ("!@#$ Set DataGridView - Columns Name")
            rtnStu.DT_ReportArr[0] = new DataTable();
            for (int i = 0; i < width; i++)
            {
                // Column names are 1-based: width 3 gives X_1, X_2 and X_3.
                rtnStu.DT_ReportArr[0].Columns.Add(string.Format("X_{0}", i + 1), typeof(string));
            }
            #endregion

            #region ("!@#$ Set DataGridView - New DataRow (Loop) by Row (RN & Y)")
            rtnStu.RowHeaderName[0] = new string[height];
            for (int i = 0; i < height; i++)
            {
                var r = rtnStu.DT_ReportArr[0].NewRow();
                // ItemArray has one entry per column, so each new row starts as width empty
                // strings before it is added to the table.
                for (int j = 0; j < r.ItemArray.Length; j++) // set every column value
                {
                    r[j] = "";
                }
                rtnStu.DT_ReportArr[0].Rows.Add(r);

                // Row headers are 1-based like the columns, so row index 0 is labelled Y_1.
                rtnStu.RowHeaderName[0][i] = string.Format("Y_{0}", i + 1);
            }


            #endregion

            #region ("!@#$ Fill in data - 1D both 1D (frame_raw_2D & DGV) and node_failed_2D")
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    // Nodes are stored row-major. With width 3, the node at row i=1, column j=2 is
                    // idx 2 + 1*3 = 5. A node whose fail byte is 1 gets a leading asterisk, so raw
                    // value 120 shows as "*120" when failed and "120" otherwise.
                    int idx = j + i * width;
                    rtnStu.DT_ReportArr[0].Rows[i][j] = string.Format((node_failed_2D[idx] == (byte)1 ? "*{0}" : "{0}"), frame_raw_2D[idx]);
                }
            }
            #endregion


            #region ("!@#$ Store result back")
            // The fail count is 0 or 1, taken from the overall pass flag rather than the number of
            // failed nodes. It goes to the grid before the entry is stored back, and
            // Check_Fixture_Each_Test runs after storing.
            rtnStu.iFailCnts = result.is_pass ? 0 : 1;
            vfTestDataGridShowResult(FunType.GUI_STATUS, TestItemNameDefine.ST_P2P_TEST, rtnStu.iFailCnts, true);
            ArrTestResult[TestItemNameDefine.ST_P2P_TEST] = rtnStu;

            Check_Fixture_Each_Test();
            #endregion

            #region ("!@# Show the Log and change label color")
            // Only the PASS/NG verdict is written to the console; the node table is not logged
            // here.
            StaticVar.LogWriteLine(ConsoleLogType.MUST_SHOW, "************Sensor Test - P2P************");
            if (result.is_pass)
            {
                StaticVar.LogWriteLine(ConsoleLogType.MUST_SHOW, "Result: PASS");
            }
            else
            {
                StaticVar.LogWriteLine(ConsoleLogType.MUST_SHOW, "Result: NG");
            }
            #endregion
        }
        /// <summary>
        /// Shows one "Test Result" column with a row per MPResult_PowerTest member, in the order
        /// EnumToList returns them. Unlike the P2P and FW methods, it reuses the existing
        /// RowHeaderName and IsReportNull instead of reallocating them, so both must already have
        /// an element 0.
        /// </summary>
        void show_power_test_result(ref CommonFlow.SensorTest.power_test_result result, IntPtr data)
        {
            var rtnStu = ArrTestResult[TestItemNameDefine.ST_POWER_TEST];
            var TestItemArr = EnumTool.EnumToList<MPResult_PowerTest>();
            rtnStu.RowHeaderName[0] = new string[TestItemArr.Count()];

            #region ("!@#$ Store DataGridView - 2D dt 1D arr")
            rtnStu.DT_ReportArr = new DataTable[1];
            rtnStu.DT_ReportArr[0] = new DataTable();
            #endregion

            #region ("!@#$ Store DataGridView - New Columns Name with test item title")
            string colName = "Test Result"; // to change it by each page
            rtnStu.DT_ReportArr[0].Columns.Add(colName, typeof(string));
            #endregion


            #region ("!@#$ Store DataGridView - New Row by item name and data")
            for (int iR = 0; iR < TestItemArr.Count(); iR++)
            {
                MPResult_PowerTest item = TestItemArr.ToArray()[iR];

                // Each row is added with "0" first and then gets rowValue at the end of this
                // iteration; row iR, its header and that cell share one index.
                var r = rtnStu.DT_ReportArr[0].NewRow();
                r[colName] = "0";
                rtnStu.DT_ReportArr[0].Rows.Add(r);
                rtnStu.RowHeaderName[0][iR] = item.ToString();

                string rowValue = null;
                switch (item)
                {
                    // When the header does not match, both voltage-detect rows read "*Not
                    // Support". Otherwise the flag row shows the flag byte as two hex digits: 0x05
                    // gives "OK(0x05)" when flag_matched and "*NG(0x05)" when not.
                    case MPResult_PowerTest.VDD33_Low_Voltage_Detect_Flag:
                    {
                        if (!result.header_matched)
                        {
                            rowValue = "*Not Support";
                        }
                        else
                        {
                            rowValue = result.flag_matched ? string.Format("OK({0})", "0x" + result.vdd33_lvd_flag.ToString("X2")) : string.Format("*NG({0})", "0x" + result.vdd33_lvd_flag.ToString("X2"));
                        }
                    }
                    break;
                    case MPResult_PowerTest.VDD33_Low_Voltage_Detect_Sel:
                    {
                        if (!result.header_matched)
                        {
                            rowValue = "*Not Support";
                        }
                        else
                        {
                            // The level-select row shows the raw byte in hex and carries no OK/NG
                            // marking of its own.
                            rowValue = "0x" + result.vdd33_lvd_level_sel.ToString("X2");
                        }
                    }
                    break;
                    // Members without a case leave rowValue null.
                    default:
                    {
                    }
                    break;
                }

                rtnStu.DT_ReportArr[0].Rows[iR][0] = rowValue;
                rtnStu.IsReportNull[0] = false;
            }
            #endregion

            #region ("!@#$ Store result back")
            // As in the P2P view, iFailCnts is 1 on any failure and 0 on pass.
            rtnStu.iFailCnts = result.is_pass ? 0 : 1;
            vfTestDataGridShowResult(FunType.GUI_STATUS, TestItemNameDefine.ST_POWER_TEST, rtnStu.iFailCnts, true, string.Empty);
            ArrTestResult[TestItemNameDefine.ST_POWER_TEST] = rtnStu;
            #endregion

            #region ("!@# Show the Log and change label color")
            StaticVar.LogWriteLine(ConsoleLogType.MUST_SHOW, "************Sensor Test - Power************");
            if (result.is_pass)
            {
                StaticVar.LogWriteLine(ConsoleLogType.MUST_SHOW, "Result: PASS");
            }
            else
            {
                StaticVar.LogWriteLine(ConsoleLogType.MUST_SHOW, "Result: NG");
            }
            #endregion
        }

        /// <summary>
        /// Uses the same layout as the power view: one "Test Result" column, a row per
        /// MPResult_SRAMBist member, and the pre-existing RowHeaderName and IsReportNull. Only the
        /// CRC member has a case; any other member keeps a null rowValue.
        /// </summary>
        void show_sram_test_result(ref CommonFlow.SensorTest.sram_test_result result, IntPtr data)
        {
            var rtnStu = ArrTestResult[TestItemNameDefine.ST_SRAM_TEST];
            var TestItemArr = EnumTool.EnumToList<MPResult_SRAMBist>();
            rtnStu.RowHeaderName[0] = new string[TestItemArr.Count()];

            #region ("!@#$ Store DataGridView - 2D dt 1D arr")
            rtnStu.DT_ReportArr = new DataTable[1];
            rtnStu.DT_ReportArr[0] = new DataTable();
            #endregion

            #region ("!@#$ Store DataGridView - New Columns Name with test item title")
            string colName = "Test Result"; // to change it by each page
            rtnStu.DT_ReportArr[0].Columns.Add(colName, typeof(string));
            #endregion


            #region ("!@#$ Store DataGridView - New Row by item name and data")
            for (int iR = 0; iR < TestItemArr.Count(); iR++)
            {
                MPResult_SRAMBist item = TestItemArr.ToArray()[iR];

                var r = rtnStu.DT_ReportArr[0].NewRow();
                r[colName] = "0";
                rtnStu.DT_ReportArr[0].Rows.Add(r);
                rtnStu.RowHeaderName[0][iR] = item.ToString();

                string rowValue = null;
                switch (item)
                {
                    case MPResult_SRAMBist.CRC:
                    {
                        // The unsupported text here has no asterisk, unlike the power view. A
                        // supported result prints the 32-bit return value as eight hex digits, so
                        // 0x1A2B becomes "0x00001A2B".
                        if (!result.is_support)
                        {
                            rowValue = "Not Support";
                        }
                        else
                        {
                            rowValue = "0x" + result.return_value.ToString("X8");
                        }
                    }
                    break;
                }

                rtnStu.DT_ReportArr[0].Rows[iR][0] = rowValue;
                rtnStu.IsReportNull[0] = false;
            }
            #endregion

            #region ("!@#$ Store result back")
            rtnStu.iFailCnts = result.is_pass ? 0 : 1;
            vfTestDataGridShowResult(FunType.GUI_STATUS, TestItemNameDefine.ST_SRAM_TEST, rtnStu.iFailCnts, true, string.Empty);
            ArrTestResult[TestItemNameDefine.ST_SRAM_TEST] = rtnStu;
            #endregion

            #region ("!@# Show the Log and change label color")
            StaticVar.LogWriteLine(ConsoleLogType.MUST_SHOW, "************Sensor Test - SRAM************");
            if (result.is_pass)
            {
                StaticVar.LogWriteLine(ConsoleLogType.MUST_SHOW, "Result: PASS");
            }
            else
            {
                StaticVar.LogWriteLine(ConsoleLogType.MUST_SHOW, "Result: NG");
            }
            #endregion
        }

        /// <summary>
        /// Builds no table rows; it allocates an empty one-page report and hands the firmware
        /// version and per-block CRCs to the upgrade state of device slot 1.
        /// </summary>
        void show_fw_fixed_result(ref CommonFlow.SensorTest.fw_fixed_result result, IntPtr data)
        {
            var rtnStu = ArrTestResult[TestItemNameDefine.ST_FW_FIXED];
            rtnStu.ReportPageName = new string[1];
            rtnStu.RowHeaderName = new string[1][];
            rtnStu.DT_ReportArr = new DataTable[1];
            rtnStu.DT_ReportArr[0] = new DataTable();
            rtnStu.IsReportNull = Enumerable.Repeat(false, 1).ToList();


            // Firmware verify need to pass vadiate result to firmware file. so fw_fixed must be tested after fw_version and fw_main_blocks tested
            LocalVariable.VarUpgrade_Multi.DevInfo[1].FW_Ver = result.fw_ver.AsEnumerable<byte>().ToArray();
            // Only the first block_num CRCs are kept; if block_num exceeds the array length, Take
            // returns every element.
            LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes = result.crc.AsEnumerable<UInt32>().Take<UInt32>((int)result.block_num).ToList();

            #region ("!@#$ Store result back")
            rtnStu.iFailCnts = result.is_pass ? 0 : 1;
            vfTestDataGridShowResult(FunType.GUI_STATUS, TestItemNameDefine.ST_FW_FIXED, rtnStu.iFailCnts, false, string.Empty);
            ArrTestResult[TestItemNameDefine.ST_FW_FIXED] = rtnStu;
            #endregion

            #region ("!@# Show the Log and change label color")
            StaticVar.LogWriteLine(ConsoleLogType.MUST_SHOW, "************Sensor Test - FW Fixed************");
            if (result.is_pass)
            {
                StaticVar.LogWriteLine(ConsoleLogType.MUST_SHOW, "Result: PASS");
            }
            else
            {
                StaticVar.LogWriteLine(ConsoleLogType.MUST_SHOW, "Result: NG");
            }
            #endregion
        }
        #endregion

        #region ("!@#$ SensorTestTool - FormSensor Test Progress")
        // short test pattern control
        private void short_test_ui_pattern(int item, byte progress)
        {
            // Runs only at the start of the short test (progress 0) or when item equals 6 with
            // progress 100. It reloads the pattern switch from the short-test spec into
            // bIsPatternEnable, which wait_test_ui_pattern reads again afterwards, and returns
            // when the switch is off.
            if ((item == (int)TestItemNameDefine.ST_SHORT_TEST && progress == 0) ||
               (item == 6 && progress == 100))
            {//before start short test(&stop when short test done)
                GetSpecData(ArrTestResult[TestItemNameDefine.ST_SHORT_TEST].SPEC, INI_Name_ShortTest.Item_ShortTestPattern.ToString(), out LocalVariable.VarSenTest_Multi.bIsPatternEnable);
                if (LocalVariable.VarSenTest_Multi.bIsPatternEnable == false)
                {
                    return;
                }
                int ShortTest_DelayTime;
                GetSpecData(ArrTestResult[TestItemNameDefine.ST_SHORT_TEST].SPEC, INI_Name_ShortTest.Item_Short_Test_Delay_Time.ToString(), out ShortTest_DelayTime);
                string ShortPattern;
                GetSpecData(ArrTestResult[TestItemNameDefine.ST_SHORT_TEST].SPEC, INI_Name_ShortTest.Item_Short_Pattern.ToString(), out ShortPattern);
                // Enum.Parse needs the spec text to match an enPatternType name exactly, or it
                // throws.
                LocalVariable.VarSenTest_Multi.shortPatternType = (enPatternType)Enum.Parse(typeof(enPatternType), ShortPattern);

                // At progress 0, the chosen pattern is sent and the thread then blocks for the
                // configured delay, so the image is set before the short test runs. Any other
                // progress that reaches here sends the panel-test request with the same pattern
                // type.
                if (progress == 0)
                {//before start short test
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MAC_UI_CONTROL, (IntPtr)enMacUiCtrlType.Short_Pattern, (IntPtr)LocalVariable.VarSenTest_Multi.shortPatternType);
                    MyTool.Delay_ms(ShortTest_DelayTime);
                }
                else
                {//after start short test
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MAC_UI_CONTROL, (IntPtr)enMacUiCtrlType.PanelTest_White_Red_Green_Blue, (IntPtr)LocalVariable.VarSenTest_Multi.shortPatternType);
                }
            }
        }

        //wait test pattern control
        private void wait_test_ui_pattern(int item, byte progress)
        {
            // Returns early unless the mode is self or mutual sense and the item is the short or
            // grid test. Reaching the message step also needs the short-test pattern switch off;
            // with it on, short_test_ui_pattern already drives the display.
            if (LocalVariable.VarSenTest_Multi.SensorTestMode != enSensorTest.SELF_SENSE && LocalVariable.VarSenTest_Multi.SensorTestMode != enSensorTest.MUTUAL_SENSE)
            {//such as grid reset/FPC/Toggle/P2P/Power/Signature test can"t use pattern form test, but can test pattern when include short test
                return;
            }
            if (item != (int)TestItemNameDefine.ST_SHORT_TEST && item != (int)TestItemNameDefine.ST_GRID_TEST)
            {//Short test and grid test need test pattern
                return;
            }

            // The switch is re-read from the short-test spec even when the item is the grid test,
            // so one setting governs both items.
            GetSpecData(ArrTestResult[TestItemNameDefine.ST_SHORT_TEST].SPEC, INI_Name_ShortTest.Item_ShortTestPattern.ToString(), out LocalVariable.VarSenTest_Multi.bIsPatternEnable);
            if (LocalVariable.VarSenTest_Multi.bIsPatternEnable == true)
            {//short test already style patter test, don't need change pattern control style, if not, need change
                return;
            }
            #region ("!@#$ Change ui pattern")
            // Progress 0 (Begin) shows the white image and 100 (End) sends ST_Close; mid-test
            // percentages leave the image as it is.
            if (progress == 0)
            {//after start short test
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MAC_UI_CONTROL, (IntPtr)enMacUiCtrlType.WHITE_IMG, IntPtr.Zero);
            }
            else if (progress == (int)eProgress.End)
            {//after short test done
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MAC_UI_CONTROL, (IntPtr)enMacUiCtrlType.ST_Close, IntPtr.Zero);
            }
            #endregion
        }

        /// <summary>
        /// Progress callback for a running test item. The pattern helpers run first with the raw
        /// item code, before mapping, so they act even for codes the switch below rejects.
        /// </summary>
        void test_progress(int _item, byte progress, IntPtr data)
        {
            #region ("!@#$ Change UI pattern")
            short_test_ui_pattern(_item, progress);
            wait_test_ui_pattern(_item, progress);
            #endregion

            #region ("!@#$ Enum TestItemNameDefine  Convert  _item")
            TestItemNameDefine item;
            // Translates the DLL's item numbering into TestItemNameDefine; any unlisted code
            // returns here without sending any status or progress message.
            switch ((TestItemNameFromDLL)_item)
            {
                case TestItemNameFromDLL.ST_SHORT_TEST:
                    item = TestItemNameDefine.ST_SHORT_TEST;
                    break;
                case TestItemNameFromDLL.ST_ADC_TEST:
                    item = TestItemNameDefine.ST_ADC_TEST;
                    break;
                case TestItemNameFromDLL.ST_GPIO_TEST:
                    item = TestItemNameDefine.ST_GPIO_TEST;
                    break;
                case TestItemNameFromDLL.ST_GRID_TEST:
                    item = TestItemNameDefine.ST_GRID_TEST;
                    break;
                case TestItemNameFromDLL.ST_SIGNATURE_TEST:
                    item = TestItemNameDefine.ST_SIGNATURE_TEST;
                    break;
                case TestItemNameFromDLL.ST_SENSOR_SPEED_TEST:
                    item = TestItemNameDefine.ST_SENSOR_SPEED_TEST;
                    break;
                case TestItemNameFromDLL.ST_POWER_TEST:
                    item = TestItemNameDefine.ST_POWER_TEST;
                    break;
                case TestItemNameFromDLL.ST_P2P_TEST:
                    item = TestItemNameDefine.ST_P2P_TEST;
                    break;
                case TestItemNameFromDLL.ST_PEAK_TEST:
                    item = TestItemNameDefine.ST_PEAK_TEST;
                    break;
                case TestItemNameFromDLL.ST_MAPPING_TEST:
                    item = TestItemNameDefine.ST_MAPPING_TEST;
                    break;
                case TestItemNameFromDLL.ST_FPC_TEST:
                    item = TestItemNameDefine.ST_FPC_TEST;
                    break;
                case TestItemNameFromDLL.ST_SRAM_TEST:
                    item = TestItemNameDefine.ST_SRAM_TEST;
                    break;
                case TestItemNameFromDLL.ST_FW_FIXED:
                    item = TestItemNameDefine.ST_FW_FIXED;
                    break;
                default:
                    return;
            }
            #endregion

            #region ("!@# Combine the test item and progress")
            // In SENSEE_OFF mode, FPC test progress is not reported at all.
            if (LocalVariable.VarSenTest_Multi.SensorTestMode == enSensorTest.SENSEE_OFF && item == TestItemNameDefine.ST_FPC_TEST) return;
            // notice: 0 CMD (Begin), 1~98 Percent, 100 CMD (End)

            if (progress == (int)eProgress.Begin)
            { // update SequenceNumber, result
                // At Begin, the main form gets the item's iTestSequence and the Testing value
                // joined by a comma, addressed to the selected device.
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MAIN_TEST_STATUS, (IntPtr)m_iSelectedDev, string.Format("{0},{1}", ArrTestResult[item].iTestSequence, MultiSenTest_VAR.TestResult.Testing));

                if (item == TestItemNameDefine.ST_SHORT_TEST && LocalVariable.VarSenTest_Multi.NowStation == SensorTestStation.FPC)
                {//Test FPC, show FPC warning message to notify user to retest Shore Test
                    // Only the first FPC warning string is shown, so lsFPC_Warning must hold at
                    // least one entry when the FPC station runs a short test.
                    string warnMessage = LocalVariable.VarSenTest_Multi.lsFPC_Warning[0];
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MAIN_ERROR_CODE_MSG, "Tip", warnMessage);
                }
            }

            // Every accepted call, Begin included, sends the result-change message with 100 and
            // then the progress value. subMsg pairs item and device, for example "ST_GRID_TEST:1"
            // for device 1.
            var subMsg = string.Format("{0}:{1}", item, m_iSelectedDev);
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_TSET_RESULT_CHANGE, (IntPtr)100, (IntPtr)m_iSelectedDev);

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MAIN_PROGRESS_BAR, (IntPtr)progress, subMsg);
            #endregion
        }
        #endregion

        #region ("!@#$ SensorTestTool.Fixture")
        /// <summary>
        /// Runs the LCM fixture check between opening and stopping the read monitor, and adds one
        /// to the total fail count on failure. It then recreates the HID handle from the selected
        /// device's path. It always returns 0, so a failure shows only through iTotalFailCounts.
        /// </summary>
        int fixture_Check(IntPtr genlog)
        {
            m_GBV_globe.m_Flow.g_OpenReadMonitor();
            if (Check_LCM_Fixture(genlog) == false)
            {
                LocalVariable.VarSenTest_Multi.iTotalFailCounts++;
            }
            m_GBV_globe.m_Flow.g_StopReadMonitor(100);
            m_GBV_globe.m_Flow.m_HID_API.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);
            return 0;
        }
        /// <summary>
        /// Reads the EDID of the monitor in use and packs its manufacturer and product bytes into
        /// one value. Returns 0 on success and -61 when no EDID, or one of 60 bytes or fewer, comes
        /// back; edid then stays 0.
        /// </summary>
        int get_edid(ref uint edid, IntPtr data)
        {
            edid = 0;
            var lsUsingMonitorEDID = new List<byte[]>();
            // The query runs on a separate task, but Wait blocks this thread until it finishes, so
            // the call stays synchronous.
            Task Get_UsingMonitorEDIDTask = new Task(() =>
            {
                m_GBV_globe.m_Method_CMD.Get_UsingMonitorEDID(ref lsUsingMonitorEDID);
            });
            Get_UsingMonitorEDIDTask.Start();
            Get_UsingMonitorEDIDTask.Wait();

            if ((lsUsingMonitorEDID.Count == 0) || (lsUsingMonitorEDID[0].Length <= 60))
            {
                return -61; // Get EDID fail
            }

            // EDID bytes 8-9 hold the manufacturer ID and 10-11 the product code, and each pair is
            // printed high byte first. For bytes 8 to 11 = 0x12, 0x34, 0x56, 0x78, this gives
            // "3412", "7856" and edid 0x34127856.
            LocalVariable.VarSenTest_Multi.sManufactureCode = lsUsingMonitorEDID[0][9].ToString("X2") + lsUsingMonitorEDID[0][8].ToString("X2");
            LocalVariable.VarSenTest_Multi.sProductCode = lsUsingMonitorEDID[0][11].ToString("X2") + lsUsingMonitorEDID[0][10].ToString("X2");
            edid = Convert.ToUInt32(((uint)lsUsingMonitorEDID[0][9] << 24) + ((uint)lsUsingMonitorEDID[0][8] << 16) + ((uint)lsUsingMonitorEDID[0][11] << 8) + (lsUsingMonitorEDID[0][10]));

            return 0;
        }
        #endregion

        #region ("GPIO Version 3.0")
        /// <summary>
        /// Runs the GPIO checks listed in INI_Name_GPIOTest one by one and writes a row per
        /// displayed item. Failures are counted into iFailCnts, and a line per item is appended to
        /// the generated log. It then writes the GPIO summary and switches touch mode back to
        /// normal.
        /// </summary>
        private void gpio_test_v3(IntPtr genlog, IntPtr data)
        {
            var rtnStu = ArrTestResult[TestItemNameDefine.ST_GPIO_TEST];

            #region ("!@#$ Set DataGridView - Columns Name")
            rtnStu.iFailCnts = 0;
            rtnStu.RowHeaderName = new string[1][];
            rtnStu.DT_ReportArr = new DataTable[1];
            rtnStu.DT_ReportArr[0] = new DataTable();
            rtnStu.IsReportNull = Enumerable.Repeat(false, 1).ToList();
            string colName = "Test Result";
            rtnStu.DT_ReportArr[0].Columns.Add(colName, typeof(string));
            #endregion

            var TestItemArr = EnumTool.EnumToList<INI_Name_GPIOTest>();
            // The header array is sized for all enum members, but rIndx advances only for
            // displayed items, so the entries after the last displayed row stay null.
            rtnStu.RowHeaderName[0] = new string[TestItemArr.Count()];
            int rIndx = 0,
                rCnts = TestItemArr.Count();

            #region ("!@#$ Update main layout")
            // item holds the GPIO test name and device joined by a colon; it is sent with the
            // progress bar message after the loop.
            string item = string.Format("{0}:{1}", TestItemNameDefine.ST_GPIO_TEST, SelectedDev);
            #endregion


            #region ("!@#$ Init test result")
            string testResult = "";
            string testDetailResult = "";
            // The three group flags start true, so a disabled or unreached group is reported to
            // GpioTest_V3 as passed.
            bool resultINT = true;
            bool resultBridgePin = true;
            bool resultUART = true;
            bool resultItem = true;
            #endregion

            #region ("!@#$ Start logging process")
            m_GBV_globe.m_Method_CMD.vfSetAckMode_Dis();
            string stepString = "";
            string detailString = "";
            // With spaced logging, the title is padded to 33 characters, and item lines below use
            // a 27-character left-aligned name field.
            string logTitle = StaticVar.bShowLogWithSpace ? ThirdPartyTools.StringTool.AppendRight(string.Format("      (Test Result)"), 33, ' ') : "(Test Result)";
            detailString += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_GPIO_TEST, "{0},\n", logTitle);
            #endregion


            #region ("!@#$ Start Test GPIO - Normal Case")
            foreach (INI_Name_GPIOTest TestItem in TestItemArr)
            {
                if (!TestItem.ToString().Contains("_BridgePin")) // Item "_BridgePin", don"t display on test result
                {
                    var r = rtnStu.DT_ReportArr[0].NewRow();
                    r[colName] = "0";
                    rtnStu.DT_ReportArr[0].Rows.Add(r);
                    rtnStu.RowHeaderName[0][rIndx] = TestItem.ToString();
                    // resultItem and both strings are reset for each item, so one item's failure
                    // text does not carry into the next.
                    resultItem = true;
                    testResult = "";
                    testDetailResult = "";

                    bool bEnableCase;
                    // The spec entry is found by the enum member's name. Int_Pin and
                    // BothSide_Reset_Pin are enabled by any combo value other than "OFF"; every
                    // other item uses its bTestEn flag.
                    var _spec = rtnStu.SPEC.Find(x => x.Name.Equals(TestItem.ToString()));
                    if (TestItem == INI_Name_GPIOTest.Item_Int_Pin || TestItem == INI_Name_GPIOTest.Item_BothSide_Reset_Pin)
                    {
                        bEnableCase = (_spec.ComboBoxSelect.Equals("OFF") ? false : true);
                    }
                    else
                    {
                        bEnableCase = _spec.bTestEn;
                    }

                    // A disabled item keeps resultItem true, so it is written as a passing row
                    // with text "Not Test".
                    if (bEnableCase == false)
                    {
                        testResult = string.Format("Not Test");
                    }


                    if (bEnableCase)
                    {
                        switch (TestItem)
                        {
                            #region ("!@# GPIO test item in Legacy")
                            // WakeUp and unlisted items set only the detail text, while testResult
                            // stays empty and resultItem true. Their cell is therefore blank and
                            // they count as passed.
                            case INI_Name_GPIOTest.Item_WakeUp_Pin:
                            {
                                testDetailResult = string.Format("Not Support");
                            }
                            break;
                            case INI_Name_GPIOTest.Item_Int_Pin:
                            {
                                resultItem = I2C_INT_Pin_Test_Func(FunType.GUI_STATUS, ref testDetailResult, TestItem.ToString());
                                resultINT = resultItem;
                                testResult = (resultItem == true) ? "OK" : "NG";
                            }
                            break;
                            case INI_Name_GPIOTest.Item_BothSide_Reset_Pin:
                            {
                                // The NACK flag stays raised for the whole reset-pin sequence and
                                // is lowered only after the pin is re-enabled and the delay ends.
                                LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME = true;

                                // check enable reset-pin case
                                byte[] _Buffer;
                                m_GBV_globe.m_Flow.Get_KernelVersion_API(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, out _Buffer);
                                // The check reads byte 1 of g_InBuffer after each
                                // Get_KernelVersion_API call. The enable step expects 0xA3, and
                                // the disable step, run only when the enable step passes, expects
                                // 0xF0.
                                if (LocalVariable.Var_Multi.g_InBuffer[1] != 0xA3)
                                { //tp return data is not correct, so test is fail
                                    resultItem = false;
                                    testDetailResult = string.Format("Reset-Pin Test En Fail! ");
                                }
                                else // check disable reset-pin case
                                {
                                    m_GBV_globe.m_Method_CMD.SetBridge_Reset_Pin_Status(Command._SWITCH.Dis);

                                    m_GBV_globe.m_Flow.Get_KernelVersion_API(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, out _Buffer);
                                    if (LocalVariable.Var_Multi.g_InBuffer[1] != 0xF0)
                                    { //tp return data is correct, so test is fail
                                        resultItem = false;
                                        testDetailResult = string.Format("Reset-Pin Test Dis Fail!");
                                    }
                                }

                                // ensure resetpin configure and tp state are recovered
                                m_GBV_globe.m_Method_CMD.SetBridge_Reset_Pin_Status(Command._SWITCH.En);
                                MyTool.Delay_ms(1100); //tp reset needs at least 2500ms, whereas 1100ms is from tp reset timimg tRSP
                                LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME = false;

                                resultBridgePin = resultItem;
                                testResult = (resultItem == true) ? "OK" : "NG";
                            }
                            break;
                            #endregion

                            #region ("!@# GPIO test item in Serial")
                            case INI_Name_GPIOTest.Item_BothWide_UART_FW_or_OPT_or_FPC:
                            {
                                // if UART_Mode==FW_Upgrade, then try again only checking both wide tx rx gpio fw upgrade mode
                                int returnValue = -1;
                                // The reverse direction is tried only if the first passes. On
                                // failure, returnValue from the last run is shown in hex, so 5
                                // gives "Return Value 0x05".
                                bool UART_Test_Result = m_GBV_globe._DeviceMain.UART_Test(DataDirect._W2R, out returnValue);
                                if (UART_Test_Result)
                                {
                                    UART_Test_Result &= m_GBV_globe._DeviceMain.UART_Test(DataDirect._R2W, out returnValue);
                                }
                                resultItem = UART_Test_Result;
                                testDetailResult = UART_Test_Result ? "" : string.Format("Return Value 0x{0:X2}", returnValue);
                                resultUART = resultItem;
                                testResult = (resultItem == true) ? "OK" : "NG";
                            }
                            break;
                            #endregion

                            default:
                            {
                                testDetailResult = string.Format("Not Support");
                            }
                            break;
                        }
                    }

                    // A failed item adds one to iFailCnts and shows an asterisk plus its detail
                    // text, for example "*Reset-Pin Test Dis Fail!". A passed item shows
                    // testResult, and its log line omits the detail part.
                    if (resultItem == false)
                    {
                        rtnStu.iFailCnts += 1;
                        if (StaticVar.bShowLogWithSpace)
                        {
                            detailString += GenLog.format_str_helper(GenLog.Format_Layer.INFO, string.Format("      {0,-27},{1}, ({2})\n", TestItem.ToString(), testResult, testDetailResult));
                        }
                        else
                        {
                            detailString += GenLog.format_str_helper(GenLog.Format_Layer.INFO, string.Format("{0},{1},({2})\n", TestItem.ToString(), testResult, testDetailResult));
                        }
                        rtnStu.DT_ReportArr[0].Rows[rIndx][0] = "*" + testDetailResult;
                    }
                    else
                    {
                        if (StaticVar.bShowLogWithSpace)
                        {
                            detailString += GenLog.format_str_helper(GenLog.Format_Layer.INFO, string.Format("      {0,-27},{1},\n", TestItem.ToString(), testResult));
                        }
                        else
                        {
                            detailString += GenLog.format_str_helper(GenLog.Format_Layer.INFO, string.Format("{0},{1},\n", TestItem.ToString(), testResult));
                        }
                        rtnStu.DT_ReportArr[0].Rows[rIndx][0] = testResult;
                    }
                    rIndx++;
                    rtnStu.IsReportNull[0] = false;
                }
            }
            #endregion

            #region ("!@#$ Update main layout")
            // The progress message carries the number of INI_Name_GPIOTest members as its value,
            // paired with the item string built above.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MAIN_PROGRESS_BAR, (IntPtr)TestItemArr.Count(), item);
            vfTestDataGridShowResult(FunType.GUI_STATUS, TestItemNameDefine.ST_GPIO_TEST, rtnStu.iFailCnts, true, string.Empty);
            ArrTestResult[TestItemNameDefine.ST_GPIO_TEST] = rtnStu;
            #endregion

            #region ("!@#$ Complete logging process")
            // stepString holds only the formatted blank lines, which are written to the log ahead
            // of the per-item details.
            stepString += GenLog.format_str_helper(GenLog.Format_Layer.INFO, "\n\n");
            GenLog.SensorTest.AddTestLogStr(genlog, stepString, stepString.Length);                                //添加文本 2020.08.01
            GenLog.SensorTest.AddTestLogStr(genlog, detailString, detailString.Length);                            //添加文本 2020.08.01
            #endregion

            #region ("!@# Write gpio result to test log and restore touch mode")
            // The summary receives overall pass as zero failures, plus the UART, INT and
            // bridge-pin flags. Touch mode is set back to normal only after this log entry is
            // written.
            GenLog.SensorTest.GpioTest_V3(genlog, rtnStu.iFailCnts == 0, resultUART, resultINT, resultBridgePin, true);
            m_GBV_globe._DeviceMain.SetTouchMode_API(TouchMode.NormalMode, Command._SWITCH.Dis);
            #endregion
        }
        #endregion

    }
}
