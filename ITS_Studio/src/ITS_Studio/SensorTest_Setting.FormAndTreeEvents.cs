/*
 * Event handlers for the sensor-test settings window. They repaint the painting-test preview, set
 * up and tear down the form, and check edits to spec grid cells against each spec's min/max. They
 * also show short-test hints, check the barcode format and its total length, filter numeric key
 * input, and keep the settings tree and spec tab pages in step. Most handlers read and write the
 * selected device's state through UI_GBV.mDev[m_iSelectedDev]. The tree handlers map node text to
 * a TestItemNameDefine through its description and hand it to ShowSpecOnUI. The barcode check
 * reports through the shared IsSomeErrorSettings and ErrorSettingsReason fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using ThirdPartyTools;
using CommonExt;
using Sunny.UI;
using TalvaVan;
using System.Text.RegularExpressions;
using Color = System.Drawing.Color;
using Size = System.Drawing.Size;

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        /// <summary>
        /// Reloads the spec values for the given pattern through bReadValueSetting and repaints
        /// only when that read succeeds. The repaint uses the device's current g_NowTestPattern
        /// rather than the NowTestPattern argument. The read's result is returned either way.
        /// </summary>
        public bool PatternReset(bool bInit_PanHandle, CommonExt.enPaintTestPattern NowTestPattern)
        {
            bool bFlag = bReadValueSetting(NowTestPattern);

            if (bFlag == true)
            {
                Painting_PanelReflash(bInit_PanHandle, UI_GBV.mDev[m_iSelectedDev].LocalVariable.PaintTool_Var.g_NowTestPattern);
            }

            return bFlag;
        }
        /// <summary>
        /// When asked, pen handles are re-initialised before the pattern is reset. Refresh then
        /// forces the drawing panel to repaint at once, so the new pattern shows without waiting
        /// for another invalidation.
        /// </summary>
        private void Painting_PanelReflash(bool bInit_PanHandle, CommonExt.enPaintTestPattern NowPattern)
        {
            if (bInit_PanHandle == true)
            {
                UI_GBV.fm_SensorTest_Painting.PenHandle_Init();
            }

            UI_GBV.fm_SensorTest_Painting.SensorTest_ResetPattern(NowPattern);
            UI_GBV.fm_SensorTest_Painting.m_panDrawing.Refresh();
        }
        /// <summary>
        /// On close, the device's painting pattern is set back to Color_Lock and the demo panel's
        /// child controls are removed. The raw-data settings form's LA tool panel is disposed only
        /// when that form exists.
        /// </summary>
        private void SensorTest_Setting_FormClosing(object sender, FormClosingEventArgs e)
        {
            UI_GBV.mDev[m_iSelectedDev].LocalVariable.PaintTool_Var.g_NowTestPattern = CommonExt.enPaintTestPattern.Color_Lock;

            panPaintingDemo.Controls.Clear();

            if (fmRawDataSetting != null)
            {
                fmRawDataSetting.Dispose_LATool_Panel();
            }
        }

        /// <summary>
        /// Any LA tool panel left from an earlier use is disposed before the form builds its
        /// controls.
        /// </summary>
        private void SensorTest_Setting_Load(object sender, EventArgs e)
        {
            if (fmRawDataSetting != null)
            {
                fmRawDataSetting.Dispose_LATool_Panel();
            }

            // FlatButtons with Fixed size and a 0x1 item size makes the tab headers of
            // TestLineAttribute practically invisible. With no tab selected, its pages can only be
            // switched from code.
            TestLineAttribute.Appearance = TabAppearance.FlatButtons;
            TestLineAttribute.SizeMode = TabSizeMode.Fixed;
            TestLineAttribute.ItemSize = new Size(0, 1);
            TestLineAttribute.SelectedTab = null;

            cmbTrigerMode.Style = UIStyle.Orange;
            groupBox_Barcode.Style = UIStyle.Orange;
            groupBox_GPIO.Style = UIStyle.Orange;

            // An empty Pen entry in Panel_Info means no pen support. Any other text must parse as
            // an enPenType name.
            string strPen = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("Panel_Info", CommonExt.enPanel_Info.Pen.ToString());

            if (string.IsNullOrEmpty(strPen) == true)
            {
                UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.SupportPenType = CommonExt.Pen_CDC_Format.enPenType.None;
            }
            else
            {
                UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.SupportPenType = EnumTool.ParseEnum<CommonExt.Pen_CDC_Format.enPenType>(strPen);
            }

            // Setting Parent to null takes the pen tab out of tabControl_Painting. Setting it to
            // the control puts the tab back, so the tab appears only for pen-capable panels.
            tabPage_Pen.Parent = UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.SupportPenType == CommonExt.Pen_CDC_Format.enPenType.None ? null : tabControl_Painting;

            // The I2C detect switch and its label are shown at every station except
            // JudgeAfterTest.
            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation
                 != CommonExt.SensorTestStation.JudgeAfterTest)
            {
                swI2CDetect.Visible = true;
                lbToolStart_I2CDetect.Visible = true;
            }
            else
            {
                swI2CDetect.Visible = false;
                lbToolStart_I2CDetect.Visible = false;
            }

            this.Text = Path.GetFileName(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);

            // This needs the tree to already have a selected node whose text matches a
            // TestItemNameDefine description. When painting is selected, the tab-change handler is
            // run once so the painting page is set up as if the user had switched to it.
            CommonExt.TestItemNameDefine now_TestItemName = EnumTool.GetValueFromDescription<CommonExt.TestItemNameDefine>
              (this.treeView_MainSettings.SelectedNode.Text);

            if (now_TestItemName == CommonExt.TestItemNameDefine.enPaintingTest)
            {
                this.tabControl_Painting_SelectedIndexChanged(tabControl_Painting, e);
            }
        }

        /// <summary>
        /// Checks one edited spec cell and stores it. Painting-test edits go to EditPaintTest. For
        /// other items, the spec is found by exact name in ArrTestResult[DefineItem].SPEC, and
        /// KeyName must exist there because the index is used directly. An accepted value is
        /// written back into the spec's DataTable. A rejected value puts the old value back in the
        /// cell and shows a warning with the allowed range.
        /// </summary>
        private void SetRawData(CommonExt.TestItemNameDefine DefineItem, string KeyName, string ValueName, Object sender, DataGridViewCellEventArgs InEvent)
        {
            DataGridView myDataGridView = sender as DataGridView;

            if (DefineItem == CommonExt.TestItemNameDefine.enPaintingTest)
            {
                EditPaintTest(DefineItem, KeyName, ValueName, sender, InEvent);
                return;
            }

            bool bFlag = true;
            int i_Index = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[DefineItem].SPEC.FindIndex(x => string.Equals(x.Name, KeyName));
            CommonExt.MultiSenTest_VAR._SPEC_ myReadData = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[DefineItem].SPEC[i_Index];

            // For the V6 protocol short test, the entered limit is first converted to a resistance
            // hint, even if the later range check rejects it.
            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == CommonExt.enPROTOCOL.V6 && DefineItem == CommonExt.TestItemNameDefine.enShortTest)
            {
                ShowResConvert(ValueName);
            }

            // Specs shown as SHOW_ONLY or Show_UerDefine (the set-up's names for a text value) are
            // edited as text boxes.
            if (myReadData.ShowType == CommonExt.enSPECShowType.TextBox || myReadData.ShowType == CommonExt.enSPECShowType.SHOW_ONLY || myReadData.ShowType == CommonExt.enSPECShowType.Show_UerDefine)
            {
                // SrcData is the value currently stored. It replaces an empty entry and is what an
                // out-of-range entry is reverted to.
                string SrcData = myReadData.dtValue.Rows[0][0].ToString();
                if (string.IsNullOrEmpty(ValueName))
                {
                    ValueName = SrcData;
                    myDataGridView.Rows[InEvent.RowIndex].Cells[InEvent.ColumnIndex].Value = ValueName;

                    if (CommonExt.StaticVar.g_Lang == CommonExt.enLangTable.LANG_TRADITIONAL_CHINESE || CommonExt.StaticVar.g_Lang == CommonExt.enLangTable.LANG_SIMPLIFIED_CHINESE)
                    {
                        MyUIPage.ShowInfoDialog("Warning", "[Setting Error] 數值不能為空!", UIStyle.Orange, false);
                    }
                    else
                    {
                        MyUIPage.ShowInfoDialog("Warning", "[Setting Error] Value can't be empty!", UIStyle.Orange, false);
                    }
                }

                // When dMin equals dMax the range check is skipped entirely, so any text is
                // stored. For example, dMin 0 and dMax 100 with input "150" in Int_DEC gives
                // dValue 150, the cell is reset to the stored integer, and nothing is saved.
                if (myReadData.dMin != myReadData.dMax)
                {
                    double dValue = 0;
                    object Format = null;
                    switch (myReadData.Format)
                    {
                        case CommonExt.enSPECFormat.Int_DEC:
                            {
                                dValue = double.Parse(ValueName);
                                Format = Int32.Parse(SrcData);
                            }

                            break;
                        case CommonExt.enSPECFormat._Hex:
                            {
                                // The hex text is read in base 16, so "1F" gives 31 for the range
                                // check. Convert.ToInt32 with base 16 also accepts a leading "0x".
                                dValue = Convert.ToInt32(ValueName, 16);
                                Format = SrcData;
                            }

                            break;
                        default:
                            Format = null;
                            break;
                    }

                    // Formats other than Int_DEC and _Hex leave Format null, so they skip the
                    // range check and are stored as typed.
                    if (Format != null)
                    {
                        if (((dValue < myReadData.dMin) || (dValue > myReadData.dMax)))
                        {
                            myDataGridView.Rows[InEvent.RowIndex].Cells[InEvent.ColumnIndex].Value = Format;
                            bFlag = false;
                        }
                    }
                }

                if (bFlag == true)
                {
                    myReadData.dtValue.Rows[0][0] = ValueName;
                }
                else
                {
                    // The warning shows both bounds through the spec's own strDataFormat, so they
                    // read the same way as elsewhere in the UI.
                    string strMax = string.Format(myReadData.strDataFormat, myReadData.dMax);
                    string strMin = string.Format(myReadData.strDataFormat, myReadData.dMin);
                    MyUIPage.ShowInfoDialog("Warning", "[Setting Error] Set Data : " + ValueName + " Range : " + strMin + " ~ " + strMax, UIStyle.Orange, false);
                }
            }
            else if (myReadData.ShowType == CommonExt.enSPECShowType.NUD)
            {
                // For NUD specs only Int_DEC values are range-checked. Any other format is stored
                // without a check.
                string SrcData = myReadData.dtValue.Rows[0][0].ToString();
                if (myReadData.Format == CommonExt.enSPECFormat.Int_DEC)
                {
                    if ((Convert.ToInt32(ValueName) < myReadData.dMin) || (Convert.ToInt32(ValueName) > myReadData.dMax))
                    {
                        myDataGridView.Rows[InEvent.RowIndex].Cells[InEvent.ColumnIndex].Value = Convert.ToInt32(SrcData);

                        bFlag = false;
                    }
                }

                if (bFlag == true)
                {
                    myReadData.dtValue.Rows[0][0] = ValueName;
                }
                else
                {
                    string strMax = string.Format(myReadData.strDataFormat, myReadData.dMax);
                    string strMin = string.Format(myReadData.strDataFormat, myReadData.dMin);
                    MyUIPage.ShowInfoDialog("Warning", "[Setting Error] Set Data : " + ValueName + " Range : " + strMin + " ~ " + strMax, UIStyle.Orange, false);
                }
            }
        }
       
        /// <summary>
        /// Fills the short-test hint box for the grid's current row. Row 0 reads the value from
        /// cell 1 and every other row clears the box. A value of 0 shows the hint and returns
        /// before any division is done. Both protocol branches end by showing the same fixed hint
        /// text.
        /// </summary>
        private void SetShortNoteMessage(DataGridView mysender)
        {
            if (mysender.CurrentRow.Index == 0)
            {
                double Output = double.Parse(mysender.CurrentRow.Cells[1].Value.ToString());
                double dRes = 0;

                if (Output == 0)
                {
                    this.richTextBox_Short_Hint.Text = "Pass: Less than Max_Threshold\nNG: Exceed Max_Threshold\n" +
                                                       "Short detection of sensor pin.\n" +
                                                       "Increase this value : Increase tolerance.\n" +
                                                       "Decrease this value: Decrease tolerance.\n";

                    return;
                }

                if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == CommonExt.enPROTOCOL.V3)
                {
                    if (ThirdPartyTools.EnumTool.IsEnumDefined<CommonExt.OldV3_MCU>(UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.DevPanelInfo.MCU))
                    {
                        dRes = 1333333 / (double)Output;
                    }
                    else
                    {
                        dRes = 2333333 / (double)Output;
                    }

                    dRes = dRes / 1000;

                    this.richTextBox_Short_Hint.Text = "Pass: Less than Max_Threshold\nNG: Exceed Max_Threshold\n" +
                                                       "Short detection of sensor pin.\n" +
                                                       "Increase this value : Increase tolerance.\n" +
                                                       "Decrease this value: Decrease tolerance.\n";
                }
                else
                {
                    this.richTextBox_Short_Hint.Text = "Pass: Less than Max_Threshold\nNG: Exceed Max_Threshold\n" +
                                                       "Short detection of sensor pin.\n" +
                                                       "Increase this value : Increase tolerance.\n" +
                                                       "Decrease this value: Decrease tolerance.\n";
                }
            }
            else
            {
                this.richTextBox_Short_Hint.Text = "";
            }
        }

        /// <summary>
        /// The entered upper limit is converted to a resistance using the "Short_Test" section of
        /// the profile INI file. Both numbers are printed, and the resistance uses the 00.00
        /// format, so 5.3 shows as "05.30". Text that is not a number makes double.Parse throw.
        /// </summary>
        private void ShowResConvert(string strValueName)
        {
            INI_Tool CTool = new INI_Tool(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            double db_UI_Value = double.Parse(strValueName);
            double db_Res = UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi._CDCTool_.ConvertRes(CTool, "Short_Test", db_UI_Value);
            this.richTextBox_Short_Hint.Text = ""; //Clear
            this.richTextBox_Short_Hint.AppendText($"Up Limit Value = {strValueName}\n");
            this.richTextBox_Short_Hint.AppendText($"Up Limit RES = {db_Res:00.00} M\n");
        }

        /// <summary>
        /// The item's description is split on ':'. Field 2 is the key of the spec tab page, and
        /// field 1 is both the node text under "Test Flow" and the key into delTestFuntion. For
        /// "x:Name:Page", the page is "Page" and the item is "Name". The method returns early when
        /// either the page or the node is not found.
        /// </summary>
        private void ShowSpecOnUI(CommonExt.TestItemNameDefine TestItemName)
        {
            string DefineItemDesc = TestItemName.Desc();

            // The tree is hidden while the spec page and its filler function run, and it is shown
            // again after the filler.
            this.treeView_MainSettings.Visible = false;

            string TestName = DefineItemDesc.Split(':')[2];
            int TabPageIndex = tbSPEC_Settings.TabPages.IndexOfKey(TestName);
            if (TabPageIndex == -1)
            {
                return;
            }

            string strNodeKey = "Test Flow";
            int Index = Array.FindIndex(strMainNode, s => s.Equals(strNodeKey));
            string ItemName = DefineItemDesc.Split(':')[1];
            TreeNode[] found = this.treeView_MainSettings.Nodes[Index].Nodes.Cast<TreeNode>().Where(r => r.Text == ItemName).ToArray();
            if (found.Length == 0)
            {
                return;
            }

            // The spec tabs can be edited only when the matching test is checked in the tree.
            tbSPEC_Settings.Enabled = found[0].Checked;
            tbSPEC_Settings.SelectedTab = tbSPEC_Settings.TabPages[TabPageIndex];

            string strTestItem = TestItemName.Desc().Split(':')[1];
            delTestFuntion[strTestItem](TestItemName);

            this.treeView_MainSettings.Visible = true;

            // The MP result station controls are hidden for the V3 protocol and shown for all
            // others.
            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == CommonExt.enPROTOCOL.V3)
            {
                lb_MPResult_num.Visible = false;
                cb_station_num.Visible = false;
            }
            else
            {
                lb_MPResult_num.Visible = true;
                cb_station_num.Visible = true;
            }

            // Painting gets the tab-change handler run with null event args so its page is
            // rebuilt.
            if (TestItemName == CommonExt.TestItemNameDefine.enPaintingTest)
            {
                this.tabControl_Painting_SelectedIndexChanged(tabControl_Painting, null);
            }
        }

        /// <summary>
        /// This compares only the total number of '{' and '}' characters, not their order or
        /// nesting. "{a}{b}" and "}{" both pass, while "{{a}" fails.
        /// </summary>
        private bool AreBracesBalanced(string inputText)
        {
            string pattern = @"[{]|[}]"; // Pattern to match curly braces

            // Match all curly braces in the input string
            MatchCollection matches = Regex.Matches(inputText, pattern);

            int openBracesCount = 0;
            int closeBracesCount = 0;

            // Count opening and closing braces
            foreach (Match match in matches)
            {
                if (match.Value == "{")
                    openBracesCount++;
                else if (match.Value == "}")
                    closeBracesCount++;
            }

            // Check if number of opening and closing braces are equal
            return openBracesCount == closeBracesCount;
        }

        /// <summary>
        /// Removes each innermost non-empty {...} group and then returns true only if the remaining
        /// text has no non-digit character. "12{AB}3" leaves "123" and is valid. An empty "{}" is
        /// not removed, so it makes the text invalid.
        /// </summary>
        private bool NonNumericOutsideBraces(string inputText)
        {
            // Regex pattern to match text enclosed in curly braces
            string pattern = @"\{[^{}]+\}";

            // Replace the matched curly brackets with an empty string
            string textOutsideBraces = Regex.Replace(inputText, pattern, "");

            // Check that the remaining text outside curly brackets holds only digits
            return !Regex.IsMatch(textOutsideBraces, @"\D");
        }


        /// <summary>
        /// Checks the barcode pattern and computes its total length. Digits outside braces count as
        /// lengths, and text inside braces counts as its own number of characters. An invalid
        /// format sets the length to 0, sets IsSomeErrorSettings, and shows a red marker with a
        /// tooltip.
        /// </summary>
        private void textBox_Barcode_TextChanged(object sender, EventArgs e)
        {
            UITextBox textBoxObj = sender as UITextBox;

            bool bCurlyBraces = NonNumericOutsideBraces(textBoxObj.Text);
            bCurlyBraces &= AreBracesBalanced(textBoxObj.Text);

            // The error tooltip is active only while the format is invalid.
            this.uiToolTip2.Active = !bCurlyBraces;

            if (bCurlyBraces == false)
            {
                textBoxObj.Symbol = 61553; // Ensure the symbol is set correctly
                textBoxObj.SymbolColor = Color.Red;  // Ensure the symbol Color is set correctly
                textBoxObj.FillColor = Color.MistyRose;
                textBox_BarcodeLength.Text = "0";
                            

                IsSomeErrorSettings = true;
                if (IsSomeErrorSettings)
                {
                    ErrorSettingsReason = string.Format("Barcode format got some error.");
                    this.uiToolTip2.SetToolTip(textBoxObj, ErrorSettingsReason, "Error format");
                }

                return;
            }

            textBoxObj.Symbol = 61452;
            textBoxObj.SymbolColor = Color.Green;
            textBoxObj.FillColor = Color.White;
            // Each brace group becomes a comma, so the numbers on either side of it stay separate.
            // For example, "8{AB}4" becomes "8,4", which splits into 8 and 4.
            string convertedString = Regex.Replace(textBoxObj.Text, "{[^{}]+}", ",");

            // Split the converted string into substrings of digits
            string[] digits = Regex.Split(convertedString, @"\D+");

            // Regex.Split gives an empty first piece when the text starts with a brace group. Only
            // pieces that pass IsNumber are summed.
            int iValue = digits.Where(x => x.IsNumber()).Sum(x => int.Parse(x));


            // Find all matches of the pattern in the input string if has a pair of curly brace
            MatchCollection matches = Regex.Matches(textBoxObj.Text, @"\{([^{}]+)\}");

            // Iterate over each match
            foreach (Match match in matches)
            {
                // Each brace group adds its literal length, so "8{AB}4" totals 8 + 4 + 2 = 14.
                iValue += match.Groups[1].Value.ToCharArray().Length;
            }
            textBox_BarcodeLength.Text = iValue.ToString();


            // A total above 135 is flagged as an error, and a total of 135 or less clears
            // IsSomeErrorSettings. So this handler also resets the shared error flag whenever the
            // barcode text becomes valid.
            IsSomeErrorSettings = (iValue > 135);
            this.uiToolTip2.Active = IsSomeErrorSettings;

            if (IsSomeErrorSettings)
            {
                textBoxObj.Symbol = 61553; // Ensure the symbol is set correctly
                textBoxObj.SymbolColor = Color.Red;  // Ensure the symbol Color is set correctly
                textBoxObj.FillColor = Color.MistyRose;


                ErrorSettingsReason = string.Format("Barcode total length over 135, now is {0}.", iValue);
                this.uiToolTip2.SetToolTip(textBoxObj, ErrorSettingsReason, "Error format");
            }
        }

        /// <summary>
        /// Only backspace (0x08) and the digits 0 to 9 reach the text box. Every other typed
        /// character is marked as handled, so it is dropped.
        /// </summary>
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            char ch = e.KeyChar;

            if (ch == 0x08)
            {
                e.Handled = false;
                return;
            }

            if ((e.KeyChar >= '0') && (e.KeyChar <= '9'))
            {
                e.Handled = false;
                return;
            }

            e.Handled = true;
        }

        /// <summary>
        /// One handler is shared by several text boxes and chooses what to do by the control's
        /// Name. The three FPC warning messages go to lsFPC_Warning slots 0, 1 and 2.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            UITextBox textBoxObj = (UITextBox)sender;
            string Sting_Msg = textBoxObj.Text;

            if (textBoxObj.Name == "textBox_Pickup")
                UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.lsFPC_Warning[0] = Sting_Msg;

            if (textBoxObj.Name == "textBox_Putdown")
                UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.lsFPC_Warning[1] = Sting_Msg;

            if (textBoxObj.Name == "textBox_ChangeConnect")
                UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.lsFPC_Warning[2] = Sting_Msg;

            // Text that does not parse makes TryParse set BlinkTimer to 0.
            if (textBoxObj.Name == "textBox_BlinkTimer")
                int.TryParse(textBoxObj.Text, out UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.BlinkTimer);
        }

        /// <summary>
        /// The button alternates between SeaShell and Yellow on each tick. Any other back color is
        /// left as it is, so the blink starts only once the button holds one of those two colors.
        /// </summary>
        private void timer_blink_Tick(object sender, EventArgs e)
        {
            if (this.btnFWPath.BackColor == Color.SeaShell)
                this.btnFWPath.BackColor = Color.Yellow;
            else if (this.btnFWPath.BackColor == Color.Yellow)
                this.btnFWPath.BackColor = Color.SeaShell;
        }
        /// <summary>
        /// Turns a hex color string into a 32-bit ARGB value with full alpha, keeping only the low
        /// 24 bits of the input. Both "0x123456" and "123456" give 0xFF123456, and "1ABCDEF" gives
        /// 0xFFABCDEF.
        /// </summary>
        private long TransformColor(string strHexCode)
        {
            // Check if the hexString starts with "0x"
            long result = 0xFF000000;

            if (strHexCode.ToUpper().StartsWith("0X"))
            {
                // Convert the hexString to an integer value
                result |= Convert.ToInt64(strHexCode, 16) & 0xFFFFFF;
            }
            else
            {
                result |= Int64.Parse(strHexCode, System.Globalization.NumberStyles.HexNumber) & 0xFFFFFF;
            }

            return result;
        }

        /// <summary>
        /// For test nodes, some checks are forced. NonTouch_Rawdata always stays checked. With
        /// AutoGen enabled, the short test and Self_Baseline also stay checked, and Uniformity
        /// returns without refreshing the spec page. With Wi-Fi in use, Touch_Rawdata is kept
        /// unchecked. Any other node becomes selected and its spec page is shown.
        /// </summary>
        private void treeView_MainSettings_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Parent != null)
            {
                string Name = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.Judgement
                                                        .ReturnTestName(TestItemNameDefine.NonTouch_Rawdata);

                if (e.Node.Text.Equals(Name))
                {
                    // The handler is removed while Checked is forced, because setting Checked
                    // raises AfterCheck again. It is added back right after.
                    this.treeView_MainSettings.AfterCheck -= new TreeViewEventHandler(treeView_MainSettings_AfterCheck);
                    e.Node.Checked = true;
                    this.treeView_MainSettings.AfterCheck += new TreeViewEventHandler(treeView_MainSettings_AfterCheck);
                    return;
                }

                if (UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.enable == true)
                {
                    Name = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.Judgement
                                                  .ReturnTestName(TestItemNameDefine.enShortTest);

                    if (e.Node.Text.Equals(Name))
                    {
                        this.treeView_MainSettings.AfterCheck -= new TreeViewEventHandler(treeView_MainSettings_AfterCheck);
                        e.Node.Checked = true;
                        this.treeView_MainSettings.AfterCheck += new TreeViewEventHandler(treeView_MainSettings_AfterCheck);
                        return;
                    }

                    Name = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.Judgement
                                            .ReturnTestName(TestItemNameDefine.Self_Baseline);

                    if (e.Node.Text.Equals(Name))
                    {
                        this.treeView_MainSettings.AfterCheck -= new TreeViewEventHandler(treeView_MainSettings_AfterCheck);
                        e.Node.Checked = true;
                        this.treeView_MainSettings.AfterCheck += new TreeViewEventHandler(treeView_MainSettings_AfterCheck);
                        return;
                    }

                    Name = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.Judgement
                                            .ReturnTestName(TestItemNameDefine.Uniformity);

                    if (e.Node.Text.Equals(Name))
                    {
                        // When Uniformity test item set checked =  false , and autogen uniformity setting enable.
                        if (e.Node.Checked == false & m_ui_on_treeview == true & UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.uniformity_judgement == true)
                        {
                            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.m_AutoGen.m_setting.uniformity_judgement = e.Node.Checked;
                            if (StaticVar.g_Lang == enLangTable.LANG_TRADITIONAL_CHINESE || StaticVar.g_Lang == enLangTable.LANG_SIMPLIFIED_CHINESE)
                            {
                                MyUIPage.ShowInfoDialog("WARNING", "AutoGen的Uniformity Judgement 將會被取消", UIStyle.Orange, false);
                            }
                            else
                            {
                                MyUIPage.ShowInfoDialog("WARNING", "Uniformity Judgement of AutoGen will be disabled.", UIStyle.Orange, false);
                            }
                        }
                        return;
                    }                                         
                }

                if (CommonExt.Wifi_Var.useWifi)
                {
                    Name = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.Judgement
                                                            .ReturnTestName(TestItemNameDefine.Touch_Rawdata);

                    if (e.Node.Text.Equals(Name))
                    {
                        this.treeView_MainSettings.AfterCheck -= new TreeViewEventHandler(treeView_MainSettings_AfterCheck);
                        e.Node.Checked = false;
                        this.treeView_MainSettings.AfterCheck += new TreeViewEventHandler(treeView_MainSettings_AfterCheck);
                        return;
                    }
                }

                // The spec tab control is hidden while ShowSpecOnUI rebuilds the page, and shown
                // again afterwards.
                tbSPEC_Settings.Visible = false;
                this.treeView_MainSettings.SelectedNode = e.Node;

                CommonExt.TestItemNameDefine now_TestItemName = EnumTool.GetValueFromDescription<CommonExt.TestItemNameDefine>
                  (this.treeView_MainSettings.SelectedNode.Text);

                this.ShowSpecOnUI(now_TestItemName);

                tbSPEC_Settings.Visible = true;
            }
            else
            {
                // Checking or unchecking "Test Flow" copies its state to every child. Each child
                // change raises AfterCheck for that child, so the rules above still apply:
                // unchecking "Test Flow" leaves NonTouch_Rawdata checked.
                if (e.Node.Text == "Test Flow")
                {
                    bool bChecked = (e.Node.Checked == true) ? true : false;

                    for (int i = 0; i < e.Node.Nodes.Count; i++)
                    {
                        e.Node.Nodes[i].Checked = bChecked;
                    }
                }
            }
        }

        /// <summary>
        /// Selecting a test under "Test Flow" shows its spec page and clears the firmware info
        /// text. Selecting a top-level node enables the spec tabs and opens the page whose name in
        /// TablePageNameBuff matches that node. The node at index 1 of strMainNode is ignored.
        /// </summary>
        private void treeView_MainSettings_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.treeView_MainSettings.SelectedNode != null)
            {
                if (this.treeView_MainSettings.SelectedNode.Parent != null)
                {
                    string strNodeKey = "Test Flow";
                    int Index = Array.FindIndex(strMainNode, s => s.Equals(strNodeKey));
                    if (this.treeView_MainSettings.SelectedNode.Parent.Index == Index)
                    {
                        CommonExt.TestItemNameDefine now_TestItemName = EnumTool.GetValueFromDescription<CommonExt.TestItemNameDefine>
                          (this.treeView_MainSettings.SelectedNode.Text);

                        this.ShowSpecOnUI(now_TestItemName);

                        this.richTextBox_FW_Info.Text = "";
                    }
                }
                else
                {
                    int inNodeIndex = Array.FindIndex(strMainNode, s => s.Equals(e.Node.Text));

                    if (inNodeIndex == 1)
                    {
                        return;
                    }
                    this.tbSPEC_Settings.Enabled = true;
                    this.tbSPEC_Settings.SelectedIndex = TablePageNameBuff.FindIndex(s => s.Equals(strMainNode[inNodeIndex]));
                }
            }
        }

        private void treeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // The "System" and "Report" nodes can never have their check state changed.
            e.Cancel = (e.Node.Text == "System" || e.Node.Text == "Report") ? true : false;
        }

        private void PaintingTreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Collapse is always cancelled, so the tree stays fully expanded.
            e.Cancel = true;
        }

        /// <summary>
        /// Rebuilds the last segment of the report path label from the rule text. The text is split
        /// at '}', only the part of each piece before ':' is kept, and '}' is added back unless the
        /// piece contains ".c". For example, "{Date:yyyy}{SN}.csv" becomes "{Date}{SN}.csv".
        /// </summary>
        private void txtBox_ReportRulePath_TextChanged(object sender, EventArgs e)
        {
            List<string> oldArrFormat = lbReportRulePath.Text.Split('\\').ToList();

            string[] format_tatal_array = (txtBox_ReportRulePath.Text).Split('}');

            string strBuf = "";

            foreach (string format in format_tatal_array.ToList())
            {
                string fp_array = format.Split(':')[0];

                if (!fp_array.Contains(".c"))
                {
                    // Splitting on '}' removes every '}', so this check never finds one and the
                    // brace is always added back.
                    strBuf += (fp_array.Contains("}")) ? fp_array : fp_array + "}";

                }
                else
                {
                    strBuf += fp_array;
                }
            }

            lbReportRulePath.Text = "";

            // Every segment of the old label except the last is kept with its trailing backslash.
            // Only the last segment is replaced by the rebuilt rule.
            for (int i = 0; i < oldArrFormat.Count; i++)
            {
                if (i == oldArrFormat.Count - 1)
                {
                    lbReportRulePath.Text += strBuf;
                }
                else
                {
                    lbReportRulePath.Text += string.Format("{0}\\", oldArrFormat[i]);
                }
            }
        }

    
        

        /// <summary>
        /// Keeps the list of (parent name, flag) entries used to color grid rows. A zero value on
        /// the parent row itself adds the parent, unless some key already contains ParentName. Any
        /// other call acts only when NowParentName matches ParentName. In that case an existing
        /// parent entry is removed, or a new entry is added when some key is a substring of InName.
        /// </summary>
        private void Update_dgvColor(int index, string ParentName, string InName,
                                     int iValue, ref List<KeyValuePair<string, _FlagArg_>> dgvColor)
        {
            _FlagArg_ myFlag = new _FlagArg_(InName, index);

            bool bFlag = InName.Equals(ParentName);

            if ((iValue == 0) && (bFlag != false))
            {
                // The Contains here is a substring test, so a key such as "AB_1" also counts as a
                // match for the parent "AB".
                if (dgvColor.Exists(x => x.Key.Contains(ParentName)) == false)
                {
                    dgvColor.Add(new KeyValuePair<string, _FlagArg_>(ParentName, myFlag));
                }
            }
            else
            {
                if (string.IsNullOrEmpty(NowParentName))
                {
                    return;
                }

                if (NowParentName != ParentName)
                {
                    return;
                }

                if (dgvColor.Exists(x => x.Key == InName))
                {
                    if (bFlag == true)
                    {
                        // Every entry keyed by NowParentName is removed, not just the first one.
                        dgvColor.RemoveAll(item => item.Key == NowParentName);
                        return;
                    }
                }
                // This adds without checking for duplicates, so repeated calls can add the same
                // parent more than once.
                if (dgvColor.Exists(x => InName.Contains(x.Key)))
                {
                    dgvColor.Add(new KeyValuePair<string, _FlagArg_>(ParentName, myFlag));
                }
            }
        }
    }
}
