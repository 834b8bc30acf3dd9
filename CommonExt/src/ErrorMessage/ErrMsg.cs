using System.ComponentModel;

namespace ErrorMessage
{
    /// <summary>
    /// Error codes. Each Description text is meant for display, and some contain {0} placeholders
    /// that callers fill in.
    /// </summary>
    public class ErrMsg
    {
        /// <summary>
        /// HID DEVICE 列舉錯誤
        /// </summary>
        public enum HID_ErrCodes
        {
            /// <summary>
            /// 沒有設備
            /// </summary>
            [Description("沒有設備")]
            INVALID_VALUE = -1,
            /// <summary>
            /// 錯誤HID類型
            /// </summary>
            [Description("HID類型不正確")]
            Incorrect_HIDClass = -2,
            /// <summary>
            /// 設備不可用
            /// </summary>
            [Description("設備不可用")]
            Device_Unavailable = -3,
            /// <summary>
            /// ID型態不同
            /// </summary>
            [Description("CompatibleID型態不同")]
            CompatibleID_Type_Different = -4,
            /// <summary>
            /// 未知設備ID
            /// </summary>
            [Description("設備ID未知")]
            UnknowDeviceID = 0,
            /// <summary>
            /// 確認設備號碼
            /// </summary>
            [Description("設備裝置符合")]
            DeviceID_Match = 1,
            /// <summary>
            /// 沒有錯誤
            /// </summary>
            [Description("沒有錯誤")]
            NO_ERROR = 2,
            /// <summary>
            /// 找不到HID類別
            /// </summary>
            [Description("找不到HID類別")]
            NO_SetupDiClassGuidsFromName = -5,
            /// <summary>
            /// 取得設備清單失敗
            /// </summary>
            [Description("取得設備清單失敗")]
            SetupDiGetClassDevs_Error = -6,
            /// <summary>
            /// 沒有該設備
            /// </summary>
            [Description("沒有該設備")]
            NO_SetupDiEnumDeviceInfo = -7
        }

        /// <summary>
        /// Values are not in sequence: TimeOut is 8001, while the others run from 0 to 6.
        /// RetryOverSpec uses 0, so 0 does not mean success here.
        /// </summary>
        public enum SensorTest
        {
            /// <summary>
            /// 時間超過
            /// </summary>
            [Description("Over the test time!")]
            TimeOut = 8001,
            /// <summary>
            /// 太多重啟
            /// </summary>
            [Description("Test Fail - Retry over spec!")]
            RetryOverSpec = 0,
            /// <summary>
            /// {0}
            /// </summary>
            [Description("Retry {0} times.")]
            RetryTimes = 1,
            /// <summary>
            /// 用戶強制停止
            /// </summary>
            [Description("User Stop Test!")]
            UserStop = 2,
            /// <summary>
            /// 觸控手指多於一根 : 為{0}
            /// </summary>
            [Description("Finger counts over one! : {0}")]
            FingerNumber = 3,
            /// <summary>
            /// 報表格式長度不符合
            /// </summary>
            [Description("Report format not support!")]
            Report_Format_Not_Support = 4,
            /// <summary>
            /// 設備沒有正常列舉
            /// </summary>
            [Description("Device not found!!")]
            DeviceNotFound = 5,
            /// <summary>
            /// 設備模式不是AP 模式
            /// </summary>
            [Description("Device mode isn't AP Mode!!")]
            Device_Not_AP_Mode = 6
        }
    }

}
