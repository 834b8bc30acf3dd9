/*
 * Declares the managed entry points of a native library that writes CDC log files, along with
 * numbered enumerations for log info tags and data kinds. CreateCdcHandle is the only import that
 * returns a handle. Every other import takes that handle as its first argument, so the native
 * state lives behind an IntPtr that the caller keeps and finally passes to RemoveCdcHandle. Each
 * info tag carries a display label. A second, shorter copy of the info tags sits in GenLog.CDC.
 */
using System;

namespace CommonExt
{
    /// <summary>
    /// Holds only static extern imports and nested enums. Every import uses the Cdecl convention,
    /// so the caller clears the stack. CharSet.Unicode sets the default string marshaling, which
    /// the LPStr attributes below override per parameter. CreateCdcHandle takes the X and Y channel
    /// counts, a key count and a file name sent as a UTF-16 pointer (LPWStr), and returns the
    /// IntPtr that the other imports take.
    /// </summary>
    public class CDC
    {
        // CDC common dll
        [System.Runtime.InteropServices.DllImport("CommonFlow.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern IntPtr CreateCdcHandle(int X_ch, int Y_ch, int key_cnt, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]string filename);

        /// <summary>
        /// Counterpart to CreateCdcHandle: it takes the same IntPtr that the create call returned.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("CommonFlow.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern void RemoveCdcHandle(IntPtr handle);

        /// <summary>
        /// info goes out as LPStr, an ANSI string in the system code page, despite the class-wide
        /// Unicode setting. strlen is passed through exactly as the caller supplies it, and nothing
        /// on this side ties it to info.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("CommonFlow.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern void UpdateCdcLogInfo(IntPtr handle, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]string info, int strlen);

        /// <summary>
        /// Takes only the handle, so whatever it writes can come only from state the native side
        /// already holds for that handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("CommonFlow.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern void WriteFileHeader(IntPtr handle);

        /// <summary>
        /// Both arrays are passed as pointers to their first element, and a null array passes a
        /// null pointer. time_ms is an ANSI string. swap_xy is marshaled as a one-byte bool (U1)
        /// rather than the default four-byte Win32 BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("CommonFlow.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern void WriteRawData(IntPtr handle, uint frame_id, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]string time_ms, int data_type, int[] data_s32, Byte[] data_u8, int X, int Y,
           [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool swap_xy);


        /// <summary>
        /// Tags run from 0 to 14, each with a DescriptionAttribute holding its display label.
        /// Members after the first take consecutive values, so inserting one renumbers every later
        /// tag.
        /// </summary>
        public enum CDC_INFO_TAG
        {
            [System.ComponentModel.DescriptionAttribute("WelroVik Test Studio Utility")]
            CDC_INFO_LOG_HEADER = 0,		//0
            [System.ComponentModel.DescriptionAttribute("IC Type")]
            CDC_INFO_IC_TYPE,		        //1
            [System.ComponentModel.DescriptionAttribute("Protocol Type")]
            CDC_INFO_PTL_TYPE,		        //2
            [System.ComponentModel.DescriptionAttribute("Sensing Method")]
            CDC_INFO_SENSING_METHOD,		//3
            [System.ComponentModel.DescriptionAttribute("CDC Type")] 
            CDC_INFO_CDC_TYPE,		        //4
            [System.ComponentModel.DescriptionAttribute("Data Format")]
            CDC_INFO_DATA_FORMAT,		    //5
            [System.ComponentModel.DescriptionAttribute("Over 8 Bits")]
            CDC_INFO_OVER_8BITS,		    //6
            [System.ComponentModel.DescriptionAttribute("MCU Type")]
            CDC_INFO_MCU_TYPE,		        //7
            [System.ComponentModel.DescriptionAttribute("X Channel")]
            CDC_INFO_X_CH,		            //8
            [System.ComponentModel.DescriptionAttribute("Y Channel")]
            CDC_INFO_Y_CH,		            //9
            [System.ComponentModel.DescriptionAttribute("Support HW Key")]
            CDC_INFO_SUPPORT_KEY,		    //10
            [System.ComponentModel.DescriptionAttribute("Key Mode")]
            CDC_INFO_KEY_MODE,		        //11
            [System.ComponentModel.DescriptionAttribute("Key Amounts")]
            CDC_INFO_KEY_CNTS,		        //12
            [System.ComponentModel.DescriptionAttribute("Pen Type")]
            CDC_INFO_PEN_TYPE,		        //13
            [System.ComponentModel.DescriptionAttribute("Dmsg Type")]
            CDC_INFO_DMSG_TYPE,		        //14
        };

        /// <summary>
        /// The two delta-message kinds are negative, so MC is 0 and the rest count up implicitly:
        /// SC_X 1, SC_Y 2, PEN_X 3, PEN_Y 4, KEY_MC 5, KEY_SC_X 6, KEY_SC_Y 7, SC_LK_X 8, SC_LK_Y
        /// 9.
        /// </summary>
        public enum CDC_DATA_TYPE
        {
            CDC_DATA_TOUCH_DMSG = -2, //deltamsg
            CDC_DATA_PEN_DMSG = -1, //deltamsg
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
        };
    }

    public class GenLog
    {
        public class CDC
        {
            /// <summary>
            /// Same names, values and labels as CommonExt.CDC.CDC_INFO_TAG for tags 0 through 13,
            /// but it stops at PEN_TYPE and has no CDC_INFO_DMSG_TYPE. The two types share a simple
            /// name and are told apart only by their containing class.
            /// </summary>
            public enum CDC_INFO_TAG
            {
                [System.ComponentModel.DescriptionAttribute("WelroVik Test Studio Utility")]
                CDC_INFO_LOG_HEADER = 0,		//0
                [System.ComponentModel.DescriptionAttribute("IC Type")]
                CDC_INFO_IC_TYPE,		        //1
                [System.ComponentModel.DescriptionAttribute("Protocol Type")]
                CDC_INFO_PTL_TYPE,		        //2
                [System.ComponentModel.DescriptionAttribute("Sensing Method")]
                CDC_INFO_SENSING_METHOD,		//3
                [System.ComponentModel.DescriptionAttribute("CDC Type")]
                CDC_INFO_CDC_TYPE,		        //4
                [System.ComponentModel.DescriptionAttribute("Data Format")]
                CDC_INFO_DATA_FORMAT,		    //5
                [System.ComponentModel.DescriptionAttribute("Over 8 Bits")]
                CDC_INFO_OVER_8BITS,		    //6
                [System.ComponentModel.DescriptionAttribute("MCU Type")]
                CDC_INFO_MCU_TYPE,		        //7
                [System.ComponentModel.DescriptionAttribute("X Channel")]
                CDC_INFO_X_CH,		            //8
                [System.ComponentModel.DescriptionAttribute("Y Channel")]
                CDC_INFO_Y_CH,		            //9
                [System.ComponentModel.DescriptionAttribute("Support HW Key")]
                CDC_INFO_SUPPORT_KEY,		    //10
                [System.ComponentModel.DescriptionAttribute("Key Mode")]
                CDC_INFO_KEY_MODE,		        //11
                [System.ComponentModel.DescriptionAttribute("Key Amounts")]
                CDC_INFO_KEY_CNTS,		        //12
                [System.ComponentModel.DescriptionAttribute("Pen Type")]
                CDC_INFO_PEN_TYPE,		        //13
            };
        }
    }
}
