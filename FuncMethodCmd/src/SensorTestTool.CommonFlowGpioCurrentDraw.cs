/*
 * Runs a set of sensor tests on the selected device and records each outcome in three places: a
 * one-column report table, the genlog log buffer and a result grid. The tests are GPIO checks,
 * repeated bridge current readings and the paint-pattern drawing tests, and there is also a short
 * FPC warning popup. Each test takes its TestStatus from ArrTestResult by item key, resets the
 * fail count, runs its device steps and adds a text line per sub-item. It then writes the text to
 * genlog, shows the fail count through vfTestDataGridShowResult and stores the status back under
 * the same key. Device I/O is wrapped between g_OpenReadMonitor and g_StopReadMonitor(100), and
 * the HID handle is then created again from the selected device's path.
 */
using CommonExt;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ThirdPartyTools;
using static FuncMethodCmd.GenLog.SensorTest;

namespace FuncMethodCmd
{
    public partial class SensorTestTool
    {
        /// <summary>
        /// Reads the GPIO status from ArrTestResult, adds one report row for every real test item,
        /// fills it with "Not Test", "OK" or "*" plus a message, and keeps the per-category flags
        /// that are passed to GpioTest_V6. Callers reach it through gpio_test, which owns the read
        /// monitor and the HID handle.
        /// </summary>
        void gpio_test_v6(IntPtr genlog, IntPtr data)
        {
            #region Original Code

            MultiSenTest_VAR.TestStatus Result = ArrTestResult[TestItemNameDefine.ST_GPIO];
            Result.iFailCnts = 0;
            Result.RowHeaderName = new string[1][];
            Result.DT_ReportArr = new DataTable[1];
            Result.DT_ReportArr[0] = new DataTable();
            // One entry per report table; it starts as false and is set to false again after each
            // row is added.
            Result.IsReportNull = new int[1].Select(x => { return false; }).ToList();
            string ColumnsName = "Test Result";
            Result.DT_ReportArr[0].Columns.Add(ColumnsName, typeof(string));

            #region Pre Param

            // The enum order decides the order of the report rows. The header array is sized to
            // the full enum count, but only non-skipped items fill a slot. For example, with 10
            // members of which 3 are sub-settings, the last 3 header slots stay empty.
            IEnumerable<INI_Name_GPIOTest> values_TestItemGPIO = EnumTool.EnumToList<INI_Name_GPIOTest>();
            Result.RowHeaderName[0] = new string[values_TestItemGPIO.Count()];
            int iTimes = 0;
            int loopCnts = values_TestItemGPIO.Count();
            string strErrItem = "";
            string strErrMsg = "";
            bool boolResult = true;
            // Each category flag starts true and is changed only by a checked item, so a category
            // whose items are all not tested still reaches GpioTest_V6 as passed.
            bool boolDirectionPins = true, boolBitMask = true, boolCheckValue = true;
            bool boolInterruptionPin = true;
            bool bResetPin = true;
            // Ack mode is turned off and the device is put into sense/idle before any GPIO
            // command, and the 100 ms delay lets that settle first.
            m_GBV_globe.m_Method_CMD.vfSetAckMode_Dis();
            m_GBV_globe._DeviceMain.SetTouchMode_API(TouchMode.Sense, Command._SWITCH.Dis);//發送Idle命令
            MyTool.Delay_ms(100);
            string ShowLogHeader = "";
            string strLog_Header = "";
            // The spaced layout pads the header to 33 characters so that the padded item names
            // below line up with it; the compact layout uses plain comma-separated text.
            if (CommonExt.StaticVar.bShowLogWithSpace)
            {
                strLog_Header = ("      (Test Result)").AppendRight(33, ' ');
            }
            else
            {
                strLog_Header = "(Test Result)";
            }
            ShowLogHeader += GenLog.format_str_helper(SENSORTEST_ITEM.ST_GPIO_TEST, "{0},\n", strLog_Header);
            #endregion

            foreach (INI_Name_GPIOTest TestItem in values_TestItemGPIO)
            {
                // Entries ending in _BridgePin, _BitMask or _CheckValue are settings that other
                // items read by name. They get no report row and do not advance iTimes.
                if (TestItem.ToString().Contains("_BridgePin")
                    || TestItem.ToString().Contains("_BitMask")
                    || TestItem.ToString().Contains("_CheckValue"))
                {
                    continue;
                }
                // A placeholder row is added before the test runs so that Rows[iTimes] exists when
                // the outcome is written below.
                DataRow newRow = Result.DT_ReportArr[0].NewRow();
                newRow[ColumnsName] = "0"; Result.DT_ReportArr[0].Rows.Add(newRow);
                Result.RowHeaderName[0][iTimes] = TestItem.ToString();
                // Per-item outcome is reset here; the category flags declared above are not reset
                // and carry across items.
                boolResult = true; strErrItem = ""; strErrMsg = "";

                // The spec is found by an exact name match with the enum member's name.
                MultiSenTest_VAR._SPEC_ tempSpec = Result.SPEC.Find(x => { return x.Name.Equals(TestItem.ToString()); });
                // Stays false when an item is disabled or needs I2C on another interface, and the
                // item is then logged as "Not Test" without changing the fail count.
                bool bChecked = false;
                switch (TestItem)
                {
                    case INI_Name_GPIOTest.i2c_ChipID:
                        string StrconvertStatus = "";
                        // The spec cell is parsed as a 0x-prefixed hex string, and a value of 0
                        // turns this check off.
                        int iHexRegData = MyTool.HexStringToInt(tempSpec.dtValue.Rows[0][0].ToString(), HEX_TYPE.Hex_0x, out StrconvertStatus);//判斷是否為數字格式

                        bChecked = (iHexRegData == 0) ? false : true;
                        if (bChecked)
                        {
                            int iDevID = 0;
                            m_GBV_globe._DeviceMain._Sensor_ID(out iDevID);//common
                            // Passes when every bit set in the spec value is also set in the
                            // device ID. With spec 0x21 and ID 0x2B, 0x2B & 0x21 = 0x21 passes;
                            // with ID 0x2A the AND gives 0x20, which fails.
                            int iAndData = iDevID & iHexRegData;

                            if (iAndData != iHexRegData)
                            {
                                // X2 pads the returned ID to at least two hex digits in the
                                // failure message.
                                strErrMsg = $"Return Value 0x{iDevID:X2}";
                                boolResult = false;
                            }
                            strErrItem = (boolResult) ? "OK" : "NG";
                            boolCheckValue = boolResult;
                        }

                        break;
                    case INI_Name_GPIOTest.FW_InterruptPin:
                        // A combo box text equal to the string form of enGPIO_Direct cast from -1
                        // marks the item as off, and the test also needs an I2C interface.
                        bChecked = (tempSpec.ComboBoxSelect != $"{(enGPIO_Direct)(-1)}" && m_GBV_globe.m_Method_CMD.isI2C(m_GBV_globe.TestInterface));
                        if (bChecked)
                        {
                            // Pass or fail comes back as the return value, and any failure text
                            // comes back through strErrMsg.
                            boolResult = I2C_INT_Pin_Test_Func(FunType.Get_OnlyValue, ref strErrMsg, TestItem.ToString());
                            strErrItem = (boolResult) ? "OK" : "NG";
                            boolInterruptionPin = boolResult;
                            strErrItem = (boolResult) ? "OK" : "NG";
                        }
                        break;
                    case INI_Name_GPIOTest.FW_DirectionPins:
                    case INI_Name_GPIOTest.test_pin1:
                    case INI_Name_GPIOTest.test_pin2:
                        // FW_DirectionPins, test_pin1 and test_pin2 share this path and differ
                        // only in their own spec and their matching "<item>_BridgePin" spec.
                        bChecked = (tempSpec.ComboBoxSelect != $"{(enGPIO_Direct)(-1)}");
                        bChecked &= m_GBV_globe.m_Method_CMD.isI2C(m_GBV_globe.TestInterface);
                        if (bChecked)
                        {
                            // Enum.Parse throws ArgumentException if the combo box text is not a
                            // member name, so both combo box values must be valid enum names here.
                            enGPIO_Direct GPIO_NUM = (enGPIO_Direct)Enum.Parse(typeof(enGPIO_Direct), tempSpec.ComboBoxSelect);
                            MultiSenTest_VAR._SPEC_ tempSpec_BridgePin = Result.SPEC.Find(x => { return x.Name.Equals($"{TestItem}_BridgePin"); });
                            enBridge_Pin BridgePin_Num = (enBridge_Pin)Enum.Parse(typeof(enBridge_Pin), tempSpec_BridgePin.ComboBoxSelect);
                            boolResult = I2C_GPIO_Pin_Test_Func(FunType.Get_OnlyValue, ref strErrMsg, TestItem, GPIO_NUM, BridgePin_Num);
                            // boolDirectionPins is assigned rather than combined, so it holds the
                            // result of whichever of these three items was checked last.
                            strErrItem = (boolResult) ? "OK" : "NG"; boolDirectionPins = boolResult;
                        }
                        break;

                    case INI_Name_GPIOTest.FW_ResetPin:
                        bChecked = (tempSpec.ComboBoxSelect != $"{(enGPIO_Direct)(-1)}" && m_GBV_globe.m_Method_CMD.isI2C(m_GBV_globe.TestInterface));
                        if (bChecked)
                        {
                            // This flag is raised only while the reset pin is toggled and is
                            // lowered again after the pin is re-enabled.
                            LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME = true;
                            //使能Bridge I2C重置Pin
                            m_GBV_globe.m_Method_CMD.SetBridge_Reset_Pin_Status(Command._SWITCH.En);
                            // After each pin change there is a 500 ms wait before the kernel
                            // version read. The returned array is not examined; the outcome is
                            // judged from the second byte of the shared g_InBuffer, which must
                            // match a different expected byte for each pin state.
                            MyTool.Delay_ms(500);
                            m_GBV_globe.m_Flow.Get_KernelVersion_API(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, out byte[] arrKernel_Ver);
                            if (LocalVariable.Var_Multi.g_InBuffer[1] != 0xA3)
                            {
                                strErrMsg = $"Reset-Pin Test En Fail";
                                boolResult = false; strErrItem = "NG";
                            }
                            else
                            {
                                // The disabled state is tested only when the enabled state passed,
                                // so a failure keeps the first message.
                                m_GBV_globe.m_Method_CMD.SetBridge_Reset_Pin_Status(Command._SWITCH.Dis);
                                MyTool.Delay_ms(500);
                                m_GBV_globe.m_Flow.Get_KernelVersion_API(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, out arrKernel_Ver);
                                if (LocalVariable.Var_Multi.g_InBuffer[1] != 0xF0)
                                {
                                    strErrMsg = $"Reset-Pin Test Dis Fail";
                                    boolResult = false; strErrItem = "NG";
                                }
                                else
                                {
                                    strErrItem = "OK";
                                }
                            }
                            // The reset pin is enabled again whatever the outcome. After the 1100
                            // ms wait the idle command is resent, so later items start in the same
                            // mode as the first.
                            m_GBV_globe.m_Method_CMD.SetBridge_Reset_Pin_Status(Command._SWITCH.En);
                            MyTool.Delay_ms(1100);
                            LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME = false;

                            m_GBV_globe._DeviceMain.SetTouchMode_API(TouchMode.Sense, Command._SWITCH.Dis);//發送Idle命令


                            bResetPin = boolResult;
                            strErrItem = (boolResult) ? "OK" : "NG";
                        }

                        break;

                    case INI_Name_GPIOTest.SensorID_Value:
                        // These items use bTestEn instead of the combo box and do not need I2C.
                        bChecked = tempSpec.bTestEn;
                        if (bChecked)
                        {
                            byte[] Get_Fw_Status = new byte[0];

                            // The mask comes from the SensorID_BitMask spec, parsed as base-16
                            // into the shared StaticVar.bitMask before Get_TPSensor runs.
                            // Convert.ToByte throws on text that is not hex or is over FF.
                            MultiSenTest_VAR._SPEC_ tempProtocolVersion_INI = Result.SPEC.Find(x => { return x.Name.Equals("SensorID_BitMask"); });
                            string strProtocolVersion_INI = tempProtocolVersion_INI.dtValue.Rows[0][0].ToString();
                            StaticVar.bitMask = Convert.ToByte(strProtocolVersion_INI, 16);

                            MultiSenTest_VAR._SPEC_ tempSensorInformation_INI = Result.SPEC.Find(x => { return x.Name.Equals("SensorID_CheckValue"); });
                            string strSensorInformation_INI = tempSensorInformation_INI.dtValue.Rows[0][0].ToString();
                            byte check = Convert.ToByte(strSensorInformation_INI, 16);

                            byte[] bytArrProtocolVer;
                            m_GBV_globe.m_Method_CMD.Get_ProtocolVersion(out bytArrProtocolVer);
                            // The first three protocol-version bytes become major.minor.build; for
                            // example, bytes 6, 2, 1 give 6.2.1.
                            Version ProtoVersion = new Version(bytArrProtocolVer[0], bytArrProtocolVer[1], bytArrProtocolVer[2]);
                            boolResult = m_GBV_globe.m_Method_CMD.Get_TPSensor(FW_MODE.Demo, ProtoVersion, out Get_Fw_Status);
                            if (boolResult)
                            {
                                // The third status byte is compared with the check value only when
                                // the read succeeded.
                                boolResult &= (Get_Fw_Status[2] == check);
                            }

                            // On success strErrMsg gets "Pass", otherwise the third status byte in
                            // hex.
                            strErrMsg += (boolResult) ? "Pass" : $"Return Value 0x{Get_Fw_Status[2]:X2}";
                            boolBitMask = boolResult;
                            strErrItem = (boolResult) ? "OK" : "NG";
                        }

                        break;
                    case INI_Name_GPIOTest.CommUART:
                        bChecked = tempSpec.bTestEn;
                        if (bChecked)
                        {
                            int iCnts = -1;

                            #region New Flow
                            // The inbound UART test runs only after the outbound one passes, and
                            // the message shows iCnts from the last call made.
                            boolResult = m_GBV_globe._DeviceMain.UART_Test(DataDirect.Out, out iCnts);
                            if (boolResult)
                            {
                                boolResult &= m_GBV_globe._DeviceMain.UART_Test(DataDirect.In, out iCnts);
                            }

                            #endregion
                            strErrMsg += (boolResult) ? "Pass" : $"Return Value 0x{iCnts:X2}";
                            // UART folds into the same flag as the sensor ID with &=. The sensor
                            // ID item assigns that flag with =, so if it came after UART in the
                            // enum it would overwrite the UART result.
                            boolBitMask &= boolResult;
                            strErrItem = (boolResult) ? "OK" : "NG";
                        }

                        break;

                    default:
                        break;
                }


                // There are three outcomes: not tested, failed (fail count +1, cell "*message") or
                // passed (cell "OK"), and each is written to both the log and the report row.
                if (bChecked == false)
                {
                    strErrItem = $"Not Test";
                    if (CommonExt.StaticVar.bShowLogWithSpace)
                    {
                        ShowLogHeader += GenLog.format_str_helper(SENSORTEST_ITEM.ST_GPIO_TEST, "      {0,-27},{1},\n", $"{TestItem.ToString()}", $"{strErrItem}");
                    }
                    else
                    {
                        ShowLogHeader += GenLog.format_str_helper(SENSORTEST_ITEM.ST_GPIO_TEST, "{0},{1},\n", $"{TestItem.ToString()}", $"{strErrItem}");
                    }

                    Result.DT_ReportArr[0].Rows[iTimes][0] = strErrItem;
                }
                else if (boolResult == false)
                {
                    Result.iFailCnts += 1;
                    if (CommonExt.StaticVar.bShowLogWithSpace)
                    {
                        // The failure line adds the error message in parentheses after the OK/NG
                        // marker.
                        ShowLogHeader += GenLog.format_str_helper(SENSORTEST_ITEM.ST_GPIO_TEST, $"      {TestItem.ToString(),-27},{strErrItem}, ({strErrMsg})\n");
                    }
                    else
                    {
                        ShowLogHeader += GenLog.format_str_helper(SENSORTEST_ITEM.ST_GPIO_TEST, $"{TestItem.ToString()},{strErrItem},({strErrMsg})\n");
                    }
                    // A leading asterisk marks a failed cell, the same convention the current test
                    // uses for readings over the limit.
                    Result.DT_ReportArr[0].Rows[iTimes][0] = $"*{strErrMsg}";
                }
                else
                {
                    if (CommonExt.StaticVar.bShowLogWithSpace)
                    {
                        ShowLogHeader += GenLog.format_str_helper(SENSORTEST_ITEM.ST_GPIO_TEST, "      {0,-27},{1},\n", $"{TestItem.ToString()}", $"{strErrItem}");
                    }
                    else
                    {
                        ShowLogHeader += GenLog.format_str_helper(SENSORTEST_ITEM.ST_GPIO_TEST, "{0},{1},\n", $"{TestItem.ToString()}", $"{strErrItem}");
                    }
                    Result.DT_ReportArr[0].Rows[iTimes][0] = "OK";
                }

                // Advances only for items that received a row, which keeps the row index and the
                // header index in step.
                iTimes += 1;
                Result.IsReportNull[0] = false;
            }


            // The grid shows the fail count, and the status is stored back so that the report
            // built here replaces the one stored before.
            vfTestDataGridShowResult(FunType.Get_OnlyValue, TestItemNameDefine.ST_GPIO, Result.iFailCnts, true, "");
            ArrTestResult[TestItemNameDefine.ST_GPIO] = Result;

            string ShowLog_GPIOResult = "";
            // A blank-line block is written to genlog ahead of the per-item lines.
            ShowLog_GPIOResult += GenLog.format_str_helper(SENSORTEST_ITEM.ST_GPIO_TEST, "\n\n");
            GenLog.SensorTest.AddTestLogStr(genlog, ShowLog_GPIOResult, ShowLog_GPIOResult.Length);
            GenLog.SensorTest.AddTestLogStr(genlog, ShowLogHeader, ShowLogHeader.Length);
            // Overall pass means no failed item; the category flags go along with it.
            GenLog.SensorTest.GpioTest_V6(genlog, (Result.iFailCnts == 0), boolCheckValue, boolBitMask, boolDirectionPins, boolInterruptionPin,
                bResetPin, true);
            #endregion

            // The device is returned to normal mode after the GPIO work that ran in sense/idle.
            m_GBV_globe._DeviceMain.SetTouchMode_API(TouchMode.NormalMode, Command._SWITCH.Dis);
        }

