/*
 * Enumerates present devices through SetupAPI and copies their registry properties into
 * collections the caller supplies. Each enumerator first looks up the "HIDClass" name with
 * SetupDiClassGuidsFromName, calling it a second time when the first call fails but reports a
 * nonzero count. It then opens a device info set, walks it by index and destroys the set before
 * returning. EnumerateDevices_1 fills one dictionary for a single device. EnumerateDevices_2
 * appends the chosen properties of every device to per-property lists, and EnumerateDevices_3
 * walks the interfaces of a caller-given GUID, keying DevEmployee entries by the path from
 * GetDevicePath.
 */
using ErrorMessage;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using ThirdPartyTools;

namespace CyveNex
{
    /// <summary>
    /// Holds no state; each method opens and releases its own device info set, so the calls can be
    /// made in any order.
    /// </summary>
    public static class DeviceInfoClass
    {
        #region -- DeviceInfo Sample --
        /// <summary>
        /// 枚舉指定的設備訊息，獲得指定HID類別的所有屬性
        /// </summary>
        /// <param name="DeviceIndex"></param>
        /// <returns></returns>
        public static ErrMsg.HID_ErrCodes EnumerateDevices_1(int DeviceIndex, ref Dictionary<DefineFunc.enSPDRP, string> lst)
        {
            // One buffer is reused for every property read; a failed read replaces it with an
            // empty builder, so that property is stored as "".
            StringBuilder DevInstanceID = new StringBuilder();
            uint ClassNamesSize = 0;            //Setupapi cfgmgr32_dll
            Guid ClassGuid = Guid.Empty;
            string sHIDClass = "HIDClass";

            CommonExt.SP_DEVINFO_DATA DeviceInterfaceData = new CommonExt.SP_DEVINFO_DATA();

            // The first call passes a size of zero and gets back in ClassNamesSize how many GUIDs
            // match "HIDClass"; a count of zero means the class name is unknown.
            bool bStats = DefineFunc.SetupDiClassGuidsFromName(sHIDClass, ref ClassGuid, ClassNamesSize, out ClassNamesSize);
            if (ClassNamesSize == 0)
            {
                DevInstanceID = new StringBuilder("");
                return ErrMsg.HID_ErrCodes.NO_SetupDiClassGuidsFromName;
            }
            else
            {
                // A failed first call with a nonzero count is repeated with that count; a second
                // failure or a zero count ends the method before any device set is opened.
                if (!bStats)     //first get null value
                {
                    bStats = DefineFunc.SetupDiClassGuidsFromName(sHIDClass, ref ClassGuid, ClassNamesSize, out ClassNamesSize);
                    if (!bStats || ClassNamesSize == 0)
                    {
                        DevInstanceID = new StringBuilder("");
                        return ErrMsg.HID_ErrCodes.NO_SetupDiClassGuidsFromName;

                    }
                }
            }

            // DIGCF_PRESENT limits the set to devices that are currently present.
            IntPtr hInfoSet = DefineFunc.SetupDiGetClassDevs(ref ClassGuid, 0, IntPtr.Zero, DIGCF.DIGCF_PRESENT);
            // cbSize must equal the native SP_DEVINFO_DATA size, 32 bytes in a 64-bit process and
            // 28 in a 32-bit one, or SetupDiEnumDeviceInfo rejects the structure.
            DeviceInterfaceData.cbSize = IntPtr.Size == 8 ? 32 : 28;
            DeviceInterfaceData.DevInst = 0;
            DeviceInterfaceData.ClassGuid = Guid.Empty;
            DeviceInterfaceData.Reserved = IntPtr.Zero;

            if (hInfoSet == Static_HID.INVALID_HANDLE_VALUE)
            {
                DevInstanceID = new StringBuilder("");
                return ErrMsg.HID_ErrCodes.SetupDiGetClassDevs_Error;
            }

            // DeviceIndex is zero-based; an index past the last device fails here, and the set is
            // destroyed before the error code is returned.
            if (!DefineFunc.SetupDiEnumDeviceInfo(hInfoSet, DeviceIndex, DeviceInterfaceData))
            {
                Static_HID.SetupDiDestroyDeviceInfoList(hInfoSet);
                DevInstanceID = new StringBuilder("");
                return ErrMsg.HID_ErrCodes.NO_SetupDiEnumDeviceInfo;
            }

            #region -- enSPDRP -- 
            // Every enSPDRP value is queried in enum order; Dictionary.Add throws if lst already
            // holds one of these keys, so the caller must pass a dictionary without them.
            foreach (DefineFunc.enSPDRP i in EnumTool.EnumToList<DefineFunc.enSPDRP>())
            {
                // The capacity matches the 1000 passed as the buffer size to the property call.
                DevInstanceID.Capacity = (1000);
                if (!DefineFunc.SetupDiGetDeviceRegistryPropertyA(hInfoSet, DeviceInterfaceData, (uint)i, 0, DevInstanceID, 1000, IntPtr.Zero))
                {
                    DevInstanceID = new StringBuilder("");
                }
                lst.Add(i, DevInstanceID.ToString());
            }

            #endregion

            Static_HID.SetupDiDestroyDeviceInfoList(hInfoSet);
            return ErrMsg.HID_ErrCodes.NO_ERROR;
        }


