/*
 * MainForm shows three tabs: Information, Log Statistics and CDC Statistics. Each tab is filled at
 * load time by a child form mounted into a tab page or panel. The constructor builds the controls
 * and sets the title. Form1_Load reads the tool settings, creates the child forms and registers
 * the Ctrl+F5 and Ctrl+F4 hotkeys. WndProc first passes listed messages to their receivers, then
 * sends Ctrl+F5 to the refresh for the selected tab. The tab-change handler re-syncs the Log
 * Statistics checkbox.
 */
using LogAnalysis_Tool.Forms;
using LogAnalysisTool_Lib.Forms;

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
#pragma warning disable 1591

namespace LogAnalysis_Tool
{
    using LibFunc = LogAnalysisTool_Lib.Func;
    public class MainForm : Form
    {
        /// <summary>
        /// These three child forms are created in Form1_Load, not in the constructor, so they are
        /// null until the Load event has run.
        /// </summary>
        public StatisticsFm AnalysisFm;
        public AboutToolInfoFm ToolInfoFm;
        public Cdc_StatisticsFm CdcFm;

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.TabControl tabCtrl;
        private System.Windows.Forms.TabPage tabStatistics;
        private System.Windows.Forms.Panel panelStatistics;
        private System.Windows.Forms.TabPage panelInfo;
        private System.Windows.Forms.TabPage tabCDC;
        private System.Windows.Forms.Panel panelCdcStatistics;


        public MainForm()
        {
            InitializeComponent();
            // This replaces the placeholder "F" set in InitializeComponent with the version text,
            // and " RELEASE" is appended below, giving a title such as the version text followed
            // by " RELEASE".
            this.Text = LibFunc.GBV.GetAppVersion(false);
            LibFunc.GBV.CreateTestItem();
            Assembly assembly = Assembly.GetExecutingAssembly();
            string assemblyPath = assembly.Location;
            string FileVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(assemblyPath).FileVersion;
            string RELEASE = " RELEASE";
            this.Text += RELEASE;

        }

        private void Form1_Closing(object sender, CancelEventArgs e)
        {

        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Both values stay empty and are passed unchanged to AboutToolInfoFm.
            string _cpname = "";
            string _outputPath = "";
            // If neither dll nor MP_dll exists under m_upper_path, the prefix is cleared and the
            // config path below becomes relative to the current directory.
            if (System.IO.Directory.Exists(LibFunc.GBV.m_upper_path + "dll\\") || System.IO.Directory.Exists(LibFunc.GBV.m_upper_path + "MP_dll\\"))
            {
                //OK, dll is exist
            }
            else
            {
                LibFunc.GBV.m_upper_path = "";
            }
            bool ret;
            // The result of reading the settings is handed to Cdc_StatisticsFm.
            ret = LibFunc.GBV.ReadToolSettingINI();
            //computer info
            this.ToolInfoFm = new AboutToolInfoFm(this, _cpname, _outputPath);
            // MountMyForm places the information form inside the panelInfo tab page.
            this.ToolInfoFm.MountMyForm(this.panelInfo);

            this.AnalysisFm = new StatisticsFm(this);
            // LibFunc.GBV.histroy_logPath is read only after ReadToolSettingINI has run above.
            this.AnalysisFm.MountMyForm(this.panelStatistics, LibFunc.GBV.histroy_logPath);
            this.CdcFm = new Cdc_StatisticsFm(this, ret);
            // This must follow the m_upper_path check above, since the config path is built from
            // it.
            LibFunc.INI_Tool_LAT _ini_Setting = new LibFunc.INI_Tool_LAT(LibFunc.GBV.m_upper_path + "config\\AnalyzerSetting.ini");
            // The application's base directory is passed as the third argument, along with the
            // Tool_Setting section and the CDC_Log_Path key.
            string cdcLogPath = _ini_Setting.IniReadValue("Tool_Setting", "CDC_Log_Path", AppDomain.CurrentDomain.BaseDirectory);
            this.CdcFm.MountMyForm(this.panelCdcStatistics, cdcLogPath);

            // The profile text box is cleared after the information form has been mounted.
            this.ToolInfoFm.tx_Profilefile.Text = "";
            // Get the bounds of the screen
            Rectangle screenBounds = Screen.FromControl(this).Bounds;

            // Compare with the form's size
            if (this.Width >= screenBounds.Width || this.Height >= screenBounds.Height)
            {
                // The designer already starts the form maximized, and this sets the same state
                // again when the window is at least as wide or as tall as its screen.
                this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            }

            #region Hot Key

            // The ids 103 (Ctrl+F5) and 104 (Ctrl+F4) must match the cases in WndProc. A failed
            // registration is only logged, and the form runs without that hotkey.
            bool success = LibFunc.HotKey.RegisterHotKey(this.Handle, 103, LibFunc.HotKey.KeyModifiers.Ctrl, Keys.F5);
            if (success == false)
            {
                Console.WriteLine("Global Hotkey F5 couldn't be registered !");
            }

            success = LibFunc.HotKey.RegisterHotKey(this.Handle, 104, LibFunc.HotKey.KeyModifiers.Ctrl, Keys.F4);
            if (success == false)
            {
                Console.WriteLine("Global Hotkey F4 couldn't be registered !");
            }


            #endregion
        }