        /// <summary>
        /// Opens the read monitor, runs the v6 or v3 GPIO flow, stops the monitor and creates the
        /// HID handle again for the selected device. It returns 0 whatever the outcome, since
        /// results are reported through genlog and ArrTestResult.
        /// </summary>
        int gpio_test(IntPtr genlog, bool is_v6, IntPtr data)
        {
            m_GBV_globe.m_Flow.g_OpenReadMonitor();
            if (is_v6)
            {
                gpio_test_v6(genlog, data);
            }
            else
            {
                gpio_test_v3(genlog, data);
            }
            m_GBV_globe.m_Flow.g_StopReadMonitor(100);
            m_GBV_globe.m_Flow.m_HID_API.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);

            return 0;
        }


        /// <summary>
        /// Takes count bridge current readings over I2C and fails each reading above limit. On
        /// other interfaces it logs and reports "Not Support" with no failures.
        /// </summary>
        int current_test(IntPtr genlog,  IntPtr data)
        {
            string ShowLog = "";
            bool i2c = false;
            MultiSenTest_VAR.TestStatus Result = ArrTestResult[TestItemNameDefine.ST_Current];
            Result.iFailCnts = 0;

            int delay;
            // All three spec values are read before the interface check; count sets the size of
            // the report only over I2C, where the test runs.
            GetSpecData(Result.SPEC, $"{INI_Name_CurrentTest.DetectWait}", out delay);

            int count;
            GetSpecData(Result.SPEC, $"{INI_Name_CurrentTest.TestCnt}", out count);

            int limit;
            GetSpecData(Result.SPEC, $"{INI_Name_CurrentTest.Limit}", out limit);

            // The array length is count. A count of 0 gives no readings and no failures, so the
            // test passes.
            int[] CheckValue = new int[count];

            string strLog_Header = "";
            if (CommonExt.StaticVar.bShowLogWithSpace)
            {
                strLog_Header = ("      (Test Result)").AppendRight(33, ' ');
            }
            else
            {
                strLog_Header = "(Test Result)";
            }
            ShowLog += GenLog.format_str_helper(SENSORTEST_ITEM.ST_CURRENT_TEST, "{0},\n", strLog_Header);

            m_GBV_globe.m_Flow.g_OpenReadMonitor();
            // Only I2C runs the readings; the log header above is written in either case.
            i2c = m_GBV_globe.m_Method_CMD.isI2C(m_GBV_globe.TestInterface);

            if (!i2c)
            {
                if (CommonExt.StaticVar.bShowLogWithSpace)
                {
                    // This path leaves the fail count at 0, so Current_Test later receives a true
                    // pass flag together with i2c false.
                    ShowLog += GenLog.format_str_helper(SENSORTEST_ITEM.ST_CURRENT_TEST, $"      {"Not Support",-27},\n");
                }
                else
                {
                    ShowLog += GenLog.format_str_helper(SENSORTEST_ITEM.ST_CURRENT_TEST, $"{"Not Support"},\n");
                }
            }
            else
            {
                // The bridge detect settings are saved so that the overrides made for each reading
                // can be restored after the loop.
                int backup41 = CommonExt.StaticVar.bridgeSetting.m_bridge_var.iCurrentDetectTimes;
                int backup42 = CommonExt.StaticVar.bridgeSetting.m_bridge_var.iCurrentDetectWait;

                for (int i = 0; i < count; i++)
                {
                    int current = 0;

                    // Both settings come from DetectWait. For example, a delay of 5 gives 50
                    // detect times and a wait of 25.
                    CommonExt.StaticVar.bridgeSetting.m_bridge_var.iCurrentDetectTimes = delay * 10;
                    CommonExt.StaticVar.bridgeSetting.m_bridge_var.iCurrentDetectWait = delay + 20;

                    m_GBV_globe._DeviceMain.ReadBridgeCurrent_API(ref current);

                    // The comparison is strictly greater than. With limit 300, a reading of 300
                    // passes and 301 fails and is logged as "*301,".
                    if (current > limit)
                    {
                        Result.iFailCnts += 1;
                    }

                    CheckValue[i] = current;

                    // Readings are appended on one line, comma-terminated, with the padded prefix
                    // only in the spaced layout.
                    if (CommonExt.StaticVar.bShowLogWithSpace)
                    {
                        if (current > limit)
                        {
                            ShowLog += GenLog.format_str_helper(SENSORTEST_ITEM.ST_CURRENT_TEST, $"      *{current},");
                        }
                        else
                        {
                            ShowLog += GenLog.format_str_helper(SENSORTEST_ITEM.ST_CURRENT_TEST, $"      {current},");
                        }
                    }
                    else
                    {
                        if (current > limit)
                        {
                            ShowLog += GenLog.format_str_helper(SENSORTEST_ITEM.ST_CURRENT_TEST, $"*{current},");
                        }
                        else
                        {
                            ShowLog += GenLog.format_str_helper(SENSORTEST_ITEM.ST_CURRENT_TEST, $"{current},");
                        }
                    }
                }

                // The saved values are restored once after all readings.
                CommonExt.StaticVar.bridgeSetting.m_bridge_var.iCurrentDetectTimes = backup41;
                CommonExt.StaticVar.bridgeSetting.m_bridge_var.iCurrentDetectWait = backup42;
            }


            // The log is written before the report table is built, and the table reuses the
            // readings stored in CheckValue.
            GenLog.SensorTest.AddTestLogStr(genlog, ShowLog, ShowLog.Length);


            GenLog.SensorTest.Current_Test(genlog, i2c, Result.iFailCnts == 0);


            // The header array holds count entries over I2C and a single entry otherwise.
            Result.RowHeaderName[0] = new string[i2c ? count : 1];
            Result.DT_ReportArr = new DataTable[1];
            Result.DT_ReportArr[0] = new DataTable();
            string ColumnsName = "Test Result";
            Result.DT_ReportArr[0].Columns.Add(ColumnsName, typeof(string));

            if (i2c)
            {
                for (int i = 0; i < count; i++)
                {
                    DataRow newRow = Result.DT_ReportArr[0].NewRow();
                    newRow[ColumnsName] = "0";
                    Result.DT_ReportArr[0].Rows.Add(newRow);
                    // Headers are numbered from 1: "Test 1", "Test 2" and so on.
                    Result.RowHeaderName[0][i] = string.Format("Test {0}", i + 1);

                    // Uses the same strictly-greater rule as the log, so log and report mark the
                    // same readings.
                    string value = CheckValue[i] > limit ? "*" + CheckValue[i].ToString() : CheckValue[i].ToString();
                    Result.DT_ReportArr[0].Rows[i][0] = value;
                    Result.IsReportNull[0] = false;
                }
            }
            else
            {
                DataRow newRow = Result.DT_ReportArr[0].NewRow();
                newRow[ColumnsName] = "0";
                Result.DT_ReportArr[0].Rows.Add(newRow);
                Result.RowHeaderName[0][0] = "Current Test";
                Result.DT_ReportArr[0].Rows[0][0] = "Not Support";
                Result.IsReportNull[0] = false;
            }

            vfTestDataGridShowResult(FunType.Get_OnlyValue, TestItemNameDefine.ST_Current, Result.iFailCnts, true, "");
            ArrTestResult[TestItemNameDefine.ST_Current] = Result;
            // The read monitor opened before the interface check is stopped here, and the HID
            // handle is then created again, as in gpio_test.
            m_GBV_globe.m_Flow.g_StopReadMonitor(100);
            m_GBV_globe.m_Flow.m_HID_API.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);
            // Console output gets a banner and PASS or NG based only on the fail count.
            CommonExt.StaticVar.LogWriteLine(CommonExt.ConsoleLogType.Normal, "************Sensor Test - Current************");
            if (Result.iFailCnts == 0)
            {
                CommonExt.StaticVar.LogWriteLine(CommonExt.ConsoleLogType.Normal, "Result: PASS");
            }
            else
            {
                CommonExt.StaticVar.LogWriteLine(CommonExt.ConsoleLogType.Normal, "Result: NG");
            }
            return 0;
        }


        /// <summary>
        /// Runs each enabled paint pattern in enum order and combines the pattern results with AND
        /// into one draw result for the log. Fail counts are added by the pattern tests through the
        /// ref status.
        /// </summary>
        int draw_test(IntPtr genlog, IntPtr data)
        {

            // In Painting mode a passing draw test is logged and no device work is done.
            if (LocalVariable.VarSenTest_Multi.SensorTestMode == enSensorTest.Painting)
            {
                GenLog.SensorTest.DrawTest(genlog, true, false);
                return 0;
            }

            // When warning boxes are on, the main form gets a switch event before the run and a
            // module-status event after it.
            if (StaticVar.bShowWarningBox)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(
                    StaticVar.MainFormHandle,
                    enWM_MSG.WM_USER_MultiModeFunction,
                    (IntPtr)MULTI_TOOL_FUN.SWITCH_EVENT,
                    IntPtr.Zero);
            }

            m_GBV_globe.m_Flow.g_OpenReadMonitor();
            MultiSenTest_VAR.TestStatus drawTestStatus = ArrTestResult[TestItemNameDefine.ST_Draw];
            drawTestStatus.iFailCnts = 0;
            bool result = true;
            // The device goes to idle before the IC information is read, and any error code goes
            // straight into the draw status.
            m_GBV_globe._DeviceMain.SetTouchMode_API(TouchMode.Sense, Command._SWITCH.Dis);//發送Idle命令
            string fw_ver = "";
            m_GBV_globe._DeviceMain.Get_IC_Information(FW_MODE.Demo, false, ref fw_ver, ref drawTestStatus.strErrCode);

            m_GBV_globe._PaintTool.Parameter_Init_API(LocalVariable.PaintTool_Var.PanelSize);
            // Only specs whose names contain "Paint_" are searched when a pattern is matched.
            List<MultiSenTest_VAR._SPEC_> lsPaintSPEC = drawTestStatus.SPEC.FindAll(x => x.Name.Contains("Paint_")).ToList();
            LocalVariable.VarSenTest_Multi.m_TimerStart = false;
            LocalVariable.VarSenTest_Multi.m_OnRepaintEvent = true;
            foreach (enPaintTestPattern Pattern in EnumTool.EnumToList<enPaintTestPattern>())
            {
                MultiSenTest_VAR._SPEC_ ctrlSPEC;

                // A pattern whose description contains "Pen" is run as a pen test; every other
                // pattern is a finger test.
                LocalVariable.VarPaint_Multi.NowPaintTestObj = (Pattern.Desc().Contains("Pen")) ? enPaintTestObj.Pen : enPaintTestObj.Finger;

                LocalVariable.PaintTool_Var.g_NowTestPattern = Pattern;
                ctrlSPEC = lsPaintSPEC.Find(x => string.Equals(x.Name, Pattern.ToString()));
                // A pattern is skipped here only when it is both hidden and disabled.
                if (ctrlSPEC.ShowType == enSPECShowType.NoShow && ctrlSPEC.bTestEn == false)
                {
                    continue;
                }
                // strDataFormat is a semicolon-separated choice list, and the spec cell holds the
                // selected index. For "True;False" with cell "1", the choice is "False" and the
                // pattern is skipped. Patterns with an empty format are skipped as a whole, since
                // the run is inside this block.
                if (string.IsNullOrEmpty(ctrlSPEC.strDataFormat) == false)
                {
                    string[] strSel = ctrlSPEC.strDataFormat.Split(';').ToArray();
                    int ComboBox_Cur = int.Parse(ctrlSPEC.dtValue.Rows[0][0].ToString());

                    if (strSel[ComboBox_Cur].ToUpper() == "FALSE")
                    {
                        continue;
                    }
                    // On a failed parse, TryParse writes 0 (or false) to the shared paint setting.
                    int.TryParse(ctrlSPEC.lsDrawingSpec.Find(x => x.Name.Contains("TimeOut(s)")).strDefaultValue, out LocalVariable.PaintTool_Var.inTimeOut);
                    if (Pattern == enPaintTestPattern.Key)
                    {
                        int.TryParse(ctrlSPEC.lsDrawingSpec.Find(x => x.Name.Contains("Key_Scale")).strDefaultValue, out LocalVariable.PaintTool_Var.Key_Scale);
                    }
                    if (Pattern == enPaintTestPattern.Gesture || Pattern == enPaintTestPattern.Gesture_Aod)
                    {
                        bool.TryParse(ctrlSPEC.lsDrawingSpec.Find(x => x.Name.Contains("ClickResultButton")).strDefaultValue, out LocalVariable.PaintTool_Var.bClickResultButton);
                    }
                    UpdatePatternColor(ctrlSPEC);
                    #region - Test Detail flow
                    // Each pattern gets its own read monitor and painting session, both closed
                    // after the pattern test.
                    m_GBV_globe.m_Flow.g_OpenReadMonitor();
                    m_GBV_globe.m_Flow.PaintTool_StartPainting(enInt_InDataType.MultiDev);
                    // Several pattern values share one test routine, and any failing pattern makes
                    // result false for the rest of the run.
                    switch (Pattern)
                    {
                        case enPaintTestPattern.Rectangle://0x01
                        case enPaintTestPattern.Rectangle_OnLine://0x200
                            result &= RectangleLineTest(ctrlSPEC, ref drawTestStatus, genlog);
                            break;
                        case enPaintTestPattern.CrossLine://0x02:
                        case enPaintTestPattern.CrossLine_OnLine://0x400:
                            result &= CrossLineTest(ctrlSPEC, ref drawTestStatus, genlog);
                            break;
                        case enPaintTestPattern.DetectFingers: //0x40
                        case enPaintTestPattern.Gesture: //0x100
                        case enPaintTestPattern.Gesture_Aod:
                            result &= DetectFingersTest(ref drawTestStatus, genlog);
                            break;
                        case enPaintTestPattern.TrajectoryTracking://0x04u
                        case enPaintTestPattern.DoubleClickTest://0x08u
                        case enPaintTestPattern.DrawTriangle://0x800
                        case enPaintTestPattern.DrawName://0x1000
                            result &= TrajectoryTest(ctrlSPEC, ref drawTestStatus, genlog);
                            break;

                        case enPaintTestPattern.Rectangle2://0x10
                        case enPaintTestPattern.Rectangle3://0x2000
                            result &= RectangleLineTest3(ctrlSPEC, ref drawTestStatus, genlog);
                            break;
                        case enPaintTestPattern.CrossLine2://0x20
                        case enPaintTestPattern.CrossLine3://0x4000
                            result &= CrossLineTest3(ctrlSPEC, ref drawTestStatus, genlog);
                            break;
                        case enPaintTestPattern.Key:
                            // The key test runs only when the panel reports keys and the selected
                            // device is a USB bridge.
                            if ((LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts <= 0) || (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.USB_BRIDGE) == false)
                            {
                                result = result;
                                break;
                            }
                            result &= PaintKeyTest(ref drawTestStatus, genlog);
                            break;
                        default:
                            break;
                    }
                    m_GBV_globe.m_Flow.PaintTool_StopPainting(enInt_InDataType.MultiDev);
                    #endregion
                    m_GBV_globe.m_Flow.g_StopReadMonitor(100);
                }
            }

 
            // On a USB bridge the INT pin is set to float after all patterns.
            if(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.USB_BRIDGE)
            {
                m_GBV_globe.m_Flow.SetBridge_INT_Status_API(GPIO_PIN_TYPE.Float);
            }

            // The main form is told to update the reset status for this device index.
            LocalVariable.Var_Multi.MultiDev_SendMSG(
                StaticVar.MainFormHandle,
                enWM_MSG.WM_USER_UPDATE_RESET_STATUS,
                IntPtr.Zero,
                (IntPtr)m_iSelectedDev);

            vfTestDataGridShowResult(FunType.Get_OnlyValue, TestItemNameDefine.ST_Draw, drawTestStatus.iFailCnts, false);
            ArrTestResult[TestItemNameDefine.ST_Draw] = drawTestStatus;
            LocalVariable.VarSenTest_Multi.m_OnRepaintEvent = true;
            // The result logged here is the AND of the pattern results, with the second flag set
            // to true, unlike the Painting-mode call.
            GenLog.SensorTest.DrawTest(genlog, result, true);
            // The monitor is stopped and the HID handle is created again after the drawing run.
            m_GBV_globe.m_Flow.g_StopReadMonitor(100);
            m_GBV_globe.m_Flow.m_HID_API.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);
            if (StaticVar.bShowWarningBox)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(
                StaticVar.MainFormHandle,
                enWM_MSG.WM_USER_MultiModeFunction,
                (IntPtr)MULTI_TOOL_FUN.DEVICE_ADDR_MODULESTATUS_EVENT,
                 IntPtr.Zero);
            }
            return 0;
        }

        /// <summary>
        /// Shows the first FPC warning text in a "Tip" message to the main form. An empty warning
        /// list makes the index throw.
        /// </summary>
        void short_fpc_notify(IntPtr data)
        {
            string showText = LocalVariable.VarSenTest_Multi.lsFPC_Warning[0];
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_USER_TOOL_MSG, "Tip", showText);
        }
    }
}
