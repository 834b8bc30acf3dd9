/*
 * Static transport helpers that carry touch-controller traffic over the Wi-Fi link through
 * CommonExt.Wifi_Var. write, read and the ack functions wrap AsyncSend and AsyncReceive with the
 * report framing the device expects. cdc_helper and get_raw send a CDC request and collect its
 * reply, and upgrade_helper and SendFwFile stream firmware files with an acknowledgement per
 * packet. Painting runs on a BackgroundWorker: paint_start_helper clears the queue, starts the
 * device and launches paint_dowork_helper, which polls frames and queues 64-byte reports for
 * _read_interrupt_in. paint_stop_helper cancels the worker, waits up to one second and sends
 * PaintingEnd. The queue and lock are static, so one painting stream is shared by every user of
 * this class.
 */
using CommonExt;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using CyveNex;
using System.Runtime.InteropServices;
using static FuncMethodCmd.CommonFlow.CDC;
using ThirdPartyTools;
using System.IO;
using System.Text;

namespace FuncMethodCmd.CommandFlow
{
    public class FlowClass_Wifi_COM
    {

        /// <summary>
        /// Sends a buffer of data to the device.
        /// </summary>
        /// <param name="wbuf">Buffer containing the data to send</param>
        /// <returns>0 on success, negative error code otherwise</returns>
        public static int write(ref byte[] wbuf)
        {
            int ret;
            // packetType 1 sends and returns the send result without waiting for an
            // acknowledgement; every other type may also wait for one.
            switch (CommonExt.Wifi_Var.packetType)
            {
                case 1:
                        return CommonExt.Wifi_Var.AsyncSend(CommonExt.Wifi_Var.packetType, ref wbuf, wbuf.Length);
                default:
                    if ((ret = CommonExt.Wifi_Var.AsyncSend(CommonExt.Wifi_Var.packetType, ref wbuf, wbuf.Length)) < 0)
                    {
                        return ret;
                    }
                    //Check whether acknowledge flag exist?
                    if (wbuf[0] == 3 && wbuf[1] == 0xA3 && wbuf[3] == 0)
                        return CommonExt.Wifi_Var.ReceiveAck();
                    break;
            }
            return 0;
        }

        public static int read(out byte[] rbuf, int rlen, bool get_feature, byte rid, int timeout_ms)
        {
            // Without get_feature, rlen is not used and a 64-byte report is received.
            if (!get_feature)
                return CommonExt.Wifi_Var.AsyncReceive(out rbuf, 64, timeout_ms);
            else
            {
                // The get-feature request holds the report ID, 0xA3, two zero bytes and rlen as
                // little-endian 16 bits, e.g. rlen 300 gives 0x2C 0x01. Convert.ToUInt16 throws
                // for rlen outside 0 to 65535.
                int i2c_bufLen = 0;
                byte[] wbuf = new byte[64];
                wbuf[i2c_bufLen++] = rid;
                wbuf[i2c_bufLen++] = 0xA3;
                wbuf[i2c_bufLen++] = 0;
                wbuf[i2c_bufLen++] = 0;
                wbuf[i2c_bufLen++] = Convert.ToByte(Convert.ToUInt16(rlen) & 0xFF);
                wbuf[i2c_bufLen++] = Convert.ToByte(Convert.ToUInt16(rlen) >> 8);
                CommonExt.Wifi_Var.AsyncSend((byte)CommonExt.FlowCmdType.GetFeature, ref wbuf, i2c_bufLen);
                // The reply is received with the length the caller asked for.
                return CommonExt.Wifi_Var.AsyncReceive(out rbuf, rlen, timeout_ms);
            }
        }

