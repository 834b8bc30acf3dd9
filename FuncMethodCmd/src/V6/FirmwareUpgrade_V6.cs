/*
 * Runs a local firmware upgrade of a multi-controller device through m_FlowClass. It reads
 * per-block CRC16 values from the IC, compares them with the CRCs of the hex blocks in
 * LocalVariable.VarUpgrade_Multi.CodeBlock, and writes only differing blocks unless the upgrade is
 * forced. LocalUpgrade runs the master pass, then the slave pass, then the GPIO secondary-IC pass
 * when bDualIC_M2_Exist is set, and on success re-reads versions and panel info. Each block write
 * goes SetProgramRange (packet size and address window), then WrtieCodeData (packet streaming with
 * ack or interrupt waits), then vbVerify_LEGO. The bNeedUpgrade flags, the CRC lists in DevInfo[0]
 * and DevInfo[1], and iMaxPacketSize are shared state that earlier steps fill and later steps
 * read.
 */
using CommonExt;
using ThirdPartyTools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace FuncMethodCmd.V6
{
    /// <summary>
    /// V6 variant of FirmwareUpgrade. It replaces the CRC comparison and the local upgrade
    /// sequence, and adds separate master, slave and GPIO-IC upgrade passes.
    /// </summary>
    public class FirmwareUpgrade_V6 : FirmwareUpgrade
    {
        /// <summary>
        /// Keeps the device index, the command flow and its LocalVariable for the other methods.
        /// Every device call goes through m_FlowClass, and all shared upgrade state is read from
        /// LocalVariable.
        /// </summary>
        public FirmwareUpgrade_V6(int inIndex, FuncMethodCmd.CommandFlow.FlowClass _FlowClass)
            : base(inIndex, _FlowClass)
        {
            m_iDev = inIndex;
            m_FlowClass = _FlowClass;
            LocalVariable = _FlowClass.LocalVariable;
        }

        #region Override Method
        public override bool IsVerifyCodeSame(DevObject obj, HEX HexCodeType, ref String strmessage)
        {
            // Master compares one IC. Any other object compares as many ICs as the panel reports,
            // so a count of 0 stops here with an error message.
            Int32 iICNo = (obj.Equals(DevObject.Master)) ? 1 : LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts;
            if (iICNo < 1)
            {
                strmessage += String.Format("IC Counts Wrong! : {0}", LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts);
                return false;
            }

            Boolean bReturn = false;

            // Comparison of BL blocks is not done here: the method returns false without reading
            // the IC or touching DIE_ID_INFO.
            if (HexCodeType == HEX.BL)
            {
                return bReturn;
            }

            // CompareVerifyCode replaces this array through its out parameter, so its length comes
            // from the IC reply and not from iICNo.
            Int32[] iICCRC16 = new Int32[iICNo];
            // Cleared first so that DIE_ID_INFO holds one entry per IC compared in this call and
            // no entries from an earlier call.
            LocalVariable.VarUpgrade_Multi.DIE_ID_INFO.Clear();
            // The returned flag is true only when the count of IC values equal to the hex CRC is
            // exactly iICNo. The per-IC entries below are built from the raw array whatever this
            // result is.
            bReturn = CompareVerifyCode(iICNo, LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HexCodeType].Block_CRC16, HexCodeType, out iICCRC16);

            if (obj.Equals(DevObject.Master))
            {
                //Compare Result
                String strICIndex = "", strResult = "";

                //One IC
                if (iICCRC16[0] != LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HexCodeType].Block_CRC16)
                {
                    strResult = "Different";
                    // The master IC is always recorded under bit 0x01. IsNeedUpgrade marks it for
                    // rewriting because its CRC differs from the hex block.
                    LocalVariable.VarUpgrade_Multi.DIE_ID_INFO.Add(new MultiFirmwareTool_VAR._DIE_ID_INFO_ { iBitNum = 0x01, IsNeedUpgrade = true });
                }
                else
                {
                    strResult = "Same";
                    LocalVariable.VarUpgrade_Multi.DIE_ID_INFO.Add(new MultiFirmwareTool_VAR._DIE_ID_INFO_ { iBitNum = 0x01, IsNeedUpgrade = false });
                }
                strICIndex = String.Format("[{0}] {1} CRC : IC = 0x{2:X}, Hex = 0x{3:X} ( {4} )\r\n", obj, HexCodeType,
                                                iICCRC16[0], LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HexCodeType].Block_CRC16, strResult);
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.BaseMsg + 52, IntPtr.Zero, strICIndex);
                // A CRC of 0 read from the IC is reported as a read error on the upgrade form. It
                // still counts as "Different" above.
                if (iICCRC16[0] == 0)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.BaseMsg + 52,
                                                            IntPtr.Zero,
                                                            String.Format("\r\nError: Reading the crc value from IC is 0\r\n"));
                }
                strmessage += strICIndex;
            }
            else
            {
                //Multi IC
                //IC0 is avg crc
                String strICIndex = "", strResult = "";

                // Index 0 is skipped, so IC i is recorded with bit 1 << i; for example, i = 2
                // gives iBitNum 4. With an IC count of 3 the reply needs at least 3 values for
                // indexes 1 and 2 to exist.
                for (int i = 1; i < iICCRC16.Length; i++)
                {
                    if (iICCRC16[i] != LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HexCodeType].Block_CRC16)
                    {
                        strResult = "Different";
                        LocalVariable.VarUpgrade_Multi.DIE_ID_INFO.Add(new MultiFirmwareTool_VAR._DIE_ID_INFO_ { iBitNum = 1 << i, IsNeedUpgrade = true });
                    }
                    else
                    {
                        strResult = "Same";
                        LocalVariable.VarUpgrade_Multi.DIE_ID_INFO.Add(new MultiFirmwareTool_VAR._DIE_ID_INFO_ { iBitNum = 1 << i, IsNeedUpgrade = false });
                    }
                    // Only the word "Same" or "Different" is added to the caller's message for
                    // each IC. The full line with both CRCs goes to the upgrade form only.
                    strmessage += strResult;
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.BaseMsg + 52,
                                                            IntPtr.Zero,
                                                            String.Format("[{0}_{5}] {1} CRC : IC = 0x{2:X}, Hex = 0x{3:X} ( {4} )\r\n", obj, HexCodeType,
                                                            iICCRC16[i], LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HexCodeType].Block_CRC16, strResult, i));

                    if (iICCRC16[i] == 0)
                    {
                        LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.BaseMsg + 52,
                                                                IntPtr.Zero,
                                                                String.Format("Error: Reading the crc value from IC is 0\r\n"));
                    }
                }
            }

            // Closes the message block for this object whichever branch ran.
            strmessage += "\r\n";

            return bReturn;
        }

        /// <summary>
        /// Compare CRC16 let us know we need upgrade code or not
        /// </summary>
        /// <param name="iIC_Counts">IC numbers</param>
        /// <param name="HexVerifyCode">_Hex_TYPE.AP : Hex CRC, _Hex_TYPE.BL : CheckSum</param>
        /// <param name="_Hex">_Hex_TYPE.AP / _Hex_TYPE.BL</param>
        /// <param name="FWVerifyCode">iIC_Counts index have 1 IC code, iIC_Counts = 0 is Avg, iIC_Counts = 1 is IC0 code</param>
        /// <returns></returns>
        protected override bool CompareVerifyCode(int iIC_Counts, long HexVerifyCode, HEX _Hex, out int[] FWVerifyCode)
        {
            // Stays empty if _Hex is neither Main nor BL, which leaves FWVerifyCode empty and
            // makes the result depend only on whether iIC_Counts is 0.
            string strFW_CRC = "";
            //Get each chip's verify code
            if (_Hex == HEX.Main)
            {
                // The IC count is passed so that the reply holds one space-separated hex value per
                // IC.
                m_FlowClass.Get_AP_CRC_C7_API(iIC_Counts, out strFW_CRC);
            }
            else if (_Hex == HEX.BL)
            {
                // The BL checksum query always uses argument 0, whatever iIC_Counts is.
                m_FlowClass.Get_Checksum_C7_API(0, out strFW_CRC);
            }
            string[] strFWIC_CRC = strFW_CRC.Split(' ');
            // Empty tokens from repeated spaces are dropped before parsing. For example, "1A2B
            // 1A2B 0" gives { 0x1A2B, 0x1A2B, 0 }. A token that is not hex makes Convert.ToInt32
            // throw a FormatException.
            FWVerifyCode = strFWIC_CRC.Where(x => !String.IsNullOrEmpty(x)).Select(x => Convert.ToInt32(x, 16)).ToArray();
            var CRCSame = FWVerifyCode.Where(item => item.Equals((int)(HexVerifyCode)));
            // Continuing the example with HexVerifyCode 0x1A2B and iIC_Counts 3: two values match,
            // 2 != 3, so the result is false.
            return (CRCSame.Count() == iIC_Counts) ? true : false;
        }

        /// <summary>
        /// Order is master, then slave, then the GPIO IC, then a version refresh. Each later stage
        /// runs only if everything before it succeeded, and the final message depends on
        /// bFW_CheckOnly.
        /// </summary>
        protected override bool LocalUpgrade(Boolean bForceUpgrade, Boolean bFW_CheckOnly, Boolean bIsConsoleMode, ref String strmessage)
        {
            Boolean bstatus = false;
            string _tmp_FWVer_Str = "", _tmp_CFGVer_Str = "";

            //Master IC
            bstatus = Master_LocalUpgrade(bForceUpgrade, bFW_CheckOnly, bIsConsoleMode, ref strmessage);

            //Slave IC
            if (bstatus)
            {
                // Sent with IntPtr.Zero before the slave stage and again with MainFormHandle after
                // it. The slave work happens between the two messages.
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.BaseMsg + 35, (IntPtr)m_iDev, IntPtr.Zero);
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.BaseMsg + 51, (IntPtr)BtnPanelName.Upgrade, (IntPtr)enPanelNameStatus.SlavePanel);

                // Put back into normal mode after the master pass, before the slave CRCs are read.
                m_FlowClass.SetTouchMode(TouchMode.NormalMode, Command._SWITCH.Dis);

                //Get Slave CRC
                if (LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes != null)
                {
                    // Cleared and then replaced below, so DevInfo[1] ends up holding only the CRC
                    // list read now.
                    LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes.Clear();
                }

                List<uint> _tmp_FW_CRC = new List<uint>();
                // One CRC per code block, including the last block when bDualIC_M2_Exist is set.
                // Slave_LocalUpgrade compares this list by index against each block's Block_CRC16.
                _tmp_FW_CRC = Read_IC_All_CRC16(ref strmessage);
                LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes = new List<uint>(_tmp_FW_CRC);
                // The panel info is refreshed before the slave pass. Slave_LocalUpgrade reads
                // iIC_Counts from it to decide whether a slave exists.
                m_FlowClass.Update_PanelInfo(ref _tmp_FWVer_Str);

                //Firmware Upgrade
                bstatus = Slave_LocalUpgrade(ref strmessage, bForceUpgrade);

                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.BaseMsg + 35, (IntPtr)m_iDev, StaticVar.MainFormHandle);
            }

            // The last code block is written only here, because the master and slave loops stop
            // one block early when this flag is set.
            if (bstatus && LocalVariable.VarUpgrade_Multi.bDualIC_M2_Exist)
            {
                bstatus = GPIOIC_LocalUpgrade(ref strmessage, bForceUpgrade);
            }

            if (bstatus)
            {
                // The version updates are combined with &=, so any failed read makes the result
                // false while the remaining updates still run. Update_TuningVersion,
                // Update_PanelInfo and Update_TuningSupportMode do not affect the result.
                bstatus &= m_FlowClass.Update_ProtocolVersion(ref _tmp_FWVer_Str);

                //Firmware Version.                
                bstatus &= m_FlowClass.Updata_FirmwareVersion(ref _tmp_FWVer_Str, ref _tmp_CFGVer_Str);
                // Holds the firmware version read after the upgrade in DevInfo[1].
                // Master_LocalUpgrade stores the version read before it in DevInfo[0].
                LocalVariable.VarUpgrade_Multi.DevInfo[1].FW_Ver = LocalVariable.Var_Multi.DevPanelInfo.FirmwareVer.ToArray<byte>();

                //Kernel
                bstatus &= m_FlowClass.Updata_KernelVersion(FW_MODE.Demo, ref _tmp_FWVer_Str, ref _tmp_CFGVer_Str);
                bstatus &= m_FlowClass.Update_CoreVersion(ref _tmp_FWVer_Str, ref _tmp_CFGVer_Str);
                m_FlowClass.Update_TuningVersion(ref _tmp_FWVer_Str);

                //Update Firmware Source
                m_FlowClass.Update_PanelInfo(ref _tmp_FWVer_Str);

                m_FlowClass.Update_TuningSupportMode();

                //Update FW Mode
                if (LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts != 0)
                {
                    // Runs only when the panel reports a non-zero IC count.
                    m_FlowClass.Update_Multi_FWMode(ref strmessage);
                }

                // The device is left out of function mode when the sensor test station is
                // TAP_Mode2.
                if (LocalVariable.VarSenTest_Multi.NowStation != SensorTestStation.TAP_Mode2)
                {
                    m_FlowClass.SetTouchMode(TouchMode.FuncMode, Command._SWITCH.Dis);
                }
            }

            // Check-only runs report the CRC comparison. Normal runs report the upgrade outcome.
            if (bFW_CheckOnly)
            {
                strmessage += String.Format("\r\n{0}", bstatus ? "CRC OK!!" : "CRC different!!");
            }
            else
            {
                strmessage += String.Format("\r{0}", bstatus ? "Upgrade Done!!" : "Upgrade Fail!!");
            }

            return bstatus;
        }

        //Master IC
        protected Boolean Master_LocalUpgrade(Boolean bForceUpgrade, Boolean bFW_CheckOnly, Boolean bIsConsoleMode, ref String strmessage)
        {
            // Returns false when SetTouchMode fails. When the hex format check fails, it returns
            // the SetTouchMode result unchanged and writes nothing.
            Boolean bstatus = false;

            //Clean Process Message Field
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle,
                                                    enWM_MSG.BaseMsg + 52, (IntPtr)16, "");

            //Set Master IC Panel Title's color is Orange
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.BaseMsg + 51, (IntPtr)BtnPanelName.Upgrade, (IntPtr)enPanelNameStatus.MasterPanel);

            ProcessTextMsg(bIsConsoleMode, "Set Touch Mode\r\n");

            // Normal touch mode is required before any CRC read or program command.
            bstatus = m_FlowClass.SetTouchMode(TouchMode.NormalMode, Command._SWITCH.Dis);

            if (!bstatus)
            {
                strmessage += "SetTouchMode Fail!!\r\n";
                ProcessTextMsg(bIsConsoleMode, "SetTouchMode Fail!!\r\n");
                return bstatus;
            }

            //Read HexFile for upgrade
            if (m_FlowClass.vbCheckFWFormat(ref strmessage))
            {
                ProcessTextMsg(bIsConsoleMode, "Check FW Format\r\n");
                ProcessTextMsg(bIsConsoleMode, "\r\n================> Before Upgrade\r\n");

                List<uint> curr_verifyCode = new List<uint>();
                Byte[] _tmp_fw_version;

                // Both CRC lists start empty on every run. With a forced upgrade, DevInfo[0] stays
                // empty and DevInfo[1] is filled only by the erase-block path below.
                LocalVariable.VarUpgrade_Multi.DevInfo[0].M_VerifyCodes = new List<uint>();
                LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes = new List<uint>();

                bool isMainMode;
                // Read before any switching. When it is already true, BeginProgram is skipped
                // below and bstatus keeps the SetTouchMode result.
                isMainMode = m_FlowClass.CheckDevMode(FW_MODE.Main);

                // A forced upgrade skips the CRC read, so the bNeedUpgrade flags from an earlier
                // run are left as they were. The loop below then ignores them because of
                // bForceUpgrade.
                if (!bForceUpgrade)
                {
                    ProcessTextMsg(bIsConsoleMode, "\r\n================> Read IC All CRC16\r\n");
                    curr_verifyCode = Read_IC_All_CRC16(ref strmessage);
                    LocalVariable.VarUpgrade_Multi.DevInfo[0].M_VerifyCodes = new List<uint>(curr_verifyCode);
                    LocalVariable.VarUpgrade_Multi.DevInfo[0].SHA_256 = new List<String>();

                    //Get FW Version
                    m_FlowClass.Get_FirmwareVersion_API(out _tmp_fw_version);
                    LocalVariable.VarUpgrade_Multi.DevInfo[0].FW_Ver = _tmp_fw_version;

                    String _strmessage_tmp = "";
                    // Sets bNeedUpgrade on each checked block and returns true only when every
                    // checked block matches. The comparison text goes into a separate string that
                    // is added to the message only in check-only mode.
                    bool bCheckSameCode = CheckBlockNeedUpgrade(curr_verifyCode, LocalVariable.VarUpgrade_Multi.DevInfo[0].SHA_256, ref _strmessage_tmp);

                    // Check-only stops after the comparison, before the Wi-Fi branch, the mode
                    // switch or any write.
                    if (bFW_CheckOnly)
                    {
                        strmessage += _strmessage_tmp;
                        return bCheckSameCode;
                    }
                }

                // With Wi-Fi enabled, the whole upgrade is handed to RemoteUpgrade and no local
                // block is written.
                if (Wifi_Var.useWifi)
                    return m_FlowClass.RemoteUpgrade(bForceUpgrade, bFW_CheckOnly, bIsConsoleMode, ref strmessage);

                Int32 iDownLoadCodeCount = LocalVariable.VarUpgrade_Multi.CodeBlock.Count;
                // Counts flags over all blocks, including the last block when bDualIC_M2_Exist is
                // set.
                Int32 iUpgradeCode_Count = LocalVariable.VarUpgrade_Multi.CodeBlock.Count(x => x.bNeedUpgrade == true);

                // Nothing differs and the upgrade is not forced. If the IC is already in main
                // mode, only the end-program command is sent. The current CRCs are then copied to
                // DevInfo[1], so the later slave stage sees this state.
                if (!bForceUpgrade && (iUpgradeCode_Count <= 0))
                {
                    /************* CheckSame , no need to upgrade, just end program ***********/
                    if (isMainMode)
                    {
                        if (StaticVar.lsMain_USBDevInfo[m_iDev].bIsHID_Over_I2C == true)
                            bstatus &= m_FlowClass.HID_OVER_I2C_EndProgram(ref strmessage);
                        else
                            bstatus &= m_FlowClass.EndProgram(ref strmessage);
                    }

                    LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes = new List<uint>(curr_verifyCode);
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.BaseMsg + 51, (IntPtr)BtnPanelName.Upgrade, (IntPtr)enPanelNameStatus.SlavePanel);
                    return bstatus;
                }

                //Switch IC to Main Mode
                if (!isMainMode)
                {
                    // HID-over-I2C devices use their own begin and end program commands. The same
                    // split is used at both ends of the write sequence.
                    if (StaticVar.lsMain_USBDevInfo[m_iDev].bIsHID_Over_I2C == true)
                        bstatus = m_FlowClass.HID_OVER_I2C_BeginProgram(ref strmessage);
                    else
                        bstatus = m_FlowClass.BeginProgram(ref strmessage);

                    String _isBeginProgramOK = (bstatus) ? "\r\n================> Start Upgrade\r\n" : "\r\n================> Switch Mode Fail\r\n";

                    ProcessTextMsg(bIsConsoleMode, _isBeginProgramOK);

                    if (!bstatus)
                    {
                        strmessage += _isBeginProgramOK;
                    }
                }

                // Reached with bstatus true when the IC was already in main mode, or when
                // BeginProgram succeeded.
                if (bstatus)
                {
                    m_FlowClass.Get_FirmwareVersion_API(out _tmp_fw_version);
                    String _fm_version = String.Format("\r\n[BL Firmware Version]\n{0}\n\n", String.Join(".", _tmp_fw_version.Select(x => String.Format("0x{0:X02}", x)).ToArray()));
                    ProcessTextMsg(bIsConsoleMode, _fm_version);

                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.BaseMsg + 51, (IntPtr)8, (IntPtr)0);

                    // The last block belongs to the GPIO IC and is left to GPIOIC_LocalUpgrade.
                    if (LocalVariable.VarUpgrade_Multi.bDualIC_M2_Exist)
                        iDownLoadCodeCount--;

                    for (int iIndex = 0; iIndex < iDownLoadCodeCount; iIndex++)
                    {
                        MultiFirmwareTool_VAR.HEX_CONTENT _tmp_CodeBlock = new MultiFirmwareTool_VAR.HEX_CONTENT();
                        _tmp_CodeBlock = LocalVariable.VarUpgrade_Multi.CodeBlock[iIndex];

                        // Blocks are processed in index order. A failed write step stops the loop
                        // with bstatus false, so later blocks stay unwritten and EndProgram is not
                        // sent.
                        if (bForceUpgrade || _tmp_CodeBlock.bNeedUpgrade)
                        {
                            // A block with BlockSize 0 is not written. Its sector is erased, then
                            // the CRC of its flash range is read back and compared with the hex
                            // CRC.
                            if (_tmp_CodeBlock.BlockSize == 0)
                            {
                                uint StartAddress = LocalVariable.VarUpgrade_Multi.CodeBlock[iIndex].StartAddress;
                                uint EndAddress = LocalVariable.VarUpgrade_Multi.CodeBlock[iIndex].HexRealData_EndAddress - 2;
                                // Each address is written as three hex bytes, low byte first. For
                                // example, StartAddress 0x012345 with EndAddress 0x01FFFF gives
                                // "452301:FFFF01".
                                String _enable_ap_string = String.Format("{0:X2}{1:X2}{2:X2}:{3:X2}{4:X2}{5:X2}",
                                                                        (StartAddress & 0xFF), (StartAddress & 0xFF00) >> 8, (StartAddress & 0xFF0000) >> 16,
                                                                        (EndAddress & 0xFF), (EndAddress & 0xFF00) >> 8, (EndAddress & 0xFF0000) >> 16);
                                m_FlowClass.Set_EnabledAP(_enable_ap_string);
                                // An erase failure stops the whole loop like a write failure.
                                bstatus = m_FlowClass.EraseSector(iIndex, ref strmessage);
                                if (!bstatus)
                                {
                                    break;
                                }
                                else
                                {
                                    uint ReadCRC16 = 0;
                                    // Reads up to FlashBlock_EndAddress, whereas the enabled range
                                    // above ends at HexRealData_EndAddress - 2.
                                    bstatus = m_FlowClass.GetRangeCRC16(_tmp_CodeBlock.StartAddress, _tmp_CodeBlock.FlashBlock_EndAddress, out ReadCRC16);
                                    // The value read back is added to DevInfo[1] even when the
                                    // read fails.
                                    LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes.Add(ReadCRC16);
                                    if (!bstatus)
                                    {
                                        bstatus = false;
                                        strmessage += String.Format("Block_{0} Read CRC Timeout!!\r\n", _tmp_CodeBlock.Index);
                                    }
                                    // A mismatch sets bstatus false but does not break the loop.
                                    // The next block's steps assign bstatus again.
                                    if (ReadCRC16 != _tmp_CodeBlock.Block_CRC16)
                                    {
                                        bstatus = false;
                                        strmessage += String.Format("Block_{0} CRC not match!!\r\n", _tmp_CodeBlock.Index);
                                        strmessage += String.Format("Read CRC:0x{0:X}, Hex CRC:0x{1:X}\r\n", ReadCRC16, _tmp_CodeBlock.Block_CRC16);
                                    }
                                    ProcessTextMsg(bIsConsoleMode, strmessage);
                                }
                            }
                            else
                            {
                                // Sets iMaxPacketSize, which WrtieCodeData uses next, so it has to
                                // run before the write.
                                bstatus = SetProgramRange(iIndex, ref strmessage);

                                if (!bstatus)
                                    break;

                                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.BaseMsg + 51, (IntPtr)BtnPanelName.Upgrade, (IntPtr)0);

                                //Write Code Data                            
                                bstatus = WrtieCodeData(DevObject.Master, iIndex, ref strmessage);

                                // The write returns false on a polling timeout, or when the socket
                                // tool's device is no longer connected.
                                if (!bstatus)
                                    break;

                                //Verify With AP File
                                bstatus = vbVerify_LEGO(DevObject.Master, _tmp_CodeBlock, iIndex, ref strmessage);

                                if (!bstatus)
                                    break;
                            }
                        }
                    }

                    // End program is sent only after every selected block succeeded.
                    if (bstatus)
                    {
                        //End Program
                        if (StaticVar.lsMain_USBDevInfo[m_iDev].bIsHID_Over_I2C == true)
                            bstatus &= m_FlowClass.HID_OVER_I2C_EndProgram(ref strmessage);
                        else
                            bstatus &= m_FlowClass.EndProgram(ref strmessage);
                    }
                }
            }

            return bstatus;

        }

        /// <summary>
        /// Upgrades the slave IC: each code block whose slave CRC differs from the hex (or every
        /// block when forced) is programmed to the slave and verified, as the master path does.
        /// </summary>
        protected Boolean Slave_LocalUpgrade(ref String strmessage, Boolean bForceUpgrade)
        {
            Boolean bstatus = true;
            // A single controller (IC count 0 or 1) has no slave to program.
            if (LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts <= 1)
                return bstatus;
            // A null list is treated as empty, so every block with a non-zero size is written to
            // the slave.
            List<uint> SlaveCRC = LocalVariable.VarUpgrade_Multi.DevInfo[1].M_VerifyCodes ?? new List<uint>();
            Int32 iDownLoadCodeCount = LocalVariable.VarUpgrade_Multi.CodeBlock.Count;
            if (LocalVariable.VarUpgrade_Multi.bDualIC_M2_Exist)
                iDownLoadCodeCount--;

            // The loop stops at the first block that fails.
            for (int iIndex = 0; iIndex < iDownLoadCodeCount && bstatus; iIndex++)
            {
                MultiFirmwareTool_VAR.HEX_CONTENT _tmp_CodeBlock = LocalVariable.VarUpgrade_Multi.CodeBlock[iIndex];
                // A block counts as the same only when a CRC exists at its index. For example,
                // with 2 slave CRCs and 4 blocks, blocks 2 and 3 are always written.
                bool bSame = iIndex < SlaveCRC.Count && SlaveCRC[iIndex] == _tmp_CodeBlock.Block_CRC16;
                // Blocks with BlockSize 0 are never written to the slave, not even when the
                // upgrade is forced.
                if (_tmp_CodeBlock.BlockSize == 0 || (!bForceUpgrade && bSame))
                    continue;

                bstatus = SetProgramRange(iIndex, ref strmessage);
                if (bstatus)
                    bstatus = WrtieCodeData(DevObject.Slave, iIndex, ref strmessage);
                if (bstatus)
                    bstatus = vbVerify_LEGO(DevObject.Slave, _tmp_CodeBlock, iIndex, ref strmessage);
            }
            return bstatus;
        }

        /// <summary>
        /// Upgrades the GPIO secondary IC with the last code block, which the master path leaves
        /// out when bDualIC_M2_Exist is set.
        /// </summary>
        protected Boolean GPIOIC_LocalUpgrade(ref String strmessage, Boolean bForceUpgrade)
        {
            // With an empty block list there is nothing to write, and the result is false.
            int iIndex = LocalVariable.VarUpgrade_Multi.CodeBlock.Count - 1;
            if (iIndex < 0)
                return false;
            MultiFirmwareTool_VAR.HEX_CONTENT _tmp_CodeBlock = LocalVariable.VarUpgrade_Multi.CodeBlock[iIndex];
            // The flag is not refreshed by CheckBlockNeedUpgrade, whose loop stops before the last
            // block when bDualIC_M2_Exist is set. An unforced run relies on whatever flag the
            // block already carries.
            if (!bForceUpgrade && !_tmp_CodeBlock.bNeedUpgrade)
                return true;

            // When bDualIC_M2_Exist is set, SetProgramRange takes the DualUSB branch for this last
            // index.
            Boolean bstatus = SetProgramRange(iIndex, ref strmessage);
            if (bstatus)
                bstatus = WrtieCodeData(DevObject.Master, iIndex, ref strmessage);
            if (bstatus)
                bstatus = vbVerify_LEGO(DevObject.Master, _tmp_CodeBlock, iIndex, ref strmessage);
            return bstatus;
        }

        /// <summary>
        /// Write Code
        /// </summary>
        /// <param name="iCodeBlock"></param>
        /// <returns></returns>
        protected virtual Boolean WrtieCodeData(DevObject obj, int iCodeBlock, ref String strmessage)
        {
            //Set WaitAck Flag
            bool bIsBridge = StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType.Equals(DEV_INTERFACE_TYPE.GPIO);
            // Decides whether progress goes to the console bar or, as window messages, to the main
            // form.
            bool bIsConsoleMode = StaticVar._ITSTool_Var.Equals(enMode.Console_Mode);
            Object[] sendArgs;

            // Tells the main form to size the progress display for this device before streaming
            // starts.
            if (!bIsConsoleMode)
            {
                sendArgs = new Object[] { StaticVar.MainFormHandle, enWM_MSG.BaseMsg + 49, (IntPtr)100, (IntPtr)m_iDev };
                LocalVariable.Var_Multi.MultiDev_SendMSG(bIsConsoleMode, sendArgs);
            }

            Int32 iDataSize = 0;
            bool bIsEvent = true;

            //Start
            if (bIsBridge)
            {
                // On a GPIO bridge, ack mode is turned off and completion is signalled by
                // interrupt events. The lines after the loop restore ack mode and clear the
                // interrupt setting.
                m_FlowClass.SetBridge_AckMode_API(false);
                m_FlowClass.SetBridge_INT_Status_API(GPIO_PIN_TYPE.UpDown);
                m_FlowClass.Start_ListenInterrupt_API(enInt_InDataType.WaitEvents);
            }

            uint _tmp_start = 0;

            // The whole block is sent from offset 0 in packets of up to iMaxPacketSize bytes.
            // iDataSize tells how far each write got.
            Byte[] _tmp_OneBlockData = LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeBlock].OneBlockData;
            String _tmp_str = String.Format("{0}:{1}", TestItemNameDefine.Outside_Cmd, m_iDev);
            // With the socket tool, each packet first checks that the device is still connected
            // and returns false if it is not.
            do
            {
                //Break if stop fw update
                if ((StaticVar.NowExecuteTool == enToolName.ItoSocket) && (StaticVar.lsMain_USBDevInfo[m_iDev].NowDevStatus != DevStatus.Connected))
                    return false;

                // The wait flag is armed before each write so that the ack or interrupt of this
                // packet is the one that gets waited on.
                if (bIsBridge)
                {
                    LocalVariable.Var_Multi.g_IntFlag = false;
                }
                else
                {
                    m_FlowClass.SetWaitAckFlag();
                }

                // Writes from offset _tmp_start. iDataSize receives the number of bytes sent,
                // which advances the offset below.
                m_FlowClass.WriteData(_tmp_OneBlockData, (int)_tmp_start, iMaxPacketSize, ref iDataSize);

                bool bReceive = false;
                Int32 iWaitTime = 2000;

                // When bI2C_ByPassINT is set, no ack or interrupt is awaited and each packet goes
                // straight to the busy polling below.
                if (!LocalVariable.VarUpgrade_Multi.bI2C_ByPassINT)
                {
                    bReceive = (bIsBridge) ? m_FlowClass.Wait_INT_Even(ref iWaitTime, true) : m_FlowClass.WaitAck(iWaitTime, ref strmessage);
                }

                //Wait IC ready
                if (!bReceive)
                {
                    // Fallback after a missed ack or interrupt. A polling timeout clears the
                    // bridge interrupt setting and ends the block with false.
                    iWaitTime = 100;
                    bReceive = m_FlowClass.PollingBusy(iWaitTime, 10, false);

                    if (!bReceive)
                    {
                        strmessage += "PollingBusy Time Out\r\n";
                        m_FlowClass.SetBridge_INT_Status_API(GPIO_PIN_TYPE.Null);
                        return bReceive;
                    }
                }


                // Example: 5000 bytes in 2048-byte packets give offsets 2048, 4096, 6144. The loop
                // ends once the offset reaches or passes the block length.
                _tmp_start += (uint)(iDataSize);
                bIsEvent = (_tmp_start >= _tmp_OneBlockData.Length) ? false : true;
                // Progress percentage from bytes sent, capped only by the loop ending. For
                // example, 4096 of 5000 bytes gives 81, and the last packet gives at least 100.
                int _tmp_testprocess = (int)((_tmp_start * 100) / _tmp_OneBlockData.Length);

                //Console mode
                sendArgs = (bIsConsoleMode) ? new Object[] { _ITS_Console_.MsgType.Normal, _ITS_Console_.BarEmployee.CrtlCmd, _tmp_testprocess } : new Object[] { StaticVar.MainFormHandle, enWM_MSG.BaseMsg + 48, (IntPtr)_tmp_testprocess, _tmp_str };
                // Sent after every packet, in console or form format.
                LocalVariable.Var_Multi.MultiDev_SendMSG(bIsConsoleMode, sendArgs);

            }
            while (bIsEvent);


            // Reached only when all packets succeeded. Bridge ack mode is restored for the
            // commands that follow.
            if (bIsBridge)
            {
                m_FlowClass.SetBridge_INT_Status_API(GPIO_PIN_TYPE.Null);
                m_FlowClass.SetBridge_AckMode_API(true);
            }

            return true;
        }

        /// <summary>
        /// Prepares a slave program range by delegating to StartProgramCode_Slave. No data packets
        /// are written here.
        /// </summary>
        protected Boolean WrtieCodeData_Slave(DevObject obj, int iCodeBlock, ref String strmessage)
        {
            bool _Status = true;
            bool bIsBridge = StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType.Equals(DEV_INTERFACE_TYPE.GPIO);
            //Start ProgramCode
            _Status = StartProgramCode_Slave(bIsBridge, iCodeBlock, ref strmessage);

            return _Status;
        }

        /// <summary>
        /// Compares each IC CRC with its hex block by index, stores bNeedUpgrade back into
        /// CodeBlock and builds a report. It expects CRC_Arry to hold at least as many entries as
        /// blocks checked, which Read_IC_All_CRC16 provides.
        /// </summary>
        private bool CheckBlockNeedUpgrade(List<uint> CRC_Arry, List<String> SHA256_Array, ref string strmessage)
        {
            int MAX = LocalVariable.VarUpgrade_Multi.CodeBlock.Count;
            bool ReturnResult = true;

            // The last block belongs to the GPIO IC and is neither compared nor flagged here.
            if (LocalVariable.VarUpgrade_Multi.bDualIC_M2_Exist)
                MAX -= 1;

            for (int i = 0; i < MAX; i++)
            {
                MultiFirmwareTool_VAR.HEX_CONTENT CodeBlock_Temp = new MultiFirmwareTool_VAR.HEX_CONTENT();
                CodeBlock_Temp = LocalVariable.VarUpgrade_Multi.CodeBlock[i];

                // Example: IC 0x1A2B against hex 0x1A2B leaves the block unflagged; IC 0x0000
                // against hex 0x1A2B flags it and makes the result false.
                if (CRC_Arry[i] == CodeBlock_Temp.Block_CRC16)
                    CodeBlock_Temp.bNeedUpgrade = false;
                else
                {
                    CodeBlock_Temp.bNeedUpgrade = true;
                    ReturnResult = false;
                }

                string ResultString = (CodeBlock_Temp.bNeedUpgrade == false) ? "Same" : "Different";

                // While a sensor test mode is set, only differing blocks are reported, in a short
                // form. Otherwise every block is listed with its address range.
                if (LocalVariable.VarSenTest_Multi.SensorTestMode != enSensorTest.UnSet)
                {
                    if (CodeBlock_Temp.bNeedUpgrade)
                        strmessage += String.Format("\r\nBlock_{0} CRC : IC = 0x{1:X4}, Hex = 0x{2:X4} ( {3} )", i, CRC_Arry[i], CodeBlock_Temp.Block_CRC16, ResultString);
                }
                else
                {
                    strmessage += String.Format("Block_{0} Addr:0x{1:X}~0x{2:X} \r\n[IC/Hex] CRC : 0x{3:X4}/0x{4:X4} ({5})\r\n", i, CodeBlock_Temp.StartAddress, CodeBlock_Temp.HexRealData_EndAddress, CRC_Arry[i], CodeBlock_Temp.Block_CRC16, ResultString);
                }

                //No match CRC
                if (CRC_Arry[i] == 0)
                {
                    // An IC CRC of 0 always flags the block and fails the check, and a read error
                    // is also sent to the upgrade form.
                    ReturnResult = false;
                    strmessage += ResultString;
                    CodeBlock_Temp.bNeedUpgrade = true;
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle,
                                                            enWM_MSG.BaseMsg + 52,
                                                            IntPtr.Zero,
                                                            String.Format("Error: Reading the crc value from IC is 0\r\n"));
                }

                // The block is written back so that the updated bNeedUpgrade is stored in
                // CodeBlock, where the write loops read it.
                LocalVariable.VarUpgrade_Multi.CodeBlock[i] = CodeBlock_Temp;
            }

            return ReturnResult;
        }

        /// <summary>
        /// Reads one SHA-256 string per code block, in block order. Blocks with BlockSize 0 are
        /// hashed up to FlashBlock_EndAddress, other blocks up to HexRealData_EndAddress. The
        /// success result of GetSHA256 is not checked.
        /// </summary>
        public List<String> Read_IC_All_SHA256(ref string strmessage)
        {
            List<String> ICSHA256 = new List<String>();
            uint AddressStart = 0;
            uint AddressEnd = 0;
            foreach (MultiFirmwareTool_VAR.HEX_CONTENT item in LocalVariable.VarUpgrade_Multi.CodeBlock)
            {
                if (item.BlockSize == 0)
                {
                    AddressStart = item.StartAddress;
                    AddressEnd = item.FlashBlock_EndAddress;
                }
                else
                {
                    AddressStart = item.StartAddress;
                    AddressEnd = item.HexRealData_EndAddress;
                }
                String _tmpSHA256;
                m_FlowClass.GetSHA256(AddressStart, AddressEnd, out _tmpSHA256);
                ICSHA256.Add(_tmpSHA256);
            }
            return ICSHA256;
        }

        /// <summary>
        /// Reads one CRC16 per code block, in block order, using the same address ranges as
        /// Read_IC_All_SHA256. The list therefore has exactly CodeBlock.Count entries.
        /// </summary>
        public List<uint> Read_IC_All_CRC16(ref string strmessage)
        {
            List<uint> ICCRC = new List<uint>();
            uint AddressStart = 0;
            uint AddressEnd = 0;
            foreach (MultiFirmwareTool_VAR.HEX_CONTENT item in LocalVariable.VarUpgrade_Multi.CodeBlock)
            {
                if (item.BlockSize == 0)
                {
                    AddressStart = item.StartAddress;
                    AddressEnd = item.FlashBlock_EndAddress;
                }
                else
                {
                    AddressStart = item.StartAddress;
                    AddressEnd = item.HexRealData_EndAddress;
                }
                uint _tmpVerifyData = 0;
                // The boolean result is not checked, so a failed read adds whatever value the call
                // wrote. CheckBlockNeedUpgrade treats 0 as a read error.
                m_FlowClass.GetRangeCRC16(AddressStart, AddressEnd, out _tmpVerifyData);
                ICCRC.Add(_tmpVerifyData);
            }
            return ICCRC;
        }

        /// <summary>
        /// Sets iMaxPacketSize and the progress count, then either enables the block's address
        /// window or runs the DualUSB setup for the last block. A zero-size block returns true
        /// without touching the device.
        /// </summary>
        private bool SetProgramRange(Int32 iBlockIndex, ref String strmessage)
        {
            double iDataLength = LocalVariable.VarUpgrade_Multi.CodeBlock[iBlockIndex].BlockSize;
            //Set Program Range
            if (iDataLength == 0)
                return true;

            // An empty device list returns false before any command is sent.
            if (StaticVar.lsMain_USBDevInfo.Length < 1)
                return false;

            // I2C devices use 2048-byte packets, others 1024. Example: a 5000-byte block gives
            // Ceiling(5000 / 2048) = 3 progress steps, or 5 with 1024-byte packets.
            // Convert.ToInt16 throws OverflowException above 32767 steps.
            iMaxPacketSize = (m_FlowClass.isI2C(StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType)) ? 2048 : 1024;

            //Set TestItem ProgressBar
            int _tmp_testcount = Convert.ToInt16(Math.Ceiling(iDataLength / iMaxPacketSize));
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.BaseMsg + 49, (IntPtr)_tmp_testcount, (IntPtr)m_iDev);

            Boolean bstatus = false;

            // Only the last block, and only when bDualIC_M2_Exist is set, takes the DualUSB setup.
            if (LocalVariable.VarUpgrade_Multi.bDualIC_M2_Exist && iBlockIndex == (LocalVariable.VarUpgrade_Multi.CodeBlock.Count - 1))
            {
                bstatus = SetReadyProgram_DualUSB(iBlockIndex, iMaxPacketSize);
                m_FlowClass.SetWaitAckFlag();
                // The result of SetReadyProgram_DualUSB is overwritten. This branch succeeds only
                // if an ack arrives within 30000 ms.
                bstatus = m_FlowClass.WaitAck(30000, ref strmessage);
            }
            else
            {
                bstatus = SetReadyProgram(iBlockIndex, iMaxPacketSize);
                if (!bstatus)
                {
                    strmessage += String.Format("[{0}] Set Ready Program Fail!\n", DevObject.Master);
                }
            }
            return bstatus;
        }

        /// <summary>
        /// Sets the single packet length and enables the block range from StartAddress to
        /// HexRealData_EndAddress, with both addresses written low byte first. It returns true
        /// whatever the two calls do.
        /// </summary>
        private bool SetReadyProgram(Int32 iBlockIndex, Int32 inDataSize)
        {
            m_FlowClass.Set_SinglePacketLength(inDataSize);

            uint StartAddress = LocalVariable.VarUpgrade_Multi.CodeBlock[iBlockIndex].StartAddress;
            uint EndAddress = LocalVariable.VarUpgrade_Multi.CodeBlock[iBlockIndex].HexRealData_EndAddress;

            // Set Enable AP at code flash
            String _enable_ap_string = String.Format("{0:X2}{1:X2}{2:X2}:{3:X2}{4:X2}{5:X2}",
                (StartAddress & 0xFF), (StartAddress & 0xFF00) >> 8, (StartAddress & 0xFF0000) >> 16,
                (EndAddress & 0xFF), (EndAddress & 0xFF00) >> 8, (EndAddress & 0xFF0000) >> 16);

            m_FlowClass.Set_EnabledAP(_enable_ap_string);

            return true;
        }

        /// <summary>
        /// Builds the DualUSB enable string from a byte length and an adjusted checksum rather than
        /// from two addresses. Both values are written high byte first.
        /// </summary>
        private bool SetReadyProgram_DualUSB(Int32 iBlockIndex, Int32 inDataSize)
        {
            String _enable_ap_string;
            uint StartAddress;
            uint EndAddress;

            m_FlowClass.Set_SinglePacketLength(inDataSize);

            //Set Enabled AP
            Int32 checksum = LocalVariable.VarUpgrade_Multi.CodeBlock[iBlockIndex].Block_Checksum;
            // This holds the data length of the range, not an address.
            StartAddress = LocalVariable.VarUpgrade_Multi.CodeBlock[iBlockIndex].HexRealData_EndAddress - LocalVariable.VarUpgrade_Multi.CodeBlock[iBlockIndex].StartAddress;

            // Adjust the data size cause CommandFlow criteria.
            Int32 padding = inDataSize - (LocalVariable.VarUpgrade_Multi.CodeBlock[iBlockIndex].OneBlockData.Length % inDataSize);
            // Padding reaches the next packet boundary and is at least 8 bytes. For example, 5000
            // % 2048 = 904 gives 1144; 4092 % 2048 = 2044 gives 4, raised to 2052; an exact
            // multiple gives a full 2048.
            padding = (padding >= 8) ? padding : padding + inDataSize;
            StartAddress += (uint)padding;

            // Set real last page checksum
            checksum = checksum + padding * 0xFF;
            // The checksum is raised by 0xFF for each padding byte. For example, 1144 padding
            // bytes add 1144 * 255 = 291720 before the value is cut to three bytes.
            EndAddress = (uint)checksum;

            // Example: a length of 0x001388 with checksum 0x0ABCDE gives "001388:0ABCDE". Unlike
            // the other enable strings, this one is written high byte first.
            _enable_ap_string = String.Format("{0:X2}{1:X2}{2:X2}:{3:X2}{4:X2}{5:X2}",
                        (StartAddress & 0xFF0000) >> 16, (StartAddress & 0xFF00) >> 8, (StartAddress & 0xFF),
                        (EndAddress & 0xFF0000) >> 16, (EndAddress & 0xFF00) >> 8, (EndAddress & 0xFF));

            m_FlowClass.Set_EnabledAP_DualUSB(_enable_ap_string);

            return true;
        }

        /// <summary>
        /// Slave range setup. It selects slave ID 0xC3, arms an ack or interrupt wait, enables the
        /// block's address range, and waits for the IC. The bridge settings made at the start are
        /// restored before returning, except when Set_SlaveID fails.
        /// </summary>
        private Boolean StartProgramCode_Slave(Boolean bIsBridge, int iCodeBlock, ref String strmessage)
        {
            if (bIsBridge)
            {
                //bridge: setting interrupt / tp reset pin
                m_FlowClass.SetBridge_AckMode_API(false);
                m_FlowClass.SetBridge_INT_Status_API(GPIO_PIN_TYPE.UpDown);
            }

            // A failed slave selection returns false right away, before the bridge interrupt
            // listener is started.
            if (!m_FlowClass.Set_SlaveID(StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType, 0xC3, ref strmessage))
            {
                return false;
            }

            if (bIsBridge)
            {
                m_FlowClass.Start_ListenInterrupt_API(enInt_InDataType.WaitEvents);
            }
            else
            {
                m_FlowClass.SetWaitAckFlag();
            }

            uint StartAddress = LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeBlock].StartAddress;
            uint EndAddress = LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeBlock].HexRealData_EndAddress;

            // Set Enable AP at code flash
            String _enable_ap_string = String.Format("{0:X2}{1:X2}{2:X2}:{3:X2}{4:X2}{5:X2}",
                (StartAddress & 0xFF), (StartAddress & 0xFF00) >> 8, (StartAddress & 0xFF0000) >> 16,
                (EndAddress & 0xFF), (EndAddress & 0xFF00) >> 8, (EndAddress & 0xFF0000) >> 16);

            m_FlowClass.Set_EnabledAP(_enable_ap_string);

            Int32 iWaitTime = 30000;
            // Waits up to 30000 ms, which is much longer than the 2000 ms used per data packet,
            // for the IC to accept the range.
            Boolean bstatus = (bIsBridge) ? m_FlowClass.Wait_INT_Even(ref iWaitTime, true) : m_FlowClass.WaitAck(iWaitTime, ref strmessage);
            if (!bstatus)
            {
                // The timeout message reports this 100 ms polling interval, not the 30000 ms wait.
                iWaitTime = 100;
                bstatus = m_FlowClass.PollingBusy(iWaitTime, 10, false);
                if (!bstatus)
                    strmessage += String.Format("PollingBusy Timeout, {0}ms\r\n", iWaitTime);
            }

            //Bridge - end program
            if (bIsBridge)
            {
                // Done whatever the wait result, so a GPIO bridge is always left with ack mode
                // back on after the range was sent.
                m_FlowClass.SetBridge_INT_Status_API(GPIO_PIN_TYPE.Null);
                m_FlowClass.SetBridge_AckMode_API(true);
            }

            return bstatus;

        }
        #endregion

        #region Private Cmd
        /// <summary>
        /// Index of this device in StaticVar.lsMain_USBDevInfo. It is also the device id sent with
        /// progress and status messages, and the constructor sets it.
        /// </summary>
        private int m_iDev = -1;
        #endregion
    }
}