        /// <summary>
        /// The keys of args choose which properties to read; each device appends one string to
        /// every list, so list entry n belongs to device n when the lists start out empty.
        /// </summary>
        public static ErrMsg.HID_ErrCodes EnumerateDevices_2(Dictionary<DefineFunc.enSPDRP, List<string>> args)
        {
            Guid ClassGuid = Guid.Empty;
            uint ClassNamesSize = 0;            //Setupapi cfgmgr32_dll
            string sHIDClass = "HIDClass";

            bool bStats = DefineFunc.SetupDiClassGuidsFromName(sHIDClass, ref ClassGuid, ClassNamesSize, out ClassNamesSize);
            if (ClassNamesSize == 0)
            {
                return ErrMsg.HID_ErrCodes.NO_SetupDiClassGuidsFromName;
            }
            else
            {
                if (!bStats)     //first get null value
                {
                    bStats = DefineFunc.SetupDiClassGuidsFromName(sHIDClass, ref ClassGuid, ClassNamesSize, out ClassNamesSize);
                    if (!bStats || ClassNamesSize == 0)
                    {
                        return ErrMsg.HID_ErrCodes.NO_SetupDiClassGuidsFromName;
                    }
                }
            }

            IntPtr hInfoSet = DefineFunc.SetupDiGetClassDevs(ref ClassGuid, 0, IntPtr.Zero, DIGCF.DIGCF_PRESENT);

            if (hInfoSet == Static_HID.INVALID_HANDLE_VALUE)
            {
                return ErrMsg.HID_ErrCodes.SetupDiGetClassDevs_Error;
            }

            CommonExt.SP_DEVINFO_DATA DevInterfaceData = new CommonExt.SP_DEVINFO_DATA();
            // Marshal.SizeOf takes the size from the managed struct layout instead of the fixed 32
            // or 28 bytes.
            DevInterfaceData.cbSize = Marshal.SizeOf(DevInterfaceData);
            DevInterfaceData.DevInst = 0;
            DevInterfaceData.ClassGuid = Guid.Empty;
            DevInterfaceData.Reserved = IntPtr.Zero;

            // Enumeration stops at the first index SetupDiEnumDeviceInfo fails on, which follows
            // the last device in the set.
            for (int devIndex = 0; DefineFunc.SetupDiEnumDeviceInfo(hInfoSet, devIndex, DevInterfaceData); devIndex++)
            {
                Console.WriteLine("dev:{0}", devIndex);
                #region -- enSPDRP -- 
                StringBuilder _tmp;
                foreach (KeyValuePair<DefineFunc.enSPDRP, List<string>> item in args)
                {
                    // A new builder per property keeps the previous device's value out of a failed
                    // read.
                    _tmp = new StringBuilder("");
                    _tmp.Capacity = 1000;
                    if (!DefineFunc.SetupDiGetDeviceRegistryPropertyA(hInfoSet, DevInterfaceData, (uint)item.Key, 0, _tmp, 1000, IntPtr.Zero))
                    {
                        _tmp = new StringBuilder("");

                    }
                    item.Value.Add(_tmp.ToString());
                }
                #endregion
            }
            Static_HID.SetupDiDestroyDeviceInfoList(hInfoSet);
            return ErrMsg.HID_ErrCodes.NO_ERROR;

        }
        #endregion


