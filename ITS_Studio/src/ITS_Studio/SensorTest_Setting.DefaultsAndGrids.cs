/*
 * Fills the selected device's sensor-test profile INI with defaults and runs the event handlers of
 * the sensor-test settings form. CDC_To_Profile copies short-test and open-delta values from the
 * CDC tool INI, then adds short thresholds from the default-spec INI; two further methods write
 * fixed frequency-scan and charge-curve sections. The handlers switch report paths between
 * absolute and relative, pack report checkboxes into bit masks, guard and recolor spec grids,
 * filter painting input, and load painting line attributes from a tree selection. Every method
 * reaches device state through UI_GBV.mDev[m_iSelectedDev], so that index must be valid first. The
 * grid handlers share NowParentName, and the painting handlers share m_PaintLineBuf, which a tree
 * selection rebuilds and a child node then appends to.
 */
#region using

using ThirdPartyTools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Threading;
using System.Text.RegularExpressions;

using System.IO;
using Microsoft.Win32;


using TalvaVan;
using CommonExt;
using FuncMethodCmd;
using Sunny.UI;
using System.Reflection.Emit;

#endregion using
namespace ITS_Studio
{    
    public partial class SensorTest_Setting : System.Windows.Forms.Form
    {
        #region INI Setting & DefaultSPEC & CDC To Profile

