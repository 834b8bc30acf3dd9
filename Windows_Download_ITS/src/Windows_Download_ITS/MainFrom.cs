/*
 * Windows Forms front end that downloads tools, or updates an installed tool, from a web server.
 * The constructor runs startup in a fixed order: firewall rule, connection check with a ping-based
 * timeout retry, self-update, download and parse of two user XML databases, then, by argument
 * count, either a standalone download session or an update session set up from args. MainFrom_Load
 * fills the checklist from GlobeVar.m_UpdateInfo. Confirm starts download_bgworker, whose work and
 * completion handlers download, unzip, back up, restore and relaunch, while the Download button
 * runs ShowBusy on its own thread to fetch checked items. State is shared through GlobeVar and
 * fields such as m_its_rev, m_tabIdx, m_run_alone and m_queue_tools.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Text;

using Windows_Download_ITS.Fun;

namespace Windows_Download_ITS
{
    public partial class MainFrom : Form
    {
        /// <summary>
        /// Each startup step depends on the one before: the title must carry the version before
        /// DownloadTools is built from it, Judge_IP_From must set m_RootUrl before any download,
        /// and the tool list must be parsed before the argument branch searches it. Argument
        /// positions as read below: args[0] tool exe name, args[1] current revision, args[2] tab
        /// index, args[3] status, args[4] auto flag.
        /// </summary>
        public MainFrom(string[] args)
        {
            InitializeComponent();

            // Logging is switched on only when an MDbg folder exists under the target path, and
            // the previous log file is removed first so each such run starts a fresh log.
            if (Directory.Exists(GlobeVar.m_sTargetPath + "MDbg"))
            {
                if (System.IO.File.Exists(GlobeVar.m_logpath))
                    System.IO.File.Delete(GlobeVar.m_logpath);
                GlobeVar.m_enalbe_log = true;
            }

            if (args.Count() != 0)
            {
                string sArgs = "";
                foreach ( var item in args )
                {
                    sArgs += item + " ";
                }
                GlobeVar.WriteLog(string.Format("[Info]     Args: {0}", sArgs));
            }
            else
            {
                GlobeVar.WriteLog(string.Format("[Info]     Args: N/A"));
            }
            
            //檢查自己是否使用Firewall通行
            string szExePath = System.Reflection.Assembly.GetEntryAssembly().Location;
            // When the executable has no firewall entry, only an administrator run can add one; a
            // non-admin run carries on but clears m_run_atAdmin, so a later connection failure can
            // tell the user that admin rights are needed.
            if (!AddFirewall.FirewallManager.CheckAppUseFirewall(szExePath))
            {
                GlobeVar.WriteLog(string.Format("[Info]     Windows_Downlod_Tool is not included in fireware manifest."));
                // IsAdministrator decides between recording the missing rights and trying to add
                // the rule.
                if (!IsAdministrator())
                {
                    GlobeVar.WriteLog(string.Format("[Info]     Didn't lanuch Windows_Downlod_Tool by administror"));
                    m_run_atAdmin = false;
                }
                else
                {
                    GlobeVar.WriteLog(string.Format("[Info]     Lanuch Windows_Downlod_Tool by administror"));
                    string err_msg = "";
                    // err_msg is filled through ref by the failed call; it is logged, shown, and
                    // the process ends, because later downloads depend on network access.
                    if (!AddFirewall.FirewallManager.NetFwAllowAppsAll(szExePath, ref err_msg))
                    {
                        GlobeVar.WriteLog(string.Format("[Error]     {0}", err_msg));
                        fm_CustomMessageBox msg = new fm_CustomMessageBox(err_msg,MessageBox_Status.Warning);
                        msg.ShowDialog();
                        Environment.Exit(0);
                        return;
                    }
                }
            }
            else
            {
                GlobeVar.WriteLog(string.Format("[Info]     Windows_Downlod_Tool is included in fireware manifest."));
            }

            // The window title gets " V." plus the product version of the executing assembly's
            // file and " RELEASE" appended.
            Assembly assembly = Assembly.GetExecutingAssembly();
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
            string sVersion = " V." + fileVersionInfo.ProductVersion + " RELEASE";
            this.Text += sVersion;
            GlobeVar.WriteLog(string.Format("[Info]    {0} {1}", sVersion, "1"));

            //清除陣列
            GlobeVar.m_UpdateInfo.Download_List = new List<Item_CV>();
            //加入Check List
            m_download_chklistDlg.MountMyForm(splitContainer5.Panel1);

            //建立子執行緒執行動作(下載、更新、移動檔案....等)
            download_bgworker.DoWork += new DoWorkEventHandler(download_dowork);
            //建立子執行緒完成後觸發事件
            download_bgworker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(download_Completed);
            download_bgworker.WorkerSupportsCancellation = true;
            
            // Built only after the title is final, because DownloadTools receives this.Text when
            // it is constructed.
            m_downloadTools = new DownloadTools(this.Text,this);
            // 檢查連線是否可上網
            if (!Judge_IP_From())
            {
                
                // After a failed first check the user is warned and fm_Ping measures a round trip;
                // an m_ret_timeout of -1 is treated as no reply at all.
                fm_CustomMessageBox msg = new fm_CustomMessageBox("Please make sure that you're connected to the internet", MessageBox_Status.Warning);
                msg.ShowDialog();
                fm_Ping ping_dlg = new fm_Ping();
                ping_dlg.ShowDialog();
     
                GlobeVar.WriteLog("Ping Time:" + ping_dlg.m_ret_timeout);
                
                // Only a measured time longer than the current timeout earns a retry: it is stored
                // plus 1000 ms and saved to settings for later runs. E.g. timeout 3000 and ping
                // 4500 store 5500, and the retry then waits up to 6500 ms in Judge_IP_From. A
                // second failure, or no usable ping time, ends the process, with the admin warning
                // shown first when m_run_atAdmin is false.
                if (ping_dlg.m_ret_timeout != -1 && ping_dlg.m_ret_timeout > m_connection_timeout)
                {
                    Properties.Settings.Default.ping_timeout = ping_dlg.m_ret_timeout + 1000;
                    m_connection_timeout = Properties.Settings.Default.ping_timeout;
                    Properties.Settings.Default.Save();

                    if (!Judge_IP_From())
                    {
                        if (!m_run_atAdmin)
                        {
                            msg = new fm_CustomMessageBox("Warning: Administrator privileges are required", MessageBox_Status.Warning);
                            msg.ShowDialog();
                        }
                        Environment.Exit(0);
                    }
                }
                else
                {
                    if (!m_run_atAdmin)
                    {
                        msg = new fm_CustomMessageBox("Warning: Administrator privileges are required", MessageBox_Status.Warning);
                        msg.ShowDialog();
                    }
                    Environment.Exit(0);
                }
            }

            // 檢查自己的版本    
            if (args.Count() != 0)
            {
                GlobeVar.WriteLog(string.Format("[Info]     Start to check tool version --{0}",args));
            }
            // The self-update check runs only once the connection is known, and a false result
            // exits. args is passed by ref, so every later args.Count() test sees whatever the
            // call leaves in it.
            if (!m_Self_Renewal.Update_orNot(ref args))
            {
                Environment.Exit(0);
                return;
            }

            Thread.Sleep(1000);

            // 消除舊備份
            GlobeVar.WriteLog(string.Format("[Info]     DeleteDirectory --{0}", m_Self_Renewal.backup_folder));
            // The backup folder left by an earlier self-update is removed once the version check
            // is done.
            m_Self_Renewal.DeleteDirectory(m_Self_Renewal.backup_folder);

            // 下載並解析user_DB.xml
            GlobeVar.WriteLog(string.Format("[Info]     Download user_DB.xml"));
            // Both user databases are fetched without credentials and without progress display; a
            // failed fetch reports an error and closes the form.
            if (!DownloadFromWeb(GlobeVar.m_RootUrl, "User_DB.xml", GlobeVar.m_sTargetPath, false, false))
            {
                GlobeVar.WriteLog(string.Format("[Error]     DownloadFromWeb failed - download User_DB.xml"));
                MessageBox.Show("Failed to download User_DB.xml", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }

            // 下載並解析ILIUser_DB.xml
            GlobeVar.WriteLog(string.Format("[Info]     Download IXBENIXUser_DB.xml"));
            // Second user database, fetched the same way into the target path.
            if (!DownloadFromWeb(GlobeVar.m_RootUrl, "IXBENIXUser_DB.xml", GlobeVar.m_sTargetPath, false, false))
            {
                GlobeVar.WriteLog(string.Format("[Error]     DownloadFromWeb failed - download IXBENIXUser_DB.xml"));
                MessageBox.Show("Failed to download IXBENIXUser_DB.xml", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }


            GlobeVar.WriteLog(string.Format("[Info]     Parse User_DB.xml"));
            // Parsing reads from the application base folder and fills GlobeVar.m_Customer_List
            // and GlobeVar.m_Tool_List through ref; a parse failure exits. m_Tool_List is what the
            // argument branch below searches for the tool folder.
            if (!m_xml_tool.Parse_DB_Xml(AppDomain.CurrentDomain.BaseDirectory + "User_DB.xml",ref GlobeVar.m_Customer_List,ref GlobeVar.m_Tool_List))
            {
                GlobeVar.WriteLog(string.Format("[Error]     Failed to parse User_DB.xml"));
                MessageBox.Show("Failed to parse User_DB.xml", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
                return;
            }

            GlobeVar.WriteLog(string.Format("[Info]     Parse IXBENIXUser_DB.xml"));
            // The second database fills GlobeVar.m_Ixbenix_List; its parse failure also ends the
            // process.
            if (!m_xml_tool.Parse_ILIDB_Xml(AppDomain.CurrentDomain.BaseDirectory + "IXBENIXUser_DB.xml", ref GlobeVar.m_Ixbenix_List))
            {
                GlobeVar.WriteLog(string.Format("[Error]     Failed to parse IXBENIXUser_DB.xml"));
                MessageBox.Show("Failed to parse IXBENIXUser_DB.xml", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
                return;
            }

            // Both database files are deleted once parsed, so they stay on disk only during
            // startup.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "IXBENIXUser_DB.xml"))
            {
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + "IXBENIXUser_DB.xml");
                GlobeVar.WriteLog(string.Format("[Info]     Delete IXBENIXUser_DB.xml"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + "User_DB.xml"))
            {
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + "User_DB.xml");
                GlobeVar.WriteLog(string.Format("[Info]     Delete User_DB.xml"));
            }
            

            // 檢查參數，直接執行或是更新
            if (args.Count() == 0)
            {
                // No arguments means a standalone session: the button reads Download, the
                // current-version labels are blanked, and DownloadTools.Action chooses the tab and
                // fills m_queue_tools through ref; a false result exits.
                m_run_alone = true;
                btn_Confirm.Text = "Download";
                lb_NowVersionTitle.Text = "";
                lb_NowVersion.Text = "";
               
                GlobeVar.WriteLog(string.Format("[Info]     goto Action()"));
                if (!m_downloadTools.Action(ref m_tabIdx, ref m_queue_tools))
                {
                    Environment.Exit(0);
                    return;
                }
            }
            else if (args.Count() == 3 || args.Count() == 4 || args.Count() == 5 || args.Count() == 6 )
            {
                // Three to six arguments start a session driven by the calling program; any other
                // count skips both branches and leaves the form as set up so far.
                GlobeVar.WriteLog(string.Format("[Info]     Confirm page"));
                m_run_alone = false;
                btn_Confirm.Text = "Confirm";
                int status = 0;
                // args[3] is optional and leaves status at 0 when absent; args[2] must parse as an
                // int for m_tabIdx, as int.Parse throws otherwise.
                if (args.Count() >= 4)
                {
                    status = int.Parse(args[3]);
                }

                m_tabIdx = int.Parse(args[2]);
                m_its_rev = args[1];
                m_toUpdateDlg = new fm_ToUpdate(m_its_rev);

                string foldername_key = "";

                GlobeVar.WriteLog(string.Format("[Info]     Status={0}",status));
                // Status picks the folder key searched in the tool list: 0 the release key, 2 the
                // test key, and 1 the beta key except for the three listed revisions, which stay
                // on the release key. Any other status leaves the key empty, and an empty key is
                // contained in every name, so the first tool in the list matches.
                if (status == 1)
                {
                    if (m_its_rev.Contains("1.0.13.0") || m_its_rev.Contains("1.0.13.1") || m_its_rev.Contains("1.0.13.2"))
                    {
                        foldername_key = "Windows_Studio_ITS";
                    }
                    else
                    {
                        foldername_key = "Windows_Studio_ITS_Beta";
                    }
                    
                }
                else if (status == 0)
                {
                    foldername_key = "Windows_Studio_ITS";
                }
                else if (status == 2)
                {
                    foldername_key = "Windows_Studio_ITS_Test";
                }

                //Search Database
                foreach (ThirdPartyTools.Tool_CV db_tool in GlobeVar.m_Tool_List)
                {
                    // The first tool whose name contains the key wins; its base URL is root +
                    // "SW/" + idx + "_" + name + "/", e.g. idx 3 and name "X" give root +
                    // "SW/3_X/". The logged copy has the root address replaced by a fixed prefix,
                    // so the log does not record it.
                    if (db_tool.name.Contains(foldername_key))
                    {
                        GlobeVar.WriteLog(string.Format("[Info]     foldername_key={0}", foldername_key));
                        GlobeVar.m_ToolBaseUrl = GlobeVar.m_RootUrl + "SW/" + db_tool.idx + "_" + db_tool.name + "/";
                        string tmp_url = GlobeVar.m_ToolBaseUrl.ToString().Replace(GlobeVar.m_RootUrl,"http://xxx/");
                        GlobeVar.WriteLog(string.Format("[Info]     m_ToolBaseUrl={0}", tmp_url));
                        break;
                    }
                }

                if (m_tabIdx == (int)ITS_Action.Download)
                {
                    Version cur_version = Version.Parse(m_its_rev);
                    Version support_version = new Version("1.0.12.1");

                    if (cur_version >= support_version)
                    {
                        if (m_downloadTools.Call_Signin_Dlg() != PWCheck.Pass)
                        {
                            Environment.Exit(0);
                        }
                    }
                    else
                    {
                        GlobeVar.m_login_customer.Name = "Admin";
                        GlobeVar.m_login_customer.Password = "<PASSWORD>";
                    }
                    GlobeVar.WriteLog(string.Format("[Info]     m_tabIdx is ITS_Action.Download"));

                    m_Tool_folder_name = "";

                    // The login customer's tool set is applied before the updater XML of m_its_rev
                    // is fetched with credentials; failing to fetch or read it exits.
                    GlobeVar.Set_Login_Customer_Tools();
                    if (!DownloadFromWeb(GlobeVar.m_ToolBaseUrl + m_its_rev + "/", GlobeVar.m_AutoUpdater_xml, GlobeVar.m_sTargetPath, true, false))
                    {
                        MessageBox.Show("Failed to download the version information", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(0);
                    }
                    // The true flag passed here is also used by Delete_Others_Directory when it
                    // reads the updater XML of the current revision.
                    if (!GlobeVar.GetUpdaterInformation(GlobeVar.m_sTargetPath + Path.DirectorySeparatorChar + GlobeVar.m_AutoUpdater_xml, true))
                    {
                        fm_CustomMessageBox msgbox = new fm_CustomMessageBox("Failed to get update information of ITS V" + m_its_rev + ".", MessageBox_Status.Warning);
                        msgbox.ShowDialog();
                        Environment.Exit(0);
                    }

                }
                else if (m_tabIdx == (int)ITS_Action.Update)
                {

                    // Update tab: sign-in is always required. The tool's top-level updater XML is
                    // read first to learn sLatestVersion and sMinVersion, and only then can the
                    // latest version's own XML be located.
                    if (m_downloadTools.Call_Signin_Dlg() != PWCheck.Pass)
                    {
                        Environment.Exit(0);
                    }
                    if (DownloadFromWeb(GlobeVar.m_ToolBaseUrl, GlobeVar.m_AutoUpdater_xml, GlobeVar.m_sTargetPath, true, false))
                    {
                        if (!GlobeVar.GetUpdaterInformation(GlobeVar.m_sTargetPath + Path.DirectorySeparatorChar + GlobeVar.m_AutoUpdater_xml, false))
                        {
                            MessageBox.Show("Failed to get update information", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Environment.Exit(0);
                        }

                        // sMinVersion is a ';'-separated list matched exactly against m_its_rev;
                        // e.g. "A;B" with revision "B" sets m_isForceUpgrade, while "B.0" would
                        // not match.
                        string[] sMinVersions = GlobeVar.m_UpdateInfo.sMinVersion.Split(';');
                        foreach (string sMin in sMinVersions)
                        {
                            if (sMin.Equals(m_its_rev))
                            {
                                m_isForceUpgrade = true;
                                break;
                            }
                        }
                    }

                    // The second fetch uses the latest version's folder, so the steps after it
                    // work with that version's details.
                    if (!DownloadFromWeb(GlobeVar.m_ToolBaseUrl + GlobeVar.m_UpdateInfo.sLatestVersion + "/", GlobeVar.m_AutoUpdater_xml, GlobeVar.m_sTargetPath, true, false))
                    {
                        MessageBox.Show("Failed to download the version information", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Close();
                    }
                    if (!GlobeVar.GetUpdaterInformation(GlobeVar.m_sTargetPath + Path.DirectorySeparatorChar + GlobeVar.m_AutoUpdater_xml, false))
                    {
                        MessageBox.Show("Failed to get updater information", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(0);
                    }
                    
                    // On a forced upgrade the calling tool is looked up in the login customer's
                    // ';'-separated tool list by its exe name without ".exe"; e.g. args[0]
                    // "Foo.exe" and tools "1_Foo;2_Bar;" give m_Tool_folder_name "1_Foo". When
                    // several items match, the last one is kept; no match exits after a message.
                    if (m_isForceUpgrade)
                    {
                        GlobeVar.Set_Login_Customer_Tools();
                        string Customer_Tools = GlobeVar.m_login_customer.Tools;
                        Customer_Tools = Customer_Tools.TrimEnd(';');
                        string[] Customer_Tool_Item = Customer_Tools.Split(';');
                        foreach (var item in Customer_Tool_Item)
                        {
                            if (item.Contains(args[0].Replace(".exe", "")))
                            {
                                m_Tool_folder_name = item;
                            }
                        }
                        if (m_Tool_folder_name == "")
                        {
                            MessageBox.Show("You can not download " + args[0], "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Environment.Exit(0);
                            return;
                        }
                        else
                        {
                            // The matched folder name sets GlobeVar.m_ToolBaseUrl and its version
                            // folder XML is loaded; failure exits.
                            GlobeVar.Get_ToolBase_URL(m_Tool_folder_name);

                            if (!m_downloadTools.Get_Tool_Version_Folder_XML(GlobeVar.m_ToolBaseUrl))
                            {
                                Environment.Exit(0);
                            }
                        }
                    }

                    // With five or six arguments the update decision is made right here; args[4]
                    // of "false" or "False" marks a user-started call, so Do_Update tells the user
                    // when no update is needed, and any other value is treated as automatic.
                    if (args.Count() == 6 || args.Count() == 5)
                    {
                        bool callthistool_auto = true;
                        if (args[4] == "false" || args[4] == "False")
                        {
                            callthistool_auto = false;
                        }
                        Do_Update(callthistool_auto);
                    }
                }
             
                // Sessions started by another program open centered and on top of other windows.
                StartPosition = FormStartPosition.CenterScreen;
                TopMost = true;
            }
        }

        /// <summary>
        /// Load runs after the constructor has set m_run_alone, m_tabIdx and m_queue_tools, and
        /// fills the checklist for the first usable tool.
        /// </summary>
        private void MainFrom_Load(object sender, EventArgs e)
        {
            // Fixed size mode, flat buttons and a one-pixel item height hide the tab headers, so
            // pages change only through SelectedIndex set below.
            tabControl_Main.SizeMode = TabSizeMode.Fixed;
            tabControl_Main.Appearance = TabAppearance.FlatButtons;
            tabControl_Main.ItemSize = new Size(0, 1);
            pictureBox1.Visible = false;
            label2.Visible = false;

            // Standalone: queued base URLs are dequeued until one yields its version folder XML,
            // whose download list fills the checklist; on the Update tab a failed change log ends
            // the search early.
            if (m_run_alone)
            {
                if (m_queue_tools.Count() != 0)
                {
                    lb_Name.Text = "N/A";
                    // The counter starts at "(0/N)", with N taken from
                    // m_downloadTools.m_Tools_cnt.
                    lb_Count.Text = string.Format("(0/{0})", m_downloadTools.m_Tools_cnt);
                    bool keep_searching = true;
                    do
                    {
                        GlobeVar.m_ToolBaseUrl = m_queue_tools.Dequeue();
                        if (m_downloadTools.Get_Tool_Version_Folder_XML(GlobeVar.m_ToolBaseUrl))
                        {
                            if (m_tabIdx == (int)ITS_Action.Update && !UpdateChangeLog(GlobeVar.m_ToolBaseUrl))
                            {
                                break;
                            }
                            m_download_chklistDlg.GetDownloadList(GlobeVar.m_UpdateInfo);
                            keep_searching = false;
                        }
                    }
                    while (keep_searching && m_queue_tools.Count() != 0);
                }
            }
            else if (m_tabIdx != (int)ITS_Action.Update || UpdateChangeLog(GlobeVar.m_ToolBaseUrl))
            {
                // Sessions from arguments fill the checklist directly, except that on the Update
                // tab the change log must load first.
                m_download_chklistDlg.GetDownloadList(GlobeVar.m_UpdateInfo);
            }

            // The checklist title uses sLatestVersion from whichever updater XML was read last.
            tabControl_Main.SelectedIndex = m_tabIdx;
            lb_title.Text = "Download Checklist for ITS Tool v" + GlobeVar.m_UpdateInfo.sLatestVersion;

            // Forced upgrades hide Cancel so the user cannot back out.
            if (m_isForceUpgrade)
            {
                btn_Cancel.Visible = false;
            }

            // A standalone session whose lb_Name still reads "N/A" is treated as having found no
            // tool, and the process ends after a warning.
            if (m_run_alone && lb_Name.Text == "N/A")
            {
                GlobeVar.WriteLog(string.Format("[Info]   Downloading Tools is failure."));
                fm_CustomMessageBox msg = new fm_CustomMessageBox("Downloading Tools is failure.", MessageBox_Status.Warning);
                msg.ShowDialog();
                Environment.Exit(0);
            }
        }

        private void Do_Update(bool callthistool_auto)
        {
            GlobeVar.WriteLog(string.Format("[Info]     Do_Update, callthistool_auto={0} m_its_rev={1}",callthistool_auto,m_its_rev));
            if (GlobeVar.m_UpdateInfo.sLatestVersion.Equals(m_its_rev))
            {
                GlobeVar.WriteLog(string.Format("[Info]     Do_Update, version is the latest."));
                if (!callthistool_auto)
                {
                    string msg_content1 = "Windows_Studio_ITS.exe doesn't need to be updated" + "\r\n";
                    fm_CustomMessageBox msg = new fm_CustomMessageBox(msg_content1, MessageBox_Status.Check_OK);
                    msg.ShowDialog();
                }
                Environment.Exit(0);
                return;
            }
            // A match here also tells the user that the version is no longer supported before
            // forcing.
            string[] sMinVersions = GlobeVar.m_UpdateInfo.sMinVersion.Split(';');
            foreach (string sMin in sMinVersions)
            {
                if (sMin.Equals(m_its_rev))
                {
                    fm_CustomMessageBox msg = new fm_CustomMessageBox("This version is no longer supported and tool must be updated to work", MessageBox_Status.Warning);
                    msg.ShowDialog();
                    m_isForceUpgrade = true;
                    break;
                }
            }

            if (m_its_rev == "0.0.0.0")
            {
                m_isForceUpgrade = true;
            }

            if (!m_isForceUpgrade)
            {
                GlobeVar.WriteLog(string.Format("[Info]     Do_Update, didn't force"));
                if (!Show_Update_Window(GlobeVar.m_UpdateInfo.sLatestVersion))
                {
                    Close();
                    return;
                }
                {
                    // The backup warning is the last gate; its m_continue is false unless the user
                    // pressed Continue, and then the process ends.
                    string strText = "Existing folders will be removed, please backup first.\r\nIf the backup is completed,please press \"Continue\".";
                    fm_CustomMessageBox messageDlg = new fm_CustomMessageBox(strText, MessageBox_Status.Info);
                    messageDlg.ShowDialog();
                    if (!messageDlg.m_continue) Environment.Exit(0);

                }
            }
        }

        /// <summary>
        /// Clears the saved login and resets the reminder: remider 0 makes Show_Update_Window ask
        /// every time, and local_date restarts the reminder clock from now.
        /// </summary>
        private void DefaultVal()
        {
            Properties.Settings.Default.password = "";
            Properties.Settings.Default.username = "";
            Properties.Settings.Default.local_date = DateTime.Now;
            Properties.Settings.Default.remember = false;
            Properties.Settings.Default.remider = 0;
            Properties.Settings.Default.Save();
        }

        # region HTTP_add_Function
            /// <summary>
            /// Probes the internal URL on a worker task while a wait window shows, waiting at most
            /// m_connection_timeout plus 1000 ms. Task.WaitAny returns -1 on timeout; otherwise the
            /// task's result decides. Only success sets GlobeVar.m_RootUrl, which every later
            /// download is built on.
            /// </summary>
            private bool Judge_IP_From()
            {
                bool connection_state = false;

                WaitWnd.WaitWndFun wait_dlg = new WaitWnd.WaitWndFun();
                wait_dlg.Show();

                Task<bool>[] tasks =new Task<bool>[1]; 
                tasks[0] = Task<bool>.Factory.StartNew(() => { return CheckConnection(GlobeVar.m_internal_URL); });

                int i = Task.WaitAny(tasks, (m_connection_timeout + 1000));
                if (i == -1)
                {
                    GlobeVar.WriteLog(string.Format("[Error] Both connections failed"));
                }
                else
                {
                    if (!tasks[0].Result)
                    {
                        GlobeVar.WriteLog(string.Format("[Error] Internal URL has some problems"));
                    }
                    else
                    {
                        GlobeVar.m_RootUrl = GlobeVar.m_internal_URL;
                        connection_state = true;
                    }
                }
                wait_dlg.Close();
                   
                if (connection_state)
                {
                    GlobeVar.WriteLog(string.Format("[Info]     Judge_IP_From() pass"));
                }
                return connection_state;
            }
            /// <summary>
            /// Any reply counts as reachable: a POST with body "test" is sent and true is returned
            /// once GetResponse succeeds. A timeout or any other exception, including HTTP error
            /// statuses, which HttpWebRequest raises as WebException, returns false.
            /// </summary>
            private bool CheckConnection(string url)
            {
                try
                {
                    var myHttpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                    myHttpWebRequest.Timeout = m_connection_timeout;
                    myHttpWebRequest.Method = "POST";
                    myHttpWebRequest.ContentType = "application/json;";
                    myHttpWebRequest.Timeout = m_connection_timeout;

                    byte[] data = Encoding.UTF8.GetBytes("test");
                    Stream requestStream = myHttpWebRequest.GetRequestStream();
                    requestStream.Write(data, 0, data.Length);
                    HttpWebResponse response = (HttpWebResponse)myHttpWebRequest.GetResponse();
                    requestStream.Close();

                }
                catch (System.TimeoutException)
                {
                    return false;
                }
                catch (System.Exception ex)
                {
                    string szErr = "Timeout = " + m_connection_timeout + "\r\n";
                    szErr += string.Format("Exception-contect: {0}:\r\n{1}\r\n", url, ex.Message);
                    szErr += string.Format("Exception-stack: {0}:\r\n{1}\r\n", url, ex.StackTrace);
                    return false;
                    
                }
                return true;
            }
            /// <summary>
            /// Returns whether the update goes ahead. A saved its_ver different from m_its_rev
            /// always shows the dialog. Otherwise remider counts days: a positive value asks only
            /// once that many days have passed since local_date, e.g. remider 7 with local_date
            /// three days ago returns false without asking; 0 always asks; -1 never asks and
            /// returns false; other negative values return true without asking.
            /// </summary>
            private bool Show_Update_Window(string sToolversion)
            {
                m_toUpdateDlg.LatestVersion = GlobeVar.m_UpdateInfo.sLatestVersion;
                m_toUpdateDlg.StartPosition = FormStartPosition.CenterScreen;
                

                if (Properties.Settings.Default.its_ver != m_its_rev)
                {
                    m_toUpdateDlg.ShowDialog();
                    if (!m_toUpdateDlg.m_update) return false;
                    return true;
                }

                if (Properties.Settings.Default.remider > 0) //Remind me to upgrade
                {
                    TimeSpan spanTime = DateTime.Now - Properties.Settings.Default.local_date;
                    if (spanTime >= new TimeSpan(Properties.Settings.Default.remider, 0, 0, 0))
                    {
                        m_toUpdateDlg.ShowDialog();
                        if (!m_toUpdateDlg.m_update) return false;
                    }
                    else
                        return false;
                }
                else if (Properties.Settings.Default.remider == 0)
                {
                    m_toUpdateDlg.ShowDialog();
                    if (!m_toUpdateDlg.m_update) return false;
                }
                else if (Properties.Settings.Default.remider == -1)
                    return false;
                return true;
            }
            /// <summary>
            /// Runs on the BackgroundWorker thread but marshals all its work onto the UI thread
            /// through Invoke, so the worker thread only waits; isUpdatePass is captured by the
            /// delegate and read after Invoke returns, and an empty e.Result means success to
            /// download_Completed.
            /// </summary>
            private void download_dowork(object sender, DoWorkEventArgs e)
            {
                try
                {
                    bool isUpdatePass = true;
                    // At most three attempts: retry is checked at the top of each pass, so after
                    // attempts at 3, 2 and 1 the fourth pass sees 0 and returns with isUpdatePass
                    // still false.
                    int retry = 3;
                    this.Invoke((MethodInvoker)delegate
                    {
                        // Update sessions show the wait form and back up the installed tool once,
                        // before any attempt.
                        if (!m_run_alone)
                        {
                            m_waitForm.Show();
                            GlobeVar.WriteLog(string.Format("[Info]     CreateBackup()- Bacakup ITS tool"));
                            m_update_its.CreateBackup();
                            richBox_Log.Text += "CreateBackup()" + "\r\n";
                            richBox_Log.Refresh();

                        }

                        do
                        {
                            GlobeVar.WriteLog(string.Format("[Info]     Launch the tool directly"));
                            if (retry <= 0)
                            {
                                GlobeVar.WriteLog(string.Format("[Error]     Retry failed"));
                                return;
                            }
                            isUpdatePass = true;
                            if (!m_run_alone)
                            {
                                richBox_Log.Text += "DownloadFromWeb()" + "\r\n";
                                richBox_Log.Refresh();
                                // The update chain runs each step only when the previous one
                                // passed: download the latest version's main zip with credentials
                                // and progress, unzip it into the target path, remove the "Update"
                                // folder from the unzipped folder named after the zip without
                                // ".zip", then move the files up one level.
                                isUpdatePass = DownloadFromWeb(GlobeVar.m_ToolBaseUrl + GlobeVar.m_UpdateInfo.sLatestVersion + "/",
                                                                GlobeVar.m_UpdateInfo.sMainFileName.name, GlobeVar.m_sTargetPath, true, true);

                                if (isUpdatePass)
                                {
                                    string strFile = GlobeVar.m_sTargetPath + Path.DirectorySeparatorChar + GlobeVar.m_UpdateInfo.sMainFileName.name;
                                    isUpdatePass = GlobeVar.UnZip(strFile, GlobeVar.m_sTargetPath);
                                    if (isUpdatePass)
                                    {
                                        GlobeVar.WriteLog(string.Format("[Info]     UnZip {0} to {1}", strFile, GlobeVar.m_sTargetPath));
                                        isUpdatePass = m_update_its.DeleteAFolder_FromUnZip(strFile.Replace(".zip", ""), "Update");
                                        if (isUpdatePass)
                                        {
                                            GlobeVar.WriteLog(string.Format("[Info]     Move_files_to_Uplayer()"));
                                            richBox_Log.Text += "Move_files_to_Uplayer()" + "\r\n";
                                            richBox_Log.Refresh();
                                            m_update_its.Move_files_to_Uplayer(strFile);
                                            richBox_Log.Text += "Move_files_to_Uplayer() end" + "\r\n";
                                            richBox_Log.Refresh();
                                        }
                                        else
                                        {
                                            GlobeVar.WriteLog(string.Format("[Error]     DeleteAFolder_FromUnZip() failed"));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Standalone sessions only download the main file; nothing is
                                // unpacked in this path.
                                isUpdatePass = DownloadFromWeb(GlobeVar.m_ToolBaseUrl + GlobeVar.m_UpdateInfo.sLatestVersion + "/",
                                                          GlobeVar.m_UpdateInfo.sMainFileName.name, GlobeVar.m_sTargetPath, true, true);
                                
                            }

                            retry--;
                            if (!isUpdatePass)
                            {
                                richBox_Log.Text += "Update retry" + "\r\n";
                                richBox_Log.Refresh();
                            }
                        }
                        while (!isUpdatePass);
                        
                    });
                    if (!isUpdatePass)
                        e.Result = "Download Failed";
                    else
                        e.Result = "";
                }
                catch ( Exception exp )
                {
                    // An exception is shown in a message box and the wait form is closed for
                    // update sessions.
                    MessageBox.Show(exp.Message, "download_dowork", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    if (!m_run_alone)
                    {
                        m_waitForm.Close();
                    }
      
                }
                
            }
            /// <summary>
            /// Called after a successful update. It reads the updater XML of m_its_rev and deletes,
            /// one level above the target path, every folder named by an item's chk_files with
            /// backslashes removed, e.g. "Tools\" deletes "..\Tools". A failed download only shows
            /// a message and continues, while a failed read ends the process.
            /// </summary>
            private bool Delete_Others_Directory()
            {
                int i;
                if (!DownloadFromWeb(GlobeVar.m_ToolBaseUrl + m_its_rev + "/", GlobeVar.m_AutoUpdater_xml, GlobeVar.m_sTargetPath, true, false))
                {
                    MessageBox.Show("Failed to download the version information", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    if (!GlobeVar.GetUpdaterInformation(GlobeVar.m_sTargetPath + Path.DirectorySeparatorChar + GlobeVar.m_AutoUpdater_xml, true))
                    {
                        MessageBox.Show("Failed to get update information", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(0);
                    }

                    for (i = 0; i < GlobeVar.m_UpdateInfo.Download_List.Count(); i++)
                    {
                        string szTarPath = GlobeVar.m_sTargetPath + ".." + Path.DirectorySeparatorChar + GlobeVar.m_UpdateInfo.Download_List[i].chk_files.Replace(@"\", "");
                        GlobeVar.WriteLog(string.Format("[Info]     Delete {0}\\\r\n", szTarPath));
                        if (System.IO.Directory.Exists(szTarPath))
                        {
                            System.IO.Directory.Delete(szTarPath, true);
                        }
                    }
                }
                

                Version cur_ver = Version.Parse(m_its_rev);
                Version check_ver = new Version("1.0.11.3");
                if (cur_ver >= check_ver)
                {
                    GlobeVar.WriteLog(string.Format("[Info]     Delete_DLLsinBaseDirectory()"));
                    string tarX86Path = GlobeVar.m_sTargetPath + ".." + Path.DirectorySeparatorChar + "x86";
                    if (System.IO.Directory.Exists(tarX86Path))
                    {
                        System.IO.Directory.Delete(tarX86Path, true);
                    }

                    string myext = "*.dll";
                    string[] files = System.IO.Directory.GetFiles(GlobeVar.m_sTargetPath + ".." + Path.DirectorySeparatorChar, myext);
                    foreach (string file in files)
                    {
                        if (System.IO.File.Exists(file))
                        {
                            System.IO.File.Delete(file);
                        }
                    }
                    if (System.IO.File.Exists(GlobeVar.m_sTargetPath + ".." + Path.DirectorySeparatorChar + "LogAnalysis_Tool.exe"))
                    {
                        System.IO.File.Delete(GlobeVar.m_sTargetPath + ".." + Path.DirectorySeparatorChar + "LogAnalysis_Tool.exe");
                    }

                    if (System.IO.File.Exists(GlobeVar.m_sTargetPath + ".." + Path.DirectorySeparatorChar + "WelroVik_HexToIXBENIX.exe"))
                    {
                        System.IO.File.Delete(GlobeVar.m_sTargetPath + ".." + Path.DirectorySeparatorChar + "WelroVik_HexToIXBENIX.exe");
                    }

                    if (System.IO.File.Exists(GlobeVar.m_sTargetPath + ".." + Path.DirectorySeparatorChar + "ConsoleScript_Test.csv"))
                    {
                        System.IO.File.Delete(GlobeVar.m_sTargetPath + ".." + Path.DirectorySeparatorChar + "ConsoleScript_Test.csv");
                    }

                    if (System.IO.File.Exists(GlobeVar.m_sTargetPath + ".." + Path.DirectorySeparatorChar + "welrovik_ic_info.ini"))
                    {
                        System.IO.File.Delete(GlobeVar.m_sTargetPath + ".." + Path.DirectorySeparatorChar + "welrovik_ic_info.ini");
                    }
                    
                    return true;
                }


                return true;
            }
            /// <summary>
            /// Completion handler; all UI work is queued with BeginInvoke. On success, update
            /// sessions delete the backup, the downloaded zip and leftover folders, then relaunch;
            /// on failure they delete the zip and copy TempBackUp back over the target path before
            /// deleting the backup.
            /// </summary>
            private void download_Completed(object sender, RunWorkerCompletedEventArgs e)
            {

                MethodInvoker method = null;
                try
                {
                    if (method == null)
                    {
                        method = delegate
                        {
                            if (e.Result.ToString() == "")
                            {
                                if (m_run_alone)
                                {
                                    richBox_Log.Text += "Download successfully...\r\n";
                                }
                                else
                                {
                                    richBox_Log.Text += "Update successfully, delete backup file...\r\n";
                                }
                                richBox_Log.Refresh();

                                //刪除備份檔
                                if (m_run_alone)
                                {
                                    richBox_Log.Text += "Download completed\r\n";
                                }
                                else
                                {
                                    // The backup is deleted only once success is known, because
                                    // the failure branch below still needs it to restore.
                                    m_update_its.DeleteBackUp();
                                    string strText1 = "Update successfully!\r\nTune on ITS_Tool right now\r\nHint:Please confirm your folder name.\r\nThe version number provided by the folder may no longer be applicable since the program has been updated.";
                                    fm_CustomMessageBox messageDlg1 = new fm_CustomMessageBox(strText1, MessageBox_Status.Warning);
                                    messageDlg1.ShowDialog();
                                    
                                    richBox_Log.Text += "Update completed\r\n";
                                    richBox_Log.Refresh();

                                    //刪除降壓包
                                    System.IO.File.Delete(GlobeVar.m_sTargetPath + Path.DirectorySeparatorChar + GlobeVar.m_UpdateInfo.sMainFileName.name);

                                    //回復正式版時，需要把超出的目錄刪掉
                                    Delete_Others_Directory();

                                    //開啟ITS_Tool
                                    if (GlobeVar.m_ToolBaseUrl.Contains("Windows_Studio_ITS") && m_its_rev != "0.0.0.0")
                                    {
                                        m_update_its.CallITS(Path.GetDirectoryName(Application.ExecutablePath) + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar);
                                    }
                                }

                            }
                            else
                            {
                                fm_CustomMessageBox fm_msg = new fm_CustomMessageBox("Update is Failure!!\r\nPlease check the network connection and storage space", MessageBox_Status.Warning);
                                fm_msg.ShowDialog();

                                if (m_run_alone)
                                {
                                    richBox_Log.Text += "Failed to download.\r\n";
                                }
                                else
                                {
                                    richBox_Log.Text += "Failed to update.\r\n";
                                    //刪除降壓包
                                    System.IO.File.Delete(GlobeVar.m_sTargetPath + Path.DirectorySeparatorChar + GlobeVar.m_UpdateInfo.sMainFileName.name);

                                    //開啟備份還原
                                    richBox_Log.Text += "Restoring files...\r\n";
                                    richBox_Log.Refresh();
                                    // The restore copies TempBackUp inside the target path back
                                    // over the target path, and only then is the backup removed.
                                    m_update_its.CopyDireToDire(GlobeVar.m_sTargetPath + Path.DirectorySeparatorChar + "TempBackUp", GlobeVar.m_sTargetPath);
                                    richBox_Log.Text += "End of restoration...\r\n";
                                    richBox_Log.Refresh();
                                    //刪除備份檔
                                    m_update_its.DeleteBackUp();
                                }

                            }

                            if (m_run_alone)
                            {
                                // Standalone sessions move on to the next queued tool; the counter
                                // shows tools done, e.g. m_Tools_cnt 5 with 2 left after Dequeue
                                // gives 5-2-1, shown as "(2/5)". An empty queue opens the target
                                // folder in the shell and closes the form.
                                if (m_queue_tools.Count() != 0 )
                                {
                                    richBox_Log.Clear();
                                    GlobeVar.m_ToolBaseUrl = m_queue_tools.Dequeue();
                                    lb_Count.Text = string.Format("({0}/{1})", m_downloadTools.m_Tools_cnt-m_queue_tools.Count()-1,m_downloadTools.m_Tools_cnt);

                                    if ( m_downloadTools.Get_Tool_Version_Folder_XML(GlobeVar.m_ToolBaseUrl))
                                    {
                                        if (m_tabIdx == (int)ITS_Action.Update)
                                        {
                                            UpdateChangeLog(GlobeVar.m_ToolBaseUrl);
                                        }
                                        m_download_chklistDlg.GetDownloadList(GlobeVar.m_UpdateInfo);
                                    }
                                    else
                                    {
                                        if (m_tabIdx == (int)ITS_Action.Update)
                                        {
                                            UpdateChangeLog(GlobeVar.m_ToolBaseUrl);
                                        }
                                    }
                                }
                                else
                                {
                                    System.Diagnostics.Process.Start(GlobeVar.m_sTargetPath);
                                    Close();
                                }
                            }
                            else
                            {
                                m_waitForm.Close();
                                Close();
                            }
                            
                            

                            // Re-enabling Confirm is the last UI step, pairing with the disable in
                            // btn_Confirm_Click.
                            btn_Confirm.Enabled = true;
                        };
                    }
                    this.BeginInvoke(method);
                }
                catch (Exception exp)
                {
                    if (!m_run_alone)
                    {
                        m_waitForm.Close();
                    }

                    GlobeVar.WriteLog(string.Format("[Error]     download_dowork() Exception-{0}", exp));
                    MessageBox.Show(exp.Message, "download_dowork", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                
                
            }
            /// <summary>
            /// Confirm disables itself until download_Completed finishes. For updates the running
            /// tool is closed first so its files can be backed up and replaced, and only then does
            /// the worker start.
            /// </summary>
            private void btn_Confirm_Click(object sender, EventArgs e)
            {
                btn_Confirm.Enabled = false;
                richBox_Log.Clear();
                //開啟執行緒
                if (!m_run_alone)
                {
                   
                    richBox_Log.Text += "Program is updating...Tune off ITS_Tool...\r\n";
                    richBox_Log.Refresh();
                    m_update_its.CloseITS();
                    richBox_Log.Text += "To back up...\r\n";
                }
                else
                {
                    richBox_Log.Text += "To download...\r\n";
                }
                richBox_Log.Refresh();
                download_bgworker.RunWorkerAsync();
            }
            private void btn_Cancel_Click(object sender, EventArgs e)
            {
                Close();
            }
            
            /// <summary>
            /// Downloads URL + file through the shared GlobeVar.m_wc into targetFolder, blocking
            /// until done. Credentials are set only when need_pw is true; otherwise whatever the
            /// shared client already holds is used. Success means the saved file has nonzero
            /// length; any exception returns false.
            /// </summary>
            public bool DownloadFromWeb(string URL, string file, string targetFolder, bool need_pw, bool show_progress)
            {
                try
                {
                    // The bar is reset before each download so a new file starts from 0.
                    UpdateProgressBar(0);
                    Uri URI = new Uri(URL + file);
                    string tmp_url = URI.ToString().Replace(GlobeVar.m_RootUrl, "http://xxx/");
                    GlobeVar.WriteLog(string.Format("[Info]     DownloadFromWeb: {0}", tmp_url));

                    if (need_pw)
                    {
                        NetworkCredential cre = new NetworkCredential(GlobeVar.m_login_customer.Name, GlobeVar.m_login_customer.Password);
                        GlobeVar.m_wc.Credentials = cre;
                    }
                    if (show_progress)
                    {
                        GlobeVar.m_wc.DownloadProgressChanged += DownloadProgressShow;
                    }
                    GlobeVar.m_wc.DownloadFile(URI, targetFolder + Path.DirectorySeparatorChar + file);

                    while (GlobeVar.m_wc.IsBusy) ;

                    FileInfo fileinfo = new FileInfo(targetFolder + Path.DirectorySeparatorChar + file);
                    // A zero-length file counts as a failed download even though no exception was
                    // raised.
                    if (fileinfo.Length == 0)
                    {
                        GlobeVar.WriteLog(string.Format("[Error]     Failed to download {0}", tmp_url));
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            /// <summary>
            /// Forwards the client's percentage to the progress bar on the UI thread.
            /// </summary>
            private void DownloadProgressShow(object sender, DownloadProgressChangedEventArgs e)
            {
                MethodInvoker method = null;
                if (method == null)
                {
                    method = delegate
                    {
                        progressBar_Download.Value = e.ProgressPercentage;
                    };
                }
                this.Invoke((MethodInvoker)method);
            }
            /// <summary>
            /// Sets the bar directly on the UI thread and through Invoke from any other, since
            /// DownloadFromWeb runs both on the UI thread and on the ShowBusy thread.
            /// </summary>
            private void UpdateProgressBar(int iPercent)
            {
                if (progressBar_Download.InvokeRequired)
                    this.Invoke((MethodInvoker)delegate { progressBar_Download.Value = iPercent; });
                else
                    progressBar_Download.Value = iPercent;
            }
            
            /// <summary>
            /// Fills the version labels and, when sShowLogName is set, downloads that change log
            /// from the latest version folder into the current directory, appends each line to
            /// richBox_Log and deletes the file. Returns false only when that download fails.
            /// lb_Name becomes the main file name, or the base URL when there is no log.
            /// </summary>
            private bool UpdateChangeLog(string ToolBaseUrl)
            {
                if (m_its_rev == "0.0.0.0")
                {
                    lb_NowVersion.Text = "";
                }
                else
                {
                    lb_NowVersion.Text = m_its_rev;
                }
                
                lb_TargetVersion.Text = GlobeVar.m_UpdateInfo.sLatestVersion;
                string path = Directory.GetCurrentDirectory();
                if (GlobeVar.m_UpdateInfo.sShowLogName != "")
                {
                    if (!DownloadFromWeb(ToolBaseUrl + GlobeVar.m_UpdateInfo.sLatestVersion + "/", GlobeVar.m_UpdateInfo.sShowLogName, path, true, true))
                    {
                        MessageBox.Show("Failed to download " + GlobeVar.m_UpdateInfo.sShowLogName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    StreamReader srLog = new StreamReader(path + Path.DirectorySeparatorChar + GlobeVar.m_UpdateInfo.sShowLogName);
                    string line = srLog.ReadLine();
                    while (line != null)
                    {
                        richBox_Log.Text += line + "\r\n";
                        line = srLog.ReadLine();
                    }

                    srLog.Close();
                    System.IO.File.Delete(path + Path.DirectorySeparatorChar + GlobeVar.m_UpdateInfo.sShowLogName);
                    lb_Name.Text = GlobeVar.m_UpdateInfo.sMainFileName.name;
                }
                else
                {
                    lb_Name.Text = ToolBaseUrl;
                }
                return true;
            }
            /// <summary>
            /// Appends text to the RichTextBox named box, searched through all child controls. The
            /// text is first written into a scratch RichTextBox so that a black yyyy-MM-dd HH:mm:ss
            /// stamp and the colored text become RTF, which is then inserted at the end and
            /// scrolled into view.
            /// </summary>
            private void AppendMsg(string box, Color color, string text, bool AutoTime)
            {
                RichTextBox rtb = this.Controls.Find(box, true).FirstOrDefault() as RichTextBox;
                lock (rtb)
                {
                    rtb.Focus();
                    // Past 100000 characters the box is emptied before appending, which bounds its
                    // size.
                    if (rtb.TextLength > 100000)
                        rtb.Clear();
                    using (RichTextBox ab = new RichTextBox())
                    {
                        ab.SelectionColor = Color.Black;
                        if (AutoTime)
                            ab.AppendText(string.Format("{0}: ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                        ab.SelectionColor = color;
                        ab.AppendText(text);
                        rtb.Select(rtb.Rtf.Length, 0);
                        rtb.SelectedRtf = ab.Rtf;
                    }
                    rtb.SelectionStart = rtb.TextLength;
                    rtb.ScrollToCaret();
                    rtb.Update();

                }
            }
            /// <summary>
            /// CheckFiles has three shapes: with ';' a file list with the trailing ';' dropped,
            /// e.g. "a.dll;b.dll;" deletes a.dll and b.dll; otherwise with '\' one folder deleted
            /// recursively; otherwise one file. Relative paths resolve against the current
            /// directory. An exception shows the path being handled, with the message, and returns
            /// false.
            /// </summary>
            private bool Delete_OldFiles(string CheckFiles)
            {
                string strFile = "";
                try
                {
                    if (CheckFiles.Contains(';'))
                    {
                        CheckFiles = CheckFiles.TrimEnd(';');
                        string[] Files = CheckFiles.Split(';');
                        foreach (string item in Files)
                        {
                            strFile = item;
                            if (System.IO.File.Exists(item))
                            {
                                System.IO.File.Delete(item);
                            }
                        }
                    }
                    else if (CheckFiles.Contains('\\')) //floder
                    {
                        if (System.IO.Directory.Exists(CheckFiles))
                            System.IO.Directory.Delete(CheckFiles, true);
                    }
                    else
                    {
                        if (System.IO.File.Exists(CheckFiles))
                        {
                            strFile = CheckFiles;
                            System.IO.File.Delete(CheckFiles);
                        }
                    }
                }
                catch (System.Exception exp)
                {
                    fm_CustomMessageBox fm_msg = new fm_CustomMessageBox(strFile +"\r\n"+ exp.Message, MessageBox_Status.Warning);
                    fm_msg.ShowDialog();
                    return false;
                }

                return true;
            }
            /// <summary>
            /// Runs on the thread started by btn_download_Click; each control access and dialog
            /// goes through Invoke. After the backup warning is continued, each checked item is
            /// downloaded from m_its_rev's folder into the current directory, zips are unpacked
            /// over their old files, and the existence column is set to Yes or No.
            /// </summary>
            private void ShowBusy()//将需要等待的方法放置在一个单独线程里面
            {
                this.Invoke((MethodInvoker)delegate
                {
                    pictureBox1.Visible = true;
                    label2.Visible = true;
                });
                Application.DoEvents();
                try
                {
                    string strText = "Existing folders will be removed, please backup first.\r\nIf the backup is completed,please press \"Continue\".";
                    fm_CustomMessageBox messageDlg = new fm_CustomMessageBox(strText, MessageBox_Status.Info);
                    this.Invoke((MethodInvoker)delegate { messageDlg.ShowDialog(this); });
                    if (!messageDlg.m_continue) Environment.Exit(0);
                    this.Invoke((MethodInvoker)delegate { btn_download.Enabled = false; AppendMsg("rtb_dbg", Color.Blue, "Start downloading...", true); });
                    string path = Directory.GetCurrentDirectory();
                    MethodInvoker method = null;
                    for (int i = 0; i < GlobeVar.m_UpdateInfo.Download_List.Count(); ++i)
                    {
                        if (m_download_chklistDlg.get_download_status(i))
                        {
                            // The delegate is built once and reads i when invoked, so each
                            // synchronous Invoke logs the item being handled.
                            if (method == null)
                            {
                                method = delegate
                                {
                                    AppendMsg("rtb_dbg", Color.Black, "Download " + GlobeVar.m_UpdateInfo.Download_List[i].name, true);
                                };
                            }

                            this.Invoke((MethodInvoker)method);

                            // A failed download is logged and shown, and the loop moves on to the
                            // next item.
                            if (!DownloadFromWeb(GlobeVar.m_ToolBaseUrl + m_its_rev + "/", GlobeVar.m_UpdateInfo.Download_List[i].name, path, true, false))
                            {
                                string ErrMsg = string.Format("[Error]     download {0} failed", GlobeVar.m_UpdateInfo.Download_List[i].name);
                                GlobeVar.WriteLog(ErrMsg);
                                MessageBox.Show(ErrMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else if (GlobeVar.m_UpdateInfo.Download_List[i].name.Contains(".zip")) //請降壓
                            {
                                // The zip is checked by its bare name, which resolves against the
                                // current directory it was saved to. Old files listed in chk_files
                                // are removed before unzipping; only a successful unzip deletes
                                // the zip and rechecks existence, and a missing zip marks the item
                                // "No".
                                if (System.IO.File.Exists(GlobeVar.m_UpdateInfo.Download_List[i].name))
                                {
                                    bool ret = false;
                                    ret = Delete_OldFiles(GlobeVar.m_UpdateInfo.Download_List[i].chk_files);
                                    if (ret && GlobeVar.UnZip(path + Path.DirectorySeparatorChar + GlobeVar.m_UpdateInfo.Download_List[i].name, path))
                                    {
                                        System.IO.File.Delete(GlobeVar.m_UpdateInfo.Download_List[i].name);
                                        if (m_download_chklistDlg.check_file_exists(GlobeVar.m_UpdateInfo.Download_List[i]))
                                        {
                                            m_download_chklistDlg.update_file_exist_info(i, "Yes");
                                        }
                                        else
                                        {
                                            m_download_chklistDlg.update_file_exist_info(i, "No");
                                        }
                                    }
                                }
                                else
                                {
                                    m_download_chklistDlg.update_file_exist_info(i, "No");
                                }
                            }
                            else if (m_download_chklistDlg.check_file_exists(GlobeVar.m_UpdateInfo.Download_List[i]))
                            {
                                m_download_chklistDlg.update_file_exist_info(i, "Yes");
                            }
                            else
                            {
                                m_download_chklistDlg.update_file_exist_info(i, "No");
                            }


                        }
                    }
                    
                    this.Invoke((MethodInvoker)delegate { AppendMsg("rtb_dbg", Color.Blue, "Download completed...\r\n", true); });
                    // After the loop the main file is deleted, the button re-enabled, the busy
                    // indicator hidden, and a completion dialog shown before the form closes.
                    System.IO.File.Delete(path + Path.DirectorySeparatorChar + GlobeVar.m_UpdateInfo.sMainFileName);

                    this.Invoke((MethodInvoker)delegate { btn_download.Enabled = true; });
                    
                    MethodInvoker hide_method = null;
                    if (hide_method == null)
                    {
                        hide_method = delegate
                        {
                            pictureBox1.Visible = false;
                            label2.Visible = false;
                        };
                    }

                    this.Invoke((MethodInvoker)hide_method);
                  
                    string strText1 = "Info: Download completed.";

                    fm_CustomMessageBox messageDlg1 = new fm_CustomMessageBox(strText1, MessageBox_Status.Check_OK);
                    this.Invoke((MethodInvoker)delegate { messageDlg1.ShowDialog(this); });
                    this.Invoke((MethodInvoker)delegate { Close(); });
                }
                catch (Exception exp)
                {
                    // Any exception ends the run with a failure dialog and a log entry.
                    string strText = "Error: Download failed.";
                    fm_CustomMessageBox messageDlg = new fm_CustomMessageBox(strText, MessageBox_Status.Warning);
                    this.Invoke((MethodInvoker)delegate { messageDlg.ShowDialog(this); });
                    string ex = string.Format("Error: download failed - {0}", exp.Message);
                    GlobeVar.WriteLog(ex);
                }
            }
            /// <summary>
            /// ShowBusy gets its own STA thread so the form keeps handling messages while the
            /// downloads run.
            /// </summary>
            private void btn_download_Click(object sender, EventArgs e)
            {
                ThreadStart threadstart = new ThreadStart(ShowBusy);
                Thread thread = new Thread(threadstart);
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();  
            }
            
            private void btn_download_cancel_Click(object sender, EventArgs e)
            {
                Close();
            }
 
        #endregion
    }
}