        protected unsafe override void WndProc(ref Message m)
        {
            // The raw message number is cast to the WM_MSG enum so it can be looked up in the
            // receiver table.
            LibFunc.WM_MSG message = (LibFunc.WM_MSG)m.Msg;
            // Registered receivers see the message first. It then still reaches the hotkey check
            // and base.WndProc.
            if (LibFunc.Utility.mMessageReceiver.Keys.Contains(message))
            {
                // The receiver gets m by reference, so any change it makes is seen by the hotkey
                // check and base.WndProc.
                LibFunc.Utility.mMessageReceiver[message](ref m);
            }

            if (m.Msg == LibFunc.HotKey.WM_HOTKEY)
            {
                // For WM_HOTKEY, WParam holds the id given to RegisterHotKey in Form1_Load, either
                // 103 or 104.
                IntPtr id = m.WParam;
                switch (id.ToInt32())
                {
                    case 103: // F5 Key
                        {
                            #region

                            // The TabPages lookup is by Name, so renaming "tabCDC" or
                            // "tabStatistics" silently disables the hotkey.
                            if (this.tabCtrl.SelectedTab == this.tabCtrl.TabPages["tabCDC"])
                            {
                                // do something for CDC Tab's F5
                                fmPleaseWait fmTemp = new fmPleaseWait();
                                fmTemp.Show();
                                // The form is disabled while the refresh runs on the UI thread, so
                                // no input arrives mid-refresh. Init resets item attributes and
                                // must come before Data_Refresh.
                                this.Enabled = false;
                                this.CdcFm.Init(reset: false); // reset item attribute 
                                this.CdcFm.Data_Refresh();
                                // SendMessage is synchronous, so the CDC form handles the
                                // radio-button layout before the wait form is hidden.
                                LibFunc.Win32API.SendMessage(LogAnalysisTool_Lib.Func.GBV.CDCFormHandle, LogAnalysisTool_Lib.Func.WM_MSG.WM_LAYOUT_RADIOBUTTON, (IntPtr)0, (IntPtr)0);
                                fmTemp.Hide();
                                this.Enabled = true;
                                // This returns without calling base.WndProc, as does the branch
                                // for any tab other than Log Statistics.
                                return;
                            }

                            if (this.tabCtrl.SelectedTab != this.tabCtrl.TabPages["tabStatistics"])
                            {
                                return;
                            }
                            #endregion

                            // The analysis handler is called directly on the UI thread, with a
                            // null sender and null arguments.
                            this.AnalysisFm.bw_DoWork_Start2Analysis(null, null);
                            // After the analysis runs, the break lets the message fall through to
                            // base.WndProc.
                            break;
                        }

                    // Ctrl+F4 is registered but does nothing.
                    case 104:
                        {
                            break;
                        }


                }

            }
            // Every message not returned early above, hotkey or not, reaches the default handling
            // here.
            base.WndProc(ref m);
        }

