/*
 * Numbers nine spec names from 0 to 8; they carry no Description, so EnumTool lookups fall back to
 * member names.
 */
namespace GlobeVariable
{
    public enum Profile_SpecName
    {
        Uniformity_RawData = 0,
        Uniformity_Win1 = 1,
        Uniformity_Win2 = 2,
        Uniformity_TxDiff = 3,
        Uniformity_RxDiff = 4,
        Uniformity_Golden = 5,
        RX_Delta = 6,
        TX_Avg_Delta = 7,
        Uniformity_KeyRawData = 8
    }
}
