/*
 * Declares the console's numeric result codes, each paired with readable text in a Description
 * attribute, and two plain value types that group console options, with the upgrade options nested
 * inside the console options. No methods are declared here; the types only hold values.
 */
using System;
using CommonDefine;
using ITS_Handle;
using System.ComponentModel;
using Message_Prompt;
using MultiLanguage;


namespace ITS_Console
{
    /// <summary>
    /// The codes are stored as uint. Zero means success, and every failure code has bit 0x8000 set;
    /// for example, 0x8009 is 0x8000 | 9.
    /// </summary>
    public enum ErrorCodes : uint
    {

        /// <summary>
        /// Each Description text ends with a carriage return and line feed, so it can be written
        /// out as a complete line without adding a break.
        /// </summary>
        [Description("Description for No Error\r\n")]
        ITS_ERR_NO_NG = 0,
        [Description("Description for Initial the device failed\r\n")]
        ITS_ERR_INITAIL_DEVICE_NG = 0x8001,
        [Description("Description for Show IC information failed\r\n")]
        ITS_ERR_SHOW_IC_INFORMAITON_NG = 0x8002,
        [Description("Description for Command is empty\r\n")]
        ITS_ERR_CMD_EMPTY_NG = 0x8003,
        [Description("Description for Checking ic cmd failed\r\n")]
        ITS_ERR_Do_CHECK_IC_NG = 0x8004,
        [Description("Description for Sending cmd failed\r\n")]
        ITS_ERR_SEND_CMD_NG = 0x8005,
        [Description("Description for Set the tuning mode number failed\r\n")]
        ITS_ERR_SET_TUNING_MODE_NG = 0x8006,
        [Description("Description for Executing set the tuning mode failed\r\n")]
        ITS_ERR_DO_SET_TUNING_MODE_NG = 0x8007,
        [Description("Description for Parseing the cdc cmd failed\r\n")]
        ITS_ERR_PARSE_CDC_CMD_NG = 0x8008,
        [Description("Description for Doing the cdc cmd failed\r\n")]
        ITS_ERR_DO_CDC_CMD_NG = 0x8009,
        [Description("Description for Getting the tuning mode number failed\r\n")]
        ITS_ERR_GET_TUNING_MODE_NG = 0x800A,
        [Description("Description for Enable the touch mode failed\r\n")]
        ITS_ERR_ENALBE_TOUCH_MODE_NG = 0x800B,
        [Description("Description for Disable the touch mode failed\r\n")]
        ITS_ERR_DISALBE_TOUCH_MODE_NG = 0x800C,
        [Description("Description for the numbers of noise frequency is wroing\r\n")]
        ITS_ERR_NOISE_FRQ_PARAMS_NUMBERS_NG = 0x800D,
        [Description("Description for the range of the sine parameters of noise frequency is out of range\r\n")]
        ITS_ERR_NOISE_FRQ_SINE_PARAMS_NUMBERS_NG = 0x800E,
        [Description("Description for the range of the swcap parameters of noise frequency is out of range\r\n")]
        ITS_ERR_NOISE_FRQ_SWCAP_PARAMS_NUMBERS_NG = 0x8010,
        [Description("Description for the range of the self parameters of noise frequency is out of range\r\n")]
        ITS_ERR_NOISE_FRQ_SELF_PARAMS_NUMBERS_NG = 0x8011,
        [Description("Description for the type of noise frequency is wrong\r\n")]
        ITS_ERR_NOISE_FRQ_TYPE_NG = 0x8012,
        /// <summary>
        /// The codes are not listed in numeric order (0x8016 comes before 0x8013), and 0x800F is
        /// unused. Rely on each member's explicit value, never on its position in this list.
        /// </summary>
        [Description("Description for the frame count of noise frequency is wrong\r\n")]
        ITS_ERR_NOISE_FRQ_FRAME_CNT_NG = 0x8016,
        [Description("Description for the pen signal of noise frequency is wrong\r\n")]
        ITS_ERR_NOISE_FRQ_PEN_SIGNAL_NG = 0x8013,
        [Description("Description for the pen type of noise frequency is empty\r\n")]
        ITS_ERR_NOISE_FRQ_PEN_TYPE_EMPTY = 0x8014,
        [Description("Description for upgrading fw failed\r\n")]
        ITS_ERR_UPGRADE_FW_NG = 0x8015,
        [Description("Description for Others failed\r\n")]
        ITS_ERR_OTHERS_NG = 0x8888,

    }

    /// <summary>
    /// Because this is a struct, assigning or passing it copies every field, including the nested
    /// upgrade settings. The command array is the exception: arrays are references, so copies share
    /// it. A default instance has false flags, null strings and array, and zero mode numbers.
    /// </summary>
    public struct console_ctl
    {
        public bool b_log; //log flags
        public String str_log_path; //log path
        public String[] str_cmd; // further command sting
        public int mode;
        public bool b_pause;
        public bool b_show;
        public upgrade_info upgrade;
        public int get_mode_num; //protocol cdc mode number
        public int set_mode_num; //protocol cdc mode number
    };

    /// <summary>
    /// Groups the firmware upgrade options. A default instance has false flags and null file names.
    /// </summary>
    public struct upgrade_info
    {
        public bool b_upgrade;
        public bool b_force;
        public bool b_check_fw;
        public string hex;
        public string tpl_file;
    }
}
