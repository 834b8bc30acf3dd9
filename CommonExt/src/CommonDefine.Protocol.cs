using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace CommonExt
{
    /// <summary>
    /// Protocol versions at which the device tools change behaviour (major.minor.release as the
    /// device reports it: 6.x.x = V6 application, 1.8.x = bootloader, 1.0.x = memory mapping).
    /// </summary>
    public static class Ver
    {
        public static readonly Version AP_600 = new Version(6, 0, 0);
        public static readonly Version AP_601 = new Version(6, 0, 1);
        public static readonly Version AP_602 = new Version(6, 0, 2);
        public static readonly Version AP_603 = new Version(6, 0, 3);
        public static readonly Version AP_604 = new Version(6, 0, 4);
        public static readonly Version AP_607 = new Version(6, 0, 7);
        public static readonly Version AP_609 = new Version(6, 0, 9);
        public static readonly Version AP_60A = new Version(6, 0, 0x0A);
        public static readonly Version BL_180 = new Version(1, 8, 0);
        public static readonly Version BL_182 = new Version(1, 8, 2);
        public static readonly Version BL_183 = new Version(1, 8, 3);
        public static readonly Version MemoryMapping_100 = new Version(1, 0, 0);
        public static readonly Version MemoryMapping_102 = new Version(1, 0, 2);
        public static readonly Version MaxSupportProtocolVersion = AP_60A;
    }

    /// <summary>
    /// How a reply to a script Read is taken apart: the command it must echo, its length, the
    /// "Name,Index" entries to store and the analysis method.
    /// </summary>
    public struct QUERY_RES_FORMAT
    {
        public byte CMD;
        /// <summary>
        /// An int, a byte[] {report length, response length} or an int[] of the same.
        /// </summary>
        public object DataLength;
        public AnalysisType AnalysisMethod;
        public List<string> DataFormat;

        public QUERY_RES_FORMAT(byte _CMD, object _DataLength, AnalysisType _AnalysisMethod, List<string> _DataFormat)
        {
            CMD = _CMD;
            DataLength = _DataLength;
            AnalysisMethod = _AnalysisMethod;
            DataFormat = _DataFormat;
        }
    }

    /// <summary>
    /// Packet types of the Wi-Fi bridge link.
    /// </summary>
    public enum FlowCmdType : byte
    {
        GetData = 0,
        GetCDC = 1,
        GetFeature = 2,
        Set_Feature = 3,
        FirmwareUpgrade = 4,
        Painting = 5,
        PaintingStart = 6,
        PaintingEnd = 7,
    }

    /// <summary>
    /// The Wi-Fi bridge link. Each packet is sent as [type, length lo, length hi, data...] over
    /// the bridge stream; replies are read back as raw bytes. With no stream the calls fail (-1).
    /// </summary>
    public static class Wifi_Var
    {
        public static bool useWifi = false;
        public static byte packetType = 0;
        public static int timeout_ms = 0;
        public static int error_code = 0;
        public static bool use_queue = false;
        public static BackgroundWorker paint_BGwork;
        public static AutoResetEvent paint_waitHandle = new AutoResetEvent(false);
        /// <summary>
        /// The connected bridge stream.
        /// </summary>
        public static Stream BridgeStream;

        public static void Set_Timeout(int ms)
        {
            timeout_ms = ms;
            if (BridgeStream != null && BridgeStream.CanTimeout)
            {
                BridgeStream.ReadTimeout = ms;
            }
        }

        public static int AsyncSend(ref byte[] buf, int len)
        {
            return AsyncSend(packetType, ref buf, len);
        }

        public static int AsyncSend(byte type, ref byte[] buf, int len)
        {
            if (BridgeStream == null)
            {
                error_code = -1;
                return -1;
            }
            try
            {
                byte[] packet = new byte[len + 3];
                packet[0] = type;
                packet[1] = (byte)(len & 0xFF);
                packet[2] = (byte)(len >> 8);
                Array.Copy(buf, 0, packet, 3, Math.Min(len, buf.Length));
                BridgeStream.Write(packet, 0, packet.Length);
                return len;
            }
            catch (Exception)
            {
                error_code = -1;
                return -1;
            }
        }

        public static int AsyncReceive(out byte[] buf, int len, int timeout)
        {
            buf = new byte[len];
            if (BridgeStream == null)
            {
                error_code = -1;
                return -1;
            }
            try
            {
                if (BridgeStream.CanTimeout)
                {
                    BridgeStream.ReadTimeout = timeout;
                }
                int total = 0;
                while (total < len)
                {
                    int n = BridgeStream.Read(buf, total, len - total);
                    if (n <= 0)
                    {
                        break;
                    }
                    total += n;
                }
                return total;
            }
            catch (Exception)
            {
                error_code = -1;
                return -1;
            }
        }

        /// <summary>
        /// Reads one 64-byte reply; 0 when its byte 1 is the ACK (0xAC), else -1.
        /// </summary>
        public static int ReceiveAck()
        {
            byte[] ack;
            if (AsyncReceive(out ack, 64, timeout_ms == 0 ? 5000 : timeout_ms) < 64)
            {
                return -1;
            }
            return (ack[1] == 0xAC) ? 0 : -1;
        }
    }

    /// <summary>
    /// One byte of the chip information (_IC_Info).
    /// </summary>
    public struct eByte
    {
        public byte Value;

        public eByte(byte value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// IDs the penetration (LSD) test puts in the wParam of WM_PENETRATION_TEST_MESSAGE.
    /// </summary>
    public static class MultiSensorTest_VAR
    {
        public const int LSD_ID = 1;
    }

    public enum IO_Method
    {
        Interrupt,
        Polling,
    }

    [Flags]
    public enum ShowDataStyle_CDC
    {
        None = 0,
        Vstack = 0x100,
        Hstack = 0x200,
    }

    public enum statusCode
    {
        NORMAL = 0,
        ENUM_DEVICE_NOT_FOUND = 1,
    }

    public enum enITS_FUNC_RETURN_RESULT
    {
        PASS = 0,
        FAIL = 1,
    }

    public enum enITS_FUNC_TODO
    {
        NONE = 0,
        EXIT_MODE = 1,
    }

    public enum enMP_TEST_DIALOG_TYPE
    {
        MP_OPEN_DIALOG = 0,
        MP_CLOSE_DIALOG = 1,
    }

    public enum enReportFileRule
    {
        Date,
        Result,
        Barcode,
        UID,
        TestResult,
    }

    public enum enReportFolderRule
    {
        Day,
        Result,
    }
}
