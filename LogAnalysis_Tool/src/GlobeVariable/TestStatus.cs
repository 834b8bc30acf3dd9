/*
 * Two-state result whose Description texts match the names, with OK as 0 and NG as 1.
 */
using System.ComponentModel;

namespace GlobeVariable
{
    /// <summary>
    /// DL&CB 最終測試結果
    /// </summary>
    public enum TestStatus
    {
        [Description("OK")]
        OK = 0,
        [Description("NG")]
        NG = 1
    };
}
