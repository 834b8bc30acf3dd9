/*
 * Handles the sensor test settings form's painting-test cell edits, the test flow tree and the
 * bridge GPIO combo boxes, and repairs or generates sections of a profile INI file. Each method
 * reads and writes the state of the device at UI_GBV.mDev[m_iSelectedDev], so m_iSelectedDev must
 * select the intended device before any call. Spec entries are fetched from the SPEC lists in
 * ArrTestResult, changed, and written back by index, and the TestStatus for the GPIO test is
 * stored back into ArrTestResult. Methods that take a profile path open it with INI_Tool and write
 * values there as well as into the in-memory specs, so the file and the form stay in step.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using ThirdPartyTools;
using TalvaVan;
using Sunny.UI;

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {

        #region Others
        /// <summary>
        /// Handles an edited painting-test cell. It finds the spec for the selected painting tab.
        /// Enable is stored directly. Any other key falls back to its default when empty, is
        /// range-checked as decimal or hex, has a combo index turned into its display text, and is
        /// then applied through ChangePaintingTestSpecValue. Out-of-range input resets the cell to
        /// the default and shows the allowed range.
        /// </summary>
        private void EditPaintTest(object _DefineItem, string KeyName, string ValueName, object sender, DataGridViewCellEventArgs InEvent)
        {
            bool bNoError = true;
            CommonExt.TestItemNameDefine item = (CommonExt.TestItemNameDefine)_DefineItem;
            string sectionName = SelectedPattern(tabControl_Painting.SelectedTab).ToString();
            // The SPEC entry is matched by the selected tab's pattern name; if none matches,
            // FindIndex gives -1 and the indexing below throws.
            int iNum = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[item].SPEC.FindIndex(
                x => x.Name == sectionName);
            CommonExt.MultiSenTest_VAR._SPEC_ _spec = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[item].SPEC[iNum];

            // Enable goes into the first cell of dtValue and is written back into the SPEC list.
            // The cell is refreshed from the stored value, and neither range checks nor
            // ChangePaintingTestSpecValue apply.
            if (KeyName == "Enable")
            {
                _spec.dtValue.Rows[0][0] = ValueName;
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[item].SPEC[iNum] = _spec;
                ((DataGridView)sender).Rows[InEvent.RowIndex].Cells[InEvent.ColumnIndex].Value = _spec.dtValue.Rows[0][0];
                return;
            }

            // The line setting named by the edited key supplies the default, the limits, the value
            // format and the show type used below.
            CommonExt.MultiSenTest_VAR.LineTestSetting _spec_item = _spec.lsDrawingSpec.Find(x => x.Name == KeyName);
            string strDefault = _spec_item.strDefaultValue;

            // empty judge
            if (string.IsNullOrEmpty(ValueName))
            {
                // An empty entry is replaced by the default, shown in the cell and reported in the
                // current language. The default then still passes through the range check and save
                // below.
                ValueName = strDefault;
                ((DataGridView)sender).Rows[InEvent.RowIndex].Cells[InEvent.ColumnIndex].Value = ValueName;
                if (CommonExt.StaticVar.g_Lang == CommonExt.enLangTable.LANG_TRADITIONAL_CHINESE || CommonExt.StaticVar.g_Lang == CommonExt.enLangTable.LANG_SIMPLIFIED_CHINESE)
                {
                    //---Chinese
                    MyUIPage.ShowInfoDialog("", "[Setting Error] 數值不能為空!", UIStyle.Orange);
                }
                else
                {
                    //---English
                    MyUIPage.ShowInfoDialog("", "[Setting Error] Value can't be empty!", UIStyle.Orange);
                }
            }

            // spec judge
            if (_spec_item.Spec_Up != _spec_item.Spec_Low)
            {
                // Equal Spec_Up and Spec_Low mean the key has no range and is not checked.
                // Example: Low 0, Up 100 and input "150" resets the cell and flags an error.
                double ParsedValue = 0;
                switch (_spec_item.ValueFormat)
                {
                    // Decimal input is parsed as a double, so "12.5" is compared against the
                    // limits too; text that is not numeric makes Double.Parse throw. On failure
                    // the cell shows the default parsed as an int.
                    case CommonExt.enSPECFormat.Int_DEC:
                        ParsedValue = Double.Parse(ValueName);
                        if (ParsedValue < _spec_item.Spec_Low || ParsedValue > _spec_item.Spec_Up)
                        {
                            ((DataGridView)sender).Rows[InEvent.RowIndex].Cells[InEvent.ColumnIndex].Value = int.Parse(strDefault);
                            bNoError = false;
                        } break;

                    case CommonExt.enSPECFormat._Hex:
                        // Hex text is read in base 16, so "1F" becomes 31 before the comparison;
                        // an optional "0x" prefix is accepted by Convert.ToInt32.
                        ParsedValue = Convert.ToInt32(ValueName, 16);
                        if (ParsedValue < _spec_item.Spec_Low || ParsedValue > _spec_item.Spec_Up)
                        {
                            ((DataGridView)sender).Rows[InEvent.RowIndex].Cells[InEvent.ColumnIndex].Value = strDefault;
                            bNoError = false;
                        }
                        break;
                }
            }

            if (bNoError)
            {
                // For combo box keys the value is an index into the ';'-separated strDisplayType.
                // For example, "Off;On" with "1" gives "On", so the text, not the index, is saved.
                if (_spec_item.ShowType == CommonExt.enSPECShowType.ComboBox)
                {
                    var Array = _spec_item.strDisplayType.Split(';').ToList();
                    ValueName = Array[Convert.ToInt16(ValueName)];
                }

                // When the change is rejected, a notifier is shown for 3 seconds and the cell
                // keeps the edited value.
                if (ChangePaintingTestSpecValue(sectionName, KeyName, ValueName) == false)
                {                   
                    string strError = $"[Setting Error]: [{sectionName}] {KeyName} = {ValueName}";
                    MyUIPage.ShowErrorNotifier(strError, false, 3 * 1000);
                    return;
                }
            }
            else
            {
                // Here strDisplayType is used as a format string for the limits, while combo box
                // keys read it as a ';' list.
                string strUp = String.Format(_spec_item.strDisplayType, _spec_item.Spec_Up);
                string strLow = String.Format(_spec_item.strDisplayType, _spec_item.Spec_Low);
                string strError = $"[Setting Error] Set Data : {ValueName} Range : {strLow} ~ {strUp}";
                MyUIPage.ShowErrorNotifier(strError, false, 3 * 1000);
            }
        }
        
        private void FillTestitemDelgate()
        {
            // Maps the name of each test item, as given by Judgement.ReturnTestName, to
            // SwitchPages. Dictionary.Add throws if two items return the same name.
            delTestFuntion = new Dictionary<string, delICFuntion>();
            foreach (CommonExt.TestItemNameDefine testitem in ThirdPartyTools.EnumTool.EnumToList<CommonExt.TestItemNameDefine>())
            {
                string strTestname = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.Judgement.ReturnTestName(testitem); // get the testname
                delTestFuntion.Add(strTestname, SwitchPages);
            }
        }

        /// <summary>
        /// Read again on each access, so it follows screens being connected or removed.
        /// </summary>
        private int GetScreenCnt => Screen.AllScreens.Length;

        /// <summary>
        /// Returns the default value of a key in a painting-test section, not the value currently
        /// set.
        /// </summary>
        private string GetSpecValue(string sectionName, string strKey)
        {
            var item = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[CommonExt.TestItemNameDefine.enPaintingTest];
            CommonExt.MultiSenTest_VAR._SPEC_ _spec = item.SPEC.Find(x => x.Name == sectionName);
            CommonExt.MultiSenTest_VAR.LineTestSetting _spec_item = _spec.lsDrawingSpec.Find(x => x.Name == strKey);
            return _spec_item.strDefaultValue;
        }

        private void Initialize_TestFlow_treeView()
        {
            // Refills the trigger mode and station lists and the test flow nodes, hides every tab
            // page of tabControl1, and loads the bridge GPIO usage, trigger and duration settings
            // from OP_Mode.
            cmbTrigerMode.Items.Clear();

            foreach (CommonExt.TriggerMode TriggerMode in ThirdPartyTools.EnumTool.EnumToList<CommonExt.TriggerMode>())
            {
                // Skipping Gesture means combo box positions after it no longer equal the enum
                // values.
                if (TriggerMode is CommonExt.TriggerMode.Gesture) // Due to no test module suppot Gesture, remove it.
                    continue;
                cmbTrigerMode.Items.Add(TriggerMode.Desc());
            }

            foreach (TabPage tabpage in tabControl1.TabPages)
            {
                // A page with no parent is removed from tabControl1 but stays a live object, so it
                // can be attached again later.
                tabpage.Parent = null; // will disable the tab page
            }

            cb_SensorTestStation.Items.Clear();
            foreach (CommonExt.SensorTestStation Station in ThirdPartyTools.EnumTool.EnumToList<CommonExt.SensorTestStation>())
            {
                cb_SensorTestStation.Items.Add(Station.Desc());
            }

            string strNodeKey = "Test Flow";
            // The position of "Test Flow" in strMainNode is used as the index into the tree's
            // top-level nodes, so both must keep the same order.
            int index = Array.FindIndex(strMainNode, s => s.Equals(strNodeKey));
            treeView_MainSettings.Nodes[index].Nodes.Clear(); // remove the old items first    
            int sort_number = 0;
            // sort_number counts the hidden items seen so far, and each visible item's node index
            // is its enum value minus that count. Example: keys 0, 1 and 2 with key 1 hidden put
            // key 2 at node 1. This needs ArrTestResult to enumerate in enum order with values
            // starting at 0.
            foreach (KeyValuePair<CommonExt.TestItemNameDefine, CommonExt.MultiSenTest_VAR.TestStatus> testitem in UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult)
            {
                if (!testitem.Value.bTestitemVisible)// do not show invisible item.
                {
                    sort_number += 1;
                    continue;
                }

                int i = (int)testitem.Key - sort_number;
                treeView_MainSettings.Nodes[index].Nodes.Add(testitem.Value.strTestItemName); //  set text
                treeView_MainSettings.Nodes[index].Nodes[i].Checked = false;
                treeView_MainSettings.Nodes[index].Nodes[i].Name = testitem.Key.ToString();  // set name

                // The node is checked when any row of DT_SensorTest has a Test_Name equal to the
                // item's name, meaning the loaded configuration enables that test.
                var Customers =
                    from products in UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.DT_SensorTest.AsEnumerable()
                    where products.Field<string>("Test_Name").Equals(testitem.Value.strTestItemName)
                    select products;

                foreach (var item in Customers) // check if loaded config file test enable 
                {
                    treeView_MainSettings.Nodes[index].Nodes[i].Checked = true;
                }
            }

            cmb_TS2_usage.Items.Clear();
            cmb_TS1_usage.Items.Clear();
            cmb_PN0_usage.Items.Clear();
            foreach (CommonExt.enBridgeGpioUsage Tmp in Enum.GetValues(typeof(CommonExt.enBridgeGpioUsage)))
            {
                String strTmp = Tmp.Desc();
                cmb_TS2_usage.Items.Add(strTmp);
                cmb_TS1_usage.Items.Add(strTmp);
                cmb_PN0_usage.Items.Add(strTmp);
            }

            cmb_TS2_trigger.Items.Clear();
            cmb_TS1_trigger.Items.Clear();
            cmb_PN0_trigger.Items.Clear();
            foreach (CommonExt.enBridgeGpioTrigger Tmp in Enum.GetValues(typeof(CommonExt.enBridgeGpioTrigger)))
            {
                String strTmp = Tmp.Desc();
                cmb_TS2_trigger.Items.Add(strTmp);
                cmb_TS1_trigger.Items.Add(strTmp);
                cmb_PN0_trigger.Items.Add(strTmp);
            }

            // Each OP_Mode value is expected as "usage,trigger". Only an exact two-part split is
            // applied, so anything else leaves index 0 selected.
            var _Tmp_Usage_Trigger_TS2 = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("OP_Mode", CommonExt.enOP_Mode.BridgeGpioTS2.ToString()).Split(',');
            var _Tmp_Usage_Trigger_TS1 = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("OP_Mode", CommonExt.enOP_Mode.BridgeGpioTS1.ToString()).Split(',');
            var _Tmp_Usage_Trigger_PN0 = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("OP_Mode", CommonExt.enOP_Mode.BridgeGpioPN0.ToString()).Split(',');


            cmb_TS2_usage.SelectedIndex = 0; cmb_TS1_usage.SelectedIndex = 0; cmb_PN0_usage.SelectedIndex = 0;
            cmb_TS2_trigger.SelectedIndex = 0; cmb_TS1_trigger.SelectedIndex = 0; cmb_PN0_trigger.SelectedIndex = 0;
            if (_Tmp_Usage_Trigger_TS2.Length == 2)
            {
                // FindStringExact returns -1 for text not in the list, which leaves the combo box
                // with no selection.
                cmb_TS2_usage.SelectedIndex = cmb_TS2_usage.FindStringExact(_Tmp_Usage_Trigger_TS2[0]);
                cmb_TS2_trigger.SelectedIndex = cmb_TS2_trigger.FindStringExact(_Tmp_Usage_Trigger_TS2[1]);
            }
            if (_Tmp_Usage_Trigger_TS1.Length == 2)
            {
                cmb_TS1_usage.SelectedIndex = cmb_TS1_usage.FindStringExact(_Tmp_Usage_Trigger_TS1[0]);
                cmb_TS1_trigger.SelectedIndex = cmb_TS1_trigger.FindStringExact(_Tmp_Usage_Trigger_TS1[1]);
            }
            if (_Tmp_Usage_Trigger_PN0.Length == 2)
            {
                cmb_PN0_usage.SelectedIndex = cmb_PN0_usage.FindStringExact(_Tmp_Usage_Trigger_PN0[0]);
                cmb_PN0_trigger.SelectedIndex = cmb_PN0_trigger.FindStringExact(_Tmp_Usage_Trigger_PN0[1]);
            }

            //---Ignore ID
            uiTextBox_PassDuration.Text = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("OP_Mode", CommonExt.enOP_Mode.BridgeGpioPassDuration.ToString());
            // Pass and fail durations are shown as stored, with no parsing.
            uiTextBox_FailDuration.Text = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("OP_Mode", CommonExt.enOP_Mode.BridgeGpioFailDuration.ToString());

        }

        private string ProfileProtocolVersion()
        {
            // The setting name is built from the protocol's major version and the interface
            // description. For example, major 6 gives "Protocol_V6_" followed by that description.
            string _Tmp1 = UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.TestInterface.Desc();
            var _Tmp2 = UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.INI_ProtocolVersion;
            int Major = _Tmp2.Major;
            string Setting_Name = $"Protocol_V{Major}_{_Tmp1}";

            return Setting_Name;
        }

        private void Judge_FW_FilePath(string ProfilePath)
        {
            // The local INI_Tool is named ThirdPartyTools, so within this method that name refers
            // to the variable rather than the namespace.
            ThirdPartyTools.INI_Tool ThirdPartyTools = new ThirdPartyTools.INI_Tool(ProfilePath);

            string strPath = ThirdPartyTools.IniReadValue("FW_Verify", "Path", "");
            bool bRemoveData = false;
            // An empty FW_Verify path, or a relative one with no file behind it, clears the path
            // and both CRCs. A rooted path returns at once without any check that the file exists.
            if (string.IsNullOrEmpty(strPath))
                bRemoveData = true;
            else
            {
                if (Path.IsPathRooted(strPath))
                    return;
                // The relative path is joined by plain string concatenation, not Path.Combine, so
                // the separator must come from one of the two parts.
                string NewSetPath = CommonExt.ITS_Directory.Tool_CurrentDirectory + strPath;
                if (!File.Exists(NewSetPath))
                    bRemoveData = true;
            }
            if (bRemoveData)
            {
                // Each key is blanked both in the INI file and in the upgrade test's SPEC list,
                // which SetSpecData receives by ref.
                CommonExt.MultiSenTest_VAR.TestStatus item = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[CommonExt.TestItemNameDefine.enUpgrade];
                string strNodeName;
                strNodeName = "Path";
                ThirdPartyTools.IniWriteValue("FW_Verify", strNodeName, "");
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref item.SPEC, strNodeName, "");
                strNodeName = "Master_CRC";
                ThirdPartyTools.IniWriteValue("FW_Verify", strNodeName, "");
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref item.SPEC, strNodeName, "");
                strNodeName = "Slave_CRC";
                ThirdPartyTools.IniWriteValue("FW_Verify", strNodeName, "");
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref item.SPEC, strNodeName, "");
            }
        }

        private void Judge_FW_Fixed_FilePath(string ProfilePath)
        {
            // Applies the same path rule as the FW_Verify check to the FW_Fixed section and to the
            // fixed-firmware test's specs.
            ThirdPartyTools.INI_Tool ThirdPartyTools = new ThirdPartyTools.INI_Tool(ProfilePath);

            string strPath = ThirdPartyTools.IniReadValue("FW_Fixed", "Path", "");
            bool bRemoveData = false;
            if (string.IsNullOrEmpty(strPath))
                bRemoveData = true;
            else
            {
                // A rooted path ends the method here, so its CRC values are kept.
                if (Path.IsPathRooted(strPath))
                    return;                
                string NewSetPath = CommonExt.ITS_Directory.Tool_CurrentDirectory + strPath;
                if (!File.Exists(NewSetPath))
                    bRemoveData = true;
            }
            if (bRemoveData)
            {
                // Path, Master_CRC and Slave_CRC are cleared in the file and in the fixed-firmware
                // test's SPEC list, in the same way as for FW_Verify.
                CommonExt.MultiSenTest_VAR.TestStatus item = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[CommonExt.TestItemNameDefine.enFWFixed];
                string strNodeName;
                strNodeName = "Path";
                ThirdPartyTools.IniWriteValue("FW_Fixed", strNodeName, "");
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref item.SPEC, strNodeName, "");
                strNodeName = "Master_CRC";
                ThirdPartyTools.IniWriteValue("FW_Fixed", strNodeName, "");
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref item.SPEC, strNodeName, "");
                strNodeName = "Slave_CRC";
                ThirdPartyTools.IniWriteValue("FW_Fixed", strNodeName, "");
                UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.SetSpecData(ref item.SPEC, strNodeName, "");
            }
        }

        private void Judge_GPIO_Test(string ProfilePath)
        {
            // Adjusts the GPIO test to the interface and protocol, then recomputes its Enable
            // flag.
            CommonExt.MultiSenTest_VAR.TestStatus item = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[CommonExt.TestItemNameDefine.enGpio_Test];
            CommonExt.DEV_INTERFACE_TYPE Type = UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.TestInterface;
            int iListNum = -1;
            string strTestItemName = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.Judgement.ReturnTestName(CommonExt.TestItemNameDefine.enGpio_Test);
            string _Tmp1 = "";
            var iniTool = new INI_Tool(ProfilePath);
            // On any interface other than I2C, pin direction and pin status are switched OFF in
            // the INI file, and their bTestEn is cleared in SPEC where such an entry exists.
            if (Type != CommonExt.DEV_INTERFACE_TYPE.I2C)
            {
                _Tmp1 = CommonExt.INI_Name_GPIOTest.GPIO_Pin_Direction.ToString();
                iniTool.IniWriteValue(strTestItemName, _Tmp1, "OFF");
                iListNum = item.SPEC.FindIndex(x => x.Name.Equals(_Tmp1));
                // A GPIO set-up without this spec has nothing to turn off (the GPIO page treats
                // its ID-pin spec the same way).
                if (iListNum != -1)
                {
                    var _Tmp2 = item.SPEC[iListNum];
                    _Tmp2.bTestEn = false;
                    item.SPEC[iListNum] = _Tmp2;
                }

                _Tmp1 = CommonExt.INI_Name_GPIOTest.GPIO_Pin_Status.ToString();
                iniTool.IniWriteValue(strTestItemName, _Tmp1, "OFF");
                iListNum = item.SPEC.FindIndex(x => x.Name.Equals(_Tmp1));
                if (iListNum != -1)
                {
                    var _Tmp2 = item.SPEC[iListNum];
                    _Tmp2.bTestEn = false;
                    item.SPEC[iListNum] = _Tmp2;
                }
            }
            // With the BootData protocol, SensorID_CheckValue is reset to "0x00" in the INI file
            // only; the SPEC entry read below is left as it was.
            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == CommonExt.enPROTOCOL.BootData)
            {
                _Tmp1 = CommonExt.INI_Name_GPIOTest.SensorID_CheckValue.ToString();
                iniTool.IniWriteValue(strTestItemName, _Tmp1, "0x00");
            }

            // The test is enabled if any spec other than SensorID_CheckValue has bTestEn set, or
            // if the first cell of SensorID_CheckValue is not "0x00".
            bool bEnable = false;
            foreach (var _Spec in item.SPEC)
            {
                if (_Spec.Name != CommonExt.INI_Name_GPIOTest.SensorID_CheckValue.ToString())
                {
                    bEnable |= _Spec.bTestEn;
                }
                else
                {
                    bEnable |= (_Spec.dtValue.Rows[0][0].ToString() != "0x00"); // not 0x00 -> Enable
                }
            }
            item.bEnable = bEnable; // must update bEnable
            iniTool.IniWriteValue(strTestItemName, "Enable", $"{bEnable}");
            // Storing item back makes ArrTestResult hold the new SPEC flags and bEnable.
            UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.ArrTestResult[CommonExt.TestItemNameDefine.enGpio_Test] = item;
        }

        //-----------------------------------------------
        // Generate Uniformity MaxNg default data
        private void GenerateAllNodeData(string ProfilePath)
        {
            // At the OneAdjust station, the uniformity test section and every
            // Uniformity_SectorName section are cleared and nothing else is written. Otherwise the
            // MaxNg sector is rebuilt with default limits.
            int iMaxNg = 0;
            var iniTool = new INI_Tool(ProfilePath);
            string _TestName = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.Judgement.ReturnTestName(CommonExt.TestItemNameDefine.enUniformityTest);
            var Sectors = ThirdPartyTools.EnumTool.EnumToList<CommonExt.Uniformity_SectorName>();
            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation == CommonExt.SensorTestStation.OneAdjust)
            {                
                iniTool.ClearSector(_TestName);
                foreach (CommonExt.Uniformity_SectorName item in Sectors)
                {
                    iniTool.ClearSector(item.ToString());
                }
                return;
            }
            //======================= All
            int iChannelX = m_Channel_List[2];
            int iChannelY = 1;
            int iMaxValue = 4500;
            int iMinValue = 500;
            if (iChannelX != 0 && iChannelY != 0)
            {
                StringBuilder sbContents = new StringBuilder();
                for (int Chy = 0; Chy < iChannelY; Chy++)
                {
                    for (int Chx = 0; Chx < iChannelX; Chx++)
                    {
                        sbContents.AppendFormat("{0},{1},{2},{3};", iMaxNg, iMaxValue, iMinValue, 1);
                    }
                    sbContents.AppendLine("");
                }

                iniTool.IniWriteAllSector(CommonExt.Uniformity_SectorName.MaxNg.ToString(), sbContents);
            }
        }
                
        //-------------------------------------------
        // Generate Painting Settings
        private void GenerateLineSetting(string ProfilePath)
        {
            // At the OneAdjust station, the painting test section and every pattern section are
            // cleared. Otherwise LineSetting is rebuilt for the slash and vertical line patterns,
            // finger and pen, from the panel information and the old setting.
            ThirdPartyTools.INI_Tool iniTool = new ThirdPartyTools.INI_Tool(ProfilePath);
            string PaintingTestName = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.Judgement.ReturnTestName(CommonExt.TestItemNameDefine.enPaintingTest);
            var Sectors = ThirdPartyTools.EnumTool.EnumToList<CommonExt.enPaintTestPattern>();
            if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.NowStation == CommonExt.SensorTestStation.OneAdjust)
            {
                iniTool.ClearSector(PaintingTestName);
                foreach (CommonExt.enPaintTestPattern item in Sectors)
                {
                    iniTool.ClearSector(item.ToString());
                }
                return;
            }
            Dictionary<CommonExt.enPanel_Info, double> Panel_Info = new Dictionary<CommonExt.enPanel_Info, double>();
            CommonExt.enPanel_Info[] tmp = { CommonExt.enPanel_Info.X_resolution, CommonExt.enPanel_Info.Y_resolution, CommonExt.enPanel_Info.SenWidth, CommonExt.enPanel_Info.SenPitch };
            //"Panel_Res_X" , "Panel_Res_Y" , "SenWidth", "SenPitch"
            foreach (var item in tmp)
                Panel_Info.Add(item, Double.Parse(UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("Panel_Info", item.ToString())));

            foreach (var patterns in Sectors)
            {
                // With the BootData protocol, patterns whose description contains "Pen" are
                // skipped.
                if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == CommonExt.enPROTOCOL.BootData 
                    && ThirdPartyTools.EnumExtensions.Desc(patterns).Contains("Pen")) // TDDI MP does not support pen, skip it
                    continue;
                // The stroke width is in millimetres and is passed to SetPatternDefault.
                double iHorStockWidth = 10; //mm
                // Only the four listed patterns get a new LineSetting; all others keep theirs
                // unchanged.
                switch (patterns)
                {
                    case CommonExt.enPaintTestPattern.Slash:
                    case CommonExt.enPaintTestPattern.VerLine:
                    case CommonExt.enPaintTestPattern.Pen_Slash:
                    case CommonExt.enPaintTestPattern.Pen_VerLine:

                        iHorStockWidth = 10; //(can't use "CommonExt.enPaintTestPattern.Slash.ToString()" decode to float)

                        //------------------
                        // Get Old setting "0, (10), 15, 15, Translate"
                        string strTmp02 = iniTool.IniReadValue(patterns.ToString(), "LineSetting", "");
                        // A pattern the profile has no line setting for gets none. The last
                        // comma field of each ';'-separated line of an old setting is read.
                        if (strTmp02 == "")
                            break;
                        // For example, "a,b,c;d,e,f" yields ["c","f"]. A trailing ';' adds an
                        // empty line whose last field is empty.
                        var arrayTmp02 = strTmp02.Split(';');
                        string[] paramTmp02 = new string[arrayTmp02.Count()];
                        for (int line = 0; line < arrayTmp02.Count(); line++)
                            paramTmp02[line] = arrayTmp02[line].Split(',').Last();

                        //------------------
                        // Set default value                        
                        string strTmpLine = SetPatternDefault(patterns, iHorStockWidth, Panel_Info, paramTmp02);                         
                        // The INI file is written only when the in-memory spec accepts the new
                        // line setting, so a rejected value leaves the file unchanged.
                        if (ChangePaintingTestSpecValue(patterns.ToString(), "LineSetting", strTmpLine) == true)
                        {
                            iniTool.IniWriteValue(patterns.ToString(), "LineSetting", strTmpLine);
                        }
                        break;
                }
            }
        }
        #endregion
    }
}
