/*
 * Starts the tool in one of two modes, chosen by the number of arguments. With no arguments it
 * opens MainForm interactively. With four or more it runs the automatic generation step headless,
 * and with one to three it exits with code 1. Before Main runs, the static constructor sets
 * WinForms rendering and hooks a resolver that looks for missing DLLs in a dll or MP_dll folder,
 * either beside the executable or one level up.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using LogAnalysisTool_Lib;
using LogAnalysisTool_Lib.Func;


namespace LogAnalysis_Tool
{
    static class Program
    {
        /// <summary>
        /// Chooses how a missing DLL is reported: a message box when true, the console otherwise.
        /// </summary>
        static bool ui = true;

        [DllImport("kernel32")]
        private static extern IntPtr LoadLibrary(string dllToLoad);
        [DllImport("kernel32")]
        public static extern int GetSystemDefaultLCID();

        /// <summary>
        /// The static constructor runs before Main, so the resolver is registered before any
        /// library type is used.
        /// </summary>
        static Program()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve); //Load .dll

        }
        //Load .dll
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // "\\\\" is two backslash characters, and a name containing them is declined at once.
            if (args.Name.Contains("\\\\"))
                return null;

            var assemblyToSearch = new AssemblyName(args.Name);
            string sPath = ""; 
            string sName = assemblyToSearch.Name;
            // Satellite resource and serializer assemblies are never probed. Returning null lets
            // the runtime handle them its own way.
            if (sName.Contains(".resources") || sName.Contains(".XmlSerializers"))
            {
                return null;
            }

            string sFolder_Rule = @"\dll\";
            // "..\\MP_dll" is checked relative to BaseDirectory, which means the parent folder.
            // Finding it switches both probes to MP_dll.
            if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "..\\MP_dll"))
            {
                sFolder_Rule = @"\MP_dll\";
            }

            // For example, a BaseDirectory of X\bin\ gives X\bin\dll\Name.dll here, because
            // GetDirectoryName drops the trailing separator. The second probe then tries
            // X\dll\Name.dll.
            sPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + sFolder_Rule + sName + ".dll";

            if (File.Exists(sPath))
                return Assembly.LoadFile(sPath);

            sPath = Directory.GetParent(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory)) + sFolder_Rule + sName + ".dll";
            
            if (File.Exists(sPath))
                return Assembly.LoadFile(sPath);

            string sInfo = string.Format("{0}\r\n", sPath);
            if (ui)
            {
                Form form = new Form();
                form.TopMost = true;
                MessageBox.Show(form, string.Format("Dll not found! ===> {0}", sInfo), "Load .dll Fail", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                Console.Write(string.Format("Dll not found! ===> {0}", sInfo));
            }
            // Returning null makes the load of that assembly fail.
            return null;
        }



        [STAThread]
        static int Main(string[] args)
        {            
            string[] PassArgu = args;   //for MessageBox.Show(args), args is String[] cannot convert to string

            // Four or more arguments select the automatic path, which reads args[0] to args[3];
            // one to three arguments are reported as incomplete and the tool exits.
            if (PassArgu.Count() == 0)
            {
                // Marks the run as interactive with no assigned profile before the form opens.
                GBV.m_AssignProfile = false;
                GBV.m_run_ui = true;
                Application.Run(new MainForm());
            }
            else if (PassArgu.Count() < 4)
            {
                Console.WriteLine(string.Format("Four arguments are required, {0} given.", PassArgu.Count()));
                return 1;
            }
            else 
            {
                LogAnlaysisTool_Func _funLA = new LogAnlaysisTool_Func();
                // Only args[0] to args[3] are passed on, and any further arguments are ignored.
                _funLA.RunAutoGen(args[0], args[1], args[2], args[3]);
                return 0;
            }

            // Reached only from the UI branch, once Application.Run returns after MainForm closes.
            return 0;
        }


    }
}
