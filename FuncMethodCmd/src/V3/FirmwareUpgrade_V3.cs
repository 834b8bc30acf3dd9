/*
 * Drives a firmware upgrade of one V3-protocol device through a FlowClass object, with two
 * procedures chosen by whether the panel's MCU value is defined in OldV3_MCU. IsVerifyCodeSame,
 * CompareVerifyCode and LocalUpgrade each make that same test and forward to a private OldV3 or
 * NewV3 method. LocalUpgrade first calls CheckNeedUpgradeAP, which compares the code the firmware
 * reports with the loaded hex blocks. Where writing is needed, it switches the device to BL mode,
 * sends a ready command holding the end address and expected code, streams the block in packets,
 * then switches back to AP mode. Text results build up in the ref strmessage string, while
 * progress goes to the form handles or to the console depending on bIsConsoleMode.
 */
using CommonExt;
using FuncMethodCmd.CommandFlow;
using System;
using System.Linq;

namespace FuncMethodCmd.V3
{
    public class FirmwareUpgrade_V3 : FirmwareUpgrade
    {
        /// <summary>
        /// Index of this device's entry in StaticVar.lsMain_USBDevInfo. Every HID-over-I2C,
        /// interface-type and status check below reads that entry, and progress messages carry the
        /// index so the form can tell which device they belong to.
        /// </summary>
        private int m_iDev = -1;

        public FirmwareUpgrade_V3(int inIndex, FlowClass _FlowClass) : base(inIndex, _FlowClass)
        {
            m_iDev = inIndex;
            // Packet size passed to every WriteData call, and the alignment unit in
            // SetReadyProgram_OldV3; with 32, a 1000-byte block leaves an 8-byte remainder in its
            // last packet.
            iMaxPacketSize = 32;
            m_FlowClass = _FlowClass;
            LocalVariable = _FlowClass.LocalVariable;
        }

