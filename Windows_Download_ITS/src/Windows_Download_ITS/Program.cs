/*
 * Starts the Windows Forms message loop on an STA thread, showing a MainFrom window built from the
 * command-line arguments.
 */
using System;
using System.Windows.Forms;

namespace Windows_Download_ITS
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainFrom(args));
        }
    }
}