        private void tabCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The child forms exist only after Form1_Load, so tab changes before then are ignored.
            if (this.AnalysisFm == null)
            {
                return;
            }
            // The cases match the Name values set in InitializeComponent, so "panelInfo" is the
            // Information tab page, not a Panel.
            switch ((sender as TabControl).SelectedTab.Name)
            {
                case @"panelInfo":
                    {

                        break;
                    }
                case @"tabStatistics":
                    {
                        // Each time Log Statistics is opened, the checkbox is re-synced from the
                        // global m_AssignProfile flag.
                        this.AnalysisFm.chk_referProfile.Checked = LibFunc.GBV.m_AssignProfile;
                        break;
                    }
                case "tabCDC":
                    {
                        break;
                    }
                default: break;
            }


        }

        protected override void Dispose(bool disposing)
        {
            // Only designer components are disposed here; the child forms and the registered
            // hotkeys are not released in this method.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// SelectedIndex 0 makes Information the first visible tab. The Load and Closing events are
        /// hooked here, which is how Form1_Load and Form1_Closing get called.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tabCtrl = new System.Windows.Forms.TabControl();
            this.panelInfo = new System.Windows.Forms.TabPage();
            this.tabStatistics = new System.Windows.Forms.TabPage();
            this.panelStatistics = new System.Windows.Forms.Panel();
            this.tabCDC = new System.Windows.Forms.TabPage();
            this.panelCdcStatistics = new System.Windows.Forms.Panel();
            this.tabCtrl.SuspendLayout();
            this.tabStatistics.SuspendLayout();
            this.tabCDC.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrl
            // 
            this.tabCtrl.Controls.Add(this.panelInfo);
            this.tabCtrl.Controls.Add(this.tabStatistics);
            this.tabCtrl.Controls.Add(this.tabCDC);
            this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtrl.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.tabCtrl.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.SelectedIndex = 0;
            this.tabCtrl.Size = new System.Drawing.Size(1230, 701);
            this.tabCtrl.TabIndex = 0;
            this.tabCtrl.SelectedIndexChanged += new System.EventHandler(this.tabCtrl_SelectedIndexChanged);
            // 
            // panelInfo
            // 
            this.panelInfo.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.panelInfo.Location = new System.Drawing.Point(4, 26);
            this.panelInfo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(1222, 671);
            this.panelInfo.TabIndex = 3;
            this.panelInfo.Text = "Information";
            this.panelInfo.UseVisualStyleBackColor = true;
            // 
            // tabStatistics
            // 
            this.tabStatistics.BackColor = System.Drawing.Color.LightGray;
            this.tabStatistics.Controls.Add(this.panelStatistics);
            this.tabStatistics.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tabStatistics.Location = new System.Drawing.Point(4, 26);
            this.tabStatistics.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabStatistics.Name = "tabStatistics";
            this.tabStatistics.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabStatistics.Size = new System.Drawing.Size(1222, 671);
            this.tabStatistics.TabIndex = 0;
            this.tabStatistics.Text = "Log Statistics";
            // 
            // panelStatistics
            // 
            this.panelStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStatistics.Location = new System.Drawing.Point(3, 4);
            this.panelStatistics.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelStatistics.Name = "panelStatistics";
            this.panelStatistics.Size = new System.Drawing.Size(1216, 663);
            this.panelStatistics.TabIndex = 1;
            // 
            // tabCDC
            // 
            this.tabCDC.Controls.Add(this.panelCdcStatistics);
            this.tabCDC.Location = new System.Drawing.Point(4, 26);
            this.tabCDC.Name = "tabCDC";
            this.tabCDC.Size = new System.Drawing.Size(1222, 671);
            this.tabCDC.TabIndex = 4;
            this.tabCDC.Text = "CDC Statistics";
            this.tabCDC.UseVisualStyleBackColor = true;
            // 
            // panelCdcStatistics
            // 
            this.panelCdcStatistics.BackColor = System.Drawing.Color.LightGray;
            this.panelCdcStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCdcStatistics.Location = new System.Drawing.Point(0, 0);
            this.panelCdcStatistics.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelCdcStatistics.Name = "panelCdcStatistics";
            this.panelCdcStatistics.Size = new System.Drawing.Size(1222, 671);
            this.panelCdcStatistics.TabIndex = 2;
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1230, 701);
            this.Controls.Add(this.tabCtrl);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "F";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.tabCtrl.ResumeLayout(false);
            this.tabStatistics.ResumeLayout(false);
            this.tabCDC.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
