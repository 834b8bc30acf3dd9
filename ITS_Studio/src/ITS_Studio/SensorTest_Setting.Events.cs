/*
 * Event handlers for the sensor-test settings form. They copy control values into the selected
 * device's sensor test tool and local variables, show hint text for the selected open or short
 * SPEC rows, keep linked numeric fields and mutually exclusive switches consistent, and drive the
 * Auto Gen collection-folder and threshold settings. Every handler works on the device at
 * UI_GBV.mDev[m_iSelectedDev]. The two save handlers share one order: fold the UI into the main
 * setting, write the profile INI, reload it into the tool, then raise bSettingsChange. Tree-node
 * checks made in code first detach treeView_MainSettings_AfterCheck so that handler does not run.
 */
using TalvaVan;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ThirdPartyTools;
using CommonExt;
using static CommonExt.MultiSenTest_VAR;
using System.Linq;
using ITS_Studio.AllForms.SensorTest;

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        #region ==== Event ====
        #region ==== ToolStrip ====
        /// <summary>
        /// Saves the profile and closes the form, disposing the raw-data LA tool panel first when
        /// that child form exists.
        /// </summary>
        private void ToolStripMenuItem_SaveCloseProfile_Click(object sender, EventArgs e)
        {
            // When bCheckSettingsIsCorrect is true the handler returns at once, so nothing is
            // written and the form stays open.
            if (bCheckSettingsIsCorrect)
            {
                return;
            }
            // With Auto Gen enabled, the Uniformity Test node is checked before the UI is copied
            // into the settings, so the saved profile includes it.
            if (UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.enable)
            {
                Enable_Uniformity_Test();
            }

            if (fmRawDataSetting != null)
            {
                fmRawDataSetting.Dispose_LATool_Panel();
            }
            //儲存進檔案
            Set_UISettingToMainSetting();
            // The UI values reach the file only after Set_UISettingToMainSetting has moved them
            // into the main setting; swapping these two steps would write stale values.
            vfWriteProfile(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);

            // Reloading the file just written makes the tool's in-memory profile match exactly
            // what is on disk.
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.vfLoadProfile(enReadFrom.INI, UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            // bSettingsChange tells readers of VarSenTest_Multi that the profile changed.
            UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.bSettingsChange = true;

            // Closing comes last, after the file is written and reloaded.
            Close();
        }

        /// <summary>
        /// Same save path as Save and Close, but the form stays open and a success notifier is
        /// shown for 2000 ms.
        /// </summary>
        private void ToolStripMenuItem_SaveProfile_Click(object sender, EventArgs e)
        {
            if (bCheckSettingsIsCorrect)
            {
                return;
            }
            // The cursor is moved to screen point (0,0), held there for about 100 ms, then put
            // back where it was.
            System.Drawing.Point currentLocation = Cursor.Position;
            System.Drawing.Point targetLocation = new System.Drawing.Point(0, 0);
            Cursor.Position = targetLocation;
            MyTool.Delay_ms(100);
            Cursor.Position = currentLocation;

            if (UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.enable)
            {
                Enable_Uniformity_Test();
            }

            //儲存進檔案
            Set_UISettingToMainSetting();
            // Writes to the same absolute profile path that is reloaded on the next line.
            vfWriteProfile(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);

            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.vfLoadProfile(enReadFrom.INI, UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.bSettingsChange = true;
            // The last argument is the notifier's display time in milliseconds.
            MyUIPage.ShowSuccessNotifier("Save Success !", false, 2000);
        }

        #endregion
        #region ==== DataGridView ====
        /// <summary>
		/// DataGridView SelectionChanged event
		/// </summary>
		/// Open Select
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_dgvRawDataSPEC_SelectionChanged(object sender, EventArgs e)
        {
            // Get the sender.
            DataGridView dgv = sender as DataGridView;
            // Selection events raised before the grid has a window handle are ignored.
            if (!dgv.IsHandleCreated)
            {
                return;
            }
            //Edit Select Cell
            if (dgv.CurrentCell.ColumnIndex == 1)
            {
                // Column 1 holds the editable value; BeginEdit(true) enters edit mode with the
                // cell's text selected.
                dgv.BeginEdit(true);
            }

            //Convert to enum.
            INI_Name_OpenTest target;
            // Column 0 holds the INI key name. If it does not parse, target keeps the enum's zero
            // value, and the switch changes the hint only if that value matches a case.
            Enum.TryParse(dgv.CurrentRow.Cells[0].EditedFormattedValue.ToString(), out target);

            // The FPC station has its own key set with FPC_ prefixes, so the hint table depends on
            // the current station.
            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation == SensorTestStation.FPC)
            {
                switch (target)
                {
                    case INI_Name_OpenTest.FPC_TestCount:
                    case INI_Name_OpenTest.FPC_RetryCount:
                        richTextBox_Open_Hint.Text =
                            $"Open detection of test count.\n";
                        break;
                    case INI_Name_OpenTest.FPC_Test_Timeout:
                        richTextBox_Open_Hint.Text =
                            $"Pass: Less than FPC_Test_Timeout\n" +
                            $"NG: Exceed FPC_Test_Timeout\n" +
                            $"FPC_Test_Timeout\n" +
                            "The timeout time limit of open test.\n" +
                            $"Increase this value: Increase tolerance.\n" +
                            $"Decrease this value: Decrease tolerance.\n";
                        break;
                    case INI_Name_OpenTest.FPC_Min_Threshold:
                        richTextBox_Open_Hint.Text =
                            $"Pass: Exceed Min_Threshold\n" +
                            $"NG: Less than Min_Threshold\n" +
                            $"Min_Threshold\n" +
                            $"Open detection of sensor pin.\n" +
                            $"Increase this value: Decrease tolerance.\n" +
                            $"Decrease this value: Increase tolerance.\n";
                        break;
                }

            }
            else
            {
                // Outside FPC, only Min_Threshold has a hint; other rows leave the previous hint
                // text in place.
                switch (target)
                {
                    case INI_Name_OpenTest.Min_Threshold:
                        richTextBox_Open_Hint.Text =
                            $"Pass: Exceed Min_Threshold\n" +
                            $"NG: Less than Min_Threshold\n" +
                            $"Min_Threshold\n" +
                            $"Open detection of sensor pin.\n" +
                            $"Increase this value: Decrease tolerance.\n" +
                            $"Decrease this value: Increase tolerance.\n";
                        break;
                }
            }
        }

        /// <summary>
        /// Shows the short-test hint for the first SPEC row and clears it for every other row.
        /// </summary>
        private void m_dgvShortTestSPEC_SelectionChanged(object sender, EventArgs e)
        {
            // Get the sender.
            DataGridView dgv = sender as DataGridView;
            // Same handle guard as the open-test grid: no handle, no work.
            if (!dgv.IsHandleCreated)
            {
                return;
            }
            //Edit Select Cell
            if (dgv.CurrentCell.ColumnIndex == 1)
            {
                dgv.BeginEdit(true);
            }

            // C stays 0 unless row 0 has a nonzero value on a USB_I2C device.
            double R, C;
            // Only row 0 gets a hint; the row index comes from the current cell.
            int iRow = (dgv.CurrentCell.RowIndex);
            if (iRow == 0)
            {
                // The row 0 value cell is parsed with double.Parse, which throws if the text is
                // not a number.
                R = double.Parse(dgv.Rows[0].Cells[1].Value.ToString());
                C = 0;
                // A value of 0 skips the C calculation, so no division by zero happens.
                if (R == 0)
                {
                    richTextBox_Short_Hint.Text =
                       $"Pass: Less than Max_Threshold\n" +
                       $"NG: Exceed Max_Threshold\n" +
                       $"Short detection of sensor pin.\n" +
                       $"Increase this value : Increase tolerance.\n" +
                       $"Decrease this value: Decrease tolerance.\n";
                }
                else if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.USB_I2C)
                {
                    // The constant used depends on whether the panel MCU is a defined OldV3_MCU
                    // value.
                    if (EnumTool.IsEnumDefined<OldV3_MCU>(UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.MCU))
                    {
                        // Example: R = 1000 gives C = 1333.333 here, or 2333.333 in the other
                        // branch, before the divide by 1000 below.
                        C = 1.333333E+6 / R;
                    }
                    else
                    {
                        C = 2.333333E+6 / R;
                    }
                    C /= 1000; //nF to uF
                    richTextBox_Short_Hint.Text =
                        $"Pass: Less than Max_Threshold\n" +
                        $"NG: Exceed Max_Threshold\n" +
                        $"Short detection of sensor pin.\n" +
                        $"Increase this value : Increase tolerance.\n" +
                        $"Decrease this value: Decrease tolerance.\n";
                }
                else
                {
                    richTextBox_Short_Hint.Text =
                       $"Pass: Less than Max_Threshold\n" +
                       $"NG: Exceed Max_Threshold\n" +
                       $"Short detection of sensor pin.\n" +
                       $"Increase this value : Increase tolerance.\n" +
                       $"Decrease this value: Decrease tolerance.\n";
                }
            }
            else
            {
                // Any row other than the first clears the hint box.
                richTextBox_Short_Hint.Text = "";
            }
        }
        #endregion
        #region ==== UIControl ====
        /// <summary>
        /// Turns a percentage spinner into an absolute value: value = percent × target Maximum /
        /// 100, rounded half away from zero.
        /// </summary>
        private void Percent_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown percent = sender as NumericUpDown;
            decimal max = 0;
            decimal val = 0;
            decimal real = 0;
            // Dispatches on the control's Name, so the designer names must match these strings
            // exactly.
            switch (percent.Name)
            {
                case "nuCross_Distance_Percent":
                    {
                        max = nuCrossDistance.Maximum;
                        val = nuCross_Distance_Percent.Value;
                        // Example: Maximum 200 and 37.5 % give 75; 6.25 % gives 12.5, which rounds
                        // to 13.
                        real = val * max / 100;
                        nuCrossDistance.Value = Math.Round(real, MidpointRounding.AwayFromZero);
                    }
                    break;

                // Width case. After the width is set, an X that is not 0 is moved to Maximum minus
                // width, keeping the item against the far edge; an X of 0 stays at 0.
                case "nu_W_Percent":
                    {
                        decimal max2 = nuPaintingItemWidth.Maximum;
                        val = nu_W_Percent.Value;
                        decimal real2 = val * max2 / 100;
                        // Example: Maximum 1000 and 25 % give width 250; a nonzero X then becomes
                        // 750.
                        nuPaintingItemWidth.Value = Math.Round(real2, MidpointRounding.AwayFromZero);

                        //特別處理
                        if (nuPaintingItemX.Value != 0)
                            nuPaintingItemX.Value = max2 - nuPaintingItemWidth.Value;
                    }
                    break;

                // Height case, the mirror of width: a Y that is not 0 becomes Maximum minus the
                // new height.
                case "nu_H_Percent":
                    {
                        decimal max3 = nuPaintingItemHeight.Maximum;
                        val = nu_H_Percent.Value;
                        decimal real3 = val * max3 / 100;
                        nuPaintingItemHeight.Value = Math.Round(real3, MidpointRounding.AwayFromZero);

                        //特別處理
                        if (nuPaintingItemY.Value != 0)
                            nuPaintingItemY.Value = max3 - nuPaintingItemHeight.Value;
                    }
                    break;
            }
        }
        #endregion
        #region ==== AutoGenControl ====
        /// <summary>
        /// The selected path-rule text and strReportPath go to ChangeCollectionPath, which updates
        /// strReportPath by ref; the text box then shows the result.
        /// </summary>
        private void btn_autogen_assign_path_Click(object sender, EventArgs e)
        {
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.
                m_AutoGen.ChangeCollectionPath(cb_autogen_path_rule.SelectedItem.ToString(), ref strReportPath);
            tb_autogen_path.Text = strReportPath;
        }


        /// <summary>
        /// Enable AutoGen. Setting.
        /// </summary>
        private void chk_autogen_enable_CheckedChanged(object sender, EventArgs e)
        {
            // Traditional and Simplified Chinese both get the Chinese message text; every other
            // language gets English.
            bool zh_tw = false;
            if (StaticVar.g_Lang == enLangTable.LANG_TRADITIONAL_CHINESE
                || StaticVar.g_Lang == enLangTable.LANG_SIMPLIFIED_CHINESE)
            {
                zh_tw = true;
            }

            // The message depends on uniformity_judgement: with it, the test list includes
            // Uniformity Test; without it, only Short and Open are named.
            if (uiSwitch_AutoGenEn.Active)
            {
                //若有選Uniformity test, 則顯示提示
                if (UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.uniformity_judgement)
                {
                    if (zh_tw)
                    {
                        MyUIPage.ShowInfoDialog("Auto Gen. Setting", "測試時只會執行[Short Test] [Open Test] [Uniformity Test]", UIStyle.Orange);
                    }
                    else
                    {
                        MyUIPage.ShowInfoDialog("Auto Gen. Setting", "This action will only run [Short Test] [Open Test] [Uniformity Test]", UIStyle.Orange);
                    }
                }
                else
                {
                    if (zh_tw)
                    {
                        MyUIPage.ShowInfoDialog("Auto Gen. Setting", "測試時只會執行[Short Test] [Open Test]與蒐集[Uniformity Test]的raw data。", UIStyle.Orange);
                    }
                    else
                    {
                        MyUIPage.ShowInfoDialog("Auto Gen. Setting", "This action will only run [Short Test] [Open Test]", UIStyle.Orange);
                    }
                }
                // While Auto Gen is active the station combo moves to OpenShort; turning it off
                // moves it back to FullTest.
                cb_SensorTestStation.SelectedItem = SensorTestStation.OpenShort.Desc();
            }
            else
            {
                cb_SensorTestStation.SelectedItem = SensorTestStation.FullTest.Desc();
            }
        }

        /// <summary>
        /// Normalizes the collection path to match the selected path rule, then, after
        /// confirmation, deletes the folder's contents through DelectDir.
        /// </summary>
        private void btn_autogen_clr_Click(object sender, EventArgs e)
        {
            // The text box contents are copied unchanged.
            string FolderName = $@"{tb_autogen_path.Text}";
            // The combo shows enum descriptions, so the rule is looked up by description text, not
            // by enum name.
            enReportPathRule ePath = EnumTool.GetValueFromDescription<enReportPathRule>(cb_autogen_path_rule.SelectedItem.ToString());
            if (ePath == enReportPathRule.Relative_Path)
            {
                string FolderPath = FolderName;
                // Path.GetFullPath resolves a non-rooted path against the process's current
                // directory.
                if (!Path.IsPathRooted(FolderName))
                {
                    FolderPath = Path.GetFullPath(FolderName);
                }

                // GetFileName is empty when the full path ends in a separator, so a path such as
                // "C:\Data\" ends up as "".
                if (string.IsNullOrEmpty(Path.GetFileName(FolderPath)))
                {
                    //將路徑替換空白
                    FolderName = "";
                }
                else
                {
                    // Otherwise the stored form is relative to the tool directory; for example
                    // "<tool dir>\Collect" becomes "Collect".
                    FolderName = MyTool.GetRelativePath(ITS_Directory.Tool_CurrentDirectory, FolderPath);
                }
            }
            else
            {
                // Under any rule other than Relative_Path the folder is always used as an absolute
                // path.
                FolderName = Path.GetFullPath(FolderName);
            }

            // Nothing is deleted unless the user confirms.
            if (MyUIPage.ShowAskDialog("Auto Gen. Clear Folder", $"Do you want to Clear all files in the Collection path?", UIStyle.Orange))
            {
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.DelectDir(FolderName, UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            }
        }

        /// <summary>
        /// Same path normalization and confirmed delete as the clear button, but an empty path is
        /// refused first, and the pass subfolder is recreated afterwards.
        /// </summary>
        private void btn_collection_clean_Click(object sender, EventArgs e)
        {
            string FolderName = $@"{tb_autogen_path.Text}";

            // Stops before normalization, so an empty path never reaches GetFullPath or DelectDir.
            if (FolderName == "")
            {
                MyUIPage.ShowErrorDialog("Collection path is empty");
                return;
            }

            enReportPathRule ePath = EnumTool.GetValueFromDescription<enReportPathRule>(cb_autogen_path_rule.SelectedItem.ToString());
            if (ePath == enReportPathRule.Relative_Path)
            {
                string FolderPath = FolderName;
                if (!Path.IsPathRooted(FolderName))
                {
                    FolderPath = Path.GetFullPath(FolderName);
                }

                if (string.IsNullOrEmpty(Path.GetFileName(FolderPath)))
                {
                    //將路徑替換空白
                    FolderName = "";
                }
                else
                {
                    FolderName = MyTool.GetRelativePath(ITS_Directory.Tool_CurrentDirectory, FolderPath);
                }
            }
            else
            {
                FolderName = Path.GetFullPath(FolderName);
            }

            if (MyUIPage.ShowAskDialog("Auto Gen. Clear Folder", $"Do you want to clean all files in the collection path?", UIStyle.Orange))
            {
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.DelectDir(FolderName, UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            }

            // The pass subfolder is created whether or not the user confirmed the delete.
            DirectoryInfo dirInfo = new DirectoryInfo($@"{FolderName}\{UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_PassFolderName}");
            // DirectoryInfo.Create also creates missing parent folders and does nothing if the
            // folder already exists.
            dirInfo.Create();
        }
        #endregion
        //autogen threshold setting
        private void btn_autogen_set_Click(object sender, EventArgs e)
        {
            // The threshold dialog's constructor gets this flag by ref and may clear it; the
            // dialog is shown only while the flag stays true.
            Boolean _Flag_UniformityTest_Item_Mode = true;
            // m_AutoGen is passed by ref, so the dialog works directly on the tool's Auto Gen
            // object.
            SensorTest_AutoGen_Thr_Setting thr = new SensorTest_AutoGen_Thr_Setting(ref UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen,
                                                                                    ref _Flag_UniformityTest_Item_Mode, UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);

            if (_Flag_UniformityTest_Item_Mode)
            {
                thr.ShowDialog(this);
            }

            //write setting
            INI_Tool iNI_Tool2 = new INI_Tool(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            // Whatever happened in the dialog, Uniformity_Judgement is written as "True" or
            // "False" to the "Auto_Gen." section of the profile INI, and Modify_Open_Thr then
            // writes the open threshold.
            if (UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.uniformity_judgement)
            {
                iNI_Tool2.IniWriteValue("Auto_Gen.", "Uniformity_Judgement", "True");
                if (UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.enable)
                {
                    Enable_Uniformity_Test();
                }
            }
            else
            {
                iNI_Tool2.IniWriteValue("Auto_Gen.", "Uniformity_Judgement", "False");
            }

            //write open_threshold
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.Modify_Open_Thr();
        }

        /// <summary>
        /// Shows or hides the whole Auto Gen group box.
        /// </summary>
        public void Show_AutoGen_Setting(bool flag)
        {
            uigb_Autogen.Visible = flag;
        }


        /// <summary>
        /// Accepts digits only; any other character empties the box.
        /// </summary>
        private void uitb_count_TextChanged(object sender, EventArgs e)
        {
            //限制輸入數字
            char[] c = uitb_count.Text.ToString().ToCharArray();
            // Checks every character; the first non-digit clears the text and ends the handler.
            for (int i = 0; i < uitb_count.Text.ToString().Length; i++)
            {
                if (!(Char.IsDigit(c[i]) == true))
                {
                    // Setting Text raises TextChanged again, and the empty text then passes the
                    // check.
                    this.uitb_count.Text = "";
                    return;
                }
            }

            if (uitb_count.Text != "")
            {
                int cnt = int.Parse(uitb_count.Text);
            }
        }

        /// <summary>
        /// Shows a warning when the whole non-empty profile name consists of characters in the CJK
        /// range given in the pattern.
        /// </summary>
        private void uitb_autogen_profilename_TextChanged(object sender, EventArgs e)
        {
            // The pattern is anchored at both ends, so it matches only when every character lies
            // in the range 一 to 龥.
            var expression = @"^[一-龥]{0,}$";
            Regex myRegex = new Regex(expression);

            if (myRegex.IsMatch(uitb_autogen_profilename.Text) && uitb_autogen_profilename.Text != "")
            {
                MyUIPage.ShowWarningDialog("File name can not use chinese characters");
                return;
            }
        }

        /// <summary>
        /// Stores a switch's state under the OP_Mode section, then turns off its paired switch when
        /// it is turned on.
        /// </summary>
        private void Switch_ValueChanged(object sender, bool value)
        {
            UISwitch switchv = sender as UISwitch;
            string Item = "OP_Mode";
            // The key is the control name with every "sw" removed; for example,
            // swTestFinishPwrDown is stored under TestFinishPwrDown as "True" or "False".
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue(Item, switchv.Name.Replace("sw", ""), value.ToString());
            // Active is set here, so recursive calls also update the paired control on screen.
            switchv.Active = value;

            // FailStop and FailClose exclude each other: turning one on calls this method again
            // with false for the other. A false call triggers no further calls, so recursion stops
            // after one level.
            if (switchv == swTestAllDone_FailStop)
            {
                if (value)
                {
                    Switch_ValueChanged(swTestAllDone_FailClose, false);
                }
            }
            if (switchv == swTestAllDone_FailClose)
            {
                if (value)
                {
                    Switch_ValueChanged(swTestAllDone_FailStop, false);
                }
            }

            // TestFinishPwrDown and I2CDetect exclude each other in the same way.
            if (switchv == swTestFinishPwrDown)
            {
                if (value)
                {
                    Switch_ValueChanged(swI2CDetect, false);
                }
            }
            if (switchv == swI2CDetect)
            {
                if (value)
                {
                    Switch_ValueChanged(swTestFinishPwrDown, false);
                }
            }
        }

        /// <summary>
        /// Forwards to TabControl_SelectedIndexChanged with the inner finger or pen pattern tab
        /// control.
        /// </summary>
        private void tabControl_Painting_SelectedIndexChanged(object sender, EventArgs e)
        {
            UITabControl tabCtl = sender as UITabControl;
            if (tabCtl.SelectedTab == tabPage_Finger)
            {
                TabControl_SelectedIndexChanged(tabCtl_FingerPatternItems, e);
            }
            else if (tabCtl.SelectedTab == tabPage_Pen)
            {
                TabControl_SelectedIndexChanged(tabCtl_PenPatternItems, e);
            }

            // Clearing the selection first makes the reselection of node 0 a real change, even
            // when node 0 was already selected.
            PaintingTreeView.SelectedNode = null;
            PaintingTreeView.SelectedNode = PaintingTreeView.Nodes[0];
        }

        /// <summary>
        /// Only for the GPIO test: stores the chosen combo box text in the matching GPIO SPEC
        /// entry.
        /// </summary>
        private void CB_SelectedValueChanged(object sender, EventArgs e)
        {
            
            UIComboBox ComboBox = sender as UIComboBox;

            //以下程式碼僅為GPIO測項所使用-----
            List<string> strEnums = EnumTool.GetDescriptions<TestItemNameDefine>();

            // Finds the first test-item description containing the selected SPEC tab's Name.
            int iItem = strEnums.FindIndex(x => x.Contains(tbSPEC_Settings.SelectedTab.Name));
            // The index is parsed as a number, so the enum value is the one whose numeric value
            // equals that index. This requires GetDescriptions to list items in numeric order
            // starting at 0.
            TestItemNameDefine EnumItem = (TestItemNameDefine)Enum.Parse(typeof(TestItemNameDefine), iItem.ToString());
            // SPEC is the list in the tool's result table for that test item.
            List<_SPEC_> SPEC = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[EnumItem].SPEC;

            string strKeyWord = "";
            
            // On any other tab the handler does nothing after the lookup.
            if (EnumItem == TestItemNameDefine.enGpio_Test)
            {
                if (ComboBox == CB_I2C_Touch_EN)
                {
                    strKeyWord = INI_Name_GPIOTest.IO_Pin_1.ToString();
                }
                else if (ComboBox == CB_I2C_GPIO_0)
                {
                    strKeyWord = INI_Name_GPIOTest.IO_Pin_3.ToString();
                }
                else if (ComboBox == CB_I2C_GPIO_1)
                {
                    strKeyWord = INI_Name_GPIOTest.IO_Pin_5.ToString();
                }
                else if (ComboBox == CB_I2C_Touch_EN_BridgePin)
                {
                    strKeyWord = INI_Name_GPIOTest.Bridge_IO_Pin_2.ToString();
                }
                else if (ComboBox == CB_I2C_GPIO_0_BridgePin)
                {
                    strKeyWord = INI_Name_GPIOTest.Bridge_IO_Pin_4.ToString();
                }
                else if (ComboBox == CB_I2C_GPIO_1_BridgePin)
                {
                    strKeyWord = INI_Name_GPIOTest.Bridge_IO_Pin_6.ToString();
                }
                else if (ComboBox == CB_I2C_INT)
                {
                    strKeyWord = INI_Name_GPIOTest.IO_Pin_8.ToString();
                }
                else if (ComboBox == CB_I2C_INT_BridgePin)
                {
                    strKeyWord = INI_Name_GPIOTest.Bridge_IO_Pin_9.ToString();
                }
                else if (ComboBox == CB_I2C_Reset)
                {
                    strKeyWord = INI_Name_GPIOTest.IO_Pin_10.ToString();
                }
                else if (ComboBox == CB_I2C_Reset_BridgePin)
                {
                    strKeyWord = INI_Name_GPIOTest.Bridge_IO_Pin_11.ToString();
                }
                else
                {
                    // Combo boxes not in the GPIO mapping are ignored.
                    return;
                }

                // Contains returns the first SPEC whose name includes the keyword, so list order
                // decides between names that share a prefix, such as IO_Pin_1 and IO_Pin_10.
                int index = SPEC.FindIndex(x => x.Name.Contains(strKeyWord));
                // The entry is read, changed and stored back at the same index, so the list holds
                // the new selection either way.
                _SPEC_ data2 = SPEC[index];
                data2.ComboBoxSelect = ComboBox.SelectedItem.ToString();
                SPEC[index] = data2;
            }
        }

        /// <summary>
        /// KeyPress filter that allows at most four hex digits plus Backspace.
        /// </summary>
        private void txt_Judge(object sender, KeyPressEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            try
            {

                int keyAsc = e.KeyChar;
                // Once the box holds four characters, every key except Backspace (code 8) is
                // rejected.
                if (textBox.Text.Length >= 4 && keyAsc != 8)//textBox.Text.Length控制输入的字符数
                {
                    e.Handled = true;//终止Key事件
                    return;
                }
                // Accepted codes are 48–57 ('0'–'9'), 65–70 ('A'–'F'), 97–102 ('a'–'f') and 8
                // (Backspace).
                if (((keyAsc >= 48 && keyAsc <= 57) || //数字
                                    (keyAsc >= 65 && keyAsc <= 70) || //ABCDEF（16进制）
                                    (keyAsc >= 97 && keyAsc <= 102) ||   //abcdef （16进制）
                                    keyAsc == 8))//删除键
                {
                }
                else
                {
                    // Setting Handled stops the character from reaching the text box.
                    e.Handled = true;//终止Key事件
                }

            }
            catch (Exception)
            {
                return;
            }
        }



        #region ==== Event for save to .ini ====
        /// <summary>
        /// Stores the checkbox state under Report / LogSpecDescription as "True" or "False".
        /// </summary>
        private void chkBox_FocusEnter_CheckStateChanged(object sender, EventArgs e)
        {
            CheckBox chkbox = sender as CheckBox;
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("Report", enReport.LogSpecDescription, chkbox.Checked.ToString());
        }

        /// <summary>
        /// Shared handler: chkEnablePattern sets bIsPatternEnable, and any other checkbox wired
        /// here sets bIsShortHopping.
        /// </summary>
        private void chkEnableFunction_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chkbox = sender as CheckBox;
            if (chkbox.Name == "chkEnablePattern")
            {
                UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.bIsPatternEnable = chkbox.Checked;
            }
            else
                UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.bIsShortHopping = chkbox.Checked;
        }

        /// <summary>
        /// The color picker starts at white, and the label's color changes only when the dialog
        /// returns OK.
        /// </summary>
        private void btn_PatternColorChange_Click(object sender, EventArgs e)
        {
            Color color = Color.White;

            if (SelectColor(ref color) == DialogResult.OK)
                lb_PatternColor.BackColor = color;
        }
        #endregion

        #region ==== Function for some relative setting ====
        #region ==== Function ====
        /// <summary>
        /// Checks child index 5 of the Test Flow node, which the message names Uniformity Test, and
        /// tells the user. It does nothing when that node is already checked.
        /// </summary>
        private void Enable_Uniformity_Test()
        {
            string strNodeKey = "Test Flow";
            // The tree's top-level node order must match strMainNode, because the index found here
            // is used as the tree index.
            var TestFlowNote = Array.FindIndex(strMainNode, s => s.Equals(strNodeKey));

            if (treeView_MainSettings.Nodes[TestFlowNote].Nodes[5].Checked == false)
            {
                // The AfterCheck handler is detached around the check, so
                // treeView_MainSettings_AfterCheck does not run for this change.
                treeView_MainSettings.AfterCheck -= treeView_MainSettings_AfterCheck;
                treeView_MainSettings.Nodes[TestFlowNote].Nodes[5].Checked = true;
                treeView_MainSettings.AfterCheck += treeView_MainSettings_AfterCheck;
                // The info dialog appears only when the node was actually switched on.
                if (StaticVar.g_Lang == enLangTable.LANG_SIMPLIFIED_CHINESE || StaticVar.g_Lang == enLangTable.LANG_TRADITIONAL_CHINESE)
                {
                    MyUIPage.ShowInfoDialog("WARNING", $"Uniformity Test 將會被啟動.", UIStyle.Orange);
                }
                else
                {
                    MyUIPage.ShowInfoDialog("WARNING", $"Uniformity Test will be enabled", UIStyle.Orange);
                }

            }
        }
        #endregion
        #region ==== UI event ====
        /// <summary>
        /// Reads uiSwitch_AutoGenEn.Active, not the value argument, and drives every Auto Gen
        /// control and setting from it.
        /// </summary>
        private void uiSwitch_AutoGenEn_ValueChanged(object sender, bool value)
        {
            if (uiSwitch_AutoGenEn.Active)
            {
                Enable_Uniformity_Test();
            }
            // The Auto Gen sub-controls are enabled only while the switch is active.
            btn_autogen_thr_set.Enabled = uiSwitch_AutoGenEn.Active;
            uitb_count.Enabled = uiSwitch_AutoGenEn.Active;
            btn_collection_clr.Enabled = uiSwitch_AutoGenEn.Active;
            cb_autogen_path_rule.Enabled = uiSwitch_AutoGenEn.Active;
            chk_addDate.Enabled = uiSwitch_AutoGenEn.Active;
            uitb_autogen_profilename.Enabled = uiSwitch_AutoGenEn.Active;

            // The tool's Auto Gen enable flag follows the switch, and the save handlers read it
            // later.
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.enable = uiSwitch_AutoGenEn.Active;


            if (UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.enable)
            {
                string strNodeKey = "Test Flow";
                var TestFlowNote = Array.FindIndex(strMainNode, s => s.Equals(strNodeKey));
                // Nodes 3 and 4 of Test Flow are checked with AfterCheck detached. Turning Auto
                // Gen off leaves every node as it is.
                treeView_MainSettings.AfterCheck -= treeView_MainSettings_AfterCheck;
                treeView_MainSettings.Nodes[TestFlowNote].Nodes[4].Checked = true;
                treeView_MainSettings.Nodes[TestFlowNote].Nodes[3].Checked = true;
                treeView_MainSettings.AfterCheck += treeView_MainSettings_AfterCheck;
            }
        }

        /// <summary>
        /// Same Report / LogSpecDescription write as the plain CheckBox handler, for the Sunny UI
        /// checkbox.
        /// </summary>
        private void chkBox_FocusEnter2_CheckedChanged(object sender, EventArgs e)
        {
            UICheckBox chkbox = sender as UICheckBox;
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetMainSetValue("Report", enReport.LogSpecDescription, chkbox.Checked.ToString());
        }

        private void textBox_ScanInterval_Leave(object sender, EventArgs e)
        {
            UITextBox textBox = sender as UITextBox;

            // An empty scan interval becomes "0" when the box loses focus.
            if (string.IsNullOrEmpty(textBox.Text))
            {
                textBox.Text = "0";
            }
        }

        /// <summary>
        /// Repaints the Auto Gen group box on every scroll event.
        /// </summary>
        private void uigb_Autogen_Scroll(object sender, ScrollEventArgs e)
        {
            uigb_Autogen.Invalidate();
        }

        /// <summary>
        /// Re-fits the embedded raw-data settings form, and on the painting tab reapplies the
        /// painting layout.
        /// </summary>
        private void SensorTest_Setting_Resize(object sender, EventArgs e)
        {
            if (fmRawDataSetting != null)
            {
                // Fill is used only when the child form's actual size is smaller than the panel in
                // both width and height; otherwise Dock is None and the form keeps its own size.
                System.Drawing.Size formSize = fmRawDataSetting.GetFormActualSize();
                if (tbSPEC_Settings.SelectedTab == tpUniformityTest)
                {
                    if (formSize.Width < panel_Uniformity.Width && formSize.Height < panel_Uniformity.Height)
                        fmRawDataSetting.Dock = DockStyle.Fill;
                    else
                        fmRawDataSetting.Dock = DockStyle.None;
                }
                else if (tbSPEC_Settings.SelectedTab == tpMicroOpen)
                {
                    if (formSize.Width < panel_MicroOpen.Width && formSize.Height < panel_MicroOpen.Height)
                        fmRawDataSetting.Dock = DockStyle.Fill;
                    else
                        fmRawDataSetting.Dock = DockStyle.None;
                }
            }

            // Reruns the painting tab handler, which also reselects the first painting tree node.
            if (tbSPEC_Settings.SelectedTab == tpPaintingTest)
            {
                tabControl_Painting_SelectedIndexChanged(tabControl_Painting, e);
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
