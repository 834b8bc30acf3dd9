/*
 * Groups two enums inside a base class so that HID_WinAPI, which derives from it, can use them
 * unqualified: Windows device-change event codes and three report identifiers.
 */
namespace CyveNex
{
    public class Declare_Variables
    {
        /// <summary>
        /// Values follow the Windows DBT_ device-change codes, and the int underlying type holds
        /// 0xFFFF without overflow.
        /// </summary>
        public enum DeviceEvent
        {
            DBT_CONFIGCHANGECANCELED  = 0x0019,
            DBT_CONFIGCHANGED  = 0x0018,
            DBT_CUSTOMEVENT  = 0x8006,
            DBT_DEVICE_ARRIVAL  = 0x8000,
            DBT_DEVICE_QUERY_REMOVE  = 0x8001,
            DBT_DEVICE_QUERY_REMOVE_FAILED  = 0x8002,
            DBT_DEVICE_REMOVE_PENDING  = 0x8003,
            DBT_DEVICE_REMOVE_COMPLETE  = 0x8004,
            DBT_DEVICE_TYPE_SPECIFIC  = 0x8005,
            DBT_DEVNODES_CHANGED  = 0x0007,
            DBT_QUERYCHANGECONFIG  = 0x0017,
            DBT_USERDEFINED  = 0xFFFF    
       
        }

        public enum USB_ReportID
        {

            HID_Default = 0x00,
            HID_SetOutputReport = 0x03,
            HID_SetFeature = 0x04
        }
    }
 }
