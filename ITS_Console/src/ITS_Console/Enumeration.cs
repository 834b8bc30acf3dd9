/*
 * Defines the numeric result codes the console reports and a set of combinable tool kinds. Each
 * ErrorCodes member has a Description attribute from System.ComponentModel whose text already ends
 * in a CRLF line break, so it can be written as it is. The codes are grouped by their high hex
 * digit, so a failing area can be read from the code alone.
 */
using System;
using System.ComponentModel;

namespace ITS_Console
{
    /// <summary>
    /// Backed by uint. The high hex digit gives the group: 0x0 device and IC info, 0x1 commands,
    /// 0x2 tuning, 0x3 CDC, 0x4 noise frequency, 0x5 firmware upgrade, 0x6 Call_ITS, 0x7 sensor
    /// test, 0xF others.
    /// </summary>
    public enum ErrorCodes : uint
    {
        /// <summary>
        /// As the first member with no value given, ITS_OK is 0 and is the only zero code, so any
        /// non-zero value means failure.
        /// </summary>
        [Description("No Error\r\n")]
        ITS_OK,

        [Description("Initial the device failed\r\n")]
        ITS_ERR_INITAIL_DEVICE_NG = 0x1,

        [Description("Show IC information failed\r\n")]
        ITS_ERR_SHOW_IC_INFORMAITON_NG = 0x2,

        /// <summary>
        /// The command group starts at 0x10, leaving 0x03 to 0x0F unused.
        /// </summary>
        [Description("Command is empty\r\n")]
        ITS_ERR_CMD_EMPTY_NG = 0x10,

        [Description("Checking ic cmd failed\r\n")]
        ITS_ERR_CHECK_IC_NG = 0x11,

        [Description("Get protocol failed\r\n")]
        ITS_ERR_GET_PROTOCOL_NG = 0x12,

        [Description("Sending cmd failed\r\n")]
        ITS_ERR_SEND_CMD_NG = 0x13,
        
        /*===TUNING===*/
        [Description("Set the tuning mode number failed\r\n")]
        ITS_ERR_SET_TUNING_MODE_NUM_NG= 0x20,

        /// <summary>
        /// 0x21 is for running the mode change, while 0x20 is for the mode number being rejected
        /// first.
        /// </summary>
        [Description("Executing set the tuning mode failed\r\n")]
        ITS_ERR_SET_TUNING_MODE_NG = 0x21,

        [Description("Getting the tuning mode number failed\r\n")]
        ITS_ERR_GET_TUNING_MODE_NG =0x22,


        /*===CDC===*/
        [Description("Parseing the cdc cmd failed\r\n")]
        ITS_ERR_PARSE_CDC_CMD_NG = 0x30,

        [Description("Doing the cdc cmd failed\r\n")]
        ITS_ERR_DO_CDC_CMD_NG = 0x31,

        [Description("Parseing the cdc chart type failed\r\n")]
        ITS_ERR_PARSE_CDC_CHARTTYPE_NG = 0x32,

        [Description("Enable the touch mode failed\r\n")]
        ITS_ERR_ENALBE_TOUCH_MODE_NG = 0x33,

        [Description("Disable the touch mode failed\r\n")]
        ITS_ERR_DISALBE_TOUCH_MODE_NG = 0x34,


        /*===Noise Frequency===*/
        [Description("Frequency disable\r\n")]
        ITS_ERR_NOISE_FRQ_EN = 0x40,

        /// <summary>
        /// The noise frequency group runs from 0x40 to 0x49 and is the largest group.
        /// </summary>
        [Description("The noise frequency step is wrong\r\n")]
        ITS_ERR_NOISE_FRQ_STEP_NG = 0x41,

        [Description("The noise frequency numbers is wrong\r\n")]
        ITS_ERR_NOISE_FRQ_PARAMS_NUMBERS_NG = 0x42,

        [Description("The range of the sine parameters for the noise frequency is out of bounds\r\n")]
        ITS_ERR_NOISE_FRQ_SINE_PARAMS_NUMBERS_NG = 0x43,

        [Description("The range of the swcap parameters for the noise frequency is out of bounds\r\n")]
        ITS_ERR_NOISE_FRQ_SWCAP_PARAMS_NUMBERS_NG = 0x44,

        [Description("The range of noise frequency parameters is out of bounds\r\n")]
        ITS_ERR_NOISE_FRQ_SELF_PARAMS_NUMBERS_NG = 0x45,

        [Description("The noise frequency type is wrong\r\n")]
        ITS_ERR_NOISE_FRQ_TYPE_NG = 0x46,

        [Description("The noise frequency frame count is wrong\r\n")]
        ITS_ERR_NOISE_FRQ_FRAME_CNT_NG = 0x47,

        [Description("The noise frequency pen signal is wrong\r\n")]
        ITS_ERR_NOISE_FRQ_PEN_SIGNAL_NG = 0x48,

        [Description("The noise frequency pen type is empty\r\n")]
        ITS_ERR_NOISE_FRQ_PEN_TYPE_EMPTY = 0x49,

        /// <summary>
        /// Hex file failures use 0x51 and 0x52, next to this general upgrade failure.
        /// </summary>
        [Description("Upgrading fw failed\r\n")]
        ITS_ERR_UPGRADE_FW_NG = 0x50,


        [Description("Hex file not found\r\n")]
        ITS_ERR_FW_NOT_FOUND = 0x51,


        [Description("Hex file doesn't match IC\r\n")]
        ITS_ERR_FW_NOT_MATCHED = 0x52,


        [Description("Call_ITS failed\r\n")]
        ITS_ERR_CALL_ITS = 0x60,

        [Description("Sensor test failed\r\n")]
        ITS_ERR_SENSOR_TEST_FAIL = 0x70,

        [Description("Sensor test profile not found\r\n")]
        ITS_ERR_SENSOR_TEST_PROFILE_LOST = 0x71,

        /// <summary>
        /// 0xF0 sits above every group, as a catch-all.
        /// </summary>
        [Description("Others failed\r\n")]
        ITS_ERR_OTHERS_NG = 0xF0,
    }


    /// <summary>
    /// Flags enum. Each value is its own bit, so both tools together give CDC_Tool | NoiseFrq_Tool
    /// = 0x03.
    /// </summary>
    [FlagsAttribute()]
    public enum ToolType
    {
        /// <summary>
        /// Zero means no tool bit is set. It is the result of masking out both tools.
        /// </summary>
        None            = 0x00,
        CDC_Tool        = 0x01,
        NoiseFrq_Tool   = 0x02
    }

}
