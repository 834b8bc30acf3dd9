/*
 * Shared constants: DataLen, CRC_L and CRC_H derive from TotalLen, giving 1000, 1000 and 1001 for
 * 1002.
 */
namespace FuncMethodCmd.Tools
{
    class Constants
    {
        public const int TotalLen = 1002;
        public const int DataLen = TotalLen - 2;
        public const int CRC_L = TotalLen - 2;
        public const int CRC_H = TotalLen - 1;
        public const byte _0xFF = 0xFF;
        public const byte Space = 0x20;
        public const byte Zero = 0x00;
        public const string MPResult_Ver = "1.0.0.0";
    }
}
