/*
 * Runs Form1 on an STA thread; its Load handler does all the work, then exits the process.
 */
using System;
using System.Windows.Forms;

namespace Call_ITS
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
