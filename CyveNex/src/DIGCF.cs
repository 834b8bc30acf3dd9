/*
 * Flag bits for SetupAPI device enumeration, combined with OR when requesting a device information
 * set.
 */
namespace CyveNex
{
    public enum DIGCF
    {
        DIGCF_DEFAULT = 0x00000001,  // only valid with DIGCF_DEVICEINTERFACE
        DIGCF_PRESENT = 0x00000002,
        DIGCF_ALLCLASSES = 0x00000004,
        DIGCF_PROFILE = 0x00000008,
        DIGCF_DEVICEINTERFACE = 0x00000010,
    }
}
