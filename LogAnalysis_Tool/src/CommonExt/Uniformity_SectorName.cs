/*
 * Lists seven uniformity sector names, implicitly numbered 0 to 6 in declaration order.
 */
namespace CommonExt
{
    public enum Uniformity_SectorName
    {
        Uniformity_RawData, 
        Uniformity_Win1, 
        Uniformity_Win2,
        Uniformity_KeyRawData, 
        Uniformity_TxDiff, 
        Uniformity_RxDiff,
        Uniformity_Golden
    };
}
