using System;
using System.Windows.Forms;
using CommonExt;

namespace ITS_Studio
{
    static class Program
    {
        /// <summary>
        /// Starts the main window; an optional argument names the sensor-test profile to load.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            StaticVar.g_Lang = enLangTable.LANG_ENGLISH;
            Application.Run(new ITS_Tool(args.Length > 0 ? args[0] : ""));
        }
    }
}
