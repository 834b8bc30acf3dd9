using System;
using FuncMethodCmd;
using ITS_Console;

namespace ITS_Console
{
    /// <summary>
    /// Struct : _upgrade_info
    /// Information : This data describes a firmware upgrade.
    /// </summary>
    public struct _upgrade_info
    {
        /// <summary>
        /// The flag is for func of upgrade firmware
        /// </summary>
        public bool b_upgrade;

        /// <summary>
        /// The flag used to force upgrading
        /// </summary>
        public bool b_force;

        /// <summary>
        /// The flag used to check firmware version only
        /// </summary>
        public bool b_check_fw;

        /// <summary>
        /// The string of hex file name / path
        /// </summary>
        public string hex;
        public string tpl_file;
        /// <summary>
        /// Specify the pid that will be upgraded
        /// </summary>
        public ushort us_pid;
    }

    /// <summary>
    /// Struct : console_ctl
    /// Information : This data is used to control the console.
    /// </summary>
    public struct console_ctl
    {
        /// <summary>
        /// The flag of log begin
        /// </summary>
        public bool b_log;

        /// <summary>
        /// The flag of stress test
        /// </summary>
        public bool b_stressTest;

        /// <summary>
        /// The string of log path
        /// </summary>
        public string str_log_path;

        /// <summary>
        /// The string container for commands to transfer console to excute that
        /// </summary>
        public string[] str_cmd;

        /// <summary>
        /// The mode of running tool
        /// </summary>
        public int mode;

        /// <summary>
        /// The flag for log time
        /// </summary>
        public bool b_log_time;

        /// <summary>
        /// The flag for pause
        /// </summary>
        public bool b_pause;

        /// <summary>
        /// The delay time
        /// </summary>
        public int i_delay_time;

        /// <summary>
        /// Tell tool with upgrade info
        /// </summary>
        public _upgrade_info upgrade_info;
    }

    /// <summary>
    /// The enum container of CMDs we can get from console
    /// </summary>
    public enum enCMD_List
    {
        /// <summary>
        /// Value 0 with no alias; it is the default when no command is recognised.
        /// </summary>
        None,

        /// <summary>
        /// Aliases marked true here come with forms that carry a value, such as "/delay=" or
        /// "/cmd="; plain switches are marked false.
        /// </summary>
        [CommandAlias(true, "/delay=")]
        delay,

        [CommandAlias(false, "/i", "/info", "-info")]
        infomation,

        [CommandAlias(true, "/cmd=")]
        cmdline,

        [CommandAlias(false, "/getmode")]
        getmode,

        [CommandAlias(true, "/setmode")]
        setmode,

        [CommandAlias(true, "/touch")]
        touch_switch,

        /// <summary>
        /// This alias is a file extension rather than a switch: it is matched at the end of the
        /// argument, so an argument naming a hex file selects the upgrade command.
        /// </summary>
        [CommandAlias(true, ".hex")]
        upgrade,

        [CommandAlias(true, "/chkic=")]
        check_mcu,

        [CommandAlias(false, "/sw_rst")]
        sw_rst,

        [CommandAlias(true, "/sensortest")]
        sensortest,

        [CommandAlias(false, "/call_its")]
        call_its,

        [CommandAlias(true, "/cdc")]
        cdc,

        [CommandAlias(true, "/wait_hover")]
        wait_hover,

        [CommandAlias(true, "/wait_pen")]
        wait_pen,

        [CommandAlias(false, "/get_protocol", "-get_protocol")]
        GetProtocol
    };

    /// <summary>
    /// The enum container of parameters associated with the CMDs we can get from console
    /// </summary>
    [FlagsAttribute()]
    public enum enCMD_Parms_List
    {
        /// <summary>
        /// Each option is a separate bit so several can be given at once, e.g. log | log_time =
        /// 0x09. Zero must stay None.
        /// </summary>
        None = 0x00,

        [CommandAlias(false, "/log", "-log")]
        log = 0x01,

        [CommandAlias(false, "/stresstest", "-stresstest")]
        stress_test = 0x02,

        [CommandAlias(false, "/p", "/pause", "-pause")]
        pause = 0x04,

        [CommandAlias(false, "/log_time")]
        log_time = 0x08,

        [CommandAlias(false, "/hide")]
        minimize = 0x10,

        /// <summary>
        /// Marked true like the valued commands, since a log path follows the switch.
        /// </summary>
        [CommandAlias(true, "/path", "/log_path", "-log_path")]
        logpath = 0x20,

        /// <summary>
        /// The check-only and force upgrade options map to b_check_fw and b_force in _upgrade_info.
        /// </summary>
        [CommandAlias(false, "/c", "/check")]
        upgrade_checkonly = 0x40,


        [CommandAlias(false, "/f", "/force")]
        upgrade_force = 0x80,


        [CommandAlias(false, "/h", "/help")]
        help = 0x100,

        /// <summary>
        /// The highest bit in use; the next option needs 0x400 so it does not overlap an existing
        /// flag.
        /// </summary>
        [CommandAlias(true, "/pid=")]
        pid = 0x200
    }

}
