/*
 * Fills the sensor-test settings form from the selected device's main-setting store, and writes
 * the current settings back out as an INI profile. UpdatePanelInfoGrid puts IC type, interface and
 * PID into the Panel_Info spec tables. UpdateUI_FromMainSetting reads values by group and key
 * through GetMainSetValue and loads them into controls. vfWriteProfile writes the main settings,
 * the fixture tips, the specs of each test item that WriteTestEnable accepts, then station- and
 * protocol-specific overrides and per-channel specs. Every method works on the device picked by
 * m_iSelectedDev, and GetTreeNodes picks a tree node's child rows from a DataTable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CommonExt;
using TalvaVan;
using Sunny.UI;
using ThirdPartyTools;
using static CommonExt.MultiSenTest_VAR;
using static CommonExt.Pen_CDC_Format;
using Button = System.Windows.Forms.Button;
using CheckBox = System.Windows.Forms.CheckBox;
using ComboBox = System.Windows.Forms.ComboBox;
using Control = System.Windows.Forms.Control;
using KeyPressEventArgs = System.Windows.Forms.KeyPressEventArgs;
using Label = System.Windows.Forms.Label;
using Panel = System.Windows.Forms.Panel;
using RadioButton = System.Windows.Forms.RadioButton;
using TabControl = System.Windows.Forms.TabControl;
using TextBox = System.Windows.Forms.TextBox;

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        #region Private Function Field

        /// <summary>
        /// Writes into the Panel_Info spec tables that vfWriteProfile later saves. When
        /// isReadPIDFromCommand is true, sPIDFromCommand is stored as given and is not reformatted.
        /// </summary>
        private void UpdatePanelInfoGrid(bool isReadPIDFromCommand, string sPIDFromCommand)
        {
            int iIndex = 0;
            // dtValue is a DataTable, so writing a cell through this list changes the table held
            // in ArrTestResult itself.
            List<MultiSenTest_VAR._SPEC_> TestINFO = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[TestItemNameDefine.enPanel_Info].SPEC;
            string ICTypeString = UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.MCU;
            // The MCU name goes through ILIxxxx_To_ILIxxxxS before it is stored, so the grid can
            // show a different IC name from the raw panel info.
            ICTypeString = UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Flow.ILIxxxx_To_ILIxxxxS(ICTypeString);

            // The Panel_Info specs must contain an entry named IC_Type. Without one, FindIndex
            // gives -1 and the indexer throws; the same holds for Interface and PID below.
            iIndex = TestINFO.FindIndex(x => x.Name.Equals("IC_Type"));
            TestINFO[iIndex].dtValue.Rows[0][0] = ICTypeString;

            // The variable is reused here to hold the test interface name.
            ICTypeString = UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.TestInterface.ToString();
            
            iIndex = TestINFO.FindIndex(x => x.Name.Equals("Interface"));
            TestINFO[iIndex].dtValue.Rows[0][0] = ICTypeString;

            // PID is written only when USB device info exists, and m_iSelectedDev must index into
            // that array.
            if (StaticVar.lsMain_USBDevInfo.Length > 0)
            {
                iIndex = TestINFO.FindIndex(x => x.Name.Equals("PID"));
                // The USB PID is written as 0x plus four uppercase hex digits, so a PID of 26
                // becomes "0x001A".
                TestINFO[iIndex].dtValue.Rows[0][0] = isReadPIDFromCommand ? sPIDFromCommand : "0x" + StaticVar.lsMain_USBDevInfo[m_iSelectedDev].usPID.ToString("X4");
            }
        }

        /// <summary>
        /// Loads every control on the form from the main-setting store and the AutoGen setting of
        /// the selected device.
        /// </summary>
        private void UpdateUI_FromMainSetting()
        {
            // Kept false while the controls are filled, and set back to true once the report-rule
            // controls are done.
            iChangeFlag = false;
            tbSystemProfilePath.Text = UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath;
            linklb_ProfileVer.Text = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("System", "ProfileVersion");
            lbSystemDate.Text = "Save Date : " + UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("System", "Save_Date");
            lbSystemToolVer.Text = "Make Tool Version : " + UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("System", "ITS_Tool_Ver");
            lbSystemICType.Text = "IC Type : " + UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("IC_Verify", "IC_Type");


            // Screen_Number is parsed as hexadecimal, so "0A" gives 10 and "10" gives 16. Text
            // that is not hex throws FormatException.
            int iScreenIndex = Convert.ToInt16(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("System", "Screen_Number"), 16);

            // When the value is zero or above GetScreenCnt, a warning is shown and both monitor
            // combo boxes fall back to 1.
            if (iScreenIndex == 0 || iScreenIndex > GetScreenCnt)
            {
                MyUIPage.ShowInfoDialog("WARNING", "The screen number was not supported, this value will be set to default(1)", UIStyle.Orange, false);
                cb_monitor_num.Text = "1";
                cb_short_monitor_num.Text = "1";
            }
            else
            {
                cb_monitor_num.Text = iScreenIndex.ToString();
                cb_short_monitor_num.Text = iScreenIndex.ToString();
            }

            string group = "OP_Mode";
            cmbTrigerMode.SelectedItem = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, enOP_Mode.TriggerOption.ToString());

            string data;
            bool value;
            // Walks every enOP_Mode value. Values without a case, such as TriggerOption (set
            // above), fall through the switch untouched.
            foreach (enOP_Mode item in EnumTool.EnumToList<enOP_Mode>())
            {
                data = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, item.ToString());
                value = false;
                // If the text is missing or not "true"/"false", TryParse leaves value false, so
                // switches default to off.
                Boolean.TryParse(data, out value);

                switch (item)
                {
                    case enOP_Mode.TestFailStop:
                        swTestFailStop.Active = value;
                        break;
                    case enOP_Mode.ToolStart_AutoTest:
                        swToolStart_AutoTest.Active = value;
                        break;
                    case enOP_Mode.TestAllDone_FailStop:
                        swTestAllDone_FailStop.Active = value;
                        break;
                    case enOP_Mode.TestAllDone_FailClose:
                        swTestAllDone_FailClose.Active = value;
                        break;
                    case enOP_Mode.TestAllDone_PassClose:
                        swTestAllDone_PassClose.Active = value;
                        break;
                    case enOP_Mode.TestFinishPwrDown:
                        swTestFinishPwrDown.Active = value;
                        break;
                    case enOP_Mode.BarcodeWaitForTest:
                        swBarcodeWaitForTest.Active = value;
                        break;
                    case enOP_Mode.I2CDetect:
                        swI2CDetect.Active = value;
                        break;
                    case enOP_Mode.ShowMPResultButton:
                        swOPModeReadMPResult.Active = value;
                        break;
                    case enOP_Mode.ShowTestDetail:
                        // ShowTestDetail is the only mode that defaults to on when its stored text
                        // is empty.
                        if (data != "")
                        {
                            swShowTestDetail.Active = value;
                        }
                        else
                        {
                            swShowTestDetail.Active = true;
                        }
                        break;
                    case enOP_Mode.ShowTestInfoViewer:
                        swShowTestInfoViewer.Active = value;
                        break;
                    case enOP_Mode.ShowTestErrorCode:
                        swShowTestErrorCode.Active = value;
                        break;
                    case enOP_Mode.ShowBarCodeScanWaterMark:
                        swShowBarcodeScanWaterMark.Active = value;
                        break;
                    case enOP_Mode.ShowProductionInfo:
                        swShowICProductionInfo.Active = value;
                        break;
                    case enOP_Mode.ShowWarningBox:
                        swShowOPHint.Active = value;
                        break;
 
                }
            }

            // The station combo is matched by the Desc() text of NowStation.
            cb_SensorTestStation.SelectedItem = UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation.Desc();

            group = "Report";
            tbReportPath.Text = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, enReport.Path.ToString());
            cbAbsoluteRelativePath.SelectedItem = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, enReport.PathRule.ToString());
            textBox_BarcodeLength.Text = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, enReport.Barcode_Length.ToString());
            textBox_BarcodeSpecFormat.Text = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, enReport.Barcode_SpecifiedFormat.ToString());
            textBox_ScanInterval.Text = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, enReport.Barcode_ScanInterval.ToString());
            // Convert.ToInt32 gives 0 for a null value, and throws on non-numeric text. Both rule
            // numbers feed Change_ReportPathRuleSelect and Change_ReportRule below.
            iFolderRuleNumber = Convert.ToInt32(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, enReport.ReportFolderRule.ToString()));
            iReportRuleNumber = Convert.ToInt32(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, enReport.ReportFileRule.ToString()));


            value = false;
            Boolean.TryParse(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, enReport.Barcode_FocusEnter.ToString()), out value);
            chkBox_FocusEnter.Checked = value;
            // The ChromeInfo keys are read by literal names, not through enReport.
            txt_CustomID.Text = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, "ChromeInfo_CustomerID");
            txt_FWID.Text = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, "ChromeInfo_FWID");


            lb_MPResult_stationname.Text = "MP Station Name:";
            // For ILI2302, the MP station number is hidden and reset to the first entry, and black
            // info is unchecked and disabled. The stored MPResult_StationName is not loaded in
            // this case.
            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.ILI2302)
            {
                lb_MPResult_num.Visible = false;
                cb_station_num.Visible = false;
                cb_station_num.SelectedIndex = 0;
                chk_blackInfo.Enabled = false;
                chk_blackInfo.Checked = false;
            }
            else
            {
                lb_MPResult_num.Visible = true;
                tb_stationName.Text = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, "MPResult_StationName");
                cb_station_num.Visible = true;
                string MPStationNum = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, "MPResult_Number");
                // An empty value selects the first entry. Otherwise the stored number is 1-based,
                // so "3" selects index 2, and a number outside the list throws.
                if (string.IsNullOrEmpty(MPStationNum))
                    cb_station_num.SelectedIndex = 0;
                else
                    cb_station_num.SelectedIndex = int.Parse(MPStationNum) - 1;
                chk_blackInfo.Enabled = true;
                value = false;
                Boolean.TryParse(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, enReport.BlkInfoEn.ToString()), out value);
                chk_blackInfo.Checked = value;
            }

            // Path-rule selection is set before Change_ReportRule fills the rule path.
            Change_ReportPathRuleSelect(iFolderRuleNumber, iReportRuleNumber);
            // The TextChanged handler is detached while Change_ReportRule runs, so text written
            // there does not reach txtBox_ReportRulePath_TextChanged. It is reattached right
            // after.
            txtBox_ReportRulePath.TextChanged -= new EventHandler(this.txtBox_ReportRulePath_TextChanged);
            Change_ReportRule(iFolderRuleNumber, iReportRuleNumber);
            txtBox_ReportRulePath.TextChanged += new EventHandler(this.txtBox_ReportRulePath_TextChanged);

            // Set back before the AutoGen controls are filled, so those assignments happen with
            // the flag true.
            iChangeFlag = true;
            //AutoGen

            if (UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.lsMainSetting.Find(x => x.strName == "Auto_Gen.").strValue == null)
            {
                // When the Auto_Gen. entry has a null value, the AutoGen panel is hidden.
                Show_AutoGen_Setting(false);
                m_ui_on_treeview = true;
            }
            else
            {
                if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.ILI2302)
                {
                    // For ILI2302, AutoGen is hidden and its enable is forced off in m_setting.
                    // The switch below then shows that forced value.
                    Show_AutoGen_Setting(false);
                    UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.enable = false;
                }
                else
                {
                    Show_AutoGen_Setting(true);
                }
                m_ui_on_treeview = true;
            }
            // The handler is detached while the stored value is loaded, so loading does not run
            // chk_autogen_enable_CheckedChanged.
            uiSwitch_AutoGenEn.ActiveChanged -= new EventHandler(this.chk_autogen_enable_CheckedChanged);
            uiSwitch_AutoGenEn.Active = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.enable;
            uiSwitch_AutoGenEn.ActiveChanged += new EventHandler(this.chk_autogen_enable_CheckedChanged);
            cb_autogen_path_rule.SelectedItem = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.path_rule.Desc();

            tb_autogen_path.Text = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("Auto_Gen.", "CollectionPath");
            uitb_autogen_profilename.Text = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.new_ProfileName;
            // An empty stored name is shown as NewProfile. Only the text box changes; m_setting
            // keeps its empty name.
            if (uitb_autogen_profilename.Text == "")
            {
                uitb_autogen_profilename.Text = "NewProfile";
            }
            uitb_count.Text = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.counts.ToString();
            chk_addDate.Checked = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.addDate;
        }

        /// <summary>
        /// Writes the profile to strPath in a fixed order: main settings first, then test items,
        /// then overrides, which replace any same keys written earlier. Per-channel specs are
        /// written to the same file by m_LATool last.
        /// </summary>
        public void vfWriteProfile(string strPath)
        {
            INI_Tool ATE_Profile = new INI_Tool(strPath);
           
            // Decides both whether DELTAHWKey is disabled and the TouchKeyChannel count written
            // below.
            bool isHWKeyMode = UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarCDCTool_Multi.IsHW_Key(UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
            Version ProfileVersion = new Version(0, 0, 0, 0);

            // The loop iterates a copy of lsMainSetting, not the list itself.
            List<MainSetting> Main_tmp = new List<MainSetting>(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.lsMainSetting);
            foreach (MainSetting strline in Main_tmp)
            {
                // Entries in the Block_Setting and Block_TH sections are not written by this loop.
                if (strline.strName != "Block_Setting" && strline.strName != "Block_TH")
                {
                    ATE_Profile.IniWriteValue(strline.strName, strline.strKey, strline.strValue);
                }

                // The IC_Verify Interface value is also copied into the System section.
                if (strline.strName == "IC_Verify" && strline.strKey == "Interface")
                {
                    ATE_Profile.IniWriteValue("System", "Interface", strline.strValue);
                }

                if (strline.strName == "System" && strline.strKey == "ProfileVersion")
                {
                    ProfileVersion = new Version(strline.strValue);
                }
            }

            if (UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Flow.LocalVariable.VarSenTest_Multi.NowStation == SensorTestStation.Fixture_Off)
            {
                // Only the Fixture_Off station writes the fixture tip messages (in Unicode) and
                // the blink timer.
                ATE_Profile.IniWriteValue_Unicode("Fixture_Tip", "Message_PickUp", UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.lsFPC_Warning[(int)FPC_WARNING.PICKUP]);
                ATE_Profile.IniWriteValue_Unicode("Fixture_Tip", "Message_Put", UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.lsFPC_Warning[(int)FPC_WARNING.PUT]);
                ATE_Profile.IniWriteValue_Unicode("Fixture_Tip", "Message_Change", UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.lsFPC_Warning[(int)FPC_WARNING.CHANGE]);
                ATE_Profile.IniWriteValue("Fixture_Tip", "Blink_Timer", UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.BlinkTimer.ToString());
            }

            // Runs before any test item is written, and only when the raw-data form exists.
            if (fmRawDataSetting != null)
                fmRawDataSetting.ConformCheckedBuffFunc();
            
            {
                TestStatus tmp;
                string TestItem;
                string SpecValue;
                int SpecComboxIndex;
                string[] SpecBox;
                
                // When the panel supports no pen, every MULTI_ID_TEST spec whose name contains
                // "Pen" gets the value "1" in its table. The item loop below then saves that
                // value.
                if(UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.SupportPenType == enPenType.None)
                {
                    for (int i = 0; i < UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[TestItemNameDefine._MULTI_ID_TEST_].SPEC.Count; i++)
                    {
                        if (UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[TestItemNameDefine._MULTI_ID_TEST_].SPEC[i].Name.Contains("Pen"))
                        {
                            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[TestItemNameDefine._MULTI_ID_TEST_].SPEC[i].dtValue.Rows[0][0] = "1";
                        }
                    }
                }
                
                Dictionary<TestItemNameDefine, TestStatus> Att = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult;
                List<TestItemNameDefine> escapeKey = new List<TestItemNameDefine>();
                // Keys are copied to a list so the loop can assign Att[key] without enumerating
                // the dictionary it changes.
                escapeKey.AddRange(Att.Keys);
                foreach (TestItemNameDefine key in escapeKey)
                {
                    tmp = Att[key];
                    // The test item name is the INI section for all of that item's specs.
                    TestItem = string.Format("{0}", tmp.strTestItemName);
                    // WriteTestEnable receives tmp by ref. Specs are written only when it returns
                    // true.
                    if (WriteTestEnable(TestItem, key, ref tmp, ATE_Profile))
                    {
                        foreach (MultiSenTest_VAR._SPEC_ strLine in tmp.SPEC)
                        {
                            switch (strLine.ShowType)
                            {
                                // NoShow and Checkbox specs save their enable flag as True or
                                // False.
                                case enSPECShowType.NoShow:
                                case enSPECShowType.Checkbox:
                                    ATE_Profile.IniWriteValue(TestItem, strLine.Name, strLine.bTestEn.ToString());
                                    break;
                                case enSPECShowType.TextBox:
                                case enSPECShowType.SHOW_ONLY:
                                case enSPECShowType.Show_UerDefine:
                                case enSPECShowType.TextBox_Side_By_Side:
                                case enSPECShowType.Min_Only:
                                    // The spec value is the first cell of its table.
                                    SpecValue = strLine.dtValue.Rows[0][0].ToString();

                                    // An ENUM cell holds an index into strDataFormat's
                                    // semicolon-separated options. With "Low;Mid;High", "1" writes
                                    // "Mid", and text that is not a number parses to 0 and writes
                                    // "Low". An index past the options throws.
                                    if (strLine.Format == enSPECFormat.ENUM)
                                    {
                                        SpecComboxIndex = 0;
                                        Int32.TryParse(SpecValue, out SpecComboxIndex);
                                        SpecBox = strLine.strDataFormat.Split(new char[] { ';' });
                                        SpecValue = SpecBox[SpecComboxIndex]; //顯示實際描述
                                    }

                                    // Specs whose name contains "Channel" are not written in this
                                    // branch.
                                    if (!strLine.Name.Contains("Channel"))
                                    {
                                        //如果是數值格式(非enum) 且 辨識TH值的關鍵字，有過main set沒有指定TH，會出現空值，這裡做check
                                        if (SpecValue == "" && strLine.Format == enSPECFormat.Number)
                                        {
                                            // An empty Number value falls back to dMax or dMin. If
                                            // a name contains both keywords, dMin wins because it
                                            // is checked second.
                                            if (strLine.Name.Contains("Max_Threshold"))
                                            {
                                                SpecValue = strLine.dMax.ToString();
                                            }

                                            if (strLine.Name.Contains("Min_Threshold"))
                                            {
                                                SpecValue = strLine.dMin.ToString();
                                            }
                                        }

                                        ATE_Profile.IniWriteValueW(TestItem, strLine.Name, SpecValue);
                                    }
                                    break;
                                case enSPECShowType.ComboBox:
                                    // ComboBox specs save the selected text as held in
                                    // ComboBoxSelect.
                                    ATE_Profile.IniWriteValue(TestItem, strLine.Name, strLine.ComboBoxSelect);
                                    break;
                            }
                        }
                        // Stores tmp back so any change WriteTestEnable made to it stays in
                        // ArrTestResult.
                        Att[key] = tmp;
                    }
                }

                //Modify profile for specific item( not in UI setting )
                if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.Fixture_Off)
                {
                    // These keys are written after the item loop, so they override what the UI
                    // saved. For ILI2302 the key names come from the enum names, such as
                    // AVGNoScreen_En.
                    if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.ILI2302)
                    {
                        ATE_Profile.IniWriteValue("Uniformity_Test", string.Format("{0}_En", Uniformity_SectorName.AVGNoScreen), "False");
                        ATE_Profile.IniWriteValue("Uniformity_Test", string.Format("{0}_En", Uniformity_SectorName.DELTANoScreen), "False");
                    }

                    // Without hardware keys, the HW key uniformity check is turned off.
                    if (!isHWKeyMode)
                    {
                        ATE_Profile.IniWriteValue("Uniformity_Test", string.Format("{0}_En", Uniformity_SectorName.DELTAHWKey), "False");
                    }
                }

                // Applies at every station. ILI2302 turns both I2C GPIOs off, disables SensorID
                // and post-idle frequency, and runs Short_Test once needing one pass. Other
                // protocols run it 5 times needing one pass.
                if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.ILI2302)
                {
                    ATE_Profile.IniWriteValue("GPIO_Test", "I2C_GPIO_0", "OFF");
                    ATE_Profile.IniWriteValue("GPIO_Test", "I2C_GPIO_1", "OFF");

                    ATE_Profile.IniWriteValue("GPIO_Test", "SensorID_Test", "False");
                    ATE_Profile.IniWriteValue("Short_Test", "Frequency_Auto_PostIdle", "False");
                    ATE_Profile.IniWriteValue("Short_Test", "Test_Count", "1");
                    ATE_Profile.IniWriteValue("Short_Test", "Pass_Count", "1");
                }
                else
                {
                    // Post-idle frequency is forced off unless the new frequency scan is used.
                    if(!UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.bUseNewFrequencyScan)
                        ATE_Profile.IniWriteValue("Short_Test", "Frequency_Auto_PostIdle", "False");

                    // SensorID_Test is forced off for protocol versions below AP_604.
                    if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.Protocol_VerNum < Ver.AP_604)
                    {
                        ATE_Profile.IniWriteValue("GPIO_Test", "SensorID_Test", "False");
                    }

                    ATE_Profile.IniWriteValue("Short_Test", "Test_Count", "5");
                    ATE_Profile.IniWriteValue("Short_Test", "Pass_Count", "1");
                }


                int iRealKeyAmount = UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts;
                // TouchKeyChannel is the real key count only in hardware key mode; otherwise it is
                // 0.
                ATE_Profile.IniWriteValue("Panel_Info", "TouchKeyChannel", isHWKeyMode ? iRealKeyAmount.ToString() : "0");
                
                // Per-channel specs are exported only for non-Fixture_Off stations with profile
                // versions above 1.0.3.6, on the panel's channels (the block layout's size). The
                // channel keys must hold integers, or Convert throws.
                if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.Fixture_Off && ProfileVersion > new Version(1, 0, 3, 6))
                {
                    string group = "Panel_Info";
                    int iXChannel = Convert.ToInt32(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, enPanel_Info.XChannel.ToString()));
                    int iYChannel = Convert.ToInt32(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue(group, enPanel_Info.YChannel.ToString()));
                    string ChSpec = "";
                    // m_LATool writes directly into the file at strPath, after ATE_Profile's
                    // writes. On failure, ChSpec holds the text shown in the warning.
                    if(!m_LATool.Write_TestItem_Spec_toProfile(strPath, iXChannel, iYChannel, ref ChSpec))
                    {
                        // The warning language follows g_Lang, and either branch ends the method.
                        if (StaticVar.g_Lang == enLangTable.LANG_TRADITIONAL_CHINESE || StaticVar.g_Lang == enLangTable.LANG_SIMPLIFIED_CHINESE)
                        {
                            MyUIPage.ShowInfoDialog("WARNING", ChSpec + "\r\n請檢查profile內容是否正確", UIStyle.Orange, false);
                            return;
                        }
                        MyUIPage.ShowInfoDialog("WARNING", ChSpec + "\r\nPlease review your profile content.", UIStyle.Orange, false);
                    }
                }
            }
        }

        #endregion
        
        #region IEnumerable<DataRow> GetTreeNodes(DataTable dt, TreeNode Node)
        //DataTable Template
        //+-----------------------+-----------------------+-----------------------+---------+
        //|   ID   |   Parent     |     Name      |   Value       |Collect|
        //+-----------------------+-----------------------+-----------------------+------+
        //|1       |               |     Touch     |               |       |
        //|3       |1              |     Reply     |               |       |

        private IEnumerable<DataRow> GetTreeNodes(DataTable dt, TreeNode Node)
        {
            // Returns rows whose column 1 (Parent) equals the node's Name, sorted by column 2
            // (Name). Rows with a null parent never match a named node, and both columns must hold
            // strings or Field throws.
            return dt.AsEnumerable().Where(r =>
               r.Field<String>(1) == Node.Name)
               .OrderBy(r => r.Field<string>(2));
        }
        #endregion
    }
}
