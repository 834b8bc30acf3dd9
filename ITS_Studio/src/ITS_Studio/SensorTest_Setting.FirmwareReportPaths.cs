/*
 * Handles the firmware, report-path and station controls of the sensor-test settings form, always
 * for the device at m_iSelectedDev. The CRC capture button reloads the device status, requires the
 * INI protocol and PID to match the device, then compares device and hex CRC. The hex browse
 * buttons decode a chosen hex file, check its MCU against the configured IC_Type and store its
 * info, or clear the upgrade spec on error. Report handlers save the chosen folder and build
 * preview strings from folder and file-name rule bit masks. Other handlers mirror the two
 * monitor-number boxes, switch the FPC and AutoGen tabs by station, and edit painting-test spec
 * values.
 */
#region Library
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

using ThirdPartyTools;
using TalvaVan;
using CommonExt;
using ITS_Studio.Components;

using Sunny.UI;

#endregion

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        private void btn_CaptureFW_CRC_Click(object sender, EventArgs e)
        {
            // The button stays disabled while the handler runs, and each return path below
            // re-enables it before leaving.
            btn_CaptureFW_CRC.Enabled = false;
            string strDevMcu;
            string strDevIC;
            string strIni_IC;
            richTextBox_FW_Info.Text = "";
            string ExMsg = "";

            // The reload fills strDevMcu, strIni_IC and strDevIC, which the protocol and IC checks
            // below compare against the profile; on failure its message is shown and nothing else
            // runs.
            if (!UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ReloadNowDeviceStatus(out strDevMcu, out strIni_IC, out strDevIC, ref ExMsg))
            {  // Reload DevStatus first for confirm this protocol status is support Reset Status(Part of protocol not support).
                ExMsg += "\nReload DeviceStatus Fail!\n";
                richTextBox_FW_Info.AppendText(ExMsg);
                btn_CaptureFW_CRC.Enabled = true;
                return;
            }
            else
            {   // Redundant code just for can update the master_mode.
                richTextBox_FW_Info.AppendText(string.Format("Now MCU : {0}\n", UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.MCU));
                // A Master_Mode of 0x55 is reported as BL mode, and the handler stops before any
                // protocol check or CRC compare.
                if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.FW_Upgrade_DevStatus.Master_Mode == (FW_MODE)(0x55))
                {
                    // Selection colour and font are set before the append and reset after it, so
                    // only the appended line is red and large, and later text is black again.
                    richTextBox_FW_Info.SelectionColor = Color.Red;
                    richTextBox_FW_Info.SelectionFont = new Font("Consolas", 12, FontStyle.Bold);
                    richTextBox_FW_Info.AppendText("Now Device FW_Mode is BL mode!\n");
                    richTextBox_FW_Info.SelectionFont = new Font("Consolas", 10, FontStyle.Bold);
                    richTextBox_FW_Info.SelectionColor = Color.Black;

                    btn_CaptureFW_CRC.Enabled = true;
                    return;
                }
                else
                {
                    richTextBox_FW_Info.AppendText(string.Format("Now Device FW_Mode : {0}\n", UI_GBV.mDev[m_iSelectedDev].LocalVariable.FW_Upgrade_DevStatus.Master_Mode)) ;
                }

            }
            string msgError = "";
            string str_Protocol, str_PID;
            // bReadProtocol reads the protocol and PID from the loaded profile; the protocol is
            // compared with the device MCU string and the PID with the device IC string, both as
            // exact ordinal string compares.
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.bReadProtocol(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath, out str_Protocol, out str_PID);
            if (!string.Equals(strDevMcu, str_Protocol))//check Protocol-IC is fail
            {
                msgError = string.Format("Protocol not match!\n(INI : {0}, Device : {1})\nPlease load PanelInfo first!\n", str_Protocol, strDevMcu);
                richTextBox_FW_Info.SelectionColor = Color.Red;
                richTextBox_FW_Info.SelectionFont = new Font("Consolas", 12, FontStyle.Bold);
                richTextBox_FW_Info.AppendText(msgError);
                richTextBox_FW_Info.SelectionFont = new Font("Consolas", 10, FontStyle.Bold);
                richTextBox_FW_Info.SelectionColor = Color.Black;
                btn_CaptureFW_CRC.Enabled = true;
                return;
            }
            if (!string.Equals(strDevIC, str_PID))//check inValid can't upgrade FW or do gen FPC pic action.
            {
                msgError = string.Format("IC not match!(INI = {0}, Device = {1})\nPlease load Panel_Info again.\n", str_PID, strDevIC);
                // An IC mismatch also raises an error dialog, while a protocol mismatch above only
                // writes to the text box.
                MyUIPage.ShowErrorDialog(Application.ProductName, msgError, UIStyle.Red, true);
                richTextBox_FW_Info.SelectionColor = Color.Red;
                richTextBox_FW_Info.SelectionFont = new Font("Consolas", 12, FontStyle.Bold);
                richTextBox_FW_Info.AppendText(msgError);
                richTextBox_FW_Info.SelectionFont = new Font("Consolas", 10, FontStyle.Bold);
                richTextBox_FW_Info.SelectionColor = Color.Black;
                btn_CaptureFW_CRC.Enabled = true;
                return;
            }
            // Update_FW_Info runs before the version check and the CRC compare that follow.
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.Update_FW_Info();
            // A P8 device below AP_603 gets a message and the blink timer instead of a CRC
            // compare, but the handler does not return, so the spec view below is still refreshed.
            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.P8
                    && UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.Protocol_VerNum < Ver.AP_603)//P83 function is support after 6.0.3
            {

                MyUIPage.ShowErrorDialog(Application.ProductName, string.Format("Protocol : {0} not support this function.", UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.Protocol_VerNum), UIStyle.Red, true);
                richTextBox_FW_Info.Enabled = false;
                richTextBox_FW_Info.SelectionColor = Color.Red;
                richTextBox_FW_Info.SelectionFont = new Font("Consolas", 12, FontStyle.Bold);
                richTextBox_FW_Info.AppendText(string.Format("Protocol : {0} not support this function.\n", UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.Protocol_VerNum));
                richTextBox_FW_Info.SelectionColor = Color.BlueViolet;
                richTextBox_FW_Info.SelectionFont = new Font("Consolas", 12, FontStyle.Bold);
                richTextBox_FW_Info.AppendText("Please load HEX to get Verify code.\n");
                richTextBox_FW_Info.Enabled = true;
                btn_CaptureFW_CRC.Enabled = true;
                timer_blink.Enabled = true;
            }
            else
            {
                if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.P8)
                {
                    richTextBox_FW_Info.AppendText(string.Format("Block Number : {0}\n", UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarUpgrade_Multi.BlockNumber));
                }
                // True when CodeBlock already holds entries, meaning hex code is loaded; this is
                // passed on as the first argument of CompareICandHex_CRC.
                bool bLoadFromLocalFW = (UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Flow.LocalVariable.VarUpgrade_Multi.CodeBlock.Count > 0 ? true : false);//check FW is load form Local.
                string MessageBox_Title = "", MessageBox_Msg = "";
                // The dialog title and the CRC-difference text are chosen by the UI language; any
                // language other than English gets the Chinese resource.
                if (CommonExt.StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                {
                    MessageBox_Title = "Message";
                    MessageBox_Msg = Properties.Resources.CRCDiff_EN;
                }
                else
                {
                    MessageBox_Title = "訊息";
                    MessageBox_Msg = Properties.Resources.CRCDiff_CN;
                }

                // A true result from the compare opens the CRC-difference dialog; a false result
                // shows nothing.
                if (CompareICandHex_CRC(bLoadFromLocalFW, false, strDevIC, false))
                {
                    MyUIPage.ShowAskDialog(MessageBox_Title, MessageBox_Msg, UIStyle.Red, true);
                }
            }
            // The spec panel is redrawn for the node selected in treeView_MainSettings, found by
            // matching its text to a TestItemNameDefine description.
            CommonExt.TestItemNameDefine enKey = EnumTool.GetValueFromDescription<TestItemNameDefine>(treeView_MainSettings.SelectedNode.Text);
            ShowSpecOnUI(enKey);
            UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.bSettingsChange = true;

            btn_CaptureFW_CRC.Enabled = true;

            // lbNowIC shows the IC_Type value from the IC_Verify section after the compare.
            this.lbNowIC.Text = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("IC_Verify", "IC_Type");
        }
        /// <summary>
        /// Shows a single-file hex open dialog and returns its result; PathName gets the chosen
        /// file. The start folder comes from FWupgradePath: a rooted path is shown as an invalid
        /// format and the tool directory is used instead.
        /// </summary>
        private DialogResult OpenHex(out string PathName)
        {
            OpenFileDialog fileDlg = new OpenFileDialog();
            fileDlg.Filter = "Hex files (*.hex)|*.hex";
            //--- get the root of folder.
            string strFWPath = "";
            if (!string.IsNullOrEmpty(FWupgradePath.Text))
            {
                if (Path.IsPathRooted(FWupgradePath.Text))//check input path is Absolute path.
                {
                    string strMessageTitle = "";
                    string strMessageCnt = "";
                    if (CommonExt.StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                    {
                        strMessageTitle = "Message";
                        strMessageCnt = Properties.Resources.InvalidFileFormat_EN;
                    }
                    else
                    {
                        strMessageTitle = "訊息";
                        strMessageCnt = Properties.Resources.InvalidFileFormat_CN;
                    }

                    MyUIPage.ShowErrorDialog(
                        strMessageTitle,
                        string.Format(strMessageCnt, FWupgradePath.Text),
                        UIStyle.Red, false);
                    strFWPath = CommonExt.ITS_Directory.Tool_CurrentDirectory;

                }
                else
                {
                    // A relative path is appended to Tool_CurrentDirectory by plain concatenation
                    // and its folder taken; with C:\Tool\ and FW\a.hex the start folder is
                    // C:\Tool\FW.
                    strFWPath = Path.GetDirectoryName(CommonExt.ITS_Directory.Tool_CurrentDirectory + FWupgradePath.Text);
                }

            }
            // A start folder that does not exist, or an empty FWupgradePath, falls back to the
            // tool directory.
            fileDlg.InitialDirectory = Directory.Exists(strFWPath) ? strFWPath : CommonExt.ITS_Directory.Tool_CurrentDirectory;

            fileDlg.FileName = "";
            fileDlg.CheckFileExists = true;
            fileDlg.CheckPathExists = true;
            fileDlg.Multiselect = false;

            //--- show dialog
            DialogResult ret = fileDlg.ShowDialog(this);

            // FileName was cleared before the dialog opened, so on cancel this is empty; the
            // callers check the result first.
            PathName = fileDlg.FileName;

            return (ret);
        }
        /// <summary>
        /// Shared by btnFWPath, which sets the upgrade hex, and btnFWFixedPath; any sender other
        /// than btnFWPath is handled as the fixed-path button. It decodes the chosen hex, checks it
        /// against the device, stores the hex info, or on error clears the path box and the upgrade
        /// spec values.
        /// </summary>
        private void btnFWPath_Click(object sender, EventArgs e)
        {
            Button objSender = sender as Button;
            bool bHasError = false;

            if (objSender == btnFWPath)
            {
                richTextBox_FW_Info.Clear();
            }
            else
            {
                richTextBox_FWFixed_Info.Clear();
            }

            // Stops the blink that the capture handler starts when it asks for a hex file.
            timer_blink.Enabled = false;
            string strPath;
            DialogResult ret = OpenHex(out strPath);
            // Cancelling the dialog leaves the path boxes and settings unchanged, though the info
            // box was already cleared.
            if (ret != DialogResult.OK)
                return;//--- cancel

            if (objSender == btnFWPath)
            {
                FWupgradePath.Text = strPath;
            }
            else
            {
                FWFixedPath.Text = strPath;
            }
            string nowIC = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("IC_Verify", "IC_Type");

            string strDGErrMsg = "";
            bool bShowFlashInfo = true;
            // In Law_Connect mode flash info is shown only while the selected USB device is in
            // FlashDown status; in other modes it is always shown.
            if (CommonExt.StaticVar._ITSTool_Var == enMode.Law_Connect)
            {
                bShowFlashInfo &= (CommonExt.StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus == DevStatus.FlashDown);
            }
            string code_mcu = "";
            // A negative return from DecodeFile_API counts as failure, with its text in
            // strDGErrMsg; the last argument is true only for the fixed-path button.
            if (UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi._FWUpgrade_.DecodeFile_API(nowIC, strPath, ref strDGErrMsg, bShowFlashInfo, (objSender == btnFWFixedPath) ? true : false) < 0)
            {
                bHasError = true;
            }
            else
            {
                // The MCU string decoded from the hex must equal IC_Type from settings, or the
                // file is rejected.
                code_mcu = UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU;
                if (code_mcu != nowIC)
                {
                    strDGErrMsg = "MCU Version does not match!\r\n";
                    bHasError = true;
                }
            }

            #region Check FW_Mode & GetDevInfo
            // When the device panel info has no VerifyCode, or there is no panel info at all, the
            // device status is reloaded; strDGErrMsg is cleared first so only the reload's message
            // is shown if it fails.
            if (!bHasError && UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo?.VerifyCode == null)
            {
                string str_DevMcu, strDeviceIC, strIniIC;
                strDeviceIC = strDGErrMsg = "";
                if (!UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ReloadNowDeviceStatus(out str_DevMcu, out strDeviceIC, out strIniIC, ref strDGErrMsg))
                {
                    bHasError = true;
                }
            }
            #endregion
            if (!bHasError)
            {
                // The first argument is true when the device verify code is known, the fourth true
                // for the fixed-path button; a true result later raises the CRC-difference
                // message.
                bool bFileNotMatched = CompareICandHex_CRC(UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo?.VerifyCode != null, true, code_mcu, (objSender == btnFWPath) ? false : true);

                // Update FW_Info by Hex
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.UpdateHexInfo(strPath, (objSender == btnFWPath) ? true : false);

                // For P3 with the upgrade button, a second code block whose CRC16 is 0 gives the
                // Data Flash warning; this reads CodeBlock[1], so at least two blocks are needed.
                if ((UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.P3)
                    && (objSender == btnFWPath)
                    && UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarUpgrade_Multi.CodeBlock[1].Block_CRC16 == 0)
                {
                    MyUIPage.ShowWarningDialog("251x/231x without Data Flash firmware was selected,\r\nPLEASE double check CRC/ FW_Ver. for \"Check FW Only\"\r\n", false);
                }


                //--- reload setting
                CommonExt.TestItemNameDefine enKey = EnumTool.GetValueFromDescription<TestItemNameDefine>(treeView_MainSettings.SelectedNode.Text);
                // Redraws the spec panel for the selected tree node, as in the capture handler.
                ShowSpecOnUI(enKey);
                UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.bSettingsChange = true;

                // The CRC-difference notice is informational here; the path stays set and is not
                // cleared.
                if (bFileNotMatched)
                {
                    string strMessageCnt, strMessageTitle;
                    strMessageCnt = strMessageTitle = "";
                    if (CommonExt.StaticVar.g_Lang == enLangTable.LANG_ENGLISH)
                    {
                        strMessageTitle = "Message";
                        strMessageCnt = Properties.Resources.CRCDiff_EN;
                    }
                    else
                    {
                        strMessageTitle = "訊息";
                        strMessageCnt = Properties.Resources.CRCDiff_CN;
                    }
                    MyUIPage.ShowInfoDialog(strMessageTitle, strMessageCnt, UIStyle.Orange, false);
                }
            }

            // Any error shows its message, clears the path box of the clicking button, and empties
            // Path, Master_CRC, Slave_CRC and FW_Ver of the enUpgrade spec, whichever button was
            // used.
            if (bHasError)
            {
                MyUIPage.ShowInfoDialog("", strDGErrMsg, UIStyle.Orange, false);
                if (objSender == btnFWPath)
                {
                    FWupgradePath.Text = "";
                }
                else
                {
                    FWFixedPath.Text = "";
                }

                MultiSenTest_VAR.TestStatus tItemStatus = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[CommonExt.TestItemNameDefine.enUpgrade];
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref tItemStatus.SPEC, "Path", "");
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref tItemStatus.SPEC, "Master_CRC", "");
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref tItemStatus.SPEC, "Slave_CRC", "");
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref tItemStatus.SPEC, "FW_Ver", "");
            }
        }
        /// <summary>
        /// The folder dialog starts at the saved Report Path, or the tool directory when none is
        /// saved. A relative saved path is resolved by Path.GetFullPath against the process's
        /// current directory, not against Tool_CurrentDirectory.
        /// </summary>
        private void btnReportPath_Click(object sender, EventArgs e)
        {
            ITS_Studio.Components.FolderSelectDialog folderBrowser = new ITS_Studio.Components.FolderSelectDialog();
            folderBrowser.DirectoryPath = ITS_Directory.Tool_CurrentDirectory;
            string read_Test_Path = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("Report", "Path");
            if (!string.IsNullOrEmpty(read_Test_Path))
            {
                string readPath_toAbsolutePath = read_Test_Path;
                if (!Path.IsPathRooted(read_Test_Path))
                {
                    readPath_toAbsolutePath = Path.GetFullPath(read_Test_Path);
                }
                read_Test_Path = readPath_toAbsolutePath;
                folderBrowser.DirectoryPath = read_Test_Path;
            }

            // Cancel leaves strReportPath, the text box and the setting unchanged.
            if (folderBrowser.ShowDialog(this) == DialogResult.Cancel)
                return;

            //--- translate relative path
            enReportPathRule enRule = EnumTool.GetValueFromDescription<enReportPathRule>(cbAbsoluteRelativePath.SelectedItem.ToString());
            // The rule box decides storage: relative to Tool_CurrentDirectory through
            // MyTool.GetRelativePath, or the full folder path as chosen.
            if (enRule == enReportPathRule.Relative_Path)
            {
                strReportPath = MyTool.GetRelativePath(ITS_Directory.Tool_CurrentDirectory, folderBrowser.DirectoryPath);
            }
            else
            {
                strReportPath = folderBrowser.DirectoryPath;
            }
            //--- config
            tbReportPath.Text = strReportPath;
            // The same path goes to strReportPath, tbReportPath and the Report Path setting, and
            // the settings are flagged as changed.
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("Report", "Path", strReportPath);
            UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.bSettingsChange = true;
        }
        /// <summary>
        /// Shared by cb_monitor_num and cb_short_monitor_num, each copying its index to the other.
        /// The handler is detached from the target box while its index is set, so the mirrored
        /// change does not call this handler again and bounce back.
        /// </summary>
        private void cb_monitor_num_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox objSender = sender as ComboBox;
            if (objSender.Name == cb_monitor_num.Name)
            {
                cb_short_monitor_num.SelectedIndexChanged -= new System.EventHandler(this.cb_monitor_num_SelectedIndexChanged);
                cb_short_monitor_num.SelectedIndex = objSender.SelectedIndex;
                cb_short_monitor_num.SelectedIndexChanged += new System.EventHandler(this.cb_monitor_num_SelectedIndexChanged);
            }
            else
            {
                cb_monitor_num.SelectedIndexChanged -= new System.EventHandler(this.cb_monitor_num_SelectedIndexChanged);
                cb_monitor_num.SelectedIndex = objSender.SelectedIndex;
                cb_monitor_num.SelectedIndexChanged += new System.EventHandler(this.cb_monitor_num_SelectedIndexChanged);
            }


            // The selected text is parsed as hexadecimal, so "10" gives 16; a text that is not hex
            // makes Convert throw.
            UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.iScreenNum = Convert.ToUInt16(objSender.Text, 16);
        }
        /// <summary>
        /// Detaching textBox_TextChanged before clearing the four fixture boxes keeps the clearing
        /// from reaching that handler. The handlers are attached again only in the FPC branch,
        /// after the boxes are filled, so loading values also stays silent.
        /// </summary>
        private void cb_SensorTestStation_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strSel = ((UIComboBox)sender).Text;
            gb_Fixture_Tip.Enabled = false;
            textBox_Pickup.TextChanged -= new System.EventHandler(textBox_TextChanged);
            textBox_Pickup.Text = "";
            textBox_Putdown.TextChanged -= new System.EventHandler(textBox_TextChanged);
            textBox_Putdown.Text = "";
            textBox_BlinkTimer.TextChanged -= new System.EventHandler(textBox_TextChanged);
            textBox_BlinkTimer.Text = "";
            textBox_ChangeConnect.TextChanged -= new System.EventHandler(textBox_TextChanged);
            textBox_ChangeConnect.Text = "";



            // The selected text is matched against each SensorTestStation description; with no
            // match nothing is saved, the tabs are not switched and gb_Fixture_Tip stays disabled.
            foreach (SensorTestStation s in EnumTool.EnumToList<SensorTestStation>().ToList())
            {
                if ((s.Desc()).Equals(strSel))
                {
                    UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", "SensorTestStation", cb_SensorTestStation.SelectedItem.ToString());
                    // The AutoGen controls follow the uiSwitch_AutoGenEn state whatever station is
                    // chosen.
                    btn_autogen_thr_set.Enabled = uiSwitch_AutoGenEn.Active;
                    uitb_count.Enabled = uiSwitch_AutoGenEn.Active;
                    btn_collection_clr.Enabled = uiSwitch_AutoGenEn.Active;
                    cb_autogen_path_rule.Enabled = uiSwitch_AutoGenEn.Active;
                    chk_addDate.Enabled = uiSwitch_AutoGenEn.Active;
                    uitb_autogen_profilename.Enabled = uiSwitch_AutoGenEn.Active;
                    if (s == SensorTestStation.FPC)
                    {
                        // Setting Parent to tabControl1 shows a tab page and null removes it, so
                        // exactly one of FPC and AutoGen is visible.
                        tabPage_FPC.Parent = tabControl1;
                        tabPage_AutoGen.Parent = null;
                        gb_Fixture_Tip.Enabled = true;
                        // The three warning texts come from lsFPC_Warning entries 0 to 2, so that
                        // list needs at least three items.
                        textBox_Pickup.Text = UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.lsFPC_Warning[0];
                        textBox_Pickup.TextChanged += new System.EventHandler(textBox_TextChanged);
                        textBox_Putdown.Text = UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.lsFPC_Warning[1];
                        textBox_Putdown.TextChanged += new System.EventHandler(textBox_TextChanged);
                        textBox_ChangeConnect.Text = UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.lsFPC_Warning[2];
                        textBox_ChangeConnect.TextChanged += new System.EventHandler(textBox_TextChanged);
                        textBox_BlinkTimer.Text = UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.BlinkTimer.ToString();
                        textBox_BlinkTimer.TextChanged += new System.EventHandler(textBox_TextChanged);
                    }
                    else
                    {
                        tabPage_AutoGen.Parent = tabControl1;
                        tabPage_FPC.Parent = null;
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// Sets the report check boxes from two bit masks. Row 0 is indexed by each
        /// ReportFolderRule value, so with iFolderRule 5 (binary 101) the boxes at values 0 and 2
        /// are checked and the rest cleared.
        /// </summary>
        private void Change_ReportPathRuleSelect(int iFolderRule, int iReportRule)
        {
            //--- folder rule
            int iRow = 0;
            foreach (int iBit in Enum.GetValues(typeof(ReportFolderRule)))
            {
                m_cbReport[iRow][iBit].Checked = (MyTool.GetIntegerSomeBit(iFolderRule, iBit) == 1 ? true : false);
            }
            //--- report name rule
            iRow = 1;
            // Row 1: bit n of iReportRule is the checkbox n (Date, Result, Barcode, as ReportFileRule
            // numbers them); the rules without a checkbox here are not shown.
            for (int iBit = 0; iBit < m_cbReport[iRow].Length; iBit++)
            {
                m_cbReport[iRow][iBit].Checked = (MyTool.GetIntegerSomeBit(iReportRule, iBit) == 1 ? true : false);
            }
        }
        /// <summary>
        /// Builds two previews: txtBox_ReportRulePath shows the file name with each placeholder's
        /// full text, and lbReportRulePath shows "..\" plus the selected folder names and the
        /// placeholders cut at ':'.
        /// </summary>
        private void Change_ReportRule(int iFolderRule, int iReportRule)
        {
            string strPath = "..\\";
            //config report name and path name
            int iBit = 0;
            int iRow = 0;
            // iBit counts the position in enum order, not the enum value, and picks the folder
            // name from row 0 of str_ReportRule_2DArr; with the first and third folder bits set
            // the path gets entries 0 and 2.
            foreach (int i in Enum.GetValues(typeof(ReportFolderRule)))
            {
                if (MyTool.GetIntegerSomeBit(iFolderRule, i) == 1)
                {
                    //--- folder rule for 1-D array
                    strPath += str_ReportRule_2DArr[iRow][iBit] + "\\";
                }
                iBit++;
            }
            string strFileName = "";
            iRow = 1;
            iBit = 0;
            // The saved file-name format, with ".csv" removed before placeholders are searched.
            string s_Str = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("Report", "ReportFileFormat").Replace(".csv", "");
            // Collects the text inside each pair of braces; "{Date:yyyyMMdd}_{Result}" gives
            // "Date:yyyyMMdd" and "Result".
            ICollection<string> lsAllRules = Regex.Matches(s_Str.Replace(Environment.NewLine, ""), @"\{([^}]*)\}")
            .Cast<Match>()
            .Select(x => x.Groups[1].Value)
            .ToList();

            int iSelectRules = 0;
            // Rule names are matched with their "en" prefix taken off, e.g. enResult becomes
            // "Result", searched as plain text in the saved format.
            if (s_Str.IndexOf((ReportFileRule.enResult).ToString().Replace("en", "")) != -1)//if contain result rule
            {
                // iSelectRules becomes a bit mask of the rules the saved format already contains,
                // in the same bit layout as iReportRule.
                iSelectRules |= 1 << (int)ReportFileRule.enResult;
            }
            if (s_Str.IndexOf((ReportFileRule.enBarcode).ToString().Replace("en", "")) != -1)//if contain SN rule
            {
                iSelectRules |= 1 << (int)ReportFileRule.enBarcode;
            }
            if (s_Str.IndexOf((ReportFileRule.enDate).ToString().Replace("en", "")) != -1)//if contain YMD_HMS rule
            {
                iSelectRules |= 1 << (int)ReportFileRule.enDate;
            }
            bool bInit = true;
            List<string> lsRules = new List<string>();

            // lsRules lists the enum names of the rules whose bit is set in iReportRule, in enum
            // order, which sets their order in the new name.
            foreach (ReportFileRule _FileRule in (ReportFileRule[])Enum.GetValues(typeof(ReportFileRule)))
            {
                if (MyTool.GetIntegerSomeBit(iReportRule, (int)_FileRule) == 1)//if (all rules form 0 to n) & (attach setting bit[n]) == 1
                {
                    lsRules.Add(_FileRule.ToString());
                }
            }


            // When the saved format already holds the requested rules it is kept as it is;
            // otherwise the name is rebuilt from the selected rules joined with "_".
            if (iSelectRules != iReportRule)
            {
                foreach (string _EnRule in lsRules)
                {
                    // A placeholder from the saved format is reused when its text contains the
                    // rule name, so an existing format after ':' survives; the first such
                    // placeholder wins.
                    string strSpecificRule = lsAllRules.FirstOrDefault(x => x.Contains(_EnRule.Replace("en", "")));
                    string tmp = "";
                    if (string.IsNullOrEmpty(strSpecificRule))
                    {
                        // With no saved placeholder for the rule, the default entry from row 1 of
                        // str_ReportRule_2DArr containing the rule name is used.
                        tmp = str_ReportRule_2DArr[iRow].FirstOrDefault(x => x.Contains(_EnRule.Replace("en", "")));
                    }
                    else
                    {
                        // The triple braces in the format give single literal braces, so
                        // "Date:yyyyMMdd" becomes "{Date:yyyyMMdd}".
                        tmp = string.Format("{{{0}}}", strSpecificRule.Replace("en", ""));
                    }
                    strFileName += (bInit ? tmp : "_" + tmp);
                    bInit = false;
                }
            }
            else
            {
                strFileName = s_Str;
            }



            txtBox_ReportRulePath.Text = string.Format("{0}.csv", strFileName);
            bInit = true;
            // The placeholders are read again from the new name so the label preview follows the
            // selected rules rather than the saved format.
            lsAllRules = Regex.Matches(strFileName.Replace(Environment.NewLine, ""), @"\{([^}]*)\}")
            .Cast<Match>()
            .Select(x => x.Groups[1].Value)
            .ToList();
            foreach (string s in lsAllRules)
            {
                // Only the part before ':' is kept, so {Date:yyyyMMdd} shows as {Date}; every
                // placeholder but the first is prefixed with "_".
                strPath += bInit ? string.Format("{{{0}}}", s.Split(':')[0]) : string.Format("_{{{0}}}", s.Split(':')[0]);
                bInit = false;
            }
            this.lbReportRulePath.Text = strPath + ".csv";
        }
        /// <summary>
        /// Sets strDefaultValue of one drawing entry in the painting-test spec, found by section
        /// name and then by key.
        /// </summary>
        private bool ChangePaintingTestSpecValue(string sectionName, string strKey, string strValue)
        {
            int iGetSpecIndex = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[TestItemNameDefine.enPaintingTest].SPEC.FindIndex(x => x.Name == sectionName);
            // Returns false when the section or key is not in the painting item's spec, and nothing
            // is changed.
            if (iGetSpecIndex == -1)
            {
                return false;
            }
            MultiSenTest_VAR._SPEC_ _tmp1 = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[TestItemNameDefine.enPaintingTest].SPEC[iGetSpecIndex];
            //--- put AP spec
            int asd = _tmp1.lsDrawingSpec.FindIndex(x => x.Name == strKey);
            if (asd == -1)
            {
                return false;
            }
            // The changed entry is stored back at the same index, so the change reaches
            // lsDrawingSpec even if LineTestSetting is a value type and _tmp2 is a copy.
            MultiSenTest_VAR.LineTestSetting _tmp2 = _tmp1.lsDrawingSpec[asd];
            _tmp2.strDefaultValue = strValue;
            _tmp1.lsDrawingSpec[asd] = _tmp2;
            return true;
        }
    }
}
