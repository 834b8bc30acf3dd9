/*
 * Declares the managed side of the native CommonFlow.dll: cdecl P/Invoke entry points, byte-exact
 * struct layouts and callback delegate types for a touch and pen device, and for sessions built on
 * it for C model capture, firmware update, CDC raw data, report parsing, hashing and sensor
 * testing. ilitek_dev_init opens a device handle from a struct of callbacks that native code calls
 * for bus transfers, delays, resets and log messages, and the calls with an IntPtr handle
 * parameter take that handle. The nested C_Model, Update, CDC and SensorTest classes each open
 * their own handle from an IntPtr named dev and close it with their own exit function. Structs
 * cross the boundary by ref, so native code can both read them and fill them. Static arrays and
 * fields hold settings, info snapshots and callback structs, which keeps their delegate objects
 * reachable for as long as native code may call them.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace FuncMethodCmd
{
    /// <summary>
    /// Has no instances: every member is a static extern import, a static field or a nested type.
    /// The nested classes group each native subsystem's structs, delegates and imports.
    /// </summary>
    public class CommonFlow
    {
        /// <summary>
        /// The explicit LPStr overrides CharSet.Unicode, so the builder crosses as a
        /// one-byte-per-char ANSI buffer sized from its Capacity, and the text the native side
        /// leaves there is copied back into the builder after the call. size is passed as a
        /// separate plain int, so the caller supplies both the buffer and the length it reports.
        /// </summary>
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void rectify_ic_name([MarshalAs(UnmanagedType.LPStr)] StringBuilder ic_name, int size);

        /// <summary>
        /// The return is read as a single byte (U1), so any nonzero byte becomes true. Without the
        /// attribute the default bool return would read a four-byte Win32 BOOL.
        /// </summary>
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool is_29xx(IntPtr handle);

        /// <summary>
        /// The struct goes by ref, so native code gets a pointer to a 13-byte packed copy (see
        /// ilitek_ts_settings) and any changes it makes are copied back into the caller's variable
        /// when the call returns.
        /// </summary>
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void ilitek_dev_setting(IntPtr handle, ref ilitek_ts_settings setting);
        /// <summary>
        /// ilitek_sys_info holds only the two-byte pid, so this passes a pointer to two bytes.
        /// </summary>
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void ilitek_dev_set_sys_info(IntPtr handle, ref ilitek_sys_info sys);
        /// <summary>
        /// quirks is a raw uint, so ilitek_quirks flags are OR-ed together and cast; for example
        /// QUIRK_BRIDGE | QUIRK_LIBUSB gives 2 | 16 = 18.
        /// </summary>
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void ilitek_dev_set_quirks(IntPtr handle, uint quirks);
        /// <summary>
        /// The callback struct is marshaled field by field, each delegate becoming a cdecl function
        /// pointer. Such a pointer stays valid only while its delegate object is reachable from
        /// managed code, which is why the callback structs are kept in static fields such as
        /// dev_cb.
        /// </summary>
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void ilitek_dev_bind_callback(IntPtr handle, ref ilitek_ts_callback callback);
        /// <summary>
        /// Returns the opaque handle that the later handle-taking calls expect and that
        /// ilitek_dev_exit releases. _interface carries an ilitek_hw_interfaces value as a byte, id
        /// is sent as a NUL-terminated ANSI copy, and need_update_ts_info is sent as one byte.
        /// callback is marshaled as described for ilitek_dev_bind_callback, and _private is handed
        /// over as is.
        /// </summary>
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern IntPtr ilitek_dev_init(byte _interface, [MarshalAs(UnmanagedType.LPStr)] string id, [MarshalAs(UnmanagedType.U1)] bool need_update_ts_info, ref ilitek_ts_callback callback, IntPtr _private);
        /// <summary>
        /// Releases the handle from ilitek_dev_init. The managed IntPtr value is not changed by the
        /// call, so any copy of it keeps the old address.
        /// </summary>
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void ilitek_dev_exit(IntPtr handle);
        /// <summary>
        /// The three void api_ calls here pass only the handle and return nothing to managed code.
        /// api_update_ts_info returns a plain int whose meaning is defined on the native side.
        /// </summary>
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void api_print_ts_info(IntPtr handle);
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void api_read_then_print_m2v_info(IntPtr handle);
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void api_read_m2v_info(IntPtr handle);
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int api_update_ts_info(IntPtr handle);
        /// <summary>
        /// final_fw_mode is declared as a byte rather than a bool, so callers pass a number, and U1
        /// keeps it one byte wide on the stack frame the native side reads.
        /// </summary>
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int api_get_ic_crc(IntPtr handle, [MarshalAs(UnmanagedType.U1)] byte final_fw_mode);
        /// <summary>
        /// api_read_mp_result reports an int, while api_decode_mp_result below returns nothing, so
        /// no decoded data reaches managed code through these two signatures.
        /// </summary>
        [DllImport("CommonFlow.dll" , CallingConvention = CallingConvention.Cdecl , CharSet = CharSet.Unicode)]
        public static extern int api_read_mp_result(IntPtr handle);
        [DllImport("CommonFlow.dll" , CallingConvention = CallingConvention.Cdecl , CharSet = CharSet.Unicode)]
        public static extern void api_decode_mp_result(IntPtr handle);
        /// <summary>
        /// Copies the 4191-byte packed ilitek_common_info to native memory and back. On return the
        /// embedded fixed arrays are rebuilt from the native bytes at their declared lengths, so
        /// the caller's struct ends up with fresh arrays.
        /// </summary>
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void __ilitek_get_info(IntPtr handle, ref ilitek_common_info info);
        /// <summary>
        /// A process-wide switch with no handle; the flag crosses as a single byte.
        /// </summary>
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void set_print_en([MarshalAs(UnmanagedType.U1)] bool enable);
        /// <summary>
        /// Takes a plain int, so ilitek_log_level values are cast. For example log_level_dbg sends
        /// 5 and log_level_none sends -1.
        /// </summary>
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void set_log_level(int level);
        /// <summary>
        /// The file name crosses as UTF-16 (LPWStr), while set_log_fwrite sends ANSI text. A name
        /// with characters outside the ANSI code page therefore arrives intact, but the same
        /// characters in written text are converted lossily.
        /// </summary>
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern int set_log_fopen([MarshalAs(UnmanagedType.LPWStr)] string filename);
        /// <summary>
        /// Takes no arguments and pairs with set_log_fopen; it relies on whatever file state the
        /// native library keeps globally.
        /// </summary>
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void set_log_fclose();
        /// <summary>
        /// The string is converted to a NUL-terminated ANSI copy for the duration of the call, so
        /// an embedded '\0' ends the text the native side sees.
        /// </summary>
        [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void set_log_fwrite([MarshalAs(UnmanagedType.LPStr)] string str);
        
        public static string msg_str = null;
        /// <summary>
        /// Ten default-initialized slots, so every embedded array in them is null until the slot is
        /// filled, for example by __ilitek_get_info.
        /// </summary>
        public static CommonFlow.ilitek_common_info[] info = new CommonFlow.ilitek_common_info[10];
        /// <summary>
        /// Ten callback slots. A struct stored here keeps its delegates referenced from a static
        /// root, so the garbage collector cannot reclaim them while native code still holds their
        /// function pointers.
        /// </summary>
        public static CommonFlow.ilitek_ts_callback[] dev_cb = new CommonFlow.ilitek_ts_callback[10];

        /// <summary>
        /// Sized by CommonExt.StaticVar.iMaxSupportDev instead of the literal 10 used by the
        /// neighbouring arrays, so its length is set outside this class and need not match theirs.
        /// </summary>
        public static ilitek_ts_settings[] setting = new ilitek_ts_settings[CommonExt.StaticVar.iMaxSupportDev];

        /// <summary>
        /// Byte-sized with implicit numbering, so enum_ap_bl is 0 and enum_sw_reset is 1. This
        /// matches the byte enum_type parameter of re_enum_t.
        /// </summary>
        public enum ilitek_enum_type : byte
        {
            enum_ap_bl,
            enum_sw_reset,
        }

        /// <summary>
        /// Packs to 5 bytes: id at offset 0, x at 1, y at 3. Its name differs from
        /// ilitek_key_info_v6 only by the leading underscore, and it is the element type of that
        /// struct's keys array.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct _ilitek_key_info_v6
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte id;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort x;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort y;
        }

        /// <summary>
        /// Three packed bytes: the two-byte header followed by one mode byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ilitek_func_mode
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort header;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte mode;
        }

        /// <summary>
        /// Backed by a signed byte so that mode_unknown can be -1. Read as a raw unsigned byte,
        /// that same value shows as 255.
        /// </summary>
        public enum ilitek_fw_modes : sbyte
        {
            mode_unknown = -1,
            mode_normal = 0,
            mode_test = 1,
            mode_debug = 2,
            mode_suspend = 3,
        }

        /// <summary>
        /// Six packed bytes of three ushorts, embedded in ilitek_common_info as the hid field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct cyvenex_info
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort pid;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort vid;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort rev;
        }

        /// <summary>
        /// Byte-sized so a value can be passed straight as ilitek_dev_init's _interface or compared
        /// with ilitek_common_info._interface; interface_usb, for example, is 2.
        /// </summary>
        public enum ilitek_hw_interfaces : byte
        {
            interface_i2c = 0,
            interface_hid_over_i2c = 1,
            interface_usb = 2,
        }

        /// <summary>
        /// Packs to 305 bytes: the 255-byte ilitek_key_info_v6 followed by 50 one-byte flags.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ilitek_key_info
        {
            /// <summary>
            /// Refers to ilitek_key_info_v6 without the underscore, the 255-byte struct holding 50
            /// keys, not the 5-byte per-key struct.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            public CommonFlow.ilitek_key_info_v6 info;
            /// <summary>
            /// Each flag is one byte, so any nonzero byte reads as true. When this struct is sent
            /// to native code, an array with fewer than 50 elements makes marshaling throw an
            /// ArgumentException.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1 , SizeConst = 50 )]
            public bool[] clicked;
        }

        /// <summary>
        /// Packs to 255 bytes: mode 1, x_len 2, y_len 2, then 50 keys of 5 bytes each.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ilitek_key_info_v6
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte mode;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort x_len;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort y_len;
            /// <summary>
            /// The array is stored inline, so its 250 bytes sit directly inside the struct. Like
            /// every fixed-size array in these layouts, it needs at least 50 elements when
            /// marshaled to native memory.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.Struct, SizeConst = 50 )]
            public CommonFlow._ilitek_key_info_v6[] keys;
        }

        /// <summary>
        /// Ordered from log_level_none (-1) to log_level_pkt (6). log_level_max is 7, one past the
        /// last real level, and the values reach native code as the int taken by set_log_level.
        /// </summary>
        public enum ilitek_log_level : int
        {
            log_level_none = -1,
            log_level_err = 0,
            log_level_warn = 1,
            log_level_tag = 2,
            log_level_info = 3,
            log_level_msg = 4,
            log_level_dbg = 5,
            log_level_pkt = 6,
            log_level_max = 7,
        }

        /// <summary>
        /// Four packed bytes. SensorTest.power_test_result repeats these three fields after its own
        /// pass flags.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ilitek_power_status
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort header;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte vdd33_lvd_flag;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte vdd33_lvd_level_sel;
        }

        /// <summary>
        /// Each member is a distinct power of two, so several fit in one uint. Testing one flag
        /// uses a bitwise AND: with quirks 18, (18 &amp; (uint)QUIRK_DAEMON_I2C) is 0, so that flag
        /// is clear.
        /// </summary>
        public enum ilitek_quirks : uint
        {
            QUIRK_DELAY_FOR_WAIT_ACK = 1,
            QUIRK_BRIDGE = 2,
            QUIRK_DAEMON_I2C = 4,
            QUIRK_WIFI_ITS_I2C = 8,
            QUIRK_LIBUSB = 16,
        }

        /// <summary>
        /// Sixteen bytes of four uints, embedded in ilitek_common_info as fmt.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ilitek_report_fmt_info
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            public uint touch_size;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            public uint touch_max_cnt;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            public uint pen_size;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            public uint pen_max_cnt;
        }

        /// <summary>
        /// Packs to 28 bytes: six ushort ranges, four signed tilt limits and four pen ushorts. The
        /// tilt limits are short, so they can go below zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ilitek_screen_info
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort x_min;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort y_min;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort x_max;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort y_max;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort pressure_min;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort pressure_max;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I2)]
            public short x_tilt_min;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I2)]
            public short x_tilt_max;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I2)]
            public short y_tilt_min;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I2)]
            public short y_tilt_max;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort pen_x_min;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort pen_y_min;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort pen_x_max;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort pen_y_max;
        }

        /// <summary>
        /// Three packed bytes: a two-byte header and a one-byte id.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ilitek_sensor_id
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort header;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte id;
        }

        /// <summary>
        /// Only two bytes. It is both embedded in ilitek_common_info as sys and passed on its own
        /// to ilitek_dev_set_sys_info.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ilitek_sys_info
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort pid;
        }

        /// <summary>
        /// Packs to 21 bytes. After four ushorts (8 bytes) come nine single bytes, which places
        /// pen_x_resolution at offset 17; the odd offset is possible because Pack = 1 inserts no
        /// padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ilitek_tp_info_v6
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort x_resolution;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort y_resolution;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort x_ch;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort y_ch;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte max_fingers;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte key_num;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte ic_num;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte support_modes;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte format;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte die_num;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte block_num;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte pen_modes;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte pen_format;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort pen_x_resolution;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort pen_y_resolution;
        }

        /// <summary>
        /// Five packed bytes: ver occupies offsets 0 to 3 and flag sits at offset 4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ilitek_ts_protocol
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            public uint ver;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte flag;
        }

        /// <summary>
        /// With Pack = 1 the offsets are: the first six one-byte fields at 0 to 5, wait_ack_delay
        /// at 6 to 9, and the last three bytes at 10, 11 and 12, for 13 bytes in all. Reordering
        /// any field or changing the packing shifts every later field the native side reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ilitek_ts_settings
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public bool no_retry;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public bool no_INT_ack;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public bool sw_reset_at_last;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte sensor_id_mask;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte bridge_i2c_address;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public bool not_change_normal_mode;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            public uint wait_ack_delay;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public bool default_format_enabled;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte algo_byte;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte contact_byte;
        }

        /// <summary>
        /// Packs to 113 bytes: one mode byte, 20 four-byte crc values (80 bytes) and 32 bytes of
        /// mode_str. ilitek_common_info embeds 32 of these, which is 3616 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ilitek_ts_ic
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte mode;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray , ArraySubType = System.Runtime.InteropServices.UnmanagedType.U4, SizeConst = 20)]
            public uint[] crc;
            /// <summary>
            /// Each managed char maps to one native byte. Turning the full 32 chars into a string
            /// keeps any trailing zero chars, so a reader has to decide where the text ends.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray , ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 32)]
            public char[] mode_str;
        }

        /// <summary>
        /// Packs to 68 bytes: ic_name 6, mask_ver 2, three four-byte addresses, module_name 32 and
        /// ic_full_name 16.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ilitek_ts_kernel_info
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1 , SizeConst = 6)]
            public Char[] ic_name;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 2)]
            public Char[] mask_ver;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            public uint mm_addr; 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            public uint min_addr; 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            public uint max_addr;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 32)]
            public Char[] module_name;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray , ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 16 )]
            public Char[] ic_full_name;
        }

        /// <summary>
        /// Packs to 4191 bytes. Key offsets are _interface 4, pen_mode 9, fw_ver 73, ic 127, screen
        /// 3743, tp 3771, key 3792, mcu 4097 and pwr 4187. Inserting or resizing any field shifts
        /// everything after it, so the field order has to match the native definition byte for
        /// byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ilitek_common_info
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            public uint quirks;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public byte _interface; 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort customer_id;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
            public ushort fwid;
            /// <summary>
            /// Sixty-four one-byte chars stored inline right after fwid, starting at offset 9.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray , ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 64)]
            public char[] pen_mode;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 8 )]
            public byte[] fw_ver;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 8)]
            public byte[] core_ver;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1 , SizeConst = 4)]
            public byte[] tuning_ver;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 8 )]
            public byte[] product_info;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public bool dual_usb;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray , ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1 , SizeConst = 8)]
            public byte[] m2v_fw_ver;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            public uint m2v_checksum;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            public CommonFlow.ilitek_sys_info sys; 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            public CommonFlow.ilitek_ts_protocol protocol;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            public CommonFlow.ilitek_func_mode func;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            public CommonFlow.ilitek_sensor_id sensor;
            /// <summary>
            /// Thirty-two inline ilitek_ts_ic entries of 113 bytes each, covering offsets 127 to
            /// 3742.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray , ArraySubType = System.Runtime.InteropServices.UnmanagedType.Struct, SizeConst = 32 )]
            public CommonFlow.ilitek_ts_ic[] ic;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            public CommonFlow.ilitek_screen_info screen;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            public CommonFlow.ilitek_tp_info_v6 tp;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            public CommonFlow.ilitek_key_info key;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            public CommonFlow.ilitek_ts_kernel_info mcu;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            public CommonFlow.cyvenex_info hid;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            public CommonFlow.ilitek_report_fmt_info fmt;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            public CommonFlow.ilitek_power_status pwr;
        }

        /// <summary>
        /// Uses default packing: need_update at 0, three padding bytes, X at 4, Y at 8. data then
        /// sits at 12 in a 32-bit process (16 bytes total), or at 16 after four more padding bytes
        /// in a 64-bit one (24 bytes total). data is a raw native address with no element type or
        /// length of its own, so reading it means a Marshal copy with a count the reader works out.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct grid_data
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public bool need_update;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            public uint X;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
            public uint Y;
            public IntPtr data;
        }

        /// <summary>
        /// Nine grid_data blocks in a fixed order followed by an inline reports struct. The native
        /// side reads each block at an offset that depends on that order and on the pointer size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct grids
        {
            public CommonFlow.grid_data mc;
            public CommonFlow.grid_data sc_x;
            public CommonFlow.grid_data sc_y;
            public CommonFlow.grid_data pen_x;
            public CommonFlow.grid_data pen_y;
            public CommonFlow.grid_data key_mc;
            public CommonFlow.grid_data key_x;
            public CommonFlow.grid_data key_y;
            public CommonFlow.grid_data self;
            /// <summary>
            /// Unlike the grid_data fields, dmsg carries raw report bytes rather than a pointer, so
            /// its 130 bytes are copied in and out with the struct.
            /// </summary>
            public CommonFlow.reports dmsg;
        }

        /// <summary>
        /// Two one-byte flags followed by two inline 64-byte arrays, 130 bytes in all. Both arrays
        /// need 64 elements when the struct is copied back to native memory.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct reports
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public bool touch_need_update;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public bool pen_need_update;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 64)]
            public byte[] touch;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,  ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 64)]
            public byte[] pen;
        }

        /// <summary>
        /// Shared by C_Model and CDC callbacks. grid is ref, so native memory is copied into a
        /// managed grids value before the call and copied back afterwards; changes made inside the
        /// callback therefore reach the native side.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void update_grid_t(uint frame_id, uint elapsed_ms, ref CommonFlow.grids grid, IntPtr data);

        /// <summary>
        /// Receives only a timeout in milliseconds and the opaque data pointer, and returns nothing
        /// to native code.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void init_ack_t(uint timeout_ms, IntPtr data);

        /// <summary>
        /// cmd arrives as one byte. The int return goes straight back to native code with no
        /// translation.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int wait_ack_t(byte cmd, uint timeout_ms, IntPtr data);

        /// <summary>
        /// Same shape as init_ack_t, except that it returns an int status to native code.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int hw_reset_t(uint timeout_ms, IntPtr data);

        /// <summary>
        /// enum_type is a raw byte, so it can be compared with the byte values of ilitek_enum_type,
        /// such as 1 for enum_sw_reset.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int re_enum_t(byte enum_type, IntPtr data);

        /// <summary>
        /// wbuf and rbuf are raw native addresses, not managed arrays. A managed implementation
        /// copies wlen bytes out with Marshal.Copy(wbuf, arr, 0, wlen) and writes into rbuf with
        /// Marshal.Copy(arr, 0, rbuf, n), keeping n at or below rlen.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int write_then_read_t(IntPtr wbuf, int wlen, IntPtr rbuf, int rlen, IntPtr data);

        /// <summary>
        /// rbuf is native memory described only by rlen, and timeout_ms bounds the wait. The int
        /// result goes straight back to the caller in native code.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int read_ctrl_in_t(IntPtr rbuf, int rlen, uint timeout_ms, IntPtr data);

        /// <summary>
        /// Same signature as read_ctrl_in_t but a distinct delegate type, so each callback field is
        /// typed separately and cannot be assigned the other's delegate.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int read_interrupt_in_t(IntPtr rbuf, int rlen, uint timeout_ms, IntPtr data);

        /// <summary>
        /// The only device callback here without the opaque data parameter, so its implementation
        /// gets no per-device context from the call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void delay_ms_t(uint delay_ms);

        /// <summary>
        /// str has no MarshalAs, and the delegate sets no CharSet, so the default ANSI rule
        /// applies: native text is read up to its first NUL and converted to a managed string for
        /// the call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void msg_t(int level, string str);

        /// <summary>
        /// Has the identical signature of write_then_read_t. It is still a separate type and field,
        /// so native code can call one or the other independently.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int write_then_read_direct_t(IntPtr wbuf, int wlen, IntPtr rbuf, int rlen, IntPtr data);

        /// <summary>
        /// Both flags are marshaled as single bytes (U1), matching a one-byte native bool rather
        /// than a four-byte BOOL.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void mode_switch_notify_t([MarshalAs(UnmanagedType.U1)]bool is_before_write_cmd, [MarshalAs(UnmanagedType.U1)]bool is_bl, IntPtr data);

        /// <summary>
        /// Holds eleven function pointers in a fixed order: 44 bytes in a 32-bit process, 88 in a
        /// 64-bit one. A field left null is marshaled as a null function pointer, and the order
        /// must match the native struct for each pointer to land in the right slot.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ilitek_ts_callback
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
            public CommonFlow.write_then_read_t write_then_read;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
            public CommonFlow.read_ctrl_in_t read_ctrl_in;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
            public CommonFlow.read_interrupt_in_t read_interrupt_in;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
            public CommonFlow.init_ack_t init_ack;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
            public CommonFlow.wait_ack_t wait_ack;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
            public CommonFlow.hw_reset_t hw_reset;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
            public CommonFlow.re_enum_t re_enum;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
            public CommonFlow.delay_ms_t delay_ms;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
            public CommonFlow.msg_t msg;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
            public CommonFlow.write_then_read_direct_t write_then_read_direct;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
            public CommonFlow.mode_switch_notify_t mode_switch_notify;
        }

        /// <summary>
        /// Holds a single process-wide C model handle, one settings value and one callback value,
        /// rather than the ten-slot arrays used by the other subsystems.
        /// </summary>
        public class C_Model
        {

            /// <summary>
            /// Passed by ref to c_model_setting, so native edits flow back into this shared field.
            /// </summary>
            public static CommonFlow.C_Model.c_model_settings setting;
            /// <summary>
            /// Static, so the delegates inside stay reachable after c_model_init has turned them
            /// into function pointers.
            /// </summary>
            public static CommonFlow.C_Model.c_model_callback c_model_cb;

            /// <summary>
            /// Uses default packing. The fourteen leading bytes occupy offsets 0 to 13, then two
            /// padding bytes put dmsg at 16, the next four one-byte fields at 20 to 23, and
            /// ctrl_len at 24. The five following uints end the struct at 48 bytes.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct c_model_settings
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte record_method;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte len;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte data_type;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte mc_x;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte mc_y;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte sc_x;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte sc_y;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte tip;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte ring;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte roi_limit;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte function;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte trigger_type;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte sc_roi_limit;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte report_en;
                /// <summary>
                /// Aligned to offset 16 by the two padding bytes, because this struct has no Pack =
                /// 1 unlike most layouts in this class.
                /// </summary>
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint dmsg;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte dmsg_touch_len;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte dmsg_pen_len;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_interrupt_method;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_pen_type;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint ctrl_len;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint valid_data_bytes;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint packet_bytes;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint total_data_bytes;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint total_packet_counts;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint estimated_report_rate;
            }

            /// <summary>
            /// Three function pointers. update_grid reuses the outer update_grid_t, so one managed
            /// handler can serve both this and CDC.cdc_callback.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct c_model_callback
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.update_grid_t update_grid;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.C_Model.update_report_t update_report;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.C_Model.update_report_rate_t update_report_rate;
            }

            /// <summary>
            /// report is ref, so the 130-byte reports value is copied in before the handler runs
            /// and copied back afterwards.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void update_report_t(uint frame_id, uint elapsed_ms, ref CommonFlow.reports report, IntPtr data);

            /// <summary>
            /// Carries only the rate value and no opaque data pointer.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void update_report_rate_t(uint report_rate);

            /// <summary>
            /// buf is a blittable byte array, so it is pinned and passed as the address of its
            /// first element for the duration of the call. len is the only length native code
            /// receives, so it has to stay within buf.Length. need_time_tag crosses as one byte.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern void __c_model_packets_in(IntPtr handle, uint len, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray , ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1)]byte[] buf, [MarshalAs(UnmanagedType.U1)]bool need_time_tag);
            /// <summary>
            /// Returns an int from native code with no managed translation.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern int __c_model_prepare(IntPtr handle);
            /// <summary>
            /// Passes the 48-byte settings by ref, so the native side reads the caller's current
            /// values and its changes are copied back.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern void c_model_setting(IntPtr handle, ref CommonFlow.C_Model.c_model_settings setting);
            /// <summary>
            /// Returns the handle that the other C_Model calls take. dev is an IntPtr passed as is,
            /// and callback is marshaled into function pointers the same way as ilitek_ts_callback.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern IntPtr c_model_init(IntPtr dev, ref CommonFlow.C_Model.c_model_callback callback, IntPtr _private);
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern void c_model_exit(IntPtr handle);
            /// <summary>
            /// Start and stop both return an int and take only the handle from c_model_init.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern int c_model_start(IntPtr handle);
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern int c_model_stop(IntPtr handle);
            /// <summary>
            /// Starts as IntPtr.Zero and holds a C model handle only after a caller stores the
            /// result of c_model_init here.
            /// </summary>
            public static IntPtr c_model = IntPtr.Zero;
        }

        /// <summary>
        /// Keeps one shared firmware settings value and ten callback slots, so several callback
        /// sets can stay reachable while sharing the same settings.
        /// </summary>
        public class Update
        {
            public static CommonFlow.Update.ilitek_fw_settings setting;
            public static CommonFlow.Update.ilitek_update_callback[] update_cb = new CommonFlow.Update.ilitek_update_callback[10];

            /// <summary>
            /// Packs to 17 bytes: check_match at 0, then four uints at 1, 5, 9 and 13.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct ilitek_block
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool check_match;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint start;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint end;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint check;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint offset;
            }

            /// <summary>
            /// The layout depends on pointer size: ic_name 0, fw_ver 8, fwid 16, block_num 18,
            /// blocks 19 to 358 (20 × 17), mm_addr 359, mm_size 363, buf_size 367, buf 371. id then
            /// follows at 375 in a 32-bit process (380 bytes total) or at 379 in a 64-bit one (384
            /// bytes total).
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct ilitek_fw_file_info
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1 , SizeConst = 8)]
                public char[] ic_name;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1 , SizeConst = 8)]
                public byte[] fw_ver;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort fwid;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte block_num;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.Struct , SizeConst = 20 )]
                public ilitek_block[] blocks;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint mm_addr;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint mm_size;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint buf_size;
                /// <summary>
                /// A pointer-sized native address. buf_size is the only size information kept with
                /// it.
                /// </summary>
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SysUInt)]
                public IntPtr buf;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint id;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte type;
            }

            /// <summary>
            /// Twelve bytes with no padding, because every field is one byte: retry, three flags
            /// and the eight-byte fw_ver.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct ilitek_fw_settings
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public sbyte retry;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool fw_check_only;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool force_update;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool fw_ver_check;
                /// <summary>
                /// Stored inline, so a managed array of at least eight elements is needed whenever
                /// the struct is passed to native code.
                /// </summary>
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray , ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1 , SizeConst = 8 )]
                public byte[] fw_ver;
            }

            /// <summary>
            /// Five function pointers in a fixed order, used by ilitek_update_init and, together
            /// with the other callback sets, by ilitek_sensortest_init.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct ilitek_update_callback
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.Update.read_fw_t read_fw;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.Update.update_progress_t update_progress;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.Update.update_fw_file_info_t update_fw_file_info;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.Update.slave_update_notify_t slave_update_notify;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.Update.update_fw_ic_info_t update_fw_ic_info;
            }

            /// <summary>
            /// filename arrives as a UTF-16 string. buf is native memory of size bytes that the
            /// handler fills, for example with Marshal.Copy, and the int return goes back to native
            /// code.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate int read_fw_t([MarshalAs(UnmanagedType.LPWStr)] string filename, IntPtr buf, int size, IntPtr data);
            
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void slave_update_notify_t([MarshalAs(UnmanagedType.U1)]bool start, IntPtr data);
            
            /// <summary>
            /// file is ref, so its packed 380- or 384-byte image is copied in and back. Its buf
            /// field is still a native address that is not copied.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void update_fw_file_info_t(ref CommonFlow.Update.ilitek_fw_file_info file, IntPtr data);
            
            /// <summary>
            /// SizeConst fixes how many elements the marshaler copies out of each native pointer: 8
            /// bytes of fw_ver and 20 uints of check. check_size arrives separately and does not
            /// change those counts. Arrays default to in-only, so edits to them are not written
            /// back.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void update_fw_ic_info_t([MarshalAs(UnmanagedType.U1)]bool after_update, [MarshalAs(UnmanagedType.LPArray , ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1 , SizeConst = 8)]byte[] fw_ver, [MarshalAs(UnmanagedType.LPArray , ArraySubType = System.Runtime.InteropServices.UnmanagedType.U4 , SizeConst = 20)]uint[] check, int check_size, IntPtr data);
            
            /// <summary>
            /// progress is a single byte, so it ranges from 0 to 255 by type.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void update_progress_t([MarshalAs(UnmanagedType.U1)]byte progress, IntPtr data);

            /// <summary>
            /// Returns the handle for the other Update calls. dev is passed as is,
            /// need_update_ts_info crosses as one byte, and callback is turned into five function
            /// pointers.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern IntPtr ilitek_update_init(IntPtr dev, [MarshalAs(UnmanagedType.U1)] bool need_update_ts_info, ref CommonFlow.Update.ilitek_update_callback callback, IntPtr _private);
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern void ilitek_update_exit(IntPtr handle);
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern void ilitek_update_setting(IntPtr handle, ref CommonFlow.Update.ilitek_fw_settings setting);
            /// <summary>
            /// fw_name crosses as UTF-16. The int result is returned unchanged.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern int ilitek_update_load_fw(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string fw_name);
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern int ilitek_update_start(IntPtr handle);
        }

        /// <summary>
        /// Keeps one shared CDC settings value and ten callback slots, so callback delegates stay
        /// reachable between calls.
        /// </summary>
        public class CDC
        {
            public static CommonFlow.CDC.cdc_settings setting;
            public static CommonFlow.CDC.cdc_callback[] cdc_cb = new CommonFlow.CDC.cdc_callback[10];

            /// <summary>
            /// Two ushorts followed by four pointer-sized addresses: 20 bytes in a 32-bit process,
            /// 36 in a 64-bit one.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct charge_curve_point
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort x;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort y;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SysUInt)]
                public IntPtr dump_max;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SysUInt)]
                public IntPtr dump_avg;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SysUInt)]
                public IntPtr charge_max;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SysUInt)]
                public IntPtr charge_avg;
            }

            /// <summary>
            /// Packed offsets are prepared 0, scan_mode 1, dump 2 to 12, charge 13 to 23, c_sub 24,
            /// frame_cnt 26 and pt 28. The nine points then end at 208 (32-bit) or 352 (64-bit),
            /// where packet_steps takes the last two bytes.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct charge_curve_settings
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool prepared;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte scan_mode;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.CDC.charge_curve_sweep dump;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.CDC.charge_curve_sweep charge;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort c_sub;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort frame_cnt;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray , ArraySubType = System.Runtime.InteropServices.UnmanagedType.Struct , SizeConst = 9 )]
                public CommonFlow.CDC.charge_curve_point[] pt;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort packet_steps;
            }

            /// <summary>
            /// Packs to 11 bytes. step is a single byte between the ushorts, so it cannot exceed
            /// 255.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct charge_curve_sweep
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort start;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort end;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte step;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort post_idle;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort fix_val;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort steps;
            }

            /// <summary>
            /// Twenty bytes of uints, an inline 1024-byte limit, one mode byte and a pointer: 1049
            /// bytes in a 32-bit process, 1053 in a 64-bit one.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct freq_category
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint start;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint end;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint step;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint steps;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint size;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray , ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1 , SizeConst = 1024)]
                public char[] limit;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte mode;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SysUInt)]
                public IntPtr data;
            }

            /// <summary>
            /// prepared plus four uints take 17 bytes, and six freq_category blocks follow. With
            /// the last four bytes the total is 17 + 6 × 1049 + 4 = 6315 bytes in a 32-bit process,
            /// or 6339 in a 64-bit one.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct freq_settings
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool prepared;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint frame_cnt;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint mc_frame_cnt;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint dump_frame_cnt;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint scan_type;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.CDC.freq_category sine;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.CDC.freq_category mc_swcap;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.CDC.freq_category sc_swcap;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.CDC.freq_category pen;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.CDC.freq_category dump1;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.CDC.freq_category dump2;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte dump1_val;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte dump2_val;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort packet_steps;
            }

            /// <summary>
            /// Packs to 9 bytes: prepared 1, freq 2, four single bytes, frame 2.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct open_settings
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool prepared;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort freq;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte gain;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte gain_rfb;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte afe_res_sel;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte mc_fsel;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort frame;
            }

            /// <summary>
            /// Packs to 6 bytes: prepared 1, frame_cnt 2, type 1, freq 2.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct p2p_settings
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool prepared;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort frame_cnt;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte type;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort freq;
            }

            /// <summary>
            /// Packs to 6 bytes: four single bytes followed by the two-byte post_idle.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct short_settings
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool prepared;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte dump_1;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte dump_2;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte v_ref_L;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort post_idle;
            }

            /// <summary>
            /// Packed with cmd at 0, config at 1, skip_checksum at 3 and freq starting at 4,
            /// followed by the other setting blocks, nine one-byte flags, total_bytes and error.
            /// The same value is handed by ref to cdc_get_grid, cdc_free and the get_raw_t
            /// callback.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct cdc_settings
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte cmd;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort config;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool skip_checksum;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.CDC.freq_settings freq;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.CDC.short_settings _short;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.CDC.open_settings open;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.CDC.p2p_settings p2p;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.CDC.charge_curve_settings curve;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_key;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_p2p;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_freq;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_curve;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_short;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_open;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_16bit;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_sign;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_fast_mode;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint total_bytes;
                /// <summary>
                /// Four signed bytes at the end of the struct. Native code can write it through any
                /// of the by-ref calls above.
                /// </summary>
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
                public int error;
            }

            /// <summary>
            /// Two function pointers. update_grid shares its delegate type with C_Model's callback
            /// set.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct cdc_callback
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.update_grid_t update_grid;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.CDC.get_raw_t get_raw;
            }

            /// <summary>
            /// set is ref, so edits the handler makes are copied back into native memory on return.
            /// buf is native memory of buf_size bytes that the handler writes into.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate int get_raw_t(ref CommonFlow.CDC.cdc_settings set, IntPtr buf, int buf_size, IntPtr data);

            /// <summary>
            /// Returns the handle that the CDC calls taking a handle expect. The callback set is
            /// marshaled into two function pointers.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern IntPtr cdc_init(IntPtr dev, [MarshalAs(UnmanagedType.U1)] bool need_update_ts_info, ref CommonFlow.CDC.cdc_callback callback, IntPtr _private);
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern void cdc_exit(IntPtr handle);
            /// <summary>
            /// len is a ushort, so the largest length it can carry is 65535.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern void cdc_set_data_length(IntPtr handle, ushort len);
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern int cdc_prepare(IntPtr handle);
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern int cdc_unprepare(IntPtr handle);
            /// <summary>
            /// setting goes by ref, so the same packed block is read and written back. The int
            /// result is returned unchanged.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern int cdc_get_grid(IntPtr handle, ref CommonFlow.CDC.cdc_settings setting);
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern void cdc_reset_grid(IntPtr handle);
            /// <summary>
            /// Takes no handle, only the settings block by ref, so its native-side changes flow
            /// back into the caller's value.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern void cdc_free(ref CommonFlow.CDC.cdc_settings setting);
        }

        /// <summary>
        /// A single shared ilitek_report value, which ilitek_report_update fills in place.
        /// </summary>
        public class Report
        {
            
            public static CommonFlow.Report.ilitek_report report;

            /// <summary>
            /// Packs to 11 bytes: id 1, x 2, y 2, pressure 1, width 2, height 2, algo 1.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct touch_fmt
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte id;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort x;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort y;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte pressure;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort width;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort height;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte algo;
            }

            /// <summary>
            /// Packs to 510 bytes: 40 fingers × 11 = 440, then cnt, algo, 64 bytes of dbg and the
            /// four-byte dbg_size.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct touch_data
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray , ArraySubType = System.Runtime.InteropServices.UnmanagedType.Struct , SizeConst = 40 )]
                public CommonFlow.Report.touch_fmt[] finger;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte cnt;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte algo;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray , ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 64)]
                public byte[] dbg;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint dbg_size;
            }

            /// <summary>
            /// Overlays three views on the same 10 bytes. mpp_26 covers bytes 0 to 3, usi_1 covers
            /// 0 to 5 and usi_2 covers all 10. Reading a view other than the one written
            /// reinterprets the bytes: on a little-endian machine usi_1.barrel_pressure equals the
            /// low 16 bits of mpp_26.pen_id.
            /// </summary>
            [StructLayout(LayoutKind.Explicit , Size = 10)]
            public struct usi
            {
                [System.Runtime.InteropServices.FieldOffset(0)]
                public CommonFlow.Report.mpp_26 mpp_26;
                [System.Runtime.InteropServices.FieldOffset(0)]
                public CommonFlow.Report.usi_1 usi_1;
                [System.Runtime.InteropServices.FieldOffset(0)]
                public CommonFlow.Report.usi_2 usi_2;
            }

            /// <summary>
            /// Packs to 22 bytes: twelve bytes of modes, coordinates, pressure, tilts and battery,
            /// then the 10-byte usi overlay at offset 12.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct pen_fmt
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte modes;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort x;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort y;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort pressure;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I2)]
                public short x_tilt;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I2)]
                public short y_tilt;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte battery;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.Report.usi usi;
            }

            /// <summary>
            /// Packs to 92 bytes: the 22-byte pen, cnt, algo, 64 bytes of dbg and dbg_size.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct pen_data
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.Report.pen_fmt pen;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte cnt;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte algo;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,  ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 64)]
                public byte[] dbg;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint dbg_size;
            }

            /// <summary>
            /// Four function pointers in a fixed order, embedded inside ilitek_report rather than
            /// passed as a separate argument.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct ilitek_report_callback
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.Report.report_touch_event_t report_touch_event;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.Report.report_pen_event_t report_pen_event;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.Report.report_dmsg_t report_dmsg;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.Report.report_buf_t report_buf;
            }

            /// <summary>
            /// touch is ref, so the 510-byte block is copied in before the handler runs and copied
            /// back when it returns.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void report_touch_event_t(ref CommonFlow.Report.touch_data touch, IntPtr data);

            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void report_pen_event_t(ref CommonFlow.Report.pen_data pen, IntPtr data);
            
            /// <summary>
            /// dmsg is read as ANSI text up to its first NUL. size arrives separately and does not
            /// limit what the marshaler reads.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void report_dmsg_t([MarshalAs(UnmanagedType.LPStr)]string dmsg, int size, IntPtr data);
            
            /// <summary>
            /// is_last has no MarshalAs, so it uses the default four-byte BOOL marshaling, unlike
            /// the U1 flags elsewhere in these delegates.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void report_buf_t(IntPtr buf, int size, bool is_last, IntPtr data);

            /// <summary>
            /// Four bytes holding a single uint, the shortest view in the usi overlay.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct mpp_26
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint pen_id;
            }

            /// <summary>
            /// Packs to 6 bytes: barrel_pressure 2, then idx, color, width and style.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct usi_1
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort barrel_pressure;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte idx;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte color;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte width;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte style;
            }

            /// <summary>
            /// Packs to 10 bytes, exactly filling the usi overlay. Its width and style sit at
            /// offsets 8 and 9, not the 4 and 5 they occupy in usi_1.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct usi_2
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort barrel_pressure;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte idx;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte color;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte color_24_1;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte color_24_2;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte color_24_3;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte no_color;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte width;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte style;
            }

            /// <summary>
            /// Uses default packing. touch is at 0 and pen at 510 (both byte-aligned), cb is
            /// aligned up to 604 in a 32-bit process or 608 in a 64-bit one, and skip_checksum then
            /// lands at 620 or 640, with _private at 624 or 648.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct ilitek_report
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.Report.touch_data touch;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.Report.pen_data pen;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
                public CommonFlow.Report.ilitek_report_callback cb;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool skip_checksum;
                /// <summary>
                /// An opaque pointer-sized value stored inside the struct rather than passed as a
                /// separate argument.
                /// </summary>
                public IntPtr _private;
            }

            /// <summary>
            /// report is ref, so touch and pen data written by native code are copied back into the
            /// caller's struct. The embedded callbacks are converted to function pointers for each
            /// call.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern int ilitek_report_update(IntPtr handle, ref CommonFlow.Report.ilitek_report report);
        }

        public class Crypto
        {
            /// <summary>
            /// buf is pinned and passed as a pointer, with buf_size as its only length, while start
            /// and end give a range within it. sha256 is marked Out and the caller allocates it; it
            /// has to hold at least 32 bytes, the length of a SHA-256 digest, because the native
            /// side writes straight into it.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern void get_sha256(uint start, uint end, [MarshalAs(UnmanagedType.LPArray , ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1)]byte[] buf, uint buf_size, [MarshalAs(UnmanagedType.LPArray , ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1 , SizeConst = 32 ) , Out] byte[] sha256);
        }

        /// <summary>
        /// Ten slots each for settings and callback sets, both default-initialized, so embedded
        /// arrays and delegates start out null.
        /// </summary>
        public class SensorTest
        {
            public static CommonFlow.SensorTest.ilitek_st_setting[] setting = new CommonFlow.SensorTest.ilitek_st_setting[10];
            public static CommonFlow.SensorTest.ilitek_st_callback[] st_cb = new CommonFlow.SensorTest.ilitek_st_callback[10];

            /// <summary>
            /// Uses default packing: tool_ver 0, barcode 8 to 142, tool_name 143 to 206, bridge_ver
            /// 207 to 210, fw_checkonly_en 211, cdc_len 212, update_len 214, new_flow_en 216. Three
            /// padding bytes then put offset_value at 220, for 224 bytes in all.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct ilitek_st_setting
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1 , SizeConst = 8)]
                public byte[] tool_ver;
                /// <summary>
                /// The odd length of 135 leaves tool_name starting at offset 143. Every later
                /// offset depends on this exact count.
                /// </summary>
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1 , SizeConst = 135)]
                public char[] barcode;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 64)]
                public char[] tool_name;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 4)]
                public byte[] bridge_ver;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool fw_checkonly_en;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort cdc_len;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort update_len;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool new_flow_en;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint offset_value; 
            }

            /// <summary>
            /// edid is ref, so a value the handler assigns is written back to native memory when it
            /// returns.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate int get_edid_t(ref uint edid, IntPtr data);

            /// <summary>
            /// item is a plain int and progress a single byte, 0 to 255 by type.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void test_progress_t(int item, [MarshalAs(UnmanagedType.U1)]byte progress, IntPtr data);

            /// <summary>
            /// Receives only genlog, with no opaque data pointer, unlike the other test callbacks.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate int fixture_check_t(IntPtr genlog);
            
            /// <summary>
            /// fw_path arrives as UTF-16. set is the 12-byte firmware settings block passed by ref,
            /// so the handler's edits are copied back.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate int fw_update_t(int id, [MarshalAs(UnmanagedType.LPWStr)]string fw_path, ref CommonFlow.Update.ilitek_fw_settings set, IntPtr data);
            
            /// <summary>
            /// is_v6 has no MarshalAs, so it crosses as a four-byte BOOL rather than the single
            /// byte used by the other flags here.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate int gpio_test_t(IntPtr genlog, bool is_v6, IntPtr data);
            
            /// <summary>
            /// draw_test_t, open_fpc_test_t, charge_curve_test_t and current_test_t share one
            /// shape, genlog plus data with an int result, but are distinct types tied to their own
            /// callback fields.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate int draw_test_t(IntPtr genlog, IntPtr data);
            
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate int open_fpc_test_t(IntPtr genlog, IntPtr data);
            
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate int charge_curve_test_t(IntPtr genlog, IntPtr data);
            
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate int current_test_t(IntPtr genlog, IntPtr data);
            
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void pre_ic_verify_t(IntPtr data);
            
            /// <summary>
            /// Has the same signature as write_log_notify_t below. pass crosses as one byte and
            /// dt_ms as a uint.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void write_brief_notify_t([MarshalAs(UnmanagedType.U1)] bool pass, uint dt_ms, IntPtr genlog, IntPtr data);
            
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void write_log_notify_t([MarshalAs(UnmanagedType.U1)] bool pass, uint dt_ms, IntPtr genlog, IntPtr data);

            /// <summary>
            /// Holds twenty-two function pointers in a fixed order: 88 bytes in a 32-bit process,
            /// 176 in a 64-bit one. A null field becomes a null pointer, and the order must match
            /// the native struct.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct ilitek_st_callback
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.get_edid_t get_edid;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.test_progress_t test_progress;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.fixture_check_t fixture_check;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.fw_update_t fw_update;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.gpio_test_t gpio_test;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.draw_test_t draw_test;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.open_fpc_test_t open_fpc_test;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.charge_curve_test_t charge_curve_test;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.current_test_t current_test;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.pre_ic_verify_t pre_ic_verify;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.write_brief_notify_t write_brief_notify;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.write_log_notify_t write_log_notify;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.show_fw_verify_result_t show_fw_verify_result;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.show_ic_verify_result_t show_ic_verify_result;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.show_short_test_result_t show_short_test_result;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.show_open_test_result_t show_open_test_result;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.show_mopen_test_result_t show_mopen_test_result;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.show_uniformity_test_result_t show_uniformity_test_result;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.show_p2p_test_result_t show_p2p_test_result;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.show_power_test_result_t show_power_test_result;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.show_sram_test_result_t show_sram_test_result;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.FunctionPtr)]
                public CommonFlow.SensorTest.show_fw_fixed_result_t show_fw_fixed_result;
            }

            /// <summary>
            /// Uses default packing: is_pass 0, block_num 1, fw_ver 2 to 9, then two padding bytes
            /// so crc starts at 12. The total is 92 bytes.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct fw_fixed_result
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_pass;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte block_num;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1 , SizeConst = 8 )]
                public byte[] fw_ver;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U4 , SizeConst = 20 )]
                public uint[] crc;
            }

            /// <summary>
            /// Byte for byte the same layout as fw_fixed_result, 92 bytes with crc at 12.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct fw_verify_result
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_pass;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte block_num;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1 , SizeConst = 8 )]
                public byte[] fw_ver;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U4 , SizeConst = 20 )]
                public uint[] crc;
            }

            /// <summary>
            /// Five flags at 0 to 4, three 64-byte name arrays from 5 to 196, then one padding byte
            /// so ic_x_ch sits at 198 and ic_y_ch at 200. The total is 202 bytes.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct ic_verify_result
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_pass;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool ic_type_matched;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool interface_matched;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool pid_matched;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool channel_matched;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1 , SizeConst = 64)]
                public char[] ic_name;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 64)]
                public char[] ic_interface;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 64)]
                public char[] ic_pid;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort ic_x_ch;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort ic_y_ch;
            }

            /// <summary>
            /// is_pass 0, X 4, Y 8, key 12, is_v3 16, then six 300-int arrays from 20 to 7219 and
            /// two 300-byte flag arrays, for 7820 bytes in all. The handler receives a copy of this
            /// whole block.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct short_test_result
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_pass;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
                public int X;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
                public int Y;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
                public int key;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_v3;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I4, SizeConst = 300)]
                public int[] x_slk;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I4, SizeConst = 300)]
                public int[] x_lk;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I4, SizeConst = 300)]
                public int[] y_slk;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I4, SizeConst = 300)]
                public int[] y_lk;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I4, SizeConst = 300)]
                public int[] x_diff;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I4, SizeConst = 300)]
                public int[] y_diff;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 300)]
                public bool[] x_node_failed;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1, SizeConst = 300)]
                public bool[] y_node_failed;
            }

            /// <summary>
            /// is_pass 0, X 4, Y 8, key 12, then the two pointers at 16 and 20 in a 32-bit process,
            /// or 16 and 24 in a 64-bit one.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct open_test_result
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_pass;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
                public int X;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
                public int Y;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
                public int key;
                /// <summary>
                /// Raw native addresses with no length stored beside them, so reading them needs
                /// Marshal copies with counts the reader works out.
                /// </summary>
                public IntPtr frame_raw;
                public IntPtr node_failed;
            }

            /// <summary>
            /// is_pass 0, X 4, Y 8. The four pointers start at 12 in a 32-bit process, or at 16
            /// after padding in a 64-bit one.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct mopen_test_result
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_pass;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
                public int X;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
                public int Y;
                public IntPtr rx_delta;
                public IntPtr tx_avg_delta;
                public IntPtr rx_delta_node_failed;
                public IntPtr tx_avg_delta_node_failed;
            }

            /// <summary>
            /// is_pass 0, X 4, Y 8, key 12, five flags at 16 to 20, three padding bytes,
            /// max_over_min at 24, and the thirteen pointers from 32 on.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct uniformity_test_result
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_pass;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
                public int X;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
                public int Y;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
                public int key;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool max_pass;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool min_pass;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool max_over_min_pass;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool key_max_pass;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool key_min_pass;
                /// <summary>
                /// An eight-byte double, which is why the preceding one-byte flags are followed by
                /// padding up to offset 24.
                /// </summary>
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.R8)]
                public double max_over_min;
                public IntPtr frame_raw;
                public IntPtr win1;
                public IntPtr win2;
                public IntPtr tx_diff;
                public IntPtr rx_diff;
                public IntPtr max_node_failed;
                public IntPtr min_node_failed;
                public IntPtr key_max_node_failed;
                public IntPtr key_min_node_failed;
                public IntPtr win1_node_failed;
                public IntPtr win2_node_failed;
                public IntPtr tx_diff_node_failed;
                public IntPtr rx_diff_node_failed;
            }

            /// <summary>
            /// Same leading layout as mopen_test_result: is_pass, X and Y, then two pointers from
            /// 12 (32-bit) or 16 (64-bit).
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct p2p_test_result
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_pass;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
                public int X;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
                public int Y;
                public IntPtr frame_raw;
                public IntPtr node_failed;
            }

            /// <summary>
            /// Three flags at 0 to 2, one padding byte, header at 4, then the two one-byte values
            /// at 6 and 7, for 8 bytes in all.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct power_test_result
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_pass;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool header_matched;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool flag_matched;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
                public ushort header;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte vdd33_lvd_flag;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte vdd33_lvd_level_sel;
            }

            /// <summary>
            /// Two flags followed by two padding bytes, so return_value is at 4 and the struct is 8
            /// bytes.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct sram_test_result
            {
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_pass;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public bool is_support;
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
                public uint return_value;
            }

            /// <summary>
            /// Each show_ delegate takes its result struct by ref, so the native block is copied
            /// into a managed value before the handler runs and copied back afterwards. Pointer
            /// fields inside stay as native addresses.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void show_fw_verify_result_t(ref CommonFlow.SensorTest.fw_verify_result result, IntPtr data);

            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void show_ic_verify_result_t(ref CommonFlow.SensorTest.ic_verify_result result, IntPtr data);

            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void show_short_test_result_t(ref CommonFlow.SensorTest.short_test_result result, IntPtr data);

            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void show_open_test_result_t(ref CommonFlow.SensorTest.open_test_result result, IntPtr data);

            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void show_mopen_test_result_t(ref CommonFlow.SensorTest.mopen_test_result result, IntPtr data);

            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void show_uniformity_test_result_t(ref CommonFlow.SensorTest.uniformity_test_result result, IntPtr data);
            
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void show_p2p_test_result_t(ref CommonFlow.SensorTest.p2p_test_result result, IntPtr data);
            
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void show_power_test_result_t(ref CommonFlow.SensorTest.power_test_result result, IntPtr data);
            
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void show_sram_test_result_t(ref CommonFlow.SensorTest.sram_test_result result, IntPtr data);
            
            [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
            public delegate void show_fw_fixed_result_t(ref CommonFlow.SensorTest.fw_fixed_result result, IntPtr data);

            /// <summary>
            /// Takes three callback sets by ref, for sensor test, CDC and firmware update, and
            /// marshals all of them into function pointers for this call. The returned handle is
            /// what the other SensorTest calls take.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern IntPtr ilitek_sensortest_init(IntPtr dev, [MarshalAs(UnmanagedType.U1)] bool need_update_ts_info, ref CommonFlow.SensorTest.ilitek_st_callback st_cb, ref CommonFlow.CDC.cdc_callback cdc_cb, ref CommonFlow.Update.ilitek_update_callback fw_cb, IntPtr _private);
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern void ilitek_sensortest_exit(IntPtr handle);

            /// <summary>
            /// Passes the 224-byte settings block by ref, so any native edits are copied back into
            /// the caller's slot.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern void ilitek_sensortest_setting(IntPtr handle, ref CommonFlow.SensorTest.ilitek_st_setting setting);
            /// <summary>
            /// profile_name crosses as UTF-16. The int result is returned unchanged.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern int ilitek_sensortest_load_profile(IntPtr handle, [MarshalAs(UnmanagedType.LPWStr)] string profile_name);
            /// <summary>
            /// Takes only the sensor test handle and returns an int.
            /// </summary>
            [DllImport("CommonFlow.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern int ilitek_sensortest_start(IntPtr handle);
        }
    }
}
