using System;

namespace ITS_Console
{
    static class Program
    {
        /// <summary>
        /// The tool runs as the command line tool; ConsoleClass.Run ends the process with the
        /// ErrorCodes value of the commands.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            CommonExt.StaticVar._ITSTool_Var = CommonExt.enMode.Console_Mode;
            new ConsoleClass().Run(args);
        }
    }
}
