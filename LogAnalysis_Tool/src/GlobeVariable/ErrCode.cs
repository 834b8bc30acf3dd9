/*
 * Defines result codes for file and block handling, where 0 (_OK) means success and each other
 * value names a failure case.
 */
namespace GlobeVariable
{
    /// <summary>
    /// 錯誤碼
    /// </summary>
    public enum ErrCode
    {
        _OK                 = 0,
        FileNotFound        = 1,
        FileNotOpened       = 2,
        InvalidBlockArg     = 3,
        BlockInfoWrong      = 4,
        Histroy_BlockInfoWrong = 5,
        InvalidArg          = 6,
        TargetLoss          = 7,
        BlockBufNull        = 8
    }
}