        /// <summary>
        /// queue_lock guards each Enqueue and Dequeue on buf_q, because the painting worker fills
        /// the queue on its own thread while readers drain it.
        /// </summary>
        private static readonly object queue_lock = new object();
        /// <summary>
        /// Holds 64-byte painting reports as byte arrays, oldest first.
        /// </summary>
        private static Queue buf_q = new Queue();
        /// <summary>
        /// Reads a buffer of data from the dedicated buffer filled by paint_dowork_helper.
        /// </summary>
        /// <param name="rbuf">Receives the read data buffer</param>
        /// <param name="rlen">Maximum length to read from the device</param>
        /// <param name="timeout_ms">Read timeout (in milliseconds)</param>
        /// <returns>0 on success, negative error code otherwise</returns>
        public static int _read_interrupt_in(out byte[] rbuf, int rlen, uint timeout_ms, IntPtr data)
        {
            // Does not wait for data. With the queue empty it returns -11 at once and leaves rbuf
            // null, whatever timeout_ms is. Otherwise it takes the oldest report and returns 0.
            int ret = 0;
            rbuf = null;
            lock (queue_lock)
            {
                if (buf_q.Count == 0)
                    ret = -11;
                else
                    rbuf = (byte[])buf_q.Dequeue();
            }
            return ret;
        }

        public static void init_ack(uint timeout_ms, IntPtr data)
        {
            // Sets the link timeout and makes Set_Feature the packet type that write uses for
            // every later send.
            CommonExt.Wifi_Var.Set_Timeout((int)timeout_ms);
            CommonExt.Wifi_Var.packetType = (byte)CommonExt.FlowCmdType.Set_Feature;
        }

        public static int wait_ack(byte cmd, uint timeout_ms, IntPtr data)
        {
            byte[] _prbuf;            
            Stopwatch SPtimer = new Stopwatch();
            SPtimer.Start();
            // Each receive may wait up to twice timeout_ms, and the loop repeats until the
            // stopwatch passes timeout_ms. A non-ack reply just before the limit followed by a
            // full receive makes the total near three times timeout_ms.
            do{                
                if(CommonExt.Wifi_Var.AsyncReceive(out _prbuf, 64, (int)timeout_ms*2) >= 0)
                {
                    // Byte 4 equal to 0xAC is the acknowledgement. Any other reply returns
                    // error_code when it is negative; otherwise the loop keeps waiting.
                    if (_prbuf[4] == 0xAC)
                        return 0;
                    else if (CommonExt.Wifi_Var.error_code < 0)
                        return CommonExt.Wifi_Var.error_code;
                }
            }while ((uint)SPtimer.ElapsedMilliseconds < timeout_ms);
            
            return (int)CmdErrDef.ERR_RCV_TIMEOUT;
        }

        private static bool SendFwFile(string hexPath, ref string hexFilename)
        {
            byte[] wbuf = new byte[4096];
            int i2c_bufLen = 0;
            using (FileStream fileSteam = new FileStream(hexPath, FileMode.Open, FileAccess.Read))
            {
            // The name with a "Wifi_" prefix is returned to the caller and sent to the device.
            hexFilename = "Wifi_" + Path.GetFileName(hexPath);
            //--[ByteLen   0-3]HexByteLen[4-/]Hex-FILE_NAME. 
            wbuf[i2c_bufLen++] = Convert.ToByte(Convert.ToUInt32(fileSteam.Length) & 0xFF);
            wbuf[i2c_bufLen++] = Convert.ToByte((Convert.ToUInt32(fileSteam.Length) & 0xFF00) >> 8);
            wbuf[i2c_bufLen++] = Convert.ToByte((Convert.ToUInt32(fileSteam.Length) & 0xFF0000) >> 16);
            wbuf[i2c_bufLen++] = Convert.ToByte((Convert.ToUInt32(fileSteam.Length) & 0xFF000000) >> 24);


            Encoding.ASCII.GetBytes(hexFilename, 0, hexFilename.Length, wbuf, i2c_bufLen);
            i2c_bufLen += hexFilename.Length;
            wbuf[i2c_bufLen++] = 0;
            if (CommonExt.Wifi_Var.AsyncSend((byte)CommonExt.FlowCmdType.FirmwareUpgrade, ref wbuf, i2c_bufLen) < 0 ||
                CommonExt.Wifi_Var.ReceiveAck() < 0)
                return false;
            // Content follows in chunks of up to 4096 bytes, each acknowledged. A 70,000-byte file
            // goes as 17 full chunks and one of 368 bytes, and the first failure returns false.
            while ((i2c_bufLen = fileSteam.Read(wbuf, 0, 4096)) > 0)
            {
                if (CommonExt.Wifi_Var.AsyncSend(ref wbuf, i2c_bufLen) < 0 ||
                    CommonExt.Wifi_Var.ReceiveAck() < 0)
                    return false;
            }
            return true;
            }
        }

