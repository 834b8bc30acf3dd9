/*
 * Handles events on the sensor-test settings form by pushing check-box and combo-box changes into
 * the selected device's test SPEC list and main settings. It also writes hex-file and device block
 * checksums into a rich text box and reports whether they differ. Both check-box handlers first
 * map the selected tab to a test item. They then take that item's SPEC list from the device at
 * m_iSelectedDev in UI_GBV.mDev and either toggle one entry's bTestEn or rebuild a packed pin mask
 * from a group of boxes. The firmware case also clears stored upgrade data and keeps two options
 * mutually exclusive, while the grid handlers recolour the raw-data grid on paint and end edits on
 * mouse leave.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CommonExt;
using TalvaVan;
using ThirdPartyTools;

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        /// <summary>
        /// Handler for Sunny.UI check boxes that repeats the GPIO and power-test cases of
        /// chkbox_CheckedChanged for that control type. The switch has no firmware case, so on any
        /// other tab, including the upgrade tab, it changes nothing.
        /// </summary>
        private void UIchkbox_CheckedChanged(object sender, EventArgs e)
        {
            var list = EnumTool.GetDescriptions<TestItemNameDefine>();

            // Takes the first description that contains the selected tab's Name, so every tab name
            // must be a substring of its item's description; when several descriptions contain it,
            // the earliest one wins.
            var idx = list.FindIndex(val => val.Contains(tbSPEC_Settings.SelectedTab.Name));

            // The list position is parsed back as the enum's numeric value, so the description
            // order must follow the enum values. If no description matches, idx is -1, Enum.Parse
            // accepts "-1" for an int-based enum, and the switch below matches no case.
            var enumKeyWord = (TestItemNameDefine)Enum.Parse(typeof(TestItemNameDefine), idx.ToString());

            var currentCheckBox = sender as Sunny.UI.UICheckBox;
            // All updates below go through this SPEC list, by index or by Find, on the device
            // entry for the selected test item.
            var dtLoc = ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).m_GBV._SensorTestTool_.ArrTestResult[enumKeyWord].SPEC;

            //check-box key name
            string strKeyWord = "";

            switch (enumKeyWord)
            {
                case TestItemNameDefine.enGpio_Test:
                    // Strips the cb_ or chk_ prefix so the control name can be matched against
                    // SPEC entry names, e.g. "chk_ABC" becomes "ABC".
                    strKeyWord = currentCheckBox.Name.Replace("cb_", "").Replace("chk_", "");

                    int idxGPIO = dtLoc.FindIndex(x => x.Name == strKeyWord);

                    // Names that are members of the GPIO enum toggle their own entry; any other
                    // box on this tab is treated as one bit of the ID-pin mask built below.
                    // idxGPIO is only used inside this branch, so a -1 from a non-member name does
                    // no harm.
                    if (Enum.IsDefined(typeof(INI_Name_GPIOTest), strKeyWord))
                    {
                        // Read-modify-write at the found index: the entry is taken out, its
                        // bTestEn is set from the box, and it is stored back at the same position.
                        var locData = dtLoc[idxGPIO];
                        locData.bTestEn = currentCheckBox.Checked;
                        dtLoc[idxGPIO] = locData;
                        break;
                    }

                    // Target entry for the packed mask, whose first value cell receives the hex
                    // text at the end of this case.
                    var locID_Pin = dtLoc.Find(x => x.Name == INI_Name_GPIOTest.ID_Pin_Test.ToString());

                    //Group control parameter
                    UInt32 u32;
                    u32 = 0;

                    // Collects the ID-pin boxes of groupBox_PinID, and the number found sets how
                    // many bit positions the loop scans.
                    var chkList = groupBox_PinID.Controls.OfType<Sunny.UI.UICheckBox>().Where(c => c.Name.Contains("chk_ID_Pin"));

                    for (int bit_Shift = 0; bit_Shift < chkList.Count(); bit_Shift++)
                    {

                        // Finds the box for each bit by the digit at the end of its name instead
                        // of relying on the order of the group's Controls collection. The helper's
                        // result for that bit position and the box state is OR-ed into u32.
                        var currentChkBox = chkList.FirstOrDefault(c => c.Name.Contains("chk_ID_Pin") && c.Name.EndsWith(string.Format("{0}", bit_Shift)));
                        //bit_IDPin
                        u32 |= (UInt32)MyTool.SetIntegerSomeBit(u32, bit_Shift, currentChkBox.Checked);
                    }

                    // Writes the mask as hex text into the first cell of the entry's value table.
                    // X2 only sets a minimum width, so 5 becomes "0x05" and 0x1A3 stays "0x1A3".
                    locID_Pin.dtValue.Rows[0][0] = string.Format("0x{0:X2}", u32);
                    break;
                case TestItemNameDefine.enPowerTest:
                    strKeyWord = currentCheckBox.Name.Replace("cb_", "").Replace("chk_", "");

                    int idxPower = dtLoc.FindIndex(x => x.Name == strKeyWord);

                    // Same split as the GPIO case: power-test enum members toggle their own entry,
                    // and every other box is a bit of the LVDFlag mask.
                    if (Enum.IsDefined(typeof(INI_Name_PowerTest), strKeyWord))
                    {
                        var locData = dtLoc[idxPower];
                        locData.bTestEn = currentCheckBox.Checked;
                        dtLoc[idxPower] = locData;
                        break;
                    }

                    var locLVDFlag = dtLoc.Find(x => x.Name == INI_Name_PowerTest.LVDFlag.ToString());

                    //Group control parameter
                    u32 = 0;

                    // LVDFlag boxes of groupBox_LVDFlag; their count sets how many bits are
                    // scanned.
                    var chkListPowerTest = groupBox_LVDFlag.Controls.OfType<Sunny.UI.UICheckBox>().Where(c => c.Name.Contains("chk_LVDFlag_Pin"));

                    for (int bit_Shift = 0; bit_Shift < chkListPowerTest.Count(); bit_Shift++)
                    {

                        var currentChkBox = chkListPowerTest.FirstOrDefault(c => c.Name.Contains("chk_LVDFlag_Pin") && c.Name.EndsWith(string.Format("{0}", bit_Shift)));
                        //bit_IDPin
                        u32 |= (UInt32)MyTool.SetIntegerSomeBit(u32, bit_Shift, currentChkBox.Checked);
                    }

                    // Stored in the same "0x" plus at least two hex digits form as the ID-pin
                    // mask.
                    locLVDFlag.dtValue.Rows[0][0] = string.Format("0x{0:X2}", u32);

                    break;
            }
        }

        /// <summary>
        /// Handles standard WinForms check boxes with the same GPIO and power-test logic as
        /// UIchkbox_CheckedChanged. It adds the firmware tab, where each box toggles its own SPEC
        /// entry and some boxes trigger extra work.
        /// </summary>
        private void chkbox_CheckedChanged(object sender, EventArgs e)
        {
            //如果測試項目的名稱有雷同時，可以使用此方式過濾。
            var list = EnumTool.GetDescriptions<TestItemNameDefine>();

            var idx = list.FindIndex(val => val.Contains(tbSPEC_Settings.SelectedTab.Name));

            var enumKeyWord = (TestItemNameDefine)Enum.Parse(typeof(TestItemNameDefine), idx.ToString());

            var currentCheckBox = sender as CheckBox;
            var dtLoc = ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).m_GBV._SensorTestTool_.ArrTestResult[enumKeyWord].SPEC;

            //check-box key name
            string strKeyWord = "";

            switch (enumKeyWord)
            {
                case TestItemNameDefine.enGpio_Test:
                    strKeyWord = currentCheckBox.Name.Replace("cb_", "").Replace("chk_", "");

                    int idxGPIO= dtLoc.FindIndex(x => x.Name == strKeyWord);
                    // Same membership test as in the Sunny.UI handler; only non-members reach the
                    // ID-pin mask code.
                    if (Enum.IsDefined(typeof(INI_Name_GPIOTest), strKeyWord) )
                    {
                        var locData = dtLoc[idxGPIO];
                        locData.bTestEn = currentCheckBox.Checked;
                        dtLoc[idxGPIO] = locData;
                        break;
                    }

                    var locID_Pin = dtLoc.Find(x => x.Name == INI_Name_GPIOTest.ID_Pin_Test.ToString());

                    //Group control parameter
                    UInt32 u32;
                    u32 = 0;

                    // Only WinForms CheckBox controls are gathered here, so Sunny.UI boxes in the
                    // same group are not part of this mask.
                    var chkList = groupBox_PinID.Controls.OfType<CheckBox>().Where(c => c.Name.Contains("chk_ID_Pin"));

                    for(int bit_Shift=0; bit_Shift < chkList.Count(); bit_Shift++)
                    {
                        
                        var currentChkBox = chkList.FirstOrDefault(c => c.Name.Contains("chk_ID_Pin") && c.Name.EndsWith( string.Format("{0}",bit_Shift)));
                        //bit_IDPin
                        u32 |= (uint)MyTool.SetIntegerSomeBit(u32, bit_Shift, currentChkBox.Checked );
                    }

                    // Mask text uses the same format as the Sunny.UI handler, so both handlers
                    // produce identical cell contents for the same box states.
                    locID_Pin.dtValue.Rows[0][0] = string.Format("0x{0:X2}", u32);
                    break;
                case TestItemNameDefine.enPowerTest:
                    
                    strKeyWord = currentCheckBox.Name.Replace("cb_", "").Replace("chk_", "");

                    int idxPower = dtLoc.FindIndex(x => x.Name == strKeyWord);

                    if (Enum.IsDefined(typeof(INI_Name_PowerTest), strKeyWord))
                    {
                        var locData = dtLoc[idxPower];
                        locData.bTestEn = currentCheckBox.Checked;
                        dtLoc[idxPower] = locData;
                        break;
                    }

                    var locLVDFlag = dtLoc.Find(x => x.Name == INI_Name_PowerTest.LVDFlag.ToString());

                    //Group control parameter
                    u32 = 0;

                    var chkListPowerTest = groupBox_LVDFlag.Controls.OfType<CheckBox>().Where(c => c.Name.Contains("chk_LVDFlag_Pin"));

                    for (int bit_Shift = 0; bit_Shift < chkListPowerTest.Count(); bit_Shift++)
                    {

                        var currentChkBox = chkListPowerTest.FirstOrDefault(c => c.Name.Contains("chk_LVDFlag_Pin") && c.Name.EndsWith(string.Format("{0}", bit_Shift)));
                        //bit_IDPin
                        u32 |= (uint)MyTool.SetIntegerSomeBit(u32, bit_Shift, currentChkBox.Checked);
                    }

                    locLVDFlag.dtValue.Rows[0][0] = string.Format("0x{0:X2}", u32);

                    break;
                // Firmware options: there is no enum filter here, so every box on this tab needs a
                // SPEC entry named like its stripped control name, otherwise FindIndex gives -1
                // and the indexer throws.
                case TestItemNameDefine.enUpgrade:

                    //Update the setting to parameter item
                    strKeyWord = currentCheckBox.Name.Replace("cb_", "").Replace("chk_", "");

                    int idx_Firmware = dtLoc.FindIndex(x => x.Name == strKeyWord);

                    var locData_Firmware = dtLoc[idx_Firmware];
                    locData_Firmware.bTestEn = currentCheckBox.Checked;
                    dtLoc[idx_Firmware] = locData_Firmware;

                    // Checking FW_Upgrade discards any loaded firmware by clearing the path list,
                    // the code blocks and the Path SPEC value. This happens only for V3, or for V6
                    // above AP_602; unchecking it, or any other protocol, leaves them as they are.
                    if (strKeyWord == INI_Name_FW_Verify.FW_Upgrade.ToString() && currentCheckBox.Checked)
                    {

                        if(((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V6)
                        {
                            // V6 at or below AP_602 skips the clearing, so previously loaded
                            // firmware data stays in place.
                            if (((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.Protocol_VerNum > Ver.AP_602)
                            {
                                //Clear the upgraded information
                                FWupgradePath.Clear();
                                ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).m_GBV.Globe_Multi.m_Flow.LocalVariable.VarUpgrade_Multi.CodeBlock.Clear();

                                // Path entry whose first cell holds the firmware file name;
                                // emptying it makes the settings show no file.
                                var iColumns = dtLoc.Find(x => x.Name == INI_Name_FW_Verify.Path.ToString());

                                //Update Firmware file
                                iColumns.dtValue.Rows[0][0] = "";
                            }
                        }
                        else if(((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V3)
                        {
                            //Clear the upgraded information
                            FWupgradePath.Clear();
                            ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).m_GBV.Globe_Multi.m_Flow.LocalVariable.VarUpgrade_Multi.CodeBlock.Clear();

                            // Same Path entry as in the V6 branch, cleared the same way.
                            var iColumns = dtLoc.Find(x => x.Name == INI_Name_FW_Verify.Path.ToString());

                            //Update Firmware file
                            iColumns.dtValue.Rows[0][0] = "";
                        }
                    }


                    // FW_CheckOnly and Force_Upgrade exclude each other. Checking one unchecks the
                    // other box and clears the other's bTestEn, while unchecking either changes
                    // nothing else.
                    if (strKeyWord == INI_Name_FW_Verify.FW_CheckOnly.ToString() && chk_FW_CheckOnly.Checked)
                    {

                        // The handler is detached while the other box is unchecked, so that change
                        // does not re-enter this method. The SPEC entry for that box is then
                        // cleared directly below instead.
                        chk_Force_Upgrade.CheckedChanged -= new EventHandler(chkbox_CheckedChanged);
                        chk_Force_Upgrade.Checked = false;
                        chk_Force_Upgrade.CheckedChanged += new EventHandler(chkbox_CheckedChanged);

                        //Update the setting to parameter item
                        int idx_Firm = dtLoc.FindIndex(x => x.Name == INI_Name_FW_Verify.Force_Upgrade.ToString());

                        var locData = dtLoc[idx_Firm];
                        locData.bTestEn = false;
                        dtLoc[idx_Firm] = locData;

                    }

                    if (strKeyWord == INI_Name_FW_Verify.Force_Upgrade.ToString() && chk_Force_Upgrade.Checked)
                    {

                        // Mirror of the block above: the handler is detached so that unchecking
                        // FW_CheckOnly in code does not run this method again.
                        chk_FW_CheckOnly.CheckedChanged -= new EventHandler(chkbox_CheckedChanged);
                        chk_FW_CheckOnly.Checked = false;
                        chk_FW_CheckOnly.CheckedChanged += new EventHandler(chkbox_CheckedChanged);

                        //Update the setting to parameter item
                        int idx_Firm = dtLoc.FindIndex(x => x.Name == INI_Name_FW_Verify.FW_CheckOnly.ToString());

                        var locData = dtLoc[idx_Firm];
                        locData.bTestEn = false;
                        dtLoc[idx_Firm] = locData;

                    }

                    break;
            }
        }

        /// <summary>
        /// Disables and unchecks the barcode group, the report-barcode box and the GPIO group
        /// first, then re-enables only what the chosen mode needs. Text that matches no TriggerMode
        /// description leaves everything disabled and stores nothing.
        /// </summary>
        private void cmbTrigerMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strTriggerMode = ((Sunny.UI.UIComboBox)sender).Text;
            groupBox_Barcode.Enabled = false;
            cbReportBarcode.Checked = false;
            cbReportBarcode.Enabled = false;
            groupBox_GPIO.Enabled = false;

            foreach (var item in EnumTool.EnumToList<TriggerMode>())
            {
                // The mode is matched by its description text, but the value stored under
                // OP_Mode/TriggerOption is the combo's SelectedItem string.
                if (item.Desc().Equals(strTriggerMode))
                {
                    //Update trigger option
                    ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).m_GBV._SensorTestTool_.SetMainSetValue("OP_Mode", "TriggerOption", cmbTrigerMode.SelectedItem.ToString());

                    // BarCode and BarcodeReport get the same treatment: the barcode group is
                    // enabled and report-barcode is forced on and editable.
                    if (item == TriggerMode.BarCode)
                    {
                        groupBox_Barcode.Enabled = true;
                        cbReportBarcode.Checked = true;
                        cbReportBarcode.Enabled = true;
                        break;
                    }
                    else if (item == TriggerMode.BarcodeReport)
                    {
                        groupBox_Barcode.Enabled = true;
                        cbReportBarcode.Checked = true;
                        cbReportBarcode.Enabled = true;
                        break;
                    }
                    else if (item == TriggerMode.GPIO)
                    {
                        // GPIO mode enables only the GPIO group; the barcode controls stay off
                        // from the reset above.
                        groupBox_GPIO.Enabled = true;
                        break;
                    }

                    // Any other matched mode is stored with all optional groups still disabled.
                    break;
                }
            }
        }
        //Richtextbox is Local variable.
        private bool CompareICandHex_CRC(bool bIsVerifyCodeExist, bool is_fromHex, string mcu, bool isFWFixed = false)
        {
            // Writes hex-file and device block values into a rich text box and returns true when
            // any compared block differs or a block exists on one side only. It returns false when
            // all compared blocks match or when only one side is being listed. isFWFixed switches
            // both the text box and the code-block list to their FW-fixed counterparts. Matching
            // hex lines are green, mismatched or missing ones gray, and device lines black.
            RichTextBox Control_RichTextBox = isFWFixed ? richTextBox_FWFixed_Info : richTextBox_FW_Info;

            List<MultiFirmwareTool_VAR.HEX_CONTENT> codeblock = isFWFixed ? ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).m_GBV.Globe_Multi.m_Flow.LocalVariable.VarUpgrade_Multi.CodeBlock_FW_Fixed : ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).m_GBV.Globe_Multi.m_Flow.LocalVariable.VarUpgrade_Multi.CodeBlock;

            // V3 at or below 3.0.12 only gets a warning dialog; the comparison below still runs.
            if(((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V3 && ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.Protocol_VerNum <= new Version(3,0,12))
            {
                MyUIPage.ShowInfoDialog(Application.ProductName, string.Format("This protocol : ({0}) not support tuning checksum.", ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.Protocol_VerNum), Sunny.UI.UIStyle.Orange, false);
            }

            bool ret = false;
            int i = 0;
            string errMsg = "";

            // MCUs named in OldV3_MCU are compared by Block_Checksum. All others use Block_CRC16,
            // except V3 blocks after the first, which use Block_Checksum.
            if (EnumTool.IsEnumDefined<OldV3_MCU>(mcu))
            {
                if (bIsVerifyCodeExist)
                {
                    // Iterates the device's verify codes and indexes codeblock with the same j, so
                    // the hex side must have at least as many blocks as the device reports.
                    for (int j = 0; j < ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Count; j++)
                    {
                        int DevVal = MyTool.HexStringToInt(((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.DevPanelInfo.VerifyCode[j], HEX_TYPE.StringTo2Bytes, out errMsg);

                        // The colour is set before appending so that the hex line written next
                        // takes it.
                        Control_RichTextBox.SelectionColor = (codeblock[j].Block_Checksum != DevVal) ? Color.Gray : Color.Green;

                        if (codeblock[j].Block_Checksum != DevVal)
                        {
                            ret = true;
                        }

                        Control_RichTextBox.AppendText(string.Format("Hex Block_{0} Checksum : 0x{1:X4}\n", j, codeblock[j].Block_Checksum));
                        // Reset to black so the device line is never coloured by the comparison.
                        Control_RichTextBox.SelectionColor = Color.Black;
                        Control_RichTextBox.AppendText(string.Format("Device Block_{0} Checksum : 0x{1:X4}\n", j, ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.DevPanelInfo.VerifyCode[j]));

                    }
                }
                else
                {
                    //V3
                    Control_RichTextBox.SelectionColor = Color.Black;

                    // Without verify codes nothing is compared and ret stays false. is_fromHex
                    // chooses whether the hex side (only block 0's checksum here) or the device
                    // list is shown.
                    if (is_fromHex)
                    {
                        Control_RichTextBox.SelectionColor = Color.Black;
                        Control_RichTextBox.AppendText(string.Format("Hex AP Checksum : 0x{0:X4}\n", codeblock[0].Block_Checksum));
                    }
                    else
                    {

                        // Entries containing "Timeout" are printed as they are and do not advance
                        // the block counter i. For example, "12AB", "", "Timeout" prints Block_0 :
                        // 0x12AB, Block_1 : 0x0000, and then the timeout text.
                        foreach (var item in ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.DevPanelInfo.VerifyCode)
                        {
                            if (item.Contains("Timeout"))
                            {
                                Control_RichTextBox.AppendText(string.Format("{0}\n", item));
                            }
                            else
                            {
                                string s = string.IsNullOrEmpty(item) ? "0000" : item;
                                Control_RichTextBox.AppendText(string.Format("Device Block_{0} : 0x{1}\n", i++, s));
                            }

                        }
                    }
                }
            }
            else
            {
               
                // Newer MCUs: the loop covers the longer of the two lists so blocks missing on
                // either side are shown and counted as differences.
                if (bIsVerifyCodeExist)
                {
                    //Compare the checksums and firmware checksumns.
                    int count = ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Count > codeblock.Count ?
                                ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Count : codeblock.Count;

                    //UI log
                    for (int j = 0; j < count; j++)
                    {
                        // Value from the hex side for block j: V3 uses CRC16 for block 0 and
                        // Checksum after it, other protocols use CRC16, and j past the hex list
                        // leaves 0.
                        UInt32 block_Data = 0;
                        //Hex bytes to target
                        if (((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V3 && j < codeblock.Count)
                        {
                            //Support tuning checksum
                            if (j == 0)
                            {
                                //AP checksum item is 0
                                block_Data = codeblock[j].Block_CRC16;
                            }
                            else
                            {
                                //AP is not support
                                block_Data = (UInt32)codeblock[j].Block_Checksum;
                            }
                        }
                        else
                        {
                            //Check out the exists
                            if (j < codeblock.Count)
                            {
                                block_Data = codeblock[j].Block_CRC16;
                            }
                            else
                            {
                                block_Data = 0;                            
                            }
                        }

                        //Over device
                        if (codeblock.Count > ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Count)
                        {
                            // Reached only when the hex file has more blocks than the device. For
                            // j past the device list the hex CRC16 is printed in gray with a NULL
                            // device line and counted as a difference; with 3 hex blocks and 2
                            // codes, j = 2 takes this path.
                            if (j >= ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Count)
                            {
                                Control_RichTextBox.SelectionColor = Color.Gray;
                                Control_RichTextBox.AppendText(string.Format("Hex Block_{0} : 0x{1:X4}\n", j, codeblock[j].Block_CRC16));
                                ret = true;
                                Control_RichTextBox.SelectionColor = Color.Black;
                                Control_RichTextBox.AppendText(string.Format("Device Block_{0} : NULL\n", j));
                            }
                            else
                            {
                                //common item
                                //Ignore the format.

                                int DevVal = MyTool.HexStringToInt(((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.DevPanelInfo.VerifyCode[j], HEX_TYPE.StringTo2Bytes, out errMsg);

                                // Parses the same code again as DevVal; the gray or green choice
                                // is then read back below to decide ret.
                                Control_RichTextBox.SelectionColor = (block_Data != MyTool.HexStringToInt(((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.DevPanelInfo.VerifyCode[j], HEX_TYPE.StringTo2Bytes, out errMsg)) ? Color.Gray : Color.Green;
                            
                                if (Control_RichTextBox.SelectionColor == Color.Gray)
                                {
                                    ret = true;
                                }

                                Control_RichTextBox.AppendText(string.Format("Hex Block_{0} : 0x{1:X4}\n", j, block_Data));
                                Control_RichTextBox.SelectionColor = Color.Black;
                                Control_RichTextBox.AppendText(string.Format("Device Block_{0} : 0x{1:X4}\n", j, 
                                DevVal));                            
                            }
                        }
                        else
                        {
                            // Here the device list is at least as long as the hex list. The device
                            // value is always parsed and printed, and j past the hex list shows
                            // Hex NULL in gray and counts as a difference, e.g. 2 hex blocks and 4
                            // codes mark j = 2 and 3.
                            if (((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.DevPanelInfo.VerifyCode.Count >= codeblock.Count)
                            {

                                int deviceCurItem = MyTool.HexStringToInt(((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.DevPanelInfo.VerifyCode[j], HEX_TYPE.StringTo2Bytes, out errMsg);

                                if (j >= codeblock.Count)
                                {
                                    Control_RichTextBox.SelectionColor = Color.Gray;
                                    Control_RichTextBox.AppendText(string.Format("Hex Block_{0} : NULL\n", j));
                                    ret = true;
                                }
                                else
                                {
                                    //For V3protocol, except of convert error.
                                    Control_RichTextBox.SelectionColor = (block_Data != deviceCurItem) ? Color.Gray : Color.Green;

                                    // X4 pads to four hex digits, so 0x1A prints as 0x001A.
                                    Control_RichTextBox.AppendText(string.Format("Hex Block_{0} : 0x{1:X4}\n", j, block_Data));

                                    if (block_Data != deviceCurItem)
                                    {
                                        ret = true;
                                    }
                                }

                                // The device line is written in black after either outcome,
                                // including when the hex side is NULL.
                                Control_RichTextBox.SelectionColor = Color.Black;
                                Control_RichTextBox.AppendText(string.Format("Device Block_{0} : 0x{1:X4}\n", j, deviceCurItem));
                            }
                        }
                    }
                }
                else
                {
                    //V5
                    Control_RichTextBox.SelectionColor = Color.Black;

                    // Listing only, with no comparison: V3 hex shows block 0 as CRC16 and later
                    // blocks as Checksum, while other protocols show CRC16 for every block.
                    if (is_fromHex)
                    {

                        if (((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V3)
                        {
                            //Support tuning checksum
                            for (int j = 0; j < codeblock.Count; j++)
                            {
                                if (j == 0)
                                {
                                    //AP checksum item is 0
                                    Control_RichTextBox.AppendText(string.Format("Hex Block_{0} CRC : 0x{1:X4}\n", j, codeblock[j].Block_CRC16));
                                }
                                else
                                {
                                    // Plain X has no padding, so these checksums print with as
                                    // many digits as needed, unlike the X4 lines.
                                    Control_RichTextBox.AppendText(string.Format("Hex Block_{0} Checksum : 0x{1:X}\n", j, codeblock[j].Block_Checksum));
                                }

                            }
                        }
                        else
                        {
                            for (int j = 0; j < codeblock.Count; j++)
                            {
                                Control_RichTextBox.AppendText(string.Format("Hex Block_{0} CRC : 0x{1:X4}\n", j, codeblock[j].Block_CRC16));
                            }
                        }
                    }
                    else
                    {
                        // Same device listing as the old-MCU branch: Timeout entries are printed
                        // raw without numbering, and empty entries are shown as 0000.
                        foreach (var item in ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.Var_Multi.DevPanelInfo.VerifyCode)
                        {
                            if (item.Contains("Timeout"))
                            {
                                Control_RichTextBox.AppendText(string.Format("{0}\n", item));
                            }
                            else
                            {
                                string s = string.IsNullOrEmpty(item) ? "0000" : item;
                                Control_RichTextBox.AppendText(string.Format("Device Block_{0} : 0x{1}\n", i++, s));
                            }
                        }
                    }

                }

            }

            // True only if at least one gray mismatch or missing-block line was written in a
            // comparing branch.
            return ret;
        }

        /// <summary>
        /// Overwrite is enabled, so an existing destination file is replaced; any I/O error from
        /// File.Copy goes to the caller.
        /// </summary>
        private void CopyProfileINI(string SourcePath, string DestPath)
        {
            File.Copy(SourcePath, DestPath, true);
        }

        /// <summary>
        /// Runs on every paint of each grid wired to it and re-evaluates all rows, but only
        /// dgvRawDataSPEC is recoloured. Column 1 turns gray when RawDataColor has a key equal to
        /// the row's Hex cell text and white otherwise, so each row needs a non-null Hex value.
        /// </summary>
        private void DataGridView_Paint(object sender, PaintEventArgs e)
        {
            //color row specifity from Predicate from RawDataColor

            DataGridView dgv = sender as DataGridView;
            var idx = dgv.Rows.Count;
            for (int i_Row = 0; i_Row < idx; i_Row++)
            {
                DataGridViewRow dgvRow = dgv.Rows[i_Row];
                if (dgv.Name == dgvRawDataSPEC.Name)
                    dgvRow.Cells[1].Style.BackColor = RawDataColor.Exists(x => x.Key == dgvRow.Cells["Hex"].Value.ToString()) ? Color.Gray : Color.White;
            }
        }
        /// <summary>
        /// EndEdit commits any cell edit in progress when the pointer leaves the grid, so a typed
        /// value does not stay pending in edit mode.
        /// </summary>
        private void DGV_MouseLeave(object sender, EventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            //unselected selected cells.
            dgv.EndEdit();
        }

    }
}
