/*
 * Firmware-upgrade and CDC test steps for the touch controller, built on shared state in
 * LocalVariable and StaticVar, with low-level commands sent through m_MethodClass. The upgrade
 * side checks the hex file's IC name against the device and moves dual-USB or HID-over-I2C devices
 * into and out of programming mode, recording the result in NowDevStatus and
 * FW_Upgrade_DevStatus.Master_Mode. It also sets slave IDs with an acknowledge wait, compares
 * checksums, and sends 31-byte data packets padded with 0xFF. The CDC side reads INI settings into
 * parameter arrays, resets the max/min and pen buffers, and sends mutual requests to the short or
 * mutual reader. Many virtual members are defaults that only return a fixed result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ThirdPartyTools;
using static CommonExt.V6_CDC_MODE_Define;
using CommonExt;
using static FuncMethodCmd.Command;
using static CommonExt.V3_CDC_MODE_Define;
namespace FuncMethodCmd.CommandFlow
{
    public partial class FlowClass
    {
        /// <summary>
        /// try to compare firmware by kernel version from hex file and FW. true -> Pass
        /// </summary>
        /// <param name="strmessage">Log</param>
        public bool vbCheckFWFormat(ref string strmessage)
        {
            bool bResult = true;
            string strICVersion = "";

            try
            {
                byte[] DevVersion;
                // Reads the device's kernel version into DevVersion. That buffer later supplies
                // the IC name.
                this.Get_KernelVersion_API(LocalVariable.FW_Upgrade_DevStatus.Master_Mode, out DevVersion);
                //AP area
                int iHexendAddr = LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.iHexInfo_StartAddr;
                // Subtracting the first code block's start address turns the absolute info address
                // into an index into OneBlockData. For example, info at 0x2000 in a block starting
                // at 0 reads bytes 0x2000 to 0x2007.
                int iStartAddr = (int)LocalVariable.VarUpgrade_Multi.CodeBlock[0].StartAddress;
                byte[] fwHexData = LocalVariable.VarUpgrade_Multi.CodeBlock[0].OneBlockData;
                // Bytes +2, +1 and +0 become major.minor.build, so the memory-map version is
                // stored low byte first. An index outside the block throws, and the catch below
                // handles it.
                Version HexVersion = new Version(fwHexData[iHexendAddr - iStartAddr + 2],
                        fwHexData[iHexendAddr - iStartAddr + 1],
                        fwHexData[iHexendAddr - iStartAddr + 0]);

                // With kernel info, five ASCII bytes follow "ILI". Otherwise two bytes are printed
                // high then low, so DevVersion[1]=0x23 and DevVersion[0]=0x12 give "ILI2312".
                if (LocalVariable.Var_Multi.bUseKernelInfo)
                    strICVersion = string.Format("ILI{0}", StringTool.ASCIIToString(DevVersion, 0, 5));// ILI2312AC for Boot and Kernel version format
                else
                    strICVersion = string.Format("ILI{0:X2}{1:X2}", DevVersion[1], DevVersion[0]);

                // Both names go through the same ILIxxxx_To_ILIxxxxS step before the exact string
                // comparison, so they are compared in one form.
                strICVersion = ILIxxxx_To_ILIxxxxS(strICVersion);

                // From MemoryMapping_102 on, the hex stores the MCU name as five ASCII bytes at
                // +6. Older maps store it as two bytes at +7 and +6, printed high byte first like
                // the device name.
                if (HexVersion >= Ver.MemoryMapping_102)
                    LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU = string.Format("ILI{0}", StringTool.ASCIIToString(fwHexData, iHexendAddr - iStartAddr + 6, 5));
                else
                    LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU =
                        string.Format("ILI{0:X2}{1:X2}", fwHexData[iHexendAddr - iStartAddr + 7], fwHexData[iHexendAddr - iStartAddr + 6]);

                LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU = ILIxxxx_To_ILIxxxxS(LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU);

                // The comparison is ordinal and case-sensitive. A mismatch appends both names to
                // strmessage and returns false.
                if (LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU != strICVersion)
                {
                    strmessage += "Failed!!\r\nIC Version and hex files version mismatch!\r\n";
                    strmessage = strmessage + string.Format("IC Version : {0:X}, hex files IC Version : {1:X}\r\n",
                        strICVersion, LocalVariable.VarUpgrade_Multi.HEX_Panel_Info.Hex_MCU);
                    bResult = false;
                }
            }
            catch
            {
                // Any exception in the block lands here, including a missing code block or a short
                // data array. The method then returns false with only this text added.
                strmessage += "Hex Format Error!!!";
                bResult = false;
            }

            return bResult;
        }



        /// <summary>
        /// Default that reports failure. An override supplies the real sequence.
        /// </summary>
        public virtual bool BeginProgram(ref string strmessage)
        {
            return false;
        }




        public virtual bool HID_OVER_I2C_BeginProgram(ref string strmessage)
        {
            return false;
        }




        public bool HID_BeginProgram_DualUSB(ref string strmessage)
        {
            // FW mode !! : FW_MODE.Master_Mode and FW_MODE.Slave_Mode should BOTH be FW_MODE.Slave_Mode
            //              because that there is no need to switch mode while reset because of FW issue (v1.0.45.29)
            //              If FW_MODE is Bootloader, then Switch mode.

            bool bCheckFWMode = this.HID_Switch_FW_Mode_DualUSB(FW_MODE.Slave_Mode);
            // If the switch fails, the method returns before NowDevStatus or Master_Mode is
            // touched.
            if (!bCheckFWMode) return false;

            // Window messages to the forms are skipped in ProductionTest mode. The same rule
            // applies to every MultiDev_SendMSG call below.
            if (StaticVar._ITSTool_Var != enMode.ProductionTest)
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle,
                                enWM_MSG.WM_MsgReadDevInfo, (IntPtr)7, (IntPtr)2);

            // Confirms the mode after the switch. From here on the flag holds the result of this
            // check.
            if (bCheckFWMode) bCheckFWMode = this.CheckDevMode_DualUSB(FW_MODE.Slave_Mode);

            // 改狀態 : Master & Slave -> PAGE_PRE
            StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus = DevStatus.PAGE_PRE;
            // NowDevStatus becomes PAGE_PRE even when the check failed. Master_Mode records
            // Slave_Mode on success and BL_MODE otherwise.
            LocalVariable.FW_Upgrade_DevStatus.Master_Mode = bCheckFWMode ? FW_MODE.Slave_Mode : FW_MODE.BL_MODE;

            return bCheckFWMode;
        }





        /// <summary>
        /// Leaves programming mode for HID over I2C by asking Switch_FW_Mode for BL_MODE. If that
        /// fails, it returns false at once.
        /// </summary>
        public virtual bool HID_OVER_I2C_EndProgram(ref string strmessage)
        {
            // Set Normal Mode
            bool bCheckFWMode = Switch_FW_Mode(FW_MODE.BL_MODE, ref strmessage, 0);
            if (!bCheckFWMode) return false;

            // CHIP Reset
            if (StaticVar._ITSTool_Var != enMode.ProductionTest)
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle,
                                enWM_MSG.WM_MsgReadDevInfo, (IntPtr)7, (IntPtr)2);

            // Waits one second so the device can restart before its mode is read back.
            MyTool.Delay_ms(1000);

            // 1 second, Check FW mode
            bCheckFWMode = CheckDevMode(FW_MODE.BL_MODE);

            // 改狀態 : Master & Slave -> PAGE_NORMAL
            StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus = DevStatus.PAGE_NORMAL;
            // On success Master_Mode becomes BL_MODE, and on failure it becomes Slave_Mode. That
            // value is then sent to the main form as the page to show.
            LocalVariable.FW_Upgrade_DevStatus.Master_Mode = bCheckFWMode ? FW_MODE.BL_MODE : FW_MODE.Slave_Mode;

            // 把Touch Mode改為正常使用
            if (StaticVar._ITSTool_Var != enMode.ProductionTest)
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle,
                        enWM_MSG.WM_MsgChangePage, (IntPtr)(int)LocalVariable.FW_Upgrade_DevStatus.Master_Mode, (IntPtr)0);

            return bCheckFWMode;
        }




        /// <summary>
        /// Leaves programming mode on a dual-USB device. Success is judged only by the final mode
        /// check, not by the switch call.
        /// </summary>
        public bool HID_EndProgram_DualUSB(ref string strmessage)
        {
            if (StaticVar._ITSTool_Var != enMode.ProductionTest)
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.FirmwareUpgradeFormHandle,
                                enWM_MSG.WM_MsgReadDevInfo, (IntPtr)7, (IntPtr)2);

            // Set Normal Mode
            this.HID_Switch_FW_Mode_DualUSB(FW_MODE.BL_MODE);
            // Because this flag is fixed at true, the early return never fires and Master_Mode
            // below always becomes BL_MODE.
            bool bCheckFWMode = true;
            if (!bCheckFWMode) return false;

            // 改狀態 : Master & Slave -> PAGE_NORMAL
            StaticVar.lsMain_USBDevInfo[m_iSelectedDev].NowDevStatus = DevStatus.PAGE_NORMAL;
            LocalVariable.FW_Upgrade_DevStatus.Master_Mode = bCheckFWMode ? FW_MODE.BL_MODE : FW_MODE.Slave_Mode;

            // 把Touch Mode改為正常使用
            if (StaticVar._ITSTool_Var != enMode.ProductionTest)
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle,
                        enWM_MSG.WM_MsgChangePage, (IntPtr)(int)LocalVariable.FW_Upgrade_DevStatus.Master_Mode, (IntPtr)0);

            // 1 second, Check FW mode
            MyTool.Delay_ms(1000);
            // This first check starts the recovery path when the device is not yet in BL_MODE.
            bool bCheck = CheckDevMode_DualUSB(FW_MODE.BL_MODE);

            // double check
            if (!bCheck)
            {
                // Recovery waits 100 ms and resets through ResetByEn_DualUSB. It then waits 500 ms
                // and requests BL_MODE again before the last check.
                MyTool.Delay_ms(100);
                m_MethodClass.ResetByEn_DualUSB();
                MyTool.Delay_ms(500);
                this.HID_Switch_FW_Mode_DualUSB(FW_MODE.BL_MODE);
            }

            // FW_Mode true = Bootloader_Mode. (v1.0.45.29)
            return CheckDevMode_DualUSB(FW_MODE.BL_MODE);
        }

        /// <summary>
        /// Builds a bit mask with the lowest iSlaveCnts bits set, which equals 2^n - 1. For
        /// example, 3 gives 1+2+4 = 7, and zero or negative gives 0. Counts above 31 wrap, because
        /// C# masks int shift counts to five bits.
        /// </summary>
        public int Transform_ALL_SLAVE_ID(int iSlaveCnts)
        {
            if (iSlaveCnts <= 0) { return 0; }

            // Accumulates the mask one bit per slave.
            int t = 0;
            for (int i = 0; i < iSlaveCnts; i++)
            {
                t = t + (1 << i);
            }
            return t;
        }

        /// <summary>
        /// Sends the slave-ID command to every IC after the first and waits for an acknowledge. If
        /// the normal wait fails, it falls back to busy polling.
        /// </summary>
        public bool Set_SlaveID(DEV_INTERFACE_TYPE DevType, int iCMD, ref string strmessage)
        {
            // IO Addr. v1.4.5.3
            int iSlaveCnts = LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts - 1;

            // The payload is the slave mask followed by the command. For example, three ICs give
            // two slaves, so the mask is 3.
            int[] DataBlock = new int[] { this.Transform_ALL_SLAVE_ID(iSlaveCnts), iCMD };

            // The wait is armed before the command is sent, so an acknowledge that arrives quickly
            // is not missed.
            int iWaitAckTimeout = 3000;

            // On I2C the interrupt listener is started. Other interfaces set the wait-ack flag
            // instead.
            if (isI2C(DevType))
                this.Start_ListenInterrupt_API(enInt_InDataType.WaitIntRelease, iWaitAckTimeout);
            else
                this.SetWaitAckFlag(iWaitAckTimeout);

            //Set Touch Slave ID
            m_MethodClass.Set_SlaveID(DataBlock);
            // USB_BRIDGE waits on the interrupt event. Other interfaces use WaitAck with the same
            // 3000 ms timeout.
            bool bCheckACKResult = DevType == DEV_INTERFACE_TYPE.USB_BRIDGE ? this.Wait_INT_Even(ref iWaitAckTimeout, false)// (v2.4.8.3 SPI always go in I2C function)
                                                                                : WaitAck(iWaitAckTimeout, ref strmessage);

            // On a failed first acknowledge, PollingBusy runs with 100 and 10 and accepts the
            // listed status values.
            if (!bCheckACKResult)
            {
                // v2.4.8.3 SPI first command may be fail.
                iWaitAckTimeout = 100;
                // Only a failure here aborts the method.
                bCheckACKResult = this.PollingBusy(iWaitAckTimeout, 10, new List<int> { 82, 80 });
                if (!bCheckACKResult)
                {
                    // The text always reports 4000 ms, whatever timeouts were actually used.
                    strmessage += string.Format("Set SlaveID Timeout, {0}ms\r\n", 4000);
                    return false;
                }

            }

            return bCheckACKResult;
        }

        /// <summary>
        /// Compares the second IC's AP-code checksum with the last code block's checksum. The
        /// result goes to the caller and to the UI or console.
        /// </summary>
        public bool IsVerifyCodeSame_DualUSB(ref string strmessage)
        {
            bool bResult = false;
            // If no M2 device exists, the method returns false without reading anything or adding
            // a message.
            if (!LocalVariable.VarUpgrade_Multi.bDualIC_M2_Exist)
                return bResult;

            // Get M2 CheckSum
            string strRevData = "";
            m_MethodClass.Read_DualUSB_Checksum_C7(200, out strRevData);
            // The reply is parsed as hex, so "1A2B" gives 6699. A reply that is not hex text
            // throws here, and this method does not catch it.
            int iRevChkSum = Convert.ToInt32(strRevData, 16);

            // 跟HEX檔做比較
            string strDispResult = "";
            int iBlockCnts = LocalVariable.VarUpgrade_Multi.CodeBlock.Count;
            // The last entry in CodeBlock holds the checksum used for the comparison.
            if (iRevChkSum == LocalVariable.VarUpgrade_Multi.CodeBlock[iBlockCnts - 1].Block_Checksum)
            {
                strDispResult = "Same";
                bResult = true;
            }
            else
            {
                strDispResult = "Different";
                bResult = false;
            }

            // Only "Same" or "Different" is appended to strmessage. The detailed line goes through
            // MultiDev_SendMSG.
            strmessage += strDispResult;

            string strMsg = string.Format("[M2V] APCode CheckSum : IC = 0x{0:X}, Hex = 0x{1:X} ( {2} )\r\n",
                                iRevChkSum, LocalVariable.VarUpgrade_Multi.CodeBlock[iBlockCnts - 1].Block_Checksum, strDispResult);

            object[] objSend;
            // Without a console, the message goes to the upgrade form as a checksum window
            // message. With a console, it is sent as a debug message.
            if (!StaticVar.bIsConsole_present)
                objSend = new object[] { StaticVar.FirmwareUpgradeFormHandle,
                                        enWM_MSG.WM_MsgCheckChecksum, (IntPtr)(0), strMsg };
            else
                objSend = new object[] { ThirdPartyTools._ITS_Console_.MsgType.messager_dbg, strMsg };

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.bIsConsole_present, objSend);

            return bResult;
        }

        public bool Get_AP_CRC_C7_API(int iIC_Counts, out string strReturnData)
        {
            return m_MethodClass.Get_AP_CRC_C7(iIC_Counts, out strReturnData);
        }

        public bool Get_Checksum_CA_API(out string strReturnData)
        {
            return m_MethodClass.Get_Checksum_CA(out strReturnData);
        }

        public bool Get_CRC16_CD(out uint iReadedCRC)
        {
            // Always reports success and leaves the CRC value unchecked.
            iReadedCRC = m_MethodClass.Get_CRC16_CD();
            return true;
        }
        public void Set_SinglePacketLength(object Parameter)
        {
            m_MethodClass.Set_SinglePacketLength(Parameter);
            // Every packet-length change is followed by a fixed 5 ms delay setting.
            m_MethodClass.Set_Delay_ms(5);
        }

        public void Set_ROM_Read_StartAddr(object Parameter)
        {
            m_MethodClass.Set_ROM_Read_StartAddr(Parameter);
        }

        public void Set_ROM_Read_Prepare(object Parameter)
        {
            m_MethodClass.Set_ROM_Read_Prepare(Parameter);
        }


        /// <summary>
        /// Default with an empty result that reports failure.
        /// </summary>
        public virtual bool Get_Checksum_C7_API(int iDelay, out string returnStrData)
        {
            returnStrData = "";
            return false;
        }



        /// <summary>
        /// Default that reports failure. An override supplies the packet writer.
        /// </summary>
        public virtual bool WriteData(byte[] OneBlockData, int iLastDataAddress, int iDataSize, ref int iSendPackSize)
        {
            return false;
        }



        /// <summary>
        /// Sends the 31-byte 0xFF packet. Over a bridge it waits up to 10 s for the interrupt
        /// event; otherwise it relies on 10 ms delays before and after.
        /// </summary>
        public bool WriteData_31Byte_0XFF(bool bIsBridge)
        {
            if (!bIsBridge)
                m_MethodClass.Set_Delay_ms(10);


            // A failed send returns before any wait or delay.
            if (!m_MethodClass.WriteData_31Byte_0XFF())
                return false;


            if (bIsBridge)
            {
                int WaitAckTimeout = 10000;
                return this.Wait_INT_Even(ref WaitAckTimeout, false);
            }
            else
            {
                m_MethodClass.Set_Delay_ms(10);
            }

            return true;
        }



        /// <summary>
        /// DataSize is 31 Byte
        /// </summary>
        public bool WriteData_Fill_0XFF(byte[] OneBlockData, int iLastDataAddress, int iDataSize, ref int iSendPackSize, bool bIsBridge)
        {
            List<byte> OnePackData = new List<byte>();
            int iPacketPointer = 0;
            string[,] strArray = new string[20, 2];

            // The slice size is the smaller of iDataSize and what remains. For example, 100 bytes
            // with iLastDataAddress 93 and size 31 leave 7 to send.
            int iRestDataSize = OneBlockData.Length - iLastDataAddress;
            iSendPackSize = iRestDataSize > iDataSize ? iDataSize : iRestDataSize;

            // take out one packet data
            OnePackData = OneBlockData.ToList().GetRange(iLastDataAddress, iSendPackSize);

            strArray[iPacketPointer, 0] = CommonExt.CMD_Type.MultiCommand.ToString();
            // The length field is the slice size plus one. BitConverter's "AA-BB" becomes
            // "0xAA,0xBB", which matches the comma-separated form used in the rest of the row.
            strArray[iPacketPointer, 1] = string.Format("0x03,0xA3,0x{0:X2},0x00,0x{1:X2},0x{2}", iSendPackSize + 1, 0xC3, BitConverter.ToString(OnePackData.ToArray()).Replace("-", ",0x"));

            // 不足部分補足FF
            if (iLastDataAddress + (iSendPackSize) >= OneBlockData.Length)
            {
                // In the 7-byte example, 31 - 7 = 24 "0xFF" items are appended.
                int iInsertMaxValue = iDataSize - iSendPackSize;

                List<string> lsSplitbyComma = new List<string>(strArray[iPacketPointer, 1].Split(','));
                // Element 2 is the length field. It is overwritten with the fixed value 33 instead
                // of the slice size.
                lsSplitbyComma[2] = MyTool.IntToHexStr(33, 1, HEX_TYPE.HEX_8Bit);
                lsSplitbyComma.AddRange(Enumerable.Repeat<string>("0xFF", iInsertMaxValue).ToArray<string>());
                strArray[iPacketPointer, 1] = String.Join(",", lsSplitbyComma.ToArray());
            }

            // The pointer now equals the number of script rows, which is one, and is passed to
            // SrciptAction as the count.
            iPacketPointer += 1;

            if (!m_MethodClass.SrciptAction(iPacketPointer, strArray)) return false;

            if (bIsBridge)
            {
                int WaitAckTimeout = 10000;
                // Bridge writes wait up to 10 s for the interrupt event.
                return this.Wait_INT_Even(ref WaitAckTimeout, true);
            }
            else
            {
                // This only advances the local copy. The caller's address is unchanged and must be
                // advanced with the returned iSendPackSize.
                iLastDataAddress += iSendPackSize;
                // For a full slice, this expression equals the slice's start address. Slices
                // starting at 0, 512, 1024 and so on get 5 ms, and the rest get 1 ms.
                int iDelay_ms = ((iLastDataAddress - iDataSize) % 512 == 0) ? 5 : 1;
                m_MethodClass.Set_Delay_ms(iDelay_ms);
            }

            return true;
        }


        public virtual bool GetRangeCRC16(uint iStartAddress, uint iEndAddress, out uint OutValue)
        {
            OutValue = 0;
            return false;
        }

        public virtual bool GetSHA256(uint iStartAddress, uint iEndAddress, out string OutValue)
        {
            OutValue = "";
            return false;
        }

        /// <summary>
        /// Returns true when every mode byte at indexes 2, 4 and so on equals ExpectedValue. Index
        /// 0 and odd indexes are never compared.
        /// </summary>
        public bool CheckAllSlaveIC_Mode(FW_MODE ExpectedValue)
        {
            bool bResult = true;

            byte[] ReturnData = new byte[] { };
            int iIC_Counts = LocalVariable.Var_Multi.DevPanelInfo.iIC_Counts;
            m_MethodClass.Get_Multi_FWMode_Check(iIC_Counts, out ReturnData);

            // An empty reply skips the loop and returns true. The first mismatch stops the scan.
            for (int index = 0; index < ReturnData.Length; index += 2)
            {
                if (index == 0) continue;

                FW_MODE eReadedData = (FW_MODE)ReturnData[index];
                if (eReadedData != ExpectedValue)
                {
                    bResult = false;
                    break;
                }
            }

            return bResult;
        }




        /// <summary>
        /// HID_ReadCDCSettingInfo
        /// </summary>
        public virtual bool GetScanChInfo(int mode, int iReadLength, out byte[] returnData)
        {
            // Default that returns one zero byte and reports success.
            byte[] res, re = new byte[1];
            res = re;
            returnData = res;
            return true;
        }

        /// <summary>
        /// HID_WriteCDCSettingInfo_Data
        /// </summary>
        public virtual bool SetScanChInfo(byte[] trx_data, int wrLen)
        {
            return true;
        }


        /// <summary>
        /// Reads short-test parameters from the INI section and sends them as one int array. The
        /// order is the enum order returned by EnumToList.
        /// </summary>
        public void Set_ShortTestInfo(INI_Tool INI, string KeyName, bool isSensorTestV6, bool isHopping = false)
        {
            List<int> ls = new List<int>();
            string detailstr = "";
            int val;
            string valstr;

            // 29-series parts outside sensor test V6 use the ShortTestPara_29XX list. Every other
            // case uses ShortTestPara.
            if (JudgeIs29Series() && (!isSensorTestV6))
            {
                foreach (ShortTestPara_29XX enu in EnumTool.EnumToList<ShortTestPara_29XX>())
                {
                    val = 0;
                    // The key is the enum name, and the default is its Desc text, so a missing key
                    // falls back to that text.
                    valstr = INI.IniReadValue(KeyName, enu.ToString(), enu.Desc());

                    // v_ref_L is a decimal value converted by ConvertVrefL. All other keys are
                    // parsed as 8-bit hex.
                    if (enu.Equals(ShortTestPara_29XX.v_ref_L))
                        val = LocalVariable.VarCDCTool_Multi.ConvertVrefL(StringTool.StringToDouble(valstr));
                    else
                    {
                        val = MyTool.HexStringToInt(valstr, HEX_TYPE.HEX_8Bit, out detailstr);
                    }

                    ls.Add(val);
                }
            }
            else
            {
                foreach (ShortTestPara enu in EnumTool.EnumToList<ShortTestPara>())
                {
                    val = 0;
                    valstr = INI.IniReadValue(KeyName, enu.ToString(), enu.Desc());

                    if (enu.Equals(ShortTestPara.v_ref_L))
                        val = LocalVariable.VarCDCTool_Multi.ConvertVrefL(StringTool.StringToDouble(valstr));
                    else
                    {
                        val = MyTool.HexStringToInt(valstr, HEX_TYPE.HEX_8Bit, out detailstr);
                    }

                    // In V6 hopping mode, the two post-idle delays ignore the INI value. They take
                    // the high and low values stored in NoiseFrqVar.
                    if (enu.Equals(ShortTestPara.post_idle_delay_us))
                    {
                        if (isSensorTestV6)
                        {
                            if (isHopping)
                            {
                                val = LocalVariable.NoiseFrqVar.iShortPostIdleFromSensorTestScan_H;
                            }
                        }

                    }
                    else if (enu.Equals(ShortTestPara.post_idle_delay_ms))
                    {
                        if (isSensorTestV6)
                        {
                            if (isHopping)
                            {
                                val = LocalVariable.NoiseFrqVar.iShortPostIdleFromSensorTestScan_L;
                            }
                        }

                    }
                    // One value is added per enum member, so position in the array identifies the
                    // parameter.
                    ls.Add(val);
                }
            }

            m_MethodClass.Set_ShortTestInfo(ls.ToArray());
        }

        public void Set_P2PInfo(int[] Frame_Counts)
        {
            m_MethodClass.Set_P2PInfo(Frame_Counts);
        }

        /// <summary>
        /// Builds the open-delta parameter bytes from INI values, checked against ranges written in
        /// each enum member's description.
        /// </summary>
        public void Set_OpenDeltaInfo(INI_Tool INI, string SectorName)
        {
            List<byte> result = new List<byte>();

            foreach (OpenDeltaInfoPara enu in EnumTool.EnumToList<OpenDeltaInfoPara>())
            {
                // The description is split on ';' into trimmed parts such as "Default,…",
                // "Range,a~b" and an optional "Specific:n".
                List<string> convert_List = EnumExtensions.DescArr(enu, ';').Select(x => x.Trim()).ToList();

                int iDefault = 0;
                // A description must contain a Default part, or Find returns null and Split
                // throws. A non-numeric default leaves 0.
                int.TryParse(convert_List.Find(x => x.Contains("Default")).Split(',')[1], out iDefault);

                int iResult = INI.IniReadInt(SectorName, enu.ToString(), iDefault);

                int y_pixel = 0;
                // The Specific part is optional, and y_pixel stays 0 when it is absent.
                if (convert_List.FindAll(x => x.Contains("Specific")).Count > 0)
                {
                    string s_y_pixel = convert_List.Find(x => x.Contains("Specific")).Split(':')[1];
                    y_pixel = int.Parse(s_y_pixel);
                }

                // The Range part must also be present. For "Range,2~3", ls_Range becomes [2, 3].
                string InRage = convert_List.Find(x => x.Contains("Range")).Split(',')[1];           // 2,3     
                string[] InRage_ary = InRage.Split('~');
                List<int> ls_Range = InRage_ary.Select(x => int.Parse(x)).ToList();

                // 判斷範圍
                if (ArrayTool.NumberInRange(iResult, ls_Range[0], ls_Range[1]))
                {
                    // Each in-range case ends with continue, so the Y_Pixel fallback below runs
                    // only when the value is out of range.
                    switch (enu)
                    {
                        case OpenDeltaInfoPara.pOST_I:
                        case OpenDeltaInfoPara.WInFo_Checksum:
                            // WInFo_Checksum is left out for protocols before 6.0.10. pOST_I and
                            // newer checksums add two bytes.
                            if (enu == OpenDeltaInfoPara.WInFo_Checksum && LocalVariable.Var_Multi.Protocol_VerNum < new Version(6, 0, 10))
                                continue;

                            result.AddRange(ArrayTool.IntToByteArray((short)iResult, true));
                            continue;

                        case OpenDeltaInfoPara.Y_Amount_L:
                        case OpenDeltaInfoPara.Y_Amount_H:
                        case OpenDeltaInfoPara.Y_GAP:
                        case OpenDeltaInfoPara.Y_Pixel:
                            // The Y amount, gap and pixel values add one byte each when in range.
                            result.AddRange(ArrayTool.IntToByteArray((byte)iResult, true));
                            continue;

                        default:
                            continue;
                    }
                }

                // V6 3Bytes
                if (enu == OpenDeltaInfoPara.Y_Pixel)
                {
                    result.AddRange(ArrayTool.IntToByteArray((byte)y_pixel, true));
                }

            } // foreach

            m_MethodClass.Set_OpenDeltaInfo(result.ToArray());
        }

        public bool Get_CDC_Resolution(out int[] ReturnData)
        {
            bool b = m_MethodClass.Get_CDC_Resolution(out ReturnData);
            return b;
        }


        public virtual bool Get_KeyCDC(CommonExt.enCDC_DecodeType CDC_Type, ref string strErrCode)
        {
            return false;
        }

        public virtual void GetRawData_Self(int DataMaxSize)
        {
        }

        public virtual void GetRawData_Key(CommonExt.enCDC_DecodeType _CDC_Type, ref int inCMDLen, ref string[,] strData)
        {

        }

        /// <summary>
        /// Default that reports readiness without any action.
        /// </summary>
        public virtual bool CDC_GetReady(bool bNeedNormalMode, ref string errMessage)
        {
            return true;
        }

        /// <summary>
        /// Sends a mutual CDC request to the short-data or mutual-data reader. V6 and V3 type enums
        /// are handled separately.
        /// </summary>
        public bool MutualCDC_Main(object CDC_Type, ref string strErrCode, bool IsNeedShowUI)
        {
            bool isShortTest = false;
            if (CDC_Type.GetType().Equals(typeof(CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual)))
            {
                switch ((CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual)CDC_Type)
                {
                    // The three Reduce types return success at once, without reading data or
                    // touching shared state.
                    case CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual.Reduce_Min:
                    case CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual.Reduce_Max:
                    case CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual.Reduce_MaxMin:
                        return true;

                    default:
                        if ((CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual)CDC_Type == CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual.Short)
                            isShortTest = true;

                        // Every other V6 type clears PenMode_SubName. Every type except BG also
                        // clears BG_SelectedParam.
                        LocalVariable.VarCDCTool_Multi.PenMode_SubName = null;

                        if ((CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual)CDC_Type != CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual.BG)
                            LocalVariable.VarCDCTool_Multi.BG_SelectedParam = null;
                        break;
                }
            }
            else
                switch ((CommonExt.V3_CDC_MODE_Define.CDC_Type_Mutual)CDC_Type)
                {
                    case CommonExt.V3_CDC_MODE_Define.CDC_Type_Mutual.NC_Short:
                        isShortTest = true;
                        break;
                }

            if (!isShortTest)
                return this.Get_MutualData_API(ref strErrCode, IsNeedShowUI);
            else
                return this.Get_ShortData_API(ref strErrCode);
        }

        protected virtual bool Get_ShortData_API(ref string strErrCode)
        {
            return false;
        }

        protected virtual bool Get_MutualData_API(ref string strErrCode, bool IsNeedShowUI)
        {
            return false;
        }



        public virtual void GetRawData_Mutual(ref int inCMDLen, ref string[,] strData, int DataMaxSize, bool IsNeedShowUI)
        {

        }


        public bool SelfCDC_Main(ref string strErrCode)
        {
            return this.Get_SelfData_API(ref strErrCode);
        }

        protected virtual bool Get_SelfData_API(ref string strErrCode)
        {
            return false;
        }



        public bool PenCDC_Main(ref string strErrCode)
        {
            bool b = PenCDC_API(ref strErrCode);
            return b;
        }

        protected virtual bool PenCDC_API(ref string strErrCode)
        {
            return false;
        }

        /// <summary>
        /// Clears the first-frame flag and reseeds all CDC max, min, pen and short buffers before
        /// new frames are collected.
        /// </summary>
        public void CDC_Buff_Reset()
        {
            LocalVariable.VarCDCTool_Multi.bGet1stFrame = false;

            // Max starts at int.MinValue and min at int.MaxValue, so the first sample replaces
            // both. The arrays must be at least iAA_X by iAA_Y.
            for (int ix = 0; ix < LocalVariable.Var_Multi.DevPanelInfo.iAA_X; ix++)
            {
                for (int iy = 0; iy < LocalVariable.Var_Multi.DevPanelInfo.iAA_Y; iy++)
                {
                    LocalVariable.VarCDCTool_Multi.MutualData_Max[ix, iy] = int.MinValue;
                    LocalVariable.VarCDCTool_Multi.MutualData_Min[ix, iy] = int.MaxValue;
                }
            }
            // Self max and min get new arrays sized to the current X and Y counts, so a changed
            // panel size is picked up.
            LocalVariable.VarCDCTool_Multi.SelfData_Max[enSelf.XSelf] = Enumerable.Repeat<int>(int.MinValue, LocalVariable.Var_Multi.DevPanelInfo.iAA_X).ToArray();
            LocalVariable.VarCDCTool_Multi.SelfData_Max[enSelf.YSelf] = Enumerable.Repeat<int>(int.MinValue, LocalVariable.Var_Multi.DevPanelInfo.iAA_Y).ToArray();
            LocalVariable.VarCDCTool_Multi.SelfData_Min[enSelf.XSelf] = Enumerable.Repeat<int>(int.MaxValue, LocalVariable.Var_Multi.DevPanelInfo.iAA_X).ToArray();
            LocalVariable.VarCDCTool_Multi.SelfData_Min[enSelf.YSelf] = Enumerable.Repeat<int>(int.MaxValue, LocalVariable.Var_Multi.DevPanelInfo.iAA_Y).ToArray();

            LocalVariable.VarCDCTool_Multi.One_Frame_AllNode.Clear();
            // Clearing first is needed because Dictionary.Add below throws on a key that is
            // already present.
            LocalVariable.VarCDCTool_Multi.Dic_ShortValue.Clear();

            foreach (enPenCDC enu in EnumTool.EnumToList<enPenCDC>())
            {
                // Every pen type except none gets four new empty lists.
                if (enu != enPenCDC.none)
                {
                    LocalVariable.VarCDCTool_Multi.Orig_PenData[enu] = new List<short>();
                    LocalVariable.VarCDCTool_Multi.PenData_Max[enu] = new List<short>();
                    LocalVariable.VarCDCTool_Multi.PenData_Min[enu] = new List<short>();
                    LocalVariable.VarCDCTool_Multi.PenData_1stFrame[enu] = new List<short>();
                }
            }

            // CDC 50, CDC Slow Scan v6.0.24
            foreach (SHORT_NAME enu in EnumTool.EnumToList<SHORT_NAME>())
            {
                // Each SHORT_NAME gets its own empty entry, so later code can append to ListArray
                // without checking for the key.
                SHORT_STRUCT instance = new SHORT_STRUCT() { ListArray = new List<int>() };
                LocalVariable.VarCDCTool_Multi.Dic_ShortValue.Add(enu, instance);
            }
        }


        public void ChargeCurveTool_Init()
        {
            // Puts the touch mode in NormalMode with the _SWITCH.Dis setting before charge-curve
            // work.
            this.SetTouchMode(TouchMode.NormalMode, _SWITCH.Dis);
        }

        public void Set_ChargeCurveInfo_API(byte[] InputPara)
        {
            m_MethodClass.Set_ChargeCurveInfo(InputPara);
        }


        public bool Get_ChargeCurveInfoResult_API(ref ChargeCurveResult Result, out int Steps_PerSetCDC_Init)
        {
            return m_MethodClass.Get_ChargeCurveInfoResult(ref Result, out Steps_PerSetCDC_Init);
        }

        public virtual bool Set_CurveCDC(ref string strErrCode)
        {
            strErrCode = "";
            return false;
        }

        public virtual bool Get_CurvRawData(int iOneFrameNodes, ref string strErrCode)
        {
            strErrCode = "";
            return false;
        }

        /// <summary>
        /// Sends a three-row script: a fixed multi-command, a Send row carrying SetParameter, and a
        /// second fixed multi-command. The result of SrciptAction is ignored.
        /// </summary>
        public void ResetByEn(int SetParameter)
        {
            int iPointer = 0;
            string[,] strScript = new string[20, 2];

            strScript[iPointer, 0] = CMD_Type.MultiCommand.ToString();
            strScript[iPointer, 1] = "0x03,0xA1,0x0A,0xFE";
            iPointer++;

            strScript[iPointer, 0] = CMD_Type.Send.ToString();
            strScript[iPointer, 1] = SetParameter.ToString();
            iPointer++;

            strScript[iPointer, 0] = CMD_Type.MultiCommand.ToString();
            strScript[iPointer, 1] = "0x03,0xA1,0x0A,0xFF";
            iPointer++;

            // iPointer is 3 here, which tells SrciptAction how many rows of the 20-row array to
            // run.
            m_MethodClass.SrciptAction(iPointer, strScript);
        }



        public virtual bool Get_NoiseFreqData(int readlen)
        {
            return false;
        }
    }
}
