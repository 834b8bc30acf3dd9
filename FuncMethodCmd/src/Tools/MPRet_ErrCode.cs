/*
 * Lists the result codes of the MP steps, each with a Description text ending in CR LF. PASS is 0,
 * and failures run from 0x8000 to 0x8007 in step order. That order goes from touch mode through
 * data, CRC and write to 6502 CRC, 6502 status and BL mode, and 0x8888 stands for any other
 * failure.
 */
using System.ComponentModel;

namespace FuncMethodCmd.Tools
{
    public enum MPRet_ErrCode : int
    {
        [Description(" PASS\r\n")]
        PASS                                = 0x0000,
        [Description("Setting touch mode failed\r\n")]
        MPRET_ERR_TOIUCHMODE                = 0x8000,
        [Description("Preparing data failed\r\n")]
        MPRET_ERR_PREPARE_DATA              = 0x8001,
        [Description("Getting data failed\r\n")]
        MPRET_ERR_GET_DATA                  = 0x8002,
        [Description("Comparing crc failed\r\n")]
        MPRET_ERR_CRC                       = 0x8003,
        [Description("Writing data failed\r\n")]
        MPRET_ERR_WRITE                     = 0x8004,
        [Description("Getting 6502 crc failed\r\n")]
        MPRET_ERR_GET_6502_CRC              = 0x8005,
        [Description("Getting 6502 status failed\r\n")]
        MPRET_ERR_GET_6502_STATUS           = 0x8006,
        [Description("Running BL mode failed\r\n")]
        MPRET_ERR_BL                        = 0x8007,
        [Description("Others failed\r\n")]
        MPRET_ERR_OTHERS_NG                 = 0X8888,
    }
}
