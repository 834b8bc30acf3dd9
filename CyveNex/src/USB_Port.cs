/*
 * Maps USB devices whose vendor ID is in a filter to the chain of USB ports they hang from, using
 * WMI, hub IOCTLs, the SetupAPI and the configuration manager. FindDevLocationInfo is meant to run
 * first: it lists present device instance IDs with a port number parsed from each location string,
 * and that list is passed into SearchDevicePort. SearchDevicePort clears the shared static
 * m_DeviceBinding_List, takes each host controller found through WMI, opens its root hub and walks
 * hub ports recursively, building chains such as "3_2_4". For a connected non-hub device passing
 * the filter, the instance tree under its hub is walked with CM_Get_Child and CM_Get_Sibling, and
 * accepted nodes are stored as bindings in m_DeviceBinding_List.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Management;
using System.Runtime.InteropServices;
using ThirdPartyTools;

namespace CyveNex
{
    /// <summary>
    /// Every member is static, so the results of a search stay in the shared m_DeviceBinding_List
    /// until the next SearchDevicePort clears it.
    /// </summary>
    class USB_Port
    {
        /// <summary>
        /// Capacity in characters for the instance ID StringBuilder and in bytes for the unmanaged
        /// property buffer in FindDevLocationInfo; the property calls pass the literal 1000, so
        /// changing this alone leaves them out of step.
        /// </summary>
        public const int MAX_DEV_LEN = 1000;
        /// <summary>
        /// CreateFile's failure value, compared with each handle before any IOCTL is sent on it.
        /// </summary>
        internal static readonly IntPtr INVALID_HANDLE_VALUE = new System.IntPtr(-1);
        /// <summary>
        /// Appended in braces to a host controller's PNP ID to form the interface path that
        /// IOCTL_USB_GET opens.
        /// </summary>
        internal const String GUID_DEVINTERFACE_USB_HOST_CONTROLLER = "3ABF6F2D-71C4-462A-8A92-1E6861E6AF27";
        internal const uint OPEN_EXISTING = 3;
        /// <summary>
        /// Result of SearchDevicePort: one entry per accepted device with Device_ID, Port_Chain,
        /// Port_ID and the descendant IDs in lsDevice_Path. Within one search, entries are unique
        /// by Port_Chain and by Device_ID, because both are checked before each Add.
        /// </summary>
        public static List<CommonExt.Device_Port_Binding> m_DeviceBinding_List = new List<CommonExt.Device_Port_Binding>();
        /// <summary>
        /// Parses the hex digits that follow "vid_" in DeviceBinding_ListAdd.
        /// </summary>
        static ThirdPartyTools.DynamicTool MyTool = new ThirdPartyTools.DynamicTool();
        #region GetAllHostController
        /// <summary>
        /// Lists host controllers from the WMI Win32_USBController class with their PNP ID, name
        /// and HCD driver key name; returns null when WMI throws or finds none, so callers test for
        /// null rather than for an empty array.
        /// </summary>
        static CommonExt.HostControllerInfo[] AllHostControllers
        {
            get
            {
                CommonExt.HostControllerInfo tmpHCSI = default(CommonExt.HostControllerInfo);
                List<CommonExt.HostControllerInfo> lsAllHCSI = new List<CommonExt.HostControllerInfo>();
                ManagementObjectCollection usbControllers;

                //[WMI]
                try
                {
                    usbControllers = new ManagementObjectSearcher("SELECT * FROM Win32_USBController").Get();
                    if (usbControllers != null)
                    {
                        foreach (ManagementObject host in usbControllers)
                        {
                            // Fields are read with "as", so a missing or non-string property gives
                            // null instead of throwing.
                            tmpHCSI.PNPDeviceID = (host["PNPDeviceID"] as String);
                            tmpHCSI.Name = (host["Name"] as String);
                            // The driver key name is null when the interface cannot be opened or
                            // the IOCTL fails; the controller is still added.
                            tmpHCSI.HcdDriverKeyName = IOCTL_USB_GET(tmpHCSI.PNPDeviceID, DefineFunc.IOCTL_NUMBER.IOCTL_GET_HCD_DRIVERKEY_NAME);
                            lsAllHCSI.Add(tmpHCSI);
                        }
                    }
                }
                catch
                {
                    // Any exception, even after some controllers were read, discards the partial
                    // list.
                    return null;
                }

                return lsAllHCSI.Count == 0 ? null : lsAllHCSI.ToArray();
            }
        }
        #endregion

        #region IOCTL_USB_GET
        /// <summary>
        /// Opens a host controller by its device interface path and sends one buffered IOCTL whose
        /// output lands in a fixed-size USB_HCD_DRIVERKEY_NAME, returning its Name or null. The
        /// same struct serves both the HCD driver key request and the request SearchDevicePort uses
        /// to obtain the root hub path.
        /// </summary>
        static String IOCTL_USB_GET(String PNPDeviceID, DefineFunc.IOCTL_NUMBER _IOCTL_NUMBER)
        {
            if (String.IsNullOrEmpty(PNPDeviceID))
                return null;

            // Example: the PNP ID "PCI\VEN_X\3&AB" becomes "\\.\PCI#VEN_X#3&AB#{" followed by the
            // interface GUID and "}", the symbolic link form of the controller's interface.
            IntPtr Device_GetDevPath = Static_HID.CreateFile(@"\\.\" + PNPDeviceID.Replace('\\', '#') + String.Format(@"#{{{0}}}", GUID_DEVINTERFACE_USB_HOST_CONTROLLER), enFILE.FILE_FLAG_OVERLAPPED, enFILE.FILE_SHARE_WRITE, IntPtr.Zero, enFILE.OPEN_EXISTING, enFILE.FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            if (Device_GetDevPath == INVALID_HANDLE_VALUE)
                return null;

            int outsize;
            CommonExt.USB_HCD_DRIVERKEY_NAME HCD_DRIVERKEY_NAME;
            HCD_DRIVERKEY_NAME = default(CommonExt.USB_HCD_DRIVERKEY_NAME);
            Boolean bSuccess = DefineFunc.DeviceIoControl(Device_GetDevPath, (Int32)_IOCTL_NUMBER, IntPtr.Zero, 0, ref HCD_DRIVERKEY_NAME, Marshal.SizeOf(HCD_DRIVERKEY_NAME), out outsize, IntPtr.Zero);
            // The handle is closed before the result is checked, so it is released on success and
            // on failure alike.
            DefineFunc.CloseHandle(Device_GetDevPath);
            if (bSuccess == false)
                return null;

            return HCD_DRIVERKEY_NAME.Name;
        }
        #endregion

        #region SearchDevicePort
        /// <summary>
        /// 搜索必要的DevicePort
        /// </summary>
        /// <param name="LocationInfo">透過 WMI 管理工具硬體設備標識符和端口號碼的綁定列表</param>
        /// <param name="VID_Filter">必須尋找的HID裝置的VID過濾器</param>
        public static void SearchDevicePort(List<DevLocationInfo> LocationInfo, ushort[] VID_Filter, CommonExt.StaticVar._AssignedPortInfo AssignedPort)
        {
            // Clearing first means the list reflects only this search; bindings from an earlier
            // call are dropped.
            m_DeviceBinding_List.Clear();
            // A null array, from a WMI failure or no controllers, leaves the list empty.
            CommonExt.HostControllerInfo[] arHostControllers = AllHostControllers;
            //Getting USB Host Controller. (1 single HOST Controller <==> 1 single "Root Hub" <==> n single Nodes which are connected to this HC!)
            if (arHostControllers != null)
            {
                foreach (CommonExt.HostControllerInfo hostController in arHostControllers)
                {
                    //Retrieve the RootHub NodeInformation
                    String Root_DevicePath = IOCTL_USB_GET(hostController.PNPDeviceID, DefineFunc.IOCTL_NUMBER.IOCTL_USB_GET_NODE_INFORMATION);
                    // A controller whose root hub path cannot be read is skipped; the remaining
                    // controllers are still searched.
                    if (String.IsNullOrEmpty(Root_DevicePath))
                        continue;
                    // The driver key has the form "{class-guid}\0003"; element 1 parsed as an int
                    // drops the leading zeros, so "3" starts every port chain under this
                    // controller.
                    String strRootNum = hostController.HcdDriverKeyName.Split('\\')[1];
                    GetRootHubNodes(LocationInfo, Root_DevicePath, int.Parse(strRootNum).ToString(), VID_Filter, AssignedPort);
                }
            }
        }

        /// <summary>
        /// 取得 RootHub 節點
        /// </summary>
        /// <param name="strRoot_DevicePath">RootHub 節點路徑</param>
        /// <param name="strRootPortChain">Pre-set RootHub Port Num</param>
        /// <param name="VID_Filter">VID_Filter</param>
        static void GetRootHubNodes(List<DevLocationInfo> LocationInfo, String strRoot_DevicePath, String strRootPortChain, ushort[] VID_Filter, CommonExt.StaticVar._AssignedPortInfo AssignedPort)
        {
            // GetUsbNodeInformation returns at most one entry, so this loop runs once or not at
            // all.
            CommonExt.UsbNodeInformation[] usbNodeInformation = GetUsbNodeInformation(strRoot_DevicePath);
            if (usbNodeInformation == null)
                return;

            foreach (CommonExt.UsbNodeInformation nodeInformation in usbNodeInformation)
            {
                // Only hub nodes are expanded; the hub's port count decides how many ports
                // GetPortNodes queries.
                if ((nodeInformation.NodeType == CommonExt.USB_HUB_NODE.UsbHub))
                {
                    GetPortNodes(LocationInfo, strRoot_DevicePath, nodeInformation.NumberOfPorts, strRootPortChain, VID_Filter, AssignedPort);
                }
            }
        }

        /// <summary>
        /// 取得 RootHub 節點 底下的所有端口
        /// </summary>
        /// <param name="UpLayer_DevPath">RootHub 路徑 OR HUB 路徑</param>
        /// <param name="_NumberOfPorts">HUB 端口數量</param>
        /// <param name="strUpLayerPortChain">Pre-set UpLayer Port Num</param>
        /// <param name="VID_Filter">Filter of VendorId</param>
        static void GetPortNodes(List<DevLocationInfo> LocationInfo, String UpLayer_DevPath, int _NumberOfPorts, String strUpLayerPortChain, ushort[] VID_Filter, CommonExt.StaticVar._AssignedPortInfo AssignedPort)
        {
            // Null when the hub cannot be opened or every port query failed; ports whose query
            // failed are simply absent from the array.
            CommonExt.UsbNodeConnectionInformation[] usbNodeConnectionInformation = GetUsbNodeConnectionInformation(UpLayer_DevPath, _NumberOfPorts);
            if (usbNodeConnectionInformation == null)
                return;

            foreach (CommonExt.UsbNodeConnectionInformation nodeConnectionInformation in usbNodeConnectionInformation)
            {
                // Ports with nothing attached, or in any other status, extend no chain and are not
                // visited.
                if (nodeConnectionInformation.ConnectionStatus == CommonExt.USB_CONNECTION_STATUS.DeviceConnected)
                {
                    // ConnectionIndex is the 1-based port number: chain "3" and port 2 give "3_2",
                    // and a device on port 4 of a hub there gets "3_2_4".
                    String strPortChain = strUpLayerPortChain + '_' + nodeConnectionInformation.ConnectionIndex;

                    if (nodeConnectionInformation.DeviceIsHub)  //If the Node is an USB-Hub
                    {
                        // The external hub is reached through its device name returned by the
                        // parent hub, and its ports are walked recursively with the extended
                        // chain.
                        String Next_HubPath = GetExternalHubPath(nodeConnectionInformation.DevicePath, (int)nodeConnectionInformation.ConnectionIndex);
                        // A hub whose name cannot be read yields null here, and its whole subtree
                        // is skipped without error.
                        CommonExt.UsbNodeInformation[] nodeInformations = GetUsbNodeInformation(Next_HubPath);
                        if (nodeInformations != null)
                        {
                            foreach (CommonExt.UsbNodeInformation nodeInformation in nodeInformations)
                            {
                                if ((nodeInformation.NodeType == CommonExt.USB_HUB_NODE.UsbHub))
                                {
                                    // Recursion depth follows hub nesting; the extended chain is
                                    // passed down so devices behind this hub get longer chains.
                                    GetPortNodes(LocationInfo, Next_HubPath, nodeInformation.NumberOfPorts, strPortChain, VID_Filter, AssignedPort);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Contains is the LINQ extension over the ushort array, so VID_Filter must
                        // not be null.
                        Boolean is_VidPasssed = VID_Filter.Contains(nodeConnectionInformation.DeviceDescriptor.idVendor);
                        // When an assigned chain is set, the device must also sit exactly on that
                        // chain; "3_2" does not match "3_2_4".
                        if (!String.IsNullOrEmpty(AssignedPort.AssignedPort_Chain))
                            is_VidPasssed &= strPortChain == AssignedPort.AssignedPort_Chain;

                        if (is_VidPasssed)
                        {
                            // DevicePath is the parent hub's path stored by
                            // GetUsbNodeConnectionInformation, so this turns the hub's interface
                            // path into its instance ID: "USB#ROOT_HUB30#4&AB&0#{...}" becomes
                            // "USB\ROOT_HUB30\4&AB&0". The instance walk therefore starts at the
                            // hub, not at the device.
                            String tempStr = (String)nodeConnectionInformation.DevicePath.Split('{')[0];
                            if (tempStr.EndsWith("#"))
                                tempStr = tempStr.Substring(0, tempStr.Length - 1);
                            tempStr = tempStr.Replace('#', '\\');
                            GetPnpDeviceID_Controller(LocationInfo, tempStr, strPortChain, VID_Filter, AssignedPort);
                        }
                    }
                }
            }
        }
        #endregion

        #region GetUsbNodeConnectionInformation
        /// <summary>
        /// Queries ports 1 through NumberOfPorts of one hub with the extended connection IOCTL and
        /// copies each success into a managed UsbNodeConnectionInformation. Returns null for an
        /// empty path, a hub that cannot be opened, zero ports or when no query succeeds.
        /// </summary>
        static CommonExt.UsbNodeConnectionInformation[] GetUsbNodeConnectionInformation(String DevicePath, int NumberOfPorts)
        {
            CommonExt.USB_NODE_CONNECTION_INFORMATION_EX usbNodeConnectionInformation;
            if (String.IsNullOrEmpty(DevicePath))
                return null;

            IntPtr Device_GetNodeCon = Static_HID.CreateFile(@"\\.\" + DevicePath, enFILE.FILE_FLAG_OVERLAPPED, enFILE.FILE_SHARE_WRITE, IntPtr.Zero, enFILE.OPEN_EXISTING, enFILE.FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            if (Device_GetNodeCon == INVALID_HANDLE_VALUE)
                return null;

            List<CommonExt.UsbNodeConnectionInformation> lsConnectInfo = new List<CommonExt.UsbNodeConnectionInformation>(); ;
            // One struct is both the input and the output buffer; ConnectionIndex is set before
            // each call because it selects the port being queried.
            usbNodeConnectionInformation = default(CommonExt.USB_NODE_CONNECTION_INFORMATION_EX);
            for (int i = 1; i <= NumberOfPorts; i++)
            {
                usbNodeConnectionInformation.ConnectionIndex = i;
                int outsize;
                Boolean bSuccess = DefineFunc.DeviceIoControl(Device_GetNodeCon, (Int32)DefineFunc.IOCTL_NUMBER.IOCTL_USB_GET_NODE_CONNECTION_INFORMATION_EX, ref usbNodeConnectionInformation, Marshal.SizeOf(usbNodeConnectionInformation), ref usbNodeConnectionInformation, Marshal.SizeOf(usbNodeConnectionInformation), out outsize, IntPtr.Zero);
                if (bSuccess)
                {
                    CommonExt.UsbNodeConnectionInformation tmpNodeConInfo = default(CommonExt.UsbNodeConnectionInformation);
                    tmpNodeConInfo.ConnectionIndex = usbNodeConnectionInformation.ConnectionIndex;
                    tmpNodeConInfo.ConnectionStatus = usbNodeConnectionInformation.ConnectionStatus;
                    tmpNodeConInfo.DeviceAddress = usbNodeConnectionInformation.DeviceAddress;
                    // The hub's own path, not the device's, is recorded; GetPortNodes relies on
                    // this to reopen the hub and to derive the hub's instance ID.
                    tmpNodeConInfo.DevicePath = DevicePath;
                    tmpNodeConInfo.CurrentConfigurationValue = usbNodeConnectionInformation.CurrentConfigurationValue;
                    // Convert.ToBoolean maps any nonzero value to true.
                    tmpNodeConInfo.DeviceIsHub = Convert.ToBoolean(usbNodeConnectionInformation.DeviceIsHub);
                    tmpNodeConInfo.NumberOfOpenPipes = usbNodeConnectionInformation.NumberOfOpenPipes;
                    tmpNodeConInfo.PipeList = usbNodeConnectionInformation.PipeList;
                    tmpNodeConInfo.Speed = usbNodeConnectionInformation.Speed;
                    // Descriptor fields are copied only for connected ports; other entries keep
                    // default descriptor values.
                    if (usbNodeConnectionInformation.ConnectionStatus == CommonExt.USB_CONNECTION_STATUS.DeviceConnected)
                    {
                        tmpNodeConInfo.DeviceDescriptor.idVendor = usbNodeConnectionInformation.DeviceDescriptor.idVendor;
                        tmpNodeConInfo.DeviceDescriptor.idProduct = usbNodeConnectionInformation.DeviceDescriptor.idProduct;
                        // iSerialNumber and iProduct are USB string-descriptor indexes, so these
                        // hold the index in hex text (index 3 becomes "3"), not the serial or
                        // product string.
                        tmpNodeConInfo.DeviceDescriptor.SerialNumber = usbNodeConnectionInformation.DeviceDescriptor.iSerialNumber.ToString("X");
                        tmpNodeConInfo.DeviceDescriptor.Product = usbNodeConnectionInformation.DeviceDescriptor.iProduct.ToString("X");
                    }
                    // Every successful query is added, connected or not; GetPortNodes filters by
                    // connection status.
                    lsConnectInfo.Add(tmpNodeConInfo);
                }
            }
            DefineFunc.CloseHandle(Device_GetNodeCon);
            return lsConnectInfo.Count == 0 ? null : lsConnectInfo.ToArray();
        }
        #endregion

        #region GetUsbNodeInformation
        /// <summary>
        /// Sends IOCTL_USB_GET_NODE_INFORMATION to a hub path and returns a one-element array: a
        /// hub gives its port count from bNumberOfPorts, anything else its interface count. Returns
        /// null for an empty path, a device that cannot be opened or a failed IOCTL.
        /// </summary>
        static CommonExt.UsbNodeInformation[] GetUsbNodeInformation(String DevicePath)
        {
            CommonExt.USB_NODE_INFORMATION nodeInformation;

            if (String.IsNullOrEmpty(DevicePath))
                return null;

            IntPtr Device_GetNodeInfo = Static_HID.CreateFile(@"\\.\" + DevicePath, enFILE.FILE_FLAG_OVERLAPPED, enFILE.FILE_SHARE_WRITE, IntPtr.Zero, enFILE.OPEN_EXISTING, enFILE.FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            if (Device_GetNodeInfo == INVALID_HANDLE_VALUE)
                return null;

            int outsize;
            nodeInformation = default(CommonExt.USB_NODE_INFORMATION);
            Boolean bSuccess = DefineFunc.DeviceIoControl(Device_GetNodeInfo, (Int32)DefineFunc.IOCTL_NUMBER.IOCTL_USB_GET_NODE_INFORMATION, ref nodeInformation, Marshal.SizeOf(nodeInformation), ref nodeInformation, Marshal.SizeOf(nodeInformation), out outsize, IntPtr.Zero);
            // Closed before the result check, so the handle is released on both paths.
            DefineFunc.CloseHandle(Device_GetNodeInfo);
            if (bSuccess == false)
                return null;

            CommonExt.UsbNodeInformation UsbNode = new CommonExt.UsbNodeInformation();

            if (nodeInformation.NodeType == CommonExt.USB_HUB_NODE.UsbHub)
            {
                UsbNode.NumberOfPorts = (int)nodeInformation.NodeUnion.HubInformation.HubDescriptor.bNumberOfPorts;
            }
            else
            {
                UsbNode.NumberOfInterfaces = nodeInformation.NodeUnion.MiParentInformation.NumberOfInterfaces;
            }
            return new CommonExt.UsbNodeInformation[] { UsbNode };
        }
        #endregion

        #region GetPnpDeviceID_Controller
        /// <summary>
        /// Locates the instance tree under strUpLayer_DeviceID, then hands its first child and each
        /// following sibling to GetPnpDevice_ChildSibling. Returns 0 when the node has no child,
        /// otherwise the size of the whole shared list, which may include bindings from earlier
        /// calls in the same search.
        /// </summary>
        static int GetPnpDeviceID_Controller(List<DevLocationInfo> LocationInfo, String strUpLayer_DeviceID, String strPortChain, ushort[] VID_Filter, CommonExt.StaticVar._AssignedPortInfo AssignedPort)
        {
            int deviceBindingCount = 0;
            String _DeviceID = "";
            //[DeviceID] Get USB_Controller Device
            if (!TryGetDriverId(strUpLayer_DeviceID, 0, DefineFunc.PORT_Hierarchical.Child, out _DeviceID))
                return deviceBindingCount;

            String tmpDeviceID = _DeviceID;
            GetPnpDevice_ChildSibling(LocationInfo, _DeviceID, strPortChain, VID_Filter, AssignedPort);
            // TryGetDriverId returns false after the last sibling, ending the walk; tmpDeviceID
            // keeps the position because the out argument is reset to "" on failure.
            while (TryGetDriverId(tmpDeviceID, 0, DefineFunc.PORT_Hierarchical.Sibling, out _DeviceID))
            {
                tmpDeviceID = _DeviceID;
                GetPnpDevice_ChildSibling(LocationInfo, _DeviceID, strPortChain, VID_Filter, AssignedPort);
            }
            
            deviceBindingCount = m_DeviceBinding_List.Count;

            return deviceBindingCount;
        }

        /// <summary>
        /// Get the Child & Sibling
        /// </summary>
        /// <param name="_DeviceID">HID device's DeviceID</param>
        static void GetPnpDevice_ChildSibling(List<DevLocationInfo> LocationInfo, String _DeviceID, String strPortChain, ushort[] VID_Filter, CommonExt.StaticVar._AssignedPortInfo AssignedPort)
        {
            // lsDevice_Path is created per candidate so each binding owns its own list.
            CommonExt.Device_Port_Binding HIDDevice_Port;
            HIDDevice_Port = default(CommonExt.Device_Port_Binding);
            HIDDevice_Port.Device_ID = _DeviceID;
            HIDDevice_Port.lsDevice_Path = new List<string>();

            //-------- 取得PortChain
            foreach (DevLocationInfo tempInfo in LocationInfo)
            {
                // A device listed in LocationInfo gets its chain from the parent chain with the
                // last element replaced by its own PortID: chain "3_2_4" and PortID "1" give
                // "3_2_1". If the ID occurs more than once, the last match wins.
                if (tempInfo.PNPDeviceID == HIDDevice_Port.Device_ID)
                {
                    string[] temp_BusPortNum = strPortChain.Split('_');
                    string Dev_num = "";
                    for (int i = 0; i < temp_BusPortNum.Length; i++)
                    {
                        if (i == temp_BusPortNum.Length - 1)
                        {//最後一個
                            Dev_num += tempInfo.PortID;
                        }
                        else
                        {
                            Dev_num += String.Format("{0}_", temp_BusPortNum[i]);
                        }
                    }
                    HIDDevice_Port.Port_Chain = Dev_num;
                }
            }
            //--------

            String hidDeviceID = _DeviceID;
            String DeviceID_CheckNext = "";

            // Devices not found in LocationInfo get no chain and are dropped here.
            if (String.IsNullOrEmpty(HIDDevice_Port.Port_Chain))
                return;

            // An existing entry with exactly the same chain blocks the new device.
            if (m_DeviceBinding_List.FindIndex(x => x.Port_Chain == HIDDevice_Port.Port_Chain) != -1)
                return;

            // Collects descendants into lsDevice_Path: the first child, then each of its siblings,
            // each followed by that sibling's chain of first children and the siblings of the
            // deepest one found.
            if (TryGetDriverId(hidDeviceID, 0, DefineFunc.PORT_Hierarchical.Child, out _DeviceID))
            {
                HIDDevice_Port.lsDevice_Path.Add(_DeviceID);
                hidDeviceID = _DeviceID;
                String tmp_DriverID = _DeviceID;
                // The out argument also serves as the cursor; when TryGetDriverId fails it becomes
                // "" and the loop ends.
                while (TryGetDriverId(tmp_DriverID, 0, DefineFunc.PORT_Hierarchical.Sibling, out tmp_DriverID))
                {
                    HIDDevice_Port.lsDevice_Path.Add(tmp_DriverID);

                    if (TryGetDriverId(tmp_DriverID, 0, DefineFunc.PORT_Hierarchical.Child, out _DeviceID))
                    {
                        HIDDevice_Port.lsDevice_Path.Add(_DeviceID);
                        DeviceID_CheckNext = _DeviceID;
                        while (TryGetDriverId(_DeviceID, 0, DefineFunc.PORT_Hierarchical.Child, out _DeviceID))
                        {
                            DeviceID_CheckNext = _DeviceID;
                            HIDDevice_Port.lsDevice_Path.Add(_DeviceID);
                        }
                        // After descending as far as first children go, the siblings of the
                        // deepest node are appended.
                        while (TryGetDriverId(DeviceID_CheckNext, 0, DefineFunc.PORT_Hierarchical.Sibling, out DeviceID_CheckNext))
                        {
                            HIDDevice_Port.lsDevice_Path.Add(DeviceID_CheckNext);
                        }
                    }
                }
                // The first child's own descendants are walked the same way, after all its
                // siblings have been handled.
                if (TryGetDriverId(hidDeviceID, 0, DefineFunc.PORT_Hierarchical.Child, out _DeviceID))
                {
                    HIDDevice_Port.lsDevice_Path.Add(_DeviceID);
                    DeviceID_CheckNext = _DeviceID;
                    while (TryGetDriverId(_DeviceID, 0, DefineFunc.PORT_Hierarchical.Child, out _DeviceID))
                    {
                        DeviceID_CheckNext = _DeviceID;
                        HIDDevice_Port.lsDevice_Path.Add(_DeviceID);
                    }
                    while (TryGetDriverId(DeviceID_CheckNext, 0, DefineFunc.PORT_Hierarchical.Sibling, out DeviceID_CheckNext))
                    {
                        HIDDevice_Port.lsDevice_Path.Add(DeviceID_CheckNext);
                    }
                }
            }
            //If can't find ex: "VID_0000&PID_0000&InterNum_00" delete them
            DeviceBinding_ListAdd(HIDDevice_Port, VID_Filter, AssignedPort);
        }

        //If can't find ex: "VID_0000&PID_0000&InterNum_00" delete them
        static void DeviceBinding_ListAdd(CommonExt.Device_Port_Binding HIDDevice_Port, ushort[] VID_Filter, CommonExt.StaticVar._AssignedPortInfo AssignedPort)
        {
            String validHIDStringFilter = @"vid_\w{4}";
            // Backslashes become '#' and case is lowered so the regex's lowercase "vid_" also
            // matches IDs written "VID_".
            String DevPath = HIDDevice_Port.Device_ID.Replace("\\", "#").ToLower();

            if (!String.IsNullOrEmpty(HIDDevice_Port.Device_ID))
            {
                string[] temp_BusPortNum = HIDDevice_Port.Device_ID.Split('\\');
                int leng = temp_BusPortNum.Length;
                // Port_ID is the last backslash-separated part of the ID:
                // "USB\VID_1234&PID_5678\6&ABC&0&1" gives "6&ABC&0&1".
                HIDDevice_Port.Port_ID = String.Format("{0}", temp_BusPortNum[leng - 1]);
            }

            // Only the first occurrence of the pattern in the ID is used.
            Match validHIDMatches = Regex.Match(DevPath, validHIDStringFilter);
            if (validHIDMatches.Success)
            {
                String touchpanelVidStr = "";
                // For "vid_1234" the text "1234" goes to HexStringToInt with a 16-bit type; the
                // result is cast to ushort and compared with the filter entries.
                int touchpanelVIDAsInt = MyTool.HexStringToInt(validHIDMatches.ToString().Replace("vid_", ""), ThirdPartyTools.HEX_TYPE.__16_BIT, out touchpanelVidStr);
                bool is_VidPassed = VID_Filter.Contains((ushort)touchpanelVIDAsInt);
                // FindIndex returns -1 when absent, so a negative result means the device ID is
                // not yet bound.
                is_VidPassed &= m_DeviceBinding_List.FindIndex(x => x.Device_ID == HIDDevice_Port.Device_ID) < 0;

                if (!String.IsNullOrEmpty(AssignedPort.AssignedPort_Chain))
                    is_VidPassed &= AssignedPort.AssignedPort_Chain == HIDDevice_Port.Port_Chain;
                if (is_VidPassed)
                    m_DeviceBinding_List.Add(HIDDevice_Port);
            }
        }
        #endregion

        #region GetExternalHubPath
        /// <summary>
        /// Asks a hub, through IOCTL_USB_GET_NODE_CONNECTION_NAME, for the name of the hub attached
        /// to one of its ports; returns null for an empty path, a hub that cannot be opened or a
        /// failed call.
        /// </summary>
        static String GetExternalHubPath(String ParentDevicePath, int ConnectionIndex)
        {
            if (String.IsNullOrEmpty(ParentDevicePath))
                return null;

            IntPtr Device_GetExtHubPath = Static_HID.CreateFile(@"\\.\" + ParentDevicePath, enFILE.FILE_FLAG_OVERLAPPED, enFILE.FILE_SHARE_WRITE, IntPtr.Zero, enFILE.OPEN_EXISTING, enFILE.FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            if (Device_GetExtHubPath == INVALID_HANDLE_VALUE)
                return null;

            // ConnectionIndex is both the input port number and part of the returned data, so it
            // must be set before the call. USB_NODE_CONNECTION_NAME has the same layout as this
            // struct, whose DriverKeyName field receives the name.
            CommonExt.USB_NODE_CONNECTION_DRIVERKEY_NAME driverKeyName = new CommonExt.USB_NODE_CONNECTION_DRIVERKEY_NAME();
            driverKeyName.ConnectionIndex = ConnectionIndex;

            int nBytesReturned;
            Boolean bSuccess = DefineFunc.DeviceIoControl(Device_GetExtHubPath, (Int32)DefineFunc.IOCTL_NUMBER.IOCTL_USB_GET_NODE_CONNECTION_NAME, ref driverKeyName, Marshal.SizeOf(driverKeyName), ref driverKeyName, Marshal.SizeOf(driverKeyName), out nBytesReturned, IntPtr.Zero);
            // Closed before the result is inspected, so the handle is released either way.
            DefineFunc.CloseHandle(Device_GetExtHubPath);

            // The name of the hub on that port is its device path, opened under "\\.\".
            return bSuccess == true ? driverKeyName.DriverKeyName : null;
        }
        #endregion

        #region TryGetDriverId
        /// <summary>
        /// Finds the device node for an instance ID with CM_Locate_DevNodeA, moves to its first
        /// child or its next sibling, and reads that node's instance ID into strDeviceID. Each CM
        /// call must return 0, the success code; any other result gives false with strDeviceID left
        /// "". Exceptions from the calls are rethrown as a plain Exception whose message starts
        /// with "CM Error:".
        /// </summary>
        static bool TryGetDriverId(String driver, int curInst, DefineFunc.PORT_Hierarchical Hierarchical, out string strDeviceID)
        {
            strDeviceID = "";
            try
            {
                int hParent = 0;
                int b1 = 0;
                // curInst receives the located node handle; 0 is passed in the flags position of
                // each CM call.
                if (DefineFunc.CM_Locate_DevNodeA(ref curInst, driver, hParent) != b1) return false;

                uint pGrandsonDevInst;
                if (Hierarchical == DefineFunc.PORT_Hierarchical.Sibling)
                {
                    if (DefineFunc.CM_Get_Sibling(out pGrandsonDevInst, (uint)curInst, hParent) != b1) return false;
                }
                else
                {
                    if (DefineFunc.CM_Get_Child(out pGrandsonDevInst, (uint)curInst, hParent) != b1) return false;
                }

                Int32 cchBufferLen = 0;
                // The size query comes first so the buffer matches the ID length in characters.
                if (DefineFunc.CM_Get_Device_ID_Size(out cchBufferLen, pGrandsonDevInst, hParent) != b1) return false;

                char[] tempDeviceID = new char[cchBufferLen];
                if (DefineFunc.CM_Get_Device_ID(pGrandsonDevInst, tempDeviceID, cchBufferLen, 0) != b1) return false;

                // The string is built from the whole char array of the reported length.
                strDeviceID = new String(tempDeviceID);

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("CM Error:" + ex);
            }
        }
        #endregion

        #region FindDevLocationInfo
        /// <summary>
        /// Enumerates present devices of all setup classes and returns, for each whose location
        /// property can be read, its instance ID and a port number parsed from that string. A
        /// failed set handle yields an empty list, not null.
        /// </summary>
        public static List<DevLocationInfo> FindDevLocationInfo()
        {
            List<DevLocationInfo> LocationInfo = new List<DevLocationInfo>();
            IntPtr Info_Set = Static_HID.INVALID_HANDLE_VALUE;
            IntPtr lpHWDeviceBuf =IntPtr.Zero;
            string DeviceID = "";
            string PortID = "";
            CommonExt.DEV_PROP_KEY devpkeyXPathInParent = default(CommonExt.DEV_PROP_KEY);
            devpkeyXPathInParent.fmtid = new System.Guid(0x540B947E, 0x8B40, 0x45BC, 0xA8, 0xA2, 0x6A, 0x0B, 0x89, 0x4C, 0xBD, 0xA2);
            devpkeyXPathInParent.pid = 4;

            CommonExt.DEV_PROP_KEY devpkeyPhysicalDeviceLocation = default(CommonExt.DEV_PROP_KEY);
            devpkeyPhysicalDeviceLocation.fmtid = new System.Guid(0xa45c254e, 0xdf1C, 0x4efd, 0x80, 0x20, 0x67, 0xd1, 0x46, 0xa8, 0x50, 0xE0);
            // The value read with this key is the location string parsed below.
            devpkeyPhysicalDeviceLocation.pid = 15;
            CommonExt.SP_DEVINFO_DATA lpHWDevice;
            DevLocationInfo lpInfo=new DevLocationInfo();
            Guid guidvalue = new Guid();

            // An empty GUID with DIGCF_ALLCLASSES asks for devices of every class; DIGCF_PRESENT
            // leaves out devices not currently attached.
            Info_Set = DefineFunc.SetupDiGetClassDevs(ref guidvalue, 0, IntPtr.Zero, DIGCF.DIGCF_PRESENT | DIGCF.DIGCF_ALLCLASSES);
            if (Info_Set == Static_HID.INVALID_HANDLE_VALUE)
            {
                return LocationInfo;
            }     
                

            uint dwSize = 0;
            // Reused for every device's instance ID; MAX_DEV_LEN is passed as its capacity.
            StringBuilder devpropBuffer =new StringBuilder(MAX_DEV_LEN);
            int MemberIndex = 0;
            lpHWDevice = CommonExt.SP_DEVINFO_DATA.Empty;
            // MemberIndex++ passes the current index and then advances; enumeration ends when
            // SetupDiEnumDeviceInfo reports no device at that index.
            while (DefineFunc.SetupDiEnumDeviceInfo(Info_Set, MemberIndex++, ref lpHWDevice))
            {
                if (DefineFunc.SetupDiGetDeviceInstanceId(Info_Set, ref lpHWDevice, devpropBuffer, MAX_DEV_LEN, IntPtr.Zero))
                {
                    DeviceID = devpropBuffer.ToString();
                    // One unmanaged block per device, freed at the end of the same iteration; the
                    // property calls may write at most 1000 bytes into it.
                    lpHWDeviceBuf = System.Runtime.InteropServices.Marshal.AllocHGlobal(MAX_DEV_LEN);
                    uint PropRegDataType,propBufferSize;
                    DefineFunc.SetupDiGetDevicePropertyW(Info_Set, ref lpHWDevice, ref devpkeyXPathInParent, out PropRegDataType, lpHWDeviceBuf, 1000, out dwSize, 0);

                    // Only devices for which this property read succeeds are added to the list.
                    if (DefineFunc.SetupDiGetDevicePropertyW(Info_Set, ref lpHWDevice, ref devpkeyPhysicalDeviceLocation, out PropRegDataType,
                        lpHWDeviceBuf,  1000, out propBufferSize, 0))
                    {
                        
                        // propBufferSize is the byte count written; the UTF-16 text is decoded and
                        // its null characters removed.
                        byte[] buffer = new byte[propBufferSize];
                        System.Runtime.InteropServices.Marshal.Copy(lpHWDeviceBuf, buffer, 0, (int)propBufferSize);

                        string value = System.Text.Encoding.Unicode.GetString(buffer);

                        value = value.Replace("\0", "");
                        
                        
                        // "Port_#" is six characters, so Substring(6, 4) takes the four digits
                        // after it: "Port_#0002.Hub_#0001" gives 2, stored as "2".
                        if (value.ToUpper().Contains("PORT_#"))
                        {
                            int port_id = int.Parse(value.Substring(6, 4));
                            PortID = port_id.ToString();
                        }
                        else if (value.Contains("0000.0014"))
                        {
                            // Every dot-separated part must parse as an integer; the last nonzero
                            // part becomes PortID, so "0000.0014.0000.002" gives "2".
                            String[] BusNumber = value.Split('.');
                            int BN_Leng = BusNumber.Count();
                            for (int i = 0; i < BN_Leng; i++)
                            {
                                int port_id = int.Parse(BusNumber[i]);
                                if (port_id != 0)
                                {
                                    PortID = int.Parse(BusNumber[i]).ToString();
                                }
                            }
                        }
                        // PortID is declared outside the loop, so when neither pattern matches,
                        // the entry carries the PortID set for an earlier device, or "" if none
                        // was set.
                        lpInfo.PNPDeviceID = DeviceID;
                        lpInfo.PortID = PortID;

                        LocationInfo.Add(lpInfo);
                    }
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(lpHWDeviceBuf);
                }
            }
            return LocationInfo;
        }
        #endregion
    }
}