        private static unsafe void upgrade_msg(ref NotStaticVar LocalVariable, bool bIsConsoleMode, string str)
        {
            object[] messageout;
            // Outside console mode the text is addressed to the firmware-upgrade form handle as
            // WM_MESSAGE_OUT; in console mode it goes as STDOUT.
            if (!bIsConsoleMode)
                messageout = new object[] { StaticVar.FirmwareUpgradeFormHandle, (uint)enWM_MSG.WM_MESSAGE_OUT, (IntPtr)null, str };
            else
                messageout = new object[] { _ITS_Console_.MsgType.STDOUT, str };
            object[] args = messageout;
            LocalVariable.Var_Multi.MultiDev_SendMSG(bIsConsoleMode, args);
        }


        /// <summary>
        /// CDC Helper: used by all of the CDC get functions in this flow class.
        /// </summary>
        /// <param name="decode_type">decode CDC's type</param>
        /// <param name="DCS_handle">PacketCore Handle</param>
        /// <param name="totalDataLen">CDC's length</param>
        /// <param name="PacketSize">Max packet length</param>
        /// <param name="x_ch">FW received: X channel</param>
        /// <param name="y_ch">FW received: Y channel</param>
        /// <param name="u16">TRUE: 16bits mutual, FALSE: 8bit mutual/selft/jitter</param>
        /// <param name="cmd">CDC type(0xC,0xA,0xD,0xB,0xF)</param>
        /// <param name="config">Some CDC type will have extra config, like deltaC/key scan mode</param>
        /// <returns>true on success, false otherwise</returns>
        public static bool cdc_helper(ref NotStaticVar LocalVariable, enDECODE_TYPE decode_type, PacketCore DCS_handle, string key, int totalDataLen, PacketSz PacketSize, int x_ch, int y_ch, bool u16, byte cmd, ushort? config)
        {
            // Request layout: byte 0 is 0, then totalDataLen as four little-endian bytes, then
            // packet size, x_ch and y_ch as two little-endian bytes each. These are followed by
            // the u16 flag, cmd and an optional config. For example, totalDataLen 1200 gives 0xB0
            // 0x04 0x00 0x00.
            byte[] msg = new byte[64];
            int index = 0;
            int max_packet_size = Convert.ToUInt16(PacketSize);
            msg[index++] = 0;
            msg[index++] = Convert.ToByte(Convert.ToUInt32(totalDataLen) & 0xFF);
            msg[index++] = Convert.ToByte((Convert.ToUInt32(totalDataLen) & 0xFF00) >> 8);
            msg[index++] = Convert.ToByte((Convert.ToUInt32(totalDataLen) & 0xFF0000) >> 16);
            msg[index++] = Convert.ToByte((Convert.ToUInt32(totalDataLen) & 0xFF000000) >> 24);
            msg[index++] = Convert.ToByte(max_packet_size & 0xFF);
            msg[index++] = Convert.ToByte(max_packet_size >> 8);
            msg[index++] = Convert.ToByte(Convert.ToUInt16(x_ch) & 0xFF);
            msg[index++] = Convert.ToByte(Convert.ToUInt16(x_ch) >> 8);
            msg[index++] = Convert.ToByte(Convert.ToUInt16(y_ch) & 0xFF);
            msg[index++] = Convert.ToByte(Convert.ToUInt16(y_ch) >> 8);
            msg[index++] = Convert.ToByte(u16);
            msg[index++] = cmd;
            // A config above 0xFF goes as two bytes, high first (0x0120 becomes 0x01 0x20). A
            // config of 0xFF or less goes as one byte, and null adds nothing, so the request is
            // 13, 14 or 15 bytes long.
            if (config != null)
            {
                if ((config > 0xFF) && (config != null))
                {
                    msg[index++] = Convert.ToByte((Convert.ToUInt16(config) & 0xFF00) >> 8);
                    msg[index++] = Convert.ToByte(Convert.ToUInt16(config) & 0xFF);
                }
                else
                    msg[index++] = Convert.ToByte(Convert.ToUInt16(config) & 0xFF);
            }
            // The request goes out as GetCDC, and get_cdc_data reads and decodes the reply; a
            // failure in either step returns false.
            if ((CommonExt.Wifi_Var.AsyncSend((byte)CommonExt.FlowCmdType.GetCDC, ref msg, index) < 0) ||
                !get_cdc_data(ref LocalVariable, decode_type, DCS_handle, totalDataLen, key))
                return false;
            return true;
        }

