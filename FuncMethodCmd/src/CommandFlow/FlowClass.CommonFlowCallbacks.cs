/*
 * Supplies the transport and notification callbacks that a command flow in CommonFlow drives:
 * bounded HID reads, framed write-then-read exchanges, interrupt and control reads, ack waits,
 * re-enumeration, firmware file loading, and updates of progress, firmware info and C-model grids
 * into LocalVariable state. Reads funnel through read, which runs _read on a worker task and
 * enforces the timeout, and callers then copy results into the unmanaged buffers they were given.
 * When Wifi_Var.useWifi is set, read, _read_interrupt_in, init_ack and wait_ack forward to
 * FlowClass_Wifi_COM instead. The selected device index m_iSelectedDev picks entries in
 * StaticVar.lsMain_USBDevInfo and CommonFlow.setting, and the timer stopwatch field is shared by
 * the polling loops. A 0xF0 reply on a WIFI_I2C device sets no_retry, which makes later reads fail
 * and ends ack waits after one attempt.
 */
using CommonExt;
using static FuncMethodCmd.Command;
using CyveNex;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Linq;
using ThirdPartyTools;

namespace FuncMethodCmd.CommandFlow
{
    public partial class FlowClass
    {
        /// <summary>
        /// Worker body for read. Without get_feature it takes the next report from the monitor
        /// pipe; with get_feature it prepares a buffer whose first byte is the report ID and issues
        /// a Get Feature request. It returns 0 or E_READ_FAILED together with the buffer, or
        /// failure with a null buffer if cancellation was requested meanwhile.
        /// </summary>
        private Tuple<int, byte[]> _read(int rlen, bool get_feature, byte rid, System.Threading.CancellationToken cancel)
        {
            int result = -1;
            byte[] rbuf = null;

            if (!get_feature)
            {
                // The monitor-open flag is passed by ref, so this call can change the shared flag
                // as it reads.
                result = m_HID_API.HID_MonitorRead(out rbuf, ref this.LocalVariable.Var_Multi.bUSBMonitor_Opened) ? 0 : (int)retval.E_READ_FAILED;
            }
            else
            {
                // WIFI_I2C devices get a fixed 4096-byte buffer whatever rlen is, and only rid 2
                // keeps ID 0x02; any other rid, for example 5, is sent as 0x03.
                if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.WIFI_I2C)
                {
                    rbuf = new byte[4096];
                    rbuf[0] = rid == 2 ? (byte)0x02 : (byte)0x03;
                }
                else
                {
                    // Other device types get exactly rlen bytes, with byte 0 holding the requested
                    // report ID as Get Feature expects.
                    rbuf = new byte[rlen];
                    rbuf[0] = rid;
                }
                
                // The cast means this path needs m_HID_API to be a HID_WinAPI; any other
                // implementation throws InvalidCastException here.
                result = ((HID_WinAPI)m_HID_API).HIDD_Get_Feature(m_HID_API.HID_Handle, rbuf, rbuf.Length) ? 0 : (int)retval.E_READ_FAILED;
            }
            // The token is checked only after the blocking call has returned, so cancelling cannot
            // interrupt the I/O; it only turns a late result into a failure.
            if (cancel.IsCancellationRequested)
            {
                return new Tuple<int, byte[]>((int)retval.E_READ_FAILED, null);
            }
            return new Tuple<int, byte[]>(result, rbuf);
        }


        /// <summary>
        /// Reads one report with a timeout and returns 0 on success or a negative retval code. On
        /// timeout, and whenever no_retry is set, it resets the connection by closing the monitor
        /// and recreating the handle from the device path. On WIFI_I2C devices it also detects the
        /// 0xF0 interface-error reply and latches no_retry.
        /// </summary>
        protected int read(out byte[] rbuf, int rlen, bool get_feature, byte rid, int timeout_ms)
        {

            if(Wifi_Var.useWifi)
            {
                // The Wi-Fi path skips everything below, including the timeout reset and the 0xF0
                // check.
                return FlowClass_Wifi_COM.read(out rbuf, rlen, get_feature, rid, timeout_ms);
            }
            rbuf = null;

            int ret;
            var _tstopwatch = new Stopwatch();
            System.Threading.CancellationTokenSource cancel = new System.Threading.CancellationTokenSource();

            // Running _read as a task is what lets Wait bound a blocking HID call that has no
            // timeout of its own.
            System.Threading.Tasks.Task<Tuple<int, byte[]>> t = System.Threading.Tasks.Task.Factory.StartNew(() => _read(rlen, get_feature, rid, cancel.Token), cancel.Token);
            _tstopwatch.Start();

            // Wait returns false when timeout_ms passes first; the task keeps running in the
            // background, and the cancel request makes its late result come back as a failure.
            if (!t.Wait(timeout_ms))
            {
                cancel.Cancel();
                m_HID_API.Close_USBMonitor();
                m_HID_API.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);
                return (int)retval.E_READ_FAILED;
            }



