/*
 * Writes console messages and a single-line progress counter, with one shared lock so concurrent
 * callers never interleave their output.
 */
using System;

namespace ThirdPartyTools
{
    /// <summary>
    /// 主控台模式的訊息輸出
    /// </summary>
    public static class _ITS_Console_
    {
        public enum MsgType
        {
            Normal,
            Message,
            Error,
            BarEmployee,
            /// <summary>
            /// Progress is an alias with the same value as BarEmployee (3), so TextMsg continues
            /// from it at 4.
            /// </summary>
            Progress = BarEmployee,
            TextMsg,
            Var_Control,
            STDOUT,
            Ctrl_Cmd_ShowMsg,
            messager_dbg,
        }

        public enum BarEmployee
        {
            First,
            FWUpdate,
            CrtlCmd,
            Progress_BarA,
        }

        private static readonly object m_Lock = new object();

        public static void _Message(MsgType type, string strMsg)
        {
            lock (m_Lock)
            {
                // Only Error goes to standard error; every other type goes to standard output.
                if (type == MsgType.Error)
                    Console.Error.Write(strMsg);
                else
                    Console.Write(strMsg);
            }
        }

        public static void _Message(MsgType type, BarEmployee bar, int iProgress)
        {
            // The leading carriage return rewrites the same line, and {1,3} pads the percentage to
            // three characters, e.g. FWUpdate :  42%.
            lock (m_Lock)
                Console.Write("\r{0} : {1,3}%", bar, iProgress);
        }
    }

    public static class clsParading
    {
    }
}
