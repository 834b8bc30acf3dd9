/*
 * Gives four sections whose values run 0 to 3, one below each name's digit.
 */
namespace GlobeVariable
{
    /// <summary>
    /// 統計分析區段設定
    /// </summary>
    public enum StationItem
    {
        _1 = 0,
        _2 = 1,
        _3 = 2,
        _4 = 3
    }

}