        #region ///IsVerifyCodeSame
        /// <summary>
        /// Handles only APCode and DataCode, each compared against the Block_Checksum at
        /// CodeBlock[(int)HexCodeType]. Any other HEX value skips both branches, so the method
        /// returns false and appends only a line break.
        /// </summary>
        private bool IsVerifyCodeSame_OldV3(DevObject obj, HEX HexCodeType, ref string strmessage)
        {
            int iCounts = 1;
            int[] FWVerifyCode = new int[iCounts];
            bool bResult = false;

            if (HexCodeType == HEX.APCode)
            {
                int APVerifyCode = LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HexCodeType].Block_Checksum;
                // CompareVerifyCode fills FWVerifyCode with every value the device returned, so on
                // a mismatch the loop below reports each one and flags each one that differs.
                bResult = CompareVerifyCode(iCounts, APVerifyCode, HexCodeType, out FWVerifyCode);

                if (strmessage != null)
                {
                    if (!bResult)
                    {
                        for (int i = 0; i < FWVerifyCode.Length; ++i)
                        {
                            strmessage += string.Format("[{0}] \r\nFW : 0x{1:X}, Hex : 0x{2:X}", HexCodeType, FWVerifyCode[i], LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HexCodeType].Block_Checksum);
                            if (FWVerifyCode[i] != LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HexCodeType].Block_Checksum)
                            {
                                strmessage += string.Format("[{0}] \r\nChecksum not match!\r\n", HexCodeType);
                            }
                        }
                    }
                    else
                    {
                        strmessage += string.Format("[{0}] \r\nChecksum OK\r\n", HexCodeType);
                    }
                }
            }
            else if (HexCodeType == HEX.DataCode)
            {
                int TuningVerifyCode = LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HexCodeType].Block_Checksum;
                bResult = CompareVerifyCode(iCounts, TuningVerifyCode, HexCodeType, out FWVerifyCode);

                if (strmessage != null)
                {
                    if (!bResult)
                    {
                        for (int i = 0; i < FWVerifyCode.Length; ++i)
                        {
                            strmessage += string.Format("[{0}] \r\nFW : 0x{1:X}, Hex : 0x{2:X}\r\n", HexCodeType, FWVerifyCode[i], LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HexCodeType].Block_Checksum);
                            if (FWVerifyCode[i] != LocalVariable.VarUpgrade_Multi.CodeBlock[(int)HexCodeType].Block_Checksum)
                            {
                                strmessage += string.Format("[{0}] \r\nChecksum not match!\r\n", HexCodeType);
                            }
                        }
                    }
                    else
                    {
                        strmessage += string.Format("[{0}] \r\nChecksum OK\r\n", HexCodeType);
                    }
                }
            }
            // Runs outside the null checks: C# string concatenation treats null as empty, so a
            // null strmessage comes back as "\r\n" and never gets the detail lines.
            strmessage += "\r\n";

            return bResult;
        }

        /// <summary>
        /// APCode reads its expected value from the CRC16 of CodeBlock[0] and DataCode from the
        /// checksum of CodeBlock[1], whatever the enum values of those types. Hex1_AP_Tuning runs
        /// both checks in turn, and the result is true only when both pass.
        /// </summary>
        private bool IsVerifyCodeSame_NewV3(DevObject obj, HEX HexCodeType, ref string strmessage)
        {
            int iCounts = 1;
            int[] FWVerifyCode = new int[iCounts];
            int iWhichDev = 0;

            // Starts true so that each check can be ANDed in; for a HEX value that neither branch
            // handles, the method returns true.
            bool bResult = true;
            
            if (HexCodeType == HEX.APCode || HexCodeType == HEX.Hex1_AP_Tuning)
            {
                int i = 0;
                uint APVerifyCode = LocalVariable.VarUpgrade_Multi.CodeBlock[i].Block_CRC16;
                bResult &= CompareVerifyCode(iCounts, APVerifyCode, HexCodeType, out FWVerifyCode);

                if (strmessage != null)
                {
                    // FWVerifyCode[0] is read as 0 when the device reply is empty.
                    strmessage += string.Format("[{0}] \r\nFW : 0x{1:X}, Hex : 0x{2:X}\r\n", HexCodeType, FWVerifyCode.ElementAtOrDefault(iWhichDev), LocalVariable.VarUpgrade_Multi.CodeBlock[i].Block_CRC16);
                    if (!bResult)
                    {
                        if (FWVerifyCode.ElementAtOrDefault(iWhichDev) != LocalVariable.VarUpgrade_Multi.CodeBlock[i].Block_CRC16)
                        {
                            strmessage += string.Format("[{0}] \r\nCRC not match!\r\n", HexCodeType);
                        }
                    }
                    else
                    {
                        strmessage += string.Format("[{0}] \r\nCRC OK\r\n", HexCodeType);
                    }
                }

                // The AP section ends its text with a blank line here, and the shared line break
                // below adds one more after the tuning section.
                strmessage += "\r\n";
            }

            if (HexCodeType == HEX.DataCode || HexCodeType == HEX.Hex1_AP_Tuning)
            {
                int i = 1;
                int TuningVerifyCode = LocalVariable.VarUpgrade_Multi.CodeBlock[i].Block_Checksum;
                bResult &= CompareVerifyCode(iCounts, TuningVerifyCode, HexCodeType, out FWVerifyCode);

                if (strmessage != null)
                {
                    strmessage += string.Format("[{0}] \r\nFW : 0x{1:X}, Hex : 0x{2:X}\r\n", HexCodeType, FWVerifyCode.ElementAtOrDefault(iWhichDev), LocalVariable.VarUpgrade_Multi.CodeBlock[i].Block_Checksum);
                    // By this point bResult also carries the AP outcome for Hex1_AP_Tuning, so
                    // "Checksum OK" appears only when both checks passed. The inner test
                    // re-compares the tuning value itself before printing "not match".
                    if (!bResult)
                    {
                        if (FWVerifyCode.ElementAtOrDefault(iWhichDev) != LocalVariable.VarUpgrade_Multi.CodeBlock[i].Block_Checksum)
                        {
                            strmessage += string.Format("[{0}] \r\nChecksum not match!\r\n", HexCodeType);
                        }
                    }
                    else
                    {
                        strmessage += string.Format("[{0}] \r\nChecksum OK\r\n", HexCodeType);
                    }
                }
            }
            strmessage += "\r\n";

            return bResult;
        }

        public override bool IsVerifyCodeSame(DevObject obj, HEX HexCodeType, ref string strmessage)
        {
            // The panel's MCU value picks the procedure: if it is a defined member of OldV3_MCU,
            // the checksum-only old path runs; otherwise the CRC-based new path runs.
            // CompareVerifyCode and LocalUpgrade use the same test.
            if (ThirdPartyTools.EnumTool.IsEnumDefined<OldV3_MCU>(LocalVariable.Var_Multi.DevPanelInfo.MCU))
                return IsVerifyCodeSame_OldV3(obj,HexCodeType, ref strmessage);

            return IsVerifyCodeSame_NewV3(obj, HexCodeType, ref strmessage);
        }
        #endregion

        #region ///CompareVerifyCode
        /// <summary>
        /// In AP mode the code type picks the device command: C7 for APCode and CA for DataCode.
        /// Any other type leaves the reply empty, so the method returns false. In BL mode C7 is
        /// sent whatever the type.
        /// </summary>
        private bool CompareVerifyCode_OldV3(int iIC_Counts, long HexVerifyCode, HEX _Hex, out int[] FWVerifyCode)
        {
            string FWVerifyCode_String = "";

            if (m_FlowClass.CheckDevMode(FW_MODE.AP_MODE))
            {
                if (_Hex == HEX.APCode)
                    m_FlowClass.Get_Checksum_C7_API(500, out FWVerifyCode_String);
                else if (_Hex == HEX.DataCode)
                    m_FlowClass.Get_Checksum_CA_API(out FWVerifyCode_String);
            }
            else
            {
                m_FlowClass.Get_Checksum_C7_API(500, out FWVerifyCode_String);
            }

            // The reply is split on spaces and empty tokens are dropped. Each token is parsed as
            // hex, and the method succeeds only when exactly iIC_Counts values equal the expected
            // code. With expected 0x1A2B and iIC_Counts 1: a reply of "1A2B" gives true, "1A2B
            // 1A2B" gives a count of 2 and false, and an empty reply gives an empty array and
            // false.
            var verifyCode = FWVerifyCode_String.Split(' ');
            FWVerifyCode = verifyCode.Where(x => !string.IsNullOrEmpty(x)).Select(x => Convert.ToInt32(x, 16)).ToArray();
            // HexVerifyCode arrives as a long and is cast to int for the comparison, so only its
            // low 32 bits are compared.
            var selectedItems = FWVerifyCode.Where(item => item.Equals((int)HexVerifyCode));
            return selectedItems.Count() == iIC_Counts;
        }
        /// <summary>
        /// Differs from the old version in the commands sent. In AP mode, APCode and Hex1_AP_Tuning
        /// ask for the AP CRC (passing iIC_Counts), and DataCode asks for the CA checksum. In BL
        /// mode the C7 checksum is read with 200 in place of 500. Parsing and counting are the same
        /// as in the old version.
        /// </summary>
        private bool CompareVerifyCode_NewV3(int iIC_Counts, long HexVerifyCode, HEX _Hex, out int[] FWVerifyCode)
        {
            string FWVerifyCode_String = "";
            if (m_FlowClass.CheckDevMode(FW_MODE.AP_MODE))
            {
                if (_Hex == HEX.APCode || _Hex == HEX.Hex1_AP_Tuning)
                    m_FlowClass.Get_AP_CRC_C7_API(iIC_Counts, out FWVerifyCode_String);
                else if (_Hex == HEX.DataCode || _Hex == HEX.Hex1_AP_Tuning)
                    m_FlowClass.Get_Checksum_CA_API(out FWVerifyCode_String);

            }
            else
            {
                m_FlowClass.Get_Checksum_C7_API(200, out FWVerifyCode_String);
            }

            var verifyCode = FWVerifyCode_String.Split(' ');
            FWVerifyCode = verifyCode.Where(x => !string.IsNullOrEmpty(x)).Select(x => Convert.ToInt32(x, 16)).ToArray();
            var selectedItems = FWVerifyCode.Where(item => item.Equals((int)HexVerifyCode));
            return selectedItems.Count() == iIC_Counts;
        }

        /// <summary>
        /// Overrides the base comparison so that any base-class flow calling it also gets the
        /// MCU-dependent command set.
        /// </summary>
        protected override bool CompareVerifyCode(int iIC_Counts, long HexVerifyCode, HEX _Hex, out int[] FWVerifyCode)
        {
            if (ThirdPartyTools.EnumTool.IsEnumDefined<OldV3_MCU>(LocalVariable.Var_Multi.DevPanelInfo.MCU))
                return CompareVerifyCode_OldV3(iIC_Counts, HexVerifyCode, _Hex, out FWVerifyCode);

            return CompareVerifyCode_NewV3(iIC_Counts, HexVerifyCode, _Hex, out FWVerifyCode);
        }
        #endregion

        /// <summary>
        /// Flow: decide what differs, switch to BL, erase tuning if needed, write and verify
        /// tuning, then write and verify AP, and finally restore AP mode. Every failure jumps to
        /// ENDProgram, so the restore and the final report still run. Tuning is written before AP,
        /// so AP is the last block written.
        /// </summary>
        private bool LocalUpgrade_NewV3(bool bForceUpgrade, bool bFW_CheckOnly, bool bIsConsoleMode, ref string strmessage)
        {
            bool TransferResult = false;
            string tmp_string = "";

            bool bNeedUpgradeAP = false;
            bool bNeedUpgradeTuning = false;
            // tmp_string collects the verification text that IsVerifyCodeSame produces during the
            // check. It is appended to strmessage only in check-only mode, and later reused for
            // the final status line.
            CheckNeedUpgradeAP(bForceUpgrade,bFW_CheckOnly,out bNeedUpgradeAP, out bNeedUpgradeTuning, out tmp_string);

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.AddTextMsg, (IntPtr)(int)FWStaus.Done,"");
            
            if (bFW_CheckOnly)
            {
                strmessage += tmp_string;
                // A check-only run passes only when nothing differs. In AP mode, unless forced,
                // CheckNeedUpgradeAP does not test tuning, so only the AP CRC decides the result.
                TransferResult = (!bNeedUpgradeAP && !bNeedUpgradeTuning);
            }
            else
            {
                // When the hex carries no tuning code, this block runs even if both codes match,
                // so the BL switch and the tuning erase below still happen. The run then reports
                // that no upgrade was needed.
                if (bNeedUpgradeAP || bNeedUpgradeTuning || !LocalVariable.VarUpgrade_Multi.bIncludeTuningCode)
                {
                    // The Wi-Fi path returns straight away, so the ENDProgram mode restore, the
                    // finish message and the panel-info refresh of this method do not run.
                    if (Wifi_Var.useWifi)
                        return m_FlowClass.RemoteUpgrade(bForceUpgrade, bFW_CheckOnly, bIsConsoleMode, ref strmessage);

                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.UpdateProgressBar, (IntPtr)(int)UpgradeProgressBarStatus.Finish, (IntPtr)(int)eProgStep.Erase);
                    // The switch to BL is sent only when the device is still in AP mode; a device
                    // already in BL skips it. An HID-over-I2C link uses its own begin command.
                    if (m_FlowClass.CheckDevMode(FW_MODE.AP_MODE))
                    {
                        ProcessTextMsg(bIsConsoleMode, "Switch BL Mode\r\n");
                        if (StaticVar.lsMain_USBDevInfo[m_iDev].bIsHID_Over_I2C)
                            TransferResult = m_FlowClass.HID_OVER_I2C_BeginProgram(ref strmessage);
                        else
                            TransferResult = m_FlowClass.BeginProgram(ref strmessage);

                        if (!TransferResult)
                            goto ENDProgram;
                    }

                    if (bNeedUpgradeAP || !LocalVariable.VarUpgrade_Multi.bIncludeTuningCode)
                    {
                        // Start values are passed as given and the end array starts zeroed;
                        // BL_EraseTuningCode takes both arrays, and its result is not checked.
                        int[] HexStart_Address = new int[3] { 0x00, 0xF0, 0x1F };
                        int[] HexEnd_Address = new int[3];

                        ProcessTextMsg(bIsConsoleMode, $"================> Start Erase (Tuning)\r\n");
                        ProcessTextMsg(bIsConsoleMode, "Erase Tuning Code\n");
                        m_FlowClass.BL_EraseTuningCode(HexStart_Address, HexEnd_Address, ref strmessage);
                        ProcessTextMsg(bIsConsoleMode, $"================> End Erase (Tuning)\r\n");
                    }

                    // Couples the two blocks: if either one needs writing, both are written. For
                    // example, an AP CRC mismatch with a matching tuning checksum still rewrites
                    // tuning as well.
                    if (bNeedUpgradeTuning)
                    {
                        bNeedUpgradeAP = true;
                    }
                    else if (bNeedUpgradeAP)
                    {
                        bNeedUpgradeTuning = true;
                    }
                }

                // Tuning is written only if the loaded hex includes it. After the write, the
                // device checksum is read back through IsVerifyCodeSame, and a mismatch ends the
                // run before AP is touched.
                if (bNeedUpgradeTuning && LocalVariable.VarUpgrade_Multi.bIncludeTuningCode)
                {
                    ProcessTextMsg(bIsConsoleMode, "================> Start to Upgrade (Tuning)\r\n");
                    SetReadyProgram_NewV3((int)HEX.DataCode);
                    TransferResult = StartProgramCode_NewV3(HEX.DataCode, bIsConsoleMode, ref strmessage);
                    if (!TransferResult)
                        goto ENDProgram;

                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.UpdateProgressBar, (IntPtr)(int)UpgradeProgressBarStatus.Finish, (IntPtr)(int)eProgStep.Verify);
                    ProcessTextMsg(bIsConsoleMode, "Verify checksum\r\n");

                    TransferResult = IsVerifyCodeSame(StaticVar.NowExecute_Dev, HEX.DataCode, ref strmessage);
                    if (!TransferResult)
                        goto ENDProgram;

                    ProcessTextMsg(bIsConsoleMode, "================> End Upgrade (Tuning)\r\n\r\n");
                }


                if (bNeedUpgradeAP)
                {
                    ProcessTextMsg(bIsConsoleMode, "================> Start to Upgrade (AP)\r\n");
                    // The ready command carries the AP end address and CRC16 and must be sent
                    // before the packets. The CRC is read back afterwards, and that read decides
                    // the final result when the write succeeded.
                    SetReadyProgram_NewV3((int)HEX.APCode);
                    TransferResult = StartProgramCode_NewV3(HEX.APCode, bIsConsoleMode, ref strmessage);
                    if (TransferResult)
                    {
                        LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.UpdateProgressBar, (IntPtr)(int)UpgradeProgressBarStatus.Finish, (IntPtr)(int)eProgStep.Verify);
                        ProcessTextMsg(bIsConsoleMode, "Verify AP CRC\r\n");
                        TransferResult = IsVerifyCodeSame(StaticVar.NowExecute_Dev, HEX.APCode, ref strmessage);
                        ProcessTextMsg(bIsConsoleMode, "================> End Upgrade (AP)\r\n\r\n");
                    }
                }

            }

        // Cleanup runs on every path except the Wi-Fi return. Master_Mode, which records the
        // device mode, decides the branch. In AP mode it only reopens a device left in Upgrading
        // status and restarts the read monitor. In BL mode it sends the command to return to AP.
        ENDProgram:
            if (LocalVariable.FW_Upgrade_DevStatus.Master_Mode == FW_MODE.AP_MODE)
            {
                if (StaticVar.lsMain_USBDevInfo[m_iDev].NowDevStatus == DevStatus.Upgrading)
                {
                    StaticVar.lsMain_USBDevInfo[m_iDev].NowDevStatus = DevStatus.Open;
                    m_FlowClass.g_OpenReadMonitor();
                }
            }
            else if (m_FlowClass.CheckDevMode(FW_MODE.BL_MODE))
            {
                ProcessTextMsg(bIsConsoleMode, "Switch to AP Mode\r\n");
                bool bEndResult = true;
                // For HID over I2C the end command's result is not captured, so bEndResult stays
                // true and cannot fail the run. The plain path's result is ANDed into
                // TransferResult.
                if (StaticVar.lsMain_USBDevInfo[m_iDev].bIsHID_Over_I2C)
                    m_FlowClass.HID_OVER_I2C_EndProgram(ref strmessage);
                else
                    bEndResult = m_FlowClass.EndProgram(ref strmessage);

                TransferResult &= bEndResult;
                if (!bEndResult)
                    ProcessTextMsg(bIsConsoleMode, "Switching to AP Mode was a failed\r\n");

            }
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.UpdateProgressBar, (IntPtr)(int)UpgradeProgressBarStatus.Finish, (IntPtr)(int)FWStaus.Finish);

            // In check-only mode the AP line reflects TransferResult. The tuning line prints
            // "different" whenever it prints at all, because it is reached only while
            // bNeedUpgradeTuning is true.
            if (bFW_CheckOnly)
            {
                if (bNeedUpgradeAP)
                {
                    ProcessTextMsg(bIsConsoleMode, TransferResult ? "\r\nAP CRC OK!!\n" : "\r\nAP CRC different!!\n");
                }

                if (bNeedUpgradeTuning && LocalVariable.VarUpgrade_Multi.bIncludeTuningCode)
                {
                    ProcessTextMsg(bIsConsoleMode, bNeedUpgradeTuning ? "\r\nTuning Checksum different!!\n" : "\r\nTuning Checksum OK!!\n");
                }
            }
            else
            {
                // If nothing needed writing, the run counts as a success even though
                // TransferResult was never set by a write.
                if (!bNeedUpgradeAP && !bNeedUpgradeTuning)
                {
                    TransferResult = true;
                    ProcessTextMsg(bIsConsoleMode, "Don't need to upgrade.\r\n");
                }

                tmp_string = TransferResult ? "Upgrade Done!! \r\n" : "Upgrade Fail!! \r\n";
                strmessage += tmp_string;
                ProcessTextMsg(bIsConsoleMode, tmp_string);


            }

            string strSenseInfo = "";
            // The panel info is refreshed only after a successful run; the text it returns in
            // strSenseInfo is not used.
            if (TransferResult)
            {
                m_FlowClass.Update_PanelInfo(ref strSenseInfo);
            }

            return TransferResult;

        }

        /// <summary>
        /// Old procedure: decide what differs, switch to BL only if something does, write tuning
        /// and AP with padded ready commands, and return to AP mode. After that it may erase tuning
        /// and reset bridge power. Blocks are not read back after writing. A jump to ENDProgram
        /// skips the AP-mode return, the erase and the power reset.
        /// </summary>
        private bool LocalUpgrade_OldV3(bool bForceUpgrade, bool bFW_CheckOnly, bool bIsConsoleMode, ref string strmessage)
        {
            bool TransferResult = false;
            string tmp_string = "";

            bool bNeedUpgradeAP = false;
            bool bNeedUpgradeTuning = false;

            CheckNeedUpgradeAP(bForceUpgrade, bFW_CheckOnly, out bNeedUpgradeAP, out bNeedUpgradeTuning, out tmp_string);

            // Decides both the bridge flag of the ready command and whether PowerReset runs; it
            // stays at this value for the whole method.
            bool bIsBridgeHID = false;

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.AddTextMsg, (IntPtr)(int)FWStaus.Done, "");
            if (bFW_CheckOnly)
            {
                strmessage += tmp_string;
                TransferResult = (!bNeedUpgradeAP && !bNeedUpgradeTuning);
            }
            else
            {
                if (bNeedUpgradeTuning || bNeedUpgradeAP)
                {
                    if (Wifi_Var.useWifi)
                        return m_FlowClass.RemoteUpgrade(bForceUpgrade, bFW_CheckOnly, bIsConsoleMode, ref strmessage);

                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.UpdateProgressBar, (IntPtr)(int)UpgradeProgressBarStatus.Finish, (IntPtr)(int)eProgStep.Erase);
                    if (m_FlowClass.CheckDevMode(FW_MODE.AP_MODE))
                    {
                        ProcessTextMsg(bIsConsoleMode, "Switch to BL Mode\r\n");
                        if (StaticVar.lsMain_USBDevInfo[m_iDev].bIsHID_Over_I2C)
                            TransferResult = m_FlowClass.HID_OVER_I2C_BeginProgram(ref strmessage);
                        else
                            TransferResult = m_FlowClass.BeginProgram(ref strmessage);

                        if (!TransferResult)
                            goto ENDProgram;
                    }

                }

                // A tuning need forces an AP rewrite, but not the other way round. The tuning
                // write itself happens only when the hex includes tuning code.
                if (bNeedUpgradeTuning)
                {
                    bNeedUpgradeAP = true;

                    if (LocalVariable.VarUpgrade_Multi.bIncludeTuningCode)
                    {
                        ProcessTextMsg(bIsConsoleMode, "================> Start Upgrade (Tuning)\r\n");
                        // The ready command must succeed before any packets are sent. On the
                        // bridge path it waits for the device interrupt, so a timeout there stops
                        // the run with a SetReadyProgram error.
                        TransferResult = SetReadyProgram_OldV3((int)HEX.DataCode, iMaxPacketSize, bIsBridgeHID, ref strmessage);
                        if (!TransferResult)
                        {
                            tmp_string = $"[{((HEX)HEX.DataCode).ToString()}] SetReadyProgram Fail!\n";
                            strmessage += tmp_string;
                            ProcessTextMsg(bIsConsoleMode, tmp_string);
                            goto ENDProgram;
                        }
                        TransferResult = StartProgramCode_OldV3(HEX.DataCode, bIsConsoleMode, ref strmessage);

                        if (!TransferResult)
                            goto ENDProgram;

                        LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.UpdateProgressBar, (IntPtr)(int)UpgradeProgressBarStatus.Finish, (IntPtr)(int)eProgStep.Verify);

                        ProcessTextMsg(bIsConsoleMode, "================> End Upgrade (Tuning)\r\n");
                    }
                }

                if (bNeedUpgradeAP)
                {
                    ProcessTextMsg(bIsConsoleMode, "================> Start Upgrade (AP)\r\n");
                    // Moves the progress display to the verify step before the AP write starts;
                    // this procedure does no separate read-back.
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.UpdateProgressBar, (IntPtr)(int)UpgradeProgressBarStatus.Finish, (IntPtr)(int)eProgStep.Verify);
                    TransferResult = SetReadyProgram_OldV3((int)HEX.APCode, iMaxPacketSize, bIsBridgeHID, ref strmessage);
                    if (!TransferResult)
                    {
                        tmp_string = $"[{((HEX)HEX.APCode).ToString()}] SetReadyProgram Fail!\n";
                        strmessage += tmp_string;
                        ProcessTextMsg(bIsConsoleMode, tmp_string);
                        goto ENDProgram;
                    }
                    TransferResult = StartProgramCode_OldV3(HEX.APCode, bIsConsoleMode, ref strmessage);
                    if (!TransferResult)
                        goto ENDProgram;

                    ProcessTextMsg(bIsConsoleMode, "================> End Upgrade (AP)\r\n");
                }


                // Reached after the writes, and also when nothing needed writing. TransferResult
                // is overwritten by the end command's result, for HID over I2C as well.
                if (m_FlowClass.CheckDevMode(FW_MODE.BL_MODE))
                {
                    ProcessTextMsg(bIsConsoleMode, "Switch to AP Mode\r\n");
                    if (StaticVar.lsMain_USBDevInfo[m_iDev].bIsHID_Over_I2C)
                        TransferResult = m_FlowClass.HID_OVER_I2C_EndProgram(ref strmessage);
                    else
                        TransferResult = m_FlowClass.EndProgram(ref strmessage);

                    if (!TransferResult)
                        ProcessTextMsg(bIsConsoleMode, "Switching to AP mode was a failed\r\n");
                }

                // Without tuning code in the hex, the tuning area is erased only after the device
                // is back in AP mode and every step so far succeeded, using the AP-mode erase
                // command.
                if (TransferResult && !LocalVariable.VarUpgrade_Multi.bIncludeTuningCode)
                {
                    ProcessTextMsg(bIsConsoleMode, "================> Start Erase (Tuning)\r\n");

                    ProcessTextMsg(bIsConsoleMode, $"Erase Tuning Code\n");
                    TransferResult &= m_FlowClass.AP_EraseTuningCode(ref strmessage);

                    ProcessTextMsg(bIsConsoleMode, "================> End Erase (Tuning)\r\n");
                }

                // Power is cycled only for a bridge device, when the tool is not in RawData mode
                // and the bridge settings ask for it.
                if ((StaticVar._ITSTool_Var != enMode.RawData) && LocalVariable.BriSettings_Var.bBridges_Pwr_Reset)
                {
                    if (bIsBridgeHID)
                        PowerReset(ref strmessage, bIsConsoleMode);
                }
            }

        ENDProgram:
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.UpdateProgressBar, (IntPtr)(int)UpgradeProgressBarStatus.Finish, (IntPtr)(int)FWStaus.Finish);
            if (bFW_CheckOnly)
            {
                if (bNeedUpgradeAP)
                {
                    tmp_string = TransferResult ? "\r\nAP Checksum OK!!" : "\r\nAP Checksum different!!";
                    ProcessTextMsg(bIsConsoleMode, tmp_string);
                }

                if (bNeedUpgradeTuning && LocalVariable.VarUpgrade_Multi.bIncludeTuningCode)
                {
                    tmp_string = bNeedUpgradeTuning ? "\r\nTuning Checksum different!!" : "\r\nTuning Checksum OK!!";
                    ProcessTextMsg(bIsConsoleMode, tmp_string);
                }
            }
            else
            {
                // Nothing needed writing: in AP mode TransferResult was still false here, so it is
                // forced true and reported as such.
                if (!bNeedUpgradeAP && !bNeedUpgradeTuning)
                {
                    TransferResult = true;
                    tmp_string = "Don't need to upgrade.\r\n";
                    strmessage += tmp_string;
                    ProcessTextMsg(bIsConsoleMode, tmp_string);
                }

                tmp_string = TransferResult ? "Upgrade Done!! \r\n" : "Upgrade Fail!! \r\n";
                strmessage += tmp_string;
                ProcessTextMsg(bIsConsoleMode, tmp_string);

            }

            return TransferResult;
        }

        /// <summary>
        /// Leaves test mode, switches bridge power with BridgePowerControl, reinitialises the
        /// protocol, then polls busy up to 20 times at the 100 interval. A timeout is only
        /// reported; the caller's result is not changed.
        /// </summary>
        private void PowerReset(ref string strmessage, bool bIsConsoleMode)
        {
            int RetryTime = 20;
            m_FlowClass.SetTestMode(Command._SWITCH.Dis, 200);
            m_FlowClass.BridgePowerControl(Bridge.ON_OFF, 1000);
            m_FlowClass.vfProtocolInit();
            if (!m_FlowClass.PollingBusy(RetryTime, 100, false))
            {
                strmessage += "[Bridge Power] PollingBusy Timeout\r\n";
                ProcessTextMsg(bIsConsoleMode, "[Bridge Power] PollingBusy Timeout\r\n");
            }
        }

        /// <summary>
        /// LocalUpgrade is the entry the base class drives; only the MCU test below decides between
        /// the two procedures.
        /// </summary>
        protected override bool LocalUpgrade(bool bForceUpgrade, bool bFW_CheckOnly, bool bIsConsoleMode, ref string strmessage)
        {
            if (ThirdPartyTools.EnumTool.IsEnumDefined<OldV3_MCU>(LocalVariable.Var_Multi.DevPanelInfo.MCU))
                return LocalUpgrade_OldV3(bForceUpgrade, bFW_CheckOnly, bIsConsoleMode, ref strmessage);

            return LocalUpgrade_NewV3(bForceUpgrade, bFW_CheckOnly, bIsConsoleMode, ref strmessage);
        }

        /// <summary>
        /// Streams the whole block in packets from offset 0. After each WriteData it waits 2 ms and
        /// polls busy before moving on. Any write failure or busy timeout returns false with a
        /// message, without further cleanup. Progress percentages go to the main form or to the
        /// console.
        /// </summary>
        private bool StartProgramCode_NewV3(HEX HexCodeType, bool bIsConsoleMode, ref string strmessage)
        {
            // On an HID interface, ack mode is switched on once before the loop, and the interrupt
            // flag is cleared before each packet.
            bool bSetInt = (StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType == DEV_INTERFACE_TYPE.HID);
            int _iTransferType = (int)HexCodeType;

            if (!bIsConsoleMode)
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.Process_Bar_Exit_Loop, (IntPtr)100, (IntPtr)m_iDev);

            int SizeCount = 0;
            bool bIshaveData = true;
            UInt32 iNowTransAddress = 0x00;
            // The loop ends by comparing against the length of the block's data array, not against
            // its stated BlockSize.
            int iHexLength = LocalVariable.VarUpgrade_Multi.CodeBlock[_iTransferType].OneBlockData.Length;

            if (bSetInt)
                m_FlowClass.Switch_AckMode_API(true);
            do
            {
                // While the Parameters Setting tool is running, a device that leaves Open status
                // aborts the write at the next packet. It returns false with no message.
                if (StaticVar.NowExecuteTool == enToolName.ParametersSetting)
                {
                    if (StaticVar.lsMain_USBDevInfo[m_iDev].NowDevStatus != DevStatus.Open)
                        return false;
                }

                if (bSetInt)
                    LocalVariable.Var_Multi.g_IntFlag = false;

                // SizeCount returns how many bytes this packet took, and the next write starts
                // that much further on.
                if (!m_FlowClass.WriteData(LocalVariable.VarUpgrade_Multi.CodeBlock[_iTransferType].OneBlockData, (int)iNowTransAddress, iMaxPacketSize, ref SizeCount))
                {
                    String tmp_string = String.Format("[{0}] Start to Program Code Failure!\r\n", ((HEX)HexCodeType).ToString());
                    strmessage += tmp_string;

                    if (!bIsConsoleMode)
                        LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.AddTextMsg, (IntPtr)0, tmp_string);
                    else
                        LocalVariable.Var_Multi.MultiDev_SendMSG(bIsConsoleMode, ThirdPartyTools._ITS_Console_.MsgType.Message, tmp_string);

                    return false;
                }

                MyTool.Delay_ms(2);
                int iTimeout = 300;
                // Busy is polled up to 300 times at the 10 interval before the packet counts as
                // failed.
                if (!m_FlowClass.PollingBusy(iTimeout, 10, false))
                {
                    string tmp_string = string.Format("[{0}] Checkbusy time out!\n", ((HEX)HexCodeType).ToString());
                    strmessage += tmp_string;

                    if (!bIsConsoleMode)
                        LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.AddTextMsg, (IntPtr)0, tmp_string);
                    else
                        LocalVariable.Var_Multi.MultiDev_SendMSG(bIsConsoleMode, ThirdPartyTools._ITS_Console_.MsgType.Message, tmp_string);

                    return false;
                }

                iNowTransAddress += (UInt32)SizeCount;
                bIshaveData = (iNowTransAddress < iHexLength);
                // Multiplying as a long keeps address × 100 from overflowing int for large blocks.
                // For a 1000-byte block with 32-byte packets, the first packet reports 3% and the
                // last 100%.
                int EmployeeCount = (int)(((long)iNowTransAddress * 100) / iHexLength);
                String ProcessMsg = $"{(int)TestItemNameDefine.FirmwareUpgrade}:{m_iDev}";

                if (!bIsConsoleMode)
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.Process_Bar_Control, (IntPtr)EmployeeCount, ProcessMsg);
                else
                    LocalVariable.Var_Multi.MultiDev_SendMSG(bIsConsoleMode, ThirdPartyTools._ITS_Console_.MsgType.Progress, ThirdPartyTools._ITS_Console_.BarEmployee.First, EmployeeCount);


            } while (bIshaveData);

            if (!bIsConsoleMode)
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.AddTextMsg, (IntPtr)0, "");
            else
                LocalVariable.Var_Multi.MultiDev_SendMSG(bIsConsoleMode, ThirdPartyTools._ITS_Console_.MsgType.Message, "");


            return true;
        }

        /// <summary>
        /// Writes the block in 0xFF-filled packets. After the last one it sends an extra 31-byte
        /// 0xFF write, matching the 31 bytes that SetReadyProgram_OldV3 adds to the expected end
        /// address and checksum. A failed write breaks out of the loop, so the "[Done]" line is
        /// still posted before the failure message.
        /// </summary>
        private bool StartProgramCode_OldV3(HEX HexCodeType, bool bIsConsoleMode, ref string strmessage)
        {
            bool TransferResult = false;
            int _iTransferType = (int)HexCodeType;
            // Fixed at false, so the ack-mode, interrupt-pin and listen setup below and the pin
            // restore after the loop are skipped.
            bool bSetInt = false;

            if (!bIsConsoleMode)
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.Process_Bar_Exit_Loop, (IntPtr)100, (IntPtr)m_iDev);

            int iPacketSize = 0;
            bool bIshaveData = true;
            UInt32 iNowTransAddress = 0x00;
            int iHexLength = LocalVariable.VarUpgrade_Multi.CodeBlock[_iTransferType].OneBlockData.Length;

            if (bSetInt)
            {
                m_FlowClass.Switch_AckMode_API(false);
                m_FlowClass.SetBridge_INT_Status_API(GPIO_PIN_TYPE.HIGH);
                m_FlowClass.Start_ListenInterrupt_API(enInt_InDataType.ProtocolV3);
            }

            do
            {
                if (StaticVar.NowExecuteTool == enToolName.ParametersSetting)
                {
                    if (StaticVar.lsMain_USBDevInfo[m_iDev].NowDevStatus != DevStatus.Open)
                        return false;
                }

                if (bSetInt)
                    LocalVariable.Var_Multi.g_IntFlag = false;

                TransferResult = m_FlowClass.WriteData_Fill_0XFF(LocalVariable.VarUpgrade_Multi.CodeBlock[_iTransferType].OneBlockData, (int)iNowTransAddress, iMaxPacketSize, ref iPacketSize, bSetInt);

                if (!TransferResult)
                    break;

                iNowTransAddress = iNowTransAddress + (uint)iPacketSize;
                bIshaveData = iNowTransAddress < iHexLength ? true : false;

                // The trailing 31-byte fill is sent only once, after the final data packet; if it
                // fails, the whole transfer fails.
                if (!bIshaveData)
                {
                    TransferResult = m_FlowClass.WriteData_31Byte_0XFF(bSetInt);
                    if (!TransferResult)
                        break;
                }

                // Same percentage as the new path: with 1000 bytes and 32-byte packets, the first
                // packet shows 3%.
                int iIntx = (int)((long)iNowTransAddress * 100 / iHexLength);
                string tmp_string = $"{(int)TestItemNameDefine.FirmwareUpgrade}:{m_iDev}";
                if (!bIsConsoleMode)
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.Process_Bar_Control, (IntPtr)iIntx, tmp_string);
                else
                    LocalVariable.Var_Multi.MultiDev_SendMSG(bIsConsoleMode, ThirdPartyTools._ITS_Console_.MsgType.Progress, ThirdPartyTools._ITS_Console_.BarEmployee.First, iIntx);

            } while (bIshaveData);

            if (bSetInt)
            {
                m_FlowClass.SetBridge_INT_Status_API(GPIO_PIN_TYPE.Wait_Key);
            }

            if (!bIsConsoleMode)
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.AddTextMsg, (IntPtr)0, "[Done]\r\n");
            else
                LocalVariable.Var_Multi.MultiDev_SendMSG(bIsConsoleMode, ThirdPartyTools._ITS_Console_.MsgType.Message, "[Done]\r\n");


            if (!TransferResult)
            {
                string tmp_string = string.Format("[{0}] Failed programming!\n", ((HEX)HexCodeType).ToString());
                strmessage += tmp_string;

                if (!bIsConsoleMode)
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle, enWM_MSG.AddTextMsg, (IntPtr)0, tmp_string);
                else
                    LocalVariable.Var_Multi.MultiDev_SendMSG(bIsConsoleMode, ThirdPartyTools._ITS_Console_.MsgType.Message, tmp_string);

            }

            return TransferResult;
        }

        /// <summary>
        /// In AP mode a forced upgrade marks AP for writing, and marks tuning only if the hex
        /// includes tuning code. Otherwise AP is marked when its verify code differs, and tuning is
        /// checked only when this is not a check-only run. Outside AP mode, for example a device
        /// already in BL, both are marked, since the firmware cannot be queried.
        /// </summary>
        private void CheckNeedUpgradeAP(bool bForceUpgrade, bool bFW_CheckOnly, out bool bNeedUpgradeAP, out bool bNeedUpgradeTuning, out string tmp_string)
        {
            bNeedUpgradeAP = false;
            bNeedUpgradeTuning = false;
            tmp_string = "";

            if (m_FlowClass.CheckDevMode(FW_MODE.AP_MODE))
            {
                if (bForceUpgrade)
                {
                    bNeedUpgradeAP = true;
                    bNeedUpgradeTuning = LocalVariable.VarUpgrade_Multi.bIncludeTuningCode;
                }
                else
                {
                    // tmp_string is passed non-null, so the verify messages for AP and then tuning
                    // are gathered into it for the caller.
                    bNeedUpgradeAP = !IsVerifyCodeSame(StaticVar.NowExecute_Dev, HEX.APCode, ref tmp_string);
                    bNeedUpgradeTuning = false;
                    if (!bFW_CheckOnly)
                    {
                        bNeedUpgradeTuning = !IsVerifyCodeSame(StaticVar.NowExecute_Dev,HEX.DataCode, ref tmp_string);
                    }
                }
            }
            else
            {
                bNeedUpgradeAP = true;
                bNeedUpgradeTuning = true;
            }
        }

        #region ///V3 New command
        /// <summary>
        /// Sends the "TT:AAAAAA:CCCCCC" ready command before the old-style packet stream. It holds
        /// the block type, the end address after padding, and the checksum including that padding.
        /// On the bridge path success depends on the device interrupt; otherwise the result is
        /// always true.
        /// </summary>
        private bool SetReadyProgram_OldV3(int iCodeType, int iSize, bool bIsBridge, ref string strmessage)
        {
            // Address just past the real data end; the padding below is added to it.
            UInt32 Address_1 = LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeType].HexRealData_EndAddress + 1;
            int ireminder = (LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeType].BlockSize % iMaxPacketSize);
            // The pad brings the last packet up to a full iMaxPacketSize, plus the 31 trailing
            // bytes. For BlockSize 1000 with 32-byte packets: 1000 % 32 = 8, so iAlign = 24 + 31 =
            // 55. A BlockSize of 1024 has no remainder and gives 31.
            int iAlign = ireminder == 0 ? 31 : (iMaxPacketSize - ireminder) + 31; //31 corrects locating for Bridge
            // Each pad byte is 0xFF and adds 255 to the expected checksum: 55 pad bytes add 14025,
            // and 31 add 7905.
            int verifyCode = (0xFF * iAlign) + LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeType].Block_Checksum;
            Address_1 = Address_1 + (uint)iAlign;
            // For a bridge, bit 7 is set on the type byte, so type 1 goes out as 81.
            int iDevType = bIsBridge ? iCodeType | 0x80 : iCodeType;

            // Each field is masked to 24 bits and printed as upper-case hex, high byte first. Type
            // 1 with address 0x012345 and code 0x00ABCD gives "01:012345:00ABCD"; bits above 23
            // are dropped.
            string cmd = $"{iDevType:X2}:{((Address_1 & 0xFF0000) >> 16):X2}{((Address_1 & 0xFF00) >> 8):X2}{(Address_1 & 0xFF):X2}:{((verifyCode & 0xFF0000) >> 16):X2}{((verifyCode & 0xFF00) >> 8):X2}{((verifyCode) & 0xFF):X2}";

            bool result = false;
            if (bIsBridge)
            {
                // The interrupt pin is set high and listening starts before the command is sent,
                // so the reply cannot be missed. The wait allows 10000, and the pin returns to
                // Wait_Key whatever the outcome.
                m_FlowClass.SetBridge_INT_Status_API(GPIO_PIN_TYPE.HIGH);
                m_FlowClass.Start_ListenInterrupt_API(enInt_InDataType.ProtocolV3);
                m_FlowClass.Set_EnabledAP(cmd);
                int Timeout = 10000;
                result = m_FlowClass.Wait_INT_Even(ref Timeout, true);
                m_FlowClass.SetBridge_INT_Status_API(GPIO_PIN_TYPE.Wait_Key);
            }
            else
            {
                // Without a bridge, nothing is read back; the command is framed by two 10 ms
                // delays and success is assumed.
                m_FlowClass.Set_Delay_ms_API(10);
                m_FlowClass.Set_EnabledAP(cmd);
                m_FlowClass.Set_Delay_ms_API(10);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// New-style ready command: no padding, and no result is returned. Tuning sends its
        /// checksum and AP sends its CRC16 in the same "TT:AAAAAA:CCCCCC" layout. Any failure shows
        /// up only in the later packet writes or verify step.
        /// </summary>
        private void SetReadyProgram_NewV3(int iCodeType)
        {
            UInt32 Address_1 = LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeType].HexRealData_EndAddress + 1;
            string strCMD = "";
            if (iCodeType == (int)HEX.DataCode) //Tuning
            {
                int verifyCode = LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeType].Block_Checksum;
                strCMD = $"{iCodeType:X2}:{((Address_1 & 0xFF0000) >> 16):X2}{((Address_1 & 0xFF00) >> 8):X2}{(Address_1 & 0xFF):X2}:{((verifyCode & 0xFF0000) >> 16):X2}{((verifyCode & 0xFF00) >> 8):X2}{((verifyCode) & 0xFF):X2}";

            }
            else //AP
            {
                uint CRC16 = LocalVariable.VarUpgrade_Multi.CodeBlock[iCodeType].Block_CRC16;
                // A 16-bit CRC fills only the low four hex digits, so the top byte prints as 00;
                // CRC 0x1234 gives "001234".
                strCMD = $"{iCodeType:X2}:{((Address_1 & 0xFF0000) >> 16):X2}{((Address_1 & 0xFF00) >> 8):X2}{(Address_1 & 0xFF):X2}:{((CRC16 & 0xFF0000) >> 16):X2}{((CRC16 & 0xFF00) >> 8):X2}{((CRC16) & 0xFF):X2}";
            }

            m_FlowClass.Set_EnabledAP(strCMD);
        }
        #endregion
    }
}