        private static bool get_cdc_data(ref NotStaticVar LocalVariable, enDECODE_TYPE decode_type, PacketCore DCS_handle, int totalDataLen, string key)
        {
            int ret;
            bool ok;
            byte[] buf = new byte[totalDataLen];

            // Waits up to 5000 ms for totalDataLen bytes. A receive error is fatal unless it is
            // ERR_PLL, in which case whatever was received is still decoded.
            if (((ret = CommonExt.Wifi_Var.AsyncReceive(out buf, totalDataLen, 5000)) < 0) && (ret != (int)CmdErrDef.ERR_PLL))
                return false;
            if (null == DCS_handle)
                return false;
            // DECODE_TYPE is set only around the Wifi_Decode_Data call and put back to DECODE_NONE
            // after it returns, whether decoding succeeded or not.
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = decode_type;
            ok = DCS_handle.Wifi_Decode_Data(ref buf, key);
            LocalVariable.VarThread_Multi.Data_Decode_Type.DECODE_TYPE = enDECODE_TYPE.DECODE_NONE;
            return ok;
        }

        public static int get_raw(ref CommonFlow.CDC.cdc_settings set, IntPtr _buf, int buf_size, IntPtr data)
        {
            int ret, cdc_size;
            byte[] cdc_bytes, ack_bytes;
            // Rejects a request larger than the caller's buffer before anything is sent, which
            // keeps the later copy into _buf within buf_size.
            if (set.total_bytes > buf_size)
                return (int)CmdErrDef.ERR_ARGUMENT;
            // The settings struct is marshalled into cdc_bytes from index 1 on, behind a leading
            // 1; the unmanaged block is freed in finally even if marshalling throws.
            cdc_size = Marshal.SizeOf(set);
            cdc_bytes = new byte[cdc_size + 1];
            cdc_bytes[0] = 1;
            IntPtr TmpPtr = IntPtr.Zero;
            try
            {

                TmpPtr = Marshal.AllocHGlobal(cdc_size);
                Marshal.StructureToPtr(set, TmpPtr, true);
                Marshal.Copy(TmpPtr, cdc_bytes, 1, cdc_size);
            }
            finally
            {
                Marshal.FreeHGlobal(TmpPtr);
            }
            ack_bytes = null;
            if (((ret = CommonExt.Wifi_Var.AsyncSend((byte)FlowCmdType.GetCDC, ref cdc_bytes, cdc_size)) < 0) ||
                ((ret = CommonExt.Wifi_Var.AsyncReceive(out ack_bytes, (int)set.total_bytes, 5000)) < 0))
            {
                // ERR_PLL is tolerated: it is stored in set.error, which the caller sees through
                // ref, and the received bytes are still copied. Any other error is returned as is.
                if (ret != (int)CmdErrDef.ERR_PLL)
                    return ret;
                set.error = ret;
            }
            Marshal.Copy(ack_bytes, 0, _buf, (int)set.total_bytes);
            return (int)CmdErrDef.ERR_NONE;
        }

