/*
 * Copies the values shown on the sensor test settings form into the selected device's sensor test
 * tool, as main-setting entries grouped by section and as spec data of the Short and GPIO tests,
 * and handles the profile menu commands. Every step works on UI_GBV.mDev[m_iSelectedDev], so the
 * selected device index must be set before any of these run. Loading reads the chosen ini, resets
 * the protocol and test list from it, records its path in the history ini and refreshes the test
 * views. Save As first checks the settings, then pushes the form values in, copies the current
 * profile to the new file, writes to it and reloads it.
 */
using TalvaVan;
using ThirdPartyTools;
using CommonExt;
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        #region UISetting To MainSetting

        // 把介面上的參數寫入protocol
        private void Set_UISettingToMainSetting()
        {
            // Protocol info is refreshed before any value is written, so the SetSpecData and
            // SetMainSetValue calls below work against the selected device's current protocol.
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.UpdateProtocolInfo();

            //Short 
            MultiSenTest_VAR.TestStatus Tmp = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[TestItemNameDefine.enShortTest];
            // The Short test's spec is reached through its entry in ArrTestResult, and each UI
            // control is written under the matching INI_Name_ShortTest key name.
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref Tmp.SPEC, INI_Name_ShortTest.Enable.ToString(), chkEnablePattern.Checked);
            // The pattern color is stored as a "#RRGGBB" string of two-digit uppercase hex per
            // channel; for example, R=255, G=128, B=0 gives "#FF8000". Alpha is not kept.
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref Tmp.SPEC, INI_Name_ShortTest.PatternColor.ToString(), $"#{lb_PatternColor.BackColor.R.ToString("X2")}{lb_PatternColor.BackColor.G.ToString("X2")}{lb_PatternColor.BackColor.B.ToString("X2")}");
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref Tmp.SPEC, INI_Name_ShortTest.EnableHopping.ToString(), chkEnableHopping.Checked);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref Tmp.SPEC, INI_Name_ShortTest.PatternDelayTime.ToString(), num_PatternDelayTime.Value.ToString());
            // The combo's index is cast to enPatternType, so the item order in cb_PatternType must
            // match the enum order, or the wrong name is stored.
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref Tmp.SPEC, INI_Name_ShortTest.PatternType.ToString(), ((enPatternType)cb_PatternType.SelectedIndex).ToString());



            //op mode

            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.TriggerOption, cmbTrigerMode.SelectedItem);
            // This value from the combo is not final: the TestStation block further down writes
            // SensorTestStation again from NowStation, and that later write is what remains.
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.SensorTestStation, cb_SensorTestStation.SelectedItem);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.TestFailStop, swTestFailStop.Active);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.ToolStart_AutoTest, swToolStart_AutoTest.Active);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.TestAllDone_FailStop, swTestAllDone_FailStop.Active);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.TestAllDone_FailClose, swTestAllDone_FailClose.Active);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.TestAllDone_PassClose, swTestAllDone_PassClose.Active);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.TestFinishPwrDown, swTestFinishPwrDown.Active);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.BarcodeWaitForTest, swBarcodeWaitForTest.Active);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.I2CDetect, swI2CDetect.Active);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.ShowMPResultButton, swOPModeReadMPResult.Active);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.ShowTestDetail, swShowTestDetail.Active);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.ShowTestInfoViewer, swShowTestInfoViewer.Active);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.ShowTestErrorCode, swShowTestErrorCode.Active);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.ShowBarCodeScanWaterMark, swShowBarcodeScanWaterMark.Active);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.ShowProductionInfo, swShowICProductionInfo.Active);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.ShowWarningBox, swShowOPHint.Active);
            // The GPIO bridge keys are written only when the trigger mode's text equals the GPIO
            // description. In other modes, the stored BridgeGpio values are left as they were.
            if (string.Equals(cmbTrigerMode.SelectedItem.ToString(), (TriggerMode.GPIO.Desc())))
            {
                // The three checks compare the usage of TS2 with TS1, TS2 with PN0, and TS1 with
                // PN0. A shared usage counts only when it is not "unused". Only the first clash
                // found is reported, and the warning does not stop the save, because the values
                // below are still written.
                if ((cmb_TS2_usage.SelectedItem.ToString() != enBridgeGpioUsage.unused.Desc()) && (cmb_TS2_usage.SelectedItem.ToString() == cmb_TS1_usage.SelectedItem.ToString()))
                {
                    MyUIPage.ShowWarningNotifier($"[WARN] GPIO Trigger Mode: single usage set for multiple GPIO pin", false, 10000);
                }
                else if ((cmb_TS2_usage.SelectedItem.ToString() != enBridgeGpioUsage.unused.Desc()) && (cmb_TS2_usage.SelectedItem.ToString() == cmb_PN0_usage.SelectedItem.ToString()))
                {
                    MyUIPage.ShowWarningNotifier($"[WARN] GPIO Trigger Mode: single usage set for multiple GPIO pin", false, 10000);
                }
                else if ((cmb_TS1_usage.SelectedItem.ToString() != enBridgeGpioUsage.unused.Desc()) && (cmb_TS1_usage.SelectedItem.ToString() == cmb_PN0_usage.SelectedItem.ToString()))
                {
                    MyUIPage.ShowWarningNotifier($"[WARN] GPIO Trigger Mode: single usage set for multiple GPIO pin", false, 10000);
                }
                // Each pin is stored as one "usage,trigger" string built from the two combo texts
                // joined by a comma.
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.BridgeGpioTS2, $"{cmb_TS2_usage.SelectedItem.ToString()},{cmb_TS2_trigger.SelectedItem.ToString()}");
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.BridgeGpioTS1, $"{cmb_TS1_usage.SelectedItem.ToString()},{cmb_TS1_trigger.SelectedItem.ToString()}");
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.BridgeGpioPN0, $"{cmb_PN0_usage.SelectedItem.ToString()},{cmb_PN0_trigger.SelectedItem.ToString()}");
                // An empty duration box is stored as "0" rather than as an empty value. Any other
                // text is stored exactly as typed, without a numeric check here.
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.BridgeGpioPassDuration, (string.IsNullOrEmpty(uiTextBox_PassDuration.Text) ? "0" : uiTextBox_PassDuration.Text));
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.BridgeGpioFailDuration, (string.IsNullOrEmpty(uiTextBox_FailDuration.Text) ? "0" : uiTextBox_FailDuration.Text));
            }



            // These global flags are copied from the same switches just stored under OP_Mode, so
            // the running views follow the new choices without reading the profile again.
            StaticVar.bSensorTestShowTestDetail = swShowTestDetail.Active;
            StaticVar.bSensorTestInfoViewerVisible = swShowTestInfoViewer.Active;
            StaticVar.bShowTestErrorCode = (swShowTestErrorCode.Active);
            StaticVar.bShowBarCodeScanWaterMark = (swShowBarcodeScanWaterMark.Active);
            StaticVar.bShowWarningBox = (swShowOPHint.Active);

            // The detail form is updated straight away: the MP result button, the info viewer and
            // the barcode watermark take effect before the profile is saved.
            fmSenTest_Detail.btn_ShowMPResult.Visible = swOPModeReadMPResult.Active;
            fmSenTest_Detail.ChangeTestInfoViewerVisible(swShowTestInfoViewer.Active);
            fmSenTest_Detail.ShowBarCodeScanWaterMark(StaticVar.bShowBarCodeScanWaterMark);




            //TestStation
            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.MODULE)
            {
                // A MODULE station is kept as it is. Any other station becomes AUTOGEN when
                // auto-gen is switched on and FPC when it is off. For example, an FPC device with
                // the switch on becomes AUTOGEN.
                if (uiSwitch_AutoGenEn.Active)
                {
                    UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation = SensorTestStation.AUTOGEN;
                }
                else
                {
                    UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation = SensorTestStation.FPC;
                }
            }
            // This overwrites the SensorTestStation value set from cb_SensorTestStation earlier,
            // so the stored station is the description of NowStation as chosen above.
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", enOP_Mode.SensorTestStation, UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation.Desc());
            Version tmp = new Version(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.lsMainSetting.Find(x => x.strKey == "ProfileVersion").strValue);
            if (tmp >= new Version(1, 0, 3, 4))
            {
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("Auto_Gen.", enAuto_Gen.Enable, uiSwitch_AutoGenEn.Active);
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("Auto_Gen.", enAuto_Gen.PathRule, cb_autogen_path_rule.SelectedItem.ToString());
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("Auto_Gen.", enAuto_Gen.CollectionPath, tb_autogen_path.Text);
                // ".ini" is appended only when the name is not empty and contains no ".ini"
                // anywhere. For example, "panelA" becomes "panelA.ini". The text box itself is
                // changed, so the user sees the added extension.
                if(!uitb_autogen_profilename.Text.Contains(".ini") && uitb_autogen_profilename.Text != "")
                {
                    uitb_autogen_profilename.Text += ".ini";
                }
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("Auto_Gen.", enAuto_Gen.NewProfileName, uitb_autogen_profilename.Text);
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("Auto_Gen.", enAuto_Gen.Count, uitb_count.Text);
                // Uniformity_Judgement is taken from the auto-gen object's own setting, not from a
                // control on this form.
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("Auto_Gen.", enAuto_Gen.Uniformity_Judgement, UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.uniformity_judgement);
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("Auto_Gen.", enAuto_Gen.AddDate_toNewProfileName, chk_addDate.Checked);
            }

            //report
            string secName = "Report";
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue(secName, enReport.Path, tbReportPath.Text);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue(secName, enReport.PathRule, cbAbsoluteRelativePath.SelectedItem.ToString());
            // Folder and file rules are stored as the numbers held in iFolderRuleNumber and
            // iReportRuleNumber, written as text.
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue(secName, enReport.ReportFolderRule, iFolderRuleNumber.ToString());
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue(secName, enReport.ReportFileRule, iReportRuleNumber.ToString());
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue(secName, enReport.ReportFileFormat, txtBox_ReportRulePath.Text);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue(secName, enReport.Barcode_Length, textBox_BarcodeLength.Text);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue(secName, enReport.Barcode_ScanInterval, textBox_ScanInterval.Text);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue(secName, enReport.Barcode_SpecifiedFormat, textBox_BarcodeSpecFormat.Text);
            // Check box states are stored as the text of the bool, "True" or "False", here rather
            // than as the bool itself.
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue(secName, enReport.Barcode_FocusEnter, chkBox_FocusEnter.Checked.ToString());
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue(secName, enReport.BlkInfoEn, chk_blackInfo.Checked.ToString());
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue(secName, enReport.MPResult_StationName, tb_stationName.Text);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue(secName, enReport.ChromeInfo_CustomerID, txt_CustomID.Text);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue(secName, enReport.ChromeInfo_FWID, txt_FWID.Text);

            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V6)
            {
                // Only V6 profiles get a station number, stored one-based from the combo index,
                // so the first item gives 1. Other protocols get an empty value.
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue(secName, enReport.MPResult_Number, cb_station_num.SelectedIndex + 1);
            }
            else
            {
                // Writing an empty string, rather than skipping the key, clears any station number
                // left from an earlier V6 profile.
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue(secName, enReport.MPResult_Number, "");
            }
            // Tmp is reassigned to the GPIO test entry, and its spec then receives the enable
            // flag, the bit mask and the sensor ID text.
            Tmp = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[TestItemNameDefine.enGpio_Test];
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref Tmp.SPEC, INI_Name_GPIOTest.Enable.ToString(), chk_SensorID_Test.Checked);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref Tmp.SPEC, INI_Name_GPIOTest.SensorID_BitMask.ToString(), txt_BitMask.Text);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref Tmp.SPEC, INI_Name_GPIOTest.SensorID_Test.ToString(), txt_SensorID.Text);

        }
        #endregion
        #region Load Save ProfileIni
        /// <summary>
        /// The raw data settings panel is released, when that form exists, before this form closes.
        /// </summary>
        private void ToolStripMenuItem_CloseProfile_Click(object sender, EventArgs e)
        {
            if (fmRawDataSetting != null)
                fmRawDataSetting.Dispose_LATool_Panel();
            this.Close();
        }
        private void ToolStripMenuItem_LoadProfile_Click(object sender, EventArgs e)
        {
            if (fmRawDataSetting != null)
                fmRawDataSetting.Dispose_LATool_Panel();
            // Only a single existing .ini file can be picked, starting in the Profile folder under
            // the tool's current directory. Cancelling the dialog changes nothing.
            OpenFileDialog opf = new OpenFileDialog();
            opf.Filter = "Profile (*.ini)|*.ini";
            opf.InitialDirectory = ITS_Directory.Tool_CurrentDirectory + @"Profile";
            opf.FileName = "";
            opf.CheckFileExists = true;
            opf.CheckPathExists = true;
            opf.Multiselect = false;
            if (opf.ShowDialog(this) != DialogResult.OK)
                return;
            // The chosen path is stored on the device before the station check, so it stays set
            // even when that check returns early.
            UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath = opf.FileName;

            // For stations other than MODULE, the detail form must accept the file through
            // check_and_Update_Profile. If it returns false, loading stops and the form stays
            // open.
            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.MODULE && !fmSenTest_Detail.check_and_Update_Profile(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath))
            {
                return;
            }

            string hex_file;
            // The profile is read first because it supplies the hex file name and fills the
            // panel's MCU field. Both are needed before the protocol is reset and the tests are
            // rebuilt from the file.
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.bReadProtocol(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath, out hex_file, out UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.MCU);
            UI_GBV.fmITS_Tool.ResetProtocol(m_iSelectedDev, hex_file);
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ResetAllTestContains(enReadFrom.File);

            INI_Tool ini = new INI_Tool(ITS_Directory.History_INI);
            // The profile path is saved to the history ini relative to the tool directory, under
            // section SensorTest_ProfilePath and key Path.
            string RelativePath = MyTool.GetRelativePath(ITS_Directory.Tool_CurrentDirectory, UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            ini.IniWriteValueW("SensorTest_ProfilePath", "Path", RelativePath);
            tbSystemProfilePath.Text = UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath;
            // With no multi-device form, only the single detail view's grid and trigger option are
            // refreshed. Otherwise, the test sequence is rebuilt for device slots 0 through 31.
            if (fmSenTest_Multi == null)
            {
                fmSenTest_Detail.TestItem_GridInitial();
                fmSenTest_Detail.TriggerOptionChange();
            }
            else
            {
                for (int iDev = 0; iDev < 32; iDev++)
                {
                    fmSenTest_Multi.TestSequenceInit(iDev);
                }
            }
            // bSettingsChange is raised before closing, so the rest of the program sees that a
            // different profile is now in use.
            UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.bSettingsChange = true;
            this.Close();
        }

        bool bCheckSettingsIsCorrect
        {
            get
            {
                // The property returns true when the settings are not acceptable, meaning the form
                // is disabled or IsSomeErrorSettings is set. In that case it also shows
                // ErrorSettingsReason in a red error dialog. Callers treat true as "stop".
                bool isCorrect = !this.Enabled || IsSomeErrorSettings;
                if (isCorrect == true)
                {
                    MyUIPage.ShowErrorDialog("ERROR Settings", ErrorSettingsReason, Sunny.UI.UIStyle.Red, true);
                }
                return isCorrect;
            }
        }

        private void ToolStripMenuItem_SaveAsProfile_Click(object sender, EventArgs e)
        {
            if (bCheckSettingsIsCorrect == true)
            {
                //此處確認UI上的所有選項合理
                //如果不合理，直接return不往下執行存檔
                return;
            }

            if (fmRawDataSetting != null)
                fmRawDataSetting.Dispose_LATool_Panel();

            SaveFileDialog save = new SaveFileDialog();
            save.Filter = "ini File|*.ini";
            save.Title = "Save As";
            // When auto-gen is enabled, the Uniformity test is switched on before the dialog
            // opens, so it is included even if the user then cancels the dialog.
            if (UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.enable)
            {
                Enable_Uniformity_Test();        // 自動啟動Uniformity test
            }
            // Form values go into the main settings only after the user confirms a non-empty file
            // name.
            if (save.ShowDialog(this) == DialogResult.OK && save.FileName != "")
            {
                Set_UISettingToMainSetting();
                string newProfile = save.FileName;
                // The new name is compared with the current profile path by exact, case-sensitive
                // string match. Choosing the open profile shows a notice and stops, but the form
                // values were already written into the settings above.
                if (string.Compare(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath, newProfile) == 0)
                {
                    if (StaticVar.g_Lang == enLangTable.LANG_SIMPLIFIED_CHINESE || StaticVar.g_Lang == enLangTable.LANG_TRADITIONAL_CHINESE)
                        MyUIPage.ShowErrorNotifier("profile正在被使，請選擇其他profile", false, 3000);
                    else
                        MyUIPage.ShowErrorNotifier("This file is in using, please select another file.", false, 3000);
                    return;
                }
                // CopyProfileINI gets the full path of the current profile and the new name before
                // the stored path is switched, so it still refers to the old file.
                CopyProfileINI(Path.GetFullPath(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath), save.FileName);
                UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath = newProfile;
                // Writing to the new path only happens after the copy. The history ini and the
                // path box are then updated the same way as when loading.
                vfWriteProfile(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
                INI_Tool ini = new INI_Tool(ITS_Directory.History_INI);
                string RelativePath = MyTool.GetRelativePath(ITS_Directory.Tool_CurrentDirectory, UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
                ini.IniWriteValueW("SensorTest_ProfilePath", "Path", RelativePath);
                tbSystemProfilePath.Text = UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath;
                // The new file is loaded back from its path, and the tree is rebuilt starting at
                // the Panel_Info item, so the tool and the form show what was just saved.
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.vfLoadProfile(enReadFrom.File_Path, UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
                Initial_treeView(TestItemNameDefine.enPanel_Info);
                UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.bSettingsChange = true;
                MyUIPage.ShowSuccessNotifier("Save Success !", false, 2000);
            }
        }
        #endregion
    }
}
