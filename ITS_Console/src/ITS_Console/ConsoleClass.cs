/*
 * Turns command-line switches into flags on the inherited m_cmd object, sets up logging, then
 * passes the leftover arguments to Action and ends the process with its result code. Run calls
 * cmd_init before any switch writes to m_cmd. Help output comes from the enCMD_List aliases and
 * the m_Commandline table. FuncParams pairs a string predicate with an action that returns
 * ErrorCodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Reflection;

using CommonExt;
using FuncMethodCmd;

namespace ITS_Console
{
    public class FuncParams
    {
        /// <summary>
        /// Predicate tested against a string; Action runs with that string and extra arguments.
        /// </summary>
        public Func<string, Boolean> Condition { get; set; }
        public Func<string, object[], ErrorCodes> Action { get; set; }
        public FuncParams(Func<string, Boolean> condition, Func<string, object[], ErrorCodes> action)
        {
            this.Condition = condition;
            this.Action = action;
        }
    }

	public class ConsoleClass : ConsoleFunsClass
    {
        public ConsoleClass() {}

        private void HelpFunction() {
            StringBuilder sb = new StringBuilder();
            string help_str = "CMD ";
            // IsLiteral keeps only the enum's named constants and drops its instance value field,
            // so GetValue(null) below is valid.
            List<FieldInfo> cmdinfo_fields = typeof(enCMD_List).GetFields().Where(f => f.IsLiteral).ToList();
            enCMD_List en_cmd;
            foreach(var item in cmdinfo_fields) {
                en_cmd = (enCMD_List)item.GetValue(null);
                help_str += string.Join(",", CommandExtensions.GetCommandAliases(en_cmd));
            }
            sb.AppendLine(help_str + "\n");
            foreach(KeyValuePair<enCMD_List, string> kv in m_Commandline) {
                // Names are padded to 15 columns so the descriptions line up.
                sb.AppendLine((kv.Key).ToString().PadRight(15, ' ') + kv.Value);
            }

            Console.WriteLine(sb.ToString());
        }

        public void Run(string[] args) {
            CommonExt.CustomID id = CommonExt.CustomID.Unknown;
            IntPtr consoleWindow = GetConsoleWindow();
            
            string str = "";
            str += "\r\n-------------[Windows Console ITS V" + ConsoleClass.GetAppVersion(id) + "]-------------\r\n";
            StaticVar.ITS_ToolVer = ConsoleClass.GetProductVersion();
            cmd_init();
            // The common flow is used unless a directory named NoFwUpgradeCommonFlow exists in the
            // working directory.
            m_use_commonflow = !Directory.Exists("NoFwUpgradeCommonFlow");
            List<string> iter_list = new List<string>();
			enCMD_Parms_List parse_params;
            // Recognized switches set flags; every other argument is kept, in order, for Action.
            foreach (string arg in args) {
                parse_params = arg.ParseCommandParms();
                switch (parse_params) {
                    case enCMD_Parms_List.log: m_cmd.b_log = true; break;
                    case enCMD_Parms_List.stress_test: m_cmd.b_stressTest = true; break;
                    case enCMD_Parms_List.pause: m_cmd.b_pause = true; break;
                    case enCMD_Parms_List.log_time: m_cmd.b_log_time = true; break;
                    // Minimizes the console window.
                    case enCMD_Parms_List.minimize: ShowWindow(consoleWindow, 2); break;
                    case enCMD_Parms_List.logpath: 
                        m_cmd.b_log = true;
                        // Takes the text after the first '=', so "/logpath=out" gives "out".
                        string path = arg.Trim().Split('=')[1];
                        m_cmd.str_log_path = path;
                        break;
                    case enCMD_Parms_List.pid:
                        // Hex form is tried first: "/pid=0x1A2B" captures "1A2B", parsed as 6699;
                        // the ushort cast drops bits above 65535.
                        Match pid_match = Regex.Match(arg, @"(?<=/pid=0x)(\w*)");
                        if (pid_match.Groups[0].ToString() != "")
                            m_cmd.upgrade_info.us_pid = (ushort)Int32.Parse(pid_match.Groups[0].ToString(), System.Globalization.NumberStyles.HexNumber);
                        else {
                            // Decimal fallback: "/pid=4660" gives 4660.
                            pid_match = Regex.Match(arg, @"(?<=/pid=)(\w*)");
                            m_cmd.upgrade_info.us_pid = (ushort)Int32.Parse(pid_match.Groups[0].ToString());
                        }
                        break;
                    case enCMD_Parms_List.upgrade_force: m_cmd.upgrade_info.b_force = true; break;
                    case enCMD_Parms_List.upgrade_checkonly: m_cmd.upgrade_info.b_check_fw = true; break;
                    case enCMD_Parms_List.help: HelpFunction(); break;
                    default: iter_list.Add(arg); break;                    
                }
            }

            // Logging is set only after all switches are read, so logpath and log_time take effect
            // whatever their position.
            StaticVar.SetLogCtrl(m_cmd.b_log, m_cmd.str_log_path, m_cmd.b_log_time);

            // USB device notifications are registered only when the tool is not in auto mode.
            if (StaticVar._ITSTool_Var != CommonExt.enMode.auto)
            {
                RegisterUsbDeviceNotification(GetConsoleWindow());
            }

            StaticVar.LogWrite(ConsoleLogType.LogFile, str);
            StaticVar.LogWrite(ConsoleLogType.Normal, "Batch Cmd: ");
            StaticVar.LogWrite(ConsoleLogType.LogFile, string.Join(" ", args));
            StaticVar.LogWrite(ConsoleLogType.LogFile, "\r\n\r\n");

            int iResultCode;
            {
                // The result of Action becomes the process exit code; with the pause switch the
                // console waits for ENTER before exiting.
                iResultCode = Action(iter_list, m_cmd);
                if (m_cmd.b_pause)
                {
                    StaticVar.LogWrite(ConsoleLogType.LogFile, "\r\nPress ENTER to exit...");
                    Console.ReadLine();
                }
                Environment.Exit(iResultCode);
            }
        } // Run

    } // Class
}