        public static void paint_dowork_helper(NotStaticVar LocalVariable, FlowClass flow)
        {
            byte[] wbuf = new byte[64];
            // Runs until the worker is cancelled or cleared. Each pass sends a Painting trigger
            // carrying the use_queue flag and waits up to 10 s for a reply; a failed exchange just
            // starts the next pass.
            while ((CommonExt.Wifi_Var.paint_BGwork != null) && (!CommonExt.Wifi_Var.paint_BGwork.CancellationPending))
            {
                //Trigger
                int index = 0;
                byte[] data;
                wbuf[index++] = Convert.ToByte(CommonExt.Wifi_Var.use_queue);
                if ((CommonExt.Wifi_Var.AsyncSend((byte)FlowCmdType.Painting, ref wbuf, index) < 0) ||
                    (CommonExt.Wifi_Var.AsyncReceive(out data, 64, 10000) < 0))
                    continue;
                // A reply starting with 0xFF is skipped. Replies are also dropped while
                // bThreadDecodeData_En is off, even though the device was still polled.
                if (data[0] == 0xFF)
                    continue;

                if (!LocalVariable.Var_Multi.bThreadDecodeData_En)
                    continue;
                // A reply can hold several reports back to back and is cut into 64-byte pieces, so
                // 192 bytes become three queue entries.
                for (int i = 0; i < data.Length; i += 64)
                {
                    byte[] buf = new byte[64];
                    Array.Copy(data, i, buf, 0, 64);
                    lock (queue_lock)
                        buf_q.Enqueue(buf);
                }
            }
            // Signals paint_stop_helper, which waits on this handle after cancelling.
            CommonExt.Wifi_Var.paint_waitHandle.Set();
        }

        public static bool paint_init_helper(FlowClass flow)
        {
            return flow.SetTouchMode(TouchMode.NormalMode, Command._SWITCH.En);
        }

        public static bool paint_start_helper(NotStaticVar LocalVariable, FlowClass flow)
        {
            byte[] wbuf = new byte[64];
            // Drops reports left over from an earlier painting session before the device is
            // started.
            buf_q.Clear();
            int index = 0;
            wbuf[index++] = Convert.ToByte(CommonExt.Wifi_Var.use_queue);
            // The worker is created only after the device acknowledges PaintingStart; otherwise no
            // worker runs and false is returned.
            if ((CommonExt.Wifi_Var.AsyncSend((byte)FlowCmdType.PaintingStart, ref wbuf, index) < 0) ||
                    (CommonExt.Wifi_Var.ReceiveAck() < 0))
                return false;
            CommonExt.Wifi_Var.paint_BGwork = new BackgroundWorker();
            // The lambda captures LocalVariable and flow, and the worker loop uses them for the
            // decode-enable check.
            CommonExt.Wifi_Var.paint_BGwork.DoWork += (obj, e) => paint_dowork_helper(LocalVariable, flow);
            CommonExt.Wifi_Var.paint_BGwork.WorkerSupportsCancellation = true;
            CommonExt.Wifi_Var.paint_BGwork.RunWorkerAsync(flow);
            return true;
        }

        public static bool paint_stop_helper()
        {
            byte[] wbuf = new byte[64];
            // With no busy worker, nothing is sent to the device and only the reference is
            // cleared.
            if ((CommonExt.Wifi_Var.paint_BGwork != null) && CommonExt.Wifi_Var.paint_BGwork.IsBusy)
            {
                // The handle is reset before CancelAsync so the Set made when the worker exits is
                // not lost. A wait over 1000 ms is only logged, and PaintingEnd is still sent.
                CommonExt.Wifi_Var.paint_waitHandle.Reset();
                CommonExt.Wifi_Var.paint_BGwork.CancelAsync();
                if (!CommonExt.Wifi_Var.paint_waitHandle.WaitOne(1000))
                    StaticVar.LogWrite(ConsoleLogType.Error, "[WiFi] Cancel Painting Timeout!!!\r\n");
                // PaintingEnd goes with no payload and must be acknowledged; on failure false is
                // returned and paint_BGwork is left set.
                if ((CommonExt.Wifi_Var.AsyncSend((byte)CommonExt.FlowCmdType.PaintingEnd, ref wbuf, 0) < 0) ||
                    (CommonExt.Wifi_Var.ReceiveAck() < 0))
                    return false;
            }
            CommonExt.Wifi_Var.paint_BGwork = null;
            return true;
        }

