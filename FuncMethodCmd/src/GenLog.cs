/*
 * Declares the managed side of a native logging and sensor-test library, together with
 * format_str_helper, which turns an enum tag plus a value into one "number=value;" field. The
 * library side is four nested groups of DllImport entry points, each with its own integer-valued
 * tag enums. In each group a Create... import returns an IntPtr handle, and every other import of
 * that group, including its Remove... import, takes that handle as its first argument. Log text
 * for the native side crosses as ANSI (LPStr), with a length the caller computes where one is
 * asked for, while file names cross as UTF-16 (LPWStr). Result getters fill arrays the caller
 * allocates, so those arrays must be sized before the call.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using ThirdPartyTools;
using System.Windows.Forms;


namespace FuncMethodCmd
{
    /// <summary>
    /// Holds no state of its own: everything in it is a static method or a nested type, so the
    /// helpers and imports are reached through the type names, as in
    /// GenLog.SensorTest.CreateHandle().
    /// </summary>
    public class GenLog
    {
        /// <summary>
        /// Turns a log-header tag and its value into one "tag=value;" field. The tag is written as
        /// its integer value, so PAINT_INFO_FW_VER with "1.2" gives "4=1.2;".
        /// </summary>
        /// <summary>
        /// Tag of a plain text line in a detail log.
        /// </summary>
        public enum Format_Layer
        {
            /// <summary>
            /// INFO is 0. Format_Layer is not among the type names the first format_str_helper
            /// overload accepts, so INFO with a non-string value returns an empty string there. The
            /// string-format overload has no such check and gives "0=...;".
            /// </summary>
            INFO,
        }

        /// <summary>
        /// Builds one header field from an enum tag. A tag whose type is not one of the six listed
        /// tag enums gets an empty string back. Otherwise the result is the tag's number, an equals
        /// sign, the value and a semicolon. Example: SensorTest.SENSORTEST_ITEM.ST_SHORT_TEST with
        /// the bool true passes the check and, with the tag at 6, yields "6=True;". A null tag
        /// throws at GetType().
        /// </summary>
        public static string format_str_helper(object tag, object val)
        {
            // Only the short type name is taken, so nested enums are told apart by their own names
            // and not by the class that encloses them.
            string type_name = tag.GetType().Name;

            // The accepted names are the paint, CDC and sensor-test info tags, both frequency tag
            // enums and the sensor-test item enum. ERROR_CODE, CDC_DATA_TYPE and Format_Layer are
            // not among them, so their values give "" here.
            if (type_name != typeof(Painting.PAINT_INFO_TAG).Name
                && type_name != typeof(CDC.CDC_INFO_TAG).Name
                && type_name != typeof(NoiseFrequence.FREQ_INFO_TAG).Name
                && type_name != typeof(NoiseFrequence.FREQ_ITEM_TAG).Name
                && type_name != typeof(SensorTest.INFO_TAG).Name
                && type_name != typeof(SensorTest.SENSORTEST_ITEM).Name)
                return "";

            // A string val reaches this branch only when its compile-time type is not string, for
            // example an object variable holding text, because string-typed arguments bind to the
            // other overload. Numbers and dates go through ToString with the current culture, so
            // 1.5 can come out as "1,5". A null val throws NullReferenceException at ToString.
            if (val is string)
                return string.Format("{0}={1};", (int)tag, val);
            else
                return string.Format("{0}={1};", (int)tag, val.ToString());
        }

        /// <summary>
        /// Writes the same "number=value;" field, but val is a composite format string filled from
        /// arges, and the tag type is not checked. Any call whose second argument is typed string
        /// binds here, even with no further arguments, because string matches string better than
        /// object. Such text is parsed for {n} items, so literal braces must be doubled. The (int)
        /// unboxing throws InvalidCastException unless tag is a boxed int or an int-based enum.
        /// </summary>
        public static string format_str_helper(object tag, string val, params object[] arges)
        {
            // CRLF pairs become LF before formatting, so only line breaks in the format text
            // change. Format "a\r\n{0}" with argument "x\r\ny" gives "a\nx\r\ny", and with
            // INFO_ERROR_MSG, which is 7, the field is "7=a\nx\r\ny;". A null val throws at
            // Replace.
            return string.Format("{0}={1};", (int)tag, string.Format(val.Replace("\r\n", "\n"), arges));
        }

        /// <summary>
        /// Imports and header tags for the paint log. CreatePaintHandle opens the log on a file
        /// name, and each other import here takes the IntPtr it returned as its first argument.
        /// </summary>
        public class Painting
        {
            #region == Painting Function DLL ==
            /// <summary>
            /// filename goes to the native side as a UTF-16 pointer. The IntPtr result has no
            /// meaning on the managed side beyond being passed back as the handle argument.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "CreatePaintHandle", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern IntPtr CreatePaintHandle([MarshalAs(UnmanagedType.LPWStr)]string filename);

            [DllImport("CommonFlow.dll", EntryPoint = "RemovePaintHandle", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void RemovePaintHandle(System.IntPtr handle);

            /// <summary>
            /// MarshalAs(LPStr) overrides CharSet.Unicode for info, so it is sent as a
            /// null-terminated ANSI string, and characters outside the system code page may be
            /// replaced in that conversion. strlen is a separate argument that the caller must
            /// compute; nothing here ties it to info.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "UpdatePaintLogInfo", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void UpdatePaintLogInfo(System.IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] string info, int strlen);

            [DllImport("CommonFlow.dll", EntryPoint = "WritePaintHeader", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void WritePaintHeader(System.IntPtr handle);

            /// <summary>
            /// WritePaintAngle and WritePerformance each take one ANSI string and return nothing,
            /// so these signatures report no native-side failure back.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "WritePaintAngle", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void WritePaintAngle(System.IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] string str);

            [DllImport("CommonFlow.dll", EntryPoint = "WritePerformance", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void WritePerformance(System.IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] string str);

            /// <summary>
            /// buf is marshalled as an array of single bytes, and no SizeParamIndex links size to
            /// it, so keeping size within buf.Length is up to the caller. time goes as ANSI text
            /// and frame_id as a 32-bit unsigned value.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "WritePaintData", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void WritePaintData(System.IntPtr handle, uint frame_id, [MarshalAs(UnmanagedType.LPStr)] string time, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1)]byte[] buf, int size);
            #endregion

            /// <summary>
            /// Header tags for the paint log. Members have no explicit values, so they count up
            /// from 0 in declaration order. format_str_helper writes that number, not the name or
            /// the Description text, and nothing in this file reads the Description attributes.
            /// </summary>
            public enum PAINT_INFO_TAG
            {
                [System.ComponentModel.Description("WelroVik Test Studio Utility")]
                PAINT_INFO_TOOL_NAME,

                [System.ComponentModel.Description("IC Type")]
                PAINT_INFO_IC_TYPE,

                [System.ComponentModel.Description("Protocol Type")]
                PAINT_INFO_PTL_TYPE,

                [System.ComponentModel.Description("Protocol Version")]
                PAINT_INFO_PTL_VER,

                [System.ComponentModel.Description("Firmware Version")]
                PAINT_INFO_FW_VER,

                [System.ComponentModel.Description("X resolution")]
                PAINT_INFO_X_RES,

                [System.ComponentModel.Description("Y resolution")]
                PAINT_INFO_Y_RES,

                [System.ComponentModel.Description("X Channel")]
                PAINT_INFO_X_CH,

                [System.ComponentModel.Description("Y Channel")]
                PAINT_INFO_Y_CH,

                [System.ComponentModel.Description("Support Fingers")]
                PAINT_INFO_FINGERS,

                [System.ComponentModel.Description("Support Touch Keys")]
                PAINT_INFO_SUPPORT_KEY,

                [System.ComponentModel.Description("Key Mode")]
                PAINT_INFO_KEY_MODE,

                [System.ComponentModel.Description("Key Size")]
                PAINT_INFO_KEY_SIZE,

                [System.ComponentModel.Description("Pen Type")]
                PAINT_INFO_PEN_TYPE,

                [System.ComponentModel.Description("Touch Report Format")]
                PAINT_INFO_TOUCH_FORMAT,

                [System.ComponentModel.Description("")]
                PAINT_INFO_PEN_FORMAT,

                /// <summary>
                /// PAINT_INFO_RECORDED_BY is 16, the last value. Adding a member at the end keeps
                /// every existing number, while inserting one earlier shifts all later numbers and
                /// the fields written with them.
                /// </summary>
                [System.ComponentModel.Description("Recorded-by")]
                PAINT_INFO_RECORDED_BY
            }
        }

        /// <summary>
        /// Imports, frame-data kinds and header tags for the CDC raw-data log.
        /// </summary>
        public class CDC
        {
            /// <summary>
            /// Kinds of frame data. Only the two DMSG members are negative. From CDC_DATA_MC at 0
            /// the rest count up, so CDC_DATA_KEY_MC is 5 and CDC_DATA_SC_LK_Y is 9.
            /// </summary>
            public enum CDC_DATA_TYPE
            {
                CDC_DATA_TOUCH_DMSG = -2,
                CDC_DATA_PEN_DMSG = -1,
                CDC_DATA_MC = 0,
                CDC_DATA_SC_X,
                CDC_DATA_SC_Y,
                CDC_DATA_PEN_X,
                CDC_DATA_PEN_Y,
                CDC_DATA_KEY_MC,
                CDC_DATA_KEY_SC_X,
                CDC_DATA_KEY_SC_Y,
                CDC_DATA_SC_LK_X,
                CDC_DATA_SC_LK_Y

            }
            #region == CDC Function DLL ==
            /// <summary>
            /// Unlike the paint handle, this handle is created with the X and Y channel counts and
            /// the key count as well as the UTF-16 file name.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "CreateCdcHandle", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern IntPtr CreateCdcHandle(int X_ch, int Y_ch, int key_cnt, [MarshalAs(UnmanagedType.LPWStr)]string filename);

            [DllImport("CommonFlow.dll", EntryPoint = "RemoveCdcHandle", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void RemoveCdcHandle(System.IntPtr handle);

            [DllImport("CommonFlow.dll", EntryPoint = "UpdateCdcLogInfo", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void UpdateCdcLogInfo(System.IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] string info, int strlen);

            [DllImport("CommonFlow.dll", EntryPoint = "WriteFileHeader", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void WriteFileHeader(System.IntPtr handle);

            /// <summary>
            /// data_type is a plain int, and an int array and a byte array are both passed on every
            /// call. Neither array's length crosses the boundary; only X and Y do. swap_xy goes as
            /// a single byte, and the C# compiler fills in its default of false at each call that
            /// omits it.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "WriteRawData", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void WriteRawData(System.IntPtr handle, uint frame_id, [MarshalAs(UnmanagedType.LPStr)] string time_ms, int data_type, int[] data_s32, byte[] data_u8, int X, int Y, [MarshalAs(UnmanagedType.I1)] bool swap_xy = false);

            #endregion

            /// <summary>
            /// Header tags for the CDC log, numbered from 0. The numbers differ from the paint tags
            /// that share a label: CDC_INFO_X_CH is 8 while PAINT_INFO_X_CH is 7, so the enum type
            /// chosen decides the number format_str_helper writes.
            /// </summary>
            public enum CDC_INFO_TAG
            {
                [System.ComponentModel.Description("WelroVik Test Studio Utility")]
                CDC_INFO_LOG_HEADER,

                [System.ComponentModel.Description("IC Type")]
                CDC_INFO_IC_TYPE,

                [System.ComponentModel.Description("Protocol Type")]
                CDC_INFO_PTL_TYPE,

                [System.ComponentModel.Description("Sensing Method")]
                CDC_INFO_SENSING_METHOD,

                [System.ComponentModel.Description("CDC Type")]
                CDC_INFO_CDC_TYPE,

                [System.ComponentModel.Description("Data Format")]
                CDC_INFO_DATA_FORMAT,

                [System.ComponentModel.Description("Over 8 Bits")]
                CDC_INFO_OVER_8BITS,

                [System.ComponentModel.Description("MCU Type")]
                CDC_INFO_MCU_TYPE,

                [System.ComponentModel.Description("X Channel")]
                CDC_INFO_X_CH,

                [System.ComponentModel.Description("Y Channel")]
                CDC_INFO_Y_CH,

                [System.ComponentModel.Description("Support HW Key")]
                CDC_INFO_SUPPORT_KEY,

                [System.ComponentModel.Description("Key Mode")]
                CDC_INFO_KEY_MODE,

                [System.ComponentModel.Description("Key Amounts")]
                CDC_INFO_KEY_CNTS,

                [System.ComponentModel.Description("Pen Type")]
                CDC_INFO_PEN_TYPE,

                [System.ComponentModel.Description("Dmsg Type")]
                CDC_INFO_DMSG_TYPE
            }
        }

        /// <summary>
        /// Imports and tags for the noise-frequency log and its pass/fail judgement.
        /// </summary>
        public class NoiseFrequence
        {
            #region == Frequency Function DLL ==
            /// <summary>
            /// Takes no file name, unlike the paint and CDC handles; WriteFreqData and
            /// WriteFreqData_60A take one on each call instead.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "CreateFreqHandle", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern IntPtr CreateFreqHandle();

            [DllImport("CommonFlow.dll", EntryPoint = "RemoveFreqHandle", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void RemoveFreqHandle(System.IntPtr handle);

            [DllImport("CommonFlow.dll", EntryPoint = "ResetFreqHandle", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void ResetFreqHandle(System.IntPtr handle);

            /// <summary>
            /// UpdateFreqLogInfo and UpdateFreqItem both take ANSI text with a caller-computed
            /// length. format_str_helper accepts both frequency tag enums, so it can build fields
            /// in the "number=value;" form for them.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "UpdateFreqLogInfo", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void UpdateFreqLogInfo(System.IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] string info, int strlen);

            [DllImport("CommonFlow.dll", EntryPoint = "UpdateFreqItem", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void UpdateFreqItem(System.IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] string setting, int strlen);

            /// <summary>
            /// Both structs go by reference, so their managed layouts must match the native ones
            /// field for field; the file name goes as UTF-16.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "WriteFreqData", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void WriteFreqData(System.IntPtr handle, ref CommonFlow.ilitek_common_info dev_info, [MarshalAs(UnmanagedType.LPWStr)] string filename, ref CommonFlow.CDC.freq_settings freq_set);

            [DllImport("CommonFlow.dll", EntryPoint = "WriteFreqData_60A", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void WriteFreqData_60A(System.IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string filename, int mc_frame_cnt, int sc_frame_cnt, int dump_frame_cnt, int scan_type);

            /// <summary>
            /// The I1 return attribute reads the result as one byte, where the default would be a
            /// 4-byte BOOL. data_size is passed beside data, and nothing here checks it against
            /// data.Length.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "is_Freq_Data_Pass", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool is_Freq_Data_Pass(System.IntPtr handle, int id, int[] data, int data_size);

            [DllImport("CommonFlow.dll", EntryPoint = "is_Dump_Data_Pass", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool is_Dump_Data_Pass(System.IntPtr handle, int window, int window_sum_range, int[] dump1, int dump1_size, int[] dump2, int dump2_size);

            /// <summary>
            /// node_failed is allocated by the caller. Being [Out] with one-byte I1 elements, it is
            /// filled back after the call, so it should hold at least size entries.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "Get_Freq_Data_Result", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool Get_Freq_Data_Result(System.IntPtr handle, int id, int type, [Out] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] node_failed, int size);

            [DllImport("CommonFlow.dll", EntryPoint = "UpdateFreqJudgement", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void UpdateFreqJudgement(System.IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] string str, int str_len);
            #endregion

            /// <summary>
            /// Members count from 0, so FREQ_INFO_TAG_SIZE is 5, the number of tags before it.
            /// </summary>
            public enum FREQ_INFO_TAG
            {
                FREQ_INFO_TOOL_NAME,
                FREQ_INFO_START_TIME,
                FREQ_INFO_IC_TYPE,
                FREQ_INFO_PROTOCOL,
                FREQ_INFO_PEN_TYPE,
                FREQ_INFO_TAG_SIZE
            }

            /// <summary>
            /// FREQ_ITEM_TAG_SIZE is 6 by the same counting. With format_str_helper,
            /// FREQ_ITEM_DUMP2 and the int 40 give "5=40;".
            /// </summary>
            public enum FREQ_ITEM_TAG
            {
                FREQ_ITEM_SINE,
                FREQ_ITEM_MC_SWCAP,
                FREQ_ITEM_SC_SWCAP,
                FREQ_ITEM_PEN,
                FREQ_ITEM_DUMP1,
                FREQ_ITEM_DUMP2,
                FREQ_ITEM_TAG_SIZE
            }
        }

        /// <summary>
        /// Imports and enums for the sensor test flow: profile loading, per-test calls with their
        /// result getters, the report and the error text.
        /// </summary>
        public class SensorTest
        {
            #region == Sensor Test DLL ==
            /// <summary>
            /// This handle is created without arguments. LoadProfile and WriteReport later take
            /// their file names as UTF-16 and each return an int.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "CreateHandle", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern IntPtr CreateHandle();

            [DllImport("CommonFlow.dll", EntryPoint = "RemoveHandle", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void RemoveHandle(System.IntPtr handle);

            [DllImport("CommonFlow.dll", EntryPoint = "LoadProfile", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern int LoadProfile(System.IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string filename);

            /// <summary>
            /// AddTestLogStr and UpdateLogInfo both send ANSI text with a length the caller
            /// computes.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "AddTestLogStr", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void AddTestLogStr(System.IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] string info, int strlen);

            [DllImport("CommonFlow.dll", EntryPoint = "UpdateLogInfo", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void UpdateLogInfo(System.IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] string info, int strlen);

            [DllImport("CommonFlow.dll", EntryPoint = "WriteReport", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern int WriteReport(System.IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)]string filename);

            /// <summary>
            /// str must be a StringBuilder with capacity for at least len characters; the buffer is
            /// marshalled in and out as UTF-16.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "Get_Report_Name", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void Get_Report_Name(System.IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder str, int len);

            /// <summary>
            /// There is no return attribute here, so the result is read as a 4-byte Win32 BOOL,
            /// while check_tested goes as one byte.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "Is_Test_Pass", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern Boolean Is_Test_Pass(System.IntPtr handle, [MarshalAs(UnmanagedType.I1)] Boolean check_tested);

            [DllImport("CommonFlow.dll", EntryPoint = "IcVerify", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool IcVerify(System.IntPtr handle, ref CommonFlow.ilitek_common_info dev_info);

            /// <summary>
            /// is_pass has no MarshalAs, so it goes as a 4-byte BOOL, while the result comes back
            /// as one byte.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "Check_Fixture_Result", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool Check_Fixture_Result(System.IntPtr handle, bool is_pass);

            /// <summary>
            /// Fills four single-byte out flags in addition to the one-byte return value.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "Get_IcVerify_Result", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool Get_IcVerify_Result(System.IntPtr handle, [MarshalAs(UnmanagedType.I1)] out bool ic_type_matched, [MarshalAs(UnmanagedType.I1)] out bool interface_matched, [MarshalAs(UnmanagedType.I1)] out bool pid_matched, [MarshalAs(UnmanagedType.I1)] out bool channel_matched);

            /// <summary>
            /// The four raw arrays carry no sizes across. isFirstTest lacks MarshalAs, so it goes
            /// as a 4-byte BOOL.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "ShortTest_V3", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool ShortTest_V3(System.IntPtr handle,
                int[] X_raw_slk,
                int[] X_raw_lk,
                int[] Y_raw_slk,
                int[] Y_raw_lk,
                bool isFirstTest);

            /// <summary>
            /// X_diff and Y_diff are plain int arrays, while the failed-node arrays are [Out] bools
            /// of one byte each that the caller allocates.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "Get_Short_V3_Result", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool Get_Short_V3_Result(System.IntPtr handle, int[] X_diff, [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] X_node_failed, 
                int[] Y_diff, [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] Y_node_failed);

            [DllImport("CommonFlow.dll", EntryPoint = "ShortTest_V6", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool ShortTest_V6(System.IntPtr handle,
                int[] X_raw,
                int[] Y_raw,
                bool isFirstTest);

            [DllImport("CommonFlow.dll", EntryPoint = "Get_Short_V6_Result", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool Get_Short_V6_Result(System.IntPtr handle, [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] X_node_failed, [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] Y_node_failed);

            [DllImport("CommonFlow.dll", EntryPoint = "ChangeShortTestResult", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern void ChangeShortTestResult(System.IntPtr handle, bool isPass);

            /// <summary>
            /// crc is the only array here that has a size argument; fw_ver and m2v_fw_ver cross
            /// without one. The first three flags go as one byte each, but dual_usb has no
            /// MarshalAs and goes as a 4-byte BOOL.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "FwVerify", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool FwVerify(System.IntPtr handle, [MarshalAs(UnmanagedType.I1)]bool is_V6, [MarshalAs(UnmanagedType.I1)]bool need_test, [MarshalAs(UnmanagedType.I1)]bool ITS_pass, int[] fw_ver, int[] crc, int crc_size, int[] m2v_fw_ver, int m2v_checksum, bool dual_usb);

            [DllImport("CommonFlow.dll", EntryPoint = "OpenTest", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool OpenTest(System.IntPtr handle, int[] frame_raw);

            [DllImport("CommonFlow.dll", EntryPoint = "Get_Open_Result", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool Get_Open_Result(System.IntPtr handle, [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] frame_node_failed);

            /// <summary>
            /// MicroOpenTest takes one raw frame. Each of its two getters pairs an int array of
            /// values with a caller-allocated failed array that uses one byte per node.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "MicroOpenTest", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool MicroOpenTest(System.IntPtr handle, int[] frame_raw);

            [DllImport("CommonFlow.dll", EntryPoint = "Get_MicroOpen_RxDelta_Result", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool Get_MicroOpen_RxDelta_Result(System.IntPtr handle, int[] rx_delta, [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] rx_delta_node_failed);

            [DllImport("CommonFlow.dll", EntryPoint = "Get_MicroOpen_TxAvgDelta_Result", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool Get_MicroOpen_TxAvgDelta_Result(System.IntPtr handle, int[] tx_avg_delta, [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] tx_avg_delta_node_failed);

            [DllImport("CommonFlow.dll", EntryPoint = "UniformityTest", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool UniformityTest(System.IntPtr handle, int[] frame_raw);

            /// <summary>
            /// Besides the bool result, this fills three single-byte out flags, one out double and
            /// two caller-allocated failed-node arrays.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "Get_Uniformity_RawData_Result", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool Get_Uniformity_RawData_Result(System.IntPtr handle,
                [MarshalAs(UnmanagedType.I1)] out bool rawdata_max_pass,
                [MarshalAs(UnmanagedType.I1)] out bool rawdata_min_pass,
                [MarshalAs(UnmanagedType.I1)] out bool rawdata_minmax_pass,
                out double rawdata_minmax_data,
                [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] rawdata_max_node_failed,
                [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] rawdata_min_node_failed);

            [DllImport("CommonFlow.dll", EntryPoint = "Get_Uniformity_Key_RawData_Result", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool Get_Uniformity_Key_RawData_Result(System.IntPtr handle,
                [MarshalAs(UnmanagedType.I1)] out bool key_rawdata_max_pass,
                [MarshalAs(UnmanagedType.I1)] out bool key_rawdata_min_pass,
                [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] key_rawdata_max_node_failed,
                [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] key_rawdata_min_node_failed);

            [DllImport("CommonFlow.dll", EntryPoint = "Get_Uniformity_Win1_Result", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool Get_Uniformity_Win1_Result(System.IntPtr handle, int[] win1, [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] win1_node_failed);

            [DllImport("CommonFlow.dll", EntryPoint = "Get_Uniformity_Win2_Result", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool Get_Uniformity_Win2_Result(System.IntPtr handle, int[] win2, [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] win2_node_failed);

            /// <summary>
            /// txdiff and its Rx counterpart are double arrays, unlike the int arrays of the other
            /// uniformity getters.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "Get_Uniformity_TxDiff_Result", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool Get_Uniformity_TxDiff_Result(System.IntPtr handle, double[] txdiff, [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] txdiff_node_failed);

            [DllImport("CommonFlow.dll", EntryPoint = "Get_Uniformity_RxDiff_Result", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool Get_Uniformity_RxDiff_Result(System.IntPtr handle, double[] rxdiff, [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] rxdiff_node_failed);

            [DllImport("CommonFlow.dll", EntryPoint = "Get_Uniformity_RawData_MinMax_En", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool Get_Uniformity_RawData_MinMax_En(System.IntPtr handle);

            [DllImport("CommonFlow.dll", EntryPoint = "P2PTest", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool P2PTest(System.IntPtr handle, int[] frame_raw_p2p);

            [DllImport("CommonFlow.dll", EntryPoint = "Get_P2P_Result", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool Get_P2P_Result(System.IntPtr handle, [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)]bool[] frame_node_failed);

            /// <summary>
            /// Six flags go as one byte each, but need has no MarshalAs and goes as a 4-byte BOOL.
            /// GpioTest_V3 below follows the same pattern with four flags.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "GpioTest_V6", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void GpioTest_V6(System.IntPtr handle, [MarshalAs(UnmanagedType.I1)]bool ITS_pass, [MarshalAs(UnmanagedType.I1)]bool IDPin_pass, [MarshalAs(UnmanagedType.I1)]bool UART_Pass,
                [MarshalAs(UnmanagedType.I1)]bool bGPIOPinPass, [MarshalAs(UnmanagedType.I1)]bool bINTPinPass, [MarshalAs(UnmanagedType.I1)]bool bRSTPinPass, bool need);

            [DllImport("CommonFlow.dll", EntryPoint = "GpioTest_V3", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void GpioTest_V3(System.IntPtr handle, [MarshalAs(UnmanagedType.I1)]bool ITS_pass, [MarshalAs(UnmanagedType.I1)]bool UART_Pass, [MarshalAs(UnmanagedType.I1)]bool bINTPinPass,
                [MarshalAs(UnmanagedType.I1)]bool bRSTPinPass, bool need);

            [DllImport("CommonFlow.dll", EntryPoint = "Current_Test", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void Current_Test(System.IntPtr handle, [MarshalAs(UnmanagedType.I1)]bool is_Support, [MarshalAs(UnmanagedType.I1)]bool is_Pass);

            /// <summary>
            /// DrawTest likewise sends ITS_pass as one byte and need as a 4-byte BOOL.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "DrawTest", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void DrawTest(System.IntPtr handle, [MarshalAs(UnmanagedType.I1)]bool ITS_pass, bool need);

            [DllImport("CommonFlow.dll", EntryPoint = "FPC_OpenTest", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void FPC_OpenTest(System.IntPtr handle, [MarshalAs(UnmanagedType.I1)]bool ITS_pass);

            /// <summary>
            /// Each array is followed by its own size, while dump1_val and dump2_val are single
            /// ints placed next to their arrays. The device-info struct goes by reference, and the
            /// result comes back as a raw IntPtr.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "FrequencyScanTest", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern System.IntPtr FrequencyScanTest(System.IntPtr _handle, ref CommonFlow.ilitek_common_info dev_info, int[] sine, int sine_size, int[] mc_swcap, int mc_swcap_size, int[] sc_swcap, int sc_swcap_size, int dump1_val, int[] dump1, int dump1_size, int dump2_val, int[] dump2, int dump2_size);

            /// <summary>
            /// post_idle is an out 16-bit unsigned value that the call sets in the caller's
            /// variable.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "Get_BestPostIdle", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void Get_BestPostIdle(System.IntPtr handle, [MarshalAs(UnmanagedType.U2)] out UInt16 post_idle);

            [DllImport("CommonFlow.dll", EntryPoint = "ChargeCurveTest", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void ChargeCurveTest(System.IntPtr _handle, [MarshalAs(UnmanagedType.LPStr)] string log);

            /// <summary>
            /// Uses the same buffer pattern as Get_Report_Name but is marshalled as ANSI instead of
            /// UTF-16; the capacity must cover len.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "Get_Error_Code", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void Get_Error_Code(System.IntPtr handle, [MarshalAs(UnmanagedType.LPStr)] StringBuilder str, int len);

            /// <summary>
            /// header goes as 16-bit unsigned, the two level values as single bytes, and need_test
            /// as a one-byte bool.
            /// </summary>
            [DllImport("CommonFlow.dll", EntryPoint = "PowerTest", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern void PowerTest(System.IntPtr handle, [MarshalAs(UnmanagedType.U2)]UInt16 header, [MarshalAs(UnmanagedType.U1)]byte vdd33_lvd_flag, [MarshalAs(UnmanagedType.U1)]byte vdd33_lvd_level_sel, [MarshalAs(UnmanagedType.U1)]bool need_test);

            [DllImport("CommonFlow.dll", EntryPoint = "FwFixed", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            public static extern void FwFixed(System.IntPtr _handle, [MarshalAs(UnmanagedType.I1)]bool pass, [MarshalAs(UnmanagedType.I1)]bool need_test);
            #endregion

            /// <summary>
            /// Error codes grouped by their high byte. Values below 0x100 are IC verify results,
            /// then 0x1xx short, 0x2xx open, 0x3xx uniformity, 0x4xx micro open and 0x5xx firmware.
            /// GPIO, P2P, MP result, power, fixed firmware, SRAM and current follow at 0x6xx
            /// through 0xcxx. Shifting right by 8 gives the group, so 0x305 &gt;&gt; 8 = 3. All
            /// values are explicit, so reordering members changes no number.
            /// </summary>
            public enum ERROR_CODE
            {
                ERROR_FW_UPGRADE = 0x500, // 1280
                ERROR_FW_VER = 0x501,
                ERROR_FW_CRC = 0x502,
                ERROR_M2V_FW_VER = 0x503,
                ERROR_M2V_FW_CHECKSUM = 0x504,

                ERROR_IC_TYPE = 0x1,
                ERROR_INTERFACE = 0x2,
                ERROR_CHANNEL = 0x3,
                ERROR_PID = 0x4,
                /// <summary>
                /// Short-test codes 0x101 to 0x104 are 257 to 260 in decimal.
                /// </summary>
                ERROR_TX_SHORT = 0x101,
                ERROR_RX_SHORT = 0x102,
                ERROR_KEY_TX_SHORT = 0x103,
                ERROR_KEY_RX_SHORT = 0x104,

                ERROR_OPEN = 0x201,
                ERROR_KEY_OPEN = 0x202,

                /// <summary>
                /// Uniformity codes 0x301 to 0x306 are 769 to 774 in decimal.
                /// </summary>
                ERROR_RAW_DATA = 0x301,
                ERROR_WIN1 = 0x302,
                ERROR_WIN2 = 0x303,
                ERROR_TX_DIFF = 0x304,
                ERROR_RX_DIFF = 0x305,
                ERROR_MINMAX = 0x306,

                ERROR_RX_DELTA = 0x401,//Micro Open test
                ERROR_TX_AVG_DELTA = 0x402,//Micro Open test

                /// <summary>
                /// GPIO codes 0x601 to 0x605 are 1537 to 1541 in decimal.
                /// </summary>
                ERROR_GPIO_ID_PIN = 0x601,
                ERROR_GPIO_UART = 0x602,
                ERROR_GPIO = 0x603,
                ERROR_GPIO_INT = 0x604,
                ERROR_GPIO_RST = 0x605,

                ERROR_P2P = 0x701,

                ERROR_MPRESULT_READ = 0x801,
                ERROR_MPRESULT_WRITE = 0x802,

                ERROR_PWR_PERM = 0x901,
                ERROR_PWR = 0x902,

                ERROR_FW_FIXED_PERM = 0xa01,
                ERROR_FW_FIXED = 0xa02,

                ERROR_SRAM_TEST_PERM = 0xb01,
                ERROR_SRAM_TEST = 0xb02,

                /// <summary>
                /// At 0xc01, which is 3073, this is the highest value in the enum.
                /// </summary>
                ERROR_CURRENT_TEST = 0xc01,
            }

            /// <summary>
            /// Report info tags numbered from 0 in order, so INFO_ERROR_MSG is 7 and INFO_MP_STATUS
            /// is 23; format_str_helper accepts this enum.
            /// </summary>
            public enum INFO_TAG
            {
                INFO_TOOL_NAME,
                INFO_START_TIME,
                INFO_END_TIME,
                INFO_TEST_TIME,
                INFO_BAR_CODE,
                INFO_BRIDGE_VER,
                INFO_STATION_NAME,
                INFO_ERROR_MSG,
                INFO_EDID,

                INFO_IC_MODULE_NAME,
                INFO_IC_PROTOCAL_VER,
                INFO_IC_MODE,
                INFO_IC_SENSOR_ID,
                INFO_IC_CUSTOMER_ID,
                INFO_IC_FWID,
                INFO_IC_PRODUCTION_INFO,

                INFO_MP_RAWDATA_1,
                INFO_MP_RAWDATA_2,
                INFO_MP_RAWDATA_3,
                INFO_MP_RAWDATA_4,
                INFO_MP_RAWDATA_5,
                INFO_MP_RAWDATA_CRC,
                INFO_MP_LAST_100_BYTES,
                INFO_MP_STATUS,

                /// <summary>
                /// INFO_TAG_SIZE is 24, equal to the count of tags before it, and it stays so only
                /// while new tags are added above it.
                /// </summary>
                INFO_TAG_SIZE
            }

            /// <summary>
            /// Sensor test items numbered from 0, so ST_SHORT_TEST is 6 and ST_FW_FIXED is 18.
            /// </summary>
            public enum SENSORTEST_ITEM
            {
                ST_FIXTURE_CHECK,
                ST_FW_VERIFY,
                ST_IC_VERIFY,
                ST_GPIO_TEST,
                ST_CHARGECURVE_SCAN,
                ST_FREQUENCY_SCAN,
                ST_SHORT_TEST,
                ST_OPEN_TEST,
                ST_SELF_TEST,
                ST_DAC_TEST,
                ST_UNIFORMITY_TEST,
                ST_UNIFORMITY_DAT_TEST,
                ST_P2P_TEST,
                ST_MOPEN_TEST,
                ST_POWER_TEST,
                ST_CURRENT_TEST,
                ST_DRAW_TEST,
                ST_SRAM_TEST,
                ST_FW_FIXED,
                /// <summary>
                /// SENSORTEST_ITEM_SIZE is 19, the count of items above it. It sits below
                /// ST_BEGIN's 100, which leaves room for 81 more items before the two ranges meet.
                /// </summary>
                SENSORTEST_ITEM_SIZE,

                /// <summary>
                /// Tags of the run's start, end and spent time, after the test items.
                /// </summary>
                ST_BEGIN = 100,
                /// <summary>
                /// ST_END is 101 and ST_SPAND_TIME is 102, counting up from ST_BEGIN.
                /// format_str_helper with ST_END and a non-string value writes "101=...;".
                /// </summary>
                ST_END,
                ST_SPAND_TIME,
            }
        }
    }
}