        /// <summary>
        /// Reads from two INI sources and writes into the profile at strProfileAbsolutePath. The V6
        /// branch differs from the other protocols in three ways: it remaps three short-test keys
        /// for 29-series parts, reads four default-spec thresholds instead of three, and picks
        /// 2901Series_ or Lego_ keys by series. In both branches the Lego station stores the
        /// maximum threshold as FPC_Max_Threshold rather than Max_Threshold.
        /// </summary>
        private void CDC_To_Profile()
        {
            INI_Tool MyINIProfile = new INI_Tool(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
            INI_Tool MyINICDCLocal = new INI_Tool(ITS_Directory.CDCTool_INI);
            INI_Tool MyINIDefault = new INI_Tool(ITS_Directory.SensorTestDefaultSpec);
            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V6)
            {
                foreach (var EShortInfo in EnumTool.EnumToList<V6_CDC_MODE_Define.ShortTestPara>())
                {
                    string Short_Threshold = string.Empty;
                    // For a 29-series part, three parameters come from differently named CDC keys:
                    // Max_Threshold from Dump3, FailLimit from Dump4 and Timeout from VrefL2.
                    // Every other parameter, and every parameter on other series, is read under
                    // its own enum name. The enum description is given as the default.
                    if (UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Flow.JudgeIs29Series() && EShortInfo == V6_CDC_MODE_Define.ShortTestPara.Max_Threshold )
                    {
                        Short_Threshold = MyINICDCLocal.IniReadValue("ShortTest", "Dump3", EShortInfo.Desc()); 
                    }
                    else if (UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Flow.JudgeIs29Series() && EShortInfo == V6_CDC_MODE_Define.ShortTestPara.FailLimit )
                    {
                        Short_Threshold = MyINICDCLocal.IniReadValue("ShortTest", "Dump4", EShortInfo.Desc()); 
                    }
                    else if (UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Flow.JudgeIs29Series() && EShortInfo == V6_CDC_MODE_Define.ShortTestPara.Timeout )
                    {
                        Short_Threshold = MyINICDCLocal.IniReadValue("ShortTest", "VrefL2", EShortInfo.Desc());
                    }
                    else
                    {
                        Short_Threshold = MyINICDCLocal.IniReadValue("ShortTest", EShortInfo.ToString(), EShortInfo.Desc());
                    }

                    
                    // The profile key is always the enum name, whichever CDC key supplied the
                    // value.
                    MyINIProfile.IniWriteValue("Short_Test", EShortInfo.ToString(), Short_Threshold);
                }

                //Set Open Delta Info
                foreach (var ESOpenDeltaInfo in EnumTool.EnumToList<V6_CDC_MODE_Define.OpenDeltaInfoPara>())
                {
                    //set the 3rd column value by default flash value.
                    Match DefaultColStrByFlashIndex = Regex.Match(ESOpenDeltaInfo.Desc(), @"(?<=Default,)(.*)");
                    // The default is everything after "Default," in the enum description. For
                    // example, a description "A,Default,12" yields "12". With no "Default," the
                    // match fails and Value is an empty string.
                    string SetOpenValue = MyINICDCLocal.IniReadValue("OpenDelta_Info", ESOpenDeltaInfo.ToString(), DefaultColStrByFlashIndex.Value);
                    MyINIProfile.IniWriteValue("Open_Test", ESOpenDeltaInfo.ToString(), SetOpenValue);
                }

                // 29-series parts take thresholds from the 2901Series_ keys. All other V6 parts
                // take them from the Lego_ keys, whatever the current station.
                if (UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Flow.JudgeIs29Series())
                {
                    string Max_Threshold = MyINIDefault.IniReadValue("ShortTest", "2901Series_Threshold", V6_CDC_MODE_Define.ShortTestDefaultSpec.Series2901_Threshold.Desc());
                    string KeyTX_Threshold = MyINIDefault.IniReadValue("ShortTest", "2901Series_KeyTX_Threshold", V6_CDC_MODE_Define.ShortTestDefaultSpec.Series2901_KeyTX_threshold.Desc());
                    string KeyRX_Threshold = MyINIDefault.IniReadValue("ShortTest", "2901Series_KeyRX_Threshold", V6_CDC_MODE_Define.ShortTestDefaultSpec.Series2901_KeyRX_threshold.Desc());
                    string FailLimit = MyINIDefault.IniReadValue("ShortTest", "2901Series_FailLimit", V6_CDC_MODE_Define.ShortTestDefaultSpec.Series2901_FailLimit.Desc());

                    // KeyTX, KeyRX and FailLimit use the same key names on both stations. Only the
                    // maximum threshold key changes, to FPC_Max_Threshold on Lego.
                    if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.Lego)
                    {
                        MyINIProfile.IniWriteValue("Short_Test", "Max_Threshold", Max_Threshold);
                        MyINIProfile.IniWriteValue("Short_Test", "KeyTX_Threshold", KeyTX_Threshold);
                        MyINIProfile.IniWriteValue("Short_Test", "KeyRX_Threshold", KeyRX_Threshold);
                        MyINIProfile.IniWriteValue("Short_Test", "FailLimit", FailLimit);
                    }
                    else
                    {
                        MyINIProfile.IniWriteValue("Short_Test", "FPC_Max_Threshold", Max_Threshold);
                        MyINIProfile.IniWriteValue("Short_Test", "KeyTX_Threshold", KeyTX_Threshold);
                        MyINIProfile.IniWriteValue("Short_Test", "KeyRX_Threshold", KeyRX_Threshold);
                        MyINIProfile.IniWriteValue("Short_Test", "FailLimit", FailLimit);
                    }
                }
                else
                {
                    // This path also uses the Lego_ default-spec keys off the Lego station, with
                    // ShortTestDefaultSpec descriptions as the defaults.
                    string Max_Threshold = MyINIDefault.IniReadValue("ShortTest", "Lego_Threshold", V6_CDC_MODE_Define.ShortTestDefaultSpec.Threshold.Desc());
                    string KeyTX_Threshold = MyINIDefault.IniReadValue("ShortTest", "Lego_KeyTX_Threshold", V6_CDC_MODE_Define.ShortTestDefaultSpec.KeyTX_threshold.Desc());
                    string KeyRX_Threshold = MyINIDefault.IniReadValue("ShortTest", "Lego_KeyRX_Threshold", V6_CDC_MODE_Define.ShortTestDefaultSpec.KeyRX_threshold.Desc());
                    string FailLimit = MyINIDefault.IniReadValue("ShortTest", "Lego_FailLimit", V6_CDC_MODE_Define.ShortTestDefaultSpec.FailLimit.Desc());
                    if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.Lego)
                    {
                        MyINIProfile.IniWriteValue("Short_Test", "Max_Threshold", Max_Threshold);
                        MyINIProfile.IniWriteValue("Short_Test", "KeyTX_Threshold", KeyTX_Threshold);
                        MyINIProfile.IniWriteValue("Short_Test", "KeyRX_Threshold", KeyRX_Threshold);
                        MyINIProfile.IniWriteValue("Short_Test", "FailLimit", FailLimit);
                    }
                    else
                    {
                        MyINIProfile.IniWriteValue("Short_Test", "FPC_Max_Threshold", Max_Threshold);
                        MyINIProfile.IniWriteValue("Short_Test", "KeyTX_Threshold", KeyTX_Threshold);
                        MyINIProfile.IniWriteValue("Short_Test", "KeyRX_Threshold", KeyRX_Threshold);
                        MyINIProfile.IniWriteValue("Short_Test", "FailLimit", FailLimit);
                    }
                }
            }
            else
            {
                // Non-V6 protocols copy every short-test parameter under its own name, with no
                // series remap, but still use the V6 enum lists.
                foreach (var EShortInfo in EnumTool.EnumToList<V6_CDC_MODE_Define.ShortTestPara>())
                {
                    string Short_Threshold = MyINICDCLocal.IniReadValue("ShortTest", EShortInfo.ToString(), EShortInfo.Desc());
                    MyINIProfile.IniWriteValue("Short_Test", EShortInfo.ToString(), Short_Threshold);
                }

                //Set Open Delta Info
                foreach (var ESOpenDeltaInfo in EnumTool.EnumToList<V6_CDC_MODE_Define.OpenDeltaInfoPara>())
                {
                    //set the 3rd column value by default flash value.
                    Match DefaultColStrByFlashIndex = Regex.Match(ESOpenDeltaInfo.Desc(), @"(?<=Default,)(.*)");
                    string SetOpenValue = MyINICDCLocal.IniReadValue("OpenDelta_Info", ESOpenDeltaInfo.ToString(), DefaultColStrByFlashIndex.Value);
                    MyINIProfile.IniWriteValue("Open_Test", ESOpenDeltaInfo.ToString(), SetOpenValue);
                }
                

                // V3 defaults supply only three thresholds, so no FailLimit is written on this
                // path.
                string Threshold = MyINIDefault.IniReadValue("ShortTest", "V3IC_Threshold", V3_CDC_MODE_Define.ShortTestDefaultSpec.Threshold.Desc());
                string KeyTXThreshold = MyINIDefault.IniReadValue("ShortTest", "V3IC_KeyTXThreshold", V3_CDC_MODE_Define.ShortTestDefaultSpec.KeyTXThreshold.Desc());
                string KeyRXThreshold = MyINIDefault.IniReadValue("ShortTest", "V3IC_KeyRXThreshold", V3_CDC_MODE_Define.ShortTestDefaultSpec.KeyRXThreshold.Desc());
                if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.Lego)
                {
                    MyINIProfile.IniWriteValue("Short_Test", "Max_Threshold", Threshold);
                    MyINIProfile.IniWriteValue("Short_Test", "KeyTX_Threshold", KeyTXThreshold);
                    MyINIProfile.IniWriteValue("Short_Test", "KeyRX_Threshold", KeyRXThreshold);
                }
                else
                {
                    MyINIProfile.IniWriteValue("Short_Test", "FPC_Max_Threshold", Threshold);
                    MyINIProfile.IniWriteValue("Short_Test", "KeyTX_Threshold", KeyTXThreshold);
                    MyINIProfile.IniWriteValue("Short_Test", "KeyRX_Threshold", KeyRXThreshold);
                }
            }
        }

        /// <summary>
        /// Writes the FrequencyScan_V6 section: Enable set to True, then one entry per
        /// INI_Name_FrequencyScan_V6 member. Each value is taken from FrequencyScan_V6_Default by
        /// that member, so every member must have an entry in the defaults.
        /// </summary>
        private void WriteDefaultFrequency()
        {
            NotStaticVar NowVar = UI_GBV.mDev[m_iSelectedDev].LocalVariable;
            INI_Tool MyINIProfile = new INI_Tool(NowVar.VarSenTest_Multi.strProfileAbsolutePath);
            string iniSession = "FrequencyScan_V6";

            var dic_FrequencyScan = NowVar.VarSenTest_Multi.FrequencyScan_V6_Default;
            MyINIProfile.IniWriteValue(iniSession, "Enable", true.ToString());

            foreach (var SingleKey in EnumTool.EnumToList<INI_Name_FrequencyScan_V6>())
            {
                MyINIProfile.IniWriteValue(iniSession, SingleKey.ToString(), dic_FrequencyScan[SingleKey].ToString());
            }


        }

        /// <summary>
        /// Writes a ChargeCurve section with Enable True and fixed values. These include one
        /// execution, a sample sweep from 100 to 1000 in steps of 10, and nine brace-wrapped number
        /// pairs for the pin setting.
        /// </summary>
        private void WriteDefaultChargeCurve()
        {
            NotStaticVar NowVar = UI_GBV.mDev[m_iSelectedDev].LocalVariable;
            INI_Tool MyINIProfile = new INI_Tool(NowVar.VarSenTest_Multi.strProfileAbsolutePath);
            string iniSession = "ChargeCurve";

            MyINIProfile.IniWriteValue(iniSession, "Enable", true.ToString());
            MyINIProfile.IniWriteValue(iniSession, ChargeCurveTool.KeyWord.ConfigFilePath.ToString(), "_MC_SINE_");
            MyINIProfile.IniWriteValue(iniSession, ChargeCurveTool.KeyWord.CMD_Exec_Times.ToString(), "1");
            MyINIProfile.IniWriteValue(iniSession, ChargeCurveTool.KeyWord.Curve_Config_Sample.ToString(), "Start:100,Step:10,End:1000,");
            MyINIProfile.IniWriteValue(iniSession, ChargeCurveTool.KeyWord.Extend_Config_OS.ToString(), "1");
            MyINIProfile.IniWriteValue(iniSession, ChargeCurveTool.KeyWord.Extend_Config_Pin.ToString(), "{2,2},{11,2},{21,2},{2,7},{11,7},{21,7},{2,13},{11,13},{21,13}");
        }
        #endregion Default Spec


        /// <summary>
        /// Converts the box text by the chosen rule, stores the result in member and writes it back
        /// to the box. For the relative rule, unrooted text is first resolved with Path.GetFullPath
        /// against the process working directory, then made relative to Tool_CurrentDirectory. For
        /// example, "C:\Logs\" has no file-name part, so member and the box both become empty. The
        /// absolute rule resolves unrooted text against the process working directory as well.
        /// </summary>
        private void setTextBox(UITextBox box, enReportPathRule tmpItem, ref string member)
        {
            string data = string.Format("{0}", box.Text);
            if (tmpItem == enReportPathRule.Relative_Path)
            {
                string _abs_path = data;
                if (!Path.IsPathRooted(data))
                    _abs_path = Path.GetFullPath(data);

                if (string.IsNullOrEmpty(Path.GetFileName(_abs_path)))
                    member = "";
                else
                    member = MyTool.GetRelativePath(ITS_Directory.Tool_CurrentDirectory, _abs_path);
            }
            else
            {
                member = Path.GetFullPath(data);
            }
            box.Text = member;
        }

        /// <summary>
        /// Any sender other than cbAbsoluteRelativePath is treated as the auto-generation path
        /// combo.
        /// </summary>
        private void PathRule_SelectedIndexChanged(object sender, EventArgs e)
        {
            UIComboBox myCbox = sender as UIComboBox;
            UITextBox myBox;
            string iPath;

            if (myCbox == cbAbsoluteRelativePath)
            {
                myBox = tbReportPath;
                // iPath is a local copy; the ref write in setTextBox updates it and the box text,
                // and the result is then copied back to strReportPath or strAutoGenPath.
                iPath = strReportPath;
            }
            else
            {
                myBox = tb_autogen_path;
                iPath = strAutoGenPath;
            }

            // The box and path are chosen before this check, but nothing changes while iChangeFlag
            // is false or the box is empty.
            if (iChangeFlag == false)
                return;

            if (string.IsNullOrEmpty(myBox.Text))
                return;

            string selectStr = myCbox.SelectedItem.ToString();
            // The combo shows enum descriptions, so the selected text is mapped back to
            // enReportPathRule by description.
            enReportPathRule enPathRule = EnumTool.GetValueFromDescription<enReportPathRule>(selectStr);
            setTextBox(myBox, enPathRule, ref iPath);
            // Copies the updated local back to whichever field matches the sender.
            if (myCbox == cbAbsoluteRelativePath)
                strReportPath = iPath;
            else
                strAutoGenPath = iPath;
        }

        /// <summary>
        /// Rebuilds the folder and file naming bit masks from the two checkbox rows and passes them
        /// to Change_ReportRule. It then flags the settings as changed. It does nothing while
        /// iChangeFlag is false.
        /// </summary>
        void ReportFile_CheckedChanged(object sender, EventArgs e)
        {
            if (iChangeFlag == false)
                return;

            int tmpFolderRule = 0;
            int tmpReportRule = 0;

            {
                int iTmpIndex = 0;
                foreach (int iTmpItem in Enum.GetValues(typeof(ReportFolderRule)))
                {
                    // Each ReportFolderRule value serves as both the bit position and the checkbox
                    // index in row 0. The enum values must therefore stay within that row's
                    // length.
                    tmpFolderRule = MyTool.SetIntegerSomeBit(tmpFolderRule, iTmpItem, m_cbReport[iTmpIndex][iTmpItem].Checked);
                }
            }

            {
                int iTmpIndex = 1;
                // The file-rule row has a checkbox for the first rules only (Date, Result,
                // Barcode); bit n is the checkbox n.
                for (int iTmpItem = 0; iTmpItem < m_cbReport[iTmpIndex].Length; iTmpItem++)
                {
                    tmpReportRule = MyTool.SetIntegerSomeBit(tmpReportRule, iTmpItem, m_cbReport[iTmpIndex][iTmpItem].Checked);
                }
            }

            // For example, with file checkboxes 0 and 2 checked, bits 0 and 2 give
            // iReportRuleNumber 5.
            iFolderRuleNumber = tmpFolderRule;
            iReportRuleNumber = tmpReportRule;

            Change_ReportRule(iFolderRuleNumber, iReportRuleNumber);

            UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.bSettingsChange = true;
        }

        #region Main-CheckSetting (Open/Short/RawData)

        void CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            {
                // Disables the profile menu through Invoke so the change runs on the UI thread.
                // CellEndEdit enables it again, so profile actions stay unavailable while a cell
                // is being edited.
                this.Invoke(new MethodInvoker(() =>
                {
                    this.ToolStripMenuItem_Profile.Enabled = false;
                }));

                DataGridView iSender = sender as DataGridView;
                // Edits to the Name column are cancelled, which keeps row names fixed; the rest of
                // this class looks rows up by those names.
                if (iSender.Columns[e.ColumnIndex].Name == "Name")
                {
                    e.Cancel = true;
                }
            }
        }

        void MouseClick_CellBeginEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView iSender = sender as DataGridView;
            // A click in the Value column starts editing immediately, with the cell text selected.
            if (iSender.Columns[e.ColumnIndex].Name == "Value")
            {
                iSender.BeginEdit(true);
            }
        }

        void CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            this.ToolStripMenuItem_Profile.Enabled = true;

            DataGridView iSender = sender as DataGridView;
            // The panel-info grid stops here after the menu is re-enabled. The short-test grid
            // refreshes its note and then goes on to the common checks.
            if (iSender == dgvPanelInfoSPEC)
            {
                return;
            }
            else if (iSender == dgvShortTestSPEC)
            {
                SetShortNoteMessage(iSender);
            }
            
            string Name = iSender.Rows[e.RowIndex].Cells[0].Value.ToString();
            string Name_Spec1 = Name.Replace("_Tolerance", "");
            // A tolerance row keeps the previous NowParentName. Any other row sets it to its own
            // name with "_Tolerance" removed.
            NowParentName = (Name.Contains("_Tolerance")) ? NowParentName : Name_Spec1;

            if (Name == "LineSetting")
                return;

            // Tolerance rows and LineSetting skip the value check. For other rows, text that is
            // not a plain integer has its non-digits removed: "15 pF" becomes 15. Text with no
            // digits leaves tValue at 0, because a failed TryParse sets its output to 0.
            if (!Name.Contains("_Tolerance"))
            {
                string iValue = iSender.Rows[e.RowIndex].Cells[1].Value.ToString();
                int tValue = -1;
                if (!int.TryParse(iValue, out tValue))
                {
                    iValue = Regex.Replace(iValue, @"[^0-9]+", "");
                    int.TryParse(iValue, out tValue);
                }

                // Only the raw-data grid is recolored, with RawDataColor passed by reference.
                if (iSender == dgvRawDataSPEC)
                {
                    Update_dgvColor(e.RowIndex, Name_Spec1, Name, tValue, ref RawDataColor);
                }
            }
        }

        /// <summary>
        /// After binding, walks the rows in order to track NowParentName and color raw-data rows.
        /// The first row whose value is DBNull stops the walk, so later rows are not colored.
        /// </summary>
        void DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            DataGridView iSender = sender as DataGridView;
            int ArrayIndex = iSender.Rows.Count;
            for (int i = 0; i < ArrayIndex; i++)
            {
                DataGridViewRow dto = iSender.Rows[i];
                object iValue = dto.Cells[1].Value;
                string Name = dto.Cells[0].Value.ToString();

                string Name_Spec1 = Name.Replace("_Tolerance", "");
                NowParentName = (Name.Contains("_Tolerance")) ? NowParentName : Name_Spec1;
                
                if (iValue is DBNull) { return; }

                //"Open/RawDataTest" only get int value for set color
                if (!(iValue.GetType().Equals(typeof(string))))
                {
                    int tValue = Convert.ToInt32(iValue);
                    if (iSender == dgvRawDataSPEC)
                    {
                        Update_dgvColor(i, Name_Spec1, Name, tValue, ref RawDataColor);
                    }
                }
            }
        }

        void RawDataSPEC_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The editing control can be reused between edits. Detaching before attaching keeps
            // the handler from being subscribed more than once.
            e.Control.KeyPress -= new KeyPressEventHandler(RawDataSPEC_KeyPress);
            e.Control.KeyPress += new KeyPressEventHandler(RawDataSPEC_KeyPress);
        }

        void RawDataSPEC_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        void SPEC_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Finds the first test-item description that contains the selected tab's name.
            // Enum.GetName then looks up the member whose value equals that list position, so
            // member values must match their order in the enum.
            List<string> iListFunName = EnumTool.GetDescriptions<TestItemNameDefine>();
            if (iListFunName.Exists(x => x.Contains(tbSPEC_Settings.SelectedTab.Name)))
            {
                int iIndex = iListFunName.FindIndex(x => x.Contains(tbSPEC_Settings.SelectedTab.Name));

                string SEnumTestItem = Enum.GetName(typeof(TestItemNameDefine), iIndex);
                TestItemNameDefine EnumTestItem = (TestItemNameDefine)Enum.Parse(typeof(TestItemNameDefine), SEnumTestItem);

                SetRawData(EnumTestItem,
                           ((DataGridView)sender).Rows[e.RowIndex].Cells[0].Value.ToString(),
                           ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].FormattedValue.ToString(),
                           ((DataGridView)sender), e);
            }
        }
        #endregion Main-CheckSetting (Open/Short/RawData)


        private void PaintingSPEC_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            #region Change Painting SPEC

            // Header-row changes (row index -1) are ignored.
            if (e.RowIndex < 0)
                return;

            enPaintTestPattern iPattern = UI_GBV.mDev[m_iSelectedDev].LocalVariable.PaintTool_Var.g_NowTestPattern;
            DataGridView iSender = sender as DataGridView;
            // The handler is detached while values are pushed and PatternReset runs. It is
            // reattached before the fallback write below, so setting "3" runs this handler again
            // with that value.
            iSender.CellValueChanged -= PaintingSPEC_CellValueChanged;

            UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.bSettingsChange = true;

            // Text cells pass their formatted text. Combo cells pass their value only when it
            // parses as an integer.
            if (iSender[e.ColumnIndex, e.RowIndex].GetType().Equals(typeof(DataGridViewTextBoxCell)))
            {
                SetRawData(TestItemNameDefine.enPaintingTest, iSender.Rows[e.RowIndex].Cells[0].Value.ToString(), iSender.Rows[e.RowIndex].Cells[e.ColumnIndex].FormattedValue.ToString(), iSender, e);
            }
            else if (iSender[e.ColumnIndex, e.RowIndex].GetType().Equals(typeof(DataGridViewComboBoxCell)))
            {
                int iCombValue = -1;
                if (int.TryParse(iSender.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), out iCombValue) == true)
                    SetRawData(TestItemNameDefine.enPaintingTest, iSender.Rows[e.RowIndex].Cells[0].Value.ToString(), iCombValue.ToString(), iSender, e);
            }
            // When PatternReset(false, ...) returns false, the edited cell is set to "3".
            bool isPatternReset = PatternReset(false, iPattern);
            iSender.CellValueChanged += PaintingSPEC_CellValueChanged;

            if (!isPatternReset)
                iSender.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "3";

            #endregion Change Painting SPEC
        }

        /// <summary>
        /// Lets through digits, backspace, '.', '-' and Esc, and marks every other character
        /// handled so it is dropped.
        /// </summary>
        private void PaintingSPEC_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar >= '0' && e.KeyChar <= '9')
            {
                e.Handled = false;
                return;
            }
            else if (e.KeyChar == (char)8) // "Back Space"
            {
                e.Handled = false;
                return;
            }
            else if (e.KeyChar == '.')
            {
                e.Handled = false;
                return;
            }
            else if (e.KeyChar == '-')
            {
                e.Handled = false;
                return;
            }
            else if (e.KeyChar == (char)27) // "Esc"
            {
                e.Handled = false;
                return;
            }
            else
                e.Handled = true;
        }
        #region Painting Setting

        /// <summary>
        /// Maps the selected inner tab's text, from the finger or pen tab control, to a pattern by
        /// its drawing-test description. Any other outer tab passes an empty string to that lookup.
        /// </summary>
        private enPaintTestPattern SelectedPattern(TabPage tab)
        {
            string tempStr = "";
            if (tab == tabPage_Finger)
            {
                tempStr = tabCtl_FingerPatternItems.SelectedTab.Text;
            }
            else if (tab == tabPage_Pen)
            {
                tempStr = tabCtl_PenPatternItems.SelectedTab.Text;
            }

            enPaintTestPattern selectedPattern = EnumTool.GetValueFromDescription_DrawingTestSetting<enPaintTestPattern>(tempStr);

            return selectedPattern;
        }

        void TreeViewItem_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeView item = (TreeView)sender;

            if (item.SelectedNode == null)
                return;

            enPaintTestPattern selectedPattern = SelectedPattern(tabControl_Painting.SelectedTab);
            // The selection is cleared with the handler detached, so clearing it does not raise an
            // attribute change.
            TestLineAttribute.SelectedIndexChanged -= PaintingAttributes_SelectedIndexChanged;
            TestLineAttribute.SelectedIndex = -1;
            TestLineAttribute.SelectedIndexChanged += PaintingAttributes_SelectedIndexChanged;
            TestLineAttribute.Enabled = true;

            switch (selectedPattern)
            {
                case enPaintTestPattern.Rectangle:
                case enPaintTestPattern.DraggedRectangle:
                case enPaintTestPattern.OddCrowRectangle_dragedOutline:
                case enPaintTestPattern.OddCrowRectangle_dragedInner:
                    // The buffer first holds every rectangle line, joined with ';'. Selecting a
                    // root node leaves it that way and disables the attribute panel; a child node
                    // hands off to Rectangle_AfterSelect.
                    m_PaintLineBuf = string.Join(";", m_lsRectangleLinebuf.Select(x => x.ToString(true)).ToArray());
                    if (item.SelectedNode.Parent != null)
                        Rectangle_AfterSelect(item);
                    else
                        TestLineAttribute.Enabled = false;
                    break;
                case enPaintTestPattern.Cross:
                case enPaintTestPattern.DraggedCross:
                case enPaintTestPattern.OddCrowRectangle_CrossOutline:
                case enPaintTestPattern.OddCrowRectangle_CrossInner:
                    m_PaintLineBuf = string.Join(";", m_lsCrossLinebuf.Select(x => x.ToAttribute()).ToArray());
                    if (item.SelectedNode.Parent != null)
                        Cross_AfterSelect(item);
                    else
                        TestLineAttribute.Enabled = false;
                    break;
                default: break;
            }

            // Runs PatternReset in its true mode for the selected pattern after any branch,
            // including patterns matched by neither group.
            PatternReset(true, selectedPattern);
        }

        /// <summary>
        /// Narrows m_PaintLineBuf to the lines under the selected node. A group node directly under
        /// the Main node replaces the buffer with that group's lines. A deeper node appends one
        /// line to the buffer the caller already built.
        /// </summary>
        void Rectangle_AfterSelect(object sender)
        {
            TreeView item = (TreeView)sender;
            string MainStr = enPaintingNodeName.Main.Desc();
            if (item.SelectedNode.Parent.Text == MainStr)
            {
                Match mTmp = Regex.Match(item.SelectedNode.Text, @"Line ([0-9]) ");
                int iGP_Cnt = Convert.ToInt32(mTmp.Groups[1].ToString());

                // The first SPEC entry whose name contains "Paint_" must have a non-empty name, or
                // the buffer is cleared and no tab is selected.
                string SpecAttribute = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[TestItemNameDefine.enPaintingTest].SPEC.Find(x => x.Name.Contains("Paint_")).Name;
                if (string.IsNullOrEmpty(SpecAttribute))
                {
                    m_PaintLineBuf = string.Empty;
                    return;
                }
                var Data = m_lsRectangleLinebuf.FindAll(x => x.iGroup == iGP_Cnt);
                m_PaintLineBuf = string.Join(";", Data.Select(x => x.ToString(true)).ToArray());
                this.TestLineAttribute.SelectedTab = this.tpPainting_Rectangle;
            }
            else
            {
                // For a line node, the group number comes from the parent's text, and the node's
                // index within its parent picks the line from that group.
                Match mTmp = Regex.Match(item.SelectedNode.Parent.Text, @"Line ([0-9]) ");
                if (mTmp.Success)
                {
                    int iGP_Cnt = Convert.ToInt32(mTmp.Groups[1].ToString());

                    enPaintTestPattern iPattern = SelectedPattern(tabControl_Painting.SelectedTab);
                    string tmp = iPattern.ToString();

                    string SpecAttribute = this.GetSpecValue(tmp, "LineSetting");
                    if (SpecAttribute != string.Empty)
                    {
                        var Data = m_lsRectangleLinebuf.FindAll(x => x.iGroup == iGP_Cnt);
                        // Appends with ToString() and no ';' separator, unlike the group case,
                        // which joins ToString(true) results. The line is added only when the
                        // pattern's LineSetting spec is not empty.
                        m_PaintLineBuf += Data[item.SelectedNode.Index].ToString();
                    }                    
                }
                this.TestLineAttribute.SelectedTab = this.tpPainting_Rectangle;
            }
        }

        /// <summary>
        /// Works the same way as Rectangle_AfterSelect, but matches cross lines by NameID against
        /// node text instead of by a parsed group number. It uses ToAttribute for the group view
        /// and ToString for a single appended line.
        /// </summary>
        void Cross_AfterSelect(object sender)
        {
            TreeView item = (TreeView)sender;
            string MainStr = enPaintingNodeName.Main.Desc();
            string SpecAttribute = string.Empty;

            // A node directly under Main replaces the buffer with every cross line whose NameID
            // equals that node's text.
            if (item.SelectedNode.Parent.Text == MainStr)
            {
                {
                    string _select = item.SelectedNode.Text;
                    SpecAttribute = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[TestItemNameDefine.enPaintingTest].SPEC.Find(x => x.Name.Contains("Paint_")).Name;
                    if (string.IsNullOrEmpty(SpecAttribute))
                    {
                        m_PaintLineBuf = string.Empty;
                        return;
                    }
                    var Data = m_lsCrossLinebuf.FindAll(x => x.NameID == _select);
                    m_PaintLineBuf = string.Join(";", Data.Select(x => x.ToAttribute()).ToArray());
                    this.TestLineAttribute.SelectedTab = this.tpPainting_Cross;
                }
            }
            else
            {
                {
                    // A child node looks up its parent's lines and appends the one at the child's
                    // index, provided LineSetting is not empty.
                    string _select = item.SelectedNode.Parent.Text;
                    enPaintTestPattern iPattern = SelectedPattern(tabControl_Painting.SelectedTab);
                    SpecAttribute = GetSpecValue(iPattern.ToString(), "LineSetting");
                    if (SpecAttribute != string.Empty)
                    {
                        var Data = m_lsCrossLinebuf.FindAll(x => x.NameID == _select);
                        m_PaintLineBuf += Data[item.SelectedNode.Index].ToString();
                    }
                    this.TestLineAttribute.SelectedTab = this.tpPainting_Cross;
                }
            }
        }
        #endregion Rectangle AfterSelect
    }
}
