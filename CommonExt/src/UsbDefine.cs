/*
 * Declares the managed shapes that Windows USB hub IOCTLs and SetupAPI calls fill in, plus
 * Device_Port_Binding, which records where one HID device sits. The structs carry no logic of
 * their own. Their field order, packing and fixed array and string sizes are what let the
 * marshaller copy them to and from native buffers, so changing any of them changes the byte layout
 * the native calls see.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CommonExt
{
    /// <summary>
    /// Where one HID device sits: its instance ID, the hub port chain ("3_2_4"), its own port and
    /// the device IDs found under it.
    /// </summary>
    public struct Device_Port_Binding
    {
        public string Device_ID;
        public string Port_Chain;
        public string Port_ID;
        /// <summary>
        /// A default struct leaves this list null, so it has to be created before device IDs are
        /// added to it.
        /// </summary>
        public List<string> lsDevice_Path;
    }

    // The USB hub IOCTL structures below follow the Windows usbioctl.h / usbspec.h layouts
    // (byte packed); names are UTF-16 as the IOCTLs return them.
    public enum USB_CONNECTION_STATUS
    {
        /// <summary>
        /// Members number from 0 in this order and marshal as a 4-byte int, so the order must match
        /// the native status values.
        /// </summary>
        NoDeviceConnected,
        DeviceConnected,
        DeviceFailedEnumeration,
        DeviceGeneralFailure,
        DeviceCausedOvercurrent,
        DeviceNotEnoughPower,
        DeviceNotEnoughBandwidth,
        DeviceHubNestedTooDeeply,
        DeviceInLegacyHub,
        DeviceEnumerating,
        DeviceReset
    }

    /// <summary>
    /// With the fixed 64-byte mask the marshalled size is 71 bytes (1+1+1+2+1+1+64), whatever the
    /// hub's real port count.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct USB_HUB_DESCRIPTOR
    {
        public byte bDescriptorLength;
        public byte bDescriptorType;
        public byte bNumberOfPorts;
        public ushort wHubCharacteristics;
        public byte bPowerOnToPowerGood;
        public byte bHubControlCurrent;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] bRemoveAndPowerMask;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct USB_ENDPOINT_DESCRIPTOR
    {
        public byte bLength;
        public byte bDescriptorType;
        public byte bEndpointAddress;
        public byte bmAttributes;
        public ushort wMaxPacketSize;
        public byte bInterval;
    }

    /// <summary>
    /// Packed with no padding, these fields add up to 18 bytes, the size of the standard USB device
    /// descriptor.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct USB_DEVICE_DESCRIPTOR
    {
        public byte bLength;
        public byte bDescriptorType;
        public ushort bcdUSB;
        public byte bDeviceClass;
        public byte bDeviceSubClass;
        public byte bDeviceProtocol;
        public byte bMaxPacketSize0;
        public ushort idVendor;
        public ushort idProduct;
        public ushort bcdDevice;
        public byte iManufacturer;
        public byte iProduct;
        public byte iSerialNumber;
        public byte bNumConfigurations;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct USB_HCD_DRIVERKEY_NAME
    {
        /// <summary>
        /// Name is a fixed buffer of 256 UTF-16 chars (512 bytes, 516 with ActualLength). The
        /// managed string keeps a terminating null, so at most 255 chars of the name come through.
        /// </summary>
        public int ActualLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string Name;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct USB_NODE_CONNECTION_DRIVERKEY_NAME
    {
        public int ConnectionIndex;
        public int ActualLength;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string DriverKeyName;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct USB_NODE_CONNECTION_INFORMATION_EX
    {
        /// <summary>
        /// ConnectionIndex is the input the IOCTL reads to pick the hub port. PipeList is always
        /// marshalled as 30 entries, however many pipes are open.
        /// </summary>
        public int ConnectionIndex;
        public USB_DEVICE_DESCRIPTOR DeviceDescriptor;
        public byte CurrentConfigurationValue;
        public byte Speed;
        public byte DeviceIsHub;
        public short DeviceAddress;
        public int NumberOfOpenPipes;
        public USB_CONNECTION_STATUS ConnectionStatus;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public USB_PIPE_INFO[] PipeList;
    }

    /// <summary>
    /// SetupAPI device information element (setupapi.h). Empty gives one with cbSize set, as
    /// SetupDiEnumDeviceInfo wants it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SP_DEVINFO_DATA
    {
        /// <summary>
        /// Reserved is an IntPtr, so the size is 28 bytes in a 32-bit process and 32 in a 64-bit
        /// one. Empty therefore computes cbSize with Marshal.SizeOf instead of using a constant.
        /// </summary>
        public int cbSize;
        public Guid ClassGuid;
        public int DevInst;
        public IntPtr Reserved;

        public static SP_DEVINFO_DATA Empty
        {
            get
            {
                SP_DEVINFO_DATA data = new SP_DEVINFO_DATA();
                data.cbSize = Marshal.SizeOf(typeof(SP_DEVINFO_DATA));
                return data;
            }
        }
    }
}
