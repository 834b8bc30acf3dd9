/*
 * P/Invoke declarations for the user32 display functions used to enumerate monitors, read their
 * current mode and change display settings.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ThirdPartyTools
{
    public class NativeMethods
    {
        /// <summary>
        /// Win32 value that makes EnumDisplaySettings return the mode currently in use.
        /// </summary>
        public const int ENUM_CURRENT_SETTINGS = -1;

        [DllImport("user32.dll", EntryPoint = "ChangeDisplaySettingsEx")]
        public static extern DISP_CHANGE ChangeDisplaySettingsEx(string lpszDeviceName, ref DEVMODE lpDevMode, IntPtr hwnd, ChangeDisplaySettingsFlags dwflags, IntPtr lParam);


        /// <summary>
        /// Overload taking an IntPtr, so callers can pass IntPtr.Zero where no DEVMODE is given.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ChangeDisplaySettingsEx")]
        public static extern DISP_CHANGE ChangeDisplaySettingsEx(string lpszDeviceName, IntPtr lpDevMode, IntPtr hwnd, ChangeDisplaySettingsFlags dwflags, IntPtr lParam);


        [DllImport("user32.dll", EntryPoint = "EnumDisplayDevices")]
        public static extern bool EnumDisplayDevices(string lpDevice, uint iDevNum, ref DISPLAY_DEVICE lpDisplayDevice, uint dwFlags);


        [DllImport("user32.dll", EntryPoint = "EnumDisplaySettings")]
        public static extern bool EnumDisplaySettings(string deviceName, int modeNum, ref DEVMODE devMode);
    }
}
