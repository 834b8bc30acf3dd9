/*
 * Holds shared state for one device session. Each boolean flag sits behind its own Mutex, and the
 * class has thin wrappers over the Win32 SendMessage and PostMessage calls and a table that maps
 * names to integers. ProtocolEnumType or AddVab fill the table, ICMemory, and upper-case every
 * key. SetVal then updates it and GetVal reads it, and both upper-case the lookup name the same
 * way, so callers may use any case. SendCMD_Format turns a mixed list of enums, numbers, strings
 * and arrays into one comma-separated hex text.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CommonExt
{
    public class MultiCommon_VAR
    {
        /* about USB devices status */
        public bool bUSBMonitor_Opened;
        /* about INT usage */

        public byte[] g_InBuffer = new byte[4096];
        public Panel_Info DevPanelInfo = new Panel_Info();

        /* Error Return Home com */
        public bool bI2C_ERROR_RETURN_HOME;
        public bool bSPI_ERROR_RETURN_HOME;
        /* for Command format */
        public Protocol_Ver Protocol_VerNum;
        public int[] Protocol_VerNumArr;
        /* for PenForm */
        public enInt_InDataType m_Int_InDataType = enInt_InDataType.OTHER_MODE;

        public enPROTOCOL ProtocolType;

        //===========================
        //    message Definition
        //===========================
        [DllImport("user32.dll")]
        private static extern IntPtr PostMessage(IntPtr hWnd, enWM_MSG Msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// PostMessage only queues the message and returns at once, while the SendMessage imports
        /// below wait until the target window has handled it; CharSet.Unicode passes string
        /// arguments as UTF-16 text pointers.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr PostMessage(IntPtr hWnd, enWM_MSG Msg, IntPtr wParam, string lParam);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, enWM_MSG msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, enWM_MSG Msg, IntPtr wParam, string lParam);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, enWM_MSG Msg, string wParam, string lParam);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, enWM_MSG Msg, string wParam, int lParam);

        /// <summary>
        /// Monitor flag
        /// </summary>
        private bool bIntFlag;
        /// <summary>
        /// Each flag below pairs a private field with its own Mutex: the setter holds the mutex
        /// while writing, and the getter waits on it first, so a read does not begin while another
        /// thread's setter holds it; WaitOne and ReleaseMutex run on the same thread inside one
        /// accessor, as a Mutex requires.
        /// </summary>
        private System.Threading.Mutex mutIntFlag = new System.Threading.Mutex();
        public bool g_IntFlag
        {
            get
            {
                mutIntFlag.WaitOne();
                if (mutIntFlag != null) mutIntFlag.ReleaseMutex();
                return bIntFlag;
            }
            set
            {
                mutIntFlag.WaitOne();
                bIntFlag = value;
                if (mutIntFlag != null) mutIntFlag.ReleaseMutex();
            }
        }
        #region Multi Device
        /// <summary>
        /// Decode thread running status
        /// </summary>
        private bool boThreadUSBRuningStatus;
        private System.Threading.Mutex ThreadUSBRuningStatus = new System.Threading.Mutex();
        public bool bThreadDecodeData_En
        {
            get
            {
                ThreadUSBRuningStatus.WaitOne();
                if (ThreadUSBRuningStatus != null) ThreadUSBRuningStatus.ReleaseMutex();
                return boThreadUSBRuningStatus;
            }
            set
            {
                ThreadUSBRuningStatus.WaitOne();
                boThreadUSBRuningStatus = value;
                if (ThreadUSBRuningStatus != null) ThreadUSBRuningStatus.ReleaseMutex();
            }
        }
        /// <summary>
        /// USB data ACK from device
        /// </summary>
        private bool tmpUSBDataFlag= true;
        private System.Threading.Mutex mutUSBDataFlag = new System.Threading.Mutex();
        public bool HID_Receive_ACK
        {
            get
            {
                mutUSBDataFlag.WaitOne();
                if (mutUSBDataFlag != null) mutUSBDataFlag.ReleaseMutex();
                return tmpUSBDataFlag;
            }
            set
            {
                mutUSBDataFlag.WaitOne();
                tmpUSBDataFlag = value;
                if (mutUSBDataFlag != null) mutUSBDataFlag.ReleaseMutex();
            }
        }
        private bool bCDC_StopFlag;
        private System.Threading.Mutex Mutex_CDC_StopFlag = new System.Threading.Mutex();
        public bool bForceStopCDC {
            get{
                Mutex_CDC_StopFlag.WaitOne();
                if (Mutex_CDC_StopFlag != null) Mutex_CDC_StopFlag.ReleaseMutex();
                return bCDC_StopFlag;
            }
            set{
                Mutex_CDC_StopFlag.WaitOne();
                bCDC_StopFlag = value;
                if (Mutex_CDC_StopFlag != null) Mutex_CDC_StopFlag.ReleaseMutex();
            }
        }
        //-------------------------
        public void MultiDev_SendMSG(IntPtr hWnd, enWM_MSG Msg, IntPtr wParam, IntPtr lParam) {
            // SendMessage blocks the calling thread until the target window procedure returns; the
            // returned value is discarded.
            SendMessage(hWnd, Msg, wParam, lParam);
        }
        public void MultiDev_SendMSG(IntPtr hWnd, enWM_MSG Msg, IntPtr wParam, string lParam) {
            SendMessage(hWnd, Msg, wParam, lParam);
        }
        public void MultiDev_SendMSG(IntPtr hWnd, enWM_MSG Msg, string wParam, string lParam) {
            SendMessage(hWnd, Msg, wParam, lParam);
        }
        public void MultiDev_SendMSG(IntPtr hWnd, enWM_MSG Msg, string wParam, int lParam) {
            SendMessage(hWnd, Msg, wParam, lParam);
        }
        public void MultiDev_PostMSG(IntPtr hWnd, enWM_MSG Msg, IntPtr wParam, IntPtr lParam) {
            // The returned value is discarded, so callers get no indication of whether the message
            // was queued.
            PostMessage(hWnd, Msg, wParam, lParam);
        }
        public void MultiDev_PostMSG(bool bIsConsoleMode , params object[] _para) {
        }
        public void MultiDev_SendMSG(bool bIsConsoleMode, params object[] _para) {
        }
        //-------------------------
        /// <summary>
        /// Enum  Name to memory
        /// </summary>
        public SortedList ICMemory = new SortedList();

        /// <summary>
        /// Writes in32Val into the table by position: the n-th value of enum T, in the order
        /// Enum.GetValues returns them (sorted by unsigned value), receives in32Val[n]. It returns
        /// false at the first member whose upper-case name is not already a key, leaving earlier
        /// entries written. in32Val needs at least as many entries as T has values, or indexing
        /// throws. Example: enum {A=0,B=1} with keys A and B present, new[]{5,7} stores A=5, B=7
        /// and returns true.
        /// </summary>
        public bool SetVal<T>(int[] in32Val)
        {
            Type enumType = typeof (T);
            // Every C# enum has System.Enum as its direct base type; any other T throws before the
            // table is touched.
            if ( enumType.BaseType != typeof(Enum) ) {
                throw new ArgumentException("T must be of type System.Enum");
            }
            var aryName = Enum.GetValues(enumType);
            var enumValList = new List<T>(aryName.Length);
            enumValList.AddRange(aryName.Cast<object>().Select(val => (T) Enum.Parse(enumType, val.ToString())));
            int idx = 0;
            foreach (T val in enumValList)
            {
                string tmpStr = val.ToString().ToUpper();
                if (!ICMemory.ContainsKey(tmpStr))
                    return false;
                ICMemory[tmpStr] = in32Val[idx++];
            }
            return true;
        }
        /// <summary>
        /// Updates an existing key only; an unknown name is not added and the call returns false,
        /// so keys must first come from AddVab or ProtocolEnumType.
        /// </summary>
        public bool SetVal(string strVab, int in32Val)
        {
            strVab = strVab.ToUpper();
            bool retVal = false;
            if (ICMemory.ContainsKey(strVab))
            {
                ICMemory[strVab] = in32Val;
                retVal = true;
            }
            return retVal;
        }
        public int GetVal(string strVab)
        {
            // Semicolons and colons are removed as well as case folded, so "reg1;" and "REG1:"
            // both find REG1. A missing key returns 0, the same as a stored 0.
            strVab = strVab.ToUpper().Replace(";","").Replace(":", "");
            if (!ICMemory.ContainsKey(strVab))
                return 0;
            // The cast holds because every method here stores a boxed int.
            return (int)ICMemory[strVab];
        }
        public int GetVal(object Var)
        {
            // Uses the object's ToString text, so an enum member looks up its own name; unlike the
            // string overload, ';' and ':' are kept.
            string strVab= Var.ToString();
            strVab = strVab.ToUpper();
            if (!ICMemory.ContainsKey(strVab))
                return 0;
            return (int)ICMemory[strVab];
        }
        /// <summary>
        /// Adds the upper-cased name with value 0 only when it is absent; an existing key keeps its
        /// value and the call returns false.
        /// </summary>
        public bool AddVab(string strVab)
        {
            bool retVal = false;
            strVab = strVab.ToUpper();
            if (!ICMemory.ContainsKey(strVab))
            {
                ICMemory.Add(strVab, (int)0);
                retVal = true;
            }
            return retVal;
        }

        public bool AddVab(string strVab , int in32Val)
        {
            bool retVal = false;
            strVab = strVab.ToUpper();
            if (!ICMemory.ContainsKey(strVab))
            {
                ICMemory.Add(strVab, (int)in32Val);
                retVal = true;
            }
            return retVal;
        }
        //-------------------------
        /*  enum expand Format
         *     not Enum      ==> output String
         *     int/byte type ==> %X02H
         *     Enum   type   ==> convert value %X02H
         */
        public string SendCMD_Format(params object[] aryTemp)
        {
            // Numbers are written as 0x plus at least two upper-case hex digits and a comma,
            // strings as-is with a comma. Example: SendCMD_Format(10, "AB", (byte)255) gives
            // "0x0A,AB,0xFF,". Array elements are joined with commas but get no comma after the
            // last one.
            string retVal = "";
            foreach (object val in aryTemp)
            {
                // A boxed enum can be unboxed straight to int only when its underlying type is
                // int. Types not listed fall to the last branch, which unboxes to uint, so there
                // the argument must be a boxed uint.
                if ( val.GetType().IsEnum  )
                    retVal += string.Format("0x{0:X2},", (int) val);
                else if (val.GetType().Equals(typeof(int)))
                    retVal += string.Format("0x{0:X2},", (int)val);
                else if (val.GetType().Equals(typeof(int[])))
                    retVal += string.Join(",", ((int[])val).Select(x=> string.Format("0x{0:X2}", x)).ToArray());
                else if (val.GetType().Equals(typeof(string)))
                    retVal += string.Format("{0},", val);
                else if (val.GetType().Equals(typeof(byte)))
                    retVal += string.Format("0x{0:X2},", val);
                else if (val.GetType().Equals(typeof(byte[])))
                    retVal += string.Join(",", ((byte[])val).Select(x => string.Format("0x{0:X2}", x)).ToArray());
                else
                    retVal += string.Format("0x{0:X2},", (uint)val);
            }
            if (retVal.LastIndexOf(",") == retVal.Length)
                return retVal.Remove(retVal.Length - 1, 1);
            return retVal;
        }


        /// <summary>
        /// Protocol parser JSON data add to memory
        /// </summary>
        /// <param name="inenumType"></param>
        /// <param name="iSize"></param>
        public void ProtocolEnumType(Type inenumType, int iSize)
        {
            // Enum.GetName finds the member whose value equals iSize and uses its name as the
            // prefix for iSize numbered keys: a member BUF = 3 adds BUF0, BUF1 and BUF2 with value
            // 0. With no such member the prefix is null, which string.Format writes as empty,
            // giving keys 0, 1 and 2.
            string preName = System.Enum.GetName(inenumType, iSize);
            for (int idx = 0; idx < iSize; ++idx)
                AddVab(string.Format("{0}{1}", preName, idx),0);
        }
        /// <summary>
        /// Protocol parser JSON data add to memory
        /// </summary>
        /// <param name="inenumType"></param>
        public void ProtocolEnumType(Type inenumType)
        {
            // Adds every member name with value 0; names already in the table keep their current
            // values because AddVab skips duplicates.
            string[] aryNames = Enum.GetNames(inenumType);
            foreach (string Name in aryNames)
                AddVab(Name, 0);
        }

        #endregion
    }
}
