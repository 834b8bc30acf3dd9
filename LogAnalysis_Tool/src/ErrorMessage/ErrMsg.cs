/*
 * Defines two error-code enums whose Description attributes hold the message text for each code,
 * so a code can be turned into its message by reading the attribute.
 */
namespace ErrorMessage
{
    public class ErrMsg
    {
        /// <summary>
        /// Failures are negative, 0 means the ID is unknown and 1 means a match, so any value below
        /// 0 is an error. The descriptions are in Chinese.
        /// </summary>
        public enum HID_ErrCodes
        {
            [System.ComponentModel.DescriptionAttribute("沒有設備")]
            INVALID_VALUE = -1,
            [System.ComponentModel.DescriptionAttribute("HID類型不正確")]
            Incorrect_HIDClass = -2,
            [System.ComponentModel.DescriptionAttribute("設備不可用")]
            Device_Unavailable = -3,
            [System.ComponentModel.DescriptionAttribute("CompatibleID型態不同")]
            CompatibleID_Type_Different = -4,
            [System.ComponentModel.DescriptionAttribute("設備ID未知")]
            UnknowDeviceID = 0,
            [System.ComponentModel.DescriptionAttribute("設備裝置符合")]
            DeviceID_Match = 1,
        };

        /// <summary>
        /// TimeOut is 0x1F41, or 8001, while the rest run from 0 to 6. RetryOverSpec is 0, so
        /// default(SensorTest), including an unassigned field, reads as that failure.
        /// </summary>
        public enum SensorTest
        {
            [System.ComponentModel.DescriptionAttribute("Over the test time!")]
            TimeOut = 0x1F41,
            [System.ComponentModel.DescriptionAttribute("Test Fail - Retry over spec!")]
            RetryOverSpec = 0x0000,
            /// <summary>
            /// Descriptions containing {0} are format templates, filled through string.Format with
            /// one argument.
            /// </summary>
            [System.ComponentModel.DescriptionAttribute("Retry {0} times.")]
            RetryTimes = 0x0001,
            [System.ComponentModel.DescriptionAttribute("User Stop Test!")]
            UserStop = 0x0002,
            [System.ComponentModel.DescriptionAttribute("Finger counts over one! : {0}")]
            FingerNumber = 0x0003,
            [System.ComponentModel.DescriptionAttribute("Report format not support!")]
            Report_Format_Not_Support = 0x0004,
            [System.ComponentModel.DescriptionAttribute("Device not found!!")]
            DeviceNotFound = 0x0005,
            [System.ComponentModel.DescriptionAttribute("Device mode isn't AP Mode!!")]
            Device_Not_AP_Mode = 0x0006
        };
    
    }
}