        /// <summary>
        /// The return value is whatever Marshal.GetLastWin32Error reports, on the success path as
        /// well as on the failure paths.
        /// </summary>
        public static DefineFunc.WinErrors EnumerateDevices_3(Guid giod, List<UInt16> Filter, ref Dictionary<string, DevEmployee> buff) {
            uint ClassNamesSize = 0;
            Guid ClassGuid = Guid.Empty;
            Guid[] ClassGuids = new Guid[1];
            string sHIDClass = "HIDClass";

            bool bStats = DefineFunc.SetupDiClassGuidsFromName(sHIDClass, ref ClassGuids[0], ClassNamesSize, out ClassNamesSize);
            if (ClassNamesSize == 0)
            {
                return (DefineFunc.WinErrors)Marshal.GetLastWin32Error();
            }
            else
            {
                if (!bStats)     //first get null value
                {
                    bStats = DefineFunc.SetupDiClassGuidsFromName(sHIDClass, ref ClassGuids[0], ClassNamesSize, out ClassNamesSize);
                    if (!bStats || ClassNamesSize == 0)
                    {
                        return (DefineFunc.WinErrors)Marshal.GetLastWin32Error();
                    }
                }
            }

            // DIGCF_DEVICEINTERFACE makes giod act as a device interface class GUID, and it is
            // giod that selects the set, not the GUID looked up from "HIDClass".
            IntPtr hInfoSet = DefineFunc.SetupDiGetClassDevs(ref giod, 0, IntPtr.Zero, DIGCF.DIGCF_PRESENT | DIGCF.DIGCF_DEVICEINTERFACE);
            if (hInfoSet == Static_HID.INVALID_HANDLE_VALUE)
            {
                return (DefineFunc.WinErrors)Marshal.GetLastWin32Error();
            }


            //enumerate device info 
            CommonExt.SP_DEVINFO_DATA DevInfoData = new CommonExt.SP_DEVINFO_DATA();
            DevInfoData.cbSize = Marshal.SizeOf(DevInfoData);
            DevInfoData.DevInst = 0;
            DevInfoData.ClassGuid = giod;
            DevInfoData.Reserved = IntPtr.Zero;
            StringBuilder _bDevInstanceID = new StringBuilder("");

            // The device index is also passed as the interface index with no device filter, so the
            // nth interface in the whole set is paired with the nth device.
            for (int iDevInfoEnum = 0; DefineFunc.SetupDiEnumDeviceInfo(hInfoSet, iDevInfoEnum, DevInfoData); iDevInfoEnum++)
            {
                Console.WriteLine("iDev = {0}", iDevInfoEnum);
                #region SetupDiEnumDeviceInterfaces
                DeviceInterfaceData oInterface = new DeviceInterfaceData();
                oInterface.Size = Marshal.SizeOf(oInterface);
                oInterface.InterfaceClassGuid = giod;

                if (DefineFunc.SetupDiEnumDeviceInterfaces(hInfoSet, 0, ref oInterface.InterfaceClassGuid, (uint)iDevInfoEnum, ref oInterface))
                {
                    // The same interface is requested a second time; the path is read only when
                    // this repeated call also succeeds.
                    if (!DefineFunc.SetupDiEnumDeviceInterfaces(hInfoSet, 0, ref oInterface.InterfaceClassGuid, (uint)iDevInfoEnum, ref oInterface))
                    {
                        Console.Write((DefineFunc.WinErrors)Marshal.GetLastWin32Error());
                        continue;
                    }
                    else {
                        // GetDevicePath returns null on failure; a new, empty DevEmployee is added
                        // only for a path not yet in buff, so entries from earlier calls are kept.
                        string _tpath = GetDevicePath(hInfoSet, ref oInterface);
                        if (!string.IsNullOrEmpty(_tpath))
                        {
                            if (!buff.ContainsKey(_tpath)) {
                                buff.Add(_tpath, new DevEmployee());
                            }
                            Console.WriteLine("{0}", _tpath);
                        }

                        // Entries are added in enum order, so the positions used below depend on
                        // where each member sits in enSPDRP.
                        List<KeyValuePair<DefineFunc.enSPDRP, string>> _lstEccelArg = new List<KeyValuePair<DefineFunc.enSPDRP, string>>();
                        #region  SPDRP
                        foreach (DefineFunc.enSPDRP i in EnumTool.EnumToList<DefineFunc.enSPDRP>())
                        {
                            _bDevInstanceID = new StringBuilder("");
                            _bDevInstanceID.Capacity = 1000;

                            if (!DefineFunc.SetupDiGetDeviceRegistryPropertyA(hInfoSet, DevInfoData
                                , (uint)i, 0, _bDevInstanceID, 1000, IntPtr.Zero))
                            {
                                _bDevInstanceID = new StringBuilder("");
                            }
                            _lstEccelArg.Add(new KeyValuePair<DefineFunc.enSPDRP, string>(i,_bDevInstanceID.ToString()));
                        }

                        // After the loop the buffer holds only the last property read.
                        Console.WriteLine("[EnumerateDevices] enSPDRP:{0}", _bDevInstanceID.ToString());
                        // Positions 0, 1, 9, 14, 13 and 35 are chosen by place in the enum list;
                        // an enum with fewer than 36 members throws ArgumentOutOfRangeException
                        // here.
                        Console.WriteLine("SPDRP_DEVICEDESC:{0}\nSPDRP_HARDWAREID:{1}\nSPDRP_DRIVER:{2}\nSPDRP_PHYSICAL_DEVICE_OBJECT_NAME:{3}\nSPDRP_LOCATION_INFORMATION{4}\nSPDRP_LOCATION_PATHS{5}\n"
                            , _lstEccelArg[0], _lstEccelArg[1], _lstEccelArg[9], _lstEccelArg[14], _lstEccelArg[13], _lstEccelArg[35]);
                        #endregion
                    }
                }
                #endregion

            }
            // The set is released only after every device has been visited.
            Static_HID.SetupDiDestroyDeviceInfoList(hInfoSet);
            return (DefineFunc.WinErrors)Marshal.GetLastWin32Error();
        }

