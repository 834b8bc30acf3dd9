/*
 * Numbers the scan modes from 0 to 6, and the three Short_Dump members take values 4 to 6.
 */
namespace GlobeVariable
{
    /// <summary>
    /// 테스트 Mode 상수
    /// </summary>
    public enum Enum_NoiseScanMode
    {
        Sine = 0,
        Mutual_SW_Cap = 1,
        Self_SW_Cap = 2,
        Pen = 3,

        Short_Dump = 4,
        Short_Dump1 = 5,
        Short_Dump2 = 6,
    }
}
