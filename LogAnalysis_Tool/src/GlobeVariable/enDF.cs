/*
 * Lists five data kinds numbered 0 to 4 with no Description attributes.
 */
namespace GlobeVariable
{
    public enum enDF
    {
        _Avg = 0,
        _Max = 1,
        _Min = 2,
        _P2P = 3,
        _RawD = 4,
    }
}
