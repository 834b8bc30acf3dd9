/*
 * Holds compile-time version numbers; log_ver_0013 equals 13, without leading zeros.
 */
namespace GlobeVariable
{
    static class Constants
    {
        public const int profile_ver_1034 = 1034;
        public const int profile_ver_1037 = 1037;
        public const int log_ver_0013 = 13;
    }
}