        /// <summary>
        /// Get Window DevicePath
        /// </summary>
        /// <param name="hInfoSet"></param>
        /// <param name="oInterface"></param>
        /// <returns></returns>
        public static string GetDevicePath(IntPtr hInfoSet, ref DeviceInterfaceData oInterface)
        {
            //        //first get request size
            uint requiredLength = 0;
            // The first call passes no buffer and is expected to fail while writing the needed
            // byte count into requiredLength; if it succeeds instead, the method returns null.
            if (!DefineFunc.SetupDiGetDeviceInterfaceDetail(hInfoSet, ref oInterface, IntPtr.Zero, 0, ref requiredLength, IntPtr.Zero))
            {
                DeviceInterfaceDetailData oDetail = new DeviceInterfaceDetailData();
                // cbSize of SP_DEVICE_INTERFACE_DETAIL_DATA is 8 in a 64-bit process because of
                // alignment; in a 32-bit one it is 4 plus the char size, for example 6 for
                // Unicode.
                int _charsize = (IntPtr.Size == 8) ? 4 : Marshal.SystemDefaultCharSize;
                oDetail.Size = 4 + _charsize;
                // The second call fills oDetail using the size from the first call; if it fails,
                // the method falls through to null.
                if (DefineFunc.SetupDiGetDeviceInterfaceDetail(hInfoSet, ref oInterface, ref oDetail, requiredLength, ref requiredLength, IntPtr.Zero))
                {
                    return oDetail.DevicePath;
                }
            }
            return null;
        }


    }

    /// <summary>
    /// Holds one device's property map and path; EnumerateDevices_3 creates these empty, keyed by
    /// device path, and leaves both fields at their initial values.
    /// </summary>
    public class DevEmployee {
        public Dictionary<DefineFunc.enSPDRP, string> _SPDRP = new Dictionary<DefineFunc.enSPDRP, string>();
        public string DevicePath = "";
    }


}
