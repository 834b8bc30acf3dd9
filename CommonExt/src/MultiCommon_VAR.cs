/*
 * Holds shared device state and the helpers that act on it: a 4096-byte input buffer, the protocol
 * version with two feature switches derived from it, several bool flags each paired with its own
 * Mutex, and a name-to-byte register map in ICMemory. Messages go either to the console writer or,
 * in window mode, to user32 SendMessage and PostMessage wrappers chosen by argument types.
 * Register names are upper-cased on every add, set and get, so case never matters. SetVal only
 * changes names that AddVab or ProtocolEnumType created first. SendCMD_Format renders mixed
 * arguments as comma-separated hex text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using ThirdPartyTools;
using static ThirdPartyTools.clsParading;

namespace CommonExt
{
    public class MultiCommon_VAR
    {
        /// <summary>
        /// PostMessage queues the message for the target window's thread and returns at once, while
        /// SendMessage blocks until the window procedure has handled it; every wrapper below
        /// discards the returned IntPtr.
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr PostMessage(IntPtr hWnd, enWM_MSG Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// This overload sets no CharSet, so its strings marshal with the default ANSI setting,
        /// unlike the Unicode overloads.
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr PostMessage(IntPtr hWnd, enWM_MSG Msg, String wParam, String lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr PostMessage(IntPtr hWnd, enWM_MSG Msg, IntPtr wParam, String lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr SendMessage(IntPtr hWnd, enWM_MSG msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr SendMessage(IntPtr hWnd, enWM_MSG Msg, IntPtr wParam, String lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr SendMessage(IntPtr hWnd, enWM_MSG Msg, String wParam, String lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr SendMessage(IntPtr hWnd, enWM_MSG Msg, String wParam, int lParam);

        /// <summary>
        /// Takes the message as a raw uint instead of enWM_MSG, so any numeric message code can be
        /// passed.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint msg, uint wParam, int lParam);
        /// <summary>
        /// 64 * 64 = 4096 bytes, allocated once per instance.
        /// </summary>
        public byte[] g_InBuffer = new byte[64 * 64];
        public bool bIsI2CAddressSettingCorrect = true;
        /// <summary>
        /// Starts at 0.0.0, which keeps bUseKernelInfo and bUseNewFrequencyScan false until a real
        /// version is stored.
        /// </summary>
        public Version Protocol_VerNum = new Version(0, 0, 0);
        public bool bUSBMonitor_Opened = false;

        bool bIntFlag = false;

        /// <summary>
        /// Int pin value
        /// </summary>
        public bool g_IntFlag
        {
            // Both accessors pair WaitOne and ReleaseMutex inside one call, which a Mutex needs
            // because only the thread that acquired it may release it; the setter holds it across
            // the write.
            get
            {
                mutIntFlag.WaitOne();
                if (mutIntFlag != null)
                {
                    mutIntFlag.ReleaseMutex();
                }
                return bIntFlag;
            }
            set
            {
                mutIntFlag.WaitOne();
                bIntFlag = value;
                if (mutIntFlag != null)
                {
                    mutIntFlag.ReleaseMutex();
                }
            }
        }
        /// <summary>
        /// Declared after the property, but field initializers run before any constructor body, so
        /// the Mutex exists before an accessor can run.
        /// </summary>
        System.Threading.Mutex mutIntFlag = new System.Threading.Mutex();

        public enInt_InDataType m_Int_InDataType = enInt_InDataType.OTHER_MODE;

        /// <summary>
        /// for I2C Error
        /// </summary>
        public bool bI2C_NACK_ERROR_RETURN_HOME = false;
        public bool bI2CError = false;
        public bool bIsCheckI2CAddress = false;
        public bool bSPI_ERROR_RETURN_HOME = false;
        public Panel_Info DevPanelInfo = new Panel_Info();

        public bool bUseKernelInfo
        {
            get
            {
                // Major 1 compares the whole version with Ver.BL_183 and major 6 compares it with
                // Ver.AP_609; any other major, for example 2.x.x, gives false.
                switch (Protocol_VerNum.Major)
                {
                    case 1:
                        return Protocol_VerNum >= Ver.BL_183 ? true : false;
                    case 6:
                        return Protocol_VerNum >= Ver.AP_609 ? true : false;
                    default:
                        return false;
                }
            }
        }
        /// <summary>
        /// Uses the same rule as bUseKernelInfo, so the two switches agree for every
        /// Protocol_VerNum.
        /// </summary>
        public bool bUseNewFrequencyScan
        {
            get
            {
                switch (Protocol_VerNum.Major)
                {
                    case 1:
                        return Protocol_VerNum >= Ver.BL_183 ? true : false;
                    case 6:
                        return Protocol_VerNum >= Ver.AP_609 ? true : false;
                    default:
                        return false;
                }
            }
        }

        public bool bThreadDecodeData_En
        {
            // Same Mutex pairing as g_IntFlag, guarding boThreadUSBRuningStatus.
            get
            {
                ThreadUSBRuningStatus.WaitOne();
                if (ThreadUSBRuningStatus != null)
                {
                    ThreadUSBRuningStatus.ReleaseMutex();
                }
                return boThreadUSBRuningStatus;
            }
            set
            {
                ThreadUSBRuningStatus.WaitOne();
                boThreadUSBRuningStatus = value;
                if (ThreadUSBRuningStatus != null)
                {
                    ThreadUSBRuningStatus.ReleaseMutex();
                }
            }
        }
        Mutex ThreadUSBRuningStatus = new Mutex();
        bool boThreadUSBRuningStatus = false;
        /// <summary>
        /// No initializer, so it holds the enum's zero value until assigned.
        /// </summary>
        public enPROTOCOL ProtocolType;

        /// <summary>
        /// Is HID get the ACK
        /// </summary>
        public bool HID_Receive_ACK
        {
            get
            {
                mutUSBDataFlag.WaitOne();
                if (mutUSBDataFlag != null)
                    mutUSBDataFlag.ReleaseMutex();
                return tmpUSBDataFlag;
            }
            set
            {
                mutUSBDataFlag.WaitOne();
                tmpUSBDataFlag = value;
                if (mutUSBDataFlag != null)
                    mutUSBDataFlag.ReleaseMutex();
            }
        }
        /// <summary>
        /// Starts true, so HID_Receive_ACK reads true until something sets it false.
        /// </summary>
        bool tmpUSBDataFlag = true;
        Mutex mutUSBDataFlag = new Mutex();

        public bool bForceStopCDC
        {
            get
            {
                Mutex_CDC_StopFlag.WaitOne();
                if (Mutex_CDC_StopFlag != null)
                    Mutex_CDC_StopFlag.ReleaseMutex();
                return bCDC_StopFlag;
            }
            set
            {
                Mutex_CDC_StopFlag.WaitOne();
                bCDC_StopFlag = value;
                if (Mutex_CDC_StopFlag != null)
                    Mutex_CDC_StopFlag.ReleaseMutex();
            }
        }
        bool bCDC_StopFlag = false;
        Mutex Mutex_CDC_StopFlag = new Mutex();

        public void MultiDev_SendMSG(IntPtr hWnd, enWM_MSG Msg, IntPtr wParam, IntPtr lParam)
        {
            SendMessage(hWnd, Msg, (IntPtr)wParam, (IntPtr)lParam);
        }

        public void MultiDev_SendMSG(IntPtr hWnd, enWM_MSG Msg, IntPtr wParam, string lParam)
        {
            SendMessage(hWnd, Msg, (IntPtr)wParam, lParam);
        }

        public void MultiDev_SendMSG(IntPtr hWnd, enWM_MSG Msg, string wParam, string lParam)
        {
            SendMessage(hWnd, Msg, wParam, lParam);
        }

        public void MultiDev_SendMSG(IntPtr hWnd, enWM_MSG Msg, string wParam, int lParam)
        {
            SendMessage(hWnd, Msg, wParam, lParam);
        }

        public void MultiDev_PostMSG(IntPtr hWnd, enWM_MSG Msg, IntPtr wParam, IntPtr lParam)
        {
            PostMessage(hWnd, Msg, (IntPtr)wParam, (IntPtr)lParam);
        }

        public void MultiDev_PostMSG(IntPtr hWnd, enWM_MSG Msg, string wParam, string lParam)
        {
            PostMessage(hWnd, Msg, wParam, lParam);
        }

        public void MultiDev_SendMSG(IntPtr hWnd, uint Msg, uint wParam, int lParam)
        {
            SendMessage(hWnd, Msg, wParam, lParam);
        }

        /// <summary>
        /// In console mode _para is (MsgType, text) or, for BarEmployee, (MsgType, BarEmployee,
        /// int). In window mode it is (hWnd, enWM_MSG, IntPtr wParam, IntPtr-or-string lParam);
        /// with fewer than four entries nothing is posted. A string lParam is sent, not posted:
        /// its marshaled text lives only while the call lasts.
        /// </summary>
        public void MultiDev_PostMSG(bool bIsConsoleMode, params object[] _para)
        {
            // Console mode does not check _para.Length. It reads _para[0] and _para[1] directly,
            // and _para[2] for a bar, so fewer entries throw IndexOutOfRangeException. Unlike
            // MultiDev_SendMSG, a bar is shown here only when the type is BarEmployee.
            if (bIsConsoleMode)
            {
                var cMsgType = (_ITS_Console_.MsgType)_para[0];
                if (cMsgType == _ITS_Console_.MsgType.BarEmployee)
                {
                    _ITS_Console_._Message(cMsgType, (_ITS_Console_.BarEmployee)_para[1], (int)_para[2]);
                }
                else
                {
                    _ITS_Console_._Message(cMsgType, (string)_para[1]);
                }
                return;
            }

            if (_para.Length < 4)
                return;

            // Only the runtime type of _para[3] chooses the call. In both branches _para[0] and
            // _para[2] must be boxed IntPtr and _para[1] an enWM_MSG. An lParam of any other type
            // sends nothing, and a null _para[3] throws on GetType.
            Type tmp1 = _para[3].GetType();

            if (tmp1.Equals(typeof(IntPtr)))
            {
                PostMessage((IntPtr)_para[0], (enWM_MSG)_para[1], (IntPtr)_para[2], (IntPtr)_para[3]);
            }
            else if (tmp1.Equals(typeof(string)))
            {
                SendMessage((IntPtr)_para[0], (enWM_MSG)_para[1], (IntPtr)_para[2], (string)_para[3]);
            }
        }

        public void MultiDev_SendMSG(bool bIsConsoleMode, params object[] _para)
        {
            if (bIsConsoleMode)
            {
                var cMsgType = (_ITS_Console_.MsgType)_para[0];
                // A bar and its progress may come with any message type (the upgrade sends Normal).
                if (cMsgType == _ITS_Console_.MsgType.BarEmployee || _para[1] is _ITS_Console_.BarEmployee)
                {
                    _ITS_Console_._Message(cMsgType, (_ITS_Console_.BarEmployee)_para[1], (int)_para[2]);
                }
                else
                {
                    _ITS_Console_._Message(cMsgType, (string)_para[1]);
                }
                return;
            }

            if (_para.Length < 4)
                return;

            // The exact runtime types of wParam and lParam choose one of four pairs:
            // IntPtr/IntPtr, IntPtr/string, string/string or string/int. Any other pair sends
            // nothing, for example string/IntPtr or an lParam boxed as long.
            Type tmp1 = _para[2].GetType();
            Type tmp2 = _para[3].GetType();

            if (tmp1.Equals(typeof(IntPtr)))
            {
                if (tmp2.Equals(typeof(IntPtr)))
                {
                    SendMessage((IntPtr)_para[0], (enWM_MSG)_para[1], (IntPtr)_para[2], (IntPtr)_para[3]);
                }
                else if (tmp2.Equals(typeof(string)))
                {
                    SendMessage((IntPtr)_para[0], (enWM_MSG)_para[1], (IntPtr)_para[2], (string)_para[3]);
                }
            }
            else if (tmp1.Equals(typeof(string)))
            {
                if (tmp2.Equals(typeof(string)))
                {
                    SendMessage((IntPtr)_para[0], (enWM_MSG)_para[1], (string)_para[2], (string)_para[3]);
                }
                else if (tmp2.Equals(typeof(int)))
                {
                    SendMessage((IntPtr)_para[0], (enWM_MSG)_para[1], (string)_para[2], (int)_para[3]);
                }
            }
        }

        /// <summary>
        /// For multi device
        /// </summary>
        public void ProtocolEnumType(Type inenumType, int iSize)
        {
            // Enum.GetName returns the name of the member whose value equals iSize, and that name
            // prefixes iSize registers numbered from 0. A member LINE with value 3 adds LINE0,
            // LINE1 and LINE2. If no member has that value, GetName gives null and the names are
            // just 0, 1, 2.
            string sType = Enum.GetName(inenumType, iSize);
            for (int i = 0; i < iSize; i++)
            {
                // The literal 0 converts to byte, so this binds to AddVab(string, byte); a name
                // that already exists keeps its current value.
                AddVab(string.Format("{0}{1}", sType, i), 0);
            }
        }

        public void ProtocolEnumType(Type inenumType)
        {
            // Adds one zeroed register per member name; names already present are left unchanged.
            foreach (var sName in Enum.GetNames(inenumType))
            {
                AddVab(sName, 0);
            }
        }

        /// <summary>
        /// Keys are upper-cased register names and values are boxed bytes; GetVal unboxes with
        /// (byte), so a value stored as another type would throw InvalidCastException.
        /// </summary>
        public SortedList ICMemory = new SortedList();

        public bool SetVal<T>(byte[] Val)
        {
            Type enumType = typeof(T);
            if (enumType.BaseType != typeof(Enum))
            {
                throw new ArgumentException("T must be of type System.Enum");
            }

            // Enum.GetValues lists members in the order of their unsigned values, and Val is read
            // in that same order. For A=0, B=1, Val[0] goes to A and Val[1] to B. Val needs one
            // byte per member. The first name missing from ICMemory returns false, but registers
            // written before it keep their new values.
            Array arr = System.Enum.GetValues(enumType);
            List<T> enumlist = new List<T>(arr.Length);
            enumlist.AddRange(arr.Cast<object>().Select(val => (T)Enum.Parse(enumType, val.ToString())));
            int count = 0;
            foreach (var item in enumlist)
            {
                string strName = item.ToString().ToUpper();
                if (!ICMemory.ContainsKey(strName))
                {
                    return false;
                }

                ICMemory[strName] = Val[count++];
            }
            return true;
        }

        /// <summary>
        /// Returns false and stores nothing for a name that was never added; unlike GetVal(string),
        /// it does not strip ';' or ':'.
        /// </summary>
        public bool SetVal(string strVab, byte Val)
        {
            strVab = strVab.ToUpper();
            bool bSetResult = false;

            if (ICMemory.ContainsKey(strVab))
            {
                ICMemory[strVab] = Val;
                bSetResult = true;
            }
            return bSetResult;
        }

        public byte GetVal(string strVab)
        {
            // Every ';' and ':' is removed before the lookup, so "reg1:" reads REG1. A missing
            // name returns 0, which looks the same as a register holding 0.
            strVab = strVab.ToUpper().Replace(";", "").Replace(":", ""); ;

            if (!ICMemory.ContainsKey(strVab))
            {
                return 0;
            }

            return (byte)ICMemory[strVab];
        }

        public byte GetVal(object Var)
        {
            // Uses ToString, so an enum member reads the register carrying its name; nothing is
            // stripped here, and a null Var throws.
            string strName = Var.ToString();

            strName = strName.ToUpper();

            if (!ICMemory.ContainsKey(strName))
            {
                return 0;
            }

            return (byte)ICMemory[strName];
        }

        /// <summary>
        /// Adds the register at 0 only when the name is new; false means it already existed and its
        /// value was kept.
        /// </summary>
        public bool AddVab(string strVab)
        {
            bool bSetResult = false;
            strVab = strVab.ToUpper();
            if (!ICMemory.ContainsKey(strVab))
            {
                ICMemory.Add(strVab, (byte)0);
                bSetResult = true;
            }
            return bSetResult;
        }

        /// <summary>
        /// As AddVab(string), but with a starting value that is ignored when the name already
        /// exists.
        /// </summary>
        public bool AddVab(string strVab, byte Val)
        {
            bool bSetResult = false;
            strVab = strVab.ToUpper();
            if (!ICMemory.ContainsKey(strVab))
            {
                ICMemory.Add(strVab, Val);
                bSetResult = true;
            }
            return bSetResult;
        }

        /// <summary>
        /// Enums, ints and bytes each become two-digit hex followed by a comma, and strings are
        /// copied as-is with a comma. int[] and byte[] are joined with commas but get no trailing
        /// one. For example (3, (byte)0x1F) gives "0x03,0x1F,". X2 sets only a minimum width, so
        /// 300 becomes 0x12C.
        /// </summary>
        public string SendCMD_Format(params object[] aryTemp)
        {
            string strUSBData = "";

            foreach (var obj in aryTemp)
            {
                if (obj.GetType().IsEnum)
                {
                    strUSBData += string.Format("0x{0:X2},", (int)obj);
                }
                else if(obj.GetType().Equals(typeof(int)))
                {
                    strUSBData += string.Format("0x{0:X2},", (int)obj);
                }
                else if(obj.GetType().Equals(typeof(int[])))
                {
                    strUSBData += string.Join(",", ((int[])obj).Select(x => string.Format("0x{0:X2}", x)).ToArray());
                }
                else if (obj.GetType().Equals(typeof(string)))
                {
                    strUSBData += string.Format("{0},", (string)obj);
                }
                else if (obj.GetType().Equals(typeof(byte)))
                {
                    strUSBData += string.Format("0x{0:X2},", (byte)obj);
                }
                else if (obj.GetType().Equals(typeof(byte[])))
                {
                    strUSBData += string.Join(",", ((byte[])obj).Select(x => string.Format("0x{0:X2}", x)).ToArray());
                }
                else
                {
                    strUSBData += string.Format("0x{0:X2},", (uint)obj);
                }
            }

            if (strUSBData.LastIndexOf(",") == strUSBData.Length)
            {
                return strUSBData.Remove(strUSBData.Length - 1, 1);
            }
            else
                return strUSBData;
        }
    }
}
