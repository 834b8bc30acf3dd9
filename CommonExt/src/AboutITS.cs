/*
 * Provides static version constants, a thin wrapper over two native logging functions in
 * CommonFlow.dll, and Log_Ctrl, which writes a timestamped UTF-8 text log and can echo each
 * message to the console. A Log_Ctrl is used in three steps: the constructor picks the path and,
 * when logging is on, creates the file; Write is then called any number of times; CloseFile
 * releases the file. Both the file and the console echo go through Write.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace CommonExt
{
    /// <summary>
    /// These are public static fields, not readonly, so any caller can replace these Version values
    /// at runtime.
    /// </summary>
    public static class VersionInfo
    {
        public static Version ProfileVersion = new Version(1, 0, 3, 14);

        public static Version Compatible_BridgeVersion = new Version(3, 1, 0, 0);

        public static Version CurrentDetect_BridgeVersion = new Version(3, 1, 1, 0);

        public static Version Pen_BridgeVersion = new Version(3, 1, 4, 0);

        /// <summary>
        /// 捕獲畫線
        /// </summary>
        public static Version SupportPaintReplay = new Version(0, 0, 1, 0);
        /// <summary>
        /// 捕獲CDC
        /// </summary>
        public static Version SupportCDCReplay = new Version(0, 0, 1, 0);

    }

    public class CommonFlowLog
    {
        /// <summary>
        /// The MarshalAs attributes override the Unicode CharSet for each parameter: set_log_fwrite
        /// receives its text as an ANSI LPStr, while set_log_fopen receives its path as a wide
        /// LPWStr.
        /// </summary>
        [DllImport("CommonFlow.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void set_log_fwrite([MarshalAs(UnmanagedType.LPStr)] string str);

        [DllImport("CommonFlow.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern System.Int32 set_log_fopen([MarshalAs(UnmanagedType.LPWStr)] string filename);

        /// <summary>
        /// The Int32 returned by set_log_fopen is not passed back to the caller.
        /// </summary>
        public void OpenFile(String fileName)
        {
            set_log_fopen(fileName);
        }

        public void WriteLog(String sContent)
        {
            set_log_fwrite(sContent);
        }

    }

    public class Log_Ctrl
    {
        private Boolean m_show;
        private Boolean m_bEnable_log;


        /// <summary>
        /// Stays null when logging is disabled; AddText and CloseFile check m_bEnable_log before
        /// they touch it.
        /// </summary>
        private System.IO.FileStream m_fs_log = null;


        public void Set_m_show(Boolean show)
        {
            m_show = show;
        }


        /// <summary>
        /// The initializer runs before the constructor body. The empty-path branch appends to this
        /// value, and the other two branches replace it.
        /// </summary>
        private String m_str_log_path = System.IO.Directory.GetCurrentDirectory();



        public Log_Ctrl(Boolean log, String log_path, Boolean show)
        {
            m_bEnable_log = log;
            string sTime = System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");
            // Path choice: for a relative log_path such as "logs", the result is
            // Tool_CurrentDirectory followed directly by "logs\ITS_Log_<sTime>.txt", with no
            // separator added between them; a rooted path simply gets "\ITS_Log_<sTime>.txt"
            // appended.
            if (log_path == "")
                m_str_log_path += String.Format("\\ITS_Log_{0}.txt", sTime);
            else
                if (!System.IO.Path.IsPathRooted(log_path))
                    m_str_log_path = String.Format("{0}{1}\\ITS_Log_{2}.txt", ITS_Directory.Tool_CurrentDirectory, log_path, sTime);
                else
                    m_str_log_path = String.Format("{0}\\ITS_Log_{1}.txt", log_path, sTime);

            if (m_bEnable_log)
            {
                if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(m_str_log_path)))
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(m_str_log_path));
                // File.Create is given a fresh file, so a second logger that starts within the
                // same second on the same path wipes the first one's log.
                if (System.IO.File.Exists(m_str_log_path))
                    System.IO.File.Delete(m_str_log_path);
                m_fs_log = System.IO.File.Create(m_str_log_path);
            }
            m_show = show;
        }


        /// <summary>
        /// 在日志文件中追加日志
        /// 参 数： String str 写入的内容
        /// 返回值： void
        /// </summary>
        public void Write(String str)
        {
            try
            {
                if (m_show)
                {
                    // The console encoding is set again on every write while echo is on; without a
                    // byte-order mark, which Mono writes to the output each time it is set.
                    System.Console.OutputEncoding = new UTF8Encoding(false);//为了支持打印中文
                    Console.Write(str);
                }

                AddText(str);
            }
            catch (System.Exception e)
            {
                // Every exception from the console echo or the file write is printed here and
                // swallowed, so Write does not throw.
                System.Console.WriteLine("Log write failed, err: {0}", e.ToString());
            }
        }


        private void AddText(String value)
        {
            if (m_bEnable_log)
            {
                // GetBytes never emits the byte-order mark, even though the encoding is built with
                // one, so the log file is written without a BOM.
                byte[] info = new UTF8Encoding(true).GetBytes(value);
                m_fs_log.Write(info, 0, info.Length);
            }
        }

        public void CloseFile()
        {
            if (m_bEnable_log)
            {
                // After this call, further writes throw on the closed stream, and Write catches
                // and prints that exception.
                m_fs_log.Close();
            }
        }
    }

}
