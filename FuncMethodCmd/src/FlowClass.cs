/*
 * Reads the bridge firmware version and current, switches bridge power, and runs the pipeline for
 * incoming device reports. On USB, g_OpenReadMonitor starts two tasks that share one cancellation
 * token. Thread_MonitorHID reads reports, enqueues them in inputDataQ under _lock and signals
 * _WaitTask; ClassfyInputData dequeues each report and routes it by Var_Multi.m_Int_InDataType to
 * painting, console, CDC-frame or noise-frequency handling, while on Wifi one dedicated thread
 * reads instead. ManualEnumUSB stops and restarts this pipeline around re-enumeration, and
 * painting with use_commonflow stops it while two background workers run, restarting it in
 * PaintTool_StopPainting. State is shared mostly through static fields of LocalVariable and
 * CommonExt.StaticVar, and many virtual members only return fixed defaults unless overridden.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Net.Sockets;
using System.Data;

using ThirdPartyTools;
using CyveNex;
using System.ComponentModel;
using CommonExt;
using System.Linq;
#endregion

namespace FuncMethodCmd
{
    namespace CommandFlow
    {
        public partial class FlowClass
        {
            #region <<Read Bridge>>

            /// <summary>
            /// Returns the bridge version as text and sets message to an upgrade hint. The checks
            /// run in order: the general compatible minimum first; then, if current detection is
            /// enabled, only the current-detect minimum (the pen check is skipped); otherwise the
            /// pen minimum. An empty message means every check passed.
            /// </summary>
            internal string ReadBridgeVer(ref string message)
            {// 讀取Bridge Ver

                byte[] buf = null;
                m_MethodClass.Get_BridgeVersion(out buf);

                // The first four bytes become major, minor, build and revision, so the buffer must
                // hold at least four bytes; bytes 2,1,0,5 give version 2.1.0.5.
                Version ver = new Version(buf[0], buf[1], buf[2], buf[3]);

                // check bridge compatible version
                if (ver < VersionInfo.Compatible_BridgeVersion)
                {
                    message = string.Format("Bridge firmware not support, \nPlease update the bridge firmware to V{0} or later.\n", VersionInfo.Compatible_BridgeVersion);
                }
                else if (CommonExt.StaticVar.bridgeSetting.m_bridge_var.bCurrentDetectEn)
                {
                    // In this branch a version that meets the current-detect minimum assigns
                    // nothing, so message keeps whatever value the caller passed in.
                    if (ver < VersionInfo.CurrentDetect_BridgeVersion)
                    {
                        message = string.Format("Bridge firmware not support Current Detect, \nPlease update the bridge firmware to V{0} or later.\n", VersionInfo.CurrentDetect_BridgeVersion);
                    }
                }
                else if (ver < VersionInfo.Pen_BridgeVersion)
                {
                    message = string.Format("Bridge firmware not support Pen Painting, \nPlease update the bridge firmware to V{0} or later.\n", VersionInfo.Pen_BridgeVersion);
                }
                else
                {
                    //bridge firmware support all cmd
                    message = "";
                }
                return string.Format("{0}", ver);
            }

            public void ReadBridgeCurrent(ref int Current)
            {// 讀取Bridge 電流

                m_MethodClass.Get_BridgeCurrent(out Current);
            }

            #endregion

            #region <<Bridge Power control>>

            /// <summary>
            /// Interval is passed to the bridge calls as decimal text. Power_Cycle switches off
            /// then on and returns false at the first failed step without trying the next; any enum
            /// value not listed falls through to true with no call made.
            /// </summary>
            public bool BridgePowerControl(Bridge _Ctrl, int Interval)
            {
                switch (_Ctrl)
                {
                    case Bridge._On:// Bridge Power_On
                        return m_MethodClass.SetBridgePwr_En(Interval.ToString());
                    case Bridge._Off:// Bridge Power_Off
                        return m_MethodClass.SetBridgePwr_Dis(Interval.ToString());
                    case Bridge.Power_Cycle:// Bridge Power_Cycle
                        if (!m_MethodClass.SetBridgePwr_Dis(Interval.ToString()))
                        {
                            return false;
                        }
                        if (!m_MethodClass.SetBridgePwr_En(Interval.ToString()))
                        {
                            return false;
                        }
                        break;
                }
                return true;
            }

            #endregion

            #region <<HID CallBack>>

            /// <summary>
            /// Swaps a monitored report for the result of a GetFeature request on the selected
            /// device. If the request fails, InBuffer is left as it was. bNeedContinue is always
            /// false, so ClassfyInputData goes on to process whichever buffer results.
            /// </summary>
            private void Replace_GetFeature(CommonExt.REPORT_ID ReportID, ref byte[] InBuffer, out bool bNeedContinue)
            {// Replace USB GetFeature Comm

                byte[] byFeatureBuffer = new byte[EventType_Base.wFeatureBuffer_Size];
                // Zero-fills the buffer so every byte after the report ID is sent as zero.
                byFeatureBuffer = Enumerable.ToArray(Enumerable.Repeat<byte>(0, byFeatureBuffer.Length));
                byFeatureBuffer[0] = (byte)ReportID;
                // On success InBuffer becomes a new array of the full feature-buffer length, not
                // the length of the original report.
                if (m_HID_API.USB_GetFeature(CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev], ref byFeatureBuffer, ref LocalVariable.Var_Multi.bUSBMonitor_Opened))
                {
                    InBuffer = new byte[byFeatureBuffer.Length];
                    Array.Copy(byFeatureBuffer, 0, InBuffer, 0, byFeatureBuffer.Length);
                }

                bNeedContinue = false;
            }

            /// <summary>
            /// Replaces the shared console receive list with this report, then asks the main form
            /// to refresh. In mode M_2 the data is stored but no message is posted.
            /// </summary>
            private void console_helper(byte[] InBuffer)
            {// Console Print CallBack Function

                LocalVariable._Console_VAR.byReceiverData.Clear();
                LocalVariable._Console_VAR.byReceiverData.AddRange(InBuffer);

                if (CommonExt.StaticVar._ITSTool_Var != CommonExt.enMode.M_2)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_UPDATE_CONSOLE, (IntPtr)0, (IntPtr)0);
                }
            }

            /// <summary>
            /// Tracks quality figures for one contact across a stroke. A point with touched false
            /// ends the stroke and resets every figure and list, so each stroke is measured on its
            /// own. Each touched point adds its step distance to all_gaps, may raise max_gap_ratio,
            /// and raises max_jitter to its farthest distance from any earlier point of the stroke.
            /// Work per point grows with the stroke length.
            /// </summary>
            private void PerformaceCalculate(CommonExt.MultiPaintTool_VAR.point point, ref CommonExt.MultiPaintTool_VAR.Performance performance)
            {
                if (point.touched == false)
                {
                    performance.max_jitter = 0;
                    performance.max_gap_ratio = 0;
                    performance.all_points.Clear();
                    performance.all_gaps.Clear();
                    return;
                }

                int x = point.x, y = point.y;
                // The first point of a stroke has no predecessor, so it adds no gap.
                if (performance.all_points.Count > 0)
                {
                    int dx = x - performance.all_points[performance.all_points.Count - 1].x;
                    int dy = y - performance.all_points[performance.all_points.Count - 1].y;
                    double gap = Math.Sqrt(dx * dx + dy * dy);
                    performance.all_gaps.Add(gap);
                }

                // calculate max gap ratio
                if (performance.all_gaps.Count > 2)
                {
                    var len = performance.all_gaps.Count();
                    // The outer gaps are clamped to at least 1 so a repeated point (gap 0) cannot
                    // cause division by zero.
                    var a = Math.Max(1, performance.all_gaps[len - 3]);
                    var b = performance.all_gaps[len - 2];
                    var c = Math.Max(1, performance.all_gaps[len - 1]);
                    var gap_ratio1 = b / a;
                    var gap_ratio2 = b / c;
                    // A step counts only when it exceeds 10 and is more than 1.2 times the step
                    // after it; the recorded ratio is against the step before. Gaps 4, 12, 5 give
                    // b/c = 2.4 and record 12/4 = 3.
                    if (b > 10d && gap_ratio2 > 1.2d)
                        performance.max_gap_ratio = Math.Max(performance.max_gap_ratio, gap_ratio1);
                }

                // calculate max jitter
                double unit_x = 1, unit_y = 1;
                // Scales raw counts to the panel's physical size when it is known. With X_RES 2000
                // and lcm_physical_x 200, paint_unit_x is 100 and unit_x is 0.01, so a 100-count
                // move measures 1. When the size is zero or negative, the unit stays 1 and jitter
                // is in raw counts.
                if (LocalVariable.PaintTool_Var.Settings.lcm_physical_x > 0)
                {
                    double paint_unit_x = 10 * (double)LocalVariable.Var_Multi.DevPanelInfo.X_RES / (double)LocalVariable.PaintTool_Var.Settings.lcm_physical_x;
                    unit_x = 1 / paint_unit_x;
                }
                if (LocalVariable.PaintTool_Var.Settings.lcm_physical_y > 0)
                {
                    double paint_unit_y = 10 * (double)LocalVariable.Var_Multi.DevPanelInfo.Y_RES / (double)LocalVariable.PaintTool_Var.Settings.lcm_physical_y;
                    unit_y = 1 / paint_unit_y;
                }
                // Compares against every earlier point, not just the previous one, so jitter is
                // the widest spread of the stroke from the current point.
                for (int i = 0; i < performance.all_points.Count; ++i)
                {
                    double dx = unit_x * (x - performance.all_points[i].x);
                    double dy = unit_y * (y - performance.all_points[i].y);
                    double jitter = Math.Sqrt(dx * dx + dy * dy);
                    performance.max_jitter = Math.Max(performance.max_jitter, jitter);
                }
                // Appended after the comparisons so the point is never measured against itself.
                performance.all_points.Add(point);
            }


            /// <summary>
            /// Decodes one report, then publishes, measures and optionally records it. A failed
            /// decode returns false before any of the later steps run.
            /// </summary>
            public bool paint_helper(byte[] InBuffer, enPaintingCount PaintingCount = enPaintingCount.Normal, bool bUpdateInfo = true)
            {
                // Cleared before decoding so the decoder starts from no touch and zero fingers.
                LocalVariable.VarPaint_Multi.bTouchStatus = false;
                LocalVariable.VarPaint_Multi.iFingerCount = 0;
                if (!vfDecodePainting(InBuffer, PaintingCount, bUpdateInfo))
                {
                    return false;
                }
                // Stores the elapsed time of the shared Delta_T_Counter at the moment this report
                // is handled.
                LocalVariable.PanelTestTool_Var.tmpDelta_T = LocalVariable.PanelTestTool_Var.Delta_T_Counter.ElapsedMilliseconds;
                //// 如果在PaintTool介面就不改動Log資訊
                bool isPenPacket = InBuffer[0] == 0x0C || (CommonExt.StaticVar.IsPlayback_Mode && InBuffer[0] == 0x0D);
                // Outside M_2 the raw report is handed to the main form with the device index: pen
                // reports (first byte 0x0C, or 0x0D during playback) go under WM_REPORT_RATE, and
                // finger reports under WM_REPORT_RATE_1 only when iFingerID is above zero.
                if (CommonExt.StaticVar._ITSTool_Var != CommonExt.enMode.M_2)
                {// Not PaintTool
                    if (isPenPacket)
                    {
                        LocalVariable.VarPaint_Multi.PenRawData = InBuffer;// 待分類 Pen raw data
                        LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_REPORT_RATE, (IntPtr)m_iSelectedDev, (IntPtr)0);
                    }
                    else if(LocalVariable.VarPaint_Multi.iFingerID> 0)
                    {
                        LocalVariable.VarPaint_Multi.FingerRawData = InBuffer;// 待分類 Finger raw data
                        LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_REPORT_RATE_1, (IntPtr)m_iSelectedDev, (IntPtr)0);
                    }                   
                }

                // The pen path measures only entry 0 of dicPen_Old; the finger path measures one
                // contact per slot of the performance array, so dicFinger_Old for this count must
                // hold at least that many entries.
                bool enable_performance_test = LocalVariable.PaintTool_Var.Settings.Performance_En;
                if (enable_performance_test)
                {
                    if (isPenPacket)
                    {
                        CommonExt.MultiPaintTool_VAR.point pen = new CommonExt.MultiPaintTool_VAR.point(LocalVariable.VarPaint_Multi.dicPen_Old[PaintingCount][0].bTouch, LocalVariable.VarPaint_Multi.dicPen_Old[PaintingCount][0].iPosition_X, LocalVariable.VarPaint_Multi.dicPen_Old[PaintingCount][0].iPosition_Y);
                        PerformaceCalculate(pen, ref LocalVariable.VarPaint_Multi.stylus_performance);
                    }
                    else
                    {
                        for (int i = 0; i < LocalVariable.VarPaint_Multi.performance.Length; ++i)
                        {
                            CommonExt.MultiPaintTool_VAR.point point = new CommonExt.MultiPaintTool_VAR.point(LocalVariable.VarPaint_Multi.dicFinger_Old[PaintingCount][i].bTouch, LocalVariable.VarPaint_Multi.dicFinger_Old[PaintingCount][i].iPosition_X, LocalVariable.VarPaint_Multi.dicFinger_Old[PaintingCount][i].iPosition_Y);
                            PerformaceCalculate(point, ref LocalVariable.VarPaint_Multi.performance[i]);
                        }
                    }
                }

                // The recorder receives the report with a fixed length of 64.
                if (CommonExt.StaticVar.bPaint_Record)
                {
                    paint_record(ref InBuffer, 64, isPenPacket, enable_performance_test, true);
                }
                return true;
            }

            /// <summary>
            /// 計算兩點之間的角度
            /// </summary>
            /// <param name="pa">點A</param>
            /// <param name="pb">點B</param>
            /// <returns>兩點之間的角度</returns>
            private double CalAngle(System.Drawing.Point pa, System.Drawing.Point pb)
            {
                // The Y difference is taken as pa minus pb, the reverse of X, so upward screen
                // motion gives a positive angle. The absolute angle from the x-axis is then folded
                // into 0..90: pa (0,0) and pb (-10,-10) give Atan2(10,-10) = 135, returned as 45,
                // so the result is the acute angle between the line and the horizontal, whatever
                // the direction.
                double a = Math.Abs(Math.Atan2(pa.Y - pb.Y, pb.X - pa.X) * 180d / Math.PI);
                if (a > 90)
                {
                    return 180 - a;
                }

                return a;
            }

            #region ThreadTask

            /// <summary>
            /// Producer loop. It runs until the shared token is cancelled, and on exit clears the
            /// queue.
            /// </summary>
            private void Thread_MonitorHID()
            {
                while (!LocalVariable.VarThread_Multi._CancellationTokenSource.Token.IsCancellationRequested)
                {
                    byte[] byOpenMonitorArray = null;
                    // On a failed read it waits 5 ms, closes the handle, marks the ACK flag
                    // received and disables decoding; it reopens the device only while listening
                    // is still on, then retries.
                    if (!m_HID_API.HID_MonitorRead(out byOpenMonitorArray, ref LocalVariable.Var_Multi.bUSBMonitor_Opened))
                    {
                        MyTool.Delay_ms(5);
                        if (m_HID_API.HID_Handle != System.IntPtr.Zero)
                        {
                            LocalVariable.Var_Multi.bUSBMonitor_Opened = m_HID_API.Close_USBMonitor();
                            LocalVariable.Var_Multi.HID_Receive_ACK = true;
                            LocalVariable.Var_Multi.bThreadDecodeData_En = false;
                            // g_StopReadMonitor clears m_bThreadListening before closing the
                            // handle, so a read that fails because of the stop does not reopen the
                            // device.
                            if (LocalVariable.VarThread_Multi.m_bThreadListening)
                            {
                                LocalVariable.Var_Multi.bUSBMonitor_Opened = m_HID_API.HID_CreateHandle(CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);
                            }
                        }
                        continue;
                    }
                    // A read that returns after cancellation is dropped rather than queued.
                    if (LocalVariable.VarThread_Multi._CancellationTokenSource.Token.IsCancellationRequested)
                    {
                        inputDataQ.Clear();
                        break;
                    }
                    lock (_lock)
                    {
                        // Reports starting with 0x0C are queued only while m_bStart2Received0x0C
                        // is set; every other report is always queued.
                        if (byOpenMonitorArray[0] == 0x0C)
                        {
                            if (m_bStart2Received0x0C)
                            {
                                inputDataQ.Enqueue(byOpenMonitorArray);
                            }
                        }
                        else
                        {
                            inputDataQ.Enqueue(byOpenMonitorArray);
                        }
                    }
                    // Signalled after the lock is released so the consumer can dequeue at once.
                    _WaitTask.Set();
                }
                inputDataQ.Clear();
            }

            /// <summary>
            /// Consumer loop. It takes one report per pass and routes it; the I2C-error,
            /// long-packet and ACK handling run before the type-based decoding.
            /// </summary>
            private void ClassfyInputData()
            {
                byte[] InBuffer = null;

                while (!LocalVariable.VarThread_Multi._CancellationTokenSource.Token.IsCancellationRequested)
                {
                    // Reset comes before the empty check, so a Set from the producer after the
                    // check still wakes WaitOne; the reverse order could erase that signal and
                    // stall the loop.
                    _WaitTask.Reset();
                    if (inputDataQ.Count == 0)
                    {
                        _WaitTask.WaitOne();
                    }

                    // g_StopReadMonitor cancels and then sets _WaitTask, which releases this wait
                    // so the loop can exit.
                    if (LocalVariable.VarThread_Multi._CancellationTokenSource.Token.IsCancellationRequested)
                    {
                        inputDataQ.Clear();
                        return;
                    }

                    lock (_lock)
                    {
                        if (inputDataQ.Count != 0)
                        {
                            InBuffer = (byte[])inputDataQ.Dequeue();
                        }
                    }

                    // Skips the pass while no report has been taken yet.
                    if (InBuffer == null)
                    {
                        continue;
                    }

                    // Reports with 0xA4 in byte 1 are replaced by a GetFeature read of
                    // LongPktReportID, and the rest of the loop works on the replacement.
                    if (InBuffer[1] == 0xA4)
                    {
                        bool bNeedContinue = false;
                        Replace_GetFeature(LongPktReportID, ref InBuffer, out bNeedContinue);
                        if (bNeedContinue)
                        {
                            continue;
                        }
                    }

                    #region <<Normal Report>>

                    // Treated as an I2C error. bI2CError is raised each time, but the shutdown
                    // runs only on the first occurrence and only when no address check is in
                    // progress. Once bI2C_NACK_ERROR_RETURN_HOME is set, later 0x03 0xF0 reports
                    // go to the else branch, clear bI2CError and are processed normally.
                    if (InBuffer[0] == 0x03 && InBuffer[1] == 0xF0 && !LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME)
                    {
                        LocalVariable.Var_Multi.bI2CError = true;

                        // During an address check the error is only flagged; monitoring keeps
                        // running and the report is skipped.
                        if (LocalVariable.Var_Multi.bIsCheckI2CAddress == false)
                        {
                            LocalVariable.Var_Multi.bThreadDecodeData_En = false;
                            LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME = true;
                            LocalVariable.Var_Multi.bUSBMonitor_Opened = m_HID_API.Close_USBMonitor();
                            LocalVariable.VarThread_Multi.m_bThreadListening = false;
                            if (CommonExt.StaticVar._ITSTool_Var != CommonExt.enMode.M_2)
                            {
                                // The text is passed to the main form as an unmanaged string
                                // pointer in the first message argument, with the device index in
                                // the second.
                                LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_AP_LOG_UPDATE, Marshal.StringToHGlobalAuto("I2C Error !!"), (IntPtr)m_iSelectedDev);
                                if (LocalVariable.VarSenTest_Multi.SensorTestMode == CommonExt.enSensorTest.Penetrability_Test)
                                {
                                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_PENETRATION_TEST_MESSAGE, (IntPtr)CommonExt.MultiSensorTest_VAR.LSD_ID, "I2C Interface Error (0xF0)");
                                }
                            }
                            else
                            {
                                CommonExt.StaticVar.LogWrite(CommonExt.ConsoleLogType.Error, "I2C Error !! I2C Interface Error (0xF0)\r\n");
                            }
                            inputDataQ.Clear();
                        }
                        continue;
                    }
                    else
                    {
                        LocalVariable.Var_Multi.bI2CError = false;
                    }

                    // While HID_Receive_ACK is false, the next report is copied into g_InBuffer
                    // and the flag is set, which completes the wait for a reply. The copy is cut
                    // to the shorter array: a 64-byte report into a 32-byte buffer copies 32
                    // bytes.
                    if (!LocalVariable.Var_Multi.HID_Receive_ACK)
                    {
                        int iArrayLen = InBuffer.Length <= LocalVariable.Var_Multi.g_InBuffer.Length ? InBuffer.Length : LocalVariable.Var_Multi.g_InBuffer.Length;
                        Array.Copy(InBuffer, 0, LocalVariable.Var_Multi.g_InBuffer, 0, iArrayLen);
                        LocalVariable.Var_Multi.HID_Receive_ACK = true;
                    }
                    #endregion

                    if (LocalVariable.Var_Multi.bThreadDecodeData_En)
                    {
                        // While the paint tool is running, a report starting with 0x48 or 0x0C
                        // switches the data type to PaintingTool before the switch below.
                        if (LocalVariable.Var_Multi.m_Int_InDataType != enInt_InDataType.PaintingTool && CommonExt.StaticVar.NowExecuteTool == CommonExt.enToolName.enPaintTool)
                        {
                            if (InBuffer[0] == 0x48 || InBuffer[0] == 0x0C)
                            {
                                LocalVariable.Var_Multi.m_Int_InDataType = enInt_InDataType.PaintingTool;
                            }
                        }
                        switch (LocalVariable.Var_Multi.m_Int_InDataType)
                        {
                            case enInt_InDataType.Normal:
                            case enInt_InDataType.PaintingTool:
                            case enInt_InDataType.PaintingTool_InterruptOnly:
                                // In interrupt-only painting, reports with 0x10 in byte 1 are
                                // skipped.
                                if (LocalVariable.Var_Multi.m_Int_InDataType == enInt_InDataType.PaintingTool_InterruptOnly && InBuffer[1] == 0x10)
                                    break;
                                paint_helper(InBuffer, enPaintingCount.Normal);
                                break;
                            case enInt_InDataType.ConsolePrint:
                                console_helper(InBuffer);
                                break;
                            // Appends whole reports to One_Frame_AllNode and counts 64 bytes for
                            // each, whatever its real length. When the count reaches
                            // Rcv_IntrptData_MaxLimit, the frame is marked complete and the count
                            // reset; later reports are ignored until bContinueDataAllRcved is
                            // cleared elsewhere. A limit of 640 completes after 10 reports.
                            case enInt_InDataType.CDC_Short:
                                if (LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved)
                                { break; }
                                //add the 64 bytes single interrupt data to the whole one frame
                                LocalVariable.VarCDCTool_Multi.One_Frame_AllNode.AddRange(InBuffer);

                                //check frame size to see if one frame is received
                                LocalVariable.VarCDCTool_Multi.Rcv_IntrptData_Cnt += 64;
                                if (LocalVariable.VarCDCTool_Multi.Rcv_IntrptData_Cnt >= LocalVariable.VarCDCTool_Multi.Rcv_IntrptData_MaxLimit)
                                {
                                    // For USB Mode
                                    LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved = true;
                                    LocalVariable.VarCDCTool_Multi.Rcv_IntrptData_Cnt = 0;
                                }

                                break;
                            // Takes bytes 6..63 of each report as ints, so a report shorter than
                            // 64 bytes makes GetRange throw. With iTotalCount 580, the frame
                            // completes after 10 reports.
                            case enInt_InDataType.NoiseFreTool_InterruptOnly:
                                if (LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved)
                                { break; }
                                //add the 58 bytes single interrupt data to the whole one frame
                                LocalVariable.NoiseFrqVar.lsNoiseFrqData.AddRange(InBuffer.ToList().GetRange(6, 58).Select(x => (int)x).ToArray());

                                //check frame size to see if one frame is received
                                LocalVariable.VarCDCTool_Multi.Rcv_IntrptData_Cnt += 58;
                                if (LocalVariable.VarCDCTool_Multi.Rcv_IntrptData_Cnt >= LocalVariable.NoiseFrqVar.Sine._params.iTotalCount)
                                {
                                    // For USB Mode
                                    LocalVariable.VarThread_Multi.Data_Decode_Type.bContinueDataAllRcved = true;
                                    LocalVariable.VarCDCTool_Multi.Rcv_IntrptData_Cnt = 0;
                                }

                                break;
                            default:
                                if (InBuffer[0] == 0x03 && InBuffer[1] == 0xAD) // Retry Stop flg
                                {
                                    LocalVariable.Var_Multi.g_IntFlag = true;
                                }
                                break;
                        }
                    }
                }
            }
            #endregion

            /// <summary>
            /// Wifi reader. It loops for the life of the thread and reads only while
            /// m_bThreadListening is set, waiting up to timeout_ms or 10 s when that is 0. A
            /// successful read with decoding enabled clears listening, so each time listening is
            /// switched on, one report is decoded. g_StopReadMonitor ends the thread by aborting
            /// it.
            /// </summary>
            private void Thread_MonitorWifi()
            {
                while (true)
                {
                    if (LocalVariable.VarThread_Multi.m_bThreadListening)
                    {
                        byte[] InBuffer;
                        var timeout_ms = Wifi_Var.timeout_ms == 0 ? 10 * 1000 : Wifi_Var.timeout_ms;
                        var readamount = Wifi_Var.AsyncReceive(out InBuffer, 64, timeout_ms);
                        // A negative return means no data; zero or more is treated as a received
                        // report.
                        if (readamount >= 0)
                        {
                            if (!LocalVariable.Var_Multi.HID_Receive_ACK)
                            {
                                int iArrayLen = InBuffer.Length <= LocalVariable.Var_Multi.g_InBuffer.Length ? InBuffer.Length : LocalVariable.Var_Multi.g_InBuffer.Length;
                                Array.Copy(InBuffer, 0, LocalVariable.Var_Multi.g_InBuffer, 0, iArrayLen);
                                LocalVariable.Var_Multi.HID_Receive_ACK = true;
                            }
                            if (LocalVariable.Var_Multi.bThreadDecodeData_En)
                            {
                                if (LocalVariable.Var_Multi.m_Int_InDataType == enInt_InDataType.ConsolePrint)
                                {
                                    console_helper(InBuffer);
                                }
                                LocalVariable.VarThread_Multi.m_bThreadListening = false;
                            }
                        }
                    }
                }
            }

            #endregion

            #region <<Monitor Interface>>

            /// <summary>
            /// 開啟監聽
            /// </summary>
            public void g_OpenReadMonitor()
            {// 開啟監聽
                // USB: does nothing if the monitor is already open. Otherwise it clears the queue,
                // opens the selected device, and starts the producer and consumer tasks. Wifi:
                // starts the reader thread only if none is alive, with listening off, so it idles
                // until listening is switched on.
                if (!CommonExt.Wifi_Var.useWifi)
                {
                    if (!LocalVariable.Var_Multi.bUSBMonitor_Opened)
                    {
                        inputDataQ.Clear();
                        LocalVariable.Var_Multi.bUSBMonitor_Opened = m_HID_API.HID_CreateHandle(CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);

                        LocalVariable.Var_Multi.HID_Receive_ACK = true;
                        LocalVariable.VarThread_Multi.m_bThreadListening = true;
                        // A fresh token source is needed because g_StopReadMonitor cancels the
                        // previous one, and both loops check the token held in this static field.
                        LocalVariable.VarThread_Multi._CancellationTokenSource = new CancellationTokenSource();
                        Task.Factory.StartNew(Thread_MonitorHID, LocalVariable.VarThread_Multi._CancellationTokenSource.Token);
                        Task.Factory.StartNew(ClassfyInputData, LocalVariable.VarThread_Multi._CancellationTokenSource.Token);
                    }
                }
                else
                {
                    if (LocalVariable.VarThread_Multi.m_ThreadWifiMonitor != null && LocalVariable.VarThread_Multi.m_ThreadWifiMonitor.IsAlive)
                    { return; }

                    LocalVariable.Var_Multi.HID_Receive_ACK = true;
                    LocalVariable.VarThread_Multi.m_bThreadListening = false;
                    LocalVariable.VarThread_Multi.m_ThreadWifiMonitor = new System.Threading.Thread(new System.Threading.ThreadStart(Thread_MonitorWifi));
                    LocalVariable.VarThread_Multi.m_ThreadWifiMonitor.Name = "WifiMonitor";
                    LocalVariable.VarThread_Multi.m_ThreadWifiMonitor.Priority = System.Threading.ThreadPriority.Highest;
                    LocalVariable.VarThread_Multi.m_ThreadWifiMonitor.Start();
                }
            }

            /// <summary>
            /// 關閉監聽
            /// </summary>
            /// <param name="iWaitTimer">Sleep安全停止時間</param>
            public void g_StopReadMonitor(int iWaitTimer)
            {// 關閉監聽
                // USB shutdown order: clear listening first so the producer does not reopen the
                // handle, cancel the token, set _WaitTask to wake the consumer, then close the
                // handle to end the blocked read. iWaitTimer adds a settle delay in ms when
                // positive.
                if (!CommonExt.Wifi_Var.useWifi)
                {
                    inputDataQ.Clear();
                    LocalVariable.VarThread_Multi.m_bThreadListening = false;
                    LocalVariable.VarThread_Multi._CancellationTokenSource.Cancel();
                    LocalVariable.Var_Multi.bUSBMonitor_Opened = false;
                    _WaitTask.Set();
                    m_HID_API.Close_USBMonitor();
                    Task.WaitAll();
                    if (iWaitTimer > 0) { MyTool.Delay_ms(iWaitTimer); }
                }
                else
                {
                    LocalVariable.VarThread_Multi.m_bThreadListening = false;
                    if (LocalVariable.VarThread_Multi.m_ThreadWifiMonitor != null && LocalVariable.VarThread_Multi.m_ThreadWifiMonitor.IsAlive)
                    {
                        // The thread is aborted and the field cleared, so the next
                        // g_OpenReadMonitor creates a new reader thread.
                        LocalVariable.VarThread_Multi.m_ThreadWifiMonitor.Abort();
                    }
                    LocalVariable.VarThread_Multi.m_ThreadWifiMonitor = null;
                    if (iWaitTimer > 0) { MyTool.Delay_ms(iWaitTimer); }
                }
            }

            #endregion


            #region <<USB Re-Enum Method>>

            /// <summary>
            /// USB正常Enum
            /// </summary>
            public bool ReEnumUSB_Change_Vid(ref string strmessage)
            {
                // EnumDevice returns the number of devices found. With none found, the error is
                // appended to strmessage and reported either to the console or as a status to the
                // main form, depending on bIsConsole_present, and the method returns false.
                // Otherwise it waits 500 ms and changes the VID of the selected device.
                if (Static_HID.EnumDevice(100) == 0)
                {
                    // Not find device , exit
                    strmessage += "Error: Finding the device after changing vid from tuning was failure\r\n";
                    object[] parameter = CommonExt.StaticVar.bIsConsole_present ? new object[] { ThirdPartyTools._ITS_Console_.MsgType.Error, strmessage }
                                            : new object[] { CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_UPDATE_STATUS, (IntPtr)0, (IntPtr)CommonExt.statusCode.ENUM_DEVICE_NOT_FOUND };
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.bIsConsole_present, parameter);
                    return false;
                }
                else
                {
                    MyTool.Delay_ms(500);
                    m_HID_API.Change_Vid(m_iSelectedDev);
                }
                return true;
            }

            /// <summary>
            /// USB手動Enum
            /// </summary>
            public bool ManualEnumUSB(ref string strmessage)
            {
                // Re-enumerates the selected device in two phases with the monitor stopped in
                // between: wait for the device list to change (removal), then wait for a NewJoin.
                // Errors are appended to strmessage and reported like in ReEnumUSB_Change_Vid.
                bool Result = true;
                // Retry count and interval come from the INI file with defaults 30 and 1; an entry
                // that is not a number makes Convert throw.
                int iEnumTimeout = Convert.ToInt32(MY_INI.IniReadValue("HID_Setting", "Enum_Retry", "30"));
                int iEnumInterval = Convert.ToInt32(MY_INI.IniReadValue("HID_Setting", "Enum_TimeInterval", "1"));
                int iDevCnt = -1;
                DevEnumResult PreviousEnmuRes = DevEnumResult.Stop;
                // The post-decrement test allows count + 1 attempts: with 30, up to 31
                // enumerations spaced iEnumInterval ms apart. Any result other than NoChange ends
                // the wait.
                do
                {// Remove Device
                    iDevCnt = Static_HID.EnumDevice(0);
                    PreviousEnmuRes = Static_HID.JudgeEnumDeviceResult();
                    Result = PreviousEnmuRes != DevEnumResult.NoChange;
                    if (Result) { break; }
                    MyTool.Delay_ms(iEnumInterval);
                } while (iEnumTimeout-- > 0 && !Result);

                g_StopReadMonitor(0);
                CommonExt.StaticVar.iNowDeviceCnts = iDevCnt;// Update Dev info
                DevStatus EnmuStatus = CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus;
                // The current status is saved and the device marked ControlCode for the duration;
                // on the early failure return the monitor stays stopped and this status stays in
                // place.
                CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus = DevStatus.ControlCode;
                if (!Result)
                {
                    strmessage += "Retry RemoveDev EnumDevice count exceeded!!!\r\n";
                    object[] parameter = CommonExt.StaticVar.bIsConsole_present ? new object[] { ThirdPartyTools._ITS_Console_.MsgType.Error, strmessage }
                                            : new object[] { CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_UPDATE_STATUS, (IntPtr)0, (IntPtr)CommonExt.statusCode.ENUM_DEVICE_NOT_FOUND };
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.bIsConsole_present, parameter);
                    return Result;
                }
                else if (PreviousEnmuRes == DevEnumResult.Re_enum)
                {// 原先為Name Change
                    // When the first phase saw a Re_enum, the device is removed from the main
                    // device buffer before it is added back below.
                    Static_HID.SyncMaiDevInfoBuff(DevSyncStatus.Remove);
                }
                iDevCnt = -1;

                // The add phase allows up to 11 attempts, 1 s apart, and accepts only NewJoin.
                iEnumTimeout = 10;
                Result = false;
                do
                {// Add Device
                    iDevCnt = Static_HID.EnumDevice(100);
                    DevEnumResult EnmuResult = Static_HID.JudgeEnumDeviceResult();
                    Result = EnmuResult == DevEnumResult.NewJoin;
                    if (Result) { break; }
                    MyTool.Delay_ms(1000);
                } while (iEnumTimeout-- > 0 && !Result);

                // The device count, buffer sync, saved status and monitor restart happen whether
                // or not the add phase succeeded.
                CommonExt.StaticVar.iNowDeviceCnts = iDevCnt;// Update Dev info
                Static_HID.SyncMaiDevInfoBuff(DevSyncStatus.Add);
                CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus = EnmuStatus;
                g_OpenReadMonitor();

                // When all 11 attempts fail, the counter ends at -1, so this branch reports the
                // error and returns false.
                if (iEnumTimeout <= 0)
                {
                    strmessage += "Retry AddDev EnumDevice count exceeded!!!\r\n";
                    object[] parameter = CommonExt.StaticVar.bIsConsole_present ? new object[] { ThirdPartyTools._ITS_Console_.MsgType.Error, strmessage }
                                            : new object[] { CommonExt.StaticVar.MainFormHandle, CommonExt.enWM_MSG.WM_UPDATE_STATUS, (IntPtr)0, (IntPtr)CommonExt.statusCode.ENUM_DEVICE_NOT_FOUND };
                    LocalVariable.Var_Multi.MultiDev_SendMSG(CommonExt.StaticVar.bIsConsole_present, parameter);
                    return Result;
                }
                return Result;
            }

            /// <summary>
            /// Overridable; this implementation writes nothing and reports failure.
            /// </summary>
            public virtual bool Write_MPResult(List<byte> listSettingByte)
            {
                return false;
            }

            /// <summary>
            /// 設定Block level CRC Check
            /// </summary>
            public virtual bool ReadBlockCRC(int iBlock, out byte[] returnData)
            {
                // Gives an empty array rather than null, so callers can read its length even on
                // failure.
                returnData = new byte[] { };
                return false;
            }

            /// <summary>
            /// Output Rom Data From BL_MODE
            /// </summary>
            public virtual bool Get_BL_ROM_Data(int iCMD)
            {
                return false;
            }


            #endregion

            public virtual bool PaintTool_InitInterface()
            {
                return false;
            }


            /// <summary>
            /// Switches engineer and test modes off, waits 100 ms, then switches them back on in
            /// the same order (engineer with the default GPIO pin type) and waits 200 ms.
            /// </summary>
            public virtual void BridgeModeReset()
            {
                m_MethodClass.SetEngineerMode(Command._SWITCH.Dis);
                m_MethodClass.SetTestMode(Command._SWITCH.Dis);
                m_MethodClass.Set_Delay_ms(100);
                m_MethodClass.SetEngineerMode(Command._SWITCH.En, default(CommonExt.GPIO_PIN_TYPE));
                m_MethodClass.SetTestMode(Command._SWITCH.En);
                m_MethodClass.Set_Delay_ms(200);
            }

            /// <summary>
            /// 打開perf monitor，開啟觸控功能
            /// </summary>
            public virtual bool paint_prepare()
            {
                // Overridable hook called by PaintTool_StartPainting; its result is ignored there.
                return true;
            }

            /// <summary>
            /// 關閉perf monitor，關閉觸控功能
            /// </summary>
            public virtual bool paint_unprepare()
            {
                return true;
            }

            /// <summary>
            /// The returned result reflects only Start_ListenInterrupt_API. With use_commonflow,
            /// the monitor tasks are stopped and the device handle is opened directly.
            /// paint_copy_len and report_q are then reset and two cancellable background workers
            /// are started; PaintTool_StopPainting ends these workers.
            /// </summary>
            public bool PaintTool_StartPainting(enInt_InDataType InDataType)
            {
                bool bResult = true;
                bResult = Start_ListenInterrupt_API(InDataType);
                paint_prepare();

                if (use_commonflow)
                {
                    this.g_StopReadMonitor(100);
                    m_HID_API.HID_CreateHandle(CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);
                    paint_copy_len = 0;
                    LocalVariable.PaintTool_Var.report_q.Clear();

                    paint_bgworker = new BackgroundWorker();
                    paint_bgworker.DoWork += new DoWorkEventHandler(paint_worker);
                    paint_bgworker.WorkerSupportsCancellation = true;
                    paint_bgworker.RunWorkerAsync();

                    drawline_bgworker = new BackgroundWorker();
                    drawline_bgworker.DoWork += new DoWorkEventHandler(drawline_worker);
                    drawline_bgworker.WorkerSupportsCancellation = true;
                    drawline_bgworker.RunWorkerAsync();
                }

                return bResult;
            }

            /// <summary>
            /// Public entry to paint_helper with an explicit painting count and info flag, so a
            /// supplied buffer goes through the same decode, performance and recording steps.
            /// </summary>
            public bool RePaint_API(byte[] InBuffer, enPaintingCount PaintCount, bool bUpdateInfo)
            {
                return paint_helper(InBuffer, PaintCount, bUpdateInfo);
            }

            /// <summary>
            /// Each busy worker is stopped in three steps: reset its wait handle, request
            /// cancellation and unblock it, then block until the handle is set. The paint worker is
            /// unblocked by closing the USB monitor, the drawline worker by setting
            /// report_WaitHandle. The monitor pipeline is then reopened. Interrupt-only painting
            /// leaves test mode on; other types switch it off with 200. Always returns true.
            /// </summary>
            public virtual bool PaintTool_StopPainting(enInt_InDataType InDataType)
            {
                m_MethodClass.Stop_ListenInterrupt();
                paint_unprepare();

                if (use_commonflow)
                {
                    if (paint_bgworker != null)
                    {
                        if (paint_bgworker.IsBusy == true)
                        {
                            // Reset before cancelling so a leftover signal cannot let WaitOne
                            // return before the worker finishes.
                            paint_WaitHandle.Reset();
                            paint_bgworker.CancelAsync();
                            m_HID_API.Close_USBMonitor();
                            paint_WaitHandle.WaitOne();
                            paint_bgworker = null;
                        }
                    }

                    if (drawline_bgworker != null)
                    {
                        if (drawline_bgworker.IsBusy == true)
                        {
                            drawline_WaitHandle.Reset();
                            drawline_bgworker.CancelAsync();
                            LocalVariable.PaintTool_Var.report_WaitHandle.Set();
                            drawline_WaitHandle.WaitOne();
                            drawline_bgworker = null;
                        }
                    }
                    g_OpenReadMonitor();
                }

                if (InDataType == enInt_InDataType.PaintingTool_InterruptOnly)
                {
                    return true;
                }
                SetTestMode(Command._SWITCH.Dis, 200);
                return true;
            }

            /// <summary>
            /// 針對不同Mode 畫直線計算
            /// </summary>
            /// <param name="pBuffer">input data</param>
            /// <param name="PaintCount">count multi device</param>
            public virtual bool vfDecodePainting(byte[] pBuffer, enPaintingCount PaintCount, bool bUpdateInfo = true)
            {
                // This implementation decodes nothing and returns false, which makes paint_helper
                // return right after decoding.
                return false;
            }

            public virtual void NoiseFreTool_Init_API()
            {
            }

            public virtual bool NoiseFreTool_Start_API(ref string strError)
            {
                return false;
            }


            public virtual bool NoiseFreTool_Start_API(ref string strError, bool isForPenTest)
            {
                return false;
            }

            /// <summary>
            /// Prepare Tuning Data
            /// </summary>
            public virtual bool vfPrepareTuning_Data(ref string strErrMsg, byte[] sub_cmd)
            {
                return false;
            }

            /// <summary>
            /// Read Tuning Data
            /// </summary>
            /// <param name="inDataSize"></param>
            public virtual bool vfGetTuning_Data(int inDataSize, int iDataShift, int BufIdx, byte[] sub_cmd)
            {
                // Overridable; this implementation reads nothing and returns true.
                return true;
            }

            /// <summary>
            /// Write Tuning Date
            /// </summary>
            /// <param name="buffer"></param>
            /// <param name="startadd"></param>
            /// <param name="inDataSize"></param>
            public virtual bool vfWriteTuning_Data(List<byte> buffer, int startadd, int inDataSize, byte[] sub_cmd, ref string errMessage)
            {
                // Overridable; this implementation writes nothing and returns true, leaving
                // errMessage untouched.
                return true;
            }


            public void ResetByEn_DualUSB()
            {
                m_MethodClass.ResetByEn_DualUSB();
            }

            /// <summary>
            /// Overridable; this implementation erases nothing and reports failure.
            /// </summary>
            public virtual bool EraseSector(int iCodeBlock, ref string strmessage)
            {
                return false;
            }
        }//end of class FlowClass
    }//end of namespace CommandFlow
}//end of namespace FuncMethodCmd
