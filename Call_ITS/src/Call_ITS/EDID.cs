/*
 * Reads monitor EDID blocks from the registry's DISPLAY enumeration key and derives physical size,
 * native resolution and diagonal inches from them. LoadEDID must run first: it stores the raw
 * bytes in a shared static field, which the getters read, returning empty or NaN while it is null.
 * IsBestResoliton compares the derived resolution with the primary screen's current bounds.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.Management;
using System.Net.Mail;
using System.Drawing;
using System.Windows.Forms;

namespace Call_ITS
{
    public static class EDID
    {
        private static string _sDisplayPath = @"SYSTEM\CurrentControlSet\Enum\DISPLAY";
        /// <summary>
        /// Each LoadEDID call overwrites this, so all getters describe the most recently loaded
        /// display.
        /// </summary>
        private static byte[] _EDID;

        //取得顯示器名稱
        public static String[] GetNames()
        {
            RegistryKey mRegKey = Registry.LocalMachine.OpenSubKey(_sDisplayPath);
            String[] sNames = mRegKey.GetSubKeyNames();
            return sNames;
        }

        //取得顯示器EDID
        public static byte[] LoadEDID(string DisplayName)
        {
            StringBuilder sbBuilder = new StringBuilder(_sDisplayPath);
            sbBuilder.Append(@"\");
            sbBuilder.Append(DisplayName);

            RegistryKey mRegKey = Registry.LocalMachine.OpenSubKey(sbBuilder.ToString());
            String[] sNames = mRegKey.GetSubKeyNames();

            sbBuilder.Append(@"\");
            // Only the first instance subkey is used; an empty subkey list throws here.
            sbBuilder.Append(sNames[0]);
            sbBuilder.Append(@"\Device Parameters");

            mRegKey = Registry.LocalMachine.OpenSubKey(sbBuilder.ToString());

            _EDID = mRegKey.GetValue("EDID") as byte[];

            return _EDID;
        }

        //取得顯示器實際尺寸
        public static Size GetSize()
        {
            if (_EDID == null)
                return Size.Empty;

            // EDID bytes 0x15 and 0x16 give width and height in centimetres.
            return new Size(_EDID[0x15], _EDID[0x16]);
        }

        //取得顯示器最佳解析度
        public static Size GetBestResolution()
        {
            if (_EDID == null)
                return Size.Empty;

            // The high nibble of 0x3A supplies width bits 8-11, so 0x70 there and 0x80 at 0x38
            // give 0x700 + 0x80 = 1920.
            int w = ((_EDID[0x3A] & 0xF0) << 4) + _EDID[0x38];
            int h = ((_EDID[0x3D] & 0xF0) << 4) + _EDID[0x3B];

            return new Size(w, h);
        }

        //取得顯示器對角線吋數
        public static double GetInch()
        {
            if (_EDID == null)
                return double.NaN;

            // A 52 by 29 cm panel gives sqrt(3545) ≈ 59.5 cm, which is about 23.4 inches.
            return Math.Sqrt(_EDID[0x15] * _EDID[0x15] + _EDID[0x16] * _EDID[0x16]) / 2.54;
        }

        //目前解析度是否為最佳解析度
        public static Boolean IsBestResoliton()
        {
            Size CurrentResolution = Screen.PrimaryScreen.Bounds.Size;
            Size BestResolution = EDID.GetBestResolution();
            return BestResolution.Equals(CurrentResolution);
        }

    }
}