        /// <summary>
        /// CDC read in the form the V6 Wi-Fi flow calls: bNeedToSpecialParing selects 16-bit
        /// data, REVIDX is the CDC type byte and BG_CDC its extra config.
        /// </summary>
        public static bool cdc_helper(ref NotStaticVar LocalVariable, enDECODE_TYPE decode_type, PacketCore DCS_handle, string key, int totalDataLen, PacketSz PacketSize, int x_ch, int y_ch, bool bNeedToSpecialParing, int REVIDX, ushort? BG_CDC = null)
        {
            // REVIDX is cast to a byte, so only its low 8 bits are sent: 0x10C becomes 0x0C.
            return cdc_helper(ref LocalVariable, decode_type, DCS_handle, key, totalDataLen, PacketSize, x_ch, y_ch, bNeedToSpecialParing, (byte)REVIDX, BG_CDC);
        }

        /// <summary>
        /// Remote upgrade over Wi-Fi: the bridge programs the TP from the firmware file it is sent.
        /// A header (force flag, check-only flag, file length little-endian) goes out with packet
        /// type FirmwareUpgrade, then the file in 60-byte packets, each acknowledged.
        /// </summary>
        public static bool upgrade_helper(ref NotStaticVar LocalVariable, TestItemNameDefine type, bool bForceUpgrade, bool bFW_CheckOnly, bool bIsConsoleMode, ref string strmessage)
        {
            string strPath = FirmwareUpgrade.hexPath;
            // Returns false before any traffic when the path is empty or the file is missing,
            // appending the path to strmessage.
            if (string.IsNullOrEmpty(strPath) || !File.Exists(strPath))
            {
                strmessage += string.Format("[Error] Hex file was not found! file = {0}\r\n", strPath);
                return false;
            }
            byte[] file = File.ReadAllBytes(strPath);
            // For example, with both flags set and a 70,000-byte file, the header is 0, 1, 1,
            // 0x70, 0x11, 0x01, 0x00.
            byte[] header = new byte[] { 0, (byte)(bForceUpgrade ? 1 : 0), (byte)(bFW_CheckOnly ? 1 : 0),
                (byte)(file.Length & 0xFF), (byte)((file.Length >> 8) & 0xFF), (byte)((file.Length >> 16) & 0xFF), (byte)((file.Length >> 24) & 0xFF) };
            if (CommonExt.Wifi_Var.AsyncSend((byte)CommonExt.FlowCmdType.FirmwareUpgrade, ref header, header.Length) < 0 || CommonExt.Wifi_Var.ReceiveAck() < 0)
            {
                strmessage += "[Error] Remote upgrade was refused.\r\n";
                return false;
            }
            const int iPacketSize = 60;
            // The last packet may be shorter: 70,000 bytes make 1,166 full packets and a final one
            // of 40 bytes, while an empty file sends only the header. A failure reports its offset
            // in strmessage.
            for (int iOffset = 0; iOffset < file.Length; iOffset += iPacketSize)
            {
                byte[] packet = file.Skip(iOffset).Take(iPacketSize).ToArray();
                if (CommonExt.Wifi_Var.AsyncSend((byte)CommonExt.FlowCmdType.FirmwareUpgrade, ref packet, packet.Length) < 0 || CommonExt.Wifi_Var.ReceiveAck() < 0)
                {
                    strmessage += string.Format("[Error] Remote upgrade failed at byte {0}.\r\n", iOffset);
                    return false;
                }
            }
            return true;
        }
    }
}