            // While no_retry is set for this device, even a completed read is reported as
            // E_READ_FAILED after the handle reset, so traffic stays stopped as long as the flag
            // remains set.
            if (CommonFlow.setting[m_iSelectedDev].no_retry)
            {
                m_HID_API.Close_USBMonitor();
                m_HID_API.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);
                return (int)retval.E_READ_FAILED;
            }

            // Wait has already returned true, so Result does not block here.
            Tuple<int, byte[]> result = t.Result;

            ret = result.Item1;
            rbuf = result.Item2;


            // A reply whose first two bytes are 0x03 and 0xF0 is the I2C interface error; it is
            // turned into a read failure after the error is latched and reported.
            if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.WIFI_I2C)
            {
                if ((rbuf[0] == (byte)0x03 && rbuf[1] == 0xF0))
                {
                    // Setting no_retry and passing the updated setting to CommonFlow makes the
                    // flow stop retrying, and read itself fails every later call, see the check
                    // above.
                    CommonFlow.setting[m_iSelectedDev].no_retry = true;
                    CommonFlow.ilitek_dev_setting(LocalVariable.tpdev.dev, ref CommonFlow.setting[m_iSelectedDev]);
                    if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.WIFI_I2C)
                    {
                        LocalVariable.Var_Multi.bI2CError = true;
                        LocalVariable.Var_Multi.bI2C_NACK_ERROR_RETURN_HOME = true;

                        // Outside ITSP mode the error goes to the main window as a posted message,
                        // plus status text during a sensor test; in ITSP mode it is only logged.
                        if (StaticVar._ITSTool_Var != enMode.ITSP)
                        {
                            LocalVariable.Var_Multi.MultiDev_PostMSG(StaticVar.MainFormHandle, enWM_MSG.WM_ShowMessage, Marshal.StringToHGlobalAuto("I2C Error !!"), new IntPtr(m_iSelectedDev));
                            if (LocalVariable.VarSenTest_Multi.SensorTestMode == enSensorTest.SENSOR_START_TEST)
                            {
                                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UPDATE_STATIC_TEXT, (IntPtr)(int)EN_ParseResponse.I2C_INTERFACE_ERROR, "I2C Interface Error (0xF0)");
                            }
                        }
                        else
                        {
                            StaticVar.LogWrite(ConsoleLogType.Error, "I2C Error !!" + "\n" + "I2C Interface Error (0xF0)" + "\r\n");
                        }
                    }

                    

                    return (int)retval.E_READ_FAILED;
                }
            }
            return ret;
        }
        /// <summary>
        /// Sends the caller's bytes unchanged, with no header, then polls for a reply for up to
        /// 2000 ms. The report ID follows the write length: 64 gives 0x03, read from the monitor
        /// pipe; any other length, including 0, gives 0x02, read with Get Feature.
        /// </summary>
        private int write_then_read_direct(IntPtr _wbuf, int _wlen, IntPtr _rbuf, int _rlen, IntPtr data)
        {
            int result;

            byte rid = 0;
            byte[] wbuf = null;

            rid = _wlen == 64 ? (byte)0x03 : (byte)0x02;

            if (_wlen > 0)
            {
                wbuf = new byte[_wlen];
                Marshal.Copy(_wbuf, wbuf, 0, _wlen);

                // A negative write result is returned at once, so no read is attempted after a
                // failed send.
                result = write(ref wbuf);
                if (result < 0)
                {
                    return result;
                }
            }

            if (_rlen > 0)
            {
                // The shared timer bounds all retries together at 2000 ms, but each read has its
                // own 2000 ms limit, so a read started near the end can stretch the total toward
                // 4000 ms.
                timer.Reset();
                timer.Start();

                do
                {
                    byte[] buffer;
                    result = read(out buffer, _rlen, rid == 3 ? false : true, rid, 2000);

                    if (result >= 0)
                    {
                        if (_wlen > 0)
                        {
                            // For a command starting 0x03, 0xA4, replies that do not echo those
                            // two bytes are dropped; continue jumps to the loop condition, so
                            // polling resumes while time remains.
                            if (wbuf[0] == (byte)0x03 && wbuf[1] == (byte)0xA4)
                            {
                                if (buffer[0] != (byte)0x03 || buffer[1] != (byte)0xA4)
                                {
                                    continue;
                                }
                            }
                        }
                        // Exactly _rlen bytes are copied, so the reply must be at least that long;
                        // a WIFI_I2C Get Feature reply is 4096 bytes.
                        Marshal.Copy(buffer, 0, _rbuf, _rlen);
                        return 0;

                    }
                } while (timer.ElapsedMilliseconds < 2000);

                // When the window runs out, the status of the last read is returned.
                return result;

            }
            return 0;
        }

        /// <summary>
        /// Wraps the payload in a header before sending it. If both report IDs from get_rid are
        /// 0x03, the header is [ID, 0xA3, wlen, rlen] with one-byte lengths and the payload at
        /// offset 4. Otherwise the lengths are 16-bit little-endian at bytes 2..5 and the payload
        /// starts at 6; for example wlen 0x0123 and rlen 0x0200 give 0x23, 0x01, 0x00, 0x02. It
        /// then polls for the reply as write_then_read_direct does.
        /// </summary>
        private int write_then_read(IntPtr _wbuf, int _wlen, IntPtr _rbuf, int _rlen, IntPtr data)
        {
            int result;
            byte[] wbuf = null;

            get_rid(_wlen, out int size, out byte w_id);
            get_rid(_rlen, out int _size, out byte r_id);

            if (_wlen > 0)
            {
                wbuf = new byte[size];
                wbuf[0] = w_id;
                wbuf[1] = 0xA3;
                if(w_id == (byte)0x03 && r_id  == (byte)0x03)
                {
                    wbuf[1] = 0xA3;
                    // Convert.ToByte throws OverflowException above 255, so the short form only
                    // fits lengths up to 255.
                    wbuf[2] = System.Convert.ToByte(_wlen);
                    wbuf[3] = System.Convert.ToByte(_rlen);
                    Marshal.Copy(_wbuf, wbuf, 4, _wlen);
                }
                else
                {
                    wbuf[2] = System.Convert.ToByte(_wlen & 0xff);
                    wbuf[3] = System.Convert.ToByte((_wlen >> 8) & 0xff);
                    wbuf[4] = System.Convert.ToByte(_rlen & 0xff);
                    wbuf[5] = System.Convert.ToByte((_rlen >> 8) & 0xff);
                    Marshal.Copy(_wbuf, wbuf, 6, _wlen);
                }

                write(ref wbuf);
            }

            if (_rlen > 0)
            {
                timer.Reset();
                timer.Start();

                do
                {
                    byte[] buffer;
                    // The reply is read with the packet size from get_rid, not _rlen; report ID 3
                    // reads the monitor pipe and any other ID uses Get Feature.
                    result = read(out buffer, _size, r_id == 3 ? false : true, r_id, 2000);

                    if (result >= 0)
                    {
                        // A reply with 0xAC in byte 1 is skipped and polling continues; for report
                        // ID 3 after a write, byte 2 must also equal wbuf[4] or the reply is
                        // skipped.
                        if (buffer[1] != 0xAC)
                        {
                            if (_wlen > 0)
                            {
                                if (r_id == 3 && buffer[2] != wbuf[4])
                                    continue;
                            }

                            // For ID 3 the data starts after a 4-byte header and _rlen bytes are
                            // copied; otherwise the whole _size-byte report, header included, is
                            // copied, so the caller's buffer must hold _size bytes.
                            if (r_id == 3)
                                Marshal.Copy(buffer, 4, _rbuf, _rlen);
                            else
                                Marshal.Copy(buffer, 0, _rbuf, _size);
                            return 0;
                        }
                    }
                }
                while (timer.ElapsedMilliseconds < 2000);

                return result;
            }
            return 0;
        }

        /// <summary>
        /// Gets one interrupt-style report into rbuf. On WIFI_I2C it first reads a 64-byte I2C_DATA
        /// notification, which must carry AA.INTERRUPT in byte 4, then reads the data with a Get
        /// Feature request. While the C-model runs and the length maps to the BRIDGE ID, the data
        /// goes to the C-model instead of the caller. Other device types read the monitor pipe for
        /// CDC and debug data, or else take a 64-byte I2C_DATA read.
        /// </summary>
        protected int _read_interrupt_in(out byte[] rbuf, int _rlen, uint timeout_ms, IntPtr data)
        {
            if (Wifi_Var.useWifi)
            {
                return FlowClass_Wifi_COM._read_interrupt_in(out rbuf, _rlen, timeout_ms, data);
            }
            if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.WIFI_I2C)
            {
                int size;
                byte rid;
                get_rid(_rlen, out size, out rid);
                if (rid == (byte)REPORT_ID2.BRIDGE)
                {
                    // If the C-model is not running, a BRIDGE-sized request skips this block and
                    // falls through to the generic reads at the end of the method.
                    if (this.LocalVariable.VarCModel_Multi.bRunningStatus)
                    {
                        ///0x04 0xAC, 0x0 : Continuous Packet mode
                        if (read(out rbuf, 64, false, (byte)REPORT_ID2.I2C_DATA, (int)timeout_ms) < 0 ||
                          rbuf[4] != (byte)AA.INTERRUPT || read(out rbuf, 2048, true, (byte)REPORT_ID2.BRIDGE, (int)timeout_ms) < 0)
                            return (int)retval.E_READ_FAILED;

                        // On this device type the 2048-byte Get Feature read actually fills a
                        // 4096-byte buffer, see _read, so the slicing loop below can take up to 64
                        // slices of 64 bytes.
                        UInt32 packet_len = 64;
                        byte[] buffer = new byte[packet_len + 4];
                        // The packet count is the last byte of the first packet_bytes bytes; with
                        // packet_bytes 64 that is rbuf[63].
                        byte packets = rbuf[CommonFlow.C_Model.setting.packet_bytes - 1];
                        // The count was already saved in packets, so overwriting it with 1 for
                        // interrupt-method pen types changes only the data handed to the C-model,
                        // not how many slices are sent.
                        if (CommonFlow.C_Model.setting.is_interrupt_method && CommonFlow.C_Model.setting.is_pen_type)
                        {
                            rbuf[CommonFlow.C_Model.setting.packet_bytes - 1] = 1;
                        }

                        // Each 64-byte slice goes to offset 4 of buffer, whose first 4 bytes are
                        // never written and stay zero, and the C-model gets 68 bytes per call.
                        UInt32 src_offset = 0, i = 0;
                        for (i = 0; i < packets && src_offset < rbuf.Length; i++)
                        {
                            Array.Copy(rbuf, src_offset, buffer, 4, packet_len);
                            CommonFlow.C_Model.__c_model_packets_in(CommonFlow.C_Model.c_model, packet_len + 4, buffer, true);
                            src_offset += packet_len;
                        }
                        // E_TIMEOUT is returned even after the packets were delivered, because the
                        // data went to the C-model rather than to rbuf's caller.
                        return (int)retval.E_TIMEOUT;
                    }
                }
                else
                {
                    // On the non-bridge path the data read uses get_rid's size, and a reply that
                    // starts with the BRIDGE ID is rejected as a failure.
                    if (read(out rbuf, 64, false, (byte)REPORT_ID2.I2C_DATA, (int)timeout_ms) < 0 ||
                        rbuf[4] != (byte)AA.INTERRUPT || read(out rbuf, size, true, (byte)REPORT_ID2.BRIDGE, (int)timeout_ms) < 0 ||
                        rbuf[0] == (byte)REPORT_ID2.BRIDGE)
                        return (int)retval.E_READ_FAILED;
                    return 0;
                }
            }

            // These data types read the monitor pipe directly, so timeout_ms is not applied to
            // them.
            if (LocalVariable.Var_Multi.m_Int_InDataType == enInt_InDataType.CDCData || LocalVariable.Var_Multi.m_Int_InDataType == enInt_InDataType.MCUDebug_data || LocalVariable.Var_Multi.m_Int_InDataType == enInt_InDataType.DebugData)
            {
                if (!this.m_HID_API.HID_MonitorRead(out rbuf, ref this.LocalVariable.Var_Multi.bUSBMonitor_Opened))
                    return (int)retval.E_READ_FAILED;

                return 0;

            }
            return read(out rbuf, 64, false, (byte)REPORT_ID2.I2C_DATA, (int)timeout_ms);
        }
        /// <summary>
        /// Unmanaged wrapper around _read_interrupt_in. It copies _rlen bytes for report ID 0x03
        /// and the full get_rid size for any other ID, so _rbuf must be sized to match.
        /// </summary>
        private int read_interrupt_in(IntPtr _rbuf, int _rlen, uint timeout_ms, IntPtr data)
        {
            int ret;
            byte[] rbuf;
            get_rid(_rlen, out int size, out byte rid);
            if ((ret = _read_interrupt_in(out rbuf, _rlen, timeout_ms, data)) < 0)
            {
                return ret;
            }
            if (rid == 0x03)
                Marshal.Copy(rbuf, 0, _rbuf, _rlen);
            else
                Marshal.Copy(rbuf, 0, _rbuf, size);

            return 0;



        }
        /// <summary>
        /// Polls Get Feature reads with the size and ID from get_rid for up to 2000 ms on the
        /// shared timer, copying the whole _size-byte report into _rbuf on the first success. If
        /// time runs out, the last failure code is returned.
        /// </summary>
        private int read_ctrl_in(IntPtr _rbuf, int _rlen, uint timeout_ms, IntPtr data)
        {
            get_rid(_rlen, out int _size, out byte _rid);

            timer.Reset();
            timer.Start();
            int result;
            do
            {
               if((result = read(out byte[] buffer, _size, true, _rid, 2000 )) >= 0)
               {
                                      Marshal.Copy(buffer, 0, _rbuf, _size);
                                        return 0;
               }
            }
            while (timer.ElapsedMilliseconds < 2000);
           
            return result;
        }

        /// <summary>
        /// Only the Wi-Fi transport needs ack setup; on USB this does nothing, and wait_ack reads
        /// acks directly.
        /// </summary>
        protected void init_ack(uint timeout_ms, IntPtr data)
        {
            if (Wifi_Var.useWifi)
            {
                FlowClass_Wifi_COM.init_ack(timeout_ms, data);
            }
        }

        /// <summary>
        /// Reads 64-byte reports until one is an ack. On WIFI_I2C that is a BRIDGE-ID report with
        /// 0xAD in byte 1; on other types it is byte 4 equal to AA.INTERRUPT. Other reports are
        /// ignored. The do-while always makes one attempt and then stops on timeout, on no_retry,
        /// or when update_abort is set. Each read also gets timeout_ms, so one slow read can run
        /// past the overall window.
        /// </summary>
        protected int wait_ack(byte cmd, uint timeout_ms, IntPtr data)
        {
            if (Wifi_Var.useWifi)
            {
                return FlowClass_Wifi_COM.wait_ack(cmd, timeout_ms, data);
            }
            int ret = (int)retval.E_ACK_FAILED;
            byte[] rbuf;
            Stopwatch _tstopwatch = new Stopwatch();
            _tstopwatch.Start();

            do
            {
                if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.WIFI_I2C)
                {
                    if (_read_interrupt_in(out rbuf, 64, timeout_ms, data) < 0 || rbuf[0] != (byte)REPORT_ID2.BRIDGE || rbuf[1] != 0xAD)
                        continue;
                }
                else
                {
                    if (_read_interrupt_in(out rbuf, 64, timeout_ms, data) < 0 || rbuf[4] != (byte)AA.INTERRUPT)
                        continue;
                }
                ret = 0;
                break;
            } while (!CommonFlow.setting[m_iSelectedDev].no_retry && _tstopwatch.ElapsedMilliseconds < timeout_ms && !LocalVariable.VarUpgrade_Multi.update_abort);
            // The result is 0 on an ack, else E_ACK_FAILED.
            if (ret >= 0) return 0; else return ret;
        }

        /// <summary>
        /// Reconnects the device after a reset. Type 1 closes the monitor, waits the
        /// SLAVE_RESET_DELAY seconds from the IC_2326 section of the upgrade INI (default 10, so a
        /// 10000 ms wait) and reopens the handle. Any other type re-enumerates the USB device under
        /// the shared _ManualEnumUSB mutex, then reopens the handle and asks the main window to
        /// refresh the USB info.
        /// </summary>
        private int re_enum(byte enum_type, IntPtr data)
        {
            if (enum_type == 1)
            {
                if (m_HID_API != null)
                {
                    m_HID_API.Close_USBMonitor();
                }
                else
                {
                    StaticVar.LogWrite(CommonExt.ConsoleLogType.Msg, "m_HID_API = null log :" + " \n");

                }

                INI_Tool myINI = new INI_Tool(ITS_Directory.FWUpgrade_INI);
                int _waittime = myINI.IniReadInt("IC_2326", "SLAVE_RESET_DELAY", 10);
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.WM_UPDATE_PROGRESS_INT, IntPtr.Zero, string.Format("FW Reset...Wait {0} Sec and Verify Code\r\n", _waittime));
                m_MethodClass.Set_Delay_ms(_waittime * 1000);
                m_HID_API.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);



            }
            else
            {
                StaticVar._ManualEnumUSB.WaitOne();

                if (StaticVar._ITSTool_Var != enMode.ITSP)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.WM_UPDATE_PROGRESS, (IntPtr)(int)EN_UpdateProocessStates.UPDATING, (IntPtr)enum_type);
                }

                string _errMsgString = "";
                if (!ManualEnumUSB(ref _errMsgString))
                {
                    // The mutex is released on the failure path too, before returning, so other
                    // devices waiting in WaitOne are not blocked; ReleaseMutex must run on the
                    // thread that acquired it.
                    StaticVar._ManualEnumUSB.ReleaseMutex();
                    return (int)retval.E_CHANGE_TO_ITS_FAILED;

                }

                StaticVar._ManualEnumUSB.ReleaseMutex();
                // Monitor reading is stopped after enumeration and before the handle is recreated
                // on the new device path.
                g_StopReadMonitor(100);



                m_HID_API.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_GET_USB_INFO, new IntPtr(m_iSelectedDev), StaticVar.MainFormHandle);

            }
            return 0;
        }


        /// <summary>
        /// Reports -1 for every hardware reset request.
        /// </summary>
        private int hw_reset(uint timeout_ms, IntPtr data)
        {
            return -1;
        }

        /// <summary>
        /// Before a mode-switch command it asks the main window to refresh the USB info.
        /// Afterwards, on WIFI_I2C only, it turns engineer mode off, sets bridge I2C config 0 to
        /// low-level trigger (with the bootloader variant when is_bl) and waits 100 ms.
        /// </summary>
        private void mode_switch_notify(bool is_before_write_cmd, bool is_bl, IntPtr data)
        {

            if (is_before_write_cmd)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_GET_USB_INFO, new IntPtr(m_iSelectedDev), IntPtr.Zero);
            }
            else
            {
                if (CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType != DEV_INTERFACE_TYPE.WIFI_I2C)
                {
                    return;
                }
                if (is_bl)
                {
                    m_MethodClass.SetEngineerMode(_SWITCH.Dis);
                    m_MethodClass.vfSetI2CAddConfig0ForBLMode(Bridge_CMD.Key_I2C_Config_00, I2C_TRIGER_CONFIG.LowLevel_Trigger);
                    m_MethodClass.Set_Delay_ms(100);

                }
                else
                {
                    m_MethodClass.SetEngineerMode(_SWITCH.Dis);
                    m_MethodClass.vfSetI2CAddConfig0(Bridge_CMD.Key_I2C_Config_00, I2C_TRIGER_CONFIG.LowLevel_Trigger);
                    m_MethodClass.Set_Delay_ms(100);
                }
            }

        }

        /// <summary>
        /// Copies a whole firmware file into the caller's buffer and returns its length; an empty
        /// file returns 0. Relative names resolve against the application directory because the
        /// current directory is reset first. A missing file gives E_READ_FLASH_FAIL, and a file
        /// longer than size gives E_FILE_SIZE with nothing copied.
        /// </summary>
        public int read_fw(string filename, IntPtr buf, int size, IntPtr data)
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            CommonFlow.set_log_fwrite(string.Format("read_fw filename: {0}\n", filename));

            if (!File.Exists(filename))
            {
                return (int)retval.E_READ_FLASH_FAIL;
            }


            // Only BaseStream is read, so the file's bytes are copied raw with no text decoding.
            StreamReader srIn = new StreamReader(filename);


            byte[] bBuffer = null;

            using (MemoryStream memstr = new MemoryStream())
            {


                srIn.BaseStream.CopyTo(memstr);


                bBuffer = memstr.ToArray();

                srIn.Close();

                if (bBuffer.Length > size)
                {
                    return (int)retval.E_FILE_SIZE;
                }

                Marshal.Copy(bBuffer, 0, buf, bBuffer.Length);

                return bBuffer.Length;
            }
        }

        /// <summary>
        /// In console mode it sends a FWUpdate progress message with the value; otherwise it sends
        /// WM_UPDATE_PROGRESS to the main window with the progress as the pointer argument and a
        /// tag such as name:2 for device 2.
        /// </summary>
        public void update_progress(byte progress, IntPtr data)
        {
            string strChipType = string.Format("{0}:{1}", TestItemNameDefine.UPDATE_PROGRESS, m_iSelectedDev);

            object[] objArray = StaticVar.bIsConsole_present ? new object[] { _ITS_Console_.MsgType.Progress, _ITS_Console_.BarEmployee.FWUpdate, (int)progress } :
                new object[] { StaticVar.MainFormHandle, enWM_MSG.WM_UPDATE_PROGRESS, (IntPtr)progress, strChipType };
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.bIsConsole_present, objArray);
        }

        /// <summary>
        /// Copies the parsed firmware file into HEX_Panel_Info and rebuilds CodeBlock, one entry
        /// per block in file order. The native image is first copied into a managed buffer, and
        /// each block's data, 16-byte chunks, optional mapping bytes and SHA-256 are then cut from
        /// it.
        /// </summary>
        public void update_fw_file_info(ref CommonFlow.Update.ilitek_fw_file_info file, IntPtr data)
        {
            // HexPanelInfo is a ref local, so assigning Hex_MCU writes straight into the shared
            // struct.
            ref MultiFirmwareTool_VAR._HEX_PANEL_INFO HexPanelInfo = ref LocalVariable.VarUpgrade_Multi.HEX_Panel_Info;
            // ic_name is a char array padded with NUL characters, which are trimmed before the
            // prefix is added.
            HexPanelInfo.Hex_MCU = "ILI" + new string(file.ic_name).Trim('\0');
            LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iHexInfo_StartAddr = (int)file.mm_addr;

            LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.FwVer = new byte[file.fw_ver.Length];

            Array.Copy(file.fw_ver, LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.FwVer, file.fw_ver.Length);
            LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.fwid = file.fwid;
            var buffer = new byte[file.buf_size];
            Marshal.Copy(file.buf, buffer, 0, buffer.Length);
            LocalVariable.VarUpgrade_Multi.CodeBlock.Clear();
            for (byte b = 0; b < file.block_num; b++)
            {
                MultiFirmwareTool_VAR.HEX_CONTENT item = default(MultiFirmwareTool_VAR.HEX_CONTENT);
                item.Index = b;
                // A block whose end is below its start counts as empty: all addresses and sizes
                // are zero with empty data, and only bNeedUpgrade comes from check_match.
                if (file.blocks[b].end < file.blocks[b].start)
                {
                    item.Block_Checksum = 0;
                    item.Block_CRC16 = 0;
                    item.bNeedUpgrade = !file.blocks[b].check_match;
                    item.StartAddress = 0;
                    item.HexRealData_EndAddress = 0;
                    item.BlockSize = 0;
                    item.OneBlockData = new byte[item.BlockSize];
                    LocalVariable.VarUpgrade_Multi.CodeBlock.Add(item);
                    continue;
                }
                //***caculate mapping data.***
                if (file.mm_addr > file.blocks[b].start && file.mm_addr < file.blocks[b].end)
                {
                    var Bytes = new byte[file.mm_size];
                    System.Buffer.BlockCopy(buffer, (int)file.mm_addr, Bytes, 0, (int)file.mm_size);
                    item.MappingData = new System.Collections.Generic.List<byte>();
                    item.MappingData.AddRange(Bytes);
                }

                item.HEX_DataArr = new System.Collections.Generic.Dictionary<uint, byte[]>();
                // Chunks are keyed by address and end is inclusive. With start 0 and end 0x20, i=0
                // gives 16 bytes, and i=16 gives 32-16+1 = 17 bytes because 32 < 32 is false, so
                // byte 0x20 joins that last chunk.
                for (uint i = file.blocks[b].start; i < file.blocks[b].end; i += 16u)
                {
                    int size = (int)(i + 16u < file.blocks[b].end ? 16u : (file.blocks[b].end - i + 1));
                    var Bytes = new byte[size];
                    System.Buffer.BlockCopy(buffer, (int)i, Bytes, 0, size);
                    item.HEX_DataArr.Add(i, Bytes);
                }
                // The same check value is stored both as the checksum and as the CRC16.
                item.Block_Checksum = (int)file.blocks[b].check;
                item.Block_CRC16 = file.blocks[b].check;
                item.bNeedUpgrade = !file.blocks[b].check_match;
                item.StartAddress = file.blocks[b].start;
                item.HexRealData_EndAddress = file.blocks[b].end;
                // The size is inclusive; 0x0 to 0x1F gives 32 bytes.
                item.BlockSize = (int)(file.blocks[b].end - file.blocks[b].start) + 1;
                item.OneBlockData = new byte[item.BlockSize];
                System.Buffer.BlockCopy(buffer, (int)file.blocks[b].start, item.OneBlockData, 0, item.OneBlockData.Length);
                item.SHA256 = new byte[32];
                // The SHA-256 covers start..end of the whole image buffer and is written into the
                // 32-byte array.
                CommonFlow.Crypto.get_sha256(file.blocks[b].start, file.blocks[b].end, buffer, (uint)buffer.Length, item.SHA256);
                LocalVariable.VarUpgrade_Multi.CodeBlock.Add(item);
            }
        }

        /// <summary>
        /// Same as update_fw_file_info, but it fills HEX_Panel_Info_For_FWFixed and
        /// CodeBlock_FW_Fixed and does not copy fwid.
        /// </summary>
        public void update_fw_file_info_for_fwfixed(ref CommonFlow.Update.ilitek_fw_file_info file, IntPtr data)
        {
            ref MultiFirmwareTool_VAR._HEX_PANEL_INFO HexPanelInfo = ref LocalVariable.VarUpgrade_Multi.HEX_Panel_Info_For_FWFixed;
            HexPanelInfo.Hex_MCU = "ILI" + new string(file.ic_name).Trim('\0');
            LocalVariable.VarUpgrade_Multi.HEX_Panel_Info_For_FWFixed.iHexInfo_StartAddr = (int)file.mm_addr;

            LocalVariable.VarUpgrade_Multi.HEX_Panel_Info_For_FWFixed.FwVer = new byte[file.fw_ver.Length];

            Array.Copy(file.fw_ver, LocalVariable.VarUpgrade_Multi.HEX_Panel_Info_For_FWFixed.FwVer, file.fw_ver.Length);
            var buffer = new byte[file.buf_size];
            Marshal.Copy(file.buf, buffer, 0, buffer.Length);
            LocalVariable.VarUpgrade_Multi.CodeBlock_FW_Fixed.Clear();
            for (byte b = 0; b < file.block_num; b++)
            {
                MultiFirmwareTool_VAR.HEX_CONTENT item = default(MultiFirmwareTool_VAR.HEX_CONTENT);
                item.Index = b;
                if (file.blocks[b].end < file.blocks[b].start)
                {
                    item.Block_Checksum = 0;
                    item.Block_CRC16 = 0;
                    item.bNeedUpgrade = !file.blocks[b].check_match;
                    item.StartAddress = 0;
                    item.HexRealData_EndAddress = 0;
                    item.BlockSize = 0;
                    item.OneBlockData = new byte[item.BlockSize];
                    LocalVariable.VarUpgrade_Multi.CodeBlock_FW_Fixed.Add(item);
                    continue;
                }
                //***caculate mapping data.***
                if (file.mm_addr > file.blocks[b].start && file.mm_addr < file.blocks[b].end)
                {
                    var Bytes = new byte[file.mm_size];
                    System.Buffer.BlockCopy(buffer, (int)file.mm_addr, Bytes, 0, (int)file.mm_size);
                    item.MappingData = new System.Collections.Generic.List<byte>();
                    item.MappingData.AddRange(Bytes);
                }

                item.HEX_DataArr = new System.Collections.Generic.Dictionary<uint, byte[]>();
                for (uint i = file.blocks[b].start; i < file.blocks[b].end; i += 16u)
                {
                    int size = (int)(i + 16u < file.blocks[b].end ? 16u : (file.blocks[b].end - i + 1));
                    var Bytes = new byte[size];
                    System.Buffer.BlockCopy(buffer, (int)i, Bytes, 0, size);
                    item.HEX_DataArr.Add(i, Bytes);
                }
                item.Block_Checksum = (int)file.blocks[b].check;
                item.Block_CRC16 = file.blocks[b].check;
                item.bNeedUpgrade = !file.blocks[b].check_match;
                item.StartAddress = file.blocks[b].start;
                item.HexRealData_EndAddress = file.blocks[b].end;
                item.BlockSize = (int)(file.blocks[b].end - file.blocks[b].start) + 1;
                item.OneBlockData = new byte[item.BlockSize];
                System.Buffer.BlockCopy(buffer, (int)file.blocks[b].start, item.OneBlockData, 0, item.OneBlockData.Length);
                item.SHA256 = new byte[32];
                CommonFlow.Crypto.get_sha256(file.blocks[b].start, file.blocks[b].end, buffer, (uint)buffer.Length, item.SHA256);
                LocalVariable.VarUpgrade_Multi.CodeBlock_FW_Fixed.Add(item);
            }
        }

        /// <summary>
        /// Stores the verify codes and firmware version reported by the IC, in DevInfo[1] after an
        /// update and in DevInfo[0] before it. Only the first check_size codes are kept (all of
        /// them if check is shorter), and both values are copied, so later changes to the caller's
        /// arrays do not show.
        /// </summary>
        public void update_fw_ic_info(bool after_update, byte[] fw_ver, uint[] check, int check_size, IntPtr data)
        {
            if (after_update)
            {
                LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes = check.Take(check_size).ToList();
                LocalVariable.VarUpgrade_Multi.DevInfo[1].FW_Ver = fw_ver.ToArray();
            }
            else
            {
                LocalVariable.VarUpgrade_Multi.DevInfo[0].M_VerifyCodes = check.Take(check_size).ToList();
                LocalVariable.VarUpgrade_Multi.DevInfo[0].FW_Ver = fw_ver.ToArray();
            }
        }

        /// <summary>
        /// Sends the same USB-info refresh message as mode_switch_notify, with IntPtr.Zero as the
        /// last argument at the start and the main window handle at the end.
        /// </summary>
        public void slave_update_notify(bool start, IntPtr data)
        {
            if (start)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_GET_USB_INFO, new IntPtr(m_iSelectedDev), IntPtr.Zero);
            }
            else
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_GET_USB_INFO, new IntPtr(m_iSelectedDev), StaticVar.MainFormHandle);
            }
        }

        /// <summary>
        /// On WIFI_I2C only, sends a report 0x03 bridge command carrying the enable flag, read_len
        /// and total_len as 16-bit little-endian values (bits above 16 are dropped), and the
        /// scan-time flag. For example, read_len 64 and total_len 2048 become 0x40, 0x00, 0x00,
        /// 0x08.
        /// </summary>
        public virtual void BridgeDebugMode(bool enable, uint read_len, uint total_len, bool use_scan_time)
        {

            if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType != DEV_INTERFACE_TYPE.WIFI_I2C)
                return;

            var param = new System.Collections.Generic.List<KeyValuePair<CommonExt.CMD_Type, object>>();

            var cmd_buf = LocalVariable.Var_Multi.SendCMD_Format(CommonExt.REPORT_ID._0X03, Bridge_CMD.Set_BridgeDebugMode_F5,
                enable ? 1 : 0,
                ((read_len >> 0) & 0xff), ((read_len >> 8) & 0xff),
                ((total_len >> 0) & 0xff), ((total_len >> 8) & 0xff),
                use_scan_time ? 1 : 0);


            param.Add(new KeyValuePair<CommonExt.CMD_Type, object>(CommonExt.CMD_Type.Send, cmd_buf));

            m_MethodClass.SrciptAction(ref param);
        }

        /// <summary>
        /// Reopens the device handle. On WIFI_I2C it resets the bridge and enables debug mode with
        /// packet_bytes per read: the interrupt method uses a 2048-byte total, matching the
        /// 2048-byte read in _read_interrupt_in, and the other method uses a total equal to
        /// read_len. It then marks the C-model page active before the model starts.
        /// </summary>
        public virtual void c_model_start()
        {
            m_HID_API.HID_CreateHandle(StaticVar.lsMain_USBDevInfo[m_iSelectedDev].strDevPath);

            if (StaticVar.lsMain_USBDevInfo[m_iSelectedDev].stuDeviceType == DEV_INTERFACE_TYPE.WIFI_I2C)
            {
                BridgeModeReset();


                var read_len = CommonFlow.C_Model.setting.packet_bytes;

                if (CommonFlow.C_Model.setting.is_interrupt_method)
                {
                    BridgeDebugMode(true, read_len, 2048u, CommonFlow.C_Model.setting.is_pen_type);
                }
                else
                {
                    BridgeDebugMode(true, read_len, read_len, false);
                }
            }
            StaticVar.bIsCmodelPage = true;
            CommonFlow.C_Model.c_model_start(CommonFlow.C_Model.c_model);
        }

        /// <summary>
        /// Closes the monitor and clears the page flag before stopping the model, then turns bridge
        /// debug mode off (no effect on other device types). Only the model's stop result, where 0
        /// means success, decides the return value.
        /// </summary>
        public virtual bool c_model_stop()
        {
            m_HID_API.Close_USBMonitor();
            StaticVar.bIsCmodelPage = false;
            bool stop_ok = CommonFlow.C_Model.c_model_stop(CommonFlow.C_Model.c_model) == 0;
            BridgeDebugMode(false, 0, 0, false);
            return stop_ok;

        }
        /// <summary>
        /// Copies each grid flagged need_update from native memory into its managed array. For the
        /// mc, sc and key grids the count is the managed array's current length, so those arrays
        /// must already have the right size. The pen grids are first resized to X*Y when they
        /// differ; X=4 and Y=3 give 12 ints.
        /// </summary>
        public void update_grid(uint frame_id, uint elapsed_ms, ref CommonFlow.grids grid, IntPtr _private)
        {
            if (grid.mc.need_update)
            {
                Marshal.Copy(grid.mc.data, LocalVariable.VarCDCTool_Multi.mc, 0, LocalVariable.VarCDCTool_Multi.mc.Length);
            }
            if (grid.sc_x.need_update)
            {
                Marshal.Copy(grid.sc_x.data, LocalVariable.VarCDCTool_Multi.sc_x, 0, LocalVariable.VarCDCTool_Multi.sc_x.Length);
            }

            if (grid.sc_y.need_update)
            {
                Marshal.Copy(grid.sc_y.data, LocalVariable.VarCDCTool_Multi.sc_y, 0, LocalVariable.VarCDCTool_Multi.sc_y.Length);
            }
            if (grid.key_mc.need_update)
            {
                Marshal.Copy(grid.key_mc.data, LocalVariable.VarCDCTool_Multi.key_mc, 0, LocalVariable.VarCDCTool_Multi.key_mc.Length);
            }

            if (grid.key_x.need_update)
            {
                Marshal.Copy(grid.key_x.data, LocalVariable.VarCDCTool_Multi.key_x, 0, LocalVariable.VarCDCTool_Multi.key_x.Length);
            }

            if (grid.key_y.need_update)
            {
                Marshal.Copy(grid.key_y.data, LocalVariable.VarCDCTool_Multi.key_y, 0, LocalVariable.VarCDCTool_Multi.key_y.Length);
            }
            if (grid.pen_x.need_update)
            {
                if ((grid.pen_x.X * grid.pen_x.Y) != LocalVariable.VarCDCTool_Multi.pen_x.Length)
                {
                    LocalVariable.VarCDCTool_Multi.pen_x = new int[grid.pen_x.X * grid.pen_x.Y];
                }
                Marshal.Copy(grid.pen_x.data, LocalVariable.VarCDCTool_Multi.pen_x, 0, LocalVariable.VarCDCTool_Multi.pen_x.Length);
            }

            if (grid.pen_y.need_update)
            {
                if ((grid.pen_y.X * grid.pen_y.Y) != LocalVariable.VarCDCTool_Multi.pen_y.Length)
                {
                    LocalVariable.VarCDCTool_Multi.pen_y = new int[grid.pen_y.X * grid.pen_y.Y];
                }
                Marshal.Copy(grid.pen_y.data, LocalVariable.VarCDCTool_Multi.pen_y, 0, LocalVariable.VarCDCTool_Multi.pen_y.Length);
            }
        }
    }
}
