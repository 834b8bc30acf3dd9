/*
 * Gathers per-monitor details by joining WMI, Win32 and registry data. GetDeviceManagerID lists
 * monitor hardware IDs from WMI. PairingScreenInfo matches those IDs to Screen.AllScreens through
 * EnumDisplayDevices, then takes the physical size from EDID and the orientation from
 * GetScreenRotation. EDID reads the stored EDID bytes from the registry and decodes size,
 * preferred resolution and diagonal from them. REGValue lists the display subkey names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using ThirdPartyTools;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ThirdPartyTools
{
    public class ScreenInfomation
    {
        /// <summary>
        /// Starts at 1 and counts only screens that matched a hardware ID.
        /// </summary>
        public int ScreenNumber;

        public string ScreenName;
        public string PNPDeviceID;
        public string DeviceName;
        /// <summary>
        /// Physical size in centimetres from the EDID, or Size.Empty if no EDID could be read.
        /// </summary>
        public Size ActualSize;
        public Size Resolution;
        public bool isPrimaryScreen;
        public Screen ScreenInfo;
        public Orientations RotationAngle;
    }

    // Win32 API ----------------------------------------
    public class DisplayClass
    {
        /// <summary>
        /// Reused for every screen, so LoadEDID must run before each GetMonitorSize read.
        /// </summary>
        private EDID _EDID;
        
        /// <summary>
        /// Monitor device interface class GUID, appended to the interface paths built in
        /// PairingScreenInfo.
        /// </summary>
        private Guid GUID_DEVINTERFACE_MONITOR = new Guid("E6F07B5F-EE97-4A90-B076-33F57BF4EAA7");

        public DisplayClass()
        {
            _EDID = new EDID();
        }

        /// <summary>
        /// This is an iterator, so the WMI query runs only when the result is first enumerated. IDs
        /// containing ROOT are excluded.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> GetDeviceManagerID()
        {
            string query = "SELECT * FROM Win32_PnPEntity WHERE Service = 'monitor'";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
            List<ManagementBaseObject> queryCollection = searcher.Get().Cast<ManagementBaseObject>().ToList();

            // Captures the segment after DISPLAY\, so DISPLAY\ABC1234\5&1 gives the key ABC1234.
            string pattern = @"DISPLAY\\([^\\]+)\\";
            foreach (ManagementObject mo in queryCollection)
            {
                string DeviceID = mo["DeviceID"] as string;

                if (DeviceID.Contains("DISPLAY") && !DeviceID.Contains("ROOT"))
                {
                    Match match = Regex.Match(DeviceID, pattern);

                    yield return new KeyValuePair<string, string>(match.Groups[1].Value, DeviceID);
                }
            }
        }

        public Orientations GetScreenRotation(string DeviceName)
        {
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.DeviceName != DeviceName)
                    continue;

                DEVMODE targetDevmode = new DEVMODE();
                // ENUM_CURRENT_SETTINGS asks for the mode now in use rather than for a listed
                // mode.
                NativeMethods.EnumDisplaySettings(screen.DeviceName, NativeMethods.ENUM_CURRENT_SETTINGS, ref targetDevmode);
                return (Orientations)targetDevmode.dmDisplayOrientation;
            }

            // Reached when no screen has this device name.
            return Orientations.DEGREES_CW_0;
        }

        public List<ScreenInfomation> PairingScreenInfo(List<KeyValuePair<string, string>> lsScreens)
        {
            var ScreenLs = new List<ScreenInfomation>();

            DISPLAY_DEVICE d = new DISPLAY_DEVICE();
            // EnumDisplayDevices needs cb set to the structure size, and d is reused for every
            // screen.
            d.cb = Marshal.SizeOf(d);
            int index = 1;
            foreach (Screen screen in Screen.AllScreens)
            {
                // Index 0 with an adapter output name fills d with the first monitor on that
                // output, whose DeviceID contains the hardware ID.
                NativeMethods.EnumDisplayDevices(screen.DeviceName, 0, ref d, 0);

                foreach (KeyValuePair<string, string> KeyValue in lsScreens)
                {
                    if (d.DeviceID.Contains(KeyValue.Key))
                    {
                        _EDID.LoadEDID(KeyValue.Key);

                        var info = new ScreenInfomation();
                        info.ScreenNumber = index++;
                        info.ScreenName = KeyValue.Key;
                        // Builds a device interface path with backslashes turned into '#'. For
                        // example, DISPLAY\ABC1234\5&1 becomes
                        // \\?\DISPLAY#ABC1234#5&1#{E6F07B5F-EE97-4A90-B076-33F57BF4EAA7}.
                        info.PNPDeviceID = string.Format(@"\\?\{0}#{{{1}}}", KeyValue.Value.Replace('\\', '#'), GUID_DEVINTERFACE_MONITOR.ToString().ToUpper());
                        info.DeviceName = screen.DeviceName;
                        info.ActualSize = _EDID.GetMonitorSize();
                        info.Resolution = new Size(screen.Bounds.Width, screen.Bounds.Height);
                        info.isPrimaryScreen = screen.Primary;
                        info.ScreenInfo = screen;
                        info.RotationAngle = GetScreenRotation(screen.DeviceName);

                        ScreenLs.Add(info);
                        // The first matching ID wins, and screens with no match are left out of
                        // the list.
                        break;
                    }
                }
            }

            return ScreenLs;
        }
    }
    // ----------------------------------------------------

    // Windows Registry ------------------------- ---------
    // Declare a statci function to get the register value.
    public static class REGValue
    {
        private const string DISPLAY = @"SYSTEM\CurrentControlSet\Enum\DISPLAY";

        // The function of GetRegDisplayNames() is to obtain the names of the display subkeys in the registry.
        public static string[] GetRegDisplayNames()
        {
            RegistryKey BaseKey   = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DISPLAY);
            string[]    retString = BaseKey.GetSubKeyNames();
            return retString;
        }
    }
   // ----------------------------------------------------


    public class EDID
    {
        private string _sDisplayPath = @"SYSTEM\CurrentControlSet\Enum\DISPLAY";

        private byte[] mEDID;

        public byte[] Edid_Data
        {
            get { return mEDID; }
        }

        public void LoadEDID(string DisplayName)
        {
            try
            {
                StringBuilder sb = new StringBuilder(_sDisplayPath);
                sb.Append(@"\").Append(DisplayName);

                RegistryKey DisplayNameSubKey = Registry.LocalMachine.OpenSubKey(sb.ToString());

                var DisplayNameSubKeys = DisplayNameSubKey.GetSubKeyNames();

                // Only the first instance subkey is read, even when a model has several.
                sb.Append(@"\").Append(DisplayNameSubKeys[0]).Append(@"\Device Parameters");

                DisplayNameSubKey = Registry.LocalMachine.OpenSubKey(sb.ToString());

                mEDID = DisplayNameSubKey.GetValue("EDID") as byte[];
            }
            catch (Exception)
            {
                // A missing key or subkey throws and lands here; a missing value also leaves mEDID
                // null. The getters then report empty or NaN.
                mEDID = null;
            }
        }

        public Size GetMonitorSize()
        {
            if (mEDID == null)
            {
                return Size.Empty;
            }

            // EDID bytes 21 and 22 hold the maximum image width and height in centimetres.
            return new Size(mEDID[21], mEDID[22]);
        }

        public Size GetBestResolution()
        {
            if (mEDID == null)
            {
                return Size.Empty;
            }

            // The first detailed timing descriptor keeps the low 8 bits of active pixels in bytes
            // 56 and 59, and the high 4 bits in the upper nibbles of bytes 58 and 61. For example,
            // byte 58 = 0x70 and byte 56 = 0x80 give 0x700 + 128 = 1920.
            int h = ((mEDID[58] & 0xF0) << 4) + mEDID[56];
            int v = ((mEDID[61] & 0xF0) << 4) + mEDID[59];

            return new Size(h, v);
        }

        public double GetInch()
        {
            if (mEDID == null)
            {
                return double.NaN;
            }

            // Diagonal in centimetres divided by 2.54. For example, 53 × 30 cm gives √3709 ≈ 60.9
            // cm, which is about 24 inches.
            double inch = Math.Sqrt(mEDID[21] * mEDID[21] + mEDID[22] * mEDID[22]) / 2.54;
            return inch;
        }

        public Boolean IsBestResoliton()
        {
            // Compares the primary screen with whichever monitor LoadEDID loaded last. With no
            // EDID loaded, the best size is Size.Empty.
            Size NowSize = Screen.PrimaryScreen.Bounds.Size;
            Size bestSize = GetBestResolution();

            return bestSize.Equals(NowSize);
        }
    }
}
