/*
 * Defines three averaging modes whose values run from 0 to 2.
 */
namespace GlobeVariable
{
    public enum AvgType
    {
        ByNode = 0,
        ByBlock = 1,
        ByProfile = 2
    }
}
