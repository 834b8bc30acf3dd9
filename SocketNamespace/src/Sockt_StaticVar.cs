/*
 * Holds the enums, constants and Win32 interop shared by the socket classes, plus a List<T> that
 * the rest of the namespace uses in place of the generic one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SocketNamespace
{
    public enum enStatus
    {
        Idle = 0,
        Upload = 1,
        Download = 2,
    }

    public enum enICON
    {
        Icon_KickClient = 0xF00D,
        Icon_Stop = 0xF28E,
        Icon_Cloud = 0xf0c2,
        Icon_CloudDownload = 0xF0ED,
        Icon_CloudUpload = 0xf0ee,
        Icon_Connected = 0x585CB,
        Icon_SendMessage = 0xF1D9,
        Icon_SendAttachFile = 0xE016,
    }

    /// <summary>
    /// Private window message ids that start at WM_USER (0x400), running from WM_Message = 0x401 to
    /// WM_RetryConnectServer = 0x404. ClassProtocol sends WM_Message with an enColor, WM_Receiving
    /// with the peer IP and 0, and WM_RetryConnectServer with a SocketError code.
    /// </summary>
    public enum enSocketWM_MSG
    {
        WM_USER = 0x400,
        WM_Message = WM_USER + 1,
        WM_ComboxItem = WM_USER + 2,
        WM_Receiving = WM_USER + 3,
        WM_RetryConnectServer = WM_USER + 4,
    }

    public enum enTestResult
    {
        [Description("PASS")]
        PASS = 0,
        [Description("NG")]
        NG = 1,
        [Description("NT")]
        NT = 2,
    }

    /// <summary>
    /// Passed as the lParam of WM_Message and as the second argument of MessageShow_Delegate.
    /// </summary>
    public enum enColor
    {
        Pass = 0,
        Error = 1,
        Normal = 2,
    }

    public static class Socket_StaticVar
    {
        #region
        /// <summary>
        /// The application's base directory, read once when the class is first used.
        /// </summary>
        public static readonly string CurrentDomain = string.Format("{0}", AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
        public static readonly string TraceFile = "Trace.log";
        public static readonly long UnknownRev = 99999;

        public static readonly string strTestList = "TestList";
        public static readonly string ComplierDetail = "Complier_Detail.txt";
        public static readonly string BuildPackageDetail = "BuildPackage_Detail.txt";
        public static readonly string ExportTrunkDetail = "ExportTrunk_Detail.txt";
        public static readonly string CheckOutDetail = "CheckOut_Detail.txt";
        public static readonly string CancelDetail = "Cancel_Detail.txt";
 
        /// <summary>
        /// CharSet.Unicode passes string arguments as UTF-16 pointers that are valid only during
        /// the call; SendMessage blocks until the target window has handled the message, so the
        /// receiver must copy the text at that point.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, enSocketWM_MSG msg, string wParam, string lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, enSocketWM_MSG msg, string wParam, Int32 lParam);
        #endregion
    }

    public enum enTestReport
    {
        Clear = 0,
        New = 1,
        IsExist = 2,
    }

    /// <summary>
    /// Replaces the generic List&lt;T&gt; for all code in SocketNamespace. Its Add hides rather
    /// than overrides the base method, so duplicates are skipped only when the call goes through
    /// this type, as with collection initializers; AddRange and Insert keep duplicates. Contains
    /// makes each Add a linear scan, and adding "a", "b", "a" leaves two items.
    /// </summary>
    class List<T> : System.Collections.Generic.List<T>
    {
        internal virtual void Add(T item)
        {
            if (!this.Contains(item))
            {
                base.Add(item);
            }
        }
    }
}
