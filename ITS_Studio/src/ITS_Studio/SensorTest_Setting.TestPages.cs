/*
 * Loads the sensor-test settings pages from each test item's SPEC list and writes test enables
 * back to an INI. WriteTestEnable finds an item's node under the "Test Flow" branch of the main
 * settings tree. It applies gates based on the selected device's station and protocol version,
 * then writes the node's checked state as Enable, along with drawing settings for the painting
 * item. Each Page_* method takes one TestStatus and copies its SPEC entries into one page: FW
 * upgrade and GPIO values go into text boxes, check boxes and combo boxes, open and P2P limits go
 * into grids bound to new DataTables, and the uniformity page hosts a child settings form. Every
 * method reads the device at m_iSelectedDev in UI_GBV.mDev, so that index must be set before any
 * of them runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using CommonExt;
using TalvaVan;
using System.IO.Ports;
using ThirdPartyTools;
using LogAnalysisTool_Lib;
using Sunny.UI;

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        #region ->Write Test INI
        /// <summary>
        /// Returns true only when the item's tree node exists and passes its gates, and in that
        /// case Enable has been written. A false return means no Enable was written. NowTestitem is
        /// passed by ref so the caller sees the bEnable assigned near the end.
        /// </summary>
        bool WriteTestEnable(string strSection, object Item, ref MultiSenTest_VAR.TestStatus NowTestitem, ThirdPartyTools.INI_Tool DEFAULT_INI)
        {
            string strNodeKey = "Test Flow";

            // The position of "Test Flow" in strMainNode is used as the top-level node index of
            // treeView_MainSettings, so the array and the tree must list their nodes in the same
            // order.
            int index = Array.FindIndex(strMainNode, (s) => { return s.Equals(strNodeKey); });
            #region -> Node Exist Check
            // Only direct children whose text exactly equals strSection match. If there are
            // duplicates, the first one's check state is the one written.
            TreeNode[] TestNode = treeView_MainSettings.Nodes[index].Nodes.Cast<TreeNode>()
                  .Where(r => r.Text == strSection).ToArray();
            if (TestNode.Length == 0)
            {
                return false;
            }
            #endregion

            // Item is unboxed to TestItemNameDefine. Items with no case in the switch go straight
            // to the Enable write.
            TestItemNameDefine TestName = (TestItemNameDefine)Item;

            switch (TestName)
            {
                case TestItemNameDefine.enOpenTest:
                case TestItemNameDefine.enShortTest:
                    // At the ArrayTest station, open and short tests are dropped: their whole INI
                    // section is cleared and no Enable is written.
                    if (UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Flow.LocalVariable.VarSenTest_Multi.NowStation == SensorTestStation.ArrayTest)
                    {
                        DEFAULT_INI.ClearSector(strSection);
                        return false;
                    }
                    break;
                case TestItemNameDefine.Raw_Data_Check:
                    if (UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Flow.LocalVariable.VarSenTest_Multi.NowStation == SensorTestStation.ArrayTest)
                    {
                        DEFAULT_INI.ClearSector(strSection);
                        return false;
                    }
                    // Raw_Data_Check also needs protocol AP_603 or later and a visible item.
                    // Unlike the station check, these two returns leave the existing INI section
                    // untouched.
                    if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.Protocol_VerNum < Ver.AP_603)
                    {
                        return false;
                    }
                    if (NowTestitem.bTestitemVisible == false)
                    {
                        return false;
                    }
                    break;
                case TestItemNameDefine.enPaintingTest:
                    if (UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Flow.LocalVariable.VarSenTest_Multi.NowStation == SensorTestStation.ArrayTest)
                    {
                        DEFAULT_INI.ClearSector(strSection);
                        return false;
                    }
                    List<MultiSenTest_VAR._SPEC_> PaintTest_Parent = new List<MultiSenTest_VAR._SPEC_>(NowTestitem.SPEC);
                    // Each enPaintTestPattern name is matched against SPEC names by substring, and
                    // Find takes the first SPEC whose name contains it. Entries with no drawing
                    // settings are skipped.
                    string[] MI_Name = Enum.GetNames(typeof(enPaintTestPattern));
                    for (int i = 0; i < MI_Name.Length; i++)
                    {
                        string PaintItem = MI_Name[i];
                        MultiSenTest_VAR._SPEC_ Page_FWUpgradeItem = PaintTest_Parent.Find(x => x.Name.Contains(PaintItem));
                        if (Page_FWUpgradeItem.lsDrawingSpec == null)
                        {
                            continue;
                        }
                        foreach (MultiSenTest_VAR.LineTestSetting specItem in Page_FWUpgradeItem.lsDrawingSpec)
                        {
                            // Each drawing setting is written under a section named after its SPEC
                            // entry; its strDefaultValue holds the value edited on the page.
                            DEFAULT_INI.IniWriteValue(Page_FWUpgradeItem.Name, specItem.Name, specItem.strDefaultValue);
                        }
                    }
                    break;
            }

            // This runs for every item that got past the checks above, including the painting
            // item after its drawing settings are written.
            NowTestitem.bEnable = TestNode[0].Checked;
            // The value is bool.ToString(), so the INI holds "True" or "False".
            DEFAULT_INI.IniWriteValue(strSection, "Enable", NowTestitem.bEnable.ToString());

            return true;
        }
        #endregion

        #region ->FW Upgrade
        void Page_FWUpgrade(MultiSenTest_VAR.TestStatus Page_FWUpgradeItem)
        {
            // The item name is shown with a bullet prefix; the same pattern labels the GPIO and
            // raw-data pages.
            lbUpgradePageName.Text = "● " +Page_FWUpgradeItem.strTestItemName;

            var PageSPEC = Page_FWUpgradeItem.SPEC;

            #region -> Detail
            // Path, Force_Upgrade and FW_CheckOnly each get their own control, and every lookup
            // here expects its SPEC to be present in the list.
            int iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_FW_Verify.Path.ToString());
            // The path is the first cell of the Path entry's dtValue table.
            FWupgradePath.Text = PageSPEC[iSPEC_Index].dtValue.Rows[0][0].ToString();

            iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_FW_Verify.Force_Upgrade.ToString());
            chk_Force_Upgrade.Checked = PageSPEC[iSPEC_Index].bTestEn;

            iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_FW_Verify.FW_CheckOnly.ToString());
            chk_FW_CheckOnly.Checked = PageSPEC[iSPEC_Index].bTestEn;

            string AP_ICType = UI_GBV.mDev[m_iSelectedDev].m_GBV._SensorTestTool_.GetMainSetValue("IC_Verify", "IC_Type");
            // The IC type read from the main settings is shown after conversion by
            // ILIxxxx_To_ILIxxxxS, not as stored.
            lbNowIC.Text = UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Flow.ILIxxxx_To_ILIxxxxS(AP_ICType);

            //dgv_Upgrade Setting
            DataTable dtFWUpgrade = new DataTable();
            // The grid lists the remaining SPEC entries as Name/Value strings. Name is read-only,
            // so only Value can be edited in the grid.
            dtFWUpgrade.Columns.Add("Name", typeof(string));
            dtFWUpgrade.Columns["Name"].ReadOnly = true;
            dtFWUpgrade.Columns.Add("Value", typeof(string));

            for (int i = 0; i < PageSPEC.Count; i++)
            {
                // NewLine entries, hidden entries and Path (already shown in FWupgradePath) get no
                // row.
                if (PageSPEC[i].ShowType == enSPECShowType.NewLine)
                {
                    continue;
                }
                if (PageSPEC[i].Name ==INI_Name_FW_Verify.Path.ToString())
                {
                    continue;
                }
                if (PageSPEC[i].Visible == enSPECVisible.False)
                {
                    continue;
                }
                DataRow dr = dtFWUpgrade.NewRow();
                dr["Name"] = PageSPEC[i].Name;
                // An entry with no dtValue still gets a row, with its Value left as DBNull.
                if (PageSPEC[i].dtValue != null)
                {
                    dr["Value"] = PageSPEC[i].dtValue.Rows[0][0].ToString();
                }
                dtFWUpgrade.Rows.Add(dr);
            }
            #endregion
            // Binding a new table replaces whatever the grid showed for the previous item.
            this.dgv_Upgrade.DataSource = dtFWUpgrade;
        }
        #endregion

        #region ->Gpio Test
        void Page_GpioTest(MultiSenTest_VAR.TestStatus Page_GpioTestItem)
        {
            label15.Text = "● " + Page_GpioTestItem.strTestItemName;

            var PageSPEC = Page_GpioTestItem.SPEC;
            int iSPEC_Index = -1;

            groupBox_PinID.Enabled = UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.SPI_V2 ? false : true;

            // The bridge group can be used only when isI2C reports an I2C interface for the
            // device's TestInterface.
            bool isI2C = UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.m_Flow.isI2C(UI_GBV.mDev[m_iSelectedDev].m_GBV.Globe_Multi.TestInterface);

            GroupBox_Bridge.Enabled = isI2C;

            #region -> Detail
            iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_GPIOTest.UART_Test.ToString());
            // A GPIO set-up without these pin specs (this version's makes none of UART_Test,
            // SensorID_* and the I2C pins) leaves them unshown, as ID_PIN is below.
            bool bPinSpecs = iSPEC_Index != -1;
            if (bPinSpecs)
                chk_UART_Test.Checked = PageSPEC[iSPEC_Index].bTestEn;

            // Every pin combo box is emptied first because AddRange appends, so reopening the page
            // would otherwise repeat the choices. When bPinSpecs is false they stay empty.
            CB_I2C_Touch_EN.Items.Clear();
            CB_I2C_GPIO_0.Items.Clear();
            CB_I2C_GPIO_1.Items.Clear();
            CB_I2C_Touch_EN_BridgePin.Items.Clear();
            CB_I2C_GPIO_0_BridgePin.Items.Clear();
            CB_I2C_GPIO_1_BridgePin.Items.Clear();
            CB_I2C_INT.Items.Clear();
            CB_I2C_INT_BridgePin.Items.Clear();
            CB_I2C_Reset.Items.Clear();
            CB_I2C_Reset_BridgePin.Items.Clear();

            // Before AP_607, the pin choices are shown but the Touch_EN, GPIO_0 and GPIO_1 combos
            // and their bridge pins are locked. The INT and Reset combos keep whatever Enabled
            // state they already had, in both branches.
            if (bPinSpecs && UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.Protocol_VerNum < Ver.AP_607)
            {
                // Sensor ID controls need AP_604 or later. On older protocols they are unchecked
                // and disabled.
                if (UI_GBV.mDev[m_iSelectedDev].LocalVariable.Var_Multi.Protocol_VerNum >= Ver.AP_604)
                {
                    iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_GPIOTest.SensorID_Test.ToString());
                    chk_SensorID_Test.Checked = PageSPEC[iSPEC_Index].bTestEn;
                    chk_SensorID_Test.Enabled = true;

                    iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_GPIOTest.SensorID_BitMask.ToString());
                    txt_BitMask.Text = PageSPEC[iSPEC_Index].dtValue.Rows[0][0].ToString();
                    txt_BitMask.Enabled = true;

                    iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_GPIOTest.SensorID_Test.ToString());
                    txt_SensorID.Text = PageSPEC[iSPEC_Index].dtValue.Rows[0][0].ToString();
                    txt_SensorID.Enabled = true;
                }
                else
                {
                    chk_SensorID_Test.Enabled = false;
                    chk_SensorID_Test.Checked = false;
                    txt_BitMask.Enabled = false;
                    txt_SensorID.Enabled = false;
                }

                // The bridge group is made visible whenever pin SPECs exist. Whether it can be
                // edited still depends on the isI2C check above.
                GroupBox_Bridge.Visible = true;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_GPIOTest.I2C_Touch_EN.ToString());
                // Each combo gets its SPEC's lsComBox entries as choices and ComboBoxSelect as the
                // current choice. Each name looked up in this block must exist in PageSPEC.
                CB_I2C_Touch_EN.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_Touch_EN.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;
                CB_I2C_Touch_EN.Enabled = false;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_GPIOTest.I2C_GPIO_0.ToString());
                CB_I2C_GPIO_0.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_GPIO_0.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;
                CB_I2C_GPIO_0.Enabled = false;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_GPIOTest.I2C_GPIO_1.ToString());
                CB_I2C_GPIO_1.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_GPIO_1.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;
                CB_I2C_GPIO_1.Enabled = false;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_GPIOTest.I2C_INT.ToString());
                CB_I2C_INT.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_INT.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name == INI_Name_GPIOTest.I2C_Reset.ToString());
                CB_I2C_Reset.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_Reset.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_GPIOTest.I2C_Touch_EN_BridgePin.ToString());
                CB_I2C_Touch_EN_BridgePin.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_Touch_EN_BridgePin.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;
                CB_I2C_Touch_EN_BridgePin.Enabled = false;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_GPIOTest.I2C_GPIO_0_BridgePin.ToString());
                CB_I2C_GPIO_0_BridgePin.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_GPIO_0_BridgePin.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;
                CB_I2C_GPIO_0_BridgePin.Enabled = false;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_GPIOTest.I2C_GPIO_1_BridgePin.ToString());
                CB_I2C_GPIO_1_BridgePin.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_GPIO_1_BridgePin.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;
                CB_I2C_GPIO_1_BridgePin.Enabled = false;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_GPIOTest.I2C_INT_BridgePin.ToString());
                CB_I2C_INT_BridgePin.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_INT_BridgePin.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;

                // The reset bridge pin SPEC is named Reset_BridgePin, without the I2C_ prefix the
                // other pins use.
                iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_GPIOTest.Reset_BridgePin.ToString());
                CB_I2C_Reset_BridgePin.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_Reset_BridgePin.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;
            }
            else if (bPinSpecs)
            {
                // From AP_607 on, the sensor ID values and all pin combos are loaded the same way,
                // but the pin combos are left enabled for editing.
                iSPEC_Index = PageSPEC.FindIndex(x => x.Name==INI_Name_GPIOTest.SensorID_Test.ToString());
                chk_SensorID_Test.Checked = PageSPEC[iSPEC_Index].bTestEn;
                chk_SensorID_Test.Enabled = true;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name==INI_Name_GPIOTest.SensorID_BitMask.ToString());
                txt_BitMask.Text = PageSPEC[iSPEC_Index].dtValue.Rows[0][0].ToString();
                txt_BitMask.Enabled = true;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name==INI_Name_GPIOTest.SensorID_Test.ToString());
                txt_SensorID.Text = PageSPEC[iSPEC_Index].dtValue.Rows[0][0].ToString();
                txt_SensorID.Enabled = true;

                GroupBox_Bridge.Visible = true;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name==INI_Name_GPIOTest.I2C_Touch_EN.ToString());
                CB_I2C_Touch_EN.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_Touch_EN.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;
                CB_I2C_Touch_EN.Enabled = true;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name==INI_Name_GPIOTest.I2C_GPIO_0.ToString());
                CB_I2C_GPIO_0.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_GPIO_0.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;
                CB_I2C_GPIO_0.Enabled = true;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name==INI_Name_GPIOTest.I2C_GPIO_1.ToString());
                CB_I2C_GPIO_1.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_GPIO_1.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;
                CB_I2C_GPIO_1.Enabled = true;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name==INI_Name_GPIOTest.I2C_INT.ToString());
                CB_I2C_INT.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_INT.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name==INI_Name_GPIOTest.I2C_Reset.ToString());
                CB_I2C_Reset.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_Reset.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name==INI_Name_GPIOTest.I2C_Touch_EN_BridgePin.ToString());
                CB_I2C_Touch_EN_BridgePin.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_Touch_EN_BridgePin.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;
                CB_I2C_Touch_EN_BridgePin.Enabled = true;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name==INI_Name_GPIOTest.I2C_GPIO_0_BridgePin.ToString());
                CB_I2C_GPIO_0_BridgePin.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_GPIO_0_BridgePin.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;
                CB_I2C_GPIO_0_BridgePin.Enabled = true;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name==INI_Name_GPIOTest.I2C_GPIO_1_BridgePin.ToString());
                CB_I2C_GPIO_1_BridgePin.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_GPIO_1_BridgePin.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;
                CB_I2C_GPIO_1_BridgePin.Enabled = true;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name==INI_Name_GPIOTest.I2C_INT_BridgePin.ToString());
                CB_I2C_INT_BridgePin.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_INT_BridgePin.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;

                iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_GPIOTest.Reset_BridgePin.ToString());
                CB_I2C_Reset_BridgePin.Items.AddRange(PageSPEC[iSPEC_Index].lsComBox);
                CB_I2C_Reset_BridgePin.SelectedItem = PageSPEC[iSPEC_Index].ComboBoxSelect;
            }

            iSPEC_Index = PageSPEC.FindIndex(x => x.Name ==INI_Name_GPIOTest.ID_Pin_Test.ToString());
            // The Pin ID group ends up enabled only when an ID_Pin_Test SPEC exists.
            groupBox_PinID.Enabled = iSPEC_Index == -1 ? false : true;
            if (iSPEC_Index != -1)
            {
                string ErrList = "";
                // The ID_Pin_Test value is a hex string converted to an int, one bit per pin check
                // box.
                int hex = MyTool.HexStringToInt(PageSPEC[iSPEC_Index].dtValue.Rows[0][0].ToString(), HEX_TYPE.strHEX, out ErrList);
                // Checkboxes is a lazy LINQ query over the group's UICheckBox controls, so Count()
                // and FirstOrDefault run it again on each pass.
                IEnumerable<UICheckBox> Checkboxes = this.groupBox_PinID.Controls.OfType<UICheckBox>().Where(c => c.Name.Contains("chk_ID_Pin"));
                UICheckBox tmp;
                int iShift = 0;
                // Bit iShift drives the box named chk_ID_Pin_ plus iShift as two digits, so the
                // boxes must be numbered from 00 upward with no gaps. For example, if
                // GetIntegerSomeBit reads bit iShift, a value of 5 (binary 101) with three boxes
                // checks _00 and _02 and clears _01.
                while (iShift < Checkboxes.Count())
                {
                    tmp = Checkboxes.FirstOrDefault(q => q.Name == "chk_ID_Pin_" + iShift.ToString("00"));
                    tmp.Checked = MyTool.GetIntegerSomeBit(hex, iShift) == 1 ? true : false;
                    iShift++;
                }
            }
            #endregion

        }
        #endregion

        #region ->Raw Data Uniformity
        void Page_MicroOpenTest(MultiSenTest_VAR.TestStatus Page_MicroOpen)
        {
            // Any previously hosted settings form is removed before a new one is built for the
            // device's current profile path.
            panel_MicroOpen.Controls.Clear();
            fmRawDataSetting = new SensorTest_RawDataSetting(UI_GBV.mDev[m_iSelectedDev].LocalVariable.VarSenTest_Multi.strProfileAbsolutePath, m_iSelectedDev, m_LATool);
            // TopLevel must be false before the form can be added to a panel's Controls; TopMost
            // is cleared along with it.
            fmRawDataSetting.TopLevel = false;
            fmRawDataSetting.TopMost = false;
            Size FormSize = fmRawDataSetting.GetFormActualSize();
            // Fill is used only when the form's actual size fits inside the panel in both
            // directions. Otherwise it keeps its own size: a 900-pixel-wide form in an
            // 800-pixel-wide panel is neither stretched nor shrunk.
            if (FormSize.Width < panel_MicroOpen.Width && FormSize.Height < panel_MicroOpen.Height)
            {
                fmRawDataSetting.Dock = DockStyle.Fill;//铺满整个界面大小
            }
            else
            {
                fmRawDataSetting.Dock = DockStyle.None;
            }

            // The keyword is set before the form is added and shown, selecting the MicroOpen
            // uniformity item.
            fmRawDataSetting.FormLoad_KeyWord = SensorTest_RawDataSetting.Uniformity_Item.MicroOpen;
            panel_MicroOpen.Controls.Add(fmRawDataSetting);
            fmRawDataSetting.Parent = panel_MicroOpen;
            fmRawDataSetting.Show();
        }
        #endregion

        #region ->Open Test
        private void Page_OpenTest(MultiSenTest_VAR.TestStatus Page_OpenTestItem)
        {
            lbRawDataPageName.Text = "● " + Page_OpenTestItem.strTestItemName;

            // Value is a double column, so each non-Remark SPEC's first cell must parse as a
            // number. Remark rows are added with an empty Value.
            DataTable dtUpgrade = new DataTable();
            dtUpgrade.Columns.Add("Name", typeof(string));
            dtUpgrade.Columns.Add("Value", typeof(double));
            dtUpgrade.Columns["Name"].ReadOnly = true;

            for (int i = 0; i < Page_OpenTestItem.SPEC.Count(); i++)
            {
                if (Page_OpenTestItem.SPEC[i].Visible == enSPECVisible.False)
                {
                    continue;
                }
                DataRow dr = dtUpgrade.NewRow();
                dr["Name"] = Page_OpenTestItem.SPEC[i].Name;

                if (Page_OpenTestItem.SPEC[i].Format != enSPECFormat.Remark)
                {
                    dr["Value"] = Convert.ToDouble( Page_OpenTestItem.SPEC[i].dtValue.Rows[0][0].ToString());
                }
                dtUpgrade.Rows.Add(dr);
            }

            this.dgvRawDataSPEC.DataSource = dtUpgrade;
            // Sorting is turned off on every column so the rows stay in SPEC order.
            foreach (DataGridViewColumn column in dgvRawDataSPEC.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Uses the same name label as the open-test page but fills its own grid, converting each
        /// value by its SPEC format.
        /// </summary>
        private void Page_P2PTest(MultiSenTest_VAR.TestStatus Page_P2PTestItem)
        {
            lbRawDataPageName.Text = "● " + Page_P2PTestItem.strTestItemName;

            DataTable dtUpgrade = new DataTable();
            dtUpgrade.Columns.Add("Name", typeof(string));
            dtUpgrade.Columns.Add("Value", typeof(double));
            dtUpgrade.Columns["Name"].ReadOnly = true;

            DataRow dr;
            foreach (MultiSenTest_VAR._SPEC_ specItem in Page_P2PTestItem.SPEC)
            {
                if (specItem.Visible == enSPECVisible.False)
                {
                    continue;
                }
                dr = dtUpgrade.NewRow();
                dr["Name"] = specItem.Name;
                switch (specItem.Format)
                {
                    case enSPECFormat.Int_DEC:
                        dr["Value"] = Convert.ToDouble(specItem.dtValue.Rows[0][0].ToString());
                        break;
                    case enSPECFormat._Hex:
                        // Hex values are parsed in base 16 and shown as decimal, so "1F" becomes
                        // 31. Convert.ToInt32 with base 16 also accepts a 0x prefix.
                        dr["Value"] = Convert.ToInt32(specItem.dtValue.Rows[0][0].ToString(), 16);
                        break;
                    case enSPECFormat._String:
                        dr["Value"] = specItem.dtValue.Rows[0][0].ToString();
                        break;
                    // Remark rows, and rows of any format without a case here, are added with an
                    // empty Value.
                    case enSPECFormat.Remark:
                        break;
                }
                dtUpgrade.Rows.Add(dr);
            }

            this.dgv_P2PTest_SPEC.DataSource = dtUpgrade;
            foreach (DataGridViewColumn column in dgv_P2PTest_SPEC.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }
        #endregion
    }
}
